/// <summary>
/// hitTarget is whom this character aims at; hit is the accuracy before this buff.
/// </summary>
public interface iHitAccuracyCacluate
{
    /// <summary>
    /// 이버프의 인덱스
    /// </summary>
    int BuffIndex{get;}

    /// <summary>
    /// 버프를 거쳐 계싼된 적중
    /// </summary>
    /// <param name="hitTarget">대상</param>
    /// <param name="hit">적중력</param>
    /// <returns>버프를 거쳐 계산된 결과값을 반환한다</returns>
    float CalcHit(CharObj hitTarget, float hit);

}
