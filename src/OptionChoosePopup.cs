/*
 * Shows a confirmation dialog inside the options screen whose title, message and button text
 * depend on the stored kind, and acts on that kind when OK is pressed. SettingPopup must run
 * before ClickOkBtn, because it stores the kind that both the texts and the OK action read.
 */
using UnityEngine;

public class OptionChoosePopup : MonoBehaviour {

	public LocalizedText title;
	public LocalizedText msg;
	public LocalizedText btnText;
	public GameObject cancleBtnObj;
	private OptionChooseKind_E currentKind;
	
	/// <summary>
	/// The cancel button is shown unless the caller passes false; the local-notification notice
	/// does this, leaving OK as the only way to close it.
	/// </summary>
	public void SettingPopup(OptionChooseKind_E kind, bool bActiveCancleBtn = true) {
		cancleBtnObj.SetActive(bActiveCancleBtn);
		
		this.currentKind = kind;
		SetPopupTexts();
	}
	
	void SetPopupTexts()
	{
		switch (currentKind)
		{
			case OptionChooseKind_E.LogOut:
				// 설명 : '확인'버튼 누르면 로그아웃하고 타이틀 화면으로 돌아갑니다.
				{
					// Log-out and server-change use one string for both the title and the button.
					btnText.text = title.text = Translation.GetStr(4017);
					msg.text = Translation.GetStr(4147);
				} break;
			case OptionChooseKind_E.ServerChange:
				// 설명 : '확인'버튼 누르면 처음 화면으로 돌아갑니다.
				btnText.text = title.text = Translation.GetStr(4016);
				msg.text = Translation.GetStr(4150);
				break;
			case OptionChooseKind_E.LocalPush:
				// 설명 : 로컬푸시를 설명하는 알림
				title.text = Translation.GetStr(4255);
				msg.text = Translation.GetStr(4256);
				btnText.text = Translation.GetStr(10125);
				break;
			// Unknown kinds leave the texts from the previous use in place.
			default:
				break;
		}
	}
	
	public void HidePopup()
	{
		// The options popup's modal blocker is hidden here too, since it was shown when this
		// dialog opened.
		UIManager.s_Instance.m_OptionPopup.optionModalButton.gameObject.SetActive (false);
		gameObject.SetActive (false);
	}
	
	public void ClickOkBtn()
	{
		switch (currentKind)
		{
			case OptionChooseKind_E.LogOut:
			{
				LanberexService.SignOut();
				if (NetworkMgr.isKakao()) {
					// Only Kakao builds remove the stored TermsState key before restarting.
					PlayerPrefs.DeleteKey("TermsState");
				}
				RootSingleTone.s_Instance.Restart ();
				break;
			}
			case OptionChooseKind_E.ServerChange:
			{
				RootSingleTone.s_Instance.Restart ();
				break;
			}
			case OptionChooseKind_E.LocalPush:
			{
				HidePopup();
				break;
			}
			default:
				break;
		}
	}
}
