using UnityEngine;

namespace SRDebugger
{
    /// <summary>
    /// Helper methods for auto-initializing the debugger.
    /// </summary>
    public static class AutoInitialize
    {
        /// <summary>
        /// Unity calls this by itself after the first scene loads; nothing else has to call it.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        public static void OnLoad()
        {
            // Starts only when the settings have the debugger both enabled and set to load
            // automatically.
            if (Settings.Instance.IsEnabled && Settings.Instance.AutoLoad)
            {
                SRDebug.Init();
            }
        }
    }
}
