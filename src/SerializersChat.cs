/*
 * Registers paired read and write delegates with NetSerializers, so that numbers, strings, Unity
 * vectors and rotations, dates, IP endpoints and two chat-room types can be put into Lidgren
 * messages and read back out. ApplyCommonSerializers is the entry point, and a static flag makes
 * it register only once. Each writer puts its values into the message in order, with no tags, and
 * its reader must take them out in the same order and at the same sizes. If one side changes
 * without the other, this value is misread, along with every value after it in the message.
 */
using System;
using System.Net;
using Locus.NetMessage;
using Lidgren.Network;
using UnityEngine;

public class SerializersChat
{
    /// <summary>
    /// Set on the first call to ApplyCommonSerializers and never cleared, so every later call
    /// returns at once.
    /// </summary>
    private static bool applied = false;

    public SerializersChat()
    {
        
    }
    public static void ApplyCommonSerializers()
    {
        if (applied)
        {
            return;
        }

        // The flag is set before any registration, so if one of the AddSerializer calls below
        // throws, calling again will not retry.
        applied = true;

        NetSerializers.AddSerializer(Vec3OnRead, Vec3OnWrite);
        NetSerializers.AddSerializer(IntOnRead, IntOnWrite);
        NetSerializers.AddSerializer(LongOnRead, LongOnWrite);
        NetSerializers.AddSerializer(FloatOnRead, FloatOnWrite);
        NetSerializers.AddSerializer(StringOnRead, StringOnWrite);
        NetSerializers.AddSerializer(QuaternionOnRead, QuaternionOnWrite);
        NetSerializers.AddSerializer(DateTimeOnRead, DateTimeOnWrite);
        NetSerializers.AddSerializer(ReadBool, WriteBool);
        NetSerializers.AddSerializer(ReadByte, WriteByte);
        NetSerializers.AddSerializer(SReadByte, SWriteByte);
        NetSerializers.AddSerializer(ReadIPEndPoint, WriteIPEndPoint);

        // RoomMessageDatas
        NetSerializers.AddSerializer<ChatUserInfo>(ChatUserInfoOnRead, ChatUserInfoOnWrite);
        NetSerializers.AddSerializer<JoinRoomData>(JoinRoomDataOnRead, JoinRoomDataOnWrite);

    }
    #region SERIALIZATION
    /// <summary>
    /// A Vector3 is sent as three floats in x, y, z order.
    /// </summary>
    private static readonly Action<Vector3, NetOutgoingMessage> Vec3OnWrite = (vec, msg) =>
    {
        msg.Write(vec.x);
        msg.Write(vec.y);
        msg.Write(vec.z);
    };
    /// <summary>
    /// C# evaluates constructor arguments left to right, so the three ReadFloat calls fill x, y and
    /// z in the order the writer sent them.
    /// </summary>
    private static readonly Func<NetIncomingMessage, Vector3> Vec3OnRead =
        msg => new Vector3(msg.ReadFloat(), msg.ReadFloat(), msg.ReadFloat());

    private static readonly Action<int, NetOutgoingMessage> IntOnWrite = (val, msg) => { msg.Write(val); };
    private static readonly Func<NetIncomingMessage, int> IntOnRead = msg => msg.ReadInt32();

    private static readonly Action<long, NetOutgoingMessage> LongOnWrite = (val, msg) => { msg.Write(val); };
    private static readonly Func<NetIncomingMessage, long> LongOnRead = msg => msg.ReadInt64();

    private static readonly Action<float, NetOutgoingMessage> FloatOnWrite = (val, msg) => { msg.Write(val); };
    private static readonly Func<NetIncomingMessage, float> FloatOnRead = msg => msg.ReadFloat();

    private static readonly Action<string, NetOutgoingMessage> StringOnWrite = (val, msg) =>
    {
        // A null string is sent as an empty string, so the receiver gets "" and never null.
        if (val == null)
        {
            msg.Write(string.Empty);
        }
        else
        {
            msg.Write(val);
        }
    };
    private static readonly Func<NetIncomingMessage, string> StringOnRead = msg => msg.ReadString();

    /// <summary>
    /// A Quaternion is sent as four floats in x, y, z, w order, which matches the constructor's
    /// argument order in QuaternionOnRead.
    /// </summary>
    private static readonly Action<Quaternion, NetOutgoingMessage> QuaternionOnWrite = (val, msg) =>
    {
        msg.Write(val.x);
        msg.Write(val.y);
        msg.Write(val.z);
        msg.Write(val.w);
    };
    private static readonly Func<NetIncomingMessage, Quaternion> QuaternionOnRead =
        msg => new Quaternion(msg.ReadFloat(), msg.ReadFloat(), msg.ReadFloat(), msg.ReadFloat());

