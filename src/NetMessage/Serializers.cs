using System;
using Lidgren.Network;

namespace Locus.NetMessage
{
    /// <summary>
    /// Registers how the plain values of the game's requests and answers go on the wire. A null string goes as
    /// empty, and a DateTime as its Ticks, as in SerializersChat.
    /// </summary>
    public static class Serializers
    {
        private static bool applied = false;

        public static void ApplyCommonSerializers()
        {
            if (applied)
            {
                return;
            }

            applied = true;

            NetSerializers.AddSerializer(msg => msg.ReadBoolean(), (bool val, NetOutgoingMessage msg) => msg.Write(val));
            NetSerializers.AddSerializer(msg => msg.ReadByte(), (byte val, NetOutgoingMessage msg) => msg.Write(val));
            NetSerializers.AddSerializer(msg => msg.ReadSByte(), (sbyte val, NetOutgoingMessage msg) => msg.Write(val));
            NetSerializers.AddSerializer(msg => msg.ReadInt16(), (short val, NetOutgoingMessage msg) => msg.Write(val));
            NetSerializers.AddSerializer(msg => msg.ReadInt32(), (int val, NetOutgoingMessage msg) => msg.Write(val));
            NetSerializers.AddSerializer(msg => msg.ReadInt64(), (long val, NetOutgoingMessage msg) => msg.Write(val));
            NetSerializers.AddSerializer(msg => msg.ReadFloat(), (float val, NetOutgoingMessage msg) => msg.Write(val));
            NetSerializers.AddSerializer(msg => msg.ReadString(), (string val, NetOutgoingMessage msg) => msg.Write(val == null ? string.Empty : val));
            NetSerializers.AddSerializer(msg => new DateTime(msg.ReadInt64()), (DateTime val, NetOutgoingMessage msg) => msg.Write(val.Ticks));

            // ObjectArrayParam carries values of any type: each goes with the name of its type
            NetSerializers.AddSerializer(msg => new ObjectArrayParam((object[])NetSerializers.Read(typeof(object[]), msg)),
                (ObjectArrayParam val, NetOutgoingMessage msg) => NetSerializers.Write(typeof(object[]), val == null ? null : val.data, msg));
        }
    }
}
