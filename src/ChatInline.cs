/*
 * Shows the newest incoming line as a short-lived banner while the full chat window is closed.
 * SetInlineMsg skips the player's own lines, applies the same filters as the chat canvas and
 * starts a countdown. Update hides the banner when the countdown runs out, when the window opens,
 * or when a battle is finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatInline : MonoBehaviour {
    public GameObject maskBg;
    public GameObject textObj;
    ChatTextCell textCell;

    /// <summary>
    /// m_fActTime is the display time left, reduced by real elapsed time; m_Time is the length each
    /// new message restarts it with.
    /// </summary>
    float lastRealTime = 0;
    float m_fActTime = 0f;
    float m_Time = 5f;

	// Use this for initialization
	void Start () {
        // Creates the banner's text cell under the mask at a fixed offset and caches its fitter,
        // then hides the banner until a message arrives.
        GameObject obj = Instantiate(textObj) as GameObject;
        obj.transform.SetParent(maskBg.transform);
        obj.transform.localPosition = new Vector3(410, 0, 0);
        obj.transform.localScale = Vector3.one;

        textCell = obj.GetComponent<ChatTextCell>();

        if(textCell.nickNameText != null)
            textCell.nicknameFitter = textCell.nickNameText.GetComponent<ContentSizeFitter>();
        
        gameObject.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
        if (EpicTales.s_Instance.onShowChatwindow)
        {
            m_fActTime = 0f;
            gameObject.SetActive(false);
            return;
        }

        // 승리하면 챗창 팝해주자
        if (BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsFinish())
        {
            m_fActTime = 0f;
            gameObject.SetActive(false);
            return;
        }


        // Counts down by real time since the last frame. Example: 5 seconds left and 0.5 elapsed
        // leave 4.5; at zero or below, the banner hides.
        if( m_fActTime > 0 ) {
            m_fActTime -= TimeManager.realtimeSinceStartup - lastRealTime;
            lastRealTime = TimeManager.realtimeSinceStartup;
            if(m_fActTime <= 0 ) {
                gameObject.SetActive(false);
            }
        }
	}

    public void SetInlineMsg( ChatConnObj.ChatMsg msg ) {
        if (EpicTales.s_Instance.onShowChatwindow) return;
        if ( msg.userId == EpicTales.s_Instance.m_Id ) return;

        // 승리하면 챗창 팝해주자
        if (BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsFinish()) return;

        if (msg.userId >= 0)
        {
            if (!EpicTales.s_Instance.chatCanvas.showOnNormalChat && msg.chatType == eChatType.Normal) return;
            if (!EpicTales.s_Instance.chatCanvas.showOnGuildChat && msg.chatType == eChatType.Guild) return;
            if (!EpicTales.s_Instance.chatCanvas.showOnNormalChat && msg.chatType == eChatType.NormalTagged) return;
            if (!EpicTales.s_Instance.chatCanvas.showOnGuildChat && msg.chatType == eChatType.GuildTagged) return;
        }

        // Every accepted message restarts the full countdown from the current real time.
        m_fActTime = m_Time;
        lastRealTime = TimeManager.realtimeSinceStartup;
        gameObject.SetActive(true);
        // Built with bShow false, so OnClickID ignores clicks on the banner's nickname.
        ChatTextCellInfo info = new ChatTextCellInfo(msg, false);

        textCell.OnVisible(info);
    }
}
