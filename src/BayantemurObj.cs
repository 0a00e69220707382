/*
 * Replaces the character's idle weapon with a spear effect attached to a bone, and in battle casts
 * a permanent party buff on its allies at start. Each skill goes through the bullet shooter
 * registered for its type; if there is none, the hit handlers are called directly and the generic
 * skill effect plays. The hit handlers apply damage and attach the buff classes below: a passive
 * shock on Human allies of the main target, an AUTO2 shock on Human allies, and a paralyze debuff
 * on FINAL hits. The spear is hidden when an ATTACK bullet is thrown and shown again through the
 * shooter's OnDestroy callback. Without a battle manager, only the viewer shooters for ATTACK and
 * AUTO1 play.
 */
using UnityEngine;
using System.Collections.Generic;

//--바얀테무르
public class BayantemurObj : CharObj
{
	/// <summary>
	/// Spawned spear effect. It is null until Start runs, and it is toggled off and on around each
	/// thrown attack.
	/// </summary>
	private GameObject lightningSpear = null;
	public Transform spearAttachBone;
	public override void Start ()
	{
		base.Start ();

		//스피어 이펙트는 대기상태의 모델링을 그대로 대체한다.
		lightningSpear = Instantiate(Resources.Load("Prefabs/Effect/Skill/Fx_205_Bayantemur_wp"), Vector3.zero, Quaternion.identity) as GameObject;
		// The position is reset after parenting so that the effect sits exactly on the bone.
		lightningSpear.transform.SetParent(spearAttachBone);
		lightningSpear.transform.localPosition = Vector3.zero;
		lightningSpear.transform.localScale = Vector3.one;
		//중심을 정확히 맞추자...
		lightningSpear.transform.FindChild ("Fx_Cross_Plane").localPosition = Vector3.zero;

		// In the character viewer the spear is still attached, but no party buff is cast, the
		// charge rotation is not corrected and the renderer is not registered.
		if (BattleMgr.s_Instance == null)
			return;

		//공격력 증가 버프는 파티원에 파티버프로 건다.
		BayantemurPartyBuffCast ();

		//스피어 차징이펙트 보정
		lightningSpear.transform.FindChild ("Fx_Cross_Plane").rotation = Quaternion.identity;

		AddMyRenderer(lightningSpear);
	}

