/*
 * Renders one arena battle log entry. The log type and whether the player's arena Id is the
 * attacker choose the badge, the rank direction, the opponent's name and level, and which rank is
 * shown. The log time is then shifted by the device's current UTC offset before it is printed.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ArenaLogCell : MonoBehaviour {
	private const string DefaultDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
    public Image logBadge;
    public Text rankText;
    public Image upDownIndicator;
    public Text changeAmountText;
    public AutoMakeSpriteNumber lvAutoSprite;
    public Text nickNameText;
    public Text logTimeText;


    // Use this for initialization
    void Start () {
		Init();
    }

	void Init()
	{
	}
    // Update is called once per frame
    void Update () {
    
    }
	
    public void OnVisible(ArenaSystem.ArenaLog logInfo)
    {
        // Only types 1 and 2 set the sprites and texts. Any other type leaves them as they were
        // before.
        switch (logInfo.LogType)
        {
            case 1:
                // Type 1 as attacker shows atkWin and up; as defender it shows defLose and down.
                // The change is |DefRank - AttRank|, so AttRank 10 and DefRank 4 give "6". The
                // rank shown is the player's own side.
                if (logInfo.AttId == EpicTales.s_Instance.m_MyArena.Id)
                {
                    logBadge.sprite = UIManager.s_Instance.m_ArenaLogListPopup.atkWin;
                    upDownIndicator.sprite = UIManager.s_Instance.m_ArenaLogListPopup.upIndicator;
                    changeAmountText.text = Mathf.Abs(logInfo.DefRank - logInfo.AttRank).ToString();
                    nickNameText.text = logInfo.DefName;
                    rankText.text = logInfo.AttRank.ToString();
                    lvAutoSprite.SetSpriteNumber(logInfo.DefLevel, false);
                }
                else
                {
                    logBadge.sprite = UIManager.s_Instance.m_ArenaLogListPopup.defLose;
                    upDownIndicator.sprite = UIManager.s_Instance.m_ArenaLogListPopup.downIndicator;
                    changeAmountText.text = Mathf.Abs(logInfo.DefRank - logInfo.AttRank).ToString();
                    nickNameText.text = logInfo.AttName;
                    rankText.text = logInfo.DefRank.ToString();
                    lvAutoSprite.SetSpriteNumber(logInfo.AttLevel, false);
                }
                break;

            // Type 2 shows a change of 0. As attacker it shows atkLose and down; as defender it
            // shows defWin and up.
            case 2:
                if (logInfo.AttId == EpicTales.s_Instance.m_MyArena.Id)
                {
                    logBadge.sprite = UIManager.s_Instance.m_ArenaLogListPopup.atkLose;
                    upDownIndicator.sprite = UIManager.s_Instance.m_ArenaLogListPopup.downIndicator;
                    changeAmountText.text = "0";
                    nickNameText.text = logInfo.DefName;
                    rankText.text = logInfo.AttRank.ToString();
                    lvAutoSprite.SetSpriteNumber(logInfo.DefLevel, false);

                }
                else
                {
                    logBadge.sprite = UIManager.s_Instance.m_ArenaLogListPopup.defWin;
                    upDownIndicator.sprite = UIManager.s_Instance.m_ArenaLogListPopup.upIndicator;
                    changeAmountText.text = "0";
                    nickNameText.text = logInfo.AttName;
                    rankText.text = logInfo.DefRank.ToString();
                    lvAutoSprite.SetSpriteNumber(logInfo.AttLevel, false);
                }
				break;
			default:
				break;
        }


		System.DateTime sysTmp;
		System.DateTime k = logInfo.LogTime;
		// Adds the current local-minus-UTC difference. At UTC+9 that is 32400 seconds, so 12:00
		// becomes 21:00. The offset used is today's, not the one at the log's time.
		sysTmp = k.AddSeconds((System.DateTime.Now - System.DateTime.UtcNow).TotalSeconds);
		
		logTimeText.text = sysTmp.ToString(DefaultDateTimeFormat);
    }
}
