/// <summary>
/// 캐릭터에 걸리는 버프의 기본형.
/// Every buff knows its caster, the character it sits on and its BuffData. isDebuff and
/// isPermanent are the BuffData flags under the names the buff classes use.
/// </summary>
[System.Serializable]
public class iBuffAttribute
{
	public CharObj Caster;
	public CharObj effectedTarget;
	public BuffData buffData;

	protected iBuffAttribute(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget)
	{
		Caster = _caster;
		effectedTarget = _effectedTarget;
		buffData = new BuffData(_skill, _caster);
	}

	public bool isDebuff
	{
		get { return buffData.mb_IsDeBuff; }
		set { buffData.mb_IsDeBuff = value; }
	}

	public bool isPermanent
	{
		get { return buffData.mb_Permanent; }
		set { buffData.mb_Permanent = value; }
	}

	/// <summary>
	/// Called by the character every frame of play; buffs with a duration count it down here.
	/// </summary>
	public virtual void UpdateTimeDelta(float timeDelta)
	{
	}

	/// <summary>
	/// True once the buff has run out and the character should delete it.
	/// </summary>
	public virtual bool IsExpired
	{
		get { return false; }
	}

	/// <summary>
	/// 버프 삭제. Takes the buff off the character it sits on.
	/// </summary>
	public virtual void DeleteBuff()
	{
		if (effectedTarget != null)
			effectedTarget.DeleteBuffAttr(this);
	}
}
