using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// A soul stone as the server stores it; HeroId is the hero wearing it (0 when it lies in the bag),
/// and SubOptionID and SubValue are parallel lists.
/// </summary>
public class SvrSoulStone
{
    [LidParam]
    public int Vnum;

    [LidParam]
    public long SerNum;

    [LidParam]
    public short HeroId;

    [LidParam]
    public int Grade;

    [LidParam]
    public int Reinforce;

    [LidParam]
    public int MainOptionID;

    [LidParam]
    public List<int> SubOptionID;

    [LidParam]
    public List<int> SubValue;
}
