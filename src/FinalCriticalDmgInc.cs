using System;

/// <summary>
/// 필살기 치명타 대미지 증가. For a moment after the final skill is cast, its hits are critical and
/// do maxRatio percent more critical damage.
/// </summary>
[Serializable]
class FinalCriticalDmgInc : VFXBuffAttribute
{
	float incRatio;

	FinalCriticalDmgInc(CharObj _caster, CharObj _effectedTarget) : base(null, _caster, _effectedTarget)
	{
		isDebuff = false;
		isPermanent = false;
	}

	public static FinalCriticalDmgInc CastBuffTo(float maxRatio, CharObj caster, CharObj effectedChar)
	{
		for (int i = 0; i < effectedChar.buffAttrList.Count; i++)
		{
			FinalCriticalDmgInc incBuff = effectedChar.buffAttrList[i] as FinalCriticalDmgInc;
			if (incBuff != null)
			{
				incBuff.lifeTime = 1f;
				return incBuff;
			}
		}

		FinalCriticalDmgInc buff = new FinalCriticalDmgInc(caster, effectedChar);
		buff.incRatio = maxRatio;
		buff.lifeTime = 1f;
		effectedChar.bForcedCritical = true;
		effectedChar.fIncCriticalDmgPer += maxRatio;
		effectedChar.AddBuffAttr(buff);
		return buff;
	}

	public override void DeleteBuff()
	{
		effectedTarget.bForcedCritical = false;
		effectedTarget.fIncCriticalDmgPer -= incRatio;
		base.DeleteBuff();
	}
}
