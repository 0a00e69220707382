/*
 * Keeps the client's chat state and links it to a chat manager component. Initialize or
 * DummyChatMgrConn connects and registers the connection callbacks, and OnInjectChatMgr binds a
 * ChatCanvas and the message callbacks. Incoming server messages become ChatMsg entries in a
 * combined list and in per-channel lists that share the same instances; these are trimmed near
 * chatMaxSize, and connection notices go only to the combined list. Outgoing text first passes
 * RequestSendMessage, which throttles normal chat using the times of recent sends. It then goes
 * through PublishMessage or PublishTagMessage, which reconnect and retry once on failure. Guild
 * changes flow through RefreshGuildInfo and then TryChangeGuildChannel, which drops the old
 * guild's history.
 */
using UnityEngine;
using System.Collections.Generic;
using Locus.NetMessage;

public class ChatConnObj : MonoBehaviour
{
    /// <summary>
    /// One chat line. The same instance is often placed in several lists, and List.Remove finds it
    /// by reference because Equals is not overridden. userId is -1 for server notices, -2 for local
    /// block notices and 0 for maintenance notices.
    /// </summary>
    public class ChatMsg
    {
        public long userId;
        public eChatType chatType;
        public string msg;
        public string nickName;
        public bool isSystem;
        public int subStringIndex = -1;
        public ChatMsg() { chatType = eChatType.Normal; msg = string.Empty; }
        public ChatMsg(long _userID, eChatType _chatType, string _msg, bool isNotify = false) 
        { 
            userId = _userID; 
            chatType = _chatType;
            msg = _msg;
            isSystem = isNotify;
            nickName = string.Empty;
        }
        public ChatMsg(long _userID, eChatType _chatType, string _nickName, string _msg, bool isNotify = false) 
        { 
            userId = _userID;
            chatType = _chatType;
            // Drops the first character of the text, which for server lines split at the first ':'
            // is the character right after the colon. For example, "nick: hi" splits into "nick"
            // and " hi" and is stored as "hi". Empty text stays empty.
            _msg = _msg.Length > 0 ? _msg.Substring(1) : _msg;
            msg = _msg;
            isSystem = isNotify;
            nickName = _nickName;
        }
    }

    /// <summary>
    /// Queue that keeps at most Limit items by discarding the oldest on Enqueue. Enqueue hides the
    /// base method rather than overriding it, so the cap applies only when called through a
    /// LimitQueue-typed reference.
    /// </summary>
    public class LimitQueue<T> : Queue<T>
    {
        private int limit = -1;
        /// <summary>
        /// The limit also serves as the initial capacity of the underlying queue.
        /// </summary>
        public LimitQueue(int limit) : base(limit) {
            this.limit = limit;
        }
        public int Limit { get { return limit; } set { limit = value; } }
        public new void Enqueue(T item)
        {
            // With limit 15 and 15 items queued, the oldest is dropped before adding, so Count
            // stays at 15.
            if (Count >= limit)
            {
                base.Dequeue();
            }
            base.Enqueue(item);
        }
    }

    /// <summary>
    /// Holds every displayed line. The normal and guild lists hold the same instances, so trimming
    /// a channel list also removes that entry here by reference.
    /// </summary>
    private List<ChatMsg> totalChatList = new List<ChatMsg>();
    private List<ChatMsg> normalChatList = new List<ChatMsg>();
    private List<ChatMsg> guildChatList = new List<ChatMsg>();
    /// <summary>
    /// Server system notices, kept apart from totalChatList and cleared whenever a canvas is
    /// injected.
    /// </summary>
    private List<ChatMsg> systemChatList = new List<ChatMsg>();

    /// <summary>
    /// Times, from TimeManager.realtimeSinceStartup, of normal sends that succeeded on the first
    /// attempt; RequestSendMessage reads them. Its size of 15 matches chatBlockCount.
    /// </summary>
    private LimitQueue<float> myNormalPublishTime = new LimitQueue<float>(15);
    private LimitQueue<float> myGuildPublishTime = new LimitQueue<float>(15);

