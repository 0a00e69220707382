// Stands in for SRDebugger's Settings. Its values come from a settings asset, and there is none
// here, so the debugger is neither enabled nor loaded by itself.
namespace SRDebugger
{
    public class Settings
    {
        private static readonly Settings s_Instance = new Settings();

        public static Settings Instance { get { return s_Instance; } }

        public bool IsEnabled { get { return false; } }

        public bool AutoLoad { get { return false; } }
    }
}
