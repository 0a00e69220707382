/*
 * Offers a paid reset in one of two modes, arena or hero story, which SettingPopup stores before
 * the popup is used. SettingPopup fills the message and the remaining-resets label for that mode.
 * ClickResetBtn checks the reset cap and the gem balance locally, then starts the matching
 * coroutine if connected. Each coroutine sends an encrypted request and waits behind a loading
 * bar. On success it copies the three integers the server returns into the shared EpicTales state
 * and refreshes the matching menu. Known failure codes reuse the popups from the local checks, and
 * the popup closes after every reply.
 */
using UnityEngine;
using System.Collections;
using Locus.NetMessage;

public class ArenaResetPopup : UIPopup
{
    public LocalizedText msg;
    public LocalizedText title;
    public UnityEngine.UI.Text resetCntText;
    /// <summary>
    /// Set only by SettingPopup, and ClickResetBtn branches on it, so SettingPopup has to run first
    /// for a click to act on the intended mode.
    /// </summary>
    ArenaResetPopupKind_E myKind;

    public void SettingPopup(ArenaResetPopupKind_E kind)
    {
        myKind = kind;

        switch (myKind)
        {
            case ArenaResetPopupKind_E.Arena:
                // Both modes use format string 4134, filled with the gem price and a mode-name
                // string, so only the arguments differ between the cases.
                msg.text = string.Format(Translation.GetStr(4134), Const.c_iArenaResetGem, Translation.GetStr(9));
                // Shows remaining over maximum: with a maximum of 3 and 1 reset used, the label
                // reads "2/3".
                resetCntText.text = string.Format("{0}/{1}", Const.c_iArenaMaxResetCnt - EpicTales.s_Instance.m_ArenaResetCnt, Const.c_iArenaMaxResetCnt);
                break;
            case ArenaResetPopupKind_E.HeroStory:
                msg.text = string.Format(Translation.GetStr(4134), Const.c_iHeroStoryResetGem, Translation.GetStr(58));
                resetCntText.text = string.Format("{0}/{1}", Const.c_iHeroStoryResetMaxCnt - EpicTales.s_Instance.m_iHeroStoryResetCnt, Const.c_iHeroStoryResetMaxCnt);
                break;
        }
    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.ArenaResetPopup);
    }

    public void ClickResetBtn()
    {
        // Checks run in a fixed order: reset cap, then gems, then connection. The first failing
        // check shows its popup and returns, leaving this popup open. When not connected, nothing
        // happens at all.
        switch (myKind)
        {
            case ArenaResetPopupKind_E.Arena:
                if (EpicTales.s_Instance.m_ArenaResetCnt >= Const.c_iArenaMaxResetCnt)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10116));
                    return;
                }

                if (EpicTales.s_Instance.m_iGem < Const.c_iArenaResetGem)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                    UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                    return;
                }

                if (NetworkMgr.IsConnected())
                {
                    StartCoroutine(CoArenaCntReset());
                }
                break;
            case ArenaResetPopupKind_E.HeroStory:
                if (EpicTales.s_Instance.m_iHeroStoryResetCnt >= Const.c_iHeroStoryResetMaxCnt)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10116));
                    return;
                }

                if (EpicTales.s_Instance.m_iGem < Const.c_iHeroStoryResetGem)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                    UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                    return;
                }

                if (NetworkMgr.IsConnected())
                {
                    StartCoroutine(CoHeroStoryReset());
                }
                break;
        }
    }

    IEnumerator CoArenaCntReset()
    {
        // Expects three integers back, read below as a value subtracted from 5, the new reset
        // count and the new gem balance.
        var netEvent = NetworkMgr.GameServer.SendOPREncrypted<int, int, int>("sendResetArenaChallCnt");
        yield return netEvent.WaitUntilDoneWithLoadingBar();

        if (netEvent.IsSucceeded)
        {
            // The first result is subtracted from 5, so a result of 2 leaves a challenge count of
            // 3.
            EpicTales.s_Instance.m_ArenaChallengeCount = 5 - netEvent.Result1;
            EpicTales.s_Instance.m_ArenaResetCnt = netEvent.Result2;
            EpicTales.s_Instance.m_iGem = netEvent.Result3;
            // Called after the fields are written, so it runs against the updated values.
            UIManager.s_Instance.m_ArenaMenu.RefreshChallCnt();

            EpicTales.s_Instance.SetRetention("Buy_Arena");
            DBG.Log("Reset Complate");
        }
        else if (netEvent.ReturnCode == 9)
        {
            // Return code 9 gets the same gem popup as the local gem check, and code 17 gets the
            // same notice as the local cap check. Any other code goes to the generic error handler
            // and is logged.
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else if (netEvent.ReturnCode == 17)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10116));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(netEvent);
            DBG.LogError(netEvent.ReturnCode);
        }

        // Reached on every outcome, so the popup closes whether the reset succeeded or failed,
        // even right after another popup was shown.
        HidePopup();
    }

    IEnumerator CoHeroStoryReset()
    {
        // Same flow as the arena reset, except that the first result replaces the ticket count
        // directly instead of being subtracted from a constant.
        var netEvent = NetworkMgr.GameServer.SendOPREncrypted<int, int, int>("sendResetHeroStoryTicket");
        yield return netEvent.WaitUntilDoneWithLoadingBar();

        if (netEvent.IsSucceeded)
        {
            EpicTales.s_Instance.m_iHeroStoryTicket = netEvent.Result1;
            EpicTales.s_Instance.m_iHeroStoryResetCnt = netEvent.Result2;
            EpicTales.s_Instance.m_iGem = netEvent.Result3;

            // Rebuilds the hero story menu after the ticket count, reset count and gems have been
            // written.
            UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();

            EpicTales.s_Instance.SetRetention("Buy_HeroBattle");
            DBG.Log("Reset Complate");
        }
        else if (netEvent.ReturnCode == 9)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else if (netEvent.ReturnCode == 17)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10116));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(netEvent);
            DBG.LogError(netEvent.ReturnCode);
        }

        HidePopup();
    }
}
