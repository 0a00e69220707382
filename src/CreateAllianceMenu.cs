/*
 * Drives the alliance-creation form. SettingMenu resets the name and join-level fields and turns
 * auto-join back on, then redraws the mark, cost and join-mode texts; it also asks the server for
 * the player's guild. The mark index and the auto-join flag are kept between calls and changed by
 * SelectGuildMark and ClickChangeJoinInfoBtn. CreateAlliance checks lord level, gold, the trimmed
 * name (through IsValidName) and the join level in that order, and shows a popup and stops at the
 * first failure. Only when every check passes does it start the create coroutine, whose reply
 * updates the alliance menu's guild record and the player's gold.
 */
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;
using System;
using GuildSystem;


public class CreateAllianceMenu : MonoBehaviour
{

    public InputField allianceInputField;
    public InputField joinLevelInputField;

    public LocalizedText joinInfoText;
    public LocalizedText createInfoText;

    public Image guildMarkImage;
    public LocalizedText changeJoinInfoBtnText;

    /// <summary>
    /// Starts at 1. It is passed to getGuildMarkIcon and, cast to short, to the create request.
    /// SettingMenu does not reset it, so a mark chosen earlier is still selected when the menu
    /// reopens.
    /// </summary>
    int guildMarkNum = 1;
    /// <summary>
    /// Sent with the create request. It picks which pair of localized strings SetJoinInfo shows,
    /// and SettingMenu forces it back to true.
    /// </summary>
    bool bAutoJoin = true;

    public void SettingMenu()
    {
        UIManager.s_Instance.m_AllianceMenu.SettingNoti(GuildNotiKind_E.None);

        // The request is asynchronous. Its reply may call the alliance menu's SettingMenu after
        // the field resets below have already run.
        GetMyGuildInfo();

        allianceInputField.text = string.Empty;
        joinLevelInputField.text = string.Empty;
        bAutoJoin = true;

        SetGuildMark();
        SetCreateInfo();
        SetJoinInfo();
    }

