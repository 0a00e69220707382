using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// The port: ItemVnum, ItemCount and SoldOut are parallel lists of the last voyage's items.
/// </summary>
public class SvrProductionPort
{
    [LidParam]
    public int Point;

    [LidParam]
    public int OpenCount;

    [LidParam]
    public List<int> ItemVnum;

    [LidParam]
    public List<int> ItemCount;

    [LidParam]
    public List<bool> SoldOut;
}
