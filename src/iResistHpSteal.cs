/// <summary>
/// Unlike the dispel interfaces that share dispelRatio, this one uses AfterResistAction.
/// </summary>
public interface iResistHpSteal
{
    /// <summary>
	/// 생명력 도용 저항확율
	/// </summary>
	float dispelRatio { get;}

	/// <summary>
	/// 생명력 도용 저항이 발동시 처리해야할
	/// </summary>
	void AfterResistAction();
}
