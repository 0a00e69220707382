using Locus.NetMessage;

/// <summary>
/// The town's three dispatch slots: hero, whether the reward is waiting, and seconds left.
/// </summary>
public class SvrProductionTown
{
    [LidParam]
    public int HeroId1;

    [LidParam]
    public int HeroId2;

    [LidParam]
    public int HeroId3;

    [LidParam]
    public bool Dispatch1;

    [LidParam]
    public bool Dispatch2;

    [LidParam]
    public bool Dispatch3;

    [LidParam]
    public float RemainTime1;

    [LidParam]
    public float RemainTime2;

    [LidParam]
    public float RemainTime3;
}
