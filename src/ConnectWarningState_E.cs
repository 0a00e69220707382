/// <summary>
/// Lists connection, patch, version and session warning states; members have no explicit values, so
/// they count up from ConnectFail as zero, ending with Normal at 23.
/// </summary>
public enum ConnectWarningState_E
{
    ConnectFail,
    ServerSelectConnectFail,
    ConnectTry,
    Restart,
    DailyInit,
    Disconnected,
    Kicked,
    WifiConnectionFaild,
    PatchError,
    UnknownError,
    MovieError,
    VersionFileError,
    VersionIsNotReady,
    VersionIsLow,
    PatchWarning,
    GameQuit,
    PatchNotEnoughSpace,
    DisconnectedBySameID,
    ServerCheckTime,
    KickAll,
    Blocked,
    CantCreate,
    VersionMismatch,
    Normal,
};
