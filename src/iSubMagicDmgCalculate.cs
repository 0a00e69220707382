/// <summary>
/// 마법력 감소 버프의 인터페이스
/// </summary>
public interface iSubMagicDmgCalculate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 결과값
    /// </summary>
    /// <param name="hitTarget">마법력을 감소시키는 대상</param>
    /// <param name="attack">기본 마법력</param>
    /// <returns>버프를 거쳐 계산된 결과값을 리턴한다</returns>
    float CalcMagicDamage(CharObj hitTarget, float attack);

}
