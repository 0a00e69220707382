/*
 * Fixed five-second stun: each cast builds a fresh instance and attaches it only when CheckDispel
 * passes, returning null otherwise, with no stacking.
 */
using System;

[Serializable]
class DragonStunDebuff : StunAttr
{
	private DragonStunDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		SetBuffLv(_skill, buffData.mf_Value2);
		lifeTime = 5f;
	}

	public static DragonStunDebuff CastToBuff(ProtoSkill skill, CharObj caster, CharObj effectedChar)
	{
		DragonStunDebuff debuff = new DragonStunDebuff(skill, caster, effectedChar);
		if (debuff.CheckDispel())
		{
			debuff.OnDrawBuff();
			effectedChar.AddBuffAttr(debuff);
			return debuff;
		}
		return null;
	}
}
