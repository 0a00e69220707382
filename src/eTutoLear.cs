/// <summary>
/// Tutorial id of the hero selection steps (the opening tutorial 0, steps 6 and 7). IsTutorial
/// takes the id as an int, so it is an int constant.
/// </summary>
public class eTutoLear
{
    public const int hero = 0;
}
