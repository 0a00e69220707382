using UnityEngine;

/// <summary>
/// The dungeon lobby: one entry for each dungeon, in DungeonType order from 0 (gold dungeon,
/// elite dungeon, day corridor). Choosing one opens the dungeon menu for it.
/// </summary>
public class DungeonLobbyMenu : UIMenu
{
	public void SettingMenu()
	{
	}

	public void SelectDungeon(int index)
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonMenu);
		UIManager.s_Instance.m_DungeonMenu.SettingMenu((DungeonType)(index + 1));
	}
}
