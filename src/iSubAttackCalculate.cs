/// <summary>
/// Same CalcAttack signature as iAttackCalculate; a class implementing both needs explicit
/// implementations.
/// </summary>
public interface iSubAttackCalculate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계싼된 공격
    /// </summary>
    /// <param name="hitTarget">내가 때린 대상</param>
    /// <param name="attack">내 기본 공격력</param>
    /// <returns>버프를 거쳐 계산된 결과값을 반환한다</returns>
    float CalcAttack(CharObj hitTarget, float attack);
}
