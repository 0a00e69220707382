/*
 * Asks the player to confirm account deletion by typing a phrase, shows their name and level, and
 * starts the deletion request on the network manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithdrawalPopup : MonoBehaviour {

	public ButtonSound okBtn;
	public LocalizedText okBtnText;
	public LocalizedText idText;
	public InputField inputField;
	
	void Update()
	{
		// Checked every frame, but only for Korean: OK is enabled at full opacity when the input
		// exactly matches the localized phrase, otherwise it is disabled at half opacity. In other
		// languages the button state is left as it is.
		if (Translation.s_Instance.m_LocalizationType == eLocalizationType.KOREAN_0)
		{
			if (inputField.text == Translation.GetStr(461))
			{
				okBtn.interactable = true;
				okBtnText.color = new Color(okBtnText.color.r, okBtnText.color.g, okBtnText.color.b, 1f);
			}
			else
			{
				okBtn.interactable = false;
				okBtnText.color = new Color(okBtnText.color.r, okBtnText.color.g, okBtnText.color.b, 0.5f);
			}
		}
	}
	
	public void SettingPopup()
	{
		// Shows, for example, "Hero(Lv 12)", and clears any earlier input so the check starts
		// over.
		idText.text = string.Format("{0}(Lv {1})", EpicTales.s_Instance.m_playerName, EpicTales.s_Instance.m_iLordLevel);
		inputField.text = string.Empty;
	}
	
	public void HidePopup()
	{
		UIManager.s_Instance.m_OptionPopup.optionModalButton.gameObject.SetActive (false);
		gameObject.SetActive (false);
	}
	
	public void ClickOkBtn()
	{
		if (NetworkMgr.IsConnected())
		{
			// The coroutine runs on NetworkMgr, not on this popup, so hiding the popup does not
			// stop the request. Without a connection nothing happens.
			NetworkMgr.Instance.StartCoroutine(NetworkMgr.Instance.DeleteUser());
		}
	}
}
