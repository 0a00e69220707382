/// <summary>
/// dispelRatio here is a resist chance against a silence dispel, not a chance to dispel.
/// </summary>
public interface iDispelSilence
{
    /// <summary>
    /// 침묵 디스펠 저항확율
    /// </summary>
    /// <value>The dispel ratio.</value>
    float dispelRatio { get;}

    /// <summary>
    /// 침묵 디스펠이 발동시 처리해야할
    /// </summary>
    void AfterDispelAction();
}
