/// <summary>
/// 황금섬 리그 결과 코드, read by EpicTales.GoldenIslandErrorCheck from an sbyte. OK is 0; the
/// shared server codes keep the numbers that ErrorCode uses, and INVALID_ARENA_TAYPE is 103 like
/// ServerResultCode_SERVER_lOGIC_ERROR.
/// </summary>
public enum GOLDEN_ISLAND_ERROR_CODE_E
{
    OK = 0,
    INVALID_LEAGUE_TYPE = 1,
    INVALID_PARAM = 2,
    ALLREADY_REWAD_DAY = 3,
    ALLREADY_REWAD_WEEK = 4,
    INVALID_DAILY_REWARD = 5,
    INVALID_WEEKLY_REWARD = 6,
    NO_RANKING_DATA = 7,
    NO_MATCH_RANK_ID = 8,
    NO_RANKING_GUILD = 9,
    NO_REGISTER_GUILD = 10,
    NO_JOIN_GUILD = 11,
    ALREADY_GUILD_WEEKLY_REWARD = 12,
    INVALID_GUILD_WEEKLY_REWARD = 13,

    RESTART = (int)ErrorCode.NeedRestart,
    DB_ERROR = (int)ErrorCode.DBError,
    INVALID_ARENA_TAYPE = 103,
    DAILY_INIT = (int)ErrorCode.InitRestart,
    ALL_KICK = (int)ErrorCode.KickedAll,
}
