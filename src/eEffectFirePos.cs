/// <summary>
/// Effect spawn positions with default numbering, from center 0 to dynamicPos 4.
/// </summary>
public enum eEffectFirePos
{
    center,
    bottom,
    top,
    random,
    dynamicPos,
}
