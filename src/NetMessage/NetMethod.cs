using System;
using System.Collections.Generic;
using System.Reflection;

namespace Locus.NetMessage
{
    /// <summary>
    /// The [LidRPC] methods of each listener type, by name: a call the server pushes runs the method of that name
    /// on the listener of the connection.
    /// </summary>
    public static class NetMethod
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        public static void CollectMethodInfo(Type type)
        {
            Dictionary<string, MethodInfo> byName = new Dictionary<string, MethodInfo>();
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.IsDefined(typeof(LidRPCAttribute), true))
                    byName[method.Name] = method;
            }
            methods[type] = byName;
        }

        internal static void Invoke(object target, string methodName, object[] args)
        {
            Dictionary<string, MethodInfo> byName;
            MethodInfo method;
            if (methods.TryGetValue(target.GetType(), out byName) && byName.TryGetValue(methodName, out method))
            {
                method.Invoke(target, args);
            }
        }
    }
}
