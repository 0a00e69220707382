/// <summary>
/// Experience outcomes: None 0, LevelUp 1, Full 2, MaxLevel 3.
/// </summary>
public enum eExpType
{
    None,
    LevelUp,
    Full,
    MaxLevel,
}
