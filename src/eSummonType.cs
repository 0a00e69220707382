/// <summary>
/// 소환 타입.
/// </summary>
public enum eSummonType : byte
{
    /// <summary>
    /// 쓰지 말것! 소울스톤 전용.
    /// </summary>
    Special,

    /// <summary>
    /// 고급 소환.
    /// </summary>
    High,

    /// <summary>
    /// 일반 소환.
    /// </summary>
    Normal,
}
