/// <summary>
/// BuffIndex identifies the buff; the damage is derived from attacker, the character that applied
/// it.
/// </summary>
public interface iDOTattr
{
    /// <summary>
    /// 버프의 인덱스값
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 도트 대미지 계산
    /// </summary>
    /// <param name="attacker">대미지 넣은놈</param>
    /// <returns>도트로 넣은 대미지</returns>
    float CalcDotDamage(CharObj attacker);
}
