/*
 * Closes the terms popup and returns to the option popup, calling its SettingPopup after showing
 * it.
 */
using UnityEngine;

using UnityEngine.UI;
public class GameTermsPopup : UIPopup
{
	public void SettingPopup()
	{

	}

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.GameTermsPopup);
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.OptionPopup, false);
		UIManager.s_Instance.m_OptionPopup.SettingPopup();
	}
}
