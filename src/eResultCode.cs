/// <summary>
/// Skill upgrade result checked after eFAILED's, in ErrorCode's next unused number.
/// </summary>
public enum eResultCode
{
    UPGRADE_SKILL_NOT_ENOUGH_POINT = 86,
}
