/*
 * Applies a 3-second debuff that hides the target's skin, sets IsDeportation and feeds
 * SetDeportaionStand the remaining time each tick. CheckCrowControlApply rolls the level check
 * and, on success, strips DOT buffs. CheckDispel rejects dispelled or duplicate casts and then
 * asks CheckCancelState whether adding one more would leave every living ally deported. The same
 * count runs each tick and flags the buff for destruction once it fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 무력화 버프.
/// </summary>
[System.Serializable]
public class DeportationAttr : VFXBuffAttribute, iRemoveAbleBuff, iCheckEffectLv, iDebuff, iCrowdControl, iCancelTrigger
{
	private float _effectLv;
	protected int _index = 1;

	protected DeportationAttr(ProtoSkill _skill, CharObj _Caster, CharObj _attacedChar) : base(_skill, _Caster, _attacedChar)
	{
		isPermanent = false;
		isDebuff = true;
		lifeTime = 3f;
		vfxLifeTime = -1f;
		vfxDestroyTime = 0f;
        isShowOnWorldPos = true;
        isNeedRotation = false;
	}

	public int BuffIndex { get { return _index; } }

	/// <summary>
	/// Returns null rather than the base result, so no drawn object is handed back.
	/// </summary>
	protected override GameObject OnDrawBuff()
	{
		effectedTarget.SetInvisibleSkin(true);
		effectedTarget.IsDeportation = true;
		base.OnDrawBuff();

		return null;
	}

	public override void DeleteBuff()
	{
		effectedTarget.SetInvisibleSkin(false);
		// Passing 0 ends the stand state that UpdateTimeDelta keeps refreshing.
		effectedTarget.SetDeportaionStand(0f);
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
			effectedTarget.SetDeportaionStand(lifeTime);
		// Counted without a newcomer; once every living ally is deported, this buff sets
		// forceDestroy and ends.
		if (!CheckCancelState(false))
		{
			forceDestroy = true;
		}
	}

	public bool CheckDispel()
	{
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
			if (effectedTarget.buffAttrList[i] is DeportationAttr)
			{
				DeportationAttr isCC = (effectedTarget.buffAttrList[i] as DeportationAttr);
				if (isCC.lifeTime < this.lifeTime)
				{
					isCC.lifeTime = this.lifeTime;
					isCC.Caster = this.Caster;
					isCC._effectLv = EffectLv;
				}
				return false;
			}
		}

		// Reached only when no dispel and no existing DeportationAttr stopped the cast; the new
		// cast counts itself here.
		return CheckCancelState(true);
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
		if (!isSkillActivation && effectedTarget != null && effectedTarget.myHud != null)
			effectedTarget.myHud.AddText(Translation.GetStr(2041), Color.white);
		else
		if(isSkillActivation)
		{
			//뽑히게 되면 DOT 해제
			for (int i = 0; i < effectedTarget.buffAttrList.Count; i++)
			{
				// Only on a successful roll: calls DeleteBuff on the iDOTattr buffs it meets in
				// the target's list. A failed roll with no HUD shows nothing and deletes nothing.
				if (effectedTarget.buffAttrList[i] is iDOTattr)
				{
					effectedTarget.buffAttrList[i].DeleteBuff();
				}
			}
		}
		return isSkillActivation;
	}

	public float EffectLv
	{ get { return _effectLv; } }

	public virtual int GroupNum { get { return 10; } }

	/// <summary>
	/// Counts living allies, plus those deported by a DeportationAttr not already flagged
	/// forceDestroy; null and dead allies drop out of totalCount. Returns false only when the
	/// deported count, plus one if isbNew, reaches totalCount. For example, 3 living allies with 2
	/// deported and isbNew gives 3 &gt;= 3, so false; no living allies with isbNew gives 1 &gt;= 0,
	/// also false.
	/// </summary>
	public bool CheckCancelState(bool isbNew)
	{
		List<CharObj> allyList = effectedTarget.GetAllyCharList();
		int totalCC = 0;
		int totalCount = allyList.Count;
		for (int i = 0; i < allyList.Count; i++)
		{
			CharObj allyCharObj = allyList[i];
			if (allyCharObj == null || allyCharObj.IsDead() == true)
			{
				totalCount--;
				continue;
			}
			if (allyCharObj.IsDeportation)
			{
				bool isInit = false;
				for(int buffIndex = 0 ; buffIndex < allyCharObj.buffAttrList.Count ; buffIndex++)
				{
					if (allyCharObj.buffAttrList[buffIndex] is DeportationAttr)
					{
						DeportationAttr isCC1 = (allyCharObj.buffAttrList[buffIndex] as DeportationAttr);
						if(isCC1.forceDestroy == true)
						{
							isInit = true;
						}
					}
				}
				if(!isInit)
					totalCC++;
			}
		}
		if (isbNew)
			totalCC++;

		if (totalCC <= 0)
		{
			return true;
		}
		else if (totalCC >= totalCount)
		{
			return false;
		}
		return true;
	}
}
