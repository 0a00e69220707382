using UnityEngine;

/// <summary>
/// The dungeon menu. SettingMenu is handed the dungeon the lobby chose, or DungeonType.None to
/// open with none chosen; no caller shows more of it. The back button bar names it, since
/// MenuBackBtnCanvas sets no title for it.
/// </summary>
public class DungeonMenu : UIMenu
{
	public void SettingMenu(DungeonType type)
	{
	}

	public void setName()
	{
		MenuBackBtnCanvas.s_Instance.mt_MenuName.text = Translation.GetStr(8);
	}
}
