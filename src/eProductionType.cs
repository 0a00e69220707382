/// <summary>
/// There is no None member: Mine is 0, so a default value means Mine.
/// </summary>
public enum eProductionType
{
    /// <summary>
    /// 광산.
    /// </summary>
    Mine,
    
    /// <summary>
    /// 마을.
    /// </summary>
    Town,
    
    /// <summary>
    /// 마법 학원.
    /// </summary>
    SpellAcademy,
}
