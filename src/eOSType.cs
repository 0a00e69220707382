/// <summary>
/// Operating system kinds: Editor 0, Android 1, IOS 2.
/// </summary>
public enum eOSType
{
    Editor,
    Android,
    IOS
}
