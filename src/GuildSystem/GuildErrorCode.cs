namespace GuildSystem
{
    /// <summary>
    /// 길드 관련 에러코드. The guild requests answer with GUILD_ERROR_CODE_E numbers, which
    /// EpicTales.GuildErrorCheck reads; these names stand for the same numbers.
    /// </summary>
    public enum GuildErrorCode
    {
        // 길드원이 아님 (내 길드 없음)
        CMD_EC_NOT_A_GUILD_MBR = (int)GUILD_ERROR_CODE_E.NOT_MEMBER,

        NotBelongGuild = (int)GUILD_ERROR_CODE_E.NOT_MEMBER,

        // 내 길드 정보가 없어 요청하지 않음 (GuildMgr)
        NotValidPlayer = (int)GUILD_ERROR_CODE_E.NOT_MEMBER,

        // 길드가 존재하지 않음
        NOT_EXIST_GUILD = (int)GUILD_ERROR_CODE_E.NOT_EXISTED,
    }
}