	public override void SkillProcess (ProtoSkill skill, int iEffectIdx)
	{
		if (skill == null)
			return;

		// Stays true only if a shooter handles the skill; when false, EffectSkillProcess plays the
		// generic effect at the end.
		bool _IsShootByShooter = true;
		if (BattleMgr.s_Instance != null) {
			BulletShooter _Shooter = null;
			if (!this.shooterDic.TryGetValue(GetShooterTypeBySkill(skill), out _Shooter))
				_IsShootByShooter = false;

			List<CharObj> enemyList = new List<CharObj>();
			List<CharObj> allyList = new List<CharObj>();
			GetCaptivateList(ref enemyList, ref allyList, skill.m_eSkillType);

			//일반공격 이펙트.
			List<CharObj> targetObjList = new List<CharObj>(skill.objList);
			if (_IsShootByShooter)
			{
				switch (skill.m_eSkillType)
				{
				case eSkillType.ATTACK:
					if (targetObjList.Count > 0)
					{
						// The spear in hand is hidden while the thrown one flies; OnDestroySpear
						// shows it again when the shooter destroys its bullet.
						_Shooter.OnDestroy = OnDestroySpear;
						_Shooter.bulletScale = ShakeTranScale;
						_Shooter.ShootBullet(this, skill.targetPos, targetObjList, skill
							, new BulletShooter.HitTheyEventAction(this.SetAttackHit));
						if (lightningSpear != null)
							lightningSpear.SetActive(false);
					}
					break;
				case eSkillType.AUTO1:
					if (targetObjList.Count > 0)
					{
						// AUTO1 fires a bullet that hits on its first tick and lives for four
						// hits; its removal action is handed to the AOE observer.
						_Shooter.InjectAvailable = false;
						_Shooter.isFirstTickHit = true;
						//4타격이 기본. 라이프시간이다.
						_Shooter.loopCount = 4;
						BulletBase.removeAction rem_act = _Shooter.ShootBullet(this, skill.targetPos, targetObjList, skill, new BulletShooter.HitTheyEventAction(this.SetAuto1SkillHit));
						AOEObserver.Instance.FillNewAOE(0, rem_act);
					}
					break;
				case eSkillType.FINAL:
					{
						// FINAL aims at the character's stored target. If that is unset (zero), it
						// aims 3 units ahead, for example from (0,0,0) facing +z to (0,0,3). The
						// height is then taken from the shake-adjusted shoot bone.
						Vector3 targetPos = this.targetPos;
						if (this.targetPos == Vector3.zero)
							targetPos = myTransform.position + myTransform.forward * 3;
						_Shooter.InjectAvailable = true;
						targetPos.y = ShakeTransByLocalPos(_Shooter.shootBone.position).y;
						_Shooter.ShootBullet(this, targetPos, targetObjList, skill,
										new BulletShooter.HitTheyEventAction(this.SetSkillHit));
					}
					break;
				}
			}
			else
			{
				// Fallback when no shooter is registered: ATTACK and FINAL use their own hit
				// handlers, AUTO2 shocks the ally list, and any other type uses SetSkillHit on the
				// targets.
				if (skill.m_eSkillType == eSkillType.ATTACK)
				{
					SetAttackHit(targetObjList, skill);
				}
				else if (skill.m_eSkillType == eSkillType.FINAL)
				{
					SetSkillHit(targetObjList, skill);
				}
				else if (skill.m_eSkillType == eSkillType.AUTO2)
				{
					SetAuto2SkillHit(allyList, skill);
				}
				else
					SetSkillHit(targetObjList, skill);
			}
		}
		else
		{
			//캐릭터 뷰어...
			eShooterType shooterType = eShooterType.None;
			// Only AUTO1 and ATTACK map to a shooter type; other skills look up None and play the
			// generic effect when it is missing.
			switch( skill.m_eSkillType)
			{
			case eSkillType.AUTO1:
				shooterType = eShooterType.Auto1;
				break;
			case eSkillType.ATTACK:
				shooterType = eShooterType.Attack;
				break;
			default:
				break;
			}
			BulletShooter _shooter = null;
			if (this.shooterDic.TryGetValue(shooterType, out _shooter))
			{
				_shooter.ShootBulletInViewer(this, null);
			}
			else
				_IsShootByShooter=false;
		}

		//... 쏘려는 캐릭터가 총 든애면 이펙트 Stop
		if (!_IsShootByShooter)
		{
			if(skill == null)
				return;

			this.EffectSkillProcess(skill, iEffectIdx);
		}
	}
	/// <summary>
	/// Only FINAL hits on a target that is still active get the paralyze debuff.
	/// </summary>
	public override void SetEffectApply( ProtoSkill hitSkill, CharObj hitTarget)
	{
		if( hitSkill.m_eSkillType==eSkillType.FINAL
		&&  CharObj.IsActiveChar(hitTarget))
			BayantemurParalyzeDebuff.CastToBuff( hitSkill, this, hitTarget);
	}
	//투창 제거및 그에 따른 콜백
	public void OnDestroySpear()
	{
		if (lightningSpear != null)
			lightningSpear.SetActive(true);
	}
	bool SetAuto1SkillHit( List<CharObj> hitTarget, ProtoSkill skillArg)
	{
		//던질 때마다 50%의 감소를 적용시키자.
		skillArg.skillinfo.tempDamage = skillArg.skillinfo.val[0] / skillArg.m_fDamageDiv;
		return this.SetSkillHit(hitTarget, skillArg);
	}

	/// <summary>
	/// Reports success even when no target was a Human or active.
	/// </summary>
	private bool SetAuto2SkillHit(List<CharObj> hitTarget, ProtoSkill skillArg)
	{
		for (int i = 0; i < hitTarget.Count; ++i)
		{
			//1타겟만 대상으로 하는 스킬은 예외처리가 필요하다.
			if (!CharObj.IsActiveChar(hitTarget[i]))
				continue;
			//타겟 적용중이지만 감속을 걸 대상이 각 1타겟씩이다.
			if (hitTarget[i].baseObj.m_eHeroRace == eHeroRace.Human)
				BayantemurAuto2Shock.CastBuffTo(skillArg, this, hitTarget[i]);
		}
		return true;
	}

