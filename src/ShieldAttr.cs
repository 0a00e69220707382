/*
 * Absorbs a percentage of incoming damage into a shield pool until the pool runs dry, then flags
 * the buff for destruction; it has no timed lifetime.
 */
using UnityEngine;

[System.Serializable]
class ShieldAttr : VFXBuffAttribute, iProtectByShield
{
	public float shieldAmount; // 방어막 수치	
	float damageDecRatio;  // 대미지 감소 비율

	protected int _index = 1;

	protected ShieldAttr(ProtoSkill _skill, CharObj _caster, CharObj _effectTarget) : base(_skill, _caster, _effectTarget)
	{
        VFXPath = "Skill/FX_010_Periel_Skill_final_Tigon";
		if (_skill.effectPlayer.BuffEffGroup0.Length > 0)
		{
			VfxResource = _skill.effectPlayer.BuffEffGroup0[0].preResource;
			if (_skill.effectPlayer.BuffEffGroup0[0].posType == eEffectFirePos.center)
				liveVfxBone = _effectTarget.centerBone;
			else liveVfxBone = _skill.effectPlayer.transform;
		}
		vfxLifeTime = -1;
		lifeTime = -1;
		deadlyVfxLifeTime = -1;
		isDebuff = false;
		isPermanent = false;
        isShowOnWorldPos = true;
        isNeedRotation = false;
	}

	/// <summary>
	/// Normalises input to a 0–100 percent: -30 becomes 30, 0.2 becomes 20, exactly 1 stays 1, and
	/// anything above 100 is logged and set to 50.
	/// </summary>
	public float DamageDecRatio
	{
		get { return damageDecRatio; }
		set
		{
			damageDecRatio = value;
			if (damageDecRatio < 0) damageDecRatio = -damageDecRatio;
			if (damageDecRatio < 1) damageDecRatio *= 100;
			if (damageDecRatio > 100)
			{
				DBG.LogError(Caster.name + "'s Shield dmg dec value is overpower(over 100%)");
				damageDecRatio = 50f;
			}
		}
	}

	/// <summary>
	/// Returns dmg unchanged and puts the adjusted value in calcDmg. With dmg -200, ratio 20 and
	/// shield 30, damageValue 40 drives the shield to -10, so only 30 is absorbed, the shield
	/// empties and calcDmg is -170.
	/// </summary>
	public virtual float CalcProtectShield(float dmg, float addDmg, out float calcDmg)
	{
        // 해당 버프가 만료된 상태라서 계산하지 않습니다.
        if (forceDestroy)
        {
            calcDmg = dmg;
            return dmg;
		}

		// 예를 들어 다이퍼가 "20" 이면 데미지 감소시킴.
		float damageValue = Mathf.Abs(dmg * (damageDecRatio / 100));
		shieldAmount -= damageValue;
		if (shieldAmount < 0)
		{
			damageValue -= Mathf.Abs(shieldAmount);
			shieldAmount = 0;
			forceDestroy = true;
		}
		calcDmg = dmg + damageValue;
		// ㄴ원래 데미지 반영 안함. calcDmg로 대체.
		return dmg;
	}

	public int BuffIndex
	{ get { return _index; } }

	public void RemoveBuff()
	{
		DeleteBuff();
	}
}
