/// <summary>
/// This applies on the defending side: attacker is the one hitting, and armorVal is the value
/// before the buff.
/// </summary>
public interface iArmorCalculate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 방어력
    /// </summary>
    /// <param name="attacker">공격한 적</param>
    /// <param name="armorVal">기본 방어력</param>
    /// <returns>버프를 거쳐 계산된 방어력을 반환한다</returns>
    float CalcArmor(CharObj attacker, float armorVal);

}
