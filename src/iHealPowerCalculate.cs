/// <summary>
/// It takes both healer and hitTarget, so a buff can depend on either side; healAmount is the value
/// before this buff.
/// </summary>
public interface iHealPowerCalculate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계싼된 회피
    /// </summary>
    /// <param name="healer">치유량을 올려주는 힐러</param>
    /// <param name="hitTarget">치유받는</param>
    /// <param name="healAmount">기본 치유량</param>
    /// <returns>버프를 거쳐 계산된 치유값을 반환</returns>
    float CalcHealPower(CharObj healer, CharObj hitTarget, float healAmount);

}