	/// <summary>
	/// Runs once from Start, and only if the PARTY skill is learned; dead and summoned allies are
	/// skipped.
	/// </summary>
	private void BayantemurPartyBuffCast()
	{
		//파티 능력
		ProtoSkill partySkill = baseObj.GetSkill(eSkillType.PARTY);
		if (partySkill == null || !partySkill.learnSkill)
			return;

		//파티원들에게 공격력 증가 지속시간이 영구한 버프를 건다
		List<CharObj> allyList = this.GetAllyPlayerList();
		for (int i = 0; i < allyList.Count; i++)
		{
			CharObj c = allyList[i];
			if (null == c || c.IsDead() || c.IsSummon())
				continue;

            BayantemurPartyBuff.CastBuffTo(partySkill, this, c);
		}
	}

	/// <summary>
	/// 적에게 평타 적중 했으면, 동일 종족들이 한정해서 빙결을 건다.
	/// </summary>
	/// <param name="enemyList">Enemy list.</param>
	/// <param name="skill">Skill.</param>
	public override bool SetAttackHit (List<CharObj> enemyList, ProtoSkill skill)
	{
		//평타에 대해 적중 판정 후
        bool succeed = base.SetAttackHit(enemyList, skill);

        // Without the learned passive, the base hit result is returned unchanged and no shock is
        // cast.
        ProtoSkill passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);
        if (passiveSkill == null || !passiveSkill.learnSkill)
            return succeed;

		if (succeed)
		{
			//맵 파티원들에게 빙결지속 감소를 건다.
			List<CharObj> allyList = this.m_MainTarget.GetAllyPlayerList();
			for (int i=0; i<allyList.Count; ++i)
			{
				if( null == allyList[i])
					continue;
				//타겟 파티원이 몬스터라면 이중 효과를 방지한다.
				if( allyList[i].bDummyMon && i>0)
					continue;
				//본인(공격체에 의한 피격자)과 꺼진 오브젝트는 무시한다.
				if ( allyList[i] == m_MainTarget || !allyList[i].gameObject.activeInHierarchy)
					continue;

				if (allyList[i].baseObj.m_eHeroRace == eHeroRace.Human
				&& !allyList[i].IsDead())
				{
					//감전 계열 일반화로 하여 빙결지속을 감소시키도록 한다.
                    BayantemurShock shock = BayantemurShock.CastBuffTo(passiveSkill, this, allyList[i]);
					// Null means the target died or failed the dispel check, so no damage value is
					// set.
					if (shock != null)
					{
						// The setter converts this attack damage into the per-tick damage using
						// the buff's percentage.
						shock.shockDmg = baseObj.heroStatus.AttackDamage;
					}
					else
					{
						//이런 오류는 아래의 메시지면 공격 후 2.5초 이전에 사망했을 때 발생했다.
						DBG.LogError("not maked Human Shock debuff. Taget(" + allyList[i].name + ") isDead: " + allyList[i].IsDead());
					}
				}
			}
		}
		//평타 적중시엔 관여하지 않는다.
		return succeed;
	}

	protected void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(transform.position, 3.0f);
	}
}

/// <summary>
/// Damage over time on a Human ally of an attacked target. Its damage is set once through shockDmg;
/// the first tick comes after 0.3 s and each later tick after 1 s.
/// </summary>
[System.Serializable]
public class BayantemurShock : DoTAttr
{
	float _dmg = 0;

	/// <summary>
	/// Write-only. For example, AttackDamage 200 with mf_Value1 25 stores 50 per tick.
	/// </summary>
	public new float shockDmg
	{
		set
		{
			//인게임 내 보정 적용
            _dmg = value * (buffData.mf_Value1 / 100);
		}
	}

	BayantemurShock(ProtoSkill skill, CharObj _Caster, CharObj _attachedChar) : base(skill, _Caster, _attachedChar)
	{
		//캐릭터의 평타가 대미지일 때
		buffData.mb_Permanent = false;
		// A short first interval makes the first tick land quickly; CalcDotDamage raises it to 1 s
		// after each tick.
		tickTime = 0.3f;
		SetDotDamageInfo(skill, buffData.mf_Value1, 0.5f, 100);

        // The first BuffEffGroup0 resource is used if present; otherwise the effect is loaded by
        // path.
        if (skill.effectPlayer.BuffEffGroup0.Length > 0)
            VfxResource = skill.effectPlayer.BuffEffGroup0[0].preResource;
        else
			VFXPath = "Skill/Fx_205_Bayantemur_Skill_Passive";
	}

