using UnityEngine;

/// <summary>
/// The dungeon lobby: one entry for each dungeon, in DungeonType order from 0 (gold dungeon,
/// elite dungeon, day corridor). Choosing one opens the dungeon menu for it.
/// </summary>
public class DungeonLobbyMenu : UIMenu
{
	/// <summary>
	/// The entries are the menu's own, one a dungeon type; there is nothing of the lord's to show
	/// on them, so nothing is set here.
	/// </summary>
	public void SettingMenu()
	{
	}

	public void SelectDungeon(int index)
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonMenu);
		UIManager.s_Instance.m_DungeonMenu.SettingMenu((DungeonType)(index + 1));
	}
}
