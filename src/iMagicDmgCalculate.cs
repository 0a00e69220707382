/// <summary>
/// Same CalcMagicDamage signature as iSubMagicDmgCalculate; an explicit implementation keeps the
/// increase and the decrease apart.
/// </summary>
public interface iMagicDmgCalculate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 결과값
    /// </summary>
    /// <param name="hitTarget">마법력을 증가시키는 대상</param>
    /// <param name="magicDamage">기본 마법력</param>
    /// <returns>버프를 거쳐 계산된 결과값을 리턴한다</returns>
    float CalcMagicDamage(CharObj hitTarget, float magicDamage);

}
