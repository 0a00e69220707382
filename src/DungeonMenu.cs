using UnityEngine;

/// <summary>
/// The dungeon menu. SettingMenu takes the dungeon the lobby chose, or DungeonType.None to open
/// with none chosen; the back button bar names it, since MenuBackBtnCanvas sets no title for it.
/// </summary>
public class DungeonMenu : UIMenu
{
	[HideInInspector] public DungeonType m_DungeonType = DungeonType.None;

	public void SettingMenu(DungeonType type)
	{
		m_DungeonType = type;
	}

	public void setName()
	{
		MenuBackBtnCanvas.s_Instance.mt_MenuName.text = Translation.GetStr(8);
	}
}
