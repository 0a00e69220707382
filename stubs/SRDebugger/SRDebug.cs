// Stands in for SRDebugger's SRDebug entry point. The in-game debug console is not part of this
// build, so Init opens nothing.
public static class SRDebug
{
    public static void Init()
    {
    }
}
