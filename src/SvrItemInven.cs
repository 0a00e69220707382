using Locus.NetMessage;

/// <summary>
/// Count of one item in the inventory, keyed by vnum in LordInfo.itemInven.
/// </summary>
public class SvrItemInven
{
    [LidParam]
    public int Cnt;
}
