/// <summary>
/// 영웅의 Class 유형.
/// </summary>
public enum eHeroClass
{
    /// <summary>
    /// None is 0 and the classes are 1 to 5; All is fixed at 99, so new classes fit below it.
    /// </summary>
    None,
    
    /// <summary>
    /// 공격형.
    /// </summary>
    Fight,
    
    /// <summary>
    /// 방어형.
    /// </summary>
    Defense,
    
    /// <summary>
    /// 폭발형.
    /// </summary>
    Bombing,
    
    /// <summary>
    /// 지원형.
    /// </summary>
    Support,
    
    /// <summary>
    /// 제어형.
    /// </summary>
    Control,
    
    /// <summary>
    /// 모든 종족.
    /// </summary>
    All=99,
}
