/*
 * Shows one guide message and, when its link is clicked, opens the screen for that guide kind: the
 * daily achievement tab for Day, or the hero screen for the hero-related kinds. SettingPopup must
 * run first, since ClickLink reads the stored GuideInfo. Closing is handed to MainMenuBtnManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuGuideFuntionPopup : MonoBehaviour
{
	public Text mt_Msg;
	GuideInfo m_GuideInfo;
	public void SettingPopup(GuideInfo info)
	{
		m_GuideInfo = info;
		mt_Msg.text = Translation.GetStr(m_GuideInfo.mi_MsgId);
	}

	public void ClickLink()
	{
		// Guide kinds not listed here do nothing.
		switch(m_GuideInfo.m_GuideKind)
		{
		//미션 페이지로 이동
		case AlramGuide_E.Day:
			
			UIManager.s_Instance.ShowMenu(MENUNAME_E.AchievementMenu);
			UIManager.s_Instance.m_AchievementMenu.SettingMenu();
			UIManager.s_Instance.m_AchievementMenu.AchievementInitSetting(AchievementType_E.Daily, true);
			break;
			
		case AlramGuide_E.Evolution:
		case AlramGuide_E.WakeUp:
		case AlramGuide_E.EquipReinforce:
		case AlramGuide_E.SkillLevelUp:
		case AlramGuide_E.LevelUp:
		case AlramGuide_E.Training:
		case AlramGuide_E.SoulStone:
			
			UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
			
			// The hero is found by mi_HeroVnum, so the guide must carry a vnum that is present in
			// baseObjDic.
			BaseObj heroObj = EpicTales.s_Instance.baseObjDic[m_GuideInfo.mi_HeroVnum];
			
			//장비강화 라인이라면 장비탭으로
			if (m_GuideInfo.m_GuideKind == AlramGuide_E.EquipReinforce)
				UIManager.s_Instance.m_HeroSelectCanvas.SelectEquip(true, heroObj.heroElement, m_GuideInfo.mi_HeroEquipSlot);
			//그이외에는 정보탭, 
			else
			{
				// Other hero kinds open the info tab, then switch to the submenu stored in the
				// guide.
				UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, heroObj.heroElement);
				UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(m_GuideInfo.m_HeroPlaceSubMenu);
			}
			
			break;
		}
	}

	public void ClickClose()
	{
		MainMenuBtnManager.sInstance.ClickHideGuide();
	}
}
