/// <summary>
/// attacker is the damage dealer; pureDamage is the value before this buff.
/// </summary>
public interface iPureDamageBuff
{
    /// <summary>
    /// 버프의 인덱스값
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 순수 대미지 버프
    /// </summary>
    /// <param name="attacker">대미지 넣은놈</param>
    /// <param name="pureDamage">순수 대미지 값</param>
    /// <returns>순수대미지 버프를 거친 대미지</returns>
    float CalcPureDamage(CharObj attacker, float pureDamage);
}
