/// <summary>
/// Story sounds, indexes into AudioBoxMgr.m_PathUISoundClip.
/// </summary>
public enum eSound
{
    FX_BOOK = 10,
}
