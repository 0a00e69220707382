/*
 * Defines a removable silence debuff that drives the target's fSilenceTime from its remaining
 * lifetime, sets it on drawing and zeroes it on deletion. It follows the same checks as
 * ParalyzeAttr but looks for iDispelSilence and existing SilenceAttr buffs, and shares GroupNum 10
 * with it.
 */
using System;
using UnityEngine;

/// <summary>
/// 침묵 버프.
/// 보스, 강적(?), 이벤트 적(?) 등에겐 시전당 보너스가 부여된다.
/// </summary>
[System.Serializable]
public class SilenceAttr : VFXBuffAttribute, iRemoveAbleBuff, iCheckEffectLv, iDebuff, iCrowdControl
{
	private float _effectLv;
	protected int _index = 1;

	/// <summary>
	/// Base duration is 3 seconds; the target's fSilenceTime follows lifeTime each tick.
	/// </summary>
	protected SilenceAttr(ProtoSkill _skill, CharObj _Caster, CharObj _attacedChar) : base(_skill, _Caster, _attacedChar)
	{
		isPermanent = false;
		isDebuff = true;
		lifeTime = 3f;
		vfxLifeTime = -1f;
		vfxDestroyTime = 0f;
		if (_attacedChar.headBone != null)
			liveVfxBone = _attacedChar.headBone;
		else
			liveVfxBone = _attacedChar.hudPoint;
		isShowOnWorldPos = true;
		isNeedRotation = false;
	}

	public int BuffIndex { get { return _index; } }

	protected override GameObject OnDrawBuff()
	{
		// Set here as well as every tick, so silence holds from the moment of drawing; myBuff,
		// when present, is told about the new buff first.
		effectedTarget.fSilenceTime = lifeTime;
		if (effectedTarget.myBuff != null)
			effectedTarget.myBuff.InjectNewBuff(this);
		return base.OnDrawBuff();
	}

	public override void DeleteBuff()
	{
		effectedTarget.fSilenceTime = 0f;
		base.DeleteBuff();
	}

	public void RemoveBuff()
	{
		DeleteBuff();
	}

	public override void UpdateTimeDelta(float timeDelta)
	{
		base.UpdateTimeDelta(timeDelta);
		// Skipped once lifeTime reaches 0 or below; DeleteBuff writes the final 0.
		if (lifeTime > 0f)
			effectedTarget.fSilenceTime = lifeTime;
	}

	public bool CheckDispel()
	{
		if (effectedTarget.bDummyMon) return false;

		for (int i = 0; i < effectedTarget.buffAttrList.Count; i++)
		{
			// A successful dispel roll calls AfterDispelAction and blocks this silence.
			if (effectedTarget.buffAttrList[i] is iDispelSilence)
			{
				iDispelSilence dispelAttr = (effectedTarget.buffAttrList[i] as iDispelSilence);
				if (CharObj.IsEffectResist(dispelAttr.dispelRatio))
				{
					dispelAttr.AfterDispelAction();
					return false;
				}
			}
			if (effectedTarget.buffAttrList[i] is SilenceAttr)
			{
				SilenceAttr isCC = (effectedTarget.buffAttrList[i] as SilenceAttr);
				// Only a longer new duration refreshes the existing silence, e.g. 0.5 seconds left
				// against a new 3 becomes 3; a shorter one changes nothing, and in both cases no
				// second silence is added.
				if (isCC.lifeTime < this.lifeTime)
				{
					isCC.lifeTime = this.lifeTime;
					isCC.Caster = this.Caster;
					isCC._effectLv = EffectLv;
				}
				return false;
			}
		}
		return true;
	}

	public void SetBuffLv(ProtoSkill skill, float lvValue)
	{
		_effectLv = lvValue;
	}

	public virtual bool CheckCrowControlApply()
	{
		if (effectedTarget.m_iVnum == 3000 || effectedTarget.bAbyssBoss)
		{
			BattleMgr.s_Instance.abyssGage.AddFuryTime(5f);
			return false;
		}
		float targetResistLv = effectedTarget.effectResistLevel;
		float attackerEffectLv = EffectLv;
		bool isSkillActivation = CharObj.IsSkillActivate(targetResistLv, attackerEffectLv);
		// The failure text is shown only when the target has a HUD.
		if (!isSkillActivation && effectedTarget != null && effectedTarget.myHud != null)
			effectedTarget.myHud.AddText(Translation.GetStr(2041), Color.white);
		return isSkillActivation;
	}

	public float EffectLv
	{ get { return _effectLv; } }

	public virtual int GroupNum { get { return 10; } }
}
