/*
 * Drives the hero skill panel. SettingSkill stores a hero and sets each skill cell's lock and
 * contents, and RefreshSettingSkill does the same and also recomputes the skill notification
 * marker. Every frame, Update redraws the skill stone counter with its refill timer, refreshes the
 * cells when the global skill point count has changed, closes the info popup on a mouse release
 * and toggles the buy button. Refreshes read the hero stored by SettingSkill, so that call has to
 * come first.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;


public class HeroPlaceSkill : MonoBehaviour
{
    public GameObject mg_SkillInfoPopup;
    public Text mt_SkillInfo;
    public Text mt_SkillRealInfo;
    public GameObject mg_SkillStoneBuyBtn;

    public Text mt_SkillStone;
    public HeroPlaceSkillCell[] m_HeroPlaceSkillCell;

    /// <summary>
    /// The hero set by SettingSkill and read by every refresh.
    /// </summary>
    BaseObj m_BaseObj;
    long ml_TickTime;
    bool mb_TimeStart = false;
    /// <summary>
    /// The skill point count seen at the last refresh or frame; a difference makes Update refresh
    /// the cells.
    /// </summary>
    int mi_OldSkillPoint;

    public void SettingSkill(BaseObj bo)
    {
        m_BaseObj = bo;
        for (int i = 0; i < m_HeroPlaceSkillCell.Length; ++i)
        {
            // A hero with grade zero or less keeps every slot locked. Otherwise slot i unlocks
            // once upgrade reaches i + 1, so upgrade 2 unlocks slots 0 and 1.
            if (m_BaseObj.m_iGrade > 0)
            {
                if (m_BaseObj.m_iUpgrade >= i + 1)
                {
                    m_HeroPlaceSkillCell[i].LockCheck(false);
                }
                else
                {
                    m_HeroPlaceSkillCell[i].LockCheck(true);
                }
            }
            else
            {
                m_HeroPlaceSkillCell[i].LockCheck(true);
            }
            // Runs after LockCheck because the cell picks its button sprite from the lock's active
            // state.
            m_HeroPlaceSkillCell[i].SkillSetting(i, m_BaseObj.skillSlot[i], m_BaseObj);
        }
        mi_OldSkillPoint = EpicTales.s_Instance.m_iSkillPoint;
    }

    public void RefreshSettingSkill()
    {
        for (int i = 0; i < m_HeroPlaceSkillCell.Length; ++i)
        {
            // No grade check here, unlike SettingSkill, so a grade-zero hero with upgrade 1 gets
            // slot 0 unlocked.
            if (m_BaseObj.m_iUpgrade >= i + 1)
            {
                m_HeroPlaceSkillCell[i].LockCheck(false);
            }
            else
            {
                m_HeroPlaceSkillCell[i].LockCheck(true);
            }
            m_HeroPlaceSkillCell[i].SkillSetting(i, m_BaseObj.skillSlot[i], m_BaseObj);
        }
        mi_OldSkillPoint = EpicTales.s_Instance.m_iSkillPoint;
        // The marker is cleared, then set again if any SkillLevelUp flag for this hero is true.
        UIManager.s_Instance.m_HeroPlaceMenu.m_HeroPlaceBaseInfo.mg_SkillNotify.SetActive(false);
        List<bool> tempList = EpicTales.s_Instance.m_InfoNotifyData.getProtoHeroNotify(m_BaseObj.m_iVnum).getState(NotifyType_e.SkillLevelUp);
        for (int i = 0; i < tempList.Count; ++i)
        {
            if (tempList[i])
            {
                UIManager.s_Instance.m_HeroPlaceMenu.m_HeroPlaceBaseInfo.mg_SkillNotify.SetActive(true);
                break;
            }
        }
    }

    void SkillStoneTimeCheck()
    {
        string displayTime = "";
        if (EpicTales.s_Instance != null && EpicTales.s_Instance.m_iSkillPoint < EpicTales.s_Instance.m_iBasicSkillPoint)
        {
            // Truncating and adding one rounds the remaining time up: 61.4 seconds gives 62, shown
            // as 1:02. At or above the basic count, MAX is shown instead.
            int totalSecond = (int)EpicTales.s_Instance.m_fSkillPointTime + 1;
            int minutes = totalSecond / 60;
            int seconds = totalSecond % 60;
            displayTime = string.Format("{0:0}:{1:00}", minutes, seconds);
        }
        else
        {
            displayTime = "MAX";
        }
        mt_SkillStone.text = string.Format("{0}/{1} ({2})", EpicTales.s_Instance.m_iSkillPoint, EpicTales.s_Instance.m_iBasicSkillPoint, displayTime);
    }

    public void ShowSkillInfo(ProtoSkill ps, float ypos, int SkillSlot)
    {
        // Returns while the popup is open, so a second press doesn't rebuild its text.
        if (mg_SkillInfoPopup.activeSelf)
            return;
        mg_SkillInfoPopup.SetActive(true);

        List<float> tempList = new List<float>();
        for (int i = 0; i < ps.skillData.Count; ++i)
            tempList.Add(ps.skillData[i].initData + ps.skillData[i].growData * (ps.m_iLevel - 1));

        string str = "";
        // Exactly five values are formatted with at most one decimal, so skillData needs at least
        // five entries.
        str = string.Format(Translation.GetStr(ps.m_iSkillValueDescID), new object[5] { tempList[0].ToString("0.#"), tempList[1].ToString("0.#"), tempList[2].ToString("0.#"), tempList[3].ToString("0.#"), tempList[4].ToString("0.#") });
        string popupText = "";
        string realPopupText = "";
        // When the requirement list has no entry at level + 1, the note reports the maximum level.
        // Otherwise it shows the hero level needed for the next level.
        if (ps.m_arrSkillReqLevel.Count <= ps.m_iLevel + 1)
        {
            popupText = string.Format("<color=#00FF6C><size=28>{0}</size></color>\n\n{1}\n\n<color=#F2CB61><size=22>{2}</size></color>\n\n<color=red><size=20>{3}</size></color>", Translation.GetStr(ps.m_iSkillNameID), Translation.GetStr(ps.m_iSkillDescriptID), str, "현재 최대 레벨");
            realPopupText = string.Format("<size=28>{0}</size>\n\n{1}\n\n<size=22>{2}</size>\n\n<size=20>{3}</size>", Translation.GetStr(ps.m_iSkillNameID), Translation.GetStr(ps.m_iSkillDescriptID), str, Translation.GetStr(270));
        }
        else
        {
            int tempLevel = ps.m_arrSkillReqLevel[ps.m_iLevel + 1];
            string reqLevelText = string.Format(Translation.GetStr(271), tempLevel);
            popupText = string.Format("<color=#00FF6C><size=28>{0}</size></color>\n\n{1}\n\n<color=#F2CB61><size=22>{2}</size></color>\n\n<color=red><size=20>{3}</size></color>", Translation.GetStr(ps.m_iSkillNameID), Translation.GetStr(ps.m_iSkillDescriptID), str , reqLevelText);
            realPopupText = string.Format("<size=28>{0}</size>\n\n{1}\n\n<size=22>{2}</size>\n\n<size=20>{3}</size>", Translation.GetStr(ps.m_iSkillNameID), Translation.GetStr(ps.m_iSkillDescriptID), str, reqLevelText);
        }
        // The plain variant goes to mt_SkillInfo and the colored one to mt_SkillRealInfo.
        this.mt_SkillInfo.text = realPopupText;
        this.mt_SkillRealInfo.text = popupText;
    }


    void Update()
    {
        SkillStoneTimeCheck();
        // Compares against the value stored at the end of the previous frame, so a change from any
        // source refreshes the cells once.
        if (mi_OldSkillPoint != EpicTales.s_Instance.m_iSkillPoint)
            RefreshSettingSkill();

        if (mg_SkillInfoPopup.activeSelf)
        {
            if (Input.GetMouseButtonUp(0))
                mg_SkillInfoPopup.SetActive(false);
        }
        // With no skill points, the buy button shows and the counter moves left to x = -30;
        // otherwise the counter sits at x = 27.
        if (EpicTales.s_Instance.m_iSkillPoint <= 0)
        {
            mg_SkillStoneBuyBtn.SetActive(true);
            mt_SkillStone.transform.localPosition = new Vector3(-30, 1, 0);
        }   
        else
        {
            if (mg_SkillStoneBuyBtn.activeSelf)
                mg_SkillStoneBuyBtn.SetActive(false);
            mt_SkillStone.transform.localPosition = new Vector3(27, 1, 0);
        }
        mi_OldSkillPoint = EpicTales.s_Instance.m_iSkillPoint;
    }

    public void ClickBuySkill()    //스킬석 구매
    {
		// Exchanges are capped at Const.c_iMaxSkillGemExchangeCnt; at the cap a notice shows
		// instead of the purchase popup.
		if (EpicTales.s_Instance.m_iSkillGemExchangeCnt >= Const.c_iMaxSkillGemExchangeCnt)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
			return;
		}

        UIManager.s_Instance.ShowPopup(POPUPNAME_E.SkillGemBuyPopup);
        UIManager.s_Instance.m_SkillGemBuyPopup.SettingPopup();
    }
}
