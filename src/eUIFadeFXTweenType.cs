/// <summary>
/// Tween curves with default numbering: None 0, Linear 1, EaseOutQuint 2.
/// </summary>
public enum eUIFadeFXTweenType
{
    None,
    Linear,
    EaseOutQuint,
}
