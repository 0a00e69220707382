/// <summary>
/// 길드 서버 결과 코드. EpicTales.GuildErrorCheck switches on these with an sbyte, so every value
/// stays within -128..127. OK is 0; the shared server codes keep the numbers that ErrorCode uses
/// (RESTART 100, DB_ERROR 102, DAILY_INIT 104, ALL_KICK 109), INVALID_ARENA_TAYPE is 103 like
/// ServerResultCode_SERVER_lOGIC_ERROR, and TEMPORARILY_ERROR is 125 like the post and friend codes.
/// </summary>
public enum GUILD_ERROR_CODE_E
{
    OK = 0,
    ALREADY_MEMBER = 1,
    ALREADY_JOINED = 2,
    ALREADY_REQUESTER = 3,
    NOT_MEMBER = 4,
    NOT_REQUESTER = 5,
    NOT_EXISTED = 6,
    NO_AUTHORIZED = 7,
    MEMBERS_FULL = 8,
    REQUESTER_FULL = 9,
    PLAYER_REQUESTER_FULL = 10,
    REJOIN_NEED_MORE_DAYS = 11,
    NO_MATCHED_LEVEL = 12,
    INVALID_GUILD_ID = 13,
    DUPLICATED_NAME = 14,
    NAME_TOO_LONG = 15,
    NAME_TOO_SHORT = 16,
    ALREADY_SAME_GUILD = 17,
    ALREADY_JOINED_DIFFERENT_GUILD = 18,
    REQUESTER_NOT_EXIST = 19,
    NO_MATCHED_CHARACTER_LEVEL = 20,
    NO_ENOUGH_GOLD = 21,
    ALREADY_EVENT = 22,
    CANNNT_JOIN_EVENT = 23,
    ALREADY_EVENT_JOIN = 24,
    NO_MORE_MAGIC = 25,
    NOT_JOIN_EVENT = 26,
    NOT_MATCHED_MEMBER = 27,
    NOT_ENOUGH_SPACE = 28,
    INSUFFICIENT_FUNDS = 29,

    RESTART = (int)ErrorCode.NeedRestart,
    DB_ERROR = (int)ErrorCode.DBError,
    INVALID_ARENA_TAYPE = 103,
    DAILY_INIT = (int)ErrorCode.InitRestart,
    ALL_KICK = (int)ErrorCode.KickedAll,
    TEMPORARILY_ERROR = 125,
}
