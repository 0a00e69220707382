/*
 * Attaches a permanent, self-cast weakness to a dragon that scales up both physical and magic
 * damage taken from attackers of one battle type.
 */
using System;

/// <summary>
/// 공격 타입 취약. Weakness 8 takes weakDamagePer percent more damage from short-range heroes, 9
/// from long-range heroes.
/// </summary>
[Serializable]
class DragonWeakAttackType : iBuffAttribute, iPhysicalAttackedBy, iMagicAttackedBy
{
	const float weakDamagePer = 50f;
	eBattleType weakType;

	DragonWeakAttackType(CharObj _dragon, eBattleType _weakType) : base(null, _dragon, _dragon)
	{
		isDebuff = true;
		isPermanent = true;
		weakType = _weakType;
	}

	public static DragonWeakAttackType CastToBuff(CharObj dragon, int weakness)
	{
		// Example: weakness 8 becomes eBattleType value 1 and weakness 9 becomes value 2.
		DragonWeakAttackType buff = new DragonWeakAttackType(dragon, (eBattleType)(weakness - 7));
		dragon.AddBuffAttr(buff);
		return buff;
	}

	public int BuffIndex { get { return 0; } }

	public float CalcPhysicalAttackedkBy(CharObj attacker, float physicalDmg)
	{
		return CalcWeak(attacker, physicalDmg);
	}

	public float ClacMagicAttackedBy(CharObj attacker, float magicDmg)
	{
		return CalcWeak(attacker, magicDmg);
	}

	float CalcWeak(CharObj attacker, float damage)
	{
		if (attacker.baseObj.m_eBattleType != weakType)
			return damage;
		// With weakDamagePer 50, 200 damage from a matching attacker becomes 300; damage from
		// other attackers passes unchanged.
		return damage * (1f + weakDamagePer / 100f);
	}
}
