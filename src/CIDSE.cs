/// <summary>
/// Mine popup sounds, indexes into AudioBoxMgr.m_PathUISoundClip (sound type -1).
/// </summary>
public enum CIDSE
{
    SND_UI_CLICK_DEFAULT = 1,
    SND_UI_CLOSE_POPUP = 2,
    SND_UI_MINE_ROCK_OPEN_YOUNG = 3,
    SND_UI_MINE_ALLOPEN = 4,
}
