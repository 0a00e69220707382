/// <summary>
/// Fade actions with default numbering: None 0, FadeIn 1, FadeOut 2, Twinkling 3.
/// </summary>
public enum eUIFadeFXActType
{
    None,
    FadeIn,
    FadeOut,
    Twinkling,
}
