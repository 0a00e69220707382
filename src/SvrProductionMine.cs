using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// The mine: ItemVnum, ItemCount and SlotOpen are parallel lists, one entry per dug rock.
/// </summary>
public class SvrProductionMine
{
    [LidParam]
    public int OpenCount;

    [LidParam]
    public List<int> SlotOpen;

    [LidParam]
    public List<int> ItemVnum;

    [LidParam]
    public List<int> ItemCount;

    [LidParam]
    public int UseMineCount;

    [LidParam]
    public float DelayTime;
}
