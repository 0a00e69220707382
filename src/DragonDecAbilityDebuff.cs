/*
 * Applies a stacking debuff whose CalcAbility turns an ability value into a negative amount that
 * shrinks with each stack. CastToBuff is the entry point. If the target already has an instance,
 * it reuses that instance and adds a stack. Otherwise it creates, attaches and registers a new
 * one.
 */
using System;
using UnityEngine;

[Serializable]
class DragonDecAbilityDebuff : VFXBuffAttribute, iAbilityCalculate
{
	int count = 0;

	public DragonDecAbilityDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		VFXPath = "Buff/Fx_Buff_DamageDown";
		liveVfxBone = _effectedTarget.headBone;
		lifeTime = -1f;
		// Starts at one stack, so the first cast already applies one 0.7 factor.
		count = 1;
		isShowOnWorldPos = true;
		isNeedRotation = false;

		isDebuff = true;
	}

	public static DragonDecAbilityDebuff CastToBuff(ProtoSkill SkillBtn, CharObj Caster, CharObj effectedChar)
	{
		BuffMgr bM = effectedChar.myBuff;
		for (int i = 0; i < effectedChar.buffAttrList.Count; i++)
		{
			if (effectedChar.buffAttrList[i] is DragonDecAbilityDebuff)
			{
				DragonDecAbilityDebuff abilityDebuff = effectedChar.buffAttrList[i] as DragonDecAbilityDebuff;
				abilityDebuff.OnDrawBuff();
				if (bM != null)
				{
					bM.InjectNewBuff(abilityDebuff, abilityDebuff.isDebuff);
				}
				// Repeat casts raise the stack count on the existing instance rather than adding a
				// second instance to buffAttrList.
				abilityDebuff.count++;
				return abilityDebuff;
			}
		}

		DragonDecAbilityDebuff newAbilityDebuff = new DragonDecAbilityDebuff(SkillBtn, Caster, effectedChar);
		if (newAbilityDebuff != null)
		{
			effectedChar.AddBuffAttr(newAbilityDebuff);
			newAbilityDebuff.OnDrawBuff();
			if (bM != null)
			{
				bM.InjectNewBuff(newAbilityDebuff, newAbilityDebuff.isDebuff);
			}
			return newAbilityDebuff;
		}
		return null;
	}

	public float CalcAbility(CharObj hitTarget, float attack)
	{
		float fPer = attack;
		// Each stack multiplies by 0.7, then the sign is forced negative: attack 100 gives -70 at
		// one stack and -49 at two.
		for (int i = 0; i < count; i++)
		{
			fPer *= 0.7f;
		}
		fPer = -Mathf.Abs(fPer);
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
