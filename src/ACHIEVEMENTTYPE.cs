/// <summary>
/// Defines achievement kinds as public integer constants, so other code can store or compare a kind
/// as a plain int; every name here has a distinct value.
/// </summary>
public class ACHIEVEMENTTYPE
{
    /// <summary>
    /// Codes in the first group run without gaps from 1 to 23.
    /// </summary>
    public const int LordLevel = 1;

    public const int NormalActClear = 2;

    public const int EliteActClear = 3;

    public const int NormalStarCount = 4;

    public const int EliteStarCount = 5;

    public const int Normal3StarClear = 6;

    public const int Elite3StarClear = 7;

    public const int DungeonClear = 8;

    public const int Dungeon1GradeClear = 9;

    public const int Dungeon2GradeClear = 10;

    public const int Dungeon3GradeClear = 11;

    public const int HeroTake = 12;

    public const int HeroEvolution = 13;

    public const int SoulStoneUpgrade = 14;

    public const int HeroUpgrade = 15;

    public const int EquipUpgrade = 16;

    public const int AbyssStepClear = 17;

    public const int HeroStoryClear = 18;

    public const int PortPointExchange = 19;

    public const int MineGemTake = 20;

    public const int TownSushiProduction = 21;

    public const int SpellInstantlyMake = 22;

    public const int HeroTraining = 23;

    /// <summary>
    /// Codes named Daily start at 50 and run without gaps to 65; no constant here uses 24 through
    /// 49.
    /// </summary>
    public const int DailyCheck = 50;

    public const int DailyNormalStage10Clear = 51;

    public const int DailyEliteStage3Clear = 52;

    public const int DailyDungeon3 = 53;

    public const int DailyHeroBattle3 = 54;

    public const int DailyHeroStory1 = 55;

    public const int DailyAbyss3 = 56;

    public const int DailySkillLevelUp3 = 57;
    
    public const int DailyTraining1 = 58;

    public const int DailySummonBuy1 = 59;

    public const int DailyShoesBuy1 = 60;

    public const int DailyGoldBuy1 = 61;

    public const int DailyGuildCheck1 = 62;

    public const int DailyMine1 = 63;

    public const int DailyFriendShip3 = 64;

    /// <summary>
    /// This is the highest code. Because these are const, each value is copied into calling
    /// assemblies at compile time, so changing one requires rebuilding those callers.
    /// </summary>
    public const int DailyUseGem100 = 65;
}
