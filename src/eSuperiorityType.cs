/// <summary>
/// 상성관계 비교
/// </summary>
public enum eSuperiorityType
{
    /// <summary>
    /// None is 0, so by default neither side has the advantage.
    /// </summary>
    None,
    Superiority,
    Inferiority
}
