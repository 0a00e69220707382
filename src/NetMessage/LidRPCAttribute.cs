using System;

namespace Locus.NetMessage
{
    /// <summary>
    /// Marks a method that the server may call on the listener of a connection (see NetMethod).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LidRPCAttribute : Attribute
    {
    }
}
