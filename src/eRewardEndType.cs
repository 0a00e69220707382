public enum eRewardEndType
{
    /// <summary>
    /// Home is 0 and the default; Unity is last at 11. MainScene is a second name for Home.
    /// </summary>
    Home,

    WorldMap,

    Replay,

    NextStage,

    HeroCheck,

    Shop,

    Package,

    Summon,

    Equip,

    Skill,

    Training,

    Unity,

    MainScene = Home,
}
