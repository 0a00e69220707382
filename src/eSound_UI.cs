/// <summary>
/// Soul stone reinforce sounds, indexes into AudioBoxMgr.m_PathUISoundClip.
/// </summary>
public enum eSound_UI
{
    SoulStone_Attempt = 7,
    SoulStone_Fail = 8,
    SoulStone_Success = 9,
}
