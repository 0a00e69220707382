/// <summary>
/// Tutorial id ended when the production hub opens, after the town, port, magic society and mine
/// tutorials (15 to 18).
/// </summary>
public enum TUTORIALPHASEKIND_E
{
    OPENTOWNTUTORIAL = 19,
}
