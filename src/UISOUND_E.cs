/// <summary>
/// Inventory sounds, indexes into AudioBoxMgr.m_PathUISoundClip; LEVELUP is the same level-up
/// entry as UIsound.CHARACTER_LEVEL_UP.
/// </summary>
public enum UISOUND_E
{
    LEVELUP = (int)UIsound.CHARACTER_LEVEL_UP,
}
