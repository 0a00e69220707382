/// <summary>
/// This applies on the defending side, adjusting incoming magic damage from attacker.
/// </summary>
public interface iMagicAttackedBy
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 결과
    /// </summary>
    /// <param name="attacker">공격자</param>
    /// <param name="magicDmg">마법 대미지</param>
    /// <returns>버프를 거쳐 계산된 대미지를 반환한다</returns>
    float ClacMagicAttackedBy(CharObj attacker, float magicDmg);

}
