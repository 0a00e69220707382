/*
 * Builds a stun-based freeze that raises the target's isFreeze flag when drawn and lowers it again
 * on deletion.
 */
using System;
using UnityEngine;

/// <summary>
/// Freeze holds the target like a stun and marks it frozen while it lasts.
/// </summary>
[Serializable]
class DragonFreezeDebuff : StunAttr
{
	private DragonFreezeDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		SetBuffLv(_skill, buffData.mf_Value2);
		// A fixed 5 seconds, replacing whatever the base constructor set.
		lifeTime = 5f;
	}

	public static DragonFreezeDebuff CastToBuff(ProtoSkill skill, CharObj caster, CharObj effectedChar)
	{
		DragonFreezeDebuff debuff = new DragonFreezeDebuff(skill, caster, effectedChar);
		// Unlike the other stuns here, there is no CheckCrowControlApply call: only CheckDispel
		// can stop it.
		if (debuff.CheckDispel())
		{
			debuff.OnDrawBuff();
			effectedChar.AddBuffAttr(debuff);
			return debuff;
		}
		return null;
	}

	protected override GameObject OnDrawBuff()
	{
		effectedTarget.isFreeze = true;
		return base.OnDrawBuff();
	}

	public override void DeleteBuff()
	{
		effectedTarget.isFreeze = false;
		base.DeleteBuff();
	}
}
