/// <summary>
/// Holds string identifiers for three leaderboards and fourteen achievements as compile-time
/// constants. The achievements come as a numbered summoner series of three, a single enchant entry,
/// and a numbered series of ten. Because these are const fields, their values are copied into any
/// assembly that references them at compile time, so changing one needs those assemblies rebuilt.
/// There is no array or lookup over the numbered series, so code that picks an entry by number has
/// to name each constant itself.
/// </summary>
public static class GPGSIDs
{

    public const string leaderboard_cumulative_access = "YOUR_LEADERBOARD_CUMULATIVE_ACCESS_ID";
    public const string achievement_hero_summoner_3 = "YOUR_ACHIEVEMENT_HERO_SUMMONER_3_ID";
    public const string achievement_equip_enchant_master = "YOUR_ACHIEVEMENT_EQUIP_ENCHANT_MASTER_ID";
    public const string achievement_hero_summoner_1 = "YOUR_ACHIEVEMENT_HERO_SUMMONER_1_ID";
    public const string achievement_hero_summoner_2 = "YOUR_ACHIEVEMENT_HERO_SUMMONER_2_ID";
    public const string achievement_the_dark_horse_of_the_adventure_1 = "YOUR_ACHIEVEMENT_DARK_HORSE_1_ID";
    public const string achievement_the_dark_horse_of_the_adventure_2 = "YOUR_ACHIEVEMENT_DARK_HORSE_2_ID";
    public const string achievement_the_dark_horse_of_the_adventure_3 = "YOUR_ACHIEVEMENT_DARK_HORSE_3_ID";
    public const string achievement_the_dark_horse_of_the_adventure_4 = "YOUR_ACHIEVEMENT_DARK_HORSE_4_ID";
    public const string achievement_the_dark_horse_of_the_adventure_5 = "YOUR_ACHIEVEMENT_DARK_HORSE_5_ID";
    public const string achievement_the_dark_horse_of_the_adventure_6 = "YOUR_ACHIEVEMENT_DARK_HORSE_6_ID";
    public const string achievement_the_dark_horse_of_the_adventure_7 = "YOUR_ACHIEVEMENT_DARK_HORSE_7_ID";
    public const string achievement_the_dark_horse_of_the_adventure_8 = "YOUR_ACHIEVEMENT_DARK_HORSE_8_ID";
    public const string achievement_the_dark_horse_of_the_adventure_9 = "YOUR_ACHIEVEMENT_DARK_HORSE_9_ID";
    public const string achievement_the_dark_horse_of_the_adventure_10 = "YOUR_ACHIEVEMENT_DARK_HORSE_10_ID";


    public const string leaderboard_hero_battle_win = "YOUR_LEADERBOARD_HERO_BATTLE_WIN_ID";
    public const string leaderboard_achievement_score = "YOUR_LEADERBOARD_ACHIEVEMENT_SCORE_ID";
}
