// Stands in for the Google Play Games plugin's native PlatformConfiguration, which
// src/GooglePlayGames/IClientImpl names; no Google Play Games client runs here.
namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}
