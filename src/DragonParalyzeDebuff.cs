using System;

[Serializable]
class DragonParalyzeDebuff : ParalyzeAttr
{
	private DragonParalyzeDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		// Like the dragon's stun: the level comes from the debuff's second value and the paralysis
		// is fixed at 5 seconds.
		SetBuffLv(_skill, buffData.mf_Value2);
		lifeTime = 5f;
	}

	public static DragonParalyzeDebuff CastToBuff(ProtoSkill skill, CharObj caster, CharObj effectedChar)
	{
		DragonParalyzeDebuff debuff = new DragonParalyzeDebuff(skill, caster, effectedChar);
		if (debuff.CheckDispel())
		{
			debuff.OnDrawBuff();
			effectedChar.AddBuffAttr(debuff);
			return debuff;
		}
		return null;
	}
}
