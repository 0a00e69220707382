using System;

/// <summary>
/// 유료 버프: 최대 체력 증가. Raises max Hp, and Hp with it, by incPer percent for the whole battle.
/// </summary>
[Serializable]
class PaidIncHpBuff : iBuffAttribute
{
	float incHp;

	PaidIncHpBuff(CharObj _effectedTarget) : base(null, null, _effectedTarget)
	{
		isDebuff = false;
		isPermanent = true;
	}

	public static PaidIncHpBuff CastBuffTo(float incPer, CharObj effectedChar)
	{
		PaidIncHpBuff buff = new PaidIncHpBuff(effectedChar);
		buff.incHp = effectedChar.MaxHp * (incPer / 100f);
		effectedChar.MaxHp += buff.incHp;
		effectedChar.Hp += buff.incHp;
		effectedChar.AddBuffAttr(buff);
		return buff;
	}

	public override void DeleteBuff()
	{
		effectedTarget.MaxHp -= incHp;
		if (effectedTarget.Hp > effectedTarget.MaxHp)
			effectedTarget.Hp = effectedTarget.MaxHp;
		base.DeleteBuff();
	}
}
