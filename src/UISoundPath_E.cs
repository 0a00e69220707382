/// <summary>
/// Material sounds. PlayUISound takes the index as an int, so these are int constants into
/// AudioBoxMgr.m_PathUISoundClip.
/// </summary>
public class UISoundPath_E
{
    public const int Ajs_Combine = 12;
}
