using UnityEngine;

using UnityEngine.UI;

public class TrainingAskPopup : UIPopup 
{
	public Text		mt_Msg;

	//팝업닫기
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.TrainingAskPopup);
	}
	
	
	
	//팝업 셋팅
	public void SettingPopup(string msg)
	{
		mt_Msg.text = msg;
	}
	
	//취소
	public void ClickCancel()
	{
		HidePopup ();
	}
	
	
	//확인
	public void ClickOk()
	{
		//영웅생산 메뉴 탭중 교육원을 연다
		UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
		// The production menu is set up before the training school popup opens on top of it with
		// the currently selected hero.
		UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
		
		HidePopup ();
		
		//영웅선택 팝업 열기(돌아가기시 필요)
		UIManager.s_Instance.ShowPopup (POPUPNAME_E.TrainingSchoolPopup);
		UIManager.s_Instance.m_TrainingShcoolPopup.SettingPopup(UIManager.s_Instance.m_HeroPlaceMenu.mi_SelectHeroVnum);
	}
}
