using UnityEngine;

/// <summary>
/// The dungeon menu. SettingMenu is handed the dungeon the lobby chose, or DungeonType.None to
/// open with none chosen; the stages of the chosen dungeon are its entries, and choosing one opens
/// the unit select popup for that stage when it can be played now (else notice 508). The back button bar names it,
/// since MenuBackBtnCanvas sets no title for it.
/// </summary>
public class DungeonMenu : UIMenu
{
	/// <summary>
	/// 골드 던전 2001, 거인 던전 2002; the day corridor is the first of 2003 to 2006 that is open
	/// today.
	/// </summary>
	const int c_GoldDungeonMap = 2001;
	const int c_WeekDungeonMap = 2003;
	const int c_WeekDungeonCount = 4;

	DungeonElement m_DungeonElement;

	public void SettingMenu(DungeonType type)
	{
		m_DungeonElement = null;
		if (type == DungeonType.None)
			return;

		IntDungeonElementDic dungeons = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic;
		if (type != DungeonType.Week)
		{
			dungeons.TryGetValue(c_GoldDungeonMap + (int)type - (int)DungeonType.Gold, out m_DungeonElement);
			return;
		}

		for (int i = 0; i < c_WeekDungeonCount; i++)
		{
			DungeonElement dungeon;
			if (dungeons.TryGetValue(c_WeekDungeonMap + i, out dungeon) && dungeon.OpenDay[(int)EpicTales.s_Instance.m_IntervalWeek])
			{
				m_DungeonElement = dungeon;
				return;
			}
		}
	}

	/// <summary>
	/// 스테이지 선택: the index-th stage of the chosen dungeon.
	/// </summary>
	public void SelectStage(int index)
	{
		if (m_DungeonElement == null)
			return;

		if (!UIManager.s_Instance.DoPlayDungeonCheck(m_DungeonElement.MapNum, m_DungeonElement.stageElement[index].StageNum))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(508));
		}
	}

	public void setName()
	{
		MenuBackBtnCanvas.s_Instance.mt_MenuName.text = Translation.GetStr(8);
	}
}
