/// <summary>
/// Trigger points None 0, OnEnable 1, OnDisable 2; Non is a second name for None.
/// </summary>
public enum eUIFadeFXType
{
    None,
    OnEnable,
    OnDisable,
    Non = None,
}
