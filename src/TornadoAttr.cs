/*
 * Applies a 3-second tornado debuff that feeds SetTornadoStand the remaining time each tick and
 * resets it to 0 on deletion. On landing, it strips DOT buffs from the target. It shares the
 * refresh-instead-of-stack rule of CheckDispel with the other crowd-control buffs here.
 */
using System;
using UnityEngine;

/// <summary>
/// 토네이도 버프.
/// 보스, 강적(?), 이벤트 적(?) 등에겐 시전당 보너스가 부여된다.
/// </summary>
[System.Serializable]
public class TornadoAttr : VFXBuffAttribute, iRemoveAbleBuff, iCheckEffectLv, iDebuff, iCrowdControl
{
	private float _effectLv;
	protected int _index = 1;

	protected TornadoAttr(ProtoSkill _skill, CharObj _Caster, CharObj _attacedChar) : base(_skill, _Caster, _attacedChar)
	{
		isPermanent = false;
		isDebuff = true;
		lifeTime = 3f;
		VFXPath = "Skill/FX_218_Nasr_Skill_Auto_01_Tigon";
		vfxLifeTime = -1f;
		vfxDestroyTime = 0f;
        isShowOnWorldPos = true;
        isNeedRotation = false;
	}

	public int BuffIndex { get { return _index; } }

	public override void DeleteBuff()
	{
		effectedTarget.SetTornadoStand(0f);
		base.DeleteBuff();
	}

	public void RemoveBuff()
	{
		DeleteBuff();
	}

	public override void UpdateTimeDelta(float timeDelta)
	{
		base.UpdateTimeDelta(timeDelta);
		// Only positive remaining time is forwarded; DeleteBuff supplies the final 0.
		if (lifeTime > 0f)
			effectedTarget.SetTornadoStand(lifeTime);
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
			if (effectedTarget.buffAttrList[i] is TornadoAttr)
			{
				TornadoAttr isCC = (effectedTarget.buffAttrList[i] as TornadoAttr);
				// Keeps the longer remaining time: 1s left against a new 3s becomes 3s with the
				// new caster and level.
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
			// Immune targets add only 2 to fury time here, against 5 in the other crowd-control
			// buffs.
			BattleMgr.s_Instance.abyssGage.AddFuryTime(2f);
			return false;
		}
		float targetResistLv = effectedTarget.effectResistLevel;
		float attackerEffectLv = EffectLv;
		bool isSkillActivation = CharObj.IsSkillActivate(targetResistLv, attackerEffectLv);
		// A failed roll with a HUD shows text and returns early; a failed roll without a HUD skips
		// both branches and returns false.
		if (!isSkillActivation && effectedTarget != null && effectedTarget.myHud != null)
		{
			effectedTarget.myHud.AddText(Translation.GetStr(2041), Color.white);
			return isSkillActivation;
		}
		else
		if (isSkillActivation)
		{
			//뽑히게 되면 DOT 해제
			for (int i = 0; i < effectedTarget.buffAttrList.Count; i++)
			{
				// Calls DeleteBuff on the iDOTattr buffs it meets in the target's list.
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
}