    void GetMyGuildInfo()
    {
        // Nothing is requested while disconnected, so the alliance menu keeps the guild record it
        // already had.
        if (NetworkMgr.IsConnected())
            StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR(getMyGuildOPRDelegate));
    }

    void SetGuildMark()
    {
        guildMarkImage.sprite = EpicTales.s_Instance.getGuildMarkIcon(guildMarkNum);
    }

    void SetJoinInfo()
    {
        if (!bAutoJoin)
        {
            joinInfoText.text = Translation.GetStr(4067);
            changeJoinInfoBtnText.text = Translation.GetStr(4069);
        }
        else
        {
            joinInfoText.text = Translation.GetStr(4068);
            changeJoinInfoBtnText.text = Translation.GetStr(4070);
        }
    }

    void SetCreateInfo()
    {
        // The level fills placeholder 0 and the gold fills placeholder 1. The "n0" format adds the
        // current culture's digit grouping and no decimals, e.g. 1000000 becomes "1,000,000" under
        // en-US.
        createInfoText.text = string.Format(Translation.GetStr(4071), Const.c_iCreateGuildLevel, Const.c_iCreateGuildGold.ToString("n0"));
    }

    public void SelectGuildMark(int markNum)
    {
        // The index is stored without a range check and the mark image is redrawn at once.
        guildMarkNum = markNum;
        SetGuildMark();
    }

    public void ClickChangeJoinInfoBtn()
    {
        // Flips the flag on each click, then redraws both join texts.
        if (bAutoJoin)
            bAutoJoin = false;
        else
            bAutoJoin = true;

        SetJoinInfo();
    }

    public void CreateAlliance()
    {
        // Checks run from cheapest to most specific: level, gold, name, join level. Each failure
        // shows its own popup and returns before any request is made.
        if (EpicTales.s_Instance.m_iLordLevel < Const.c_iCreateGuildLevel)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(4176), Const.c_iCreateGuildLevel));
            return;
        }

        if (EpicTales.s_Instance.m_iGold < Const.c_iCreateGuildGold)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            return;
        }

        string newGuildName = allianceInputField.text.Trim();

        ErrorCode guildNameErrorCode = IsValidName(newGuildName);

        // ErrorCode.Ok matches none of these branches and falls through to the join-level check.
        if (guildNameErrorCode == ErrorCode.PlayerNameLength)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6074));
            return;
        }
        else if (guildNameErrorCode == ErrorCode.PlayerNameInvalid)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6075));
            return;
        }
        else if (guildNameErrorCode == ErrorCode.PlayerNameSlang)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6075));
            return;
        }

        string joinLevel = joinLevelInputField.text.Trim();
        // Accepts only 1 through Const.c_iMaxLordLevel, e.g. "0" or an empty field is rejected and
        // "1" passes. The range is shown in the popup text.
        if (string.IsNullOrEmpty(joinLevel) || Convert.ToInt32(joinLevel) < 1 || Convert.ToInt32(joinLevel) > Const.c_iMaxLordLevel)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format("{0} (Lv.1 ~ Lv.{1})", Translation.GetStr(10129), Const.c_iMaxLordLevel));
            return;
        }

        // When disconnected, the method returns silently with no popup.
        if (NetworkMgr.IsConnected())
            StartCoroutine(GuildMgr.s_Instance.createGuildOPR(allianceInputField.text, (short)guildMarkNum, bAutoJoin, Convert.ToInt32(joinLevelInputField.text), createGuildOPRDelegate));
    }

    /// <summary>
    /// Runs four checks in order: length, special characters for the current localization type,
    /// then two slang lists. The first hit returns, and both slang lists map to PlayerNameSlang.
    /// </summary>
    public ErrorCode IsValidName(string name)
    {
        if (NameChecker.IsInvalidLength(name))
        {
            DBG.Log("name has Over Length character. Input Name : " + name);
            return ErrorCode.PlayerNameLength;
        }

        if (NameChecker.HasSpecialChar(name, (int)Translation.s_Instance.m_LocalizationType))
        {
            DBG.Log("name has special character. Input Name : " + name);
            return ErrorCode.PlayerNameInvalid;
        }

        if (EpicTales.s_Instance.slang.match(name) > 0)
        {
            DBG.Log("name has Slang character. Input Name : " + name);
            return ErrorCode.PlayerNameSlang;
        }

        if (EpicTales.s_Instance.slangName.match(name) > 0)
        {
            DBG.Log("name has Slang character. Input Name : " + name);
            return ErrorCode.PlayerNameSlang;
        }

        return ErrorCode.Ok;
    }

    public void ClickSelectMark()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.SelectGuildMarkPopup);
        UIManager.s_Instance.m_SelectGuildMarkPopup.SettingPopup(guildMarkNum);
    }

    /// <summary>
    /// On success, stores myGuild on the alliance menu even when it is null. Only a positive GId
    /// updates the player's guild id, name and chat channel. Any non-null guild then rebuilds the
    /// alliance menu. On failure it only logs.
    /// </summary>
    public void getMyGuildOPRDelegate(sbyte returnCode, Guild myGuild)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[getMyGuildOPR] Success! ");
            UIManager.s_Instance.m_AllianceMenu.myGuildRecv = myGuild;
            //길드정보 갱신
            if (myGuild != null)
            {
                if(myGuild.GId > 0)
                {
                    EpicTales.s_Instance.myGuildId = myGuild.GId;
                    EpicTales.s_Instance.myGuildName = myGuild.GName;
                    RootSingleTone.s_Instance.GetChatConnObj().TryChangeGuildChannel();
                }
                
                DBG.Log("Guild Id = " + myGuild.GId);
                UIManager.s_Instance.m_AllianceMenu.SettingMenu();
            }

        }
        else
        {
            DBG.Log("[getMyGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }

    /// <summary>
    /// On success, hands the new guild to JoinAllianceSetting. It then replaces local gold with the
    /// server's iGold instead of subtracting the cost locally.
    /// </summary>
    public void createGuildOPRDelegate(sbyte returnCode, Guild myGuild, int iGold)
    {
        if (EpicTales.s_Instance.GuildErrorCheck(returnCode))
        {
            DBG.Log("[createGuildOPR] Success! new Guild Id : " + myGuild.GId);
            UIManager.s_Instance.m_AllianceMenu.JoinAllianceSetting(myGuild);

            EpicTales.s_Instance.m_iGold = iGold;
        }
        else
        {
            DBG.Log("[createGuildOPR] response FAIL. returnCode : " + (GuildErrorCode)returnCode);
        }
    }
}
