/// <summary>
/// Achievement id raised by a port exchange.
/// </summary>
public enum eAchieveType
{
    Port_Point = ACHIEVEMENTTYPE.PortPointExchange,
}
