/*
 * Shows the player's own guild: name, leader, mark, points, coin amount, member count, member
 * list, and two countdowns driven by MeetingTime and AttendTime. Enabling requests the player's
 * guild and stores the reply in the shared myGuildRecv. SetGuildInfo then fills the header and
 * requests the members. That reply fills the scroller, the member count and both join-state texts.
 * The countdowns in Update do nothing until myGuildRecv is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using GuildSystem;

public class AllianceInfoMenu : MonoBehaviour {

    public LocalizedText alliancePeopleNumText;
    public LocalizedText allianceNameText;
    public LocalizedText masterNameText;
    public LocalizedText alliancePointText;
    public ButtonSound withdrawalBtn;
    public ReuseableScroller alliancePeopleScroll;

    public Text guildCoinText;

    public Image markImage;

    public Text dinnerRemainTime;
    public LocalizedText dinnerJoinInfoText;

    public Text manaRemainTime;
    public LocalizedText manaJoinInfoText;

    private void Awake()
    {
        // Shows 0 against the fixed 50 as a placeholder until the member reply sets the real
        // count.
        alliancePeopleNumText.text = string.Format(Translation.GetStr(4074), 0, 50);
    }

    private void OnEnable()
    {
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.Show);

        GetMyGuildInfo();
    }

    /// <summary>
    /// Runs every frame, recomputing both countdowns from myGuildRecv so they tick without further
    /// server calls.
    /// </summary>
    private void Update()
    {
        UpdateDinnerRemainTime();
        UpdateManaRemainTime();
    }

    private void UpdateDinnerRemainTime()
    {
        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv == null)
            return;

        // Ticks divided by 10,000,000 give seconds, and the (int) cast truncates, so 59.9 s shows
        // as 59. The text is written before the visibility check, so a hidden label keeps its last
        // value.
        float remainTime = GuildMgr.s_Instance.GetRemainTime(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingTime).Ticks / 10000000f;

        dinnerRemainTime.text = EpicTales.s_Instance.RemainTimeToString((int)remainTime);

        if (remainTime <= 0)
        {
            dinnerRemainTime.gameObject.SetActive(false);
        }
        else
        {
            dinnerRemainTime.gameObject.SetActive(true);
        }
    }

    private void UpdateManaRemainTime()
    {
        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv == null)
            return;

        // Same as the dinner countdown, but it uses AttendTime and the mana label.
        float remainTime = GuildMgr.s_Instance.GetRemainTime(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendTime).Ticks / 10000000f;

        manaRemainTime.text = EpicTales.s_Instance.RemainTimeToString((int)remainTime);

        if(remainTime <= 0)
        {
            manaRemainTime.gameObject.SetActive(false);
        }
        else
        {
            manaRemainTime.gameObject.SetActive(true);
        }
    }

    private void GetMyGuildInfo()
    {
        if (NetworkMgr.IsConnected())
        {
            StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR(getMyGuildOPRDelegate));
        }
    }

    /// <summary>
    /// Requires a non-null myGuildRecv. Only the leader case calls SwitchButton; a non-leader
    /// leaves the button state untouched.
    /// </summary>
    public void SetGuildInfo()
    {
        if(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterId == EpicTales.s_Instance.m_Id)
        {
            UIManager.s_Instance.m_AllianceMenu.SwitchButton(true);
        }
        allianceNameText.text = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GName;
        masterNameText.text = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterName;
        markImage.sprite = EpicTales.s_Instance.getGuildMarkIcon(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GMark);
        alliancePointText.text = UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GPoint.ToString("n0");
        GetMyGuildUserInfoList();
        SetWithdrawalBtn();
        // The coin amount is read from the coinExchangeDic entry with key 3 and formatted with
        // separators.
        guildCoinText.text = EpicTales.s_Instance.coinExchangeDic[3].ExchangeCoin.ToString("n0");
        UIManager.s_Instance.m_AllianceMenu.SetNotiText(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.Notice);
    }

    /// <summary>
    /// An ended countdown shows 10134 and skips the state check. Otherwise the state decides the
    /// text: 0 gives 10132 and 1 gives 10133. -1 shows notice 4075 and closes the alliance menu.
    /// Any other value leaves the text unchanged.
    /// </summary>
    private void SetJoinDinnerInfo()
    {
        float remainTime = GuildMgr.s_Instance.GetRemainTime(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MeetingTime).Ticks / 10000000f;

        if (remainTime <= 0)
        {
            dinnerJoinInfoText.text = Translation.GetStr(10134);
            return;
        }

        switch (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateJoinMeeting(EpicTales.s_Instance.m_Id))
        {
            case 0:
                dinnerJoinInfoText.text = Translation.GetStr(10132);
                break;
            case 1:
                dinnerJoinInfoText.text = Translation.GetStr(10133);
                break;
            case -1:
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4075));
                UIManager.s_Instance.HideMenu(MENUNAME_E.AllianceMenu);
                break;
        }
    }

    /// <summary>
    /// Uses the same rules as the dinner info, but with AttendTime and GetStateAttend.
    /// </summary>
    private void SetJoinManaInfo()
    {
        float remainTime = GuildMgr.s_Instance.GetRemainTime(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.AttendTime).Ticks / 10000000f;

        if (remainTime <= 0)
        {
            manaJoinInfoText.text = Translation.GetStr(10134);
            return;
        }

        switch (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GetStateAttend(EpicTales.s_Instance.m_Id))
        {
            case 0:
                manaJoinInfoText.text = Translation.GetStr(10132);
                break;
            case 1:
                manaJoinInfoText.text = Translation.GetStr(10133);
                break;
            case -1:
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4075));
                UIManager.s_Instance.HideMenu(MENUNAME_E.AllianceMenu);
                break;
        }
    }

    private void GetMyGuildUserInfoList()
    {
        if (NetworkMgr.IsConnected())
        {
            StartCoroutine(GuildMgr.s_Instance.getGuildMemberOPR(UIManager.s_Instance.m_AllianceMenu.myGuildRecv.GId, getMyGuildMemberOPRDelegate));
        }
    }

    /// <summary>
    /// The guild master never sees the withdrawal button; every other member does.
    /// </summary>
    private void SetWithdrawalBtn()
    {
        if (UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MasterId == EpicTales.s_Instance.m_Id)
        {
            withdrawalBtn.gameObject.SetActive(false);
        }
        else
        {
            withdrawalBtn.gameObject.SetActive(true);
        }
    }

    private void SetAlliancePeopleNumText()
    {
        alliancePeopleNumText.text = string.Format(Translation.GetStr(4074), UIManager.s_Instance.m_AllianceMenu.myGuildRecv.MemberCnt, 50);
    }

    public void ClickCoinExchangeBtn()
    {
        UIManager.s_Instance.ShowMenu(MENUNAME_E.CoinExchangeMenu);
        UIManager.s_Instance.m_CoinExchangeMenu.ChangeCoinExchangeList(2);
    }

    public void ClickWithdrawalBtn()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.GuildWithdrawalPopup);
        UIManager.s_Instance.m_GuildWithdrawalPopup.SettingPopup();
    }

    public void ClickDispatchBtn()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
        UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10236));
    }

    public void ClickDinnerBtn()
    {
        UIManager.s_Instance.m_AllianceMenu.ShowDiningPopup();
    }

    public void ClickManaSpringBtn()
    {
        UIManager.s_Instance.m_AllianceMenu.ShowManaSpringPopup();
    }

    /// <summary>
    /// Same flow as the administration panel's handler, except success fills this menu through
    /// SetGuildInfo.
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
                SetGuildInfo();
            }
        }
        else
        {
            DBG.Log("[getMyGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv = null;

            EpicTales.s_Instance.myGuildId = 0;
            EpicTales.s_Instance.myGuildName = string.Empty;

            RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();
            //CMD_EC_NOT_A_GUILD_MBR, // 길드회원이 아님
            if (returnCode == (sbyte)GuildErrorCode.CMD_EC_NOT_A_GUILD_MBR)
            {
                UIManager.s_Instance.m_AllianceMenu.SettingMenu();
            }
        }
    }
    /// <summary>
    /// The scroller is rebuilt only when the list is non-null; a null list keeps the previous rows.
    /// bJoin false makes the cells show connection times. The join states and the count are
    /// refreshed on any success, an empty list included.
    /// </summary>
    public void getMyGuildMemberOPRDelegate(sbyte returnCode, List<GuildUserInfo> guildUserInfoList)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            if (guildUserInfoList == null || guildUserInfoList.Count == 0)
            {
                DBG.Log("[getMyGuildMemberOPR] Success! But No one found.");
            }
            else
            {
                DBG.Log("[getMyGuildMemberOPR] Success! Count : " + guildUserInfoList.Count);
            }
            if(guildUserInfoList != null)
            {
                alliancePeopleScroll.Clear();

                for (int i = 0; i <guildUserInfoList.Count; i++)
                {
                    AllianceInfoPeopleCellInfo cellInfo = new AllianceInfoPeopleCellInfo();
                    cellInfo.userInfo = guildUserInfoList[i];
                    cellInfo.bJoin = false;
                    alliancePeopleScroll.Add(cellInfo);
                }

                alliancePeopleScroll.FocusIndex(0);
            }

            SetJoinDinnerInfo();
            SetJoinManaInfo();

            // The count comes from myGuildRecv.MemberCnt, not from the length of the returned
            // list.
            SetAlliancePeopleNumText();
        }
        else
        {
            DBG.Log("[getMyGuildMemberOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }

    /// <summary>
    /// Success hands off to the alliance menu's WithdrawalAlliance; failure only logs.
    /// </summary>
    public void leaveGuildOPRDelegate(sbyte returnCode)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[leaveGuildOPR] Success! ");

            UIManager.s_Instance.m_AllianceMenu.WithdrawalAlliance();
        }
        else
        {
            DBG.Log("[leaveGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }
}
