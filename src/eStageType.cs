/// <summary>
/// None is 0 and the default; values follow declaration order, so append new types after Request.
/// </summary>
public enum eStageType
{
    /// <summary>
    /// 임시 용도.
    /// </summary>
    None,

	/// <summary>
	/// 어드밴쳐 모험.
	/// </summary>
	Adventure,

	/// <summary>
	/// 던전.
	/// </summary>
	Dungeon,

	/// <summary>
	/// 아레나.
	/// </summary>
	Arena,

	/// <summary>
	/// 그림자 영웅.
	/// </summary>
	HeroStory,

	/// <summary>
	/// 튜토리얼 스테이지.
	/// </summary>
	tutorial,

    /// <summary>
    /// 심연의 탑 스테이지.
    /// </summary>
    Abyss,

	/// <summary>
	/// 길드전.
	/// </summary>
	GoldenIslands,

    /// <summary>
    /// HuntingIsland is 8; BossRaid, Stage and Request take 9 to 11.
    /// </summary>
    HuntingIsland,

    BossRaid,
    Stage,
    Request,
}
