using UnityEngine;

/// <summary>
/// Base of the full-screen menus UIManager opens by MENUNAME_E. UIManager calls Init once on the
/// instance it creates, Show on every ShowMenu, and Hide when the menu leaves the screen.
/// </summary>
public class UIMenu : MonoBehaviour
{
	public virtual void Init()
	{
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
		ShowTooltip();
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A menu with its own tooltip makes it the shared one here.
	/// </summary>
	public virtual void ShowTooltip()
	{
	}
}
