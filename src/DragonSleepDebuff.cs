using System;

[Serializable]
class DragonSleepDebuff : SleepAttr
{
	private DragonSleepDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget, 0f)
	{
		// Like the dragon's stun: the level comes from the debuff's second value and the sleep is
		// fixed at 5 seconds.
		SetBuffLv(_skill, buffData.mf_Value2);
		lifeTime = 5f;
	}

	public static DragonSleepDebuff CastToBuff(ProtoSkill skill, CharObj caster, CharObj effectedChar)
	{
		DragonSleepDebuff debuff = new DragonSleepDebuff(skill, caster, effectedChar);
		if (debuff.CheckDispel())
		{
			debuff.OnDrawBuff();
			effectedChar.AddBuffAttr(debuff);
			return debuff;
		}
		return null;
	}
}
