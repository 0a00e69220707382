/// <summary>
/// dispelRatio is the chance to resist a crowd-control dispel; AfterDispelAction runs when it
/// triggers.
/// </summary>
public interface iDispelCrowdControl
{
    /// <summary>
    /// 속박 디스펠 저항확율
    /// </summary>
    float dispelRatio { get;}

    /// <summary>
    /// 속박 디스펠이 발동시 처리해야할
    /// </summary>
    void AfterDispelAction();
}
