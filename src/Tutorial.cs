/// <summary>
/// Tutorial ids (bits of the saved tutorial flags, 0 to 63) that BattleStartButton checks when a
/// battle starts: the opening tutorial 0 ends there, and stages 1-1 and 1-2 are the battle
/// tutorials 1 and 6 that BattleMgr ends.
/// </summary>
public enum Tutorial
{
    Start = 0,
    Stage1 = 1,
    Stage2 = 6,
}
