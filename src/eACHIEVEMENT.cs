/// <summary>
/// Achievement id raised when a spell is made.
/// </summary>
public enum eACHIEVEMENT
{
    MakeSpellCount = ACHIEVEMENTTYPE.SpellInstantlyMake,
}

/// <summary>
/// Achievement ids counted after adventure and dungeon battles. They are the ACHIEVEMENTTYPE ids
/// under the names BattleMgr uses: a boss battle is a normal stage (BattleType 0) and a mid-boss
/// battle an elite one (BattleType 1), and dungeon maps 2001 to 2003 are the Detonator, Inferno and
/// Guardian dungeons.
/// </summary>
public enum eAchievement
{
    ActClearCnt = ACHIEVEMENTTYPE.NormalActClear,
    MidBossClearCnt = ACHIEVEMENTTYPE.EliteActClear,
    BossStarCnt = ACHIEVEMENTTYPE.NormalStarCount,
    MidBossStarCnt = ACHIEVEMENTTYPE.EliteStarCount,
    BossBattleCnt = ACHIEVEMENTTYPE.Normal3StarClear,
    MidBossBattleCnt = ACHIEVEMENTTYPE.Elite3StarClear,
    DungeonClearCnt = ACHIEVEMENTTYPE.DungeonClear,
    DetonatorCnt = ACHIEVEMENTTYPE.Dungeon1GradeClear,
    InfernoCnt = ACHIEVEMENTTYPE.Dungeon2GradeClear,
    GuardianCnt = ACHIEVEMENTTYPE.Dungeon3GradeClear,
    BossCnt = ACHIEVEMENTTYPE.DailyNormalStage10Clear,
    MidBossCnt = ACHIEVEMENTTYPE.DailyEliteStage3Clear,
}
