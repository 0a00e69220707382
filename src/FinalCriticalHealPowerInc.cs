/*
 * Keeps at most one such buff per character: a repeat cast refreshes the existing one's ratio and
 * one-second lifetime instead of stacking.
 */
using System;

/// <summary>
/// 필살기 치유량 증가. For a moment the healer heals maxRatio percent more.
/// </summary>
[Serializable]
class FinalCriticalHealPowerInc : VFXBuffAttribute, iHealPowerCalculate
{
	float incRatio;

	FinalCriticalHealPowerInc(CharObj _caster, CharObj _effectedTarget) : base(null, _caster, _effectedTarget)
	{
		isDebuff = false;
		isPermanent = false;
	}

	public static FinalCriticalHealPowerInc CastBuffTo(float maxRatio, CharObj caster, CharObj effectedChar)
	{
		// The newest maxRatio replaces the old one, whether larger or smaller.
		for (int i = 0; i < effectedChar.buffAttrList.Count; i++)
		{
			FinalCriticalHealPowerInc incBuff = effectedChar.buffAttrList[i] as FinalCriticalHealPowerInc;
			if (incBuff != null)
			{
				incBuff.incRatio = maxRatio;
				incBuff.lifeTime = 1f;
				return incBuff;
			}
		}

		FinalCriticalHealPowerInc buff = new FinalCriticalHealPowerInc(caster, effectedChar);
		buff.incRatio = maxRatio;
		buff.lifeTime = 1f;
		effectedChar.AddBuffAttr(buff);
		return buff;
	}

	public int BuffIndex { get { return 1; } }

	public float CalcHealPower(CharObj healer, CharObj hitTarget, float healAmount)
	{
		if (healer != effectedTarget)
			return 0f;
		// Returns healAmount times incRatio percent: healAmount 200 with incRatio 30 gives 60;
		// heals by anyone but the buffed character give 0.
		return healAmount * (incRatio / 100f);
	}
}
