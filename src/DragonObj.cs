/*
 * Drives an abyss-stage dragon enemy. On Start it reads the current map and stage entry and
 * configures on-hit crowd control, weakness buffs, masteries, breath effects and targeting
 * propensity. GetAbyssAttack picks a target and firing line from that propensity and caches the
 * target for GetAbyssAttackTarget. SkillProcess routes each skill to a bullet shooter or a direct
 * hit, and SetEffectApply applies the breath effects when a FINAL skill lands. OnDeathBlow and
 * SkillProcess share cancledBreath so that a blocked breath skips one FINAL hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragonObj : CharObj
{
	OnAttackController onAttackCon;
	/// <summary>
	/// Breath effect ids from the stage entry; SetEffectApply applies them in list order, and a
	/// repeated id stacks the matching debuff again.
	/// </summary>
	public List<int> breathEffectId = new List<int>();
	int propensity;
	/// <summary>
	/// Mastery ids from the stage, compared against DragonMasteryType values cast to int.
	/// </summary>
	List<int> dragonMastery = new List<int>();
	/// <summary>
	/// Set by OnDeathBlow and cleared by SkillProcess when it drops a FINAL skill.
	/// </summary>
	bool cancledBreath = false;

	public DragonObj() { }

	public override void Start()
	{
		base.Start();
		// Outside battle the stage lookup and attribute setup are skipped, leaving the field
		// defaults.
		if (BattleMgr.s_Instance == null)
			return;
		onAttackCon = GetComponent<OnAttackController>();

		// Looks up the stage entry by the current map index, then by stage number.
		AbyssAttrElement abyssRound = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].abyssAttrElement[EpicTales.s_Instance.stageInfo.iStageNum];
		SetDragonAttrByStage(abyssRound);
	}

	void SetDragonAttrByStage(AbyssAttrElement abyssRound)
	{
		if (abyssRound == null)
		{
			// A null entry gets no on-hit crowd control and no weakness, mastery or breath setup,
			// so propensity stays 0.
			onAttackCon.ccType = BasicCCType.None;
			return;
		}
		propensity = abyssRound.propensity;
		breathEffectId = abyssRound.breathEff;
		dragonMastery = abyssRound.mastery;

		int attackEffId = abyssRound.attackEff;
		if (onAttackCon != null)
		{
			// Ids 1–7 map to a crowd-control type with a 5-second duration; any other id leaves
			// ccType as it was.
			switch (attackEffId)
			{
				case 0: onAttackCon.ccType = BasicCCType.None; break;
				case 1: onAttackCon.ccType = BasicCCType.Bleeding; onAttackCon.durationTime = 5f; break;
				case 2: onAttackCon.ccType = BasicCCType.Paralyze; onAttackCon.durationTime = 5f; break;
				case 3: onAttackCon.ccType = BasicCCType.Freeze; onAttackCon.durationTime = 5f; break;
				case 4: onAttackCon.ccType = BasicCCType.Deportation; onAttackCon.durationTime = 5f; break;
				case 5: onAttackCon.ccType = BasicCCType.Captivate; onAttackCon.durationTime = 5f; break;
				case 6: onAttackCon.ccType = BasicCCType.Stun; onAttackCon.durationTime = 5f; break;
				case 7: onAttackCon.ccType = BasicCCType.Silence; onAttackCon.durationTime = 5f; break;
			}
		}
		// percent is set to 50 for every non-null entry, even when no crowd-control type was
		// chosen above.
		onAttackCon.percent = 50f;
		// Weakness 1 sets dragonHabitRatio and 3 applies the skill weakness buff. Ids 4–7 go to
		// the race weakness buff and 8–9 to the attack-type weakness buff; 0, 2, 10 and any other
		// id change nothing.
		switch (abyssRound.weakness)
		{
			case 0: break;
			case 1: dragonHabitRatio = 30; break;
			case 2: break;
			case 3: DragonWeakSkill.CastToBuff(this); break;
			case 4:
			case 5:
			case 6:
			case 7: DragonWeakRace.CastToBuff(this, abyssRound.weakness); break;
			case 8:
			case 9: DragonWeakAttackType.CastToBuff(this, abyssRound.weakness); break;
			case 10: break;
		}
		if (dragonMastery.Contains((int)DragonMasteryType.InforceScale))
			criticalResistPer = 90f;
		if (dragonMastery.Contains((int)DragonMasteryType.Rage))
			BattleMgr.s_Instance.abyssGage.rageIncRatio = 2f;
	}

	public override void SkillProcess(ProtoSkill skill, int iEffectIdx)
	{
		if (skill == null)
			return;

		bool bHaveShooter = true;
		BulletShooter shooter;
		List<CharObj> aliveEnemies;
		List<CharObj> deportEnemies;
		List<CharObj> selectedEnemies;
		if (BattleMgr.s_Instance != null)
		{
			shooter = null;
			// The shooter is looked up by the type derived from the skill; without one, hits are
			// resolved immediately in the else branch.
			if (!shooterDic.TryGetValue(GetShooterTypeBySkill(skill), out shooter))
			{
				bHaveShooter = false;
			}
			aliveEnemies = new List<CharObj>();
			deportEnemies = new List<CharObj>();
			GetCaptivateList(ref aliveEnemies, ref deportEnemies, skill.m_eSkillType);
			// A new list built from skill.objList, so later changes to skill.objList do not alter
			// the hit list.
			selectedEnemies = new List<CharObj>(skill.objList);
			if (bHaveShooter)
			{
				switch (skill.m_eSkillType)
				{
					// With a shooter, only ATTACK fires. It counts the attack and, when there is a
					// main target, fires at skill.targetPos with SetAttackHit as the hit callback;
					// other skill types do nothing here.
					case eSkillType.ATTACK:
						++iAbyssAtkCnt;

						if (m_MainTarget != null)
						{
							shooter.freeAimPos = true;
							shooter.ShootBullet(this, skill.targetPos, selectedEnemies, skill, SetAttackHit);
						}
						break;
					default:
						break;
				}
			}
			else
			{
				switch (skill.m_eSkillType)
				{
					case eSkillType.ATTACK:
						SetAttackHit(selectedEnemies, skill);
						break;
					case eSkillType.FINAL:
						// A FINAL skill is dropped once after OnDeathBlow set cancledBreath,
						// provided the touch gauge is empty; returning here also skips
						// EffectSkillProcess.
						if (cancledBreath && iAbyssTouchGage <= 0)
						{
							cancledBreath = false;
							return;
						}
						SetSkillHit(selectedEnemies, skill);
						break;
					default:
						SetSkillHit(selectedEnemies, skill);
						break;
				}
			}
		}
		else
		{
			// Viewer path: the skill type picks the shooter, which plays without targets; skill
			// types not listed map to None.
			eShooterType type = eShooterType.None;
			switch (skill.m_eSkillType)
			{
				case eSkillType.FINAL:
					type = eShooterType.Final;
					break;
				case eSkillType.AUTO1:
					type = eShooterType.Auto1;
					break;
				case eSkillType.AUTO2:
					type = eShooterType.Auto2;
					break;
				case eSkillType.AUTO3:
					type = eShooterType.Auto3;
					break;
				case eSkillType.ATTACK:
					type = eShooterType.Attack;
					break;
			}
			BulletShooter bulletShooter = null;
			if (shooterDic.TryGetValue(type, out bulletShooter))
				bulletShooter.ShootBulletInViewer(this, null);
			else
				bHaveShooter = false;
		}

		if (skill == null)
			return;

		// Reached on both the battle and viewer paths unless the cancelled FINAL returned early.
		EffectSkillProcess(skill, iEffectIdx);
	}

	protected override bool CheckDodge(float dodgeValue, float hitValue)
	{
		// With Vision mastery, CheckDodge always returns false for this object.
		if (dragonMastery.Contains((int)DragonMasteryType.Vision))
			return false;
		return base.CheckDodge(dodgeValue, hitValue);
	}

	protected override bool CheckCritical(CharObj hitTarget, float criticalPer)
	{
		// With ContactWeak, the critical check ignores criticalPer and succeeds exactly when
		// IsEffectResist(50) returns false.
		if (dragonMastery.Contains((int)DragonMasteryType.ContactWeak))
		{
			bool bResult = CharObj.IsEffectResist(50);
			return !bResult;
		}
		return base.CheckCritical(hitTarget, criticalPer);
	}

	protected override void OnDeathBlow(int idx)
	{
		// Nothing happens while the touch gauge is above zero.
		if (iAbyssTouchGage > 0)
			return;

		// With RuneBreaker, when IsEffectResist(50) is true the blow proceeds and the next FINAL
		// is flagged for cancelling. Otherwise the rune-break coroutine plays and the base handler
		// is not called.
		if (dragonMastery.Contains((int)DragonMasteryType.RuneBreaker))
		{
			if (CharObj.IsEffectResist(50))
			{
				cancledBreath = true;
				base.OnDeathBlow(idx);
			}
			else
			{
				StartCoroutine(BattleMgr.s_Instance.abyssGage.PlayRuneBreak());
			}
		}
		else
		{
			base.OnDeathBlow(idx);
			// Without RuneBreaker, every blow that reaches here flags the breath.
			cancledBreath = true;
		}
	}

	void SetDragonPassiveSkill()
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.PASSIVE);
		if (skill == null)
		{
			DBG.LogWarning("Not found dragon's passive skill");
			return;
		}
		// Dragon ids 4001–4005 each feed the passive's first value into one stat, and other ids
		// get nothing. 4001 raises Hp along with MaxHp, so the missing amount stays: 800/1000 plus
		// 200 becomes 1000/1200.
		switch (m_iVnum)
		{
			case 4001:
				MaxHp += skill.skillinfo.val[0];
				Hp += skill.skillinfo.val[0];
				break;
			case 4002:
				fAttackByParty = skill.skillinfo.val[0];
				break;
			case 4003:
				fArmorByParty = skill.skillinfo.val[0];
				break;
			case 4004:
				fResistByParty = skill.skillinfo.val[0];
				break;
			case 4005:
				fAbilityByParty = skill.skillinfo.val[0];
				break;
		}
	}

	public override void SetEffectApply(ProtoSkill hitSkill, CharObj hitTarget)
	{
		// FINAL hits on an active target apply every breath effect and ATTACK hits go to the base
		// handler. Anything else, including a FINAL hit on an inactive target, applies nothing.
		if (IsActiveChar(hitTarget) && hitSkill.m_eSkillType == eSkillType.FINAL)
			for (int i = 0; i < breathEffectId.Count; i++)
			{
				switch (breathEffectId[i])
				{
					case 0:
						break;
					case 1:		// Reduce attack
						DragonDecAttackDebuff.CastToBuff(hitSkill, this, hitTarget);
						break;
					case 2:		// Reduce ability
						DragonDecAbilityDebuff.CastToBuff(hitSkill, this, hitTarget);
						break;
					case 3:		// Reduce armor
						DragonDecArmorDebuff.CastToBuff(hitSkill, this, hitTarget);
						break;
					case 4:		// Reduce resist
						DragonDecResistDebuff.CastToBuff(hitSkill, this, hitTarget);
						break;
					case 5:		// Lock Spirit
						// Empties mana by direct assignment, bypassing AddMana and its HUD text.
						hitTarget.ManaPoint = 0;
						break;
					case 6:		// Paralyze
						DragonParalyzeDebuff.CastToBuff(hitSkill, this, hitTarget);
						break;
					case 7:		// Sleep
						DragonSleepDebuff.CastToBuff(hitSkill, this, hitTarget);
						break;
					case 8:		// Freeze
						DragonFreezeDebuff.CastToBuff(hitSkill, this, hitTarget);
						break;
					case 9:		// Stun
						DragonStunDebuff.CastToBuff(hitSkill, this, hitTarget);
						break;
					case 10:    // Remove Buffs
						for (int j = 0; j < hitTarget.buffAttrList.Count; j++)
						{
							// Removes only removable buffs that are neither iDebuff nor flagged
							// mb_IsDeBuff in their data.
							if (hitTarget.buffAttrList[j] is iRemoveAbleBuff)
							{
								if (hitTarget.buffAttrList[j] is iDebuff)
									continue;
								if (hitTarget.buffAttrList[j].buffData.mb_IsDeBuff)
									continue;
								iRemoveAbleBuff removeAbleBuff = hitTarget.buffAttrList[j] as iRemoveAbleBuff;
								removeAbleBuff.RemoveBuff();
							}
						}
						break;
					case 11:    // Remove Shield
						for (int j = 0; j < hitTarget.buffAttrList.Count; j++)
						{
							// Each ShieldAttr found is removed, and its bearer's HUD shows
							// Translation string 2025.
							if (hitTarget.buffAttrList[j] is ShieldAttr)
							{
								ShieldAttr shieldBuff = hitTarget.buffAttrList[j] as ShieldAttr;
								if (shieldBuff != null)
								{
									shieldBuff.RemoveBuff();
									shieldBuff.effectedTarget.myHud.AddText(Translation.GetStr(2025), Color.white, 0f, 0f, 0f);
								}
							}
						}
						break;
				}
			}
		else if (hitSkill.m_eSkillType == eSkillType.ATTACK)
			base.SetEffectApply(hitSkill, hitTarget);
	}

	public override void Update()
	{
		base.Update();
	}

	public override float AddMana(float manaVal, bool show)
	{
		// Dead dragons and grade-0 base data gain nothing and show nothing.
		if (IsDead())
			return 0;
		if (baseObj.m_iGrade == 0)
			return 0;

		// Positive gains double when bGStar is set, before the clamp below.
		if (BattleMgr.s_Instance.bGStar && manaVal > 0f)
			manaVal *= 2.0f;

		if (manaVal > 0)
		{
			// With MaxManaPoint 100 and advManaPer 10, an input of 50 clamps to 20 and then grows
			// by 10% to 22; a tutorial stage cuts that to 2.2. Drains skip all of this.
			manaVal = Mathf.Clamp(manaVal, MaxManaPoint * .01f, MaxManaPoint * .2f);
			manaVal += manaVal * (advManaPer / 100f);

			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial) manaVal *= .1f;		// 튜토리얼중일때는 주는 마나비율 대폭 감소
		}

		float resultMana = 0f;		// 마지막에 캐릭터 UI위에 표시할 마나수치 

		resultMana = manaVal;				// 마나회복으로 실제 차오른 량
		float inputMana = manaVal;			// 마나주입량 (omm상황을 고려한 순수 입금량)

		ManaPoint += inputMana;

		// resultMana becomes the amount actually added: at 90 of 100, adding 22 overshoots to 112,
		// so 10 is reported and mana is capped.
		if (ManaPoint > MaxManaPoint)
		{
			resultMana = MaxManaPoint - (ManaPoint - inputMana);
			ManaPoint = MaxManaPoint;
		}

		// For example, at 5 mana a drain of -8 reaches -3, so the reported change becomes -5 and
		// mana floors at 0.
		if (ManaPoint < 0)
		{
			resultMana -= ManaPoint;		// 마나를 너무 까먹어서 0 아래로 격감했을경우, 차감값을 보정해준 뒤,
			ManaPoint = 0;				    // manaPoint에 0을 줌.
		}

		if (show)
		{
			// Only non-zero changes are shown, and only when a HUD exists.
			if (resultMana < 0 || resultMana > 0)
			{
				if (myHud)
					myHud.AddManaText(resultMana, Color.blue, 0f, 0f, 0f);
			}
		}
		// Returns the real change after capping, not the requested amount.
		return resultMana;
	}

	CharObj FindNearCharacter(List<CharObj> alignCharList)
	{
		CharObj NearCharacter = null;
		// Only characters closer than 999 units and neither dead nor deported qualify; returns
		// null if none do, including for an empty list.
		float dist = 999f;
		float checkDist = 0;

		for (int i = 0; i < alignCharList.Count; i++)
		{
			checkDist = Vector3.Distance(transform.position, alignCharList[i].transform.position);

			if (checkDist < dist && !alignCharList[i].IsDead() && !alignCharList[i].IsDeportation)
			{
				dist = checkDist;
				NearCharacter = alignCharList[i];
			}
		}
		return NearCharacter;
	}

	CharObj FindFarCharacter(List<CharObj> alignCharList)
	{
		// Picks the farthest entry by distance without a dead or deportation filter; returns null
		// for an empty list or when every entry is at distance 0.
		CharObj FarCharacter = null;
		float dist = 0f;
		float checkDist = 0;

		for (int i = 0; i < alignCharList.Count; i++)
		{
			checkDist = Vector3.Distance(transform.position, alignCharList[i].transform.position);
			if (checkDist > dist)
			{
				dist = checkDist;
				FarCharacter = alignCharList[i];
			}
		}
		return FarCharacter;
	}

	/// <summary>
	/// Written by GetAbyssAttack and returned by GetAbyssAttackTarget, so it reflects the most
	/// recent GetAbyssAttack call.
	/// </summary>
	public CharObj attackTarget;

	protected override int GetAbyssAttack()
	{
		attackTarget = null;
		int iShootLine = 0;
		List<CharObj> enemies = GetEnemies();
		switch (propensity)
		{
			case 1:
				List<List<CharObj>> lineCharGroup = new List<List<CharObj>>();
				List<CharObj> top = new List<CharObj>();
				List<CharObj> cen = new List<CharObj>();
				List<CharObj> bot = new List<CharObj>();
				lineCharGroup.Add(top);
				lineCharGroup.Add(cen);
				lineCharGroup.Add(bot);

				// Enemies are bucketed into top, centre and bottom lines by their z position.
				for (int i = 0; i < enemies.Count; i++)
					lineCharGroup[GetShootLineNumber(i, enemies[i])].Add(enemies[i]);

				while (true)
				{
					iShootLine = Random.Range(0, lineCharGroup.Count);
					if (lineCharGroup[iShootLine].Count != 0)
					{
						attackTarget = FindNearCharacter(lineCharGroup[iShootLine]);
						if (attackTarget != null && !attackTarget.IsDead() && !attackTarget.IsDeportation) break;
					}
				}
				break;
			case 2:		// 중갈래길에 적이 있으면 중간 대상. 없으면 ㄹ랜덤
				List<List<CharObj>> lineCenGroup = new List<List<CharObj>>();
				List<CharObj> topL = new List<CharObj>();
				List<CharObj> cenL = new List<CharObj>();
				List<CharObj> botL = new List<CharObj>();
				lineCenGroup.Add(topL);
				lineCenGroup.Add(cenL);
				lineCenGroup.Add(botL);

				for (int i = 0; i < enemies.Count; i++)
					lineCenGroup[GetShootLineNumber(i, enemies[i])].Add(enemies[i]);

				int centerAliveEnemyCount = 0;
				for (int i = 0; i < cenL.Count; i++)
				{
					if (cenL[i] != null && !cenL[i].IsDead() && !cenL[i].IsDeportation)
						centerAliveEnemyCount++;
				}
				// Values 2–9 out of 0–9 pick the centre line when it holds a live target, an
				// 8-in-10 chance; otherwise it falls back to the random-line search.
				int randomHelper = Random.Range(0, 10);

				if (centerAliveEnemyCount > 0 && randomHelper >= 2)
				{
					attackTarget = FindNearCharacter(cenL);
					iShootLine = GetShootLineNumber(0, attackTarget);
				}
				else
				{
					while (true)
					{
						iShootLine = Random.Range(0, lineCenGroup.Count);
						if (lineCenGroup[iShootLine].Count != 0)
						{
							attackTarget = FindNearCharacter(lineCenGroup[iShootLine]);
							if (attackTarget != null && !attackTarget.IsDead() && !attackTarget.IsDeportation) break;
						}
					}
				}
				break;
			case 3:		// 적 캐릭터 중 슈터와 가까운 대상
				attackTarget = FindNearCharacter(enemies);
				iShootLine = GetShootLineNumber(0, attackTarget);
				break;
			case 4:		// 체력 가장 낮은 대상
				// Picks the lowest current Hp among live, present enemies, skipping summons not
				// marked bLongTarget; the index stays 0 if nothing qualifies.
				float hpMin = 999999f;
				int targetIdx = 0;
				for (int i = 0; i < enemies.Count; i++)
				{
					if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
						continue;
					if (enemies[i].IsSummon() && !enemies[i].summonData.bLongTarget)
						continue;

					if (enemies[i].Hp < hpMin)
					{
						hpMin = enemies[i].Hp;
						attackTarget = enemies[i];
						targetIdx = i;

					}
				}
				iShootLine = GetShootLineNumber(targetIdx, attackTarget);
				break;
			case 5:		// 인간족 가운데 드래곤과 가장 가까운대상, 90% 확률로 체크, 아니면 체크없이 근거리 공격
				float nHumanDist = 999f;
				int targetIdx5 = -1;
				// Random.Range(0, 10) returns 0–9, so the race-filtered search runs 9 times in 10.
				// If it is skipped or finds no one, the nearest live enemy of any race is taken.
				if (Random.Range(0, 10) <= 8)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
							continue;
						if (enemies[i].baseObj.m_eHeroRace != eHeroRace.Human)
							continue;
						if (enemies[i].IsSummon() && !enemies[i].summonData.bLongTarget)
							continue;

						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nHumanDist)
						{
							nHumanDist = chDist;
							attackTarget = enemies[i];
							targetIdx5 = i;
						}
					}
				}

				// The fallback keeps the 999 limit because no race match lowered it.
				if (targetIdx5 == -1)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
							continue;
						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nHumanDist)
						{
							nHumanDist = chDist;
							attackTarget = enemies[i];
							targetIdx5 = i;
						}
					}
				}

				iShootLine = GetShootLineNumber(targetIdx5, attackTarget);
				break;
			case 6:		// 정령족 가운데 드래곤과 가장 가까운대상, 90% 확률로 체크, 아니면 체크없이 근거리 공격
				// Same two-pass search as case 5, filtering Spirit here; cases 7, 8 and 9 filter
				// Beast, Devil and the Support class.
				float nSpiritDist = 999f;
				int targetIdx6 = -1;
				if (Random.Range(0, 10) <= 8)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
							continue;
						if (enemies[i].baseObj.m_eHeroRace != eHeroRace.Spirit)
							continue;
						if (enemies[i].IsSummon() && !enemies[i].summonData.bLongTarget)
							continue;

						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nSpiritDist)
						{
							nSpiritDist = chDist;
							attackTarget = enemies[i];
							targetIdx6 = i;
						}
					}
				}

				if (targetIdx6 == -1)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
							continue;
						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nSpiritDist)
						{
							nSpiritDist = chDist;
							attackTarget = enemies[i];
							targetIdx6 = i;
						}
					}
				}
				iShootLine = GetShootLineNumber(targetIdx6, attackTarget);
				break;
			case 7:		// 야생족 가운데 드래곤과 가장 가까운대상, 90% 확률로 체크, 아니면 체크없이 근거리 공격
				float nWildDist = 999f;
				int targetIdx7 = -1;
				if (Random.Range(0, 10) <= 8)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
							continue;
						if (enemies[i].baseObj.m_eHeroRace != eHeroRace.Beast)
							continue;
						if (enemies[i].IsSummon() && !enemies[i].summonData.bLongTarget)
							continue;

						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nWildDist)
						{
							nWildDist = chDist;
							attackTarget = enemies[i];
							targetIdx7 = i;
						}
					}
				}
				if (targetIdx7 == -1)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
							continue;
						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nWildDist)
						{
							nWildDist = chDist;
							attackTarget = enemies[i];
							targetIdx7 = i;
						}
					}
				}
				iShootLine = GetShootLineNumber(targetIdx7, attackTarget);
				break;
			case 8:		// 데모닉족 가운데 드래곤과 가장 가까운대상, 90% 확률로 체크, 아니면 체크없이 근거리 공격
				float nDemonDist = 999f;
				int targetIdx8 = -1;
				if (Random.Range(0, 10) <= 8)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
							continue;
						if (enemies[i].baseObj.m_eHeroRace != eHeroRace.Devil)
							continue;
						if (enemies[i].IsSummon() && !enemies[i].summonData.bLongTarget)
							continue;

						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nDemonDist)
						{
							nDemonDist = chDist;
							attackTarget = enemies[i];
							targetIdx8 = i;
						}
					}
				}
				if (targetIdx8 == -1)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null)
							continue;
						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nDemonDist)
						{
							nDemonDist = chDist;
							attackTarget = enemies[i];
							targetIdx8 = i;
						}
					}
				}
				iShootLine = GetShootLineNumber(targetIdx8, attackTarget);
				break;
			case 9:		// 서포터족 가운데 드래곤과 가장 가까운대상, 90% 확률로 체크, 아니면 체크없이 근거리 공격
				float nSupporterDist = 999f;
				int targetIdx9 = -1;
				if (Random.Range(0, 10) <= 8)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null || enemies[i].IsDeportation)
							continue;
						if (enemies[i].baseObj.m_eHeroClass != eHeroClass.Support)
							continue;
						if (enemies[i].IsSummon() && !enemies[i].summonData.bLongTarget)
							continue;

						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nSupporterDist)
						{
							nSupporterDist = chDist;
							attackTarget = enemies[i];
							targetIdx9 = i;
						}
					}
				}
				if (targetIdx9 == -1)
				{
					for (int i = 0; i < enemies.Count; i++)
					{
						if (enemies[i].IsDead() || enemies[i] == null)
							continue;
						float chDist = Vector3.Distance(transform.position, enemies[i].transform.position);
						if (chDist < nSupporterDist)
						{
							nSupporterDist = chDist;
							attackTarget = enemies[i];
							targetIdx9 = i;
						}
					}
				}
				iShootLine = GetShootLineNumber(targetIdx9, attackTarget);
				break;
		}

		return iShootLine;
	}

	public override CharObj GetAbyssAttackTarget()
	{
		return attackTarget;
	}

	int GetShootLineNumber(int targetIndex, CharObj target)
	{
		int ShootLine = 0;
		if (target.transform.position.z > 1)
			ShootLine = 0;
		else if (target.transform.position.z < -3)
			ShootLine = 2;
		else
			ShootLine = 1;
		return ShootLine;
	}
	List<CharObj> GetEnemies()
	{
		// Starts from the enemy player list and appends enemy-side summons not already present.
		List<CharObj> enemies = GetEnemyPlayerList();
		List<CharObj> summons = GetEnemyCharList();

		for (int i = 0; i < summons.Count; i++)
		{
			if (summons[i].IsSummon() && !enemies.Contains(summons[i]))
			{
				// A summon with bSummon set is kept only when both bRangeTarget and bShortTarget
				// are true.
				if (summons[i].bSummon && (!summons[i].summonData.bRangeTarget || !summons[i].summonData.bShortTarget))
					continue;

				enemies.Add(summons[i]);
			}
		}

		return enemies;
	}
	/// <summary>
	/// Ids matched against the stage's mastery list; each value switches one check or stat in this
	/// class.
	/// </summary>
	enum DragonMasteryType
	{
		ContactWeak = 1,
		Vision = 2,
		RuneBreaker = 3,
		InforceScale = 4,   // 치명타 면역
		Rage = 5,
	}
}
