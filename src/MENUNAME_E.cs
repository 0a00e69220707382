/// <summary>
/// Names menus with explicit values: NONE is zero and each menu after it takes the next number,
/// from 1 to 31. MAX has no explicit value, so it becomes 32, one past LegendEquipKeepMenu. It
/// therefore equals the number of members before it, counting NONE.
/// </summary>
public enum MENUNAME_E
{
    NONE = 0,
    SoulTowerMenu = 1,
    InventoryMenu = 2,
    HeroPlaceMenu = 3,
    HeroSelectCanvas = 4,
    HeroStoryMenu = 5,
    SummonerHouseMenu = 6,
    DungeonMenu = 7,
    ProductionRequestMenu = 8,
    ArenaMenu = 9,
    ForgeMenu = 10,
    WizardTowerMenu = 11,
    AllianceMenu = 12,
    MarchingMapMenu = 13,
    CooperativeMenu = 14,
    HeroEquipMenu = 15,
    AdventureMenu = 16,
    ShopMenu = 17,
    AchievementMenu = 18,
    MailMenu = 19,
    CoinExchangeMenu = 20,
    ProductionMenu = 21,
    AbyssMenu = 22,
    AbyssReadyMenu = 23,
    WorldMapMenu = 24,
    DungeonLobbyMenu = 25,
    FusionMenu = 26,
    GoldenIslandMenu = 27,
    GoldenIslandSoloLeagueMenu = 28,
    GoldenIslandGuildLeagueMenu = 29,
    LegendEquipMakeMenu = 30,
    LegendEquipKeepMenu = 31,
    MAX
}
