/// <summary>
/// 영웅을 얻는 방법을 열거한것이다
/// </summary>
public enum eGetHeroType
{
    /// <summary>
    /// None is 0; the sources run from Stage at 1 to MagicSociety at 10.
    /// </summary>
    None,

    Stage,

    Mine,

    ExchangeTrophy,

    ExchangeHeroBattle,

    ExchangeGuild,

    ExchangeAbyss,

    ExchangeHeroStory,

    Shop,

    Port,

    MagicSociety,
}
