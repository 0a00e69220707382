/// <summary>
/// Names the logo-scene steps, numbered in declaration order from Logo at zero to ConsumeInfo at
/// 18; Max follows at 19.
/// </summary>
public enum LogoSceneProcessStep_E
{
    Logo = 0,
    Patch,
    ClientData,
    Login,
    ServerSelect,
    ServerData,
    SoulStoneInfo,
    AdventureInfo,
    DungeonInfo,
    AchievementInfo,
    CoinExchangeInfo,
    HeroStoryInfo,
    AbyssInfo,
    ProductionInfo,
    ProductionFusionInfo,
    GuildInfo,
    ArenaInfo,
    GoldenIslandInfo,
    ConsumeInfo,

    Max,
};
