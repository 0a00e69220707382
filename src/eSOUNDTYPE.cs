/// <summary>
/// Which clip table AudioBoxMgr plays a UI sound from; -1 or any other value uses
/// m_PathUISoundClip.
/// </summary>
public enum eSOUNDTYPE
{
    eSOUNDTYPE_POPUP,
    eSOUNDTYPE_SCENE,
    eSOUNDTYPE_SkILL,
}
