/// <summary>
/// Achievement counters of the mine. AchievementUpdate takes the id as an int, so these are int
/// constants holding ACHIEVEMENTTYPE ids.
/// </summary>
public class APK
{
    public class ACHIEVEMENTCATEGORYCOUNTER
    {
        public const int DIG_GEM = ACHIEVEMENTTYPE.MineGemTake;

        public const int DIG_ALLOPENDAY = ACHIEVEMENTTYPE.DailyMine1;
    }
}
