/// <summary>
/// Tutorial id of the port exchange, between the town (15) and the magic society (17). IsTutorial
/// takes the id as an int, so it is an int constant.
/// </summary>
public class TutorialKind
{
    public const int Shop = 16;
}
