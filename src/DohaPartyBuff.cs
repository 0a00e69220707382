using System;

/// <summary>
/// Party buff stored through CompareAfterApply into the ally's fAttackByParty. Returns null when
/// CompareAfterApply reports false.
/// </summary>
[Serializable]
class DohaPartyBuff : AllTypePartyBuff
{
	private DohaPartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _attachedChar) : base(_skill, _caster, _attachedChar)
	{
	}

	public static DohaPartyBuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
	{
		if (effectedTarget == null || effectedTarget.IsDead() == true)
			return null;

		DohaPartyBuff buff = new DohaPartyBuff(skill, buffCaster, effectedTarget);
		if (buff.CompareAfterApply(skill, effectedTarget, ref effectedTarget.fAttackByParty))
			return buff;
		else
			return null;
	}
}
