using Locus.NetMessage;

/// <summary>
/// Progress on one adventure stage.
/// </summary>
public class SvrAdventure
{
    [LidParam]
    public int Map;

    [LidParam]
    public int Stage;

    [LidParam]
    public int Count;

    [LidParam]
    public int Star;

    [LidParam]
    public int ClearCount;

    [LidParam]
    public int ChargeCount;
}
