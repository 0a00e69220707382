using UnityEngine;

/// <summary>
/// Base of the popups UIManager opens by POPUPNAME_E. UIManager calls Init once on the instance it
/// creates, Show on every request and Hide(true) from HidePopup and AllPopupHide.
/// </summary>
public class UIPopup : MonoBehaviour
{
	/// <summary>
	/// Registers the popup with UIManager, so AllPopupHide can close it.
	/// </summary>
	public virtual void Init()
	{
		UIManager.s_Instance.mlst_Popup.Add(this);
	}

	/// <summary>
	/// HidePopup destroys some kinds instead of hiding them; they leave the list with the object.
	/// </summary>
	void OnDestroy()
	{
		if (UIManager.s_Instance != null)
		{
			UIManager.s_Instance.mlst_Popup.Remove(this);
		}
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// With bToolTip the menu under the popup takes the shared tooltip back, since a popup with its
	/// own tooltip replaced it in ToolTipWindowMgr. The battle result popups have no UIManager
	/// under them.
	/// </summary>
	public virtual void Hide(bool bToolTip = true)
	{
		gameObject.SetActive(false);

		if (bToolTip && UIManager.s_Instance != null)
		{
			UIManager.s_Instance.ShowMenuTooltip();
		}
	}
}
