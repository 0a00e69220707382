using System;

/// <summary>
/// 스킬 취약. The dragon takes weakDamagePer percent more damage from skills.
/// </summary>
[Serializable]
class DragonWeakSkill : iBuffAttribute, iMagicAttackedBy
{
	const float weakDamagePer = 50f;

	DragonWeakSkill(CharObj _dragon) : base(null, _dragon, _dragon)
	{
		isDebuff = true;
		isPermanent = true;
	}

	public static DragonWeakSkill CastToBuff(CharObj dragon)
	{
		DragonWeakSkill buff = new DragonWeakSkill(dragon);
		dragon.AddBuffAttr(buff);
		return buff;
	}

	public int BuffIndex { get { return 0; } }

	public float ClacMagicAttackedBy(CharObj attacker, float magicDmg)
	{
		return magicDmg * (1f + weakDamagePer / 100f);
	}
}
