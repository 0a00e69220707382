/// <summary>
/// Which clip table a UI sound comes from, under the name AnimationSummonEffect passes to
/// AudioBoxMgr.PlayUISound: Low is the plain table that -1 picks.
/// </summary>
public class sound_priority
{
    public const int Low = -1;
}
