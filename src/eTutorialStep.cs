/// <summary>
/// The opening tutorial (id 0) and steps of it, compared with EpicTales.m_tutoStep. Steps 2 to 4
/// are the three tutorial summons that ShopMenu.BuyTutoShop hands out; step 9 leads back to the
/// world map, where dialogue 19 is shown.
/// </summary>
public enum eTutorialStep
{
    N모험 = 0,
    TUTOSTEP_NEW_SUMMON_1 = 2,
    TUTOSTEP_NEW_SUMMON_2 = 3,
    TUTOSTEP_NEW_SUMMON_3 = 4,
    GoToAdventureMenu = 9,
}
