using Locus.NetMessage;

/// <summary>
/// Progress on one achievement.
/// </summary>
public class SvrAchievement
{
    [LidParam]
    public int Vnum;

    [LidParam]
    public int Count;

    [LidParam]
    public int Step;

    [LidParam]
    public bool Reward;
}
