/// <summary>
/// Byte-backed notice kinds, from Summon 0 through GuildDispatch 9.
/// </summary>
public enum eNoticeType : byte
{
    Summon,
    HeroPromotion,
    HeroWakeUp,
    HeroEvolution,
    HeroReincarnation,
    SoulStoneUpgrade,
    GuildNotice,
    GuildMeeting,
    GuildCheck,
    GuildDispatch,
}
