/*
 * Stacking debuff for attack values. CastToBuff reuses an instance already on the target,
 * redrawing it and adding a stack. Otherwise it creates one, draws it, attaches it, and registers
 * it with the target's BuffMgr when present. CalcAttack turns the given attack into a negative
 * amount scaled by 0.7 per stack.
 */
using System;
using UnityEngine;

[Serializable]
class DragonDecAttackDebuff : VFXBuffAttribute, iAttackCalculate
{
	int count = 0;

	public DragonDecAttackDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		VFXPath = "Buff/Fx_Buff_DamageDown";
		liveVfxBone = _effectedTarget.headBone;
		lifeTime = -1f;
		count = 1;
		isShowOnWorldPos = true;
		isNeedRotation = false;

		isDebuff = true;
	}

	public static DragonDecAttackDebuff CastToBuff(ProtoSkill SkillBtn, CharObj Caster, CharObj effectedChar)
	{
		for (int i = 0; i < effectedChar.buffAttrList.Count; i++)
		{
			if (effectedChar.buffAttrList[i] is DragonDecAttackDebuff)
			{
				DragonDecAttackDebuff attackDebuff = effectedChar.buffAttrList[i] as DragonDecAttackDebuff;
				// A re-cast only redraws and stacks; unlike the first application, it is not
				// passed to InjectNewBuff again.
				attackDebuff.OnDrawBuff();
				attackDebuff.count++;
				return attackDebuff;
			}
		}

		DragonDecAttackDebuff newAttackDebuff = new DragonDecAttackDebuff(SkillBtn, Caster, effectedChar);
		if (newAttackDebuff != null)
		{
			newAttackDebuff.OnDrawBuff();
			effectedChar.AddBuffAttr(newAttackDebuff);
			BuffMgr bM = effectedChar.myBuff;
			if (bM != null)
			{
				bM.InjectNewBuff(newAttackDebuff, newAttackDebuff.isDebuff);
			}
			return newAttackDebuff;
		}
		return null;
	}

	public float CalcAttack(CharObj hitTarget, float attack)
	{
		float fPer = attack;
		// With attack 200 and two stacks: 200 × 0.7 × 0.7 = 98, returned as -98.
		for (int i = 0; i < count; i++)
		{
			fPer *= 0.7f;
		}
		fPer = -Mathf.Abs(fPer);
		DBG.Log(fPer);
		return fPer;
	}

	public int BuffIndex
	{
		get
		{
			return 0;
		}
	}
}
