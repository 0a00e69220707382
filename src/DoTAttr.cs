using System;
using UnityEngine;

/// <summary>
/// 지속 대미지(DoT) 버프.
/// Every tickTime seconds CalcDotDamage hits the target for dotDamage * dotDamagePer / 100 until
/// lifeTime runs out.
/// </summary>
[System.Serializable]
public class DoTAttr : VFXBuffAttribute, iDOTattr, iRemoveAbleBuff, iDebuff
{
	protected ProtoSkill dotSkill;
	protected float dotDamage;
	protected float dotDamagePer = 100f;
	/// <summary>
	/// 다음 대미지까지 남은 시간.
	/// </summary>
	protected float tickTime = 1f;
	protected int _index = 1;

	protected DoTAttr(ProtoSkill _skill, CharObj _Caster, CharObj _attachedChar) : base(_skill, _Caster, _attachedChar)
	{
		dotSkill = _skill;
		isPermanent = false;
		isDebuff = true;
		vfxLifeTime = -1f;
		vfxDestroyTime = 0f;
		if (_attachedChar.spineBone != null)
			liveVfxBone = _attachedChar.spineBone;
	}

	public int BuffIndex { get { return _index; } }

	/// <summary>
	/// Example: damage 200, time 5 and percent 30 deal 60 every tick for 5 seconds.
	/// </summary>
	protected void SetDotDamageInfo(ProtoSkill skill, float damage, float time, float damagePer)
	{
		dotSkill = skill;
		dotDamage = damage;
		lifeTime = time;
		dotDamagePer = damagePer;
	}

	public override void UpdateTimeDelta(float timeDelta)
	{
		base.UpdateTimeDelta(timeDelta);
		if (forceDestroy || effectedTarget.IsDead())
			return;

		tickTime -= timeDelta;
		if (tickTime <= 0f)
			CalcDotDamage(Caster);
	}

	//도트대미지 계산 방식-기본대미지
	public virtual float CalcDotDamage(CharObj attacker)
	{
		float damage = dotDamage * (dotDamagePer / 100f);

		effectedTarget.SetDotHit(damage, attacker, false);
		tickTime = 1f;

		return damage;
	}

	public void RemoveBuff()
	{
		DeleteBuff();
	}

	/// <summary>
	/// A dispel-DoT buff on the target may stop the new DoT; several DoTs may stack.
	/// </summary>
	public bool CheckDispel()
	{
		for (int i = 0; i < effectedTarget.buffAttrList.Count; i++)
		{
			if (effectedTarget.buffAttrList[i] is iDispelDoT)
			{
				iDispelDoT dispelAttr = (effectedTarget.buffAttrList[i] as iDispelDoT);
				if (CharObj.IsEffectResist(dispelAttr.dispelRatio))
				{
					dispelAttr.AfterDispelAction();
					return false;
				}
			}
		}
		return true;
	}
}
