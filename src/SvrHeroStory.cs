using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// One hero story stage (numbered from 1), its monster group and the monsters' remaining HP.
/// </summary>
public class SvrHeroStory
{
    [LidParam]
    public int Stage;

    [LidParam]
    public int ClearCount;

    [LidParam]
    public bool Reward;

    [LidParam]
    public int GroupNo;

    [LidParam]
    public int LordLevel;

    [LidParam]
    public List<short> MonHp;
}
