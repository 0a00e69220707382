/*
 * Stacking debuff for resist values, built like the attack and ability variants. CastToBuff finds
 * an existing instance on the target, re-registers it with BuffMgr and adds a stack. Otherwise it
 * creates, draws and registers a new one before adding it to the target's buff list.
 */
using System;
using UnityEngine;

[Serializable]
class DragonDecResistDebuff : VFXBuffAttribute, iResistCalculate
{
	int count = 0;

	public DragonDecResistDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
	{
		VFXPath = "Buff/Fx_Buff_DamageDown";
		liveVfxBone = _effectedTarget.headBone;
		lifeTime = -1f;
		count = 1;
		isShowOnWorldPos = true;
		isNeedRotation = false;

		isDebuff = true;
	}

	public static DragonDecResistDebuff CastToBuff(ProtoSkill SkillBtn, CharObj Caster, CharObj effectedChar)
	{
		BuffMgr bM = effectedChar.myBuff;
		for (int i = 0; i < effectedChar.buffAttrList.Count; i++)
		{
			if (effectedChar.buffAttrList[i] is DragonDecResistDebuff)
			{
				DragonDecResistDebuff resistBuff = effectedChar.buffAttrList[i] as DragonDecResistDebuff;
				resistBuff.OnDrawBuff();
				if (bM != null)
				{
					bM.InjectNewBuff(resistBuff, resistBuff.isDebuff);
				}
				// The stack count is the exponent in CalcResist, so each repeat cast deepens the
				// reduction.
				resistBuff.count++;
				return resistBuff;
			}
		}

		DragonDecResistDebuff newResistBuff = new DragonDecResistDebuff(SkillBtn, Caster, effectedChar);
		if (newResistBuff != null)
		{
			newResistBuff.OnDrawBuff();
			if (bM != null)
			{
				bM.InjectNewBuff(newResistBuff, newResistBuff.isDebuff);
			}
			effectedChar.AddBuffAttr(newResistBuff);
			return newResistBuff;
		}
		return null;
	}

	public float CalcResist(CharObj hitTarget, float attack)
	{
		float fPer = attack;
		for (int i = 0; i < count; i++)
		{
			fPer *= 0.7f;
		}
		// Abs followed by negation makes the result negative even for a negative input: -50 at one
		// stack yields -35.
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
