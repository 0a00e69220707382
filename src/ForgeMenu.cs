using UnityEngine;

/// <summary>
/// The forge menu. UIManager opens it and the main menu's forge button calls SettingMenu; no caller
/// shows more of it.
/// </summary>
public class ForgeMenu : UIMenu
{
	public void SettingMenu()
	{
	}
}
