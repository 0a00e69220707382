using Locus.NetMessage;

/// <summary>
/// State of one abyss map; the times are seconds from now.
/// </summary>
public class SvrAbyss
{
    [LidParam]
    public int Map;

    [LidParam]
    public short ClearStep;

    [LidParam]
    public float AbyssEnterTime;

    [LidParam]
    public float AbyssRemainTime;
}
