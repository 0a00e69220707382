using System;
using UnityEngine;

/// <summary>
/// 부활 무적. A hero that comes back into battle takes no damage for a few seconds.
/// </summary>
[Serializable]
class RespawnInvicibleBuff : VFXBuffAttribute
{
	RespawnInvicibleBuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		isDebuff = false;
		isPermanent = false;
		lifeTime = 3f;
	}

	public static RespawnInvicibleBuff CastBuffTo(ProtoSkill skill, CharObj effectedChar)
	{
		if (effectedChar == null || effectedChar.IsDead())
			return null;

		RespawnInvicibleBuff buff = new RespawnInvicibleBuff(skill, effectedChar, effectedChar);
		effectedChar.invincible = true;
		effectedChar.AddBuffAttr(buff);
		return buff;
	}

	public override void DeleteBuff()
	{
		effectedTarget.invincible = false;
		base.DeleteBuff();
	}
}
