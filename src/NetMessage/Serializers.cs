using Lidgren.Network;

namespace Locus.NetMessage
{
    /// <summary>
    /// Registers how the plain values of the game's requests and answers go on the wire: those of SerializersChat,
    /// and short and ObjectArrayParam.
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

            SerializersChat.ApplyCommonSerializers();
            NetSerializers.AddSerializer(msg => msg.ReadInt16(), (short val, NetOutgoingMessage msg) => msg.Write(val));

            // ObjectArrayParam carries values of any type: each goes with the name of its type
            NetSerializers.AddSerializer(msg => new ObjectArrayParam((object[])NetSerializers.Read(typeof(object[]), msg)),
                (ObjectArrayParam val, NetOutgoingMessage msg) => NetSerializers.Write(typeof(object[]), val == null ? null : val.data, msg));
        }
    }
}
