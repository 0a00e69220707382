/*
 * Holds one hero's data as public fields with defaults: "None" strings, a grade range of 1 to 6,
 * and stat objects and lists created up front. A newly made record is therefore usable before any
 * values are filled in.
 */
using System.Collections.Generic;

[System.Serializable]    // Insp에서 보고 싶을땐 Serialize화 해줘야됨
public class HeroElement
{
	public bool used;

	#region - Data -
	public int heroID;
	/// <summary> 게임 상에서 표기하는 영웅 이름 </summary>
	public string heroName = "None";
	public int heroIcon;
	public int heroNameID;
	public string heroTitle = "None";
	public int heroTitleID;
	public eHeroRace heroRace = eHeroRace.Human;
	public eHeroClass heroClass = eHeroClass.Fight;
	public int heroMainDescID;  // 설명 멘트ID
	public int heroSubDescID;  // 설명 멘트ID

	public eBattleType battleType = eBattleType.Short;
	public eBattlePosition battlePosition = eBattlePosition.Front;

	public bool flight;
	public int targetType;
	public float splashRange;
	public int startGrade = 1;
	public int endGrade = 6;
	public float attackSpeed = 3.0f;
	public float attackRange = 2.0f;

	/// <summary>
	/// These initializers give each new record its own non-null StatData instances.
	/// </summary>
	public StatData heroInitData = new StatData();
	/// <summary>
	/// Starts empty, and can hold any number of growth entries.
	/// </summary>
	public List<StatData> heroGrowData = new List<StatData>();
	public StatData heroTrainingData = new StatData();
	public StatData reinforcementMaxData = new StatData();

	/// <summary>
	/// Each equipment slot is its own int field, so adding a slot means adding a field.
	/// </summary>
	public int equipSlot1;
	public int equipSlot2;
	public int equipSlot3;
	public int equipSlot4;
	public List<ItemGetInfo> heroGetInfoList = new List<ItemGetInfo>();

	public string prefabPath= "None";
	public int victoryDialogueID;
	public int finalDialogueID;
	public BasicCCType ccType;

	#endregion
}
