/// <summary>
/// 영웅대전(아레나) 결과 코드, read by EpicTales.ArenaErrorCheck from the arena server's sbyte
/// return code. Where a code means what an ArenaSystem.ArenaErrorCode member means, it carries
/// that member's number, since the arena server sends those numbers; the shared server codes keep
/// ErrorCode's numbers and TEMPORARILY_ERROR is 125 like the post and friend codes.
/// </summary>
public enum FRIENDLY_ARENA_ERROR_CODE_E
{
    OK = (int)ArenaSystem.ArenaErrorCode.Ok,
    NOT_USE = 1,
    ALREADY_BATTLE = (int)ArenaSystem.ArenaErrorCode.LockAttackToYou,
    REMATCH_WAITTIME_OVER = (int)ArenaSystem.ArenaErrorCode.CoolTime,
    CHALLENGE_COUNT_OVER = (int)ArenaSystem.ArenaErrorCode.MaxPlayCount,
    RIVAL_RANK_LOW = 6,
    TIME_OVER = (int)ArenaSystem.ArenaErrorCode.Expired,
    DEFENSE_HERO_COUNT_ERROR = (int)ArenaSystem.ArenaErrorCode.InvalidHeroCount,
    NOT_RANKED = (int)ArenaSystem.ArenaErrorCode.NotRanked,
    ALREADY_REWADED = (int)ArenaSystem.ArenaErrorCode.AlreadyRewarded,
    INVALID_SERVER_TIME = 23,
    IN_SAME_GUILD = 24,

    RESTART = (int)ErrorCode.NeedRestart,
    DB_ERROR = (int)ArenaSystem.ArenaErrorCode.DBError,
    DAILY_INIT = (int)ArenaSystem.ArenaErrorCode.InitRestart,
    ALL_KICK = (int)ErrorCode.KickedAll,
    TEMPORARILY_ERROR = 125,
}
