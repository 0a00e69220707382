/// <summary>
/// Achievement id raised by a skill level-up.
/// </summary>
public enum Achievement_e
{
    TotalLevelUpSkill = ACHIEVEMENTTYPE.DailySkillLevelUp3,
}
