using System;

/// <summary>
/// 종족 취약. Weakness 4 to 7 names the race, Human to Spirit, whose attacks do weakDamagePer
/// percent more damage to the dragon.
/// </summary>
[Serializable]
class DragonWeakRace : iBuffAttribute, iPhysicalAttackedBy, iMagicAttackedBy
{
	const float weakDamagePer = 50f;
	eHeroRace weakRace;

	DragonWeakRace(CharObj _dragon, eHeroRace _weakRace) : base(null, _dragon, _dragon)
	{
		isDebuff = true;
		isPermanent = true;
		weakRace = _weakRace;
	}

	public static DragonWeakRace CastToBuff(CharObj dragon, int weakness)
	{
		DragonWeakRace buff = new DragonWeakRace(dragon, (eHeroRace)(weakness - 3));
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
		if (attacker.baseObj.m_eHeroRace != weakRace)
			return damage;
		return damage * (1f + weakDamagePer / 100f);
	}
}
