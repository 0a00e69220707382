/*
 * Shows another guild's details before joining. SettingPopup fills the header from the passed
 * Guild, hides the request button when the player already has a guild, clears the member scroller
 * and requests the members. RequestAlliance applies the same limits as the list rows. An automatic
 * join fetches the player's guild and passes it to JoinAllianceSetting. A pending request closes
 * the popup and reloads the request list.
 */
using UnityEngine;
using GuildSystem;
using System.Collections.Generic;
using UnityEngine.UI;

public class AllianceInfoPopup : MonoBehaviour {

    public ReuseableScroller alliancePeopleScoll;

    public Image markImage;
    public Image reqBtn;
    public LocalizedText allianceNumText;
    public LocalizedText allianceNameText;
    public LocalizedText masterNameText;
    public LocalizedText alliancePointNumText;
    public LocalizedText limitLevelText;
    public LocalizedText joinInfoText;

    /// <summary>
    /// Set only by SettingPopup. RequestAlliance reads its GId, so SettingPopup must run first.
    /// </summary>
    private Guild selectGuild;

    public void SettingPopup(Guild guild)
    {
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.Show);

        selectGuild = guild;

        allianceNumText.text = string.Format(Translation.GetStr(4074), selectGuild.MemberCnt, 50);
        allianceNameText.text = selectGuild.GName;
        masterNameText.text = selectGuild.MasterName;
        alliancePointNumText.text = selectGuild.GPoint.ToString("n0");
        limitLevelText.text = string.Format("Lv.{0}", selectGuild.JoinLevel);
        markImage.sprite = EpicTales.s_Instance.getGuildMarkIcon(guild.GMark);
        if (selectGuild.AutoJoin)
        {
            joinInfoText.text = Translation.GetStr(4081);
        }
        else
        {
            joinInfoText.text = Translation.GetStr(4082);
        }

        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv != null)
        {
            reqBtn.gameObject.SetActive(false);
        }
        else
        {
            reqBtn.gameObject.SetActive(true);
        }

        UIManager.s_Instance.m_AllianceMenu.SetNotiText(selectGuild.Notice);
        // The scroller is cleared here because the member callback only appends rows.
        alliancePeopleScoll.Clear();

        if(NetworkMgr.IsConnected())
        {
            StartCoroutine(GuildMgr.s_Instance.getGuildMemberOPR(selectGuild.GId, getGuildMemberOPRDelegate));
        }
    }

    public void RequestAlliance()
    {
        // Same order of checks as a list row: the request count limit, then an existing guild,
        // then the connection.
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
            StartCoroutine(GuildMgr.s_Instance.requestJoinGuildOPR(selectGuild.GId, requestJoinGuildOPRDelegate));
        }
    }

    public void ClickShowListBtn()
    {
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.None);
        UIManager.s_Instance.m_AllianceMenu.HideAllianceInfoPopup(true);
    }

    /// <summary>
    /// Cells get bJoin true, which hides their connection time. A null or empty list adds nothing
    /// and skips FocusIndex.
    /// </summary>
    public void getGuildMemberOPRDelegate(sbyte returnCode, List<GuildUserInfo> guildUserInfoList)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            if (guildUserInfoList == null || guildUserInfoList.Count == 0)
            {
                DBG.Log("[getGuildMemberOPR] Success! But No one found.");
            }
            else
            {
                DBG.Log("[getGuildMemberOPR] Success! Count : " + guildUserInfoList.Count);
                for (int i = 0; i < guildUserInfoList.Count; i++)
                {
                    AllianceInfoPeopleCellInfo cellInfo = new AllianceInfoPeopleCellInfo();
                    cellInfo.userInfo = guildUserInfoList[i];
                    cellInfo.bJoin = true;
                    alliancePeopleScoll.Add(cellInfo);
                }

                alliancePeopleScoll.FocusIndex(0);
            }
        }
        else
        {
            DBG.Log("[getGuildMemberOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }

    public void requestJoinGuildOPRDelegate(sbyte returnCode, bool bAutoJoined)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[requestJoinGuildOPR] Success! ");
            if (bAutoJoined)
            {
                if (NetworkMgr.IsConnected())
                {
                    StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR(getMyGuildOPRDelegate));
                }
            }
            else
            {
                // A pending request closes the popup with true before the request list reloads; a
                // failed request also closes it with true.
                UIManager.s_Instance.m_AllianceMenu.HideAllianceInfoPopup(true);
                UIManager.s_Instance.m_AllianceMenu.allianceListMenu.GetMyRequestGuildList();
            }
        }
        else
        {
            DBG.Log("[requestJoinGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
            UIManager.s_Instance.m_AllianceMenu.HideAllianceInfoPopup(true);
        }
    }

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

        if (guild != null)
        {
            DBG.Log("guildName" + guild.GName);
        }
        // Runs whatever the result, and here the argument is always false, unlike the other close
        // calls in this popup.
        UIManager.s_Instance.m_AllianceMenu.HideAllianceInfoPopup(false);
    }
}
