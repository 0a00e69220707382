using UnityEngine;

/// <summary>
/// The forge menu. UIManager opens it and the main menu's forge button calls SettingMenu; its buttons
/// lead to the legend equipment menus: making one, the heroes' kept ones, and making them with gems.
/// </summary>
public class ForgeMenu : UIMenu
{
	public void SettingMenu()
	{
	}

	public void ClickLegendEquipMake()
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.LegendEquipMakeMenu);
		UIManager.s_Instance.m_LegendEquipMakeMenu.SettingMenu();
	}

	public void ClickLegendEquipKeep()
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.LegendEquipKeepMenu);
		UIManager.s_Instance.m_LegendEquipKeepMenu.SettingMenu();
	}

	/// <summary>
	/// Count is how many are made at once.
	/// </summary>
	public void ClickLegendEquipCashMake(int Count)
	{
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.LegendEquipCashMakeAskPopup, false);
		UIManager.s_Instance.m_LegendEquipCashMakeAskPopup.SettingPopup(Count);
	}
}
