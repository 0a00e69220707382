/// <summary>
/// This has the same shape as the other dispel interfaces; only the kind of effect differs.
/// </summary>
public interface iDispelDoT
{
    /// <summary>
    /// 도트 대미지 디스펠 저항확율
    /// </summary>
    float dispelRatio { get;}

    /// <summary>
    /// 도트 대미지 디스펠이 발동시 처리해야할
    /// </summary>
    void AfterDispelAction();
}
