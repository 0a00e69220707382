/*
 * Turns values into a Lidgren message and back by reflection, so Write and Read must walk the same
 * types in the same order on both ends. Both methods choose a case in the same sequence:
 * registered serializer, enum, object, dictionary, list or array, then [LidParam] members,
 * recursing for every nested value. Member lists are found once per type and cached in
 * paramMembers; the reader and writer tables are filled through AddSerializer and looked up by
 * exact type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Lidgren.Network;

namespace Locus.NetMessage
{
    /// <summary>
    /// Puts values on the wire by their type: a type with a serializer of its own (AddSerializer) uses it; an enum
    /// goes as its underlying type; an array or list as its count (-1 for null) and items; a dictionary as its
    /// count and pairs; object as its type's name and the value; any other class as a present flag and its
    /// [LidParam] members, base class first, in declaration order.
    /// </summary>
    public static class NetSerializers
    {
        /// <summary>
        /// Keyed by exact type; a subclass does not pick up its base class's entry.
        /// </summary>
        static readonly Dictionary<Type, Func<NetIncomingMessage, object>> readers = new Dictionary<Type, Func<NetIncomingMessage, object>>();
        static readonly Dictionary<Type, Action<object, NetOutgoingMessage>> writers = new Dictionary<Type, Action<object, NetOutgoingMessage>>();
        /// <summary>
        /// Cache of ordered [LidParam] members per type, guarded by its own lock.
        /// </summary>
        static readonly Dictionary<Type, List<MemberInfo>> paramMembers = new Dictionary<Type, List<MemberInfo>>();

        /// <summary>
        /// Registering the same T again replaces both entries; the lambdas box and unbox so the
        /// tables can hold any T.
        /// </summary>
        public static void AddSerializer<T>(Func<NetIncomingMessage, T> reader, Action<T, NetOutgoingMessage> writer)
        {
            readers[typeof(T)] = msg => reader(msg);
            writers[typeof(T)] = (value, msg) => writer((T)value, msg);
        }

        public static void Write(Type type, object value, NetOutgoingMessage msg)
        {
            Action<object, NetOutgoingMessage> writer;
            // Checked first, so a registered serializer even takes over the enum and collection
            // handling for its type.
            if (writers.TryGetValue(type, out writer))
            {
                writer(value, msg);
                return;
            }
            if (type.IsEnum)
            {
                Type underlying = Enum.GetUnderlyingType(type);
                // Example: an enum whose underlying type is byte is written exactly as a byte
                // would be.
                Write(underlying, Convert.ChangeType(value, underlying), msg);
                return;
            }
            if (type == typeof(object))
            {
                WriteObject(value, msg);
                return;
            }

            // Dictionaries are tested before lists, so a type matching both is sent as key-value
            // pairs.
            Type[] dictionaryTypes = GetDictionaryTypes(type);
            Type itemType = GetItemType(type);
            if (dictionaryTypes != null)
            {
                IDictionary dictionary = (IDictionary)value;
                // Example: a two-entry Dictionary<int,string> goes out as 2, then key, value, key,
                // value.
                msg.Write(dictionary == null ? -1 : dictionary.Count);
                if (dictionary == null)
                    return;
                foreach (DictionaryEntry entry in dictionary)
                {
                    Write(dictionaryTypes[0], entry.Key, msg);
                    Write(dictionaryTypes[1], entry.Value, msg);
                }
            }
            else if (itemType != null)
            {
                IList list = (IList)value;
                // Example: List<short> {5, 7} goes out as the int 2, then 5 and 7; null goes out
                // as -1 alone.
                msg.Write(list == null ? -1 : list.Count);
                if (list == null)
                    return;
                foreach (object item in list)
                {
                    Write(itemType, item, msg);
                }
            }
            else
            {
                // Only reference types get the present flag; a struct is always written member by
                // member.
                if (type.IsValueType == false)
                {
                    msg.Write(value != null);
                    if (value == null)
                        return;
                }
                foreach (MemberInfo member in GetParamMembers(type))
                {
                    PropertyInfo property = member as PropertyInfo;
                    // A property and a field go out the same way, typed by their declared type
                    // rather than the runtime type.
                    if (property != null)
                        Write(property.PropertyType, property.GetValue(value), msg);
                    else
                        Write(((FieldInfo)member).FieldType, ((FieldInfo)member).GetValue(value), msg);
                }
            }
        }

        public static object Read(Type type, NetIncomingMessage msg)
        {
            Func<NetIncomingMessage, object> reader;
            if (readers.TryGetValue(type, out reader))
            {
                return reader(msg);
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, Read(Enum.GetUnderlyingType(type), msg));
            }
            if (type == typeof(object))
            {
                return ReadObject(msg);
            }

            Type[] dictionaryTypes = GetDictionaryTypes(type);
            Type itemType = GetItemType(type);
            if (dictionaryTypes != null)
            {
                // A count of -1 reads back as null, keeping null and empty apart.
                int count = msg.ReadInt32();
                if (count < 0)
                    return null;
                // Needs a constructor without parameters on the dictionary type; a later duplicate
                // key overwrites an earlier one.
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
                for (int i = 0; i < count; i++)
                {
                    object key = Read(dictionaryTypes[0], msg);
                    dictionary[key] = Read(dictionaryTypes[1], msg);
                }
                return dictionary;
            }
            if (itemType != null)
            {
                int count = msg.ReadInt32();
                if (count < 0)
                    return null;
                // Arrays are sized from the count and filled by index, since a fixed-size array
                // cannot Add.
                IList list = type.IsArray ? Array.CreateInstance(itemType, count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < count; i++)
                {
                    object item = Read(itemType, msg);
                    if (type.IsArray)
                        list[i] = item;
                    else
                        list.Add(item);
                }
                return list;
            }

            // Reads the present flag written for reference types; structs have none.
            if (type.IsValueType == false && msg.ReadBoolean() == false)
            {
                return null;
            }
            object value = CreateInstance(type);
            foreach (MemberInfo member in GetParamMembers(type))
            {
                PropertyInfo property = member as PropertyInfo;
                if (property != null)
                {
                    object memberValue = Read(property.PropertyType, msg);
                    // The value is read even when it cannot be set, so the stream stays aligned
                    // with what Write produced.
                    if (property.CanWrite)
                        property.SetValue(value, memberValue);
                }
                else
                {
                    ((FieldInfo)member).SetValue(value, Read(((FieldInfo)member).FieldType, msg));
                }
            }
            return value;
        }

        /// <summary>
        /// A value of any type: the name of its type ("" for null), then the value.
        /// </summary>
        public static void WriteObject(object value, NetOutgoingMessage msg)
        {
            // The empty string marks null; ReadObject checks for it before resolving a type.
            if (value == null)
            {
                msg.Write(string.Empty);
                return;
            }
            // The assembly-qualified name lets ReadObject find the exact type, which must exist on
            // the reading side or Type.GetType throws.
            msg.Write(value.GetType().AssemblyQualifiedName);
            Write(value.GetType(), value, msg);
        }

        public static object ReadObject(NetIncomingMessage msg)
        {
            string typeName = msg.ReadString();
            if (typeName.Length == 0)
                return null;
            return Read(Type.GetType(typeName, true), msg);
        }

        /// <summary>
        /// A new object with nothing set: by its constructor without parameters where it has one.
        /// </summary>
        public static object CreateInstance(Type type)
        {
            // Non-public parameterless constructors count too, so field initializers and
            // constructor defaults, such as ArenaHero's HeroLevel of 1, run before members are
            // read.
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            // Without such a constructor, the object is made without running any constructor or
            // field initializer.
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        static Type[] GetDictionaryTypes(Type type)
        {
            foreach (Type face in type.GetInterfaces())
            {
                if (face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                    return face.GetGenericArguments();
            }
            return null;
        }

        static Type GetItemType(Type type)
        {
            if (type.IsArray)
                return type.GetElementType();
            // Only IList types qualify, and the element type comes from IList<>; a collection
            // implementing IList without IList<> returns null here.
            if (typeof(IList).IsAssignableFrom(type) == false)
                return null;
            foreach (Type face in type.GetInterfaces())
            {
                if (face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IList<>))
                    return face.GetGenericArguments()[0];
            }
            return null;
        }

        static List<MemberInfo> GetParamMembers(Type type)
        {
            List<MemberInfo> members;
            lock (paramMembers)
            {
                if (paramMembers.TryGetValue(type, out members))
                    return members;
            }

            // Built outside the lock, so two callers may build the same list at once; the last one
            // stored is kept.
            List<Type> hierarchy = new List<Type>();
            // Inserting at 0 puts the base-most type first, so base members precede derived ones
            // on the wire.
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                hierarchy.Insert(0, t);

            members = new List<MemberInfo>();
            HashSet<string> names = new HashSet<string>();
            foreach (Type t in hierarchy)
            {
                List<MemberInfo> declared = new List<MemberInfo>();
                foreach (MemberInfo member in t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((member is PropertyInfo || member is FieldInfo) && Attribute.IsDefined(member, typeof(LidParamAttribute), true))
                        declared.Add(member);
                }
                // Sorting by MetadataToken gives a fixed order that does not depend on the order
                // GetMembers returns.
                declared.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                foreach (MemberInfo member in declared)
                {
                    // A name already seen in a base class is skipped, so an overriding or hiding
                    // member keeps the base position and is sent once.
                    if (names.Add(member.Name))
                        members.Add(member);
                }
            }

            lock (paramMembers)
                paramMembers[type] = members;
            return members;
        }
    }
}
