/// <summary>
/// Pages of the main menu scroll, as MainMenuScrollManager counts them (0 left, 1 right).
/// </summary>
public enum ScrollIndex
{
    Main = 0,
    Team = 1,
}
