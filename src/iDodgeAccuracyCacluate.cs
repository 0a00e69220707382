/// <summary>
/// attacker is the side trying to hit; dodge is the defender's value before this buff.
/// </summary>
public interface iDodgeAccuracyCacluate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 회피
    /// </summary>
    /// <param name="attacker">공격한 적</param>
    /// <param name="dodge">기본 회피 값</param>
    /// <returns>버프를 거쳐 계산된 회피값을 반환한다</returns>
    float CalcDodge(CharObj attacker, float dodge);

}
