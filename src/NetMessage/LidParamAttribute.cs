using System;

namespace Locus.NetMessage
{
    /// <summary>
    /// Marks a field or property that goes on the wire when its class is sent (see NetSerializers).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class LidParamAttribute : Attribute
    {
    }
}
