/*
 * Renders one chat line: a nickname label and a message text coloured by kind, with the message
 * width set from the nickname's laid-out width. Tagged, GM and maintenance text is shown as is;
 * other text passes through the slang filter. Clicking the nickname looks the player up on the
 * game server, then opens the chat canvas's user popup with the result. All widths are measured
 * against a fixed total of 1350.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Locus.NetMessage;

public class ChatTextCell : MonoBehaviour {

    eChatType chatType = eChatType.Normal;
    public eChatType ChatType {
        get { return chatType;}
        set { chatType = value;}
    }
    public ChatTextCellInfo info;

    public Text nickNameText;
    public Text msgText;

    [HideInInspector]
    public ContentSizeFitter nicknameFitter = null;

    ChatCanvas canvasObj = null;
	// Use this for initialization
	void Start () {
        if (nickNameText != null) {
            nicknameFitter = nickNameText.transform.GetComponent<ContentSizeFitter>();
        } else {
            DBG.Log("Not found nickname Text");
        }
	}
	
    /// <summary>
    /// System messages share one colour; others are coloured by chat type, and a type not listed
    /// keeps the previous colour.
    /// </summary>
    public void OnVisible(ChatTextCellInfo _info) {

        info = _info;
        nickNameText.gameObject.SetActive(false);

        if (info.isSystem)
        {
            msgText.color = new Color(0.9f, 0.65f, 0f, 1);
        }
        else
        {
            switch (info.chatType)
            {
                case eChatType.Normal:
                    // A Normal message with userId -2 gets a colour of its own.
                    if (_info.userId == -2)
                    {
                        msgText.color = new Color(1f, 0f, 0f, 1);
                    }
                    else
                    {
                        msgText.color = new Color(1f, 1f, 1f, 1);
                    }
                    break;
                case eChatType.Guild:
                    msgText.color = new Color(1f, 0.529f, 0.3f, 1);
                    break;
                case eChatType.NormalTagged:
                    msgText.color = new Color(1f, 1f, 1f, 1);
                    break;
                case eChatType.GuildTagged:
                    msgText.color = new Color(1f, 0.529f, 0.3f, 1);
                    break;
                case eChatType.GM:
                    msgText.color = new Color(1f, 0.98f, 0.51f, 1);
                    break;
                case eChatType.Maintenance:
                    msgText.color = new Color(1f, 0.98f, 0.51f, 1);
                    break;
            }
        }


        // For system or nameless messages, the width call below blanks this label again.
        nickNameText.text = info.nickName + ":";
        nickNameText.gameObject.SetActive(true);

        float nicknameWidth, contentWidth = 0;
        GetCalcedWidth(info, out nicknameWidth, out contentWidth);

        if (info.chatType == eChatType.NormalTagged || info.chatType == eChatType.GuildTagged || info.chatType == eChatType.GM || info.chatType == eChatType.Maintenance)
        {
            msgText.text = info.msg;
        }
        else
        {
            string msg = EpicTales.s_Instance.slang.filter(info.msg);
            msgText.text = msg;
        }
        // Only the width changes; the height stays as laid out.
        msgText.rectTransform.sizeDelta = new Vector2(contentWidth, msgText.rectTransform.sizeDelta.y);
    }

    public void OnNotiTextVisible(ChatTextCellInfo _info) {
        info = _info;

        msgText.text = _info.msg;
    }

    /// <summary>
    /// Ignored for cells built with isShow false and for the player's own lines; otherwise it
    /// caches the canvas and, if connected, searches for the trimmed nickname.
    /// </summary>
    public void OnClickID() {
        if (!info.isShow || info.userId == EpicTales.s_Instance.m_Id ) return;

        DBG.Log("Current ID is: " + info.userId);

        if (canvasObj == null) {
            canvasObj = EpicTales.s_Instance.chatCanvas;
        }
    
        if (NetworkMgr.IsConnected()) {
            StartCoroutine(CoSearchFriend(info.nickName.Trim()));
        }
    }

    
    
    /// <summary>
    /// Waits for the encrypted search reply behind a loading bar, then opens the focus popup with
    /// the returned id, names, icon and level; on an error code it only logs.
    /// </summary>
    public IEnumerator CoSearchFriend(string playerName) {
        Response<FriendSystem.ReqFriend> response = NetworkMgr.GameServer.SendOPREncrypted<FriendSystem.ReqFriend>("sendSearchFriendInfoOPR", playerName);
        yield return ResponseExtention.WaitUntilDoneWithLoadingBar(response);

        if (EpicTales.s_Instance.FriendErrorCheck(response.ReturnCode)) {
            FriendSystem.ReqFriend req = response.Result;
            canvasObj.ToggleOnFocusPopup(true, req.fId, req.fName, req.GName, req.LordIcon, req.level);
        } else {
            DBG.Log(response.ReturnCode);
        }

    }
    
    /// <summary>
    /// System messages and empty nicknames get no nickname width and the full 1350 for content.
    /// </summary>
    public void GetCalcedWidth(ChatTextCellInfo info, out float nicknameWidth, out float contentWidth) {
        if (!info.isSystem && !string.IsNullOrEmpty(info.nickName)) {
            GetCalcedWidth(info.nickName, out nicknameWidth, out contentWidth);
        } else {
            nickNameText.text = string.Empty;
            nicknameWidth = 0;
            contentWidth = 1350;
        }
    }

    void GetCalcedWidth(string nickName, out float nicknameWidth, out float contentWidth) {
        if (!string.IsNullOrEmpty(nickName)) {
            if (nicknameFitter == null) {
                if (nickNameText == null) {
                    nicknameWidth = 0;
                    contentWidth = 1350;
                    return;
                }
                nicknameFitter = nickNameText.GetComponent<ContentSizeFitter>();
            }

            // Makes the fitter resize the label now, so sizeDelta matches its current text.
            nicknameFitter.SetLayoutHorizontal();

            // Example: a label 95 wide gives nicknameWidth 100 and contentWidth 1350 - 105 = 1245.
            nicknameWidth = nickNameText.rectTransform.sizeDelta.x + 5;
            contentWidth = 1350 - (nicknameWidth + 5);

        } else {
            nickNameText.text = string.Empty;
            nicknameWidth = 0;
            contentWidth = 1350;
        }

    }
}
