/*
 * Confirms a hero promotion before it is sent. SettingPopup picks the message and button text from
 * the hero's grade, fills before and after icons, and shows the gold cost. ClickOk closes the
 * popup and passes the choice to the hero placement menu: reincarnation at grade 4, grade-up
 * otherwise. SettingPopup must run first, because it sets the cached object and the flag that
 * ClickOk reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AskWakeUpReincarnationPopup : UIPopup{
	BaseObj m_BaseObj;
	//UI

		public Text			mt_Msg;
		public Text			mt_OkText;

		////////////after
		public Image		mi_BeforeHero;
		public Image		mi_BeforeFrame;
		public Image		mi_BeforeGrade;
		
		public Image		mi_NextHero;
		public Image		mi_NextFrame;
		public Image		mi_NextGrade;

		public Text			mt_GoldText;
		//////////after




	//UI
	// ////////////////////////////////////////////////////////////

	public void HidePopup()	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.AskWakeUpReincarnationPopup);
	}
	
	/// <summary>
	/// Set to true by SettingPopup only when the grade is 4. ClickOk reads it to choose between
	/// ClickReincarnation and ClickHeroGradeUp.
	/// </summary>
	Boolean					mb_isReincarnation;

	public void SettingPopup(BaseObj bo , int Gold) {
		m_BaseObj = bo;
		// Three cases by grade. Grade 4 reincarnates, grade 0 has its own message and button, and
		// every other grade gets the generic text. Each case formats the hero's translated name
		// into the message.
		if (m_BaseObj.m_iGrade == 4) {
			mb_isReincarnation = true;
			mt_Msg.text = string.Format (Translation.GetStr (233), Translation.GetStr (m_BaseObj.heroElement.heroNameID));
			mt_OkText.text = Translation.GetStr (39);
		} 
		else if (m_BaseObj.m_iGrade == 0) {
			mb_isReincarnation = false;
			mt_Msg.text = string.Format (Translation.GetStr (234), Translation.GetStr (m_BaseObj.heroElement.heroNameID));
			mt_OkText.text = Translation.GetStr (236);
		} else {
			mb_isReincarnation = false;
			mt_Msg.text = string.Format (Translation.GetStr (235), Translation.GetStr (m_BaseObj.heroElement.heroNameID));
			mt_OkText.text = Translation.GetStr (40);
		}

		//////////after
		//이전 영웅
		mi_BeforeHero.sprite = EpicTales.s_Instance.getHeroIcon (bo.heroElement.heroIcon);
		mi_BeforeFrame.sprite = EpicTales.s_Instance.getUpGradeNonFrame (m_BaseObj.m_iUpgrade);
		mi_BeforeGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon (m_BaseObj.m_iGrade);
		mi_BeforeGrade.SetNativeSize ();
		//이후 영웅
		if (m_BaseObj.m_iGrade == 4) {
			// At grade 4 the after icon comes from the proto entry whose id is 2000 below the
			// current hero id. For example, hero id 2105 shows entry 105.
			HeroElement heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic [bo.heroElement.heroID - 2000];
			mi_NextHero.sprite = EpicTales.s_Instance.getHeroIcon (heroElement.heroIcon);
		} else {
			mi_NextHero.sprite = EpicTales.s_Instance.getHeroIcon (bo.heroElement.heroIcon);
		}
		mi_NextFrame.sprite = EpicTales.s_Instance.getUpGradeNonFrame (m_BaseObj.m_iUpgrade);
		// Only at grade 0 does the next grade come from the startGrade of the m_iVnum proto entry.
		// Every other grade shows the current grade plus one.
		HeroElement he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic [m_BaseObj.m_iVnum];
		if(m_BaseObj.m_iGrade == 0)
			mi_NextGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon (he.startGrade);
			else
		mi_NextGrade.sprite = EpicTales.s_Instance.getHeroGradeIcon (m_BaseObj.m_iGrade + 1);
		// The n0 format gives group separators and no decimals, so 12500 shows as 12,500 under a
		// comma culture.
		mt_GoldText.text = Gold.ToString ("n0");

		//////////after
	}

	public void ClickOk() {
		HidePopup ();
		// HidePopup always runs first. The call is passed on only when the placement menu exists
		// and is active; otherwise the click just closes the popup.
		if (mb_isReincarnation) {
				//영웅을 환생 합니다.
				if (UIManager.s_Instance.m_HeroPlaceMenu != null && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf) {
					UIManager.s_Instance.m_HeroPlaceMenu.ClickReincarnation();
				}
		}
		else {
				//영웅이 각성 합니다.
				if (UIManager.s_Instance.m_HeroPlaceMenu != null && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf) {
					UIManager.s_Instance.m_HeroPlaceMenu.ClickHeroGradeUp ();
				}
		}
	}
}
