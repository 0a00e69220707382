/// <summary>
/// Keys of ProtoDataMgr.levelElementDic: 0 is the lord table, 1 the hero level table, 2 the
/// summon level table, 3 the black stone table and 4 the shoes table.
/// </summary>
public enum eTbl
{
    LEVEL = 1,
    SUMMONLEVEL = 2,
}
