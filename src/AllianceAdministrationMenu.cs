/*
 * Drives the guild administration panel. Enabling the panel asks the server for the player's
 * guild. The reply is stored in the shared myGuildRecv field on the alliance menu. Only after that
 * are the level, join limit, mark, points, join mode and notice filled in, and a second request
 * loads the member list into requestPeopleScroll. The buttons open a popup by name and then call
 * its SettingPopup. updateGuildInfoOPRDelegate refreshes just the join level and join mode texts
 * after a settings reply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using GuildSystem;

public class AllianceAdministrationMenu : MonoBehaviour
{
    /// <summary>
    /// Each member-list reply replaces this list, so it holds whatever the last successful reply
    /// carried, including null.
    /// </summary>
    [HideInInspector]
    public List<GuildUserInfo> guildMemberList = new List<GuildUserInfo>();
    public ReuseableScroller requestPeopleScroll;

    public LocalizedText allianceLevelText;
    public LocalizedText alliancePointText;
    public LocalizedText joinInfoText;
    public LocalizedText changeJoinInfoBtnText;

    public LocalizedText limitLevelText;

    public Image markImage;

    /// <summary>
    /// Runs every time the panel is shown, so the guild data is fetched again on each open rather
    /// than reused.
    /// </summary>
    private void OnEnable()
    {
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.ModifiShow);

        GetMyGuildInfo();
    }

    /// <summary>
    /// Without a connection no request starts and the panel keeps whatever texts it showed before.
    /// </summary>
    private void GetMyGuildInfo()
    {
        if(NetworkMgr.IsConnected())
        {
            StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR(getMyGuildOPRDelegate));
        }
    }

    /// <summary>
    /// Reads myGuildRecv, so it must run only after getMyGuildOPRDelegate has stored a non-null
    /// guild. It also starts the member-list request through GetMyGuildUserInfoList.
    /// </summary>
    private void SetGuildMemberList()
    {
        allianceLevelText.text = string.Format("Lv.{0}",UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GLevel);
        limitLevelText.text = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.JoinLevel.ToString();
        markImage.sprite = EpicTales.s_Instance.getGuildMarkIcon(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GMark);

        SetGuildPointText();
        SetJoinInfoText();
        GetMyGuildUserInfoList();
        UIManager.s_Instance.m_AllianceMenu.SetNotiText(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.Notice);
    }

    private void SetJoinInfoText()
    {
        // The info text and the button text always switch together: AutoJoin false picks 4082 and
        // 4069, AutoJoin true picks 4081 and 4070.
        if(!UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AutoJoin)//수락제)
        {
            joinInfoText.text = Translation.GetStr(4082);
            changeJoinInfoBtnText.text = Translation.GetStr(4069);
        }
        else//자유 가입제
        {
            joinInfoText.text = Translation.GetStr(4081);
            changeJoinInfoBtnText.text = Translation.GetStr(4070);
        }
    }

    public void SetGuildPointText()
    {
        // "n0" adds group separators and drops decimals under the current culture, so 12345 shows
        // as "12,345" in en-US.
        alliancePointText.text = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GPoint.ToString("n0");
    }

    public void GetMyGuildUserInfoList()
    {
        if (NetworkMgr.IsConnected())
        {
            // The guild id comes from myGuildRecv, and the reply is handled by
            // getReqGuildMemberOPRDelegate.
            StartCoroutine(GuildMgr.s_Instance.getReqGuildMemberOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, getReqGuildMemberOPRDelegate));
        }
    }

    public void ClickChangeJoinInfoBtn()
    {
        // Each button shows its popup first and then fills it through the popup reference held by
        // UIManager.
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GuildJoinStateChangePopup);
        UIManager.s_Instance.m_GuildJoinStateChangePopup.SettingPopup();
    }

    public void ClickChangeLevelBtn()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GuildChangeLevelPopup);
        UIManager.s_Instance.m_GuildChangeLevelPopup.SettingPopup();
    }

    public void ShowAllianceBreakPopup()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GuildBreakPopup);
        UIManager.s_Instance.m_GuildBreakPopup.SettingPopup();
    }

    public void ShowGiveAllianceReaderPopup()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GiveGuildReaderPopup);
        UIManager.s_Instance.m_GiveGuildReaderPopup.SettingPopup();
    }

    public void ShowAllianceDiningPopup()
    {
        // TimeSpan ticks are 100 ns, so dividing by 10,000,000 gives seconds: 900,000,000 ticks
        // becomes 90. Any positive remainder shows notice 4083 and stops; zero or negative opens
        // the dinner popup.
        float remainTime = GuildMgr.s_Instance.GetRemainTime(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingTime).Ticks / 10000000f;

        if (remainTime > 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4083));
            return;
        }

        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GuildDinnerPopup);
        UIManager.s_Instance.m_GuildDinnerPopup.SettingPopup();
    }

    /// <summary>
    /// GuildErrorCheck decides success. On success the guild is stored even when null. The global
    /// id, name and chat channel change only when GId &gt; 0, while SetGuildMemberList runs for any
    /// non-null guild, GId 0 included.
    /// </summary>
    public void getMyGuildOPRDelegate(sbyte returnCode, Guild myGuild)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[getMyGuildOPR] Success! ");

            UIManager.s_Instance.m_AllianceMenu.myGuildRecv = myGuild;
            if (myGuild != null)
            {
                if (myGuild.GId > 0)
                {
                    EpicTales.s_Instance.myGuildId = myGuild.GId;
                    EpicTales.s_Instance.myGuildName = myGuild.GName;
                    RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();
                }
                DBG.Log("Guild Id = " + myGuild.GId);
                SetGuildMemberList();
            }
        }
        else
        {
            DBG.Log("[getMyGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
            // On failure the shared guild and the global id and name are cleared before the chat
            // channel switch, so chat sees the cleared id.
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv = null;

            EpicTales.s_Instance.myGuildId = 0;
            EpicTales.s_Instance.myGuildName = string.Empty;
            RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();

            //CMD_EC_NOT_A_GUILD_MBR, // 길드회원이 아님
            if (returnCode == (sbyte)GuildErrorCode.CMD_EC_NOT_A_GUILD_MBR)
            {
                // Only the not-a-member code rebuilds the alliance menu; other failure codes leave
                // the current view as it is.
                UIManager.s_Instance.m_AllianceMenu.SettingMenu();
            }
        }
    }

    /// <summary>
    /// Unlike the get reply, this does not switch the chat channel or reload members. It refreshes
    /// only the join level and join mode texts and closes the settings popup.
    /// </summary>
    public void updateGuildInfoOPRDelegate(sbyte returnCode, Guild myGuild)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[updateGuildInfoOPR] Success! update Guild Id : " + myGuild.GId);

            UIManager.s_Instance.m_AllianceMenu.myGuildRecv = myGuild;
            if (myGuild != null)
            {
                if (myGuild.GId > 0)
                {
                    EpicTales.s_Instance.myGuildId = myGuild.GId;
                    EpicTales.s_Instance.myGuildName = myGuild.GName;
                }
            }

            limitLevelText.text = myGuild.JoinLevel.ToString();
            SetJoinInfoText();
            // The join-state popup is checked first, so at most one of the two settings popups is
            // hidden per reply.
            if (UIManager.s_Instance.m_GuildJoinStateChangePopup != null && UIManager.s_Instance.m_GuildJoinStateChangePopup.gameObject.activeSelf)
            {
                UIManager.s_Instance.HidePopup(POPUPNAME_E.GuildJoinStateChangePopup);
            }
            else if (UIManager.s_Instance.m_GuildChangeLevelPopup != null && UIManager.s_Instance.m_GuildChangeLevelPopup.gameObject.activeSelf)
            {
                UIManager.s_Instance.HidePopup(POPUPNAME_E.GuildChangeLevelPopup);
            }
        }
        else
        {
            DBG.Log("[updateGuildInfoOPR] response FAIL. returnCode : " +(GuildErrorCode)returnCode);
        }
    }

    /// <summary>
    /// The scroller is cleared and rebuilt from the reply. idx records each entry's position, which
    /// matches guildMemberList order. A null list leaves the scroller empty, and FocusIndex(0)
    /// still runs.
    /// </summary>
    public void getReqGuildMemberOPRDelegate(sbyte returnCode, List<GuildUserInfo> guildUserInfoList)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            if (guildUserInfoList == null || guildUserInfoList.Count == 0)
            {
                DBG.Log("[getReqGuildMemberOPR] Success! But No one found.");
            }
            else
            {
                DBG.Log("[getReqGuildMemberOPR] Success! Count : " + guildUserInfoList.Count);
            }

            // This is assigned before the null check, so a null reply also replaces the stored
            // list.
            guildMemberList = guildUserInfoList;

            requestPeopleScroll.Clear();

            if (guildUserInfoList != null)
            {
                for (int i = 0; i < guildUserInfoList.Count; i++)
                {
                    AllianceInfoPeopleCellInfo cellInfo = new AllianceInfoPeopleCellInfo();
                    cellInfo.userInfo = guildUserInfoList[i];
                    cellInfo.idx = i;
                    requestPeopleScroll.Add(cellInfo);
                }
            }

            requestPeopleScroll.FocusIndex(0);
        }
        else
        {
            DBG.Log("[getReqGuildMemberOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }

}
