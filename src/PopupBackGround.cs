/*
 * Clicking a popup's background asks UIManager to hide the shown popup.
 */
using UnityEngine;

public class PopupBackGround : MonoBehaviour {

	public void Click()
	{
		UIManager.s_Instance.IsShowPopupHide();
	}
}
