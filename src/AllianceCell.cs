/*
 * Renders one row of a guild list from its AllianceCellInfo and sends a join request from that
 * row. If the server reports an automatic join, the player's guild is fetched and passed to the
 * alliance menu's JoinAllianceSetting. Otherwise the request list is reloaded and this row is
 * removed by its cellIdx.
 */
using UnityEngine;
using GuildSystem;
using UnityEngine.UI;

public class AllianceCell : MonoBehaviour
{
    public Image markImage;
    public LocalizedText allianceNameText;
    public LocalizedText masterNameText;
    public LocalizedText levelLimitText;
    public LocalizedText joinInfoText;
    public Text peopleNumText;

    private AllianceCellInfo myInfo;

    /// <summary>
    /// Stores the info and redraws at once. Each call overwrites the previous info, so the row
    /// always shows the latest entry given to it.
    /// </summary>
    public void OnVisible(AllianceCellInfo info)
    {
        myInfo = info;
        SettingCell();
    }

    private void SettingCell()
    {
        markImage.sprite = EpicTales.s_Instance.getGuildMarkIcon(myInfo.guild.GMark);
        allianceNameText.text = myInfo.guild.GName;
        masterNameText.text = myInfo.guild.MasterName;
        levelLimitText.text = string.Format("{0}Lv", myInfo.guild.JoinLevel);
        if (myInfo.guild.AutoJoin)
        {
            joinInfoText.text = Translation.GetStr(4098);
        }
        else
        {
            joinInfoText.text = Translation.GetStr(4099);
        }

        // The member count is shown against a fixed 50, so 37 members reads "37/50".
        peopleNumText.text = string.Format("{0}/{1}", myInfo.guild.MemberCnt, 50);
    }

    /// <summary>
    /// The checks run in order: ten or more entries in the request scroller shows notice 331, an
    /// existing guild shows notice 4097, and a missing connection does nothing visible.
    /// </summary>
    public void ClickRequestButton()
    {
        if(UIManager.s_Instance.m_AllianceMenu.allianceListMenu.requestAllianceScoller.Count >= 10)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(331));
            return;
        }
        if(UIManager.s_Instance.m_AllianceMenu.myGuildRecv != null)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4097));
            return;
        }
        if (NetworkMgr.IsConnected())
        {
            StartCoroutine(GuildMgr.s_Instance.requestJoinGuildOPR(myInfo.guild.GId,requestJoinGuildOPRDelegate));
        }
    }

    public void ClickAllianceMark()
    {
        UIManager.s_Instance.m_AllianceMenu.ClickMarkShowAllianceInfoPopup(myInfo.cellIdx);
    }

    public void requestJoinGuildOPRDelegate(sbyte returnCode, bool bAutoJoined)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[requestJoinGuildOPR] Success! ");
            // An automatic join means the player is already in the guild, so the full guild is
            // fetched instead of refreshing the request list.
            if(bAutoJoined)
            {
                if (NetworkMgr.IsConnected())
                {
                    StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR(getMyGuildOPRDelegate));
                }
            }
            else
            {
                UIManager.s_Instance.m_AllianceMenu.allianceListMenu.GetMyRequestGuildList();
                // The request list is reloaded before this row is dropped from the recommended
                // list by its cellIdx.
                UIManager.s_Instance.m_AllianceMenu.allianceListMenu.DeleteRecomGuildCell(myInfo.cellIdx);
            }
        }
        else
        {
            DBG.Log("[requestJoinGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }

    /// <summary>
    /// JoinAllianceSetting is called only on success. The id log is separate and runs for any
    /// non-null guild, whatever the code.
    /// </summary>
    public void getMyGuildOPRDelegate(sbyte returnCode, Guild guild)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[getMyGuildOPR] Success! ");
            UIManager.s_Instance.m_AllianceMenu.JoinAllianceSetting(guild);
        }
        else
        {
            DBG.Log("[getMyGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
        if(guild != null)
        {
            DBG.Log("Guild Id = " + guild.GId);
        }
    }
}
