public enum eRewardEndType
{
    /// <summary>
    /// Home is 0 and the default; Unity is last at 11.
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

    Unity    
}
