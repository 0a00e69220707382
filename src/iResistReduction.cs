/// <summary>
/// 저항력 감소 버프 인터페이스
/// </summary>
public interface iResistReduction
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 결과값
    /// </summary>
    /// <param name="attacker">공격한 놈</param>
    /// <param name="resistVal">기본 저항력</param>
    /// <returns>버프를 거쳐 계산된 결과값을 리턴한다</returns>
    float CalcResistReduction(CharObj attacker, float resistVal);

}
