/// <summary>
/// The result replaces abilityVal, so returning abilityVal unchanged means this buff has no effect.
/// </summary>
public interface iAbilityCalculate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 회피
    /// </summary>
    /// <param name="hitTarget">맞은 대상</param>
    /// <param name="abilityVal">기본 회피 값</param>
    /// <returns>버프를 거쳐 계산된 회피값을 반환한다</returns>
    float CalcAbility(CharObj hitTarget, float abilityVal);

}
