using System;

/// <summary>
/// 유료 버프: 방어력 증가. Adds incPer percent of the armor for the whole battle.
/// </summary>
[Serializable]
class PaidIncDefencePowerBuff : iBuffAttribute, iArmorCalculate
{
	float incPer;

	PaidIncDefencePowerBuff(CharObj _effectedTarget) : base(null, null, _effectedTarget)
	{
		isDebuff = false;
		isPermanent = true;
	}

	public static PaidIncDefencePowerBuff CastBuffTo(float incPer, CharObj effectedChar)
	{
		PaidIncDefencePowerBuff buff = new PaidIncDefencePowerBuff(effectedChar);
		buff.incPer = incPer;
		effectedChar.AddBuffAttr(buff);
		return buff;
	}

	public int BuffIndex { get { return 0; } }

	public float CalcArmor(CharObj attacker, float armorVal)
	{
		return armorVal * (incPer / 100f);
	}
}
