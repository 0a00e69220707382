/// <summary>
/// Achievement ids raised when hero training finishes; the same pair HeroPlaceMenuManager raises
/// by number (23 and 58).
/// </summary>
public enum AchievementTypes
{
    Training = ACHIEVEMENTTYPE.HeroTraining,
    Temper = ACHIEVEMENTTYPE.DailyTraining1,
}
