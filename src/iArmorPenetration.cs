/// <summary>
/// This applies on the attacking side: hitTarget is whom this character hit, unlike the attacker in
/// iArmorCalculate.
/// </summary>
public interface iArmorPenetration
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계산된 방어력관통
    /// </summary>
    /// <param name="hitTarget">내가 때린 대상</param>
    /// <param name="armorPenetraionVal">기본 방어력 관통값</param>
    /// <returns>버프를 거쳐 계산된 방어력을 반환한다</returns>
    float CalcArmorPenetration(CharObj hitTarget, float armorPenetraionVal);

}
