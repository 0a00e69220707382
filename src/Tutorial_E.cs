/// <summary>
/// Tutorial ids of the set bonus (solidarity) screen, after the hero place tutorial (47).
/// IsTutorial and coEndTutorial take the id as an int, so these are int constants.
/// </summary>
public class Tutorial_E
{
    public const int STBF1 = 48;

    public const int STBF2 = 49;
}
