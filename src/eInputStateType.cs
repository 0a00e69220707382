/// <summary>
/// Numbered from 1, so 0 is not a member; each name gives the source state, then the target state.
/// </summary>
public enum eInputStateType
{
    // 대기 에서
    eSTAND_SEARCH = 1,

    // 타겟 선정 에서
    eSEARCH_ATTACK = 2,
    eSEARCH_SKILL = 3,
    eSEARCH_CHASE = 4,

    // 추격 에서
    eCHASE_SEARCH = 5,
    eCHASE_ATTACK = 6,
    eCHASE_SKILL = 7,

    // 공격 에서
    eATTACK_CHASE = 8,
    eATTACK_SEARCH = 9,
}
