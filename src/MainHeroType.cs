/// <summary>
/// Index into EpicTales.m_ShopMainHero; entry 5 is the seed package hero.
/// </summary>
public enum MainHeroType
{
    seed = 5,
}
