/// <summary>
/// Character sounds, indexes into AudioBoxMgr.m_PathUISoundClip; the level-up sound is entry 13.
/// </summary>
public enum UIsound
{
    CHARACTER_LEVEL_UP = 13,
}
