/// <summary>
/// Here attacker means the caster who raises the resistance, whatever the name suggests.
/// </summary>
public interface iResistCalculate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 결과값
    /// </summary>
    /// <param name="attacker">저항력을 증가시키는 시전자</param>
    /// <param name="resistVal">기본 저항력</param>
    /// <returns>버프를 거쳐 계산된 결과값을 리턴한다</returns>
    float CalcResist(CharObj attacker, float resistVal);

}
