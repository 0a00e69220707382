/*
 * Platform values with default numbering, from Unknown 0 through WebPlayer 4.
 */
namespace Facebook.Unity
{
    public enum FacebookUnityPlatform
    {
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer
    }
}
