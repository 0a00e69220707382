/*
 * Holds equipped items in a dictionary keyed by byte, created empty by the constructor rather than
 * left null.
 */
#region using

using System.Collections.Generic;
using Locus.NetMessage;
using System.Security.Cryptography;

#endregion


public class DicEquiped
{
    public DicEquiped() { equipInfo = new Dictionary<byte, SvrEquipInven>(); }

    // 장착한 아이템
    [LidParam]
    public virtual Dictionary<byte, SvrEquipInven> equipInfo { get; set; }
}
