/// <summary>
/// Tabs of the coin exchange menu. ChangeCoinExchangeList takes the tab as an int, so these are int
/// constants; the abyss coin tab is 3, between the guild (2) and hero story (4) tabs.
/// </summary>
public class CoinExchange
{
    public const int PUZZLE_EGG_GOD = 3;
}
