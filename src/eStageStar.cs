/// <summary>
/// Star counts of a stage clear, compared with StageElement.ClearStar.
/// </summary>
public enum eStageStar
{
    THREE_STAR = 3,
}
