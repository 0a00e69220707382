using System;

/// <summary>
/// 유료 버프: 공격력 증가. Adds incPer percent of the attack for the whole battle.
/// </summary>
[Serializable]
class PaidIncAttackPowerBuff : iBuffAttribute, iAttackCalculate
{
	float incPer;

	PaidIncAttackPowerBuff(CharObj _effectedTarget) : base(null, null, _effectedTarget)
	{
		isDebuff = false;
		isPermanent = true;
	}

	public static PaidIncAttackPowerBuff CastBuffTo(float incPer, CharObj effectedChar)
	{
		PaidIncAttackPowerBuff buff = new PaidIncAttackPowerBuff(effectedChar);
		buff.incPer = incPer;
		effectedChar.AddBuffAttr(buff);
		return buff;
	}

	public int BuffIndex { get { return 0; } }

	public float CalcAttack(CharObj hitTarget, float attack)
	{
		return attack * (incPer / 100f);
	}
}
