#region using

using System.Collections.Generic;
using Locus.NetMessage;

#endregion


/// <summary>
/// The saved parties of one stage type, keyed by party slot.
/// </summary>
public class DicParty
{
    public DicParty() { partyInfo = new Dictionary<byte, SvrParty>(); }

    // 파티 정보
    [LidParam]
    public virtual Dictionary<byte, SvrParty> partyInfo { get; set; }
}
