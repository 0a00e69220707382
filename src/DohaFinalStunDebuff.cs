/*
 * Creates a stun whose level and duration come from skill data, and puts it on the target only if
 * it passes both the resistance check and CheckDispel.
 */
using System;

/// <summary>
/// Stun with level buffData.mf_Value2 and lifetime val[2].
/// </summary>
[Serializable]
class DohaFinalStunDebuff : StunAttr
{
	DohaFinalStunDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		SetBuffLv(_skill, buffData.mf_Value2);
		lifeTime = _skill.skillinfo.val[2];
	}

	public static DohaFinalStunDebuff CastBuffTo(ProtoSkill skill, CharObj caster, CharObj effectedChar)
	{
		DohaFinalStunDebuff buff = new DohaFinalStunDebuff(skill, caster, effectedChar);

		// A null return means nothing was added.
		if (buff.CheckCrowControlApply() == true
			&& buff.CheckDispel() == true)
		{
			buff.OnDrawBuff();
			effectedChar.AddBuffAttr(buff);
			return buff;
		}

		return null;
	}
}
