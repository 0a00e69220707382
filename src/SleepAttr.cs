/*
 * Applies a 12-second sleep debuff that switches the target to a sleep skin and feeds
 * SetSleepCharacter the remaining time each tick. Any physical or magic hit ends the sleep at once
 * by zeroing lifeTime and setting forceDestroy, while the damage passes through unchanged.
 * Placement uses the same level roll and duplicate refresh as the other crowd-control buffs in
 * this document.
 */
using System;
using UnityEngine;

/// <summary>
/// 수면 버프.
/// 보스, 강적(?), 이벤트 적(?) 등에겐 시전당 보너스가 부여된다.
/// </summary>
[System.Serializable]
public class SleepAttr : VFXBuffAttribute, iPhysicalAttackedBy, iMagicAttackedBy, iRemoveAbleBuff, iCheckEffectLv, iDebuff, iCrowdControl
{
	protected float manaDecPer;

	private float _effectLv;
	protected int _index = 1;

    protected SleepAttr(ProtoSkill _skill, CharObj _Caster, CharObj _attacedChar, float _manaDecPer) : base(_skill, _Caster, _attacedChar)
	{
		isPermanent = false;
		isDebuff = true;
		lifeTime = 12f;
		VFXPath = "Buff/FX_Buff_Sleep";
		vfxLifeTime = -1f;
		vfxDestroyTime = 0f;
		if (_attacedChar.headBone != null)
			liveVfxBone = _attacedChar.headBone;
		else    // 없으면 몸통으로 잡아줌 (대개 몬스터나 머리가 없을꺼라 ㅎㅎ)
			liveVfxBone = _attacedChar.hudPoint;
        isShowOnWorldPos = true;
        isNeedRotation = false;
		manaDecPer = _manaDecPer;
	}

	public int BuffIndex { get { return _index; } }

	protected override GameObject OnDrawBuff()
	{
		effectedTarget.SetSleepSkin(true);
		return base.OnDrawBuff();
	}

	public override void DeleteBuff()
	{
		// Zero ends the sleep state before the skin is restored and base teardown runs.
		effectedTarget.SetSleepCharacter(0f);
		effectedTarget.SetSleepSkin(false);
		base.DeleteBuff();
	}

	public void RemoveBuff()
	{
		DeleteBuff();
	}

	public override void UpdateTimeDelta(float timeDelta)
	{
		base.UpdateTimeDelta(timeDelta);
		// Not guarded by lifeTime > 0, so a spent timer is passed on as it stands.
		effectedTarget.SetSleepCharacter(lifeTime);
	}

	public bool CheckDispel()
	{
		if (effectedTarget.bDummyMon) return false;

		for (int i = 0; i < effectedTarget.buffAttrList.Count; i++)
		{
			// This is an else-if, so a list entry that is a dispel source is never also examined
			// as a SleepAttr. An existing sleep is extended to the longer remaining time, and the
			// new cast is dropped.
			if (effectedTarget.buffAttrList[i] is iDispelCrowdControl)
			{
				iDispelCrowdControl dispelAttr = (effectedTarget.buffAttrList[i] as iDispelCrowdControl);
				if (CharObj.IsEffectResist(dispelAttr.dispelRatio))
				{
					dispelAttr.AfterDispelAction();
					return false;
				}
			}
			else if (effectedTarget.buffAttrList[i] is SleepAttr)
			{
				SleepAttr isCC = (effectedTarget.buffAttrList[i] as SleepAttr);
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
		// Targets with m_iVnum 3000 or bAbyssBoss set are immune and add 5 to fury time instead.
		if (effectedTarget.m_iVnum == 3000 || effectedTarget.bAbyssBoss)
		{
			BattleMgr.s_Instance.abyssGage.AddFuryTime(5f);
			return false;
		}
		float targetResistLv = effectedTarget.effectResistLevel;
		float attackerEffectLv = EffectLv;
		bool isSkillActivation = CharObj.IsSkillActivate(targetResistLv, attackerEffectLv);
		if (!isSkillActivation && effectedTarget != null && effectedTarget.myHud != null)
			effectedTarget.myHud.AddText(Translation.GetStr(2041), Color.white);
		return isSkillActivation;
	}

	public float CalcPhysicalAttackedkBy(CharObj attacker, float physicalDmg)
	{
		// Any hit wakes the target; the damage is returned unchanged.
		forceDestroy = true;
		lifeTime = 0f;
		return physicalDmg;
	}

	public float ClacMagicAttackedBy(CharObj attacker, float magicDmg)
	{
		forceDestroy = true;
		lifeTime = 0f;
		return magicDmg;
	}

	public float EffectLv
	{ get { return _effectLv; } }

	public int GroupNum { get { return 10; } }
}
