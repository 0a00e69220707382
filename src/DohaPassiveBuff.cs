/*
 * Defines a removable, non-debuff timed buff that supplies an armor value through iArmorCalculate
 * and shows the skill's first BuffEffGroup0 effect when one exists.
 */
using System;

/// <summary>
/// Self buff cast once at half Hp: adds mf_Value1 armor for mf_Value2 seconds.
/// </summary>
[Serializable]
class DohaPassiveBuff : VFXBuffAttribute, iArmorCalculate, iRemoveAbleBuff
{
	private int _index = 1;

	DohaPassiveBuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		isDebuff = false;
		isPermanent = false;
		lifeTime = buffData.mf_Value2;
		if (_skill.effectPlayer != null && _skill.effectPlayer.BuffEffGroup0.Length > 0)
			VfxResource = _skill.effectPlayer.BuffEffGroup0[0].preResource;
	}

	public int BuffIndex { get { return _index; } }

	/// <summary>
	/// Each call adds a new instance; no existing DohaPassiveBuff is looked up, and a null or dead
	/// target gets nothing.
	/// </summary>
	public static DohaPassiveBuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
	{
		if (effectedTarget == null || effectedTarget.IsDead() == true)
			return null;

		DohaPassiveBuff buff = new DohaPassiveBuff(skill, buffCaster, effectedTarget);
		buff.OnDrawBuff();
		effectedTarget.AddBuffAttr(buff);
		return buff;
	}

	/// <summary>
	/// Ignores attacker and armorVal and returns mf_Value1 whatever the incoming armor is.
	/// </summary>
	public float CalcArmor(CharObj attacker, float armorVal)
	{
		return buffData.mf_Value1;
	}

	public void RemoveBuff()
	{
		DeleteBuff();
	}
}
