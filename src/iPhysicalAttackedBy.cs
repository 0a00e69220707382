/// <summary>
/// This is the physical counterpart of iMagicAttackedBy and adjusts damage taken from attacker.
/// </summary>
public interface iPhysicalAttackedBy
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 결과
    /// </summary>
    /// <param name="attacker">공격자</param>
    /// <param name="physicalDmg">물리 대미지</param>
    /// <returns>버프를 거쳐 계산된 대미지를 반환한다</returns>
    float CalcPhysicalAttackedkBy(CharObj attacker, float physicalDmg);

}
