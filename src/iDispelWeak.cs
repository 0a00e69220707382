/// <summary>
/// A class implementing several dispel interfaces shares one dispelRatio unless it implements them
/// explicitly.
/// </summary>
public interface iDispelWeak
{
    /// <summary>
	/// 약화 디스펠 저항확율
	/// </summary>
	/// <value>The dispel ratio.</value>
	float dispelRatio { get;}

	/// <summary>
	/// 약화 디스펠이 발동시 처리해야할
	/// </summary>
	void AfterDispelAction();
}
