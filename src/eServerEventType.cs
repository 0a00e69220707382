/// <summary>
/// Server event kinds numbered explicitly from 1 to 15, so no member is 0 and a default value
/// matches none of them.
/// </summary>
public enum eServerEventType
{
    NormalAdventureHeroExp = 1,
    EliteAdventureHeroExp = 2,
    NormalAdventureGold = 3,
    EliteAdventureGold = 4,
    NormalAdventureMaterial = 5,
    EliteAdventureMaterial = 6,
    EliteAdventureSeed = 7,
    HeroStoryAddCoin = 8,
    AbyssAddCoin = 9,
    GoldDungeonItem = 10,
    GiantDungeonItem = 11,
    WeekDungeonItem = 12,
    GoldDungeonCount = 13,
    GiantDungeonCount = 14,
    WeekDungeonCount = 15,
}
