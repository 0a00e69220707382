/*
 * Shows one hero skill slot and sends its level-up request. SkillSetting stores the skill, hero
 * and slot, and fills in the icon, name, level and gold cost of the next level. It sets the
 * upgrade button to its unavailable sprite when the skill is maxed, the slot is locked, the hero
 * level is too low or no skill points remain. ClickSkillUp checks these conditions on the client
 * and starts coSkillUpgrade, which applies the server's new level, gold and skill points and
 * refreshes the panel. A flag blocks a second request until the first returns.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class HeroPlaceSkillCell : MonoBehaviour
{
	public Image mi_SkillIcon;
    public Image mi_SkillFrame;
    public Image mi_SkillUpBtnImage;
    /// <summary>
    /// Index 0 is the sprite for an available upgrade; index 1 is used whenever an upgrade isn't
    /// available.
    /// </summary>
    public Sprite[] msp_SkillUpImage;
    public Text mt_SkillName;
    public Text mt_SkillLevel;
    public Text mt_SkillMoney;
    public GameObject mg_Lock;
    public GameObject mg_NotifyIcon;

    int mi_SkillSlot;
    ProtoSkill m_ProtoSkill;
    BaseObj m_BaseObj;
    bool mb_isLeaderSkill;
    /// <summary>
    /// Set while a level-up request is in flight; ClickSkillUp ignores presses until coSkillUpgrade
    /// clears it.
    /// </summary>
    bool mb_SendSkillLevelUp = false;
    
    public void SkillSetting(int index, ProtoSkill ps, BaseObj bo, bool isLeaderSkill = false)
    {
        m_ProtoSkill = ps;
        m_BaseObj = bo;
        mb_isLeaderSkill = isLeaderSkill;

        mi_SkillSlot = index;
        // Frames are chosen by slot position, counted from one: slot 0 uses frame 1.
        mi_SkillFrame.sprite = EpicTales.s_Instance.getSkillGradeFrameBG(index+1);
        mi_SkillIcon.sprite = EpicTales.s_Instance.getSkillIcon(m_ProtoSkill.m_skillIcon);
        mt_SkillName.text = Translation.GetStr(m_ProtoSkill.m_iSkillNameID);
        mt_SkillLevel.text = m_ProtoSkill.m_iLevel.ToString();


        // The gold list holds each level's cost by index, and when level + 1 is past its end the
        // last cost is shown. With 5 entries at level 4, 4 + 1 >= 5, so the cost at index 4 is
        // shown.
        if (m_ProtoSkill.m_iLevel+1 >= m_ProtoSkill.m_arrSkillGold.Count)
        {
            mt_SkillMoney.text = m_ProtoSkill.m_arrSkillGold[m_ProtoSkill.m_arrSkillGold.Count-1].ToString("n0");
            mi_SkillUpBtnImage.sprite = msp_SkillUpImage[1];
        }
        else
        {
            mt_SkillMoney.text = m_ProtoSkill.m_arrSkillGold[m_ProtoSkill.m_iLevel + 1].ToString("n0");

            int reqLevel = m_ProtoSkill.m_arrSkillReqLevel[m_ProtoSkill.m_iLevel + 1];

            // Reads the lock set by LockCheck, so LockCheck must run before this call.
            if (!mg_Lock.activeSelf)
            {
                if (m_BaseObj.m_iHeroLevel < reqLevel)
                    mi_SkillUpBtnImage.sprite = msp_SkillUpImage[1];
                else
                    mi_SkillUpBtnImage.sprite = msp_SkillUpImage[0];
            }
            else
                mi_SkillUpBtnImage.sprite = msp_SkillUpImage[1];
        }

        // Having no skill points overrides every earlier sprite choice.
        if (EpicTales.s_Instance.m_iSkillPoint <= 0)
            mi_SkillUpBtnImage.sprite = msp_SkillUpImage[1];
        
        mg_NotifyIcon.SetActive(false);
    }

    public void LockCheck(bool st)
    {
        // Only toggles the lock object; the button sprite changes on the next SkillSetting.
        mg_Lock.SetActive(st);
    }

    /// <summary>
    /// The checks run in this order: a pending request, connection, skill points, the last level,
    /// hero level, then gold. The first failure shows its popup (none at the last level) and stops.
    /// </summary>
    public void ClickSkillUp()
    {
        if (mb_SendSkillLevelUp)
            return;

        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        if (EpicTales.s_Instance.m_iSkillPoint <= 0)
        {
			// When out of points, a notice shows at the exchange cap and the skill gem purchase
			// popup opens otherwise. No request is sent either way.
			if (EpicTales.s_Instance.m_iSkillGemExchangeCnt >= Const.c_iMaxSkillGemExchangeCnt)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
				return;
			}
			else
			{
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.SkillGemBuyPopup);
                UIManager.s_Instance.m_SkillGemBuyPopup.SettingPopup();
                return;
			}
        }
        
        // At the last level there is no next entry, and the button is already greyed out.
        if (m_ProtoSkill.m_iLevel + 1 >= m_ProtoSkill.m_arrSkillGold.Count)
            return;

        // This indexes level + 1, which the check above keeps within the lists.
        if (m_BaseObj.m_iHeroLevel < m_ProtoSkill.m_arrSkillReqLevel[m_ProtoSkill.m_iLevel + 1])
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(404));
            return;
        }

        if (EpicTales.s_Instance.m_iGold < m_ProtoSkill.m_arrSkillGold[m_ProtoSkill.m_iLevel + 1])
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);

            return;
        }

        // Set before the coroutine starts, so a second click in the same frame is ignored.
        mb_SendSkillLevelUp = true;
        StartCoroutine("coSkillUpgrade");

    }

    IEnumerator coSkillUpgrade()
    {
        // Sends the hero's id and the slot index. The reply carries the new skill level, the
        // player's gold, and two values passed to SyncSkillGemFromServer.
        Response<short, int, int, float> response =
            NetworkMgr.GameServer.SendOPREncrypted<short, int, int, float>("SendLevelUpSkill", new object[] { m_BaseObj.m_iVnum, mi_SkillSlot});

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            // The server's values replace the local ones instead of being computed here; stats are
            // then recomputed and the dependent panels refreshed.
            m_ProtoSkill.m_iLevel = response.Result1;
            EpicTales.s_Instance.m_iGold = response.Result2;
            m_BaseObj.SetUpdateCharStat();

            EpicTales.s_Instance.AchievementUpdate((int)Achievement_e.TotalLevelUpSkill, 1);
            EpicTales.s_Instance.SyncSkillGemFromServer(response.Result3, response.Result4);
            EpicTales.s_Instance.m_InfoNotifyData.setNotify(m_BaseObj.m_iVnum);
            // Refreshing the panel rebuilds every cell, this one included, with the new level.
            UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSkill().RefreshSettingSkill();
            UIManager.s_Instance.m_HeroPlaceMenu.ReSettingAbilityInfo();
        }
        else if (response.ReturnCode == 8)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
        }
        else if (response.ReturnCode == (int)eFAILED.COST_PROMOTION_MIN_LEVEL)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(404));
        }
        else if (response.ReturnCode == (int)eFAILED.NOT_ENOUGH_SKILL_POINT)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(405));
        }
        else if (response.ReturnCode == (int)eResultCode.UPGRADE_SKILL_NOT_ENOUGH_POINT)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(406));
        }
        else
        {
            // Any other failure goes to the shared network error handler.
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }

        // Cleared after every reply branch, so the button accepts presses again.
        mb_SendSkillLevelUp = false;
    }

    public void ShowSkillInfo()
    {
        // Delegates to the panel's popup, which changes nothing while it is already open.
        UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSkill().ShowSkillInfo(m_ProtoSkill, transform.localPosition.y, mi_SkillSlot);
    }
}
