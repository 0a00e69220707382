/// <summary>
/// Result codes that every server system shares, checked after a system's own codes in
/// EpicTales.PostErrorCheck and FriendErrorCheck (their log lines give 102 and 103). The restart,
/// daily reset and kick-all codes keep the numbers that ErrorCode uses for them.
/// </summary>
public enum ServerResultCode_E
{
    ServerResultCode_SERVER_RESTART = (int)ErrorCode.NeedRestart,
    ServerResultCode_DB_ERROR = 102,
    ServerResultCode_SERVER_lOGIC_ERROR = 103,
    ServerResultCode_DAILY_INIT = (int)ErrorCode.InitRestart,
    ServerResultCode_KICK_ALL = (int)ErrorCode.KickedAll,
}
