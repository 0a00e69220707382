/// <summary>
/// 광산 결과 코드, compared with the mine requests' return codes in MinePopup before they reach
/// NetworkMgr.ProcessError, so they sit in ErrorCode's unused numbers 106 to 108.
/// </summary>
public enum e_Mine_Error
{
    NOT_ENOUGH_REMAIN = 106,
    MINE_RESET_COUNT = 107,
    NOT_USE_ERROR = 108,
}
