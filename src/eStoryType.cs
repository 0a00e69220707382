/// <summary>
/// There is no None member: Tale is 0, so a default value is Tale.
/// </summary>
public enum eStoryType
{
    /// <summary>
    /// 단편 소설.
    /// </summary>
    Tale,

    /// <summary>
    /// 평범한 일러스트.
    /// </summary>
    Normal,

    /// <summary>
    /// 부대 배치 이벤트.
    /// </summary>
    Troop,

    /// <summary>
    /// 영웅 스토리.
    /// </summary>
    Hero,
}
