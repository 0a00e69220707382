/// <summary>
/// Tutorial id whose summon steps UIEffBgBtn follows: the opening tutorial 0.
/// </summary>
public enum TutorialMode_E
{
    nextButton = 0,
}
