/*
 * Applies a 5-second debuff that keeps the target's isCaptivate flag raised and shows an effect at
 * its head bone, or at its HUD point when it has no head bone. CheckCrowControlApply rolls whether
 * the cast lands. CheckDispel decides whether the cast is added or instead refreshes an existing
 * one. UpdateTimeDelta re-raises the flag each tick, and DeleteBuff lowers it.
 */
using System;
using UnityEngine;

/// <summary>
/// 유혹 버프.
/// 보스, 강적(?), 이벤트 적(?) 등에겐 시전당 보너스가 부여된다.
/// </summary>
[System.Serializable]
public class CaptivateAttr : VFXBuffAttribute, iRemoveAbleBuff, iCheckEffectLv, iDebuff
{
	/// <summary>
	/// Set only by SetBuffLv or copied in during a refresh, so EffectLv reads 0 until one of those
	/// runs.
	/// </summary>
	private float _effectLv;
	protected int _index = 1;

	protected CaptivateAttr(ProtoSkill _skill, CharObj _Caster, CharObj _attacedChar) : base(_skill, _Caster, _attacedChar)
	{
		isPermanent = false;
		isDebuff = true;
		lifeTime = 5f;
		VFXPath = "Common/Fx_Heart";
		vfxLifeTime = -1f;
		vfxDestroyTime = 0f;
		if (_attacedChar.headBone != null)
			liveVfxBone = _attacedChar.headBone;
		else    // 없으면 몸통으로 잡아줌 (대개 몬스터나 머리가 없을꺼라 ㅎㅎ)
			liveVfxBone = _attacedChar.hudPoint;
        isShowOnWorldPos = true;
        isNeedRotation = false;
	}

	public int BuffIndex { get { return _index; } }

	public override void DeleteBuff()
	{
		// Cleared before base teardown because UpdateTimeDelta keeps raising it; without this the
		// target would stay captivated after removal.
		effectedTarget.isCaptivate = false;
		base.DeleteBuff();
	}

	public void RemoveBuff()
	{
		DeleteBuff();
	}

	public override void UpdateTimeDelta(float timeDelta)
	{
		base.UpdateTimeDelta(timeDelta);
		if (lifeTime > 0f)
			effectedTarget.isCaptivate = true;
	}

	public bool CheckDispel()
	{
		// Dummy monsters never accept the cast. Otherwise the first dispel source whose resist
		// roll succeeds blocks it, and an existing CaptivateAttr absorbs it. For example, 2s left
		// against a new 5s becomes 5s with the new caster and level, while 6s left is kept. Both
		// cases return false.
		if (effectedTarget.bDummyMon) return false;
		for (int i = 0; i < effectedTarget.buffAttrList.Count; i++)
		{
			if (effectedTarget.buffAttrList[i] is iDispelCrowdControl)
			{
				iDispelCrowdControl dispelAttr = (effectedTarget.buffAttrList[i] as iDispelCrowdControl);
				if (CharObj.IsEffectResist(dispelAttr.dispelRatio))
				{
					dispelAttr.AfterDispelAction();
					return false;
				}
			}
			if (effectedTarget.buffAttrList[i] is CaptivateAttr)
			{
				CaptivateAttr isCC = (effectedTarget.buffAttrList[i] as CaptivateAttr);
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
		
		// Targets with m_iVnum 3000 or bAbyssBoss set are never captivated; they add 5 to
		// abyssGage fury time instead.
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

	public float EffectLv
	{ get { return _effectLv; } }

	public virtual int GroupNum { get { return 801; } }
}
