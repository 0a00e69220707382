/// <summary>
/// Which clip table AudioBoxMgr plays a UI sound from; -1 or any other value uses
/// m_PathUISoundClip. The numbers are UISOUNDTYPE's.
/// </summary>
public enum eSOUNDTYPE
{
    eSOUNDTYPE_POPUP = UISOUNDTYPE.POPUP,
    eSOUNDTYPE_SCENE = UISOUNDTYPE.SCENE,
    eSOUNDTYPE_SkILL = UISOUNDTYPE.PLAY,
}
