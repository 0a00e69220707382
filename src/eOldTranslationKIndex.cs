/// <summary>
/// String ids of the old tutorial battle texts (373 to 383). Translation.GetStr takes the id as an
/// int, so these are int constants.
/// </summary>
public class eOldTranslationKIndex
{
    public const int ClickNext = 380;
}
