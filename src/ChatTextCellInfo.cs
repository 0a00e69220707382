/*
 * Extends the connection's message record with state for a list cell: its index, whether the
 * nickname reacts to clicks, measured widths and a substring index. Its constructors build an
 * empty normal line, a system notice, or a copy of a received message.
 */
using UnityEngine;

public class ChatTextCellInfo : ChatConnObj.ChatMsg {
    public int m_index;

    public bool isShow = false;
    /// <summary>
    /// Both widths stay at -1 until RefreshRoomMsg measures them.
    /// </summary>
    public float nicknameWidth = -1f;
    public float contentWidth = -1f;

    public int subStringIndex = -1;

    public ChatTextCellInfo() {
        msg = string.Empty;
        chatType = eChatType.Normal;
        isShow = true;
    }

    public ChatTextCellInfo(string msg, eChatType chatType) {
        this.nickName = null;
        this.msg = msg;
        this.chatType = chatType;
        this.isShow = true;
        this.isSystem = true;
        this.subStringIndex = -1;
    }

    public ChatTextCellInfo(ChatConnObj.ChatMsg msgElement, bool bShow = true) {
        nickName = msgElement.nickName;
        msg = msgElement.msg;
        chatType = msgElement.chatType;
        isShow = bShow;
        isSystem = msgElement.isSystem;
        subStringIndex = -1;
        userId = msgElement.userId;
    }
}