    /// <summary>
    /// Returns null for a null or dead target, or when CheckDispel fails; otherwise draws the
    /// effect and attaches the buff to the target.
    /// </summary>
    public static BayantemurShock CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
    {
        if (effectedTarget == null || effectedTarget.IsDead())
            return null;

        BayantemurShock buffAttr = new BayantemurShock(skill, buffCaster, effectedTarget);
        if (!buffAttr.CheckDispel())
            return null;

        buffAttr.OnDrawBuff();
        effectedTarget.AddBuffAttr(buffAttr);

        return buffAttr;
    }

	//도트대미지 계산 방식-기본대미지
	public override float CalcDotDamage(CharObj attacker)
	{
		// Each tick deals the fixed stored value, which is 0 if shockDmg was never set.
		float dotDamage = _dmg;

		effectedTarget.SetDotHit(dotDamage, attacker, false);
		effectedTarget.StartCoroutine(effectedTarget.HitApply ());
		tickTime = 1.0f;

		return dotDamage;
	}
	/// <summary>
	/// Drawing the buff also plays the caster's hit effect on the target.
	/// </summary>
	protected override GameObject OnDrawBuff()
	{
		base.OnDrawBuff();
		Caster.EffectHitProcess(effectedTarget, dotSkill);
		return liveVfx;
	}

}

/// <summary>
/// Shock for AUTO2, shown at the world position without rotation; its damage settings come from
/// mf_Value2 and mf_Value1.
/// </summary>
[System.Serializable]
public class BayantemurAuto2Shock : DoTAttr
{
    BayantemurAuto2Shock(ProtoSkill skill, CharObj _Caster, CharObj _attachedChar) : base(skill, _Caster, _attachedChar)
    {
        buffData.mb_Permanent = false;
		SetDotDamageInfo(skill, buffData.mf_Value2, 5, buffData.mf_Value1);

        isShowOnWorldPos = true;
        isNeedRotation = false;
    }

    /// <summary>
    /// Same gating as the passive shock: a null or dead target, or a failed dispel check, yields
    /// null.
    /// </summary>
    public static BayantemurAuto2Shock CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
    {
        if (effectedTarget == null || effectedTarget.IsDead())
            return null;

        BayantemurAuto2Shock buffAttr = new BayantemurAuto2Shock(skill, buffCaster, effectedTarget);
        if (!buffAttr.CheckDispel())
            return null;

        buffAttr.OnDrawBuff();
        effectedTarget.AddBuffAttr(buffAttr);

        return buffAttr;
    }
}

//종족 계열 공격력 증가 파티버프
[System.Serializable]
class BayantemurPartyBuff : BeastTypePartyBuff
{
	BayantemurPartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _effectTarget) : base(_skill, _caster, _effectTarget)
	{
	}

    /// <summary>
    /// No effect is drawn and nothing is added to the buff list; the buff applies through
    /// CompareAfterApply on the target's party ability value, and null is returned when that call
    /// reports false.
    /// </summary>
    public static BayantemurPartyBuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
    {
        BayantemurPartyBuff buffAttr = new BayantemurPartyBuff(skill, buffCaster, effectedTarget);
        if (!buffAttr.CompareAfterApply(skill, effectedTarget, ref effectedTarget.fAbilityByParty))
            return null;

        return buffAttr;
    }
}

[System.Serializable]
class BayantemurParalyzeDebuff : ParalyzeAttr
{
	/// <summary>
	/// Non-permanent debuff whose level comes from mf_Value2 and whose lifetime comes from
	/// mf_Value3.
	/// </summary>
	BayantemurParalyzeDebuff(ProtoSkill _skill, CharObj _Caster, CharObj _attacedChar) : base(_skill, _Caster, _attacedChar)
	{
		SetBuffLv(_skill, buffData.mf_Value2);
		isPermanent = false;
		isDebuff = true;
		lifeTime = buffData.mf_Value3;
	}

    public static BayantemurParalyzeDebuff CastToBuff(ProtoSkill skill, CharObj caster, CharObj effectedChar)
    {
        BayantemurParalyzeDebuff paralyze = new BayantemurParalyzeDebuff(skill, caster, effectedChar);
        // Both the crowd-control check and the dispel check must pass before the debuff is drawn
        // and attached.
        if (!(paralyze.CheckCrowControlApply() && paralyze.CheckDispel()))
			return null;

		paralyze.OnDrawBuff();
		effectedChar.AddBuffAttr(paralyze);
        return paralyze;
    }
}
