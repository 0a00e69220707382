using Locus.NetMessage;

/// <summary>
/// The magic society: the spell being made, seconds left, and the slots used (one bit each).
/// </summary>
public class SvrProductionMagicSociety
{
    [LidParam]
    public int ItemVnum;

    [LidParam]
    public float ProductTime;

    [LidParam]
    public int UseMakeCount;

    [LidParam]
    public long UseMakeItemSlot;
}
