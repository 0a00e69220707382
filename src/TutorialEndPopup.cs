/*
 * Closes the tutorial end popup through UIManager when HidePopup is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialEndPopup : UIPopup
{
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup( POPUPNAME_E.TutorialEndPopup );
	}
}
