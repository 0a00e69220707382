using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// One saved party: the stage type it is for, its slot and the hero vnums in place order.
/// </summary>
public class SvrParty
{
    [LidParam]
    public byte StageType;

    [LidParam]
    public byte Slot;

    [LidParam]
    public List<short> HeroId;
}
