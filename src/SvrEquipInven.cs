using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// A piece of equipment worn by a hero.
/// </summary>
public class SvrEquipInven
{
    [LidParam]
    public long EqSer;

    [LidParam]
    public int Vnum;

    [LidParam]
    public int Exp;

    [LidParam]
    public int TotalGrade;

    [LidParam]
    public List<SvrEquipOption> optionEquipInfo;
}
