using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CharObj : MonoBehaviour
{
	/// <summary>
	/// 공격/스킬 알림. Returning true consumes the hit, so the caller stops there.
	/// </summary>
	public delegate bool ActionNotifyEvent(CharObj caster, List<CharObj> targets);
	public delegate bool ActionNotifyEvent2(CharObj attacker, CharObj target);
	/// <summary>
	/// Returning true from a dead notify cancels the death.
	/// </summary>
	public delegate bool ActionNotifyEventBasic(CharObj obj);
	public delegate void ActionNotifyEventSteal(CharObj target, float stolenHp);
	public delegate bool ActionNotifyEventSetBuff(CharObj target, iBuffAttribute buff);

	/// <summary>
	/// AI 입력. The FSM input that sends an attacking character back to the target search.
	/// </summary>
	enum STATE
	{
		SEARCH = (int)eInputStateType.eATTACK_SEARCH,
	}

	/// <summary>
	/// 아그마르 Auto1 디버프. Only long-range heroes keep it (see SetAgmarAuto1Effect).
	/// </summary>
	[Serializable]
	public class AgmarAuto1Debuff : VFXBuffAttribute
	{
		protected AgmarAuto1Debuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget) : base(_skill, _caster, _effectedTarget)
		{
			isDebuff = true;
			isPermanent = false;
		}
	}

	public bool IsDeportation
	{
		get { return isDeportation; }
		set { isDeportation = value; }
	}

	/// <summary>
	/// A roll that succeeds with per percent: 30 succeeds three times in ten.
	/// </summary>
	public static bool IsEffectResist(float per)
	{
		return UnityEngine.Random.Range(0f, 100f) < per;
	}

	/// <summary>
	/// Whether an effect of level effectLv takes hold against resistLv. Equal levels give 50%, and
	/// every level of difference moves the chance by one point: 30 levels above gives 80%, 50 or
	/// more above always works, 50 or more below never does.
	/// </summary>
	public static bool IsSkillActivate(float resistLv, float effectLv)
	{
		float chance = Mathf.Clamp(50f + (effectLv - resistLv), 0f, 100f);
		return IsEffectResist(chance);
	}

	/// <summary>
	/// 효과를 받을 수 있는 캐릭터: present, alive, active and not deported.
	/// </summary>
	public static bool IsActiveChar(CharObj target)
	{
		if (target == null)
			return false;
		if (target.IsDead() || target.IsDeportation)
			return false;
		return target.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// True when the character may not be picked as a target.
	/// </summary>
	public bool NonSearchTarget()
	{
		return !IsActiveChar(this) || invincible;
	}

	public bool IsAllyCharacter(CharObj other)
	{
		if (other == null)
			return false;
		return IsPlayer() == other.IsPlayer();
	}

	public bool IsAllyCharacter(bool isPlayer)
	{
		return IsPlayer() == isPlayer;
	}

	public void shadowTransHide()
	{
		if (shadowTrans != null)
			shadowTrans.gameObject.SetActive(false);
	}

	/// <summary>
	/// 행동으로 얻는 마나: the mana recovery stat and its party bonus, times rate.
	/// </summary>
	public float GainManaValue(float rate)
	{
		return (baseObj.heroStatus.MPRecovery + fIncManaRecoverByParty) * rate;
	}

	/// <summary>
	/// 피해 비율로 얻는 마나: ratio of the max mana, so losing 15% of Hp gives 15% of the mana.
	/// </summary>
	public float GainManaValueByToTMana(float ratio)
	{
		return MaxManaPoint * ratio;
	}

	public eShooterType GetShooterTypeBySkill(ProtoSkill skill)
	{
		switch (skill.m_eSkillType)
		{
		case eSkillType.ACTIVE:
			return eShooterType.Active;
		case eSkillType.FINAL:
			return eShooterType.Final;
		case eSkillType.AUTO1:
			return eShooterType.Auto1;
		case eSkillType.AUTO2:
			return eShooterType.Auto2;
		case eSkillType.AUTO3:
			return eShooterType.Auto3;
		case eSkillType.ATTACK:
			return eShooterType.Attack;
		case eSkillType.PASSIVE:
			return eShooterType.Passive;
		case eSkillType.PARTY:
			return eShooterType.Party;
		}
		return eShooterType.None;
	}

	/// <summary>
	/// 스킬 적중 후 효과. Heroes add their own skill effects; the base applies the crowd control
	/// set up on an OnAttackController to basic attacks.
	/// </summary>
	public virtual void SetEffectApply(ProtoSkill hitSkill, CharObj hitTarget)
	{
		if (hitSkill.m_eSkillType != eSkillType.ATTACK)
			return;

		if (basicAttackCC == null)
			basicAttackCC = GetComponent<OnAttackController>();
		if (basicAttackCC != null && IsActiveChar(hitTarget))
			basicAttackCC.CastTo(hitSkill, this, hitTarget);
	}

	#region damage
	/// <summary>
	/// 방어 계산. The part of damage that gets through defence, after penetration percent of it is
	/// ignored. Example: 100 damage, defence 200 with 50% penetration against a level 10 attacker
	/// leaves 100 defence, so 100 * (200 / (200 + 100)) = 66.7.
	/// </summary>
	public float CalcDamageValue(float damage, float defence, float penetration, int attackerLevel)
	{
		float remainDefence = defence * (1f - Mathf.Clamp(penetration, 0f, 100f) / 100f);
		remainDefence = Mathf.Max(remainDefence, 0f);
		float levelBase = 100f + attackerLevel * 10f;
		return damage * (levelBase / (levelBase + remainDefence));
	}

	/// <summary>
	/// 일반 공격 대미지. criticalPart is the share of the result that the critical added.
	/// </summary>
	public float GetNormalDamage(CharObj hitTarget, float attackDamage, out float criticalPart)
	{
		float attack = attackDamage + fAttackByParty;
		for (int i = 0; i < buffAttrList.Count; ++i)
		{
			iAttackCalculate buff = buffAttrList[i] as iAttackCalculate;
			if (buff != null)
				attack += buff.CalcAttack(hitTarget, attackDamage);
		}

		float armorBase = hitTarget.baseObj.heroStatus.Armor;
		float armor = armorBase + hitTarget.fAddArmor + hitTarget.fArmorByParty;
		if (baseObj.m_eHeroRace == eHeroRace.Devil)
			armor += hitTarget.fAddDevilArmor;
		if (baseObj.m_eBattleType == eBattleType.Long)
			armor += hitTarget.fAddLongArmor;
		for (int i = 0; i < hitTarget.buffAttrList.Count; ++i)
		{
			iArmorCalculate buff = hitTarget.buffAttrList[i] as iArmorCalculate;
			if (buff != null)
				armor += buff.CalcArmor(this, armorBase);
		}

		float penetrationBase = baseObj.heroStatus.ArmorPenetration;
		float penetration = penetrationBase + fAddArmorPenetration + fArmorPenetrationByParty;
		for (int i = 0; i < buffAttrList.Count; ++i)
		{
			iArmorPenetration buff = buffAttrList[i] as iArmorPenetration;
			if (buff != null)
				penetration += buff.CalcArmorPenetration(hitTarget, penetrationBase);
		}

		float damage = CalcDamageValue(Mathf.Max(attack, 0f), armor, penetration, baseObj.m_iHeroLevel);

		List<iPhysicalAttackedBy> attackedBy = new List<iPhysicalAttackedBy>();
		for (int i = 0; i < hitTarget.buffAttrList.Count; ++i)
		{
			iPhysicalAttackedBy buff = hitTarget.buffAttrList[i] as iPhysicalAttackedBy;
			if (buff != null)
				attackedBy.Add(buff);
		}
		attackedBy.Sort(new SortPhysicalAttackBy());
		for (int i = 0; i < attackedBy.Count; ++i)
			damage = attackedBy[i].CalcPhysicalAttackedkBy(this, damage);

		if (baseObj.m_eBattleType == eBattleType.Long)
			damage *= 1f + hitTarget.getHitLongRangeDamageFactorPer;
		else
			damage *= 1f + hitTarget.GetHitShortRangeDamageFactorPer;

		return ApplyCritical(hitTarget, Mathf.Max(damage, 0f), out criticalPart);
	}

	/// <summary>
	/// 스킬 대미지. The skill damage plus ability power is split over skillDmgDiv hits, then goes
	/// through the target's resistance. subMagicDmgRatio is the share the critical added.
	/// </summary>
	public virtual float GetSkillDamage(CharObj hitTarget, ProtoSkill skill, float fSkillDamage, float skillDmgDiv, out float subMagicDmgRatio, out bool hasCriticalHit)
	{
		float abilityBase = baseObj.heroStatus.AbilityPower;
		float ability = abilityBase + fAbilityByParty;
		for (int i = 0; i < buffAttrList.Count; ++i)
		{
			iAbilityCalculate buff = buffAttrList[i] as iAbilityCalculate;
			if (buff != null)
				ability += buff.CalcAbility(hitTarget, abilityBase);
		}

		float damage = fSkillDamage + Mathf.Max(ability, 0f);
		if (skillDmgDiv > 0f)
			damage /= skillDmgDiv;

		for (int i = 0; i < buffAttrList.Count; ++i)
		{
			iMagicDmgCalculate buff = buffAttrList[i] as iMagicDmgCalculate;
			if (buff != null)
				damage += buff.CalcMagicDamage(hitTarget, damage);
		}

		float resistBase = hitTarget.baseObj.heroStatus.Resistance;
		float resist = resistBase + hitTarget.fAddResist + hitTarget.fResistByParty;
		if (baseObj.m_eHeroRace == eHeroRace.Beast)
			resist += hitTarget.fAddBeastResist;
		for (int i = 0; i < hitTarget.buffAttrList.Count; ++i)
		{
			iResistCalculate buff = hitTarget.buffAttrList[i] as iResistCalculate;
			if (buff != null)
				resist += buff.CalcResist(hitTarget, resistBase);
		}

		float reductionBase = baseObj.heroStatus.ResistReduction;
		float reduction = reductionBase + fResistReductionByParty;
		for (int i = 0; i < buffAttrList.Count; ++i)
		{
			iResistReduction buff = buffAttrList[i] as iResistReduction;
			if (buff != null)
				reduction += buff.CalcResistReduction(hitTarget, reductionBase);
		}

		damage = CalcDamageValue(Mathf.Max(damage, 0f), resist, reduction, baseObj.m_iHeroLevel);

		for (int i = 0; i < hitTarget.buffAttrList.Count; ++i)
		{
			iMagicAttackedBy buff = hitTarget.buffAttrList[i] as iMagicAttackedBy;
			if (buff != null)
				damage = buff.ClacMagicAttackedBy(this, damage);
		}

		damage *= 1f + hitTarget.fGainAllDamageDecPer + hitTarget.fGainAbilityDamagePer + hitTarget.morgulaikAbilityDamageDecPer;

		damage = ApplyCritical(hitTarget, Mathf.Max(damage, 0f), out subMagicDmgRatio);
		hasCriticalHit = subMagicDmgRatio > 0f;
		return damage;
	}

	/// <summary>
	/// A critical multiplies damage by the critical damage percent. Example: 100 damage at 150%
	/// becomes 150 with a critical part of 50 / 150.
	/// </summary>
	float ApplyCritical(CharObj hitTarget, float damage, out float criticalPart)
	{
		criticalPart = 0f;
		float criticalChance = baseObj.heroStatus.CriticalChance + fCriticalChanceByParty + fIncCriticalHitChance;
		if (damage <= 0f || !CheckCritical(hitTarget, criticalChance))
			return damage;

		float criticalDamagePer = Mathf.Max(baseObj.heroStatus.CriticalDamage, 100f) + fIncCriticalDmgPer;
		float criticalDamage = damage * (criticalDamagePer / 100f);
		if (criticalDamage > damage)
			criticalPart = (criticalDamage - damage) / criticalDamage;
		hasOnCritical = true;
		return criticalDamage;
	}
	#endregion

	#region reactions
	public IEnumerator HitApply()
	{
		if (IsDead() || IsOnCC || m_bUsingAttack || m_bUsingSkill || m_bUsingUserSkill)
			yield break;

		if (tempAnimState == AnimState.none && skillAnimState == AnimState.none)
			tempAnimState = AnimState.hit;
		yield return null;
	}

	/// <summary>
	/// 피격 색. The model flashes red for a tenth of a second.
	/// </summary>
	public IEnumerator HitColorApply()
	{
		setCharObjectColor(Color.red);
		yield return new WaitForSeconds(0.1f);
		setCharObjectColor(Color.black);
	}

	/// <summary>
	/// 필살기 피격. The model shakes for a short while.
	/// </summary>
	public IEnumerator FinalHitApply()
	{
		yield return StartCoroutine(CoShakeModel(0.3f));
	}

	/// <summary>
	/// Stops the character's motion and shakes it for time seconds.
	/// </summary>
	public void SetStopAndShakeCharacter(float time)
	{
		StartCoroutine(CoStopAndShake(time));
	}

	IEnumerator CoStopAndShake(float time)
	{
		bStopMotion = true;
		anim.AnimationSpeed(0f);
		yield return StartCoroutine(CoShakeModel(time));
		bStopMotion = false;
		anim.AnimationSpeed(1f);
	}

	IEnumerator CoShakeModel(float time)
	{
		if (shakeTrans == null)
			yield break;

		while (time > 0f)
		{
			time -= Time.deltaTime;
			shakeTrans.localPosition = UnityEngine.Random.insideUnitSphere * 0.05f;
			yield return null;
		}
		shakeTrans.localPosition = Vector3.zero;
	}

	public GameObject CreateVFX(string path, float time, bool follow)
	{
		GameObject prefab = Resources.Load("Prefabs/Effect/" + path) as GameObject;
		if (prefab == null)
			return null;

		GameObject vfx = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
		if (follow)
		{
			Fx_ParentDummy dummy = vfx.GetComponent<Fx_ParentDummy>();
			if (dummy == null)
				dummy = vfx.AddComponent<Fx_ParentDummy>();
			dummy.ParentDummy = transform;
			dummy.ParentObj = this;
		}
		Destroy(vfx, time);
		return vfx;
	}

	/// <summary>
	/// An effect on this character caused by attacker; it follows this character for a second.
	/// </summary>
	public GameObject CreateVFX(string path, CharObj attacker)
	{
		return CreateVFX(path, 1f, true);
	}

	public void RotateToTarget(CharObj obj, CharObj target, float rotSpeed = 10f)
	{
		if (obj == null || target == null)
			return;
		obj.RotateToDir(target.transform.position - obj.transform.position, rotSpeed);
	}

	/// <summary>
	/// Turns toward dir on the ground plane; a speed of 0 turns at once.
	/// </summary>
	public void RotateToDir(Vector3 dir, float rotSpeed = 10f)
	{
		dir.y = 0f;
		if (dir.sqrMagnitude < 0.0001f)
			return;

		Quaternion look = Quaternion.LookRotation(dir);
		if (rotSpeed <= 0f)
			transform.rotation = look;
		else
			transform.rotation = Quaternion.Slerp(transform.rotation, look, rotSpeed * Time.deltaTime);
	}

	public bool IsOnVictoryPoint(Vector3 pos)
	{
		Vector3 delta = pos - transform.position;
		delta.y = 0f;
		return delta.magnitude <= Mathf.Max(0.1f, m_fmoveSpeed * Time.deltaTime);
	}

	public void AddMyRenderer(GameObject obj)
	{
		List<Renderer> renderers = new List<Renderer>(myRenderer);
		renderers.AddRange(obj.GetComponentsInChildren<Renderer>());
		myRenderer = renderers.ToArray();
	}

	IEnumerator SkeletonSummon()
	{
		yield return null;
		yield return new WaitForSeconds(anim.GetClipPlayTime(EnumNames.GetName(AnimState.summon)));

		isSummonAni = false;
		if (tempAnimState == AnimState.summon)
			tempAnimState = AnimState.none;
	}

	/// <summary>
	/// 어비스 필살 일격. The boss plays its death blow; the hit comes from the animation.
	/// </summary>
	IEnumerator DeathBlowApply()
	{
		topAnimState = AnimState.deathblow;
		yield return null;
		yield return new WaitForSeconds(anim.GetClipPlayTime(EnumNames.GetName(AnimState.deathblow)));
		if (topAnimState == AnimState.deathblow)
			topAnimState = AnimState.none;
	}
	#endregion

	#region crowd control
	public void SetStunCharacter(float time)
	{
		fStunAniTime = time;
		bStunMotion = time > 0f;
		SetCrowdControlAnim(bStunMotion);
	}

	public void SetParalyzeCharacter(float time)
	{
		fParalyzeTime = time;
		bool paralyzed = time > 0f;
		if (bStopMotion != paralyzed)
		{
			bStopMotion = paralyzed;
			anim.AnimationSpeed(paralyzed ? 0f : 1f);
		}
	}

	public void SetSleepCharacter(float time)
	{
		fSleepTime = time;
		bSleepMotion = time > 0f;
		SetCrowdControlAnim(bSleepMotion);
	}

	public void SetSleepSkin(bool sleep)
	{
		setCharObjectColor(sleep ? Color.gray : Color.black);
	}

	public void SetTornadoStand(float time)
	{
		isTornado = time > 0f;
		SetCrowdControlAnim(isTornado);
	}

	public void SetDeportaionStand(float time)
	{
		isDeportation = time > 0f;
		if (isDeportation)
			StopPathFinding();
	}

	/// <summary>
	/// Hides or shows the model, its ring, HUD and buff icons.
	/// </summary>
	public void SetInvisibleSkin(bool invisible)
	{
		if (myRenderer != null)
		{
			for (int i = 0; i < myRenderer.Length; i++)
			{
				if (myRenderer[i] != null)
					myRenderer[i].enabled = !invisible;
			}
		}
		if (charRing)
			charRing.SetActive(!invisible);
		if (myHud)
			myHud.gameObject.SetActive(!invisible);
		if (myBuff)
			myBuff.gameObject.SetActive(!invisible);
	}

	void SetCrowdControlAnim(bool controlled)
	{
		if (controlled)
		{
			topAnimState = AnimState.stun;
			StopPathFinding();
		}
		else if (topAnimState == AnimState.stun && !bStunMotion && !bSleepMotion && !isTornado)
		{
			topAnimState = AnimState.none;
		}
	}
	#endregion

	#region update
	/// <summary>
	/// 파티 버프 적용. The max Hp gained from party buffs is added once, after every hero has cast
	/// its party buff in Start.
	/// </summary>
	void ApplyPartyBuff()
	{
		applyPartyBuffStatus = true;

		float addMaxHp = fAddMaxHp + MaxHp * (fIncMaxHpByParty / 100f);
		if (addMaxHp != 0f)
		{
			MaxHp += addMaxHp;
			Hp += addMaxHp;
		}
	}

	/// <summary>
	/// 버프 시간 감소. Each buff counts its time down and is deleted once it has run out.
	/// </summary>
	void BuffReduction()
	{
		for (int i = buffAttrList.Count - 1; i >= 0; i--)
		{
			if (i >= buffAttrList.Count)
				continue;

			iBuffAttribute buff = buffAttrList[i];
			buff.UpdateTimeDelta(Time.deltaTime);
			if (buff.IsExpired && buffAttrList.Contains(buff))
				buff.DeleteBuff();
		}
	}

	/// <summary>
	/// 쿨타임 감소. Crowd control that pauses cooldowns holds them.
	/// </summary>
	void CoolTimeReduction()
	{
		if (hasCoolTimePausingCC)
			return;

		for (int i = 0; i < skillCoolTime.Length; i++)
		{
			if (skillCoolTime[i] > 0f)
				skillCoolTime[i] = Mathf.Max(skillCoolTime[i] - Time.deltaTime, 0f);
		}
	}

	/// <summary>
	/// 애니메이션 시간 감소. When the clip of an attack, skill or hit has played out, the
	/// character is free for its next order. An order chosen this frame has not played yet (its
	/// clip starts in AnimUpdate), so it is kept.
	/// </summary>
	void AniReduction()
	{
		if (IsDead() || m_fPlayAniTime <= 0f)
			return;

		m_fPlayAniTime -= Time.deltaTime;
		if (m_fPlayAniTime > 0f)
			return;

		if (tempAnimState != AnimState.none && tempAnimState != AnimState.summon)
		{
			tempAnimState = AnimState.none;
			m_bUsingAttack = false;
			m_bUsingSkill = false;
		}

		if (skillAnimState != AnimState.none)
		{
			skillAnimState = AnimState.none;
			m_bUsingUserSkill = false;
		}
	}

	/// <summary>
	/// AI: 대기 → 타겟 선정 → 추격 → 공격. Finds the nearest enemy, runs to it and attacks it
	/// whenever the attack delay has passed.
	/// </summary>
	void ExecuteAI()
	{
		if (m_FSMMgr == null || isSummonAni || IsDead())
			return;
		if (!BattleMgr.s_Instance.IsPlaying())
			return;

		switch ((eStateType)m_FSMMgr.m_iCurState)
		{
		case eStateType.eSTAND:
			m_FSMMgr.StateTransition((int)eInputStateType.eSTAND_SEARCH);
			break;

		case eStateType.eSEARCH:
			m_fSearchTime -= Time.deltaTime;
			if (m_fSearchTime > 0f)
				break;
			m_fSearchTime = 0.2f;

			m_MainTarget = FindMainTarget();
			if (m_MainTarget == null)
			{
				StopPathFinding();
				baseAnimState = AnimState.stand;
				break;
			}

			if (IsInAttackRange(m_MainTarget))
				m_FSMMgr.StateTransition((int)eInputStateType.eSEARCH_ATTACK);
			else
				m_FSMMgr.StateTransition((int)eInputStateType.eSEARCH_CHASE);
			break;

		case eStateType.eCHASE:
			if (m_MainTarget == null || m_MainTarget.NonSearchTarget())
			{
				m_MainTarget = null;
				m_FSMMgr.StateTransition((int)eInputStateType.eCHASE_SEARCH);
				break;
			}

			if (IsInAttackRange(m_MainTarget))
			{
				StopPathFinding();
				baseAnimState = AnimState.stand;
				m_FSMMgr.StateTransition((int)eInputStateType.eCHASE_ATTACK);
				break;
			}

			if (hasCoolTimePausingCC || m_bStateStop)
			{
				StopPathFinding();
				break;
			}

			StartPathFinding();
			baseAnimState = AnimState.run;
			break;

		case eStateType.eATTACK:
			if (m_MainTarget == null || m_MainTarget.NonSearchTarget())
			{
				AttackToSearch();
				break;
			}

			if (!IsInAttackRange(m_MainTarget))
			{
				m_FSMMgr.StateTransition((int)eInputStateType.eATTACK_CHASE);
				break;
			}

			StopPathFinding();
			baseAnimState = AnimState.stand;

			if (IsOnCC || m_fAttackRandomDelayTime > 0f)
				break;

			AttackOrder(true);
			break;
		}
	}

	CharObj FindMainTarget()
	{
		if (bAbyssBoss)
		{
			CharObj abyssTarget = GetAbyssAttackTarget();
			if (abyssTarget != null)
				return abyssTarget;
		}

		List<CharObj> enemies = GetEnemyCharList();
		if (enemies == null)
			return null;

		CharObj nearest = null;
		float nearestDist = float.MaxValue;
		for (int i = 0; i < enemies.Count; i++)
		{
			CharObj enemy = enemies[i];
			if (enemy == null || enemy.NonSearchTarget())
				continue;

			float dist = Vector3.Distance(myTransform.position, enemy.transform.position);
			if (dist < nearestDist)
			{
				nearestDist = dist;
				nearest = enemy;
			}
		}
		return nearest;
	}

	bool IsInAttackRange(CharObj target)
	{
		return Vector3.Distance(myTransform.position, target.transform.position) <= AttackDistance;
	}
	#endregion
}
