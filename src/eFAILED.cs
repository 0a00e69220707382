/// <summary>
/// Skill upgrade failures that HeroPlaceSkillCell tells apart before NetworkMgr.ProcessError; they
/// share the response with ErrorCode, so they take ErrorCode's unused numbers 84 and 85.
/// </summary>
public enum eFAILED
{
    COST_PROMOTION_MIN_LEVEL = 84,
    NOT_ENOUGH_SKILL_POINT = 85,
}
