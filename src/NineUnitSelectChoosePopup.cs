/*
 * Shows a confirmation popup whose texts and OK action depend on the kind stored by SettingPopup,
 * so SettingPopup must run before ClickOkBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class NineUnitSelectChoosePopup : MonoBehaviour 
{
	public Text titleText;			
	public Text msgText;			
	public Text okText;				
	public GameObject cancleBtnObj;	

	/// <summary>
	/// Only BEFORE_BATTLE is handled; any other kind leaves the texts unchanged and makes the OK
	/// button do nothing.
	/// </summary>
	NineUnitChooseKind_E currentKind;

	public void SettingPopup(NineUnitChooseKind_E kind, bool bActiveCancleBtn = true)
	{
		cancleBtnObj.SetActive(bActiveCancleBtn);

		currentKind = kind;
		SettingText ();
	}

	// 팝업에 표시될 글을 지우개별로 다르게 표시하고자 한다면 이부분을 수정.
	void SettingText()
	{
		switch ( currentKind )
		{
			case NineUnitChooseKind_E.BEFORE_BATTLE:
				titleText.text = Translation.GetStr (4257);

				okText.text = Translation.GetStr (10110);
				
				// Golden Islands stages get their own message.
				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands) 
				{
					msgText.text = Translation.GetStr (4297);
				} 
				else 
				{
					msgText.text = Translation.GetStr (4258);
				}

				break;
		}
	}

	public void HidePopup()
	{
		gameObject.SetActive( false );
	}

	public void ClickOkBtn()
	{
		switch ( currentKind )
		{
			case NineUnitChooseKind_E.BEFORE_BATTLE:

				// Starts the battle through the unit select popup, then closes this one.
				UIManager.s_Instance.m_NineUnitSelectPopup.ClickStartBattle ();
				HidePopup();

				break;
		}
	}
}
