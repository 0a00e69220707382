/*
 * Drives the chat window: at start it binds to a shared ChatConnObj, and it rebuilds the scroller
 * from that connection's stored messages, filtered by the normal and guild toggles. Plain and
 * tag-formatted messages are sent through the same connection. Opening or closing the window,
 * switching tabs and changing channels each refresh the list or the labels, then pass the request
 * on to the connection. The focus popup is filled from profile data and keeps the shown user's id,
 * so a friend request for that user can follow as a coroutine. Channel input comes from the mobile
 * on-screen keyboard, polled in Update, or from an input field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Locus.NetMessage;

public class ChatCanvas : MonoBehaviour {

    public GameObject chatContent;
    public Camera uiRenderCamera;
    [HideInInspector]
    public ChatMgr chatMgr;
    [HideInInspector]
    public ChatConnObj chatConn;
    public ChatInline inlineChat;

    public InputField bodyInputField;
    public InputField channelInputField;

    public Text[] ChannelLabel;

    /// <summary>
    /// Local record of whether the panel is open; ShowChatWindow flips it and first copies the new
    /// state into the global flag that ChatInline checks.
    /// </summary>
    bool onShowChatwindow = false;

    public ChatTextCell textCell;
    public GameObject background;
    public ReuseableScroller textScroller;
    /// <summary>
    /// Notice cells; OnSystemMessage hides all of them and reuses only the first, so the list needs
    /// at least one entry.
    /// </summary>
    public List<ChatTextCell> notiTextList = new List<ChatTextCell>();

    /// <summary>
    /// Copied onto the connection only when Start creates that connection itself.
    /// </summary>
    public int chatMaxSize = 100;
    public Image normalTabBtn;
    public Image guildTabBtn;

    public GameObject focusUserPopup;
    public GameObject focusUserPopupBg;
    public LocalizedText focusUserNickname;
    public LocalizedText focusUserGuildName;
    public Image focusUserPortrait;
    public Text focusUserLevel;

    public Sprite disableTab;
    public Sprite enableTab;

    /// <summary>
    /// Counter appended to the player name for generated test messages, incremented after each one.
    /// </summary>
    int sendIdx = 0;

    /// <summary>
    /// The two filter flags below are read here and by ChatInline, and they only hide messages
    /// whose userId is zero or more.
    /// </summary>
    public bool isTest = false;
    public bool showOnGuildChat = true;
    public bool showOnNormalChat = true;

    public Image NormalChatCheck;
    public Image GuildChatCheck;

    /// <summary>
    /// Keyboard opened by ShowChangeChanel; while non-null, Update polls it for completion.
    /// </summary>
    TouchScreenKeyboard onShowKeyboard;
    /// <summary>
    /// Hides the panel and selects the normal tab, then takes the connection from the root
    /// singleton when one exists and tells it about this canvas; otherwise it reuses an object
    /// named chatConn or builds one wired through DummyChatMgrConn.
    /// </summary>
    void Start() {
        chatContent.SetActive(false);
        background.SetActive(false);

        normalTabBtn.sprite = enableTab;
        guildTabBtn.sprite = disableTab;

        // The guild filter is switched on only for guild members; otherwise the serialized value
        // stays.
        if (EpicTales.s_Instance.myGuildId > 0) {
            showOnGuildChat = true;
            GuildChatCheck.gameObject.SetActive(showOnGuildChat);
        }

        if (RootSingleTone.s_Instance != null) {
            chatConn = RootSingleTone.s_Instance.GetChatConnObj();
            
            chatConn.OnInjectChatMgr(this);
            
        }
        else {
            GameObject remotePlayerObj = GameObject.Find("chatConn");
            if (remotePlayerObj != null) {
                chatConn = remotePlayerObj.GetComponent<ChatConnObj>();
                // Reusing an existing object returns here, so chatMaxSize is not applied to it.
                return;
            }
            GameObject obj = new GameObject("chatConn");

            ChatConnObj chatConnectionObj = obj.AddComponent<ChatConnObj>();

            chatConnectionObj.DummyChatMgrConn(this);

            chatConn = obj.GetComponent<ChatConnObj>();
            chatConn.chatMaxSize = chatMaxSize;
        }


        
    }

    /// <summary>
    /// Rebuilds the scroller from scratch in stored order, measures each kept message with the
    /// template cell, and then focuses the end of the list.
    /// </summary>
    public void RefreshRoomMsg() {

        textScroller.Clear();

        Vector3 calcVector = Vector3.one;
        calcVector.x = (uiRenderCamera.pixelWidth / 1366.0f);

        for (int i = 0; i < chatConn.ChatTextCount; i++) {
            ChatConnObj.ChatMsg msgElement = chatConn.GetMsgElement(i);

            // Messages with a negative userId skip both filters. Example: with guild unchecked, a
            // Guild message from user 7 is dropped but one with userId -1 is kept.
            if (msgElement.userId >= 0) { 
                if (!showOnNormalChat && msgElement.chatType == eChatType.Normal) continue;
                if (!showOnGuildChat && msgElement.chatType == eChatType.Guild) continue;
                if (!showOnNormalChat && msgElement.chatType == eChatType.NormalTagged) continue;
                if (!showOnGuildChat && msgElement.chatType == eChatType.GuildTagged) continue;
            }

            ChatTextCellInfo info = new ChatTextCellInfo(msgElement);
            float nicknameWidth, contentWidth = 0;

            // Widths come from the template cell's nickname label and are stored on the info next
            // to the message.
            textCell.GetCalcedWidth(info, out nicknameWidth, out contentWidth);
            info.nicknameWidth = nicknameWidth;
            info.contentWidth = contentWidth;

            textScroller.Add(info);
            // Resets the index on the stored message itself; the new info keeps the -1 set by its
            // constructor.
            msgElement.subStringIndex = 0;

        }

        // Focuses at the item count, which is one past the last added entry.
        textScroller.FocusIndex(textScroller.Count);
    }


    /// <summary>
    /// Shows the notice in the first notice cell only, built as a system message with no nickname.
    /// </summary>
    public void OnSystemMessage(string msg, eChatType type) {
        for (int i = 0; i < notiTextList.Count; i++) {
            notiTextList[i].gameObject.SetActive(false);
        }

        notiTextList[0].gameObject.SetActive(true);

        ChatTextCellInfo info = new ChatTextCellInfo(msg, type);
        notiTextList[0].OnNotiTextVisible(info);
    }

    /// <summary>
    /// Sends the typed text as the player name plus ' : ' plus the text. If the box is empty and
    /// isTest is set, it sends the name plus the counter instead. Example: name Ann and sendIdx 3
    /// send Ann3 and leave sendIdx at 4. Without a chat server, the box is only cleared.
    /// </summary>
    public void SendTestText() {
        if (ChatMgr.ChatServer == null && bodyInputField != null) {
            bodyInputField.text = string.Empty;
            return;
        }

        string message = string.Empty;

        if (bodyInputField != null && bodyInputField.text.Length != 0) {
            message = EpicTales.s_Instance.m_playerName + " : " + bodyInputField.text;
            bodyInputField.text = string.Empty;
        }
        else if (isTest) {
            message = EpicTales.s_Instance.m_playerName + sendIdx;
            sendIdx++;
        }
        else {
            return;
        }

        // When the connection refuses further sending, the text is dropped and the list is rebuilt
        // instead of publishing.
        if (chatConn.RequestSendMessage == false) {
            bodyInputField.text = string.Empty;
            DBG.Log("Hey you can't more chat");
            RefreshRoomMsg();
            return;
        }

        if (chatConn.PublishMessage(message) == false) {
            DBG.LogWarning("message sends fail");
        }
        // The box is cleared whether or not publishing succeeded.
        bodyInputField.text = string.Empty;
    }

    //chatType : eChatType
    //noticeType : 효과종류
    //summonType : 소환/상점구입/인챈트/승급
    //iGrade : 영웅이면 영웅등급 아이템이면 아이템등급
    //iItemId : 아이템Id
    public void SendTagMsg(eChatType chatType, eNoticeType noticeType, eSummonType summonType, bool bHero, int iGrade, int iItemId, string descText="") {
        if(ChatMgr.ChatServer==null) return;

        string message = string.Empty;

        int iHero = 0;

        if(bHero) iHero = 1;

        // Eight colon-separated fields, in order: chat type, notice type and summon type as ints,
        // 1 or 0 for bHero, player name, grade, item id, descText. Example: bHero true, grade 5,
        // item 0 and no descText give a string ending ':1:<name>:5:0:'.
        message = string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}", (int)chatType, (int)noticeType, (int)summonType, iHero, EpicTales.s_Instance.m_playerName, iGrade, iItemId, descText);

        DBG.Log(message);

        if (chatConn.PublishTagMessage(message, chatType) == false) {
            DBG.LogWarning("tag message sends fail");
        }
    }

    /// <summary>
    /// Forces the guild filter on without rebuilding the list.
    /// </summary>
    public void SetGuildCheck() {
        showOnGuildChat = true;
        GuildChatCheck.gameObject.SetActive(showOnGuildChat);
    }

    /// <summary>
    /// Toggles the normal filter and its check mark, then rebuilds the visible list.
    /// </summary>
    public void ClickFilterNormalChat() {
        showOnNormalChat = !showOnNormalChat;
        NormalChatCheck.gameObject.SetActive(showOnNormalChat);

        RefreshRoomMsg();
    }

    public void ClickFilterGuildChat() {
        // A player with no guild (id 0 or less) gets a notice popup, and the filter stays as it
        // was.
        if (EpicTales.s_Instance.myGuildId <= 0) {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(390));
            return;
        }

        showOnGuildChat = !showOnGuildChat;
        GuildChatCheck.gameObject.SetActive(showOnGuildChat);

        RefreshRoomMsg();
    }

    public InputField channelChanger;
    /// <summary>
    /// Applies the typed channel and hides the changer field, but only while a chat server exists.
    /// </summary>
    public void InputChangeChannel() {
        if (channelInputField != null && ChatMgr.ChatServer != null) {
            ChangeChanel(channelInputField.text);
            channelChanger.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// An empty string falls back to the current channel, so the connection is asked to join it
    /// again; non-integer text is ignored. Example: '12' requests channel 12, while 'abc' does
    /// nothing.
    /// </summary>
    void ChangeChanel(string changeChanel) {
        if (changeChanel == null) return;

        if (ChatMgr.ChatServer != null) {
            if (changeChanel.Equals(string.Empty)) {
                changeChanel = chatConn.CurrentChannel.ToString();
            }

            int channel;
            if (int.TryParse(changeChanel, out channel)) {
                chatConn.TryChangeNormalChannel(channel);
            }
        }
    }

    /// <summary>
    /// Write-only: formats the value into every channel label through a translated template and
    /// copies it into the channel input field.
    /// </summary>
    public int ChatChannel {
        set {
            for (int i = 0; i < ChannelLabel.Length; i++) {
                ChannelLabel[i].text = string.Format(Translation.GetStr(2026), value);
            }

            channelInputField.text = value.ToString();
        }
    }

    /// <summary>
    /// Opening rebuilds the list from stored messages; closing clears the scroller. Either way the
    /// channel labels and guild info are then refreshed, and a player with no guild is put on the
    /// normal tab with the guild filter off.
    /// </summary>
    public void ShowChatWindow() {
        EpicTales.s_Instance.onShowChatwindow = !onShowChatwindow;
        focusUserPopup.SetActive(false);

        if (onShowChatwindow) {
            if (chatContent != null) {
                textScroller.Clear();
                textScroller.RefreshAll();
                onShowChatwindow = false;
                chatContent.SetActive(false);
            }
            if (background != null) { background.SetActive(false); }
        }
        else {
            if (chatContent != null) {
                onShowChatwindow = true;
                chatContent.SetActive(true);
            }

            if (background != null) { background.SetActive(true); }
            RefreshRoomMsg();
        }

        if (ChannelLabel != null) {
            ChatChannel = chatConn.CurrentChannel;
        }

        // Guild membership is read right after the guild info refresh.
        chatConn.RefreshGuildInfo();
        if (EpicTales.s_Instance.myGuildId <= 0) {
            SwitchContext("normal");
            guildTabBtn.sprite = disableTab;
            showOnGuildChat = false;
            GuildChatCheck.gameObject.SetActive(showOnGuildChat);
        }

    }

    /// <summary>
    /// Only 'guild' is special; any other string selects the normal tab images. The guild tab
    /// requires membership, or a notice is shown and nothing switches. The string is passed
    /// unchanged to the connection.
    /// </summary>
    public void SwitchContext(string context) {
        if (context.Equals("guild")) {
            chatConn.RefreshGuildInfo();
            if (EpicTales.s_Instance.myGuildId <= 0) {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(390));
                return;
            }
            normalTabBtn.sprite = disableTab;
            guildTabBtn.sprite = enableTab;
        }
        else {
            normalTabBtn.sprite = enableTab;
            guildTabBtn.sprite = disableTab;
        }
        chatConn.switchContext(context);
    }

    /// <summary>
    /// When showing, it fills the popup and remembers userId for a later friend request; when
    /// hiding, the other arguments are ignored.
    /// </summary>
    public void ToggleOnFocusPopup(bool onActive, long userId, string nickName, string guildName, int heroIcon, int level) {
        if (onActive) {
            focusUserPopup.SetActive(true);
            focusUserPopupBg.SetActive(true);

            focusUserNickname.text = nickName;
            focusUserGuildName.text = guildName;

            // A non-positive icon is replaced by a fixed default hero id before the proto data
            // lookup.
            if (heroIcon <= 0) {
                heroIcon = 2001;    //영웅없는사람은기본영웅
            }

            focusUserPortrait.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[heroIcon].heroIcon);
            focusUserLevel.text = string.Format("Lv.{0}", level);
            focusedId = userId;
        }
        else {
            focusUserPopup.SetActive(false);
            focusUserPopupBg.SetActive(false);
        }
    }

    public void HideFocusUserPopup() {
        focusUserPopup.SetActive(false);
        focusUserPopupBg.SetActive(false);
    }

    /// <summary>
    /// Set by ToggleOnFocusPopup; stays 0 until a popup has been filled.
    /// </summary>
    long focusedId = 0;


    /// <summary>
    /// Requests friendship with the last focused user; DoneMakeFriend receives the result code.
    /// </summary>
    public void RequireMakeFriendMessage() {
        StartCoroutine(FriendMgr.s_Instance.requestFriendOPR(focusedId, DoneMakeFriend));
    }

    /// <summary>
    /// The success notice appears only when FriendErrorCheck accepts the code.
    /// </summary>
    void DoneMakeFriend(sbyte retCode) {
        if (EpicTales.s_Instance.FriendErrorCheck(retCode) == false) return;

        DBG.Log("OK");
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
        UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(391));
    }

    public void RequireJoinGuildMessage() {
    }
    /// <summary>
    /// Once the keyboard reports done, its text goes through ChangeChanel and the reference is
    /// cleared, so each entry is applied once.
    /// </summary>
    void Update() {
        if (onShowKeyboard == null) {
            return;
        }
        if (TouchScreenKeyboard.isSupported) {

            if (onShowKeyboard.done) {
                ChangeChanel(onShowKeyboard.text);
                onShowKeyboard = null;
            }
        }
    }


    /// <summary>
    /// Opens a number pad prefilled with the current channel where supported; otherwise it reveals
    /// the changer input field.
    /// </summary>
    public void ShowChangeChanel() {

        if (TouchScreenKeyboard.isSupported) {
            onShowKeyboard = TouchScreenKeyboard.Open(chatConn.CurrentChannel.ToString(), TouchScreenKeyboardType.NumberPad);
        }
        else {
            channelChanger.gameObject.SetActive(true);
        }
    }
}