    /// <summary>
    /// Only Ticks is sent, so the DateTime Kind is dropped, and the reader's new DateTime(ticks)
    /// always comes back with Unspecified kind.
    /// </summary>
    private static readonly Action<DateTime, NetOutgoingMessage> DateTimeOnWrite = (val, msg) => { msg.Write(val.Ticks); };
    private static readonly Func<NetIncomingMessage, DateTime> DateTimeOnRead = msg => new DateTime(msg.ReadInt64());

    private static readonly Func<NetIncomingMessage, bool> ReadBool = msg => msg.ReadBoolean();
    private static readonly Action<bool, NetOutgoingMessage> WriteBool = (val, msg) => { msg.Write(val); };

    private static readonly Func<NetIncomingMessage, byte> ReadByte = msg => msg.ReadByte();
    private static readonly Action<byte, NetOutgoingMessage> WriteByte = (val, msg) => { msg.Write(val); };

    private static readonly Func<NetIncomingMessage, sbyte> SReadByte = msg => msg.ReadSByte();
    private static readonly Action<sbyte, NetOutgoingMessage> SWriteByte = (val, msg) => { msg.Write(val); };

    private static readonly Func<NetIncomingMessage, IPEndPoint> ReadIPEndPoint = msg => msg.ReadIPEndPoint();
    private static readonly Action<IPEndPoint, NetOutgoingMessage> WriteIPEndPoint = (val, msg) => { msg.Write(val); };


    /// <summary>
    /// Defines how ChatUserInfoData is serialized using Write function.
    /// </summary>
    /// <param name="newInfo"> The object to be serialized. </param>
    /// <param name="msg"> Variable to hold the serialization process. </param>
    private static void ChatUserInfoOnWrite(ChatUserInfo newInfo, NetOutgoingMessage msg)
    {
        // Sent as UserName, Id, Lang, PlayerName. ChatUserInfoOnRead reads a string, a 64-bit
        // integer, a string and a string, so Id must be written as a long for the later fields to
        // line up.
        msg.Write(newInfo.UserName);
        msg.Write(newInfo.Id);
        msg.Write(newInfo.Lang);
        msg.Write(newInfo.PlayerName);
    }

    /// <summary>
    /// Defines how ChatUserInfoData is deserialized using Read Function.
    /// </summary>
    /// <param name="msg"> The deserialized object of type ChatUserInfo. </param>
    private static ChatUserInfo ChatUserInfoOnRead(NetIncomingMessage msg)
    {
        string userName = msg.ReadString();
        long userId = msg.ReadInt64(); 
        string lang = msg.ReadString(); 
        string playerName = msg.ReadString();
        // The constructor takes the id first, unlike the order in the message, so the locals are
        // rearranged here.
        ChatUserInfo joinData = new ChatUserInfo(userId, userName, lang, playerName);

        return joinData;
    }

    /// <summary>
    /// Defines how JoinRoomData is serialized using Write function.
    /// </summary>
    /// <param name="newInfo"> The object to be serialized. </param>
    /// <param name="msg"> Variable to hold the serialization process. </param>
    private static void JoinRoomDataOnWrite(JoinRoomData newInfo, NetOutgoingMessage msg)
    {
        // The result enum is sent as a single byte, so only values from 0 to 255 come back
        // unchanged when JoinRoomDataOnRead casts it back.
        msg.Write((byte)newInfo.joinRoomResult);
        // The next three values are read with ReadInt32, so each of these fields must be written
        // as a 4-byte int for the reader to stay aligned.
        msg.Write(newInfo.newRoomNumber);
        msg.Write(newInfo.maxChannel);
        msg.Write(newInfo.maxUser);
    }

    /// <summary>
    /// Defines how JoinRoomData is deserialized using Read Function.
    /// </summary>
    /// <param name="msg"> The deserialized object of type JoinRoomData. </param>
    private static JoinRoomData JoinRoomDataOnRead(NetIncomingMessage msg)
    {
        // Reads in the same order JoinRoomDataOnWrite writes: one result byte, then room number,
        // max channel and max user.
        JoinRoomResult enterResult = (JoinRoomResult)msg.ReadByte();
        int enterRoomNumber = msg.ReadInt32();
        int maxChannel = msg.ReadInt32();
        int maxUser = msg.ReadInt32();
        JoinRoomData joinRoomData = new JoinRoomData(enterResult, enterRoomNumber, maxChannel, maxUser);

        return joinRoomData;
    }
    #endregion
}
