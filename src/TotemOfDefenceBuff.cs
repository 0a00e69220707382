using System;

/// <summary>
/// 방어 토템 버프. Adds armor and resistance while the ally stands by the totem; the totem recasts
/// it every second, which refreshes the one already on the ally.
/// </summary>
[Serializable]
class TotemOfDefenceBuff : VFXBuffAttribute, iArmorCalculate, iResistCalculate
{
	float addDef;
	float addReg;

	TotemOfDefenceBuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		isDebuff = false;
		isPermanent = false;
		lifeTime = -1f;
	}

	public static TotemOfDefenceBuff CastBuffTo(ProtoSkill skill, CharObj caster, CharObj effectedChar, float addDef, float addReg)
	{
		for (int i = 0; i < effectedChar.buffAttrList.Count; i++)
		{
			TotemOfDefenceBuff totemBuff = effectedChar.buffAttrList[i] as TotemOfDefenceBuff;
			if (totemBuff != null && totemBuff.Caster == caster)
			{
				totemBuff.addDef = addDef;
				totemBuff.addReg = addReg;
				return totemBuff;
			}
		}

		TotemOfDefenceBuff buff = new TotemOfDefenceBuff(skill, caster, effectedChar);
		buff.addDef = addDef;
		buff.addReg = addReg;
		effectedChar.AddBuffAttr(buff);
		return buff;
	}

	public int BuffIndex { get { return 1; } }

	public float CalcArmor(CharObj attacker, float armorVal)
	{
		return addDef;
	}

	public float CalcResist(CharObj attacker, float resistVal)
	{
		return addReg;
	}

	/// <summary>
	/// Removes the buff once the totem is gone.
	/// </summary>
	public void ForceDeleteBuff()
	{
		DeleteBuff();
	}
}
