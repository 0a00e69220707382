/*
 * Shows and runs the reinforcement ("+level") popup for one soul stone, sending each attempt to
 * the game server. SettingPopup fills the UI from a ProtoSoulStone: name, icons, the gold cost for
 * the next level, the current and next main-option value, sub-options and a grade message.
 * ClickReinforce and ClickReinforce10 check gold, the level cap and the connection, set
 * mb_SendReincarnation, and start a coroutine. The coroutine sends the request, plays a failure or
 * success effect, then copies the server's gold and stone state into m_ProtoSoulStone, refreshes
 * the hero menu and redraws through SettingPopup or MaxSetting. mb_SendReincarnation is a shared
 * busy flag that blocks new clicks and HidePopup while an attempt runs. SettingPopup must run
 * before any attempt, because it creates the effect objects and sets the cost.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Locus.NetMessage;
using SimpleJson;
/// <summary>
/// Popup for one soul stone held in m_ProtoSoulStone; the reinforce coroutines overwrite that
/// object's level, grade and sub-options with server data, then redraw from it.
/// </summary>
public class SoulStoneReinforcePopup : UIPopup
{
    public Text mt_ReinforceResult;
    public Text mt_ReinforceResult2;
    public GameObject mg_SoulStoneReinforceEffPrefab;
    public GameObject mg_SoulStoneSucessEffPrefab;
    public Image mi_SoulStoneIcon;
    public Image mi_SoulStoneFrame;
    public Image mi_SoulStoneQuality;
    public Text mt_IfReinforceSucess;
    public Text mt_MaxMainOption;
    public Text mt_SoulStoneReinforce;
    public Text mt_SoulStoneName;
    public Text mt_ReinforceBtnText;
    public Text mt_BeforeMainOption;
    public Text mt_NextMainOption;
    public GameObject mg_Arrow;
    public Image mi_SlotAmuletIcon;
    /// <summary>
    /// Indexed by the same position as m_ProtoSoulStone.subOption. SettingPopup can also write a
    /// note into the entry whose index equals the number of shown sub-options.
    /// </summary>
    public Text[] mt_SubOption;
    public Text mt_RightMsg;
    public Text mt_LineMsg;

    public GameObject mg_Black;
    public GameObject mg_Title;
    public GameObject mg_ReinforceArrow;
    public Text mt_ReincarnationGold;
    public Text mt_10Reinforce;
    public Text mt_10Count;
    /// <summary>
    /// True while a ten-attempt run is in progress. Pressing the 10x button again while it is true
    /// requests a cancel instead of starting another run.
    /// </summary>
    bool mb_10Reinforce = false;
    /// <summary>
    /// Cancel request, read at the start of each loop iteration in coSoulStoneReinforce10 and
    /// cleared when the run ends.
    /// </summary>
    bool mb_10ReinforceCancel;
    /// <summary>
    /// Busy flag, true from a reinforce click until its coroutine finishes. It blocks further
    /// clicks and HidePopup, so the popup stays open while a request and its effects are in flight.
    /// </summary>
    bool mb_SendReincarnation = false;
    ProtoSoulStone m_ProtoSoulStone;
    SoulStoneElement m_SoulStoneElement;
    /// <summary>
    /// Gold cost of one attempt at the next level, refreshed by every SettingPopup call.
    /// ClickReinforce10 compares ten times this value against current gold.
    /// </summary>
    int mi_NeedCount;

    /// <summary>
    /// Effect instances that setPrefab creates once and the coroutines toggle on each attempt. The
    /// Animator fields give the length of the first clip, which is used as the wait time.
    /// </summary>
    GameObject mg_SoulStoneEff_1;
    Animation_Play_Effect m_SoulStonePlayEff_1;
    Animator m_SoulStoneAnimator_1;
    GameObject mg_SoulStoneEff_2;
    Animation_Play_Effect m_SoulStonePlayEff_2;
    Animator m_SoulStoneAnimator_2;
    public void HidePopup()
    {
        // Ignored while a request runs, so the coroutine's UI targets stay in place until it
        // finishes.
        if (mb_SendReincarnation)
            return;
        UIManager.s_Instance.HidePopup(POPUPNAME_E.SoulStoneReinforcePopup);
    }
    void setPrefab()
    {
        // Created lazily on the first SettingPopup and reused afterwards. Effect 1 spawns at world
        // position (0, 0.89, 0) and effect 2 at the origin; both stay hidden until an attempt
        // plays them.
        if (mg_SoulStoneEff_1 == null)
        {
            mg_SoulStoneEff_1 = (GameObject)Instantiate(mg_SoulStoneReinforceEffPrefab, new Vector3(0, 0.89f, 0), Quaternion.identity);
            m_SoulStonePlayEff_1 = mg_SoulStoneEff_1.GetComponent<Animation_Play_Effect>();
            m_SoulStoneAnimator_1 = mg_SoulStoneEff_1.GetComponent<Animator>();
            mg_SoulStoneEff_1.SetActive(false);
        }
        if (mg_SoulStoneEff_2 == null)
        {
            mg_SoulStoneEff_2 = (GameObject)Instantiate(mg_SoulStoneSucessEffPrefab, Vector3.zero, Quaternion.identity);
            m_SoulStonePlayEff_2 = mg_SoulStoneEff_2.GetComponent<Animation_Play_Effect>();
            m_SoulStoneAnimator_2 = mg_SoulStoneEff_2.GetComponent<Animator>();
            mg_SoulStoneEff_2.SetActive(false);
        }
    }
    void OnEnable()
    {
        // Hides the previous attempt's result text each time the popup is shown again.
        mt_ReinforceResult.gameObject.SetActive(false);
    }
    /// <summary>
    /// Redraws the whole popup for pss at its current level. It also runs after each attempt that
    /// leaves the stone below the cap.
    /// </summary>
    public void SettingPopup(ProtoSoulStone pss)
    {
        setPrefab();

        m_ProtoSoulStone = pss;
        
        mg_Black.SetActive(false);
        mg_Title.SetActive(true);
        mg_ReinforceArrow.SetActive(true);

        mt_SoulStoneName.text = Translation.GetStr(m_ProtoSoulStone.soulStoneElement.SoulStoneNameID);
        mi_SoulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneIcon(m_ProtoSoulStone.soulStoneElement.SoulStoneIcon);
        mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame(m_ProtoSoulStone.grade);
        mi_SoulStoneQuality.sprite = EpicTales.s_Instance.getMonsterGradeIcon(m_ProtoSoulStone.soulStoneElement.Quality);

        mt_SoulStoneReinforce.gameObject.SetActive(false);
        // The level badge shows only from +1 up; at level 0 it stays hidden.
        if (m_ProtoSoulStone.totalReinforce > 0)
        {
            mt_SoulStoneReinforce.gameObject.SetActive(true);
            mt_SoulStoneReinforce.text = m_ProtoSoulStone.totalReinforce.ToString();
        }
        // Both labels describe the level being attempted: with totalReinforce 3 the placeholder
        // gets 4. The '+' is placed in front of the translated format string.
        mt_ReinforceBtnText.text = string.Format("+" + Translation.GetStr(89), m_ProtoSoulStone.totalReinforce + 1);
        mt_IfReinforceSucess.text = string.Format("+" + Translation.GetStr(88), m_ProtoSoulStone.totalReinforce + 1);

        // The cost row is keyed by the target level, and its GoldList is indexed by the stone's
        // Quality. For example, level 3 at Quality 2 reads
        // soulStoneReinforceElementDic[4].GoldList[2].
        mi_NeedCount = EpicTales.s_Instance.m_protoDataMgr.soulStoneReinforceElementDic[m_ProtoSoulStone.totalReinforce + 1].GoldList[m_ProtoSoulStone.soulStoneElement.Quality];
        mt_ReincarnationGold.text = mi_NeedCount.ToString("n0");
        // The main option grows linearly: InitValue + level × ReinforceValue, with both rounded to
        // int first. With InitValue 10, ReinforceValue 3 and level 4, now is 22 and next is 25.
        int iInitial = (int)Mathf.RoundToInt(m_ProtoSoulStone.mainOption.InitValue);
        int iValue = (int)Mathf.RoundToInt(m_ProtoSoulStone.mainOption.ReinforceValue);
        int iNow = m_ProtoSoulStone.totalReinforce;
        string optionName = EpicTales.s_Instance.getAbility(EpicTales.s_Instance.m_protoDataMgr.soulStoneMainOptionDataElementDic[m_ProtoSoulStone.mainOption.OptionID].AbilityType);
        // ValueType 2 selects the percent format below; any other value shows a flat number.
        bool IsPercent = EpicTales.s_Instance.m_protoDataMgr.soulStoneMainOptionDataElementDic[m_ProtoSoulStone.mainOption.OptionID].ValueType == 2 ? true : false;
        int now = iInitial + iNow * iValue;
        int next = iInitial + (iNow + 1) * iValue;

        // The max line gets its text below, but only MaxSetting makes it visible.
        mt_MaxMainOption.gameObject.SetActive(false);

        m_SoulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[m_ProtoSoulStone.vnum];
        mi_SlotAmuletIcon.sprite = EpicTales.s_Instance.getAmuletIcon(m_ProtoSoulStone.soulStoneElement.SoulStoneSlot);
        int count = 0;
        // Zero-valued sub-options are hidden. count ends as the number of shown entries and picks
        // the slot for the extra line further down.
        for (int i = 0; i < m_ProtoSoulStone.subOption.Length; i++)
        {
            if (m_ProtoSoulStone.subOption[i].Value == 0)
            {
                mt_SubOption[i].gameObject.SetActive(false);
                continue;
            }
            mt_SubOption[i].gameObject.SetActive(true);
            mt_SubOption[i].text = string.Format("{0}        <color=#FFCB00>+{1}</color>", EpicTales.s_Instance.getAbility(m_ProtoSoulStone.subOption[i].abilityType), m_ProtoSoulStone.subOption[i].Value);
            count++;
        }
        // Uses integer division: (level+1)/3 is how many steps of 3 the next level reaches, and a
        // grade line is shown when that is at least grade. Level 5 with grade 2 gives 6/3 = 2, and
        // 2 − 2 = 0, so this branch runs. Level 4 with grade 2 gives 5/3 = 1 and falls to the else
        // branch.
        if ((m_ProtoSoulStone.totalReinforce + 1) / 3 - m_ProtoSoulStone.grade >= 0)
        {
            mt_LineMsg.transform.parent.gameObject.SetActive(true);
            // When grade 5 steps to 6, next becomes the current value plus FinishReinforceValue
            // instead of plus ReinforceValue, and message 93 names the new grade.
            if (m_ProtoSoulStone.grade + 1 == 6)
            {
                next = iInitial + iNow * iValue + Mathf.RoundToInt(m_ProtoSoulStone.mainOption.FinishReinforceValue);

                mt_LineMsg.text = string.Format(Translation.GetStr(93), EpicTales.s_Instance.getGradeText(m_ProtoSoulStone.grade + 1));
            }
            else
            {
                if (m_ProtoSoulStone.grade >= (m_ProtoSoulStone.totalReinforce + 1) / 3)
                {
                    mt_LineMsg.text = string.Format(Translation.GetStr(95), EpicTales.s_Instance.getGradeText(m_ProtoSoulStone.grade + 1));
                    mt_SubOption[count].gameObject.SetActive(true);
                    mt_SubOption[count].text = string.Format(Translation.GetStr(96));

                }
                else
                {
                    mt_LineMsg.text = Translation.GetStr(94);
                }
            }

        }
        else
        {
            // Below the grade threshold, the line still appears when the next level is a multiple
            // of 3 (e.g. level 2 to 3); at other levels it is hidden.
            if ((m_ProtoSoulStone.totalReinforce + 1) % 3 == 0)
            {
                mt_LineMsg.transform.parent.gameObject.SetActive(true);
                mt_LineMsg.text = Translation.GetStr(94);
            }
            else
            {
                mt_LineMsg.transform.parent.gameObject.SetActive(false);
            }

        }
        mt_BeforeMainOption.gameObject.SetActive(true);
        mt_NextMainOption.gameObject.SetActive(true);
        mg_Arrow.SetActive(true);
        // Before shows the name and current value, Next shows only the new value beside the arrow,
        // and Max holds the name and next value for MaxSetting to reveal.
        if (IsPercent)
        {

            mt_BeforeMainOption.text = string.Format("{0} +{1}%", optionName, now);
            mt_NextMainOption.text = string.Format("+{0}%", next);
            mt_MaxMainOption.text = string.Format("{0} +{1}%", optionName, next);
        }
        else
        {
            mt_BeforeMainOption.text = string.Format("{0} +{1}", optionName, now);
            mt_NextMainOption.text = string.Format("+{0}", next);
            mt_MaxMainOption.text = string.Format("{0} +{1}", optionName, next);
        }

        // Opening this popup ends tutorial 50 if it is active. The coroutine runs on the EpicTales
        // instance, so it is not tied to this popup being enabled.
        if (EpicTales.IsTutorial(50))
        {
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(50));
        }
    }
    /// <summary>
    /// Switches to the capped layout: hides the title and arrows and shows the dimming object and
    /// the max line. The max line's text is the 'next' value from the previous SettingPopup, which
    /// is the level just reached. Sub-options, frame and level badge are redrawn from
    /// m_ProtoSoulStone.
    /// </summary>
    void MaxSetting()
    {
        mt_MaxMainOption.gameObject.SetActive(true);
        mg_Black.SetActive(true);
        mg_Title.SetActive(false);
        mg_ReinforceArrow.SetActive(false);

        mt_LineMsg.text = Translation.GetStr(97);
        int count = 0;
        for (int i = 0; i < m_ProtoSoulStone.subOption.Length; i++)
        {
            if (m_ProtoSoulStone.subOption[i].Value == 0)
            {
                mt_SubOption[i].gameObject.SetActive(false);
                continue;
            }
            mt_SubOption[i].gameObject.SetActive(true);
            mt_SubOption[i].text = string.Format("{0}        <color=#FFCB00>+{1}</color>", EpicTales.s_Instance.getAbility(m_ProtoSoulStone.subOption[i].abilityType), m_ProtoSoulStone.subOption[i].Value);
            count++;
        }
        mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame(m_ProtoSoulStone.grade);
        mt_SoulStoneReinforce.gameObject.SetActive(false);
        if (m_ProtoSoulStone.totalReinforce > 0)
        {
            mt_SoulStoneReinforce.gameObject.SetActive(true);
            mt_SoulStoneReinforce.text = m_ProtoSoulStone.totalReinforce.ToString();
        }
        mt_BeforeMainOption.gameObject.SetActive(false);
        mt_NextMainOption.gameObject.SetActive(false);
        mg_Arrow.SetActive(false);

        // The button reads MAX and the cost shows 0; the click handlers still refuse further
        // attempts through their level check.
        mt_ReinforceBtnText.text = "MAX";
        mt_ReincarnationGold.text = "0";

    }

    /// <summary>
    /// Starts a run of up to ten attempts that stops at the first success. If a run is already
    /// going, the press becomes a cancel: the label switches to text 129 and the counter hides at
    /// once, and the coroutine stops at its next iteration.
    /// </summary>
    public void ClickReinforce10()
    {
        if (mb_SendReincarnation == true)
        {
            if (mb_10Reinforce == true)
            {
                mt_10Count.gameObject.SetActive(false);
                mt_10Reinforce.text = Translation.GetStr(129);
                mb_10ReinforceCancel = true;
                mb_10Reinforce = false;
            }
            return;
        }
        // The affordability check uses ten times the single-attempt cost, even though the run may
        // end after fewer attempts.
        if (mi_NeedCount * 10 > EpicTales.s_Instance.m_iGold)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            return;
        }
        // The level cap is Const.c_iMaxSoulStoneReinforce; at or above it, notice 98 is shown and
        // nothing is sent.
        if (m_ProtoSoulStone.totalReinforce >= Const.c_iMaxSoulStoneReinforce)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(98));
            return;
        }
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }
        mt_10Reinforce.text = Translation.GetStr(117);

        // Both flags are set before the coroutine starts, so the next press of this button is
        // treated as a cancel.
        mb_SendReincarnation = true;
        mb_10Reinforce = true;
        mt_ReinforceResult.gameObject.SetActive(false);
        StartCoroutine("coSoulStoneReinforce10");
    }
    IEnumerator coSoulStoneReinforce10()
    {
        mt_10Count.gameObject.SetActive(true);
        // Each iteration sends one request and waits for it and its effects before the next one
        // starts. The counter shows j+1, so it reads 1 to 10.
        for (int j = 0; j < 10; j++)
        {
            mt_10Count.text = string.Format(Translation.GetStr(216), j + 1);

            // Cancel takes effect only here, between attempts; an attempt already sent finishes
            // with its effects and state update.
            if (mb_10ReinforceCancel == true)
            {
                break;
            }
            mt_ReinforceResult.gameObject.SetActive(false);


            // The hero is read again on every attempt; the request carries that hero's m_iVnum and
            // the stone's slotKey.
            BaseObj bo = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_BaseObj;
            Response<SvrSoulStone, int, bool> response = NetworkMgr.GameServer.SendOPREncrypted<SvrSoulStone, int, bool>("SendSoulStoneReinforce", bo.m_iVnum, m_ProtoSoulStone.slotKey);

            yield return response.WaitUntilDoneWithLoadingBar();
            if (response.IsSucceeded == true)
            {
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Attempt);

                // Result3 is the outcome of the attempt: false plays the failure variant, and true
                // plays the success variant followed by the second effect.
                if (response.Result3 == false)
                {
                    mg_SoulStoneEff_1.SetActive(true);
                    m_SoulStonePlayEff_1.SetShowEffDivisionIndex(8);
                    // Waits 70% of effect 1's first clip before showing the result text, so the
                    // text appears as the animation ends.
                    yield return new WaitForSeconds(m_SoulStoneAnimator_1.runtimeAnimatorController.animationClips[0].length * 0.7f);
                    mg_SoulStoneEff_1.SetActive(false);
                    mt_ReinforceResult.text = Translation.GetStr(92);
                    mt_ReinforceResult.gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.1f);
                    EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Fail);
                }
                else
                {
                    mg_SoulStoneEff_1.SetActive(true);
                    m_SoulStonePlayEff_1.SetShowEffDivisionIndex(7);
                    yield return new WaitForSeconds(m_SoulStoneAnimator_1.runtimeAnimatorController.animationClips[0].length *0.7f);
                    mg_SoulStoneEff_1.SetActive(false);
                    mt_ReinforceResult.text = Translation.GetStr(91);
                    mt_ReinforceResult.gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.1f);
                    EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Success);
                    mg_SoulStoneEff_2.SetActive(true);
                    // The success effect runs for its full first clip length before it is hidden.
                    yield return new WaitForSeconds(m_SoulStoneAnimator_2.runtimeAnimatorController.animationClips[0].length);
                    mg_SoulStoneEff_2.SetActive(false);
                }
                // Server state is applied only after all effects plus another 0.5 s, so the panel
                // does not change under the animation.
                yield return new WaitForSeconds(0.5f);
                // Gold is taken from the server reply rather than computed by subtracting the cost
                // locally.
                EpicTales.s_Instance.m_iGold = response.Result2;

                SvrSoulStone sss = response.Result1;
                m_ProtoSoulStone.totalReinforce = sss.Reinforce;
                m_ProtoSoulStone.grade = sss.Grade;

                // Sub-option IDs of 0 or less are skipped, which leaves that index's existing
                // entry unchanged. Other IDs map to an ability type through the sub-option table
                // and take the value at the same index of SubValue.
                for (int i = 0; i < sss.SubOptionID.Count; i++)
                {
                    if (sss.SubOptionID[i] <= 0)
                        continue;
                    m_ProtoSoulStone.subOption[i].abilityType = EpicTales.s_Instance.m_protoDataMgr.soulStoneSubOptionDataElementDic[sss.SubOptionID[i]].AbilityType;
                    m_ProtoSoulStone.subOption[i].Value = sss.SubValue[i];
                }

                // Refreshes the hero menu that owns this stone before the popup redraws.
                UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().SettingSubMenu(bo, false);

                // At the cap the popup switches to MaxSetting. Otherwise SettingPopup recomputes
                // the cost and values for the next level and checks tutorial 50 again.
                if (m_ProtoSoulStone.totalReinforce >= Const.c_iMaxSoulStoneReinforce)
                {
                    MaxSetting();
                }
                else
                {
                    SettingPopup(m_ProtoSoulStone);
                }
                if (response.Result3 == true)
                {
                    // A success at level 12 or above posts a chat tag notice with the level and
                    // the stone's vnum.
                    if (m_ProtoSoulStone.totalReinforce >= 12)
                    {
                        EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.SoulStoneUpgrade, eSummonType.Special, true, m_ProtoSoulStone.totalReinforce, m_ProtoSoulStone.vnum, string.Empty);
                    }
                    //업적
                    if ((EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey(14)) && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[14].iValue == m_ProtoSoulStone.totalReinforce - 1)
                    {
                        // Achievement 14 counts when its table value equals the level before this
                        // success: with iValue 9, reaching level 10 triggers it. ContainsKey
                        // guards the lookup.
                        EpicTales.s_Instance.AchievementUpdate(14, 1);
                    }
                    if (EpicTales.IsTutorial(51))
                    {
                        EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(51));
                    }
                    // A success ends the ten-attempt run early.
                    break;
                }
            }
            else if (response.ReturnCode == ResponseCode.NotEnoughGold)
            {
                // A reply of not enough gold opens the gold shortage popup.
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            }
            else if (response.ReturnCode == ResponseCode.NotFoundSoulStone)
            {
                //없는 영혼석
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                // The stone was not found on the server, so notice 49 is shown.
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(49));
            }
            else
            {
                // Any other code goes to the shared network error handler and is logged.
                NetworkMgr.Instance.ProcessError(response);
                DBG.Log(response.ReturnCode);
            }
        }
        // Resets every flag, the 10x label and the counter, whether the loop ended by cancel, by
        // success or after ten attempts.
        mb_10Reinforce = false;
        mb_SendReincarnation = false;
        mb_10ReinforceCancel = false;
        mt_10Reinforce.text = Translation.GetStr(129);
        mt_10Count.gameObject.SetActive(false);
    }
    /// <summary>
    /// Single attempt: the same guards as ClickReinforce10, but checked against one attempt's cost
    /// and with no cancel handling.
    /// </summary>
    public void ClickReinforce()
    {
        if (mb_SendReincarnation == true)
        {
            return;
        }
        if (mi_NeedCount > EpicTales.s_Instance.m_iGold)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            return;
        }
        if (m_ProtoSoulStone.totalReinforce >= Const.c_iMaxSoulStoneReinforce)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(98));
            return;
        }
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        mb_SendReincarnation = true;
        mt_ReinforceResult.gameObject.SetActive(false);
        StartCoroutine("coSoulStoneReinforce");
    }
    /// <summary>
    /// Sends one request, then runs the same effect, state update and redraw sequence as one
    /// iteration of coSoulStoneReinforce10. It clears the busy flag at the end on every outcome.
    /// </summary>
    IEnumerator coSoulStoneReinforce()
    {
        BaseObj bo = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_BaseObj;
        Response<SvrSoulStone, int, bool> response = NetworkMgr.GameServer.SendOPREncrypted<SvrSoulStone, int, bool>("SendSoulStoneReinforce", bo.m_iVnum, m_ProtoSoulStone.slotKey);

        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded == true)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Attempt);

            // A false Result3 is a failed attempt: effect index 8 and message 92. A true one uses
            // index 7 and message 91, then plays the second effect.
            if (response.Result3 == false)
            {
                mg_SoulStoneEff_1.SetActive(true);
                m_SoulStonePlayEff_1.SetShowEffDivisionIndex(8);
                yield return new WaitForSeconds(m_SoulStoneAnimator_1.runtimeAnimatorController.animationClips[0].length * 0.7f);
                mg_SoulStoneEff_1.SetActive(false);
                mt_ReinforceResult.text = Translation.GetStr(92);
                mt_ReinforceResult.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Fail);
            }
            else
            {
                mg_SoulStoneEff_1.SetActive(true);
                m_SoulStonePlayEff_1.SetShowEffDivisionIndex(7);
                yield return new WaitForSeconds(m_SoulStoneAnimator_1.runtimeAnimatorController.animationClips[0].length *0.7f);
                mg_SoulStoneEff_1.SetActive(false);
                mt_ReinforceResult.text = Translation.GetStr(91);
                mt_ReinforceResult.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Success);
                mg_SoulStoneEff_2.SetActive(true);
                yield return new WaitForSeconds(m_SoulStoneAnimator_2.runtimeAnimatorController.animationClips[0].length);
                mg_SoulStoneEff_2.SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);
            // The server's gold total replaces the local value only after the effects have played.
            EpicTales.s_Instance.m_iGold = response.Result2;

            SvrSoulStone sss = response.Result1;
            m_ProtoSoulStone.totalReinforce = sss.Reinforce;
            m_ProtoSoulStone.grade = sss.Grade;

            for (int i = 0; i < sss.SubOptionID.Count; i++)
            {
                if (sss.SubOptionID[i] <= 0)
                    continue;
                m_ProtoSoulStone.subOption[i].abilityType = EpicTales.s_Instance.m_protoDataMgr.soulStoneSubOptionDataElementDic[sss.SubOptionID[i]].AbilityType;
                m_ProtoSoulStone.subOption[i].Value = sss.SubValue[i];
            }

            UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().SettingSubMenu(bo, false);

            if (m_ProtoSoulStone.totalReinforce >= Const.c_iMaxSoulStoneReinforce)
            {
                MaxSetting();
            }
            else
            {
                SettingPopup(m_ProtoSoulStone);
            }
            // Rewards apply only on success: the chat notice from level 12, achievement 14 and
            // tutorial 51.
            if (response.Result3 == true)
            {
                if (m_ProtoSoulStone.totalReinforce >= 12)
                {
                    EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.SoulStoneUpgrade, eSummonType.Special, true, m_ProtoSoulStone.totalReinforce, m_ProtoSoulStone.vnum, string.Empty);
                }
                //업적
                if ((EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey(14)) && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[14].iValue == m_ProtoSoulStone.totalReinforce - 1)
                {
                    EpicTales.s_Instance.AchievementUpdate(14, 1);
                }
                if (EpicTales.IsTutorial(51))
                {
                    EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(51));
                }
            }
        }
        else if (response.ReturnCode == ResponseCode.NotEnoughGold)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
        }
        else if (response.ReturnCode == ResponseCode.NotFoundSoulStone)
        {
            //없는 영혼석
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(49));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }

        // Reached from every branch, so a new click is accepted once the reply and its effects are
        // done.
        mb_SendReincarnation = false;
    }

    /// <summary>
    /// Starts an attempt through the "SendSoulStoneTestReinforce" operation; the reply is handled
    /// like a normal attempt.
    /// </summary>
    public void ClickTestReinforce()
    {
        StartCoroutine("coSoulStoneTestReinforce");
    }
    IEnumerator coSoulStoneTestReinforce()
    {
        BaseObj bo = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().m_BaseObj;
        // Same arguments as a normal attempt: the hero's m_iVnum and the stone's slotKey.
        Response<SvrSoulStone, int, bool> response = NetworkMgr.GameServer.SendOPREncrypted<SvrSoulStone, int, bool>("SendSoulStoneTestReinforce", bo.m_iVnum, m_ProtoSoulStone.slotKey);

        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded == true)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Attempt);

            if (response.Result3 == false)
            {
                mg_SoulStoneEff_1.SetActive(true);
                m_SoulStonePlayEff_1.SetShowEffDivisionIndex(8);
                yield return new WaitForSeconds(m_SoulStoneAnimator_1.runtimeAnimatorController.animationClips[0].length * 0.7f);
                mg_SoulStoneEff_1.SetActive(false);
                mt_ReinforceResult.text = Translation.GetStr(92);
                mt_ReinforceResult.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Fail);
            }
            else
            {
                mg_SoulStoneEff_1.SetActive(true);
                m_SoulStonePlayEff_1.SetShowEffDivisionIndex(7);
                yield return new WaitForSeconds(m_SoulStoneAnimator_1.runtimeAnimatorController.animationClips[0].length *0.7f);
                mg_SoulStoneEff_1.SetActive(false);
                mt_ReinforceResult.text = Translation.GetStr(91);
                mt_ReinforceResult.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                EpicTales.s_Instance.m_audioBoxMgr.PlayUISound((int)eSound_UI.SoulStone_Success);
                mg_SoulStoneEff_2.SetActive(true);
                yield return new WaitForSeconds(m_SoulStoneAnimator_2.runtimeAnimatorController.animationClips[0].length);
                mg_SoulStoneEff_2.SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);
            
            
            
            
            // Applies the server reply just as the normal path does: gold, level, grade and then
            // sub-options.
            EpicTales.s_Instance.m_iGold = response.Result2;

            SvrSoulStone sss = response.Result1;
            m_ProtoSoulStone.totalReinforce = sss.Reinforce;
            m_ProtoSoulStone.grade = sss.Grade;

            for (int i = 0; i < sss.SubOptionID.Count; i++)
            {
                if (sss.SubOptionID[i] <= 0)
                    continue;
                m_ProtoSoulStone.subOption[i].abilityType = EpicTales.s_Instance.m_protoDataMgr.soulStoneSubOptionDataElementDic[sss.SubOptionID[i]].AbilityType;
                m_ProtoSoulStone.subOption[i].Value = sss.SubValue[i];
            }

            UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().SettingSubMenu(bo, false);

            // The reply is redrawn the same way: MaxSetting at the cap, SettingPopup below it.
            if (m_ProtoSoulStone.totalReinforce >= Const.c_iMaxSoulStoneReinforce)
            {
                MaxSetting();
            }
            else
            {
                SettingPopup(m_ProtoSoulStone);
            }
            if (response.Result3 == true)
            {
                if (m_ProtoSoulStone.totalReinforce >= 12)
                {
                    EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.SoulStoneUpgrade, eSummonType.Special, true, m_ProtoSoulStone.totalReinforce, m_ProtoSoulStone.vnum, string.Empty);
                }
                //업적
                if ((EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey(14)) && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[14].iValue == m_ProtoSoulStone.totalReinforce - 1)
                {
                    EpicTales.s_Instance.AchievementUpdate(14, 1);
                }

                if (EpicTales.IsTutorial(51))
                {
                    EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(51));
                }
            }
        }
        else if (response.ReturnCode == ResponseCode.NotEnoughGold)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
        }
        else if (response.ReturnCode == ResponseCode.NotFoundSoulStone)
        {
            //없는 영혼석
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(49));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }
    /// <summary>
    /// The close button goes through HidePopup, so it is ignored while a request is running.
    /// </summary>
    public void ClickClose()
    {
        HidePopup();
    }
}