    private ChatMgr chatMgr;
    public ChatCanvas displayCanvas;
    /// <summary>
    /// Most adds trim once a list reaches this size afterwards, which leaves 49 entries with the
    /// default of 50. Maintenance and type 6 messages trim first and can leave a list at 50.
    /// </summary>
    [HideInInspector] public int chatMaxSize = 50;

    /// <summary>
    /// chatBlock is the local rate-limit block, and beginBlockTime is the realtime its 60-second
    /// wait counts from.
    /// </summary>
    private bool chatBlock;
    private bool gmChatBlock;
    private float beginBlockTime;
    private readonly int chatBlockCount = 15;

    public eChatType currentType;

    //for debug
    private static Dictionary<string, int> ahp;

    public int ChatTextCount { get { return totalChatList.Count; } }
    public int NotiTextCount { get { return systemChatList.Count; } }

    /// <summary>
    /// Valid indexes run from 0 to ChatTextCount - 1.
    /// </summary>
    public ChatMsg GetMsgElement(int i)
    {
        return totalChatList[i];
    }

    /// <summary>
    /// 게임에 접속하여 관련 정보가 모두 셋팅 된 다음, 채팅 서버 접속하여야함.
    /// </summary>
    public void Initialize()
    {
        // Returns early in MainScene. Otherwise the object is kept across scene loads, and an
        // existing ChatMgr on it is reused or a new one is added.
        if (SceneDefine.IsScene("MainScene")) { return; }
        DontDestroyOnLoad(this);
        GameObject gameObj = gameObject;
        chatMgr = gameObj.GetComponent<ChatMgr>();
        if (chatMgr == null)
        {
            chatMgr = gameObj.AddComponent<ChatMgr>();
        }
        // Only the connection callbacks are set here. Message callbacks come from OnInjectChatMgr,
        // which needs the chatMgr assigned by this method.
        chatMgr.SetConnectionDelegate(OnConnect, OnDisconnect, OnChangeRoom);
        string _nickName = EpicTales.s_Instance.m_UserInfo.UserName;
        string _country = EpicTales.s_Instance.m_UserInfo.Country;
        string _playerName = EpicTales.s_Instance.m_playerName;
        long _userIdx = EpicTales.s_Instance.m_Id;
        ChatUserInfo myInfo = new ChatUserInfo(_userIdx, _nickName, _country, _playerName);
        string chatServerAdress = RootSingleTone.s_Instance.m_NowConnectServer.ServerAddr;
        // int.Parse throws if AreaCode is not a decimal integer.
        int _worldCode = int.Parse(RootSingleTone.s_Instance.m_NowConnectServer.AreaCode);
        int _channel = 1;
        int _guildCode = EpicTales.s_Instance.myGuildId;

        // The named development server connects to a fixed host with world code 111. Test-mobile
        // builds also use world code 111, keeping the configured host for one named server and the
        // fixed host for all others. Every other case uses the configured host and the parsed
        // world code.
        if (RootSingleTone.s_Instance.m_NowConnectServer.ServerName.Equals("DEV SERVER"))
        {
            StartCoroutine(chatMgr.ConnectServer(gameObj, "203.0.113.10", RootSingleTone.s_Instance.m_NowConnectServer.ChatPort, 111, _channel, _guildCode, myInfo));
        }
        else
        {
            if (NetworkMgr.buildType != eBuildType.TestMobile)
            {
                StartCoroutine(chatMgr.ConnectServer(gameObj, RootSingleTone.s_Instance.m_NowConnectServer.ServerAddr, RootSingleTone.s_Instance.m_NowConnectServer.ChatPort, _worldCode, _channel, _guildCode, myInfo));
            }
            else
            {
                if (RootSingleTone.s_Instance.m_NowConnectServer.ServerName.Equals("홍길동서버"))
                {
                    StartCoroutine(chatMgr.ConnectServer(gameObj, RootSingleTone.s_Instance.m_NowConnectServer.ServerAddr, RootSingleTone.s_Instance.m_NowConnectServer.ChatPort, 111, _channel, _guildCode, myInfo));
                }
                else
                {
                    StartCoroutine(chatMgr.ConnectServer(gameObj, "203.0.113.10", RootSingleTone.s_Instance.m_NowConnectServer.ChatPort, 111, _channel, _guildCode, myInfo));
                }
            }
        }

    }
    //길드 가입, 탈퇴, etc
    public void RefreshGuildInfo()
    {
        // Copies the guild id and name from the alliance menu into the shared game state, or
        // resets them to 0 and empty when there is no guild. Does nothing when the UI is absent.
        // TryChangeGuildChannel reads the id set here, so call this first.
        if (UIManager.s_Instance != null && UIManager.s_Instance.m_AllianceMenu != null)
        {
            if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv == null)
            {
                EpicTales.s_Instance.myGuildId = 0;
                EpicTales.s_Instance.myGuildName = string.Empty;
            }
            else
            {
                EpicTales.s_Instance.myGuildId = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId;
                EpicTales.s_Instance.myGuildName = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GName;
            }
        }
    }

    public void DummyChatMgrConn(ChatCanvas chatCanvas)
    {
        // Debug connection with a random user id from 10000 to 19999 (integer Random.Range
        // excludes the maximum) and fixed world, channel and guild values. Unlike Initialize, it
        // adds a new ChatMgr even if one exists, and it binds the canvas and message callbacks
        // itself.
        if (SceneDefine.IsScene("MainScene")) { return; }

        chatMgr = gameObject.AddComponent<ChatMgr>();
        chatMgr.SetConnectionDelegate(OnConnect, OnDisconnect, OnChangeRoom);

        //for debug
        string _nickName = EpicTales.s_Instance.m_UserInfo.UserName;
        string _playerName = EpicTales.s_Instance.m_playerName;

        ChatUserInfo dummyInfo = new ChatUserInfo(UnityEngine.Random.Range(10000, 20000), "Air", "102", "Air");

        string chatServerAdress = "203.0.113.10";
        int _worldCode = 102;
        int _channel = 1;
        int _guildCode = 1;
        StartCoroutine(chatMgr.ConnectServer(null, chatServerAdress, 6001, _worldCode, _channel, _guildCode, dummyInfo));

        displayCanvas = chatCanvas;
        chatMgr.SetMessageDelegate(OnInnerRoomMsg, OnSystemMessage, OnChatBlock);
    }

    #region chat mgr delegates
    void OnConnect(Response<JoinRoomData, JoinRoomData> response)
    {
        DBG.Log("On connect chat server");
        // On success, reports the join result as a notice and shows the assigned room number on
        // the canvas. A failed response is only logged.
        if (response.IsSucceeded)
        {
            JoinRoomData joinRes = response.Result1;
            string noti = string.Empty;
            if (joinRes != null)
            {
                int newRoomNumber = joinRes.newRoomNumber;
                switch (joinRes.joinRoomResult)
                {
                    case JoinRoomResult.MaxChannel:
                        noti = string.Format(Translation.GetStr(10217), newRoomNumber);
                        break;
                    case JoinRoomResult.CantJoin:
                        noti = string.Format(Translation.GetStr(10218), newRoomNumber);
                        break;
                    case JoinRoomResult.CantCreateRoom:
                        noti = string.Format(Translation.GetStr(10219), newRoomNumber);
                        break;
                    case JoinRoomResult.Success:
                        noti = string.Format(Translation.GetStr(10220), newRoomNumber);
                        break;
                }
                // A result outside the four handled cases still adds a notice, with empty text.
                // Notices go only to totalChatList.
                totalChatList.Add(new ChatMsg(-1, eChatType.Notify, noti, true));
                if (displayCanvas != null) { displayCanvas.ChatChannel = newRoomNumber; }
            }
        }
        else
        {
            DBG.Log("Chat conn Failed: " + response.ReturnCode);
        }
    }

    void OnChatBlock()
    {
        // One notice instance is added to the normal, guild and combined lists, so it shows in
        // whichever view is open.
        ChatMsg c = new ChatMsg(-2, eChatType.Normal, Translation.GetStr(10259));
        normalChatList.Add(c);
        guildChatList.Add(c);
        totalChatList.Add(c);
        if (displayCanvas != null) { displayCanvas.RefreshRoomMsg(); }
        DBG.Log("Chat BLOCKED! fill the code for chat block!");
    }

    void OnSystemMessage(string msg)
    {
        if (systemChatList != null)
        {
            systemChatList.Add(new ChatMsg(-1, eChatType.System, msg, true));
            // Trimming after the add caps this list at chatMaxSize - 1.
            if (systemChatList.Count >= chatMaxSize) { systemChatList.RemoveAt(0); }
        }
        DBG.Log("On System Msg" + msg);
    }

    void OnSystemMessageByInnerRoom(string msg, eChatType type)
    {
        // Same as OnSystemMessage but keeps the given type and forwards to the canvas.
        if (systemChatList != null)
        {
            systemChatList.Add(new ChatMsg(-1, type, msg, true));
            if (systemChatList.Count >= chatMaxSize) { systemChatList.RemoveAt(0); }
        }
        // Unity's boolean test on displayCanvas is false for a destroyed canvas as well as null.
        if (displayCanvas && displayCanvas.isActiveAndEnabled)
        {
            displayCanvas.OnSystemMessage(msg, type);
        }
    }

    public void DisconnectServer()
    {
        if (chatMgr != null) 
        {
            chatMgr.DisconnectServer();
        }
    }

    void OnDisconnect(string reason)
    {
        // Adds the disconnect reason as a notice and refreshes the canvas.
        string noti = string.Format(Translation.GetStr(10222), reason);
        totalChatList.Add(new ChatMsg(-1, eChatType.Notify, noti, true));
        if (displayCanvas != null) { displayCanvas.RefreshRoomMsg(); }
    }

    public void SetRetryConnectGlue()
    {
        if (chatMgr != null)
        {
            chatMgr.SetRetryConnectGlue();
        }
    }

    public void TryChangeNormalChannel(int tryChangeChannel)
    {
        // No-op when already on that channel. The current guild id is passed along so the guild
        // room is kept. Needs chatMgr set by Initialize or DummyChatMgrConn.
        if (chatMgr.NormalChannel == tryChangeChannel) { return; }
        chatMgr.ChangeRoom(tryChangeChannel, EpicTales.s_Instance.myGuildId);
    }

    public void TryChangeGuildChannel()
    {
        // Skips when no chat server exists or the joined guild already matches myGuildId.
        if (ChatMgr.ChatServer == null)
        {
            return;
        }
        if (chatMgr.GuildChannel == EpicTales.s_Instance.myGuildId) { return; }
        // Removes the old guild's messages from the combined list before clearing them, so none
        // stay shown after a guild change.
        for (int i = 0; i < guildChatList.Count; ++i)
        {
            totalChatList.Remove(guildChatList[i]);
        }
        guildChatList.Clear();
        // Rejoins the current normal channel with the new guild id.
        chatMgr.ChangeRoom(chatMgr.NormalChannel, EpicTales.s_Instance.myGuildId);
        if (displayCanvas != null) { displayCanvas.SetGuildCheck(); }
    }

    public int CurrentChannel
    {
        get
        {
            // Reports 1 before a chat manager exists, the same channel Initialize connects with.
            if (chatMgr == null) { return 1; }
            return chatMgr.NormalChannel;
        }
    }

    /// <summary>
    /// Unlike OnConnect, this does not check IsSucceeded, and most notices are numbered with the
    /// requested channel. For example, if channel 3 is full and the server places the user in 5, it
    /// adds the CantJoin-text notice for 3, switches the canvas to 5 and adds a success notice for
    /// 5. If the server returns 3 anyway, only the first notice is added and the canvas channel is
    /// unchanged.
    /// </summary>
    void OnChangeRoom(Response<JoinRoomData, JoinRoomData> response, bool bRoomFull, int reqChannel) 
    {
        JoinRoomData joinRes = response.Result1;
        string noti = string.Empty;
        if (joinRes != null)
        {
            int newRoomNumber = joinRes.newRoomNumber;
            switch (joinRes.joinRoomResult)
            {
                case JoinRoomResult.MaxChannel:
                    noti = string.Format(Translation.GetStr(10217), reqChannel);
                    totalChatList.Add(new ChatMsg(-1, eChatType.Notify, noti, true));
                    break;
                case JoinRoomResult.CantJoin:
                    noti = string.Format(Translation.GetStr(10218), reqChannel);
                    totalChatList.Add(new ChatMsg(-1, eChatType.Notify, noti, true));
                    break;
                case JoinRoomResult.CantCreateRoom:
                    noti = string.Format(Translation.GetStr(10219), reqChannel);
                    totalChatList.Add(new ChatMsg(-1, eChatType.Notify, noti, true));
                    break;
                case JoinRoomResult.Success:
                    if (bRoomFull)
                    {
                        noti = string.Format(Translation.GetStr(10218), reqChannel);
                        totalChatList.Add(new ChatMsg(-1, eChatType.Notify, noti, true));
                        if (newRoomNumber != reqChannel)
                        {
                            if (displayCanvas != null) { displayCanvas.ChatChannel = newRoomNumber; }
                            noti = string.Format(Translation.GetStr(10220), newRoomNumber);
                            totalChatList.Add(new ChatMsg(-1, eChatType.Notify, noti, true));
                        }
                    }
                    else
                    {
                        noti = string.Format(Translation.GetStr(10220), reqChannel);
                        if (displayCanvas != null) { displayCanvas.ChatChannel = reqChannel; }
                        totalChatList.Add(new ChatMsg(-1, eChatType.Notify, noti, true));
                    }
                    break;
            }
        }
        // The canvas is refreshed even when no join data came back.
        if (displayCanvas != null) { displayCanvas.RefreshRoomMsg(); }
    }

    /// <summary>
    /// Binds the canvas and message callbacks; chatMgr and chatCanvas must be non-null. System
    /// notices received before the injection are dropped.
    /// </summary>
    public void OnInjectChatMgr(ChatCanvas chatCanvas)
    {
        displayCanvas = chatCanvas;
        chatMgr.SetMessageDelegate(OnInnerRoomMsg, OnSystemMessage, OnChatBlock);
        systemChatList.Clear();
        displayCanvas.RefreshRoomMsg();
    }
    /// <summary>
    /// Dispatches a server message by type code: 0 and 1 are normal and guild chat as
    /// "nickname:text", 2 is ignored, 6 is a notice for both channels, 7 replaces the notification
    /// list, 8 carries a shutdown time, and 3 and 5 are tagged event reports. Any other code stores
    /// nothing. A break inside nested checks leaves the whole switch, so malformed input stores
    /// nothing, though an active canvas is still refreshed.
    /// </summary>
    public void OnInnerRoomMsg(long userId, sbyte msgType, string msg)
    {
        eChatType localType = eChatType.Normal;
        string[] splitSub = null;
        switch (msgType)
        {
            case 0:
                localType = eChatType.Normal;
                // A split limit of 2 keeps later colons in the text: "nick: a:b" gives nickname
                // "nick" and text "a:b" once ChatMsg drops the leading space.
                splitSub = msg.Split(new char[] { ':' }, 2);
                if (splitSub.Length < 2) { break; }
                ChatMsg normalMsg = new ChatMsg(userId, eChatType.Normal, splitSub[0], splitSub[1]);
                normalChatList.Add(normalMsg);
                totalChatList.Add(normalMsg);
                if (displayCanvas != null) { displayCanvas.inlineChat.SetInlineMsg(normalMsg); }
                // Trimming after the add removes the oldest normal entry from both lists by
                // reference.
                if (normalChatList.Count >= chatMaxSize)
                {
                    totalChatList.Remove(normalChatList[0]);
                    normalChatList.RemoveAt(0);
                }
                break;
            case 1:
                localType = eChatType.Guild;
                splitSub = msg.Split(new char[] { ':' }, 2);
                if (splitSub.Length < 2) { break; }
                ChatMsg guildMsg = new ChatMsg(userId, eChatType.Guild, splitSub[0], splitSub[1]);
                guildChatList.Add(guildMsg);
                totalChatList.Add(guildMsg);
                if (displayCanvas != null) { displayCanvas.inlineChat.SetInlineMsg(guildMsg); }
                if (guildChatList.Count >= chatMaxSize)
                {
                    totalChatList.Remove(guildChatList[0]);
                    guildChatList.RemoveAt(0);
                }
                break;
            case 2:
                //nothing
                break;
            case 6:
                //SilentData
                if (normalChatList.Count >= chatMaxSize)
                {
                    totalChatList.Remove(normalChatList[0]);
                    normalChatList.RemoveAt(0);
                }
                if (guildChatList.Count >= chatMaxSize)
                {
                    totalChatList.Remove(guildChatList[0]);
                    guildChatList.RemoveAt(0);
                }
                ChatMsg systemMsg = new ChatMsg(userId, eChatType.System, msg);
                normalChatList.Add(systemMsg);
                guildChatList.Add(systemMsg);
                totalChatList.Add(systemMsg);
                if (displayCanvas != null) { displayCanvas.inlineChat.SetInlineMsg(systemMsg); }
                // The display overlay is used only when m_bDisplay is set.
                if (EpicTales.s_Instance != null && EpicTales.s_Instance.m_bDisplay)
                {
                    EpicTales.s_Instance.displayMgr.SetDisplay(msg, 2);
                }
                break;
            case 7:
                if (EpicTales.s_Instance != null)
                {
                    // Only the most recent notification is kept.
                    EpicTales.s_Instance.notificationList.Clear();
                    EpicTales.s_Instance.notificationList.Add(msg);
                }
                break;
            case 8:
                // Expects "time|extra". The first part must parse as a float and is passed to
                // SetShutDown only while connected; the second part is only logged.
                splitSub = msg.Split('|');
                if (splitSub.Length < 2) { break; }
                DBG.Log(splitSub[0]);
                DBG.Log(splitSub[1]);
                float sTime;
                if (!float.TryParse(splitSub[0], out sTime)) { break; }
                if (NetworkMgr.IsConnected())
                {
                    NetworkMgr.Instance.SetShutDown(sTime);
                }
                break;
            case 3:
            case 5:
                localType = eChatType.Tagged;
                // Expects at least eight ':'-separated fields: changed rank, change state, rarity,
                // hero flag, taker nickname, count, data index and stone name. The nickname and
                // name stay as text; the others must parse as integers.
                splitSub = msg.Split(':');
                if (splitSub.Length < 8) { break; }
                string taggedStr = string.Empty;
                int changedRank, changeState, rarity, isHero, count, gachaIdx;
                if (!int.TryParse(splitSub[0], out changedRank) ||
                    !int.TryParse(splitSub[1], out changeState) ||
                    !int.TryParse(splitSub[2], out rarity) ||
                    !int.TryParse(splitSub[3], out isHero) ||
                    !int.TryParse(splitSub[5], out count) ||
                    !int.TryParse(splitSub[6], out gachaIdx))
                {
                    break;
                }
                string takerNickName = splitSub[4];
                string soulStoneName = splitSub[7];

                // Rank 0 events go to the normal channel as Tagged, others to the guild channel as
                // GuildTagged. For example, "0:0:1:1:nick:3:42:x", with hero 42 defined, formats
                // string 10203 with nick, the rarity-1 label, 3 and the hero's name.
                if (changedRank == 0)
                {
                    if (changeState == 0)
                    {
                        string heroOrStone = string.Empty;
                        // A rarity other than 0, 1 or 2 leaves the label empty.
                        if (rarity == 0) { heroOrStone = Translation.GetStr(10231); }
                        else if (rarity == 1) { heroOrStone = Translation.GetStr(10232); }
                        else if (rarity == 2) { heroOrStone = Translation.GetStr(10257); }
                        if (isHero == 1)
                        {
                            // An index missing from the data table leaves the switch without
                            // storing a message.
                            if (!EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(gachaIdx)) { break; }
                            string charName = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[gachaIdx].heroNameID);
                            taggedStr = string.Format(Translation.GetStr(10203), takerNickName, heroOrStone, count, charName);
                        }
                        else
                        {
                            if (!EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic.ContainsKey(gachaIdx)) { break; }
                            string unknownStoneName = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[gachaIdx].SoulStoneNameID);
                            taggedStr = string.Format(Translation.GetStr(10204), takerNickName, heroOrStone, count, unknownStoneName);
                        }
                    }
                    else if (changeState == 1)
                    {
                        if (!EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(gachaIdx)) { break; }
                        string changeName = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[gachaIdx].heroNameID);
                        taggedStr = string.Format(Translation.GetStr(10206), takerNickName, changeName, count);
                    }
                    else if (changeState == 2)
                    {
                        if (!EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(gachaIdx)) { break; }
                        string changeName = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[gachaIdx].heroNameID);
                        taggedStr = string.Format(Translation.GetStr(10207), takerNickName, changeName, count);
                    }
                    else if (changeState == 3)
                    {
                        if (!EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(gachaIdx)) { break; }
                        string changeName = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[gachaIdx].heroNameID);
                        taggedStr = string.Format(Translation.GetStr(10208), takerNickName, changeName, count);
                    }
                    else if (changeState == 4)
                    {
                        if (!EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(gachaIdx)) { break; }
                        string changeName = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[gachaIdx].heroNameID);
                        taggedStr = string.Format(Translation.GetStr(10209), takerNickName, changeName);
                    }
                    else if (changeState == 5)
                    {
                        if (!EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic.ContainsKey(gachaIdx)) { break; }
                        string unknownStoneName = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[gachaIdx].SoulStoneNameID);
                        taggedStr = string.Format(Translation.GetStr(10205), takerNickName, unknownStoneName, count);
                    }
                    // A change state outside 0 to 5 still stores a message, with empty text.
                    ChatMsg normalTagMsg = new ChatMsg(userId, eChatType.Tagged, taggedStr);
                    normalChatList.Add(normalTagMsg);
                    totalChatList.Add(normalTagMsg);
                    if (displayCanvas != null) { displayCanvas.inlineChat.SetInlineMsg(normalTagMsg); }
                    if (normalChatList.Count >= chatMaxSize)
                    {
                        totalChatList.Remove(normalChatList[0]);
                        normalChatList.RemoveAt(0);
                    }
                }
                else
                {
                    // Only states 6 to 9 produce text here; any other state stores a guild message
                    // with empty text.
                    if (changeState == 6)
                    {
                        taggedStr = string.Format(Translation.GetStr(10210), takerNickName, soulStoneName);
                    }
                    else if (changeState == 7)
                    {
                        taggedStr = string.Format(Translation.GetStr(10211), takerNickName);
                    }
                    else if (changeState == 8)
                    {
                        taggedStr = string.Format(Translation.GetStr(10212), takerNickName);
                    }
                    else if (changeState == 9)
                    {
                        taggedStr = string.Format(Translation.GetStr(10213), takerNickName);
                    }
                    ChatMsg guildTagMsg = new ChatMsg(userId, eChatType.GuildTagged, taggedStr);
                    guildChatList.Add(guildTagMsg);
                    totalChatList.Add(guildTagMsg);
                    if (displayCanvas != null) { displayCanvas.inlineChat.SetInlineMsg(guildTagMsg); }
                    if (guildChatList.Count >= chatMaxSize)
                    {
                        totalChatList.Remove(guildChatList[0]);
                        guildChatList.RemoveAt(0);
                    }
                }
                break;
            default:
                break;
        }
        // The canvas is refreshed only while it is active.
        if (displayCanvas == null || !displayCanvas.isActiveAndEnabled) { return; }
        displayCanvas.RefreshRoomMsg();
    }

    /// <summary>
    /// Maintenance notice with userId 0, stored like type 6 messages: trimmed first, with one
    /// instance in all three lists. It goes to the display overlay whenever the game instance
    /// exists, without the m_bDisplay check.
    /// </summary>
    public void SetMaintenanceMsg(string msg) 
    {
        if (normalChatList.Count >= chatMaxSize)
        {
            totalChatList.Remove(normalChatList[0]);
            normalChatList.RemoveAt(0);
        }
        if (guildChatList.Count >= chatMaxSize)
        {
            totalChatList.Remove(guildChatList[0]);
            guildChatList.RemoveAt(0);
        }

        ChatMsg systemMsg = new ChatMsg(0, eChatType.Maintenance, msg);
        normalChatList.Add(systemMsg);
        guildChatList.Add(systemMsg);
        totalChatList.Add(systemMsg);
        if (displayCanvas != null) { displayCanvas.inlineChat.SetInlineMsg(systemMsg); }
        if (EpicTales.s_Instance != null)
        {
            EpicTales.s_Instance.displayMgr.SetDisplay(msg, 1);
        }
    }
    #endregion
    #region PUBLISH
    /// <summary>
    /// Unknown context strings leave currentType unchanged.
    /// </summary>
    public void switchContext(string context)
    {
        switch (context)
        {
            case "normal":
                currentType = eChatType.Normal;
                break;
            case "guild":
                currentType = eChatType.Guild;
                break;
        }
    }
    /// <summary>
    /// Reading this property has side effects: it can dequeue a timestamp, add notices and change
    /// block state, so read it once per send attempt. A GM block refuses every read and adds a
    /// notice to all three lists.
    /// </summary>
    public bool RequestSendMessage
    {
        get {
            if (this.gmChatBlock)
            {
                ChatMsg c = new ChatMsg(-2, eChatType.Normal, Translation.GetStr(10259));
                normalChatList.Add(c);
                guildChatList.Add(c);
                totalChatList.Add(c);
                return false;
            }
            if (this.chatBlock)
            {
                // While locally blocked, sending is allowed again once more than 60 seconds have
                // passed since beginBlockTime. Any earlier attempt restarts the wait from now,
                // queues that time and adds a notice to the normal and combined lists. For
                // example, blocked from 0 s, a try at 50 s moves the start to 50 s and is refused,
                // while a try at 111 s passes.
                float elapseTime = TimeManager.realtimeSinceStartup - beginBlockTime;
                if (elapseTime / 60 > 1)
                {
                    DBG.Log(elapseTime);
                    chatBlock = false;
                    return true;
                }
                else
                {
                    DBG.Log(elapseTime);
                    beginBlockTime = TimeManager.realtimeSinceStartup;
                    myNormalPublishTime.Enqueue(beginBlockTime);
                    ChatMsg c = new ChatMsg(-2, eChatType.Normal, Translation.GetStr(10249));
                    normalChatList.Add(c);
                    totalChatList.Add(c);
                    return false;
                }
            }
            // With 15 times queued, the oldest is removed and compared with now. If it is within
            // 60 seconds, 15 sends happened in that window, and the block starts from that oldest
            // time. For example, sends at 0 to 14 s and a check at 20 s block from 0 s. Each such
            // check dequeues, so the queue drops to 14 until the next send.
            if (myNormalPublishTime.Count > 0 && myNormalPublishTime.Count >= chatBlockCount)
            {
                float firstElapse = myNormalPublishTime.Dequeue();
                float elapseTime = TimeManager.realtimeSinceStartup - firstElapse;
                if (elapseTime / 60 <= 1)
                {
                    chatBlock = true;
                    beginBlockTime = firstElapse;
                    ChatMsg c = new ChatMsg(-2, eChatType.Normal, Translation.GetStr(10249));
                    normalChatList.Add(c);
                    totalChatList.Add(c);
                }
                DBG.Log(elapseTime);
            }
            return !chatBlock;
        }
    }
    public bool PublishMessage(string message)
    {
        // Sends with currentType and, on failure, reconnects and retries once. Only a
        // first-attempt success in the normal channel records a time for RequestSendMessage, so
        // guild sends and retried sends are not counted.
        bool resultVal = chatMgr.PublishMessage(currentType, message);
        //채팅에러시 재시도.
        if (!resultVal)
        {
            chatMgr.ReconnectServer();
            resultVal = chatMgr.PublishMessage(currentType, message);
        }
        else
        {
            switch (currentType)
            {
                case eChatType.Guild:
                    break;
                case eChatType.Normal:
                    myNormalPublishTime.Enqueue(TimeManager.realtimeSinceStartup);
                    break;
            }
        }
        return resultVal;
    }

    public bool PublishTagMessage(string message, eChatType chatType)
    {
        // Maps Guild to GuildTagged and any other type to Tagged, then sends with one reconnect
        // and retry. Tagged sends are not counted for throttling.
        if (chatType == eChatType.Guild)
        {
            chatType = eChatType.GuildTagged;
        }
        else
        {
            chatType = eChatType.Tagged;
        }
        bool resultVal = chatMgr.PublishMessage(chatType, message);
        //채팅에러시 재시도.
        if (!resultVal)
        {
            chatMgr.ReconnectServer();
            resultVal = chatMgr.PublishMessage(chatType, message);
        }
        return resultVal;
    }
    #endregion
}
