/// <summary>
/// 영웅의 종족 유형.
/// </summary>
public enum eHeroRace
{
    /// <summary>
    /// None is 0 and the races are 1 to 4; All stays at 99 whatever is added.
    /// </summary>
    None,
    
    /// <summary>
    /// 인간.
    /// </summary>
    Human,
    
    /// <summary>
    /// 정령.
    /// </summary>
    Spirit,
    
    /// <summary>
    /// 짐승.
    /// </summary>
    Beast,
    
    /// <summary>
    /// 마수.
    /// </summary>
    Devil,
    
    /// <summary>
    /// 모든 종족.
    /// </summary>
    All=99,
}
