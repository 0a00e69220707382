using Locus.NetMessage;

/// <summary>
/// One reward the server hands out: the item's vnum and count, and the soul stone's data when the
/// item is one.
/// </summary>
public class SvrRewardItem
{
    [LidParam]
    public int Vnum;

    [LidParam]
    public int Cnt;

    [LidParam]
    public SvrSoulStone soulStoneInfo;
}
