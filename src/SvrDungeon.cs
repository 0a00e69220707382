using Locus.NetMessage;

/// <summary>
/// Entry state of one dungeon map; the times are seconds from now.
/// </summary>
public class SvrDungeon
{
    [LidParam]
    public int Map;

    [LidParam]
    public int Count;

    [LidParam]
    public int MaxCount;

    [LidParam]
    public float DungeonEnterTime;

    [LidParam]
    public float DungeonRemainTime;
}
