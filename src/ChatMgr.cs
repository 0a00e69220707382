using UnityEngine;
using System;
using System.Collections;
using Locus.NetMessage;
using Lidgren.Network;

/// <summary>
/// The chat client: one link to the chat server, in a normal channel and in the guild's room. What the server
/// pushes (room messages, system messages, a chat block) goes to the message delegates.
/// </summary>
public class ChatMgr : MonoBehaviour, INetListener
{
    public static NetConnection ChatServer { get; private set; }

    public int NormalChannel { get; private set; }
    public int GuildChannel { get; private set; }

    private ClientPeer peer;
    private GameObject peerObj;
    private string serverAddress;
    private int serverPort;
    private int worldCode;
    private ChatUserInfo userInfo;

    private Action<Response<JoinRoomData, JoinRoomData>> onConnect;
    private Action<string> onDisconnect;
    private Action<Response<JoinRoomData, JoinRoomData>, bool, int> onChangeRoom;
    private Action<long, sbyte, string> onRoomMessage;
    private Action<string> onSystemMessage;
    private Action onChatBlock;

    public void SetConnectionDelegate(Action<Response<JoinRoomData, JoinRoomData>> onConnect, Action<string> onDisconnect, Action<Response<JoinRoomData, JoinRoomData>, bool, int> onChangeRoom)
    {
        this.onConnect = onConnect;
        this.onDisconnect = onDisconnect;
        this.onChangeRoom = onChangeRoom;
    }

    public void SetMessageDelegate(Action<long, sbyte, string> onRoomMessage, Action<string> onSystemMessage, Action onChatBlock)
    {
        this.onRoomMessage = onRoomMessage;
        this.onSystemMessage = onSystemMessage;
        this.onChatBlock = onChatBlock;
    }

    /// <summary>
    /// Connects (the link lives on obj, or on this object when obj is null), then joins the channel and the
    /// guild's room; onConnect gets the answer.
    /// </summary>
    public IEnumerator ConnectServer(GameObject obj, string address, int port, int worldCode, int channel, int guildCode, ChatUserInfo info)
    {
        SerializersChat.ApplyCommonSerializers();
        NetMethod.CollectMethodInfo(GetType());

        peerObj = obj;
        serverAddress = address;
        serverPort = port;
        this.worldCode = worldCode;
        NormalChannel = channel;
        GuildChannel = guildCode;
        userInfo = info;

        if (peer == null)
        {
            peer = (obj != null ? obj : gameObject).AddComponent<ClientPeer>();
            peer.StartPeer(new NetPeerConfiguration("Chat"));
        }
        NetConnection connection = peer.ConnectToServer(this, info.Id.ToString(), address, port, "chat");
        while (connection.Status == NetConnectionStatus.InitiatedConnect)
        {
            yield return null;
        }
        // a link that failed was told to OnDisconnected
        if (connection.Status != NetConnectionStatus.Connected)
        {
            yield break;
        }
        ChatServer = connection;

        Response<JoinRoomData, JoinRoomData> response = connection.SendOPREncrypted<JoinRoomData, JoinRoomData>("joinRoomOPR", worldCode, channel, guildCode, info);
        yield return response.WaitUntilDone();
        if (response.IsSucceeded)
        {
            SetRooms(response, guildCode);
        }
        if (onConnect != null)
        {
            onConnect(response);
        }
    }

    public void ReconnectServer()
    {
        DisconnectServer();
        StartCoroutine(ConnectServer(peerObj, serverAddress, serverPort, worldCode, NormalChannel, GuildChannel, userInfo));
    }

    public void DisconnectServer()
    {
        if (ChatServer != null)
        {
            ChatServer.Disconnect();
            ChatServer = null;
        }
    }

    public void SetRetryConnectGlue()
    {
        if (ChatServer == null || ChatServer.IsConnected() == false)
        {
            ReconnectServer();
        }
    }

    /// <summary>
    /// Moves to another channel and guild room; onChangeRoom gets the answer, whether the requested channel was
    /// full (the server put the user in another one), and the requested channel.
    /// </summary>
    public void ChangeRoom(int channel, int guildCode)
    {
        StartCoroutine(CoChangeRoom(channel, guildCode));
    }

    IEnumerator CoChangeRoom(int channel, int guildCode)
    {
        Response<JoinRoomData, JoinRoomData> response = ChatServer.SendOPREncrypted<JoinRoomData, JoinRoomData>("changeRoomOPR", worldCode, channel, guildCode);
        yield return response.WaitUntilDone();
        bool bRoomFull = false;
        if (response.IsSucceeded)
        {
            bRoomFull = response.Result1.joinRoomResult == JoinRoomResult.Success && response.Result1.newRoomNumber != channel;
            SetRooms(response, guildCode);
        }
        if (onChangeRoom != null)
        {
            onChangeRoom(response, bRoomFull, channel);
        }
    }

    void SetRooms(Response<JoinRoomData, JoinRoomData> response, int guildCode)
    {
        if (response.Result1.joinRoomResult == JoinRoomResult.Success)
        {
            NormalChannel = response.Result1.newRoomNumber;
        }
        if (response.Result2.joinRoomResult == JoinRoomResult.Success)
        {
            GuildChannel = guildCode;
        }
    }

    /// <summary>
    /// False when there is no link to send on.
    /// </summary>
    public bool PublishMessage(eChatType chatType, string message)
    {
        if (ChatServer == null || ChatServer.IsConnected() == false)
        {
            return false;
        }
        ChatServer.SendRPCEncrypted("publishMessageRPC", (sbyte)chatType, message);
        return true;
    }

    public void OnConnected()
    {
        // the rooms are joined by ConnectServer once the link is up
    }

    public void OnDisconnected(string reason)
    {
        ChatServer = null;
        if (onDisconnect != null)
        {
            onDisconnect(reason);
        }
    }

    [LidRPC]
    public void OnRoomMessage(long userId, sbyte msgType, string msg)
    {
        if (onRoomMessage != null)
        {
            onRoomMessage(userId, msgType, msg);
        }
    }

    [LidRPC]
    public void OnSystemMessage(string msg)
    {
        if (onSystemMessage != null)
        {
            onSystemMessage(msg);
        }
    }

    [LidRPC]
    public void OnChatBlock()
    {
        if (onChatBlock != null)
        {
            onChatBlock();
        }
    }
}
