/*
 * Runs a combat character's attack and skill flow, from choosing an action to reacting to
 * animation events. AttackOrder picks an animation state from the simulation flag, the AI, a
 * random abyss-boss attack or a plain attack. It checks that state against queued actions,
 * cooldowns and the AskUsingSkill flag, then hands it to SelectSkill, StartSkill or
 * StartUserSkill, which queue tempAnimState or skillAnimState, arm cooldowns and play start
 * effects. Handlers such as OnAttack and OnSkillAuto1 let registered notify delegates take over a
 * hit before SkillProcess runs, gated by skillSideEffectsToken. FinalAnimation and
 * SpecialAnimation switch renderer layers for cutscene presentation, and RoundClear resets
 * targets, delays and non-permanent buffs between rounds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJson;

public partial class CharObj : MonoBehaviour
{
	/// <summary>
	/// Sets Heroinfo.state from one of four sources, then returns early at each guard that rejects
	/// it. Only states that reach the last if-chain start anything, and any exception is logged
	/// through AIUtility.LogErrorAndPause instead of propagating.
	/// </summary>
	public void AttackOrder(bool bSkill, AnimState animState = AnimState.attack, bool bSimulaton = false)
	{
		if (IsDead()) { return; }
		try
		{
			// Records which abyss variant was rolled (1, 2 or 3; 0 for every other path) so
			// SelectSkill can map it back to the same attack state.
			int iAbyssAni = 0;

			if (bSimulaton) {
				this.Heroinfo.state = animState;
			}
			else if (bSkill) {
				// The AI's result replaces Heroinfo wholesale. If an obstacle component exists but
				// is disabled, the order ends before any animation is queued.
				this.Heroinfo = ai_obj.OnAttack(GetHeroInfo());
				if ((this.obstacle != null) && (!this.obstacle.enabled))
					return;
			} else if (bAbyssBoss) {
				// GetAbyssAttack yields 0, 1 or 2. For example, 1 gives attack3 with iAbyssAni 2,
				// and SelectSkill maps idx 2 back to attack3, so both sides agree.
				int rndAttack = GetAbyssAttack();
				if (rndAttack == 0) {
					this.Heroinfo.state = AnimState.attack1;
					iAbyssAni = 1;
				} else if (rndAttack == 1) {
					this.Heroinfo.state = AnimState.attack3;
					iAbyssAni = 2;
				} else {
					this.Heroinfo.state = AnimState.attack2;
					iAbyssAni = 3;
				}
			} else {
				this.Heroinfo.state = AnimState.attack;
			}

			// A non-none tempAnimState or skillAnimState means an action is already queued and not
			// yet consumed, so a new order must not overwrite it.
			if (tempAnimState != AnimState.none || skillAnimState != AnimState.none)
				return;

			if (Heroinfo.state == AnimState.none) {
				return;
			}

			// Blocks re-issuing a skill whose own animation is already playing. Basic attacks are
			// exempt, so they can chain while an attack clip is running.
			if (anim.currentAnimation != AnimState.attack.GetName() &&
				anim.currentAnimation != AnimState.attack1.GetName() &&
				anim.currentAnimation != AnimState.attack2.GetName() &&
				anim.currentAnimation != AnimState.attack3.GetName() && 
				anim.currentAnimation == this.Heroinfo.state.GetName ()) {
				return;
			}

			if (this.Heroinfo.state == AnimState.skill_auto1 ||
				this.Heroinfo.state == AnimState.skill_auto2 ||
				this.Heroinfo.state == AnimState.skill_auto3) {
					// With AskUsingSkill set, an auto skill is not played at all: its cooldown is
					// reset to the slot's full value (without the animDeplayRatio scaling
					// StartSkill applies) and the order ends.
					if (AskUsingSkill) {
						int skillIdx = 0;
						if (this.Heroinfo.state == AnimState.skill_auto1) {
							skillIdx = baseObj.GetSkillIndex (eSkillType.AUTO1);
						} else if (this.Heroinfo.state == AnimState.skill_auto2) {
							skillIdx = baseObj.GetSkillIndex (eSkillType.AUTO2);
						} else if (this.Heroinfo.state == AnimState.skill_auto3) {
							skillIdx = baseObj.GetSkillIndex (eSkillType.AUTO3);
						} 
						skillCoolTime [skillIdx] = baseObj.skillSlot [skillIdx].m_fSkillCooltime;
						return;
					}
			}

			// The -1 check keeps the cooldown lookup from running when the character has no final
			// slot; otherwise a final skill still cooling down is refused.
			if (Heroinfo.state == AnimState.skill_final && baseObj.GetSkillIndex(eSkillType.FINAL) != -1 && skillCoolTime[baseObj.GetSkillIndex(eSkillType.FINAL)] > 0.0f) {
					return;
			}

			// While AskUsingSkill is set, only the four basic attack states get past this point.
			if ( ( this.Heroinfo.state != AnimState.attack &&
					this.Heroinfo.state != AnimState.attack1 &&
					this.Heroinfo.state != AnimState.attack2 &&
					this.Heroinfo.state != AnimState.attack3 ) && AskUsingSkill) {
				return;
			}

			// Basic attacks always go through SelectSkill, passing the abyss variant. The skill
			// branches below start only if the skill exists and is learned.
			if (Heroinfo.state == AnimState.attack || Heroinfo.state == AnimState.attack1 || Heroinfo.state == AnimState.attack2 || Heroinfo.state == AnimState.attack3) {
				SelectSkill(eSkillType.ATTACK, iAbyssAni);
			} else if (this.Heroinfo.state == AnimState.skill_auto1) {
				// SelectSkill returns false when StartSkill refuses because the cooldown is
				// running, and the order simply ends.
				bool bAuto = false;
				ProtoSkill autoSkill = baseObj.GetSkill(eSkillType.AUTO1);
				if (autoSkill != null) {
					if (autoSkill.learnSkill) {
						bAuto = SelectSkill(eSkillType.AUTO1);
					}
				}
				if (!bAuto) {
					return;
				}
			} else if (this.Heroinfo.state == AnimState.skill_auto2) {
				bool bAuto = false;
				ProtoSkill autoSkill = baseObj.GetSkill(eSkillType.AUTO2);
				if (autoSkill != null) {
					if (autoSkill.learnSkill) {						
						bAuto = SelectSkill(eSkillType.AUTO2);
					}
				}
				if (!bAuto) {
					return;
				}
			} else if (this.Heroinfo.state == AnimState.skill_auto3) {
				bool bAuto = false;
				ProtoSkill autoSkill = baseObj.GetSkill(eSkillType.AUTO3);
				if (autoSkill != null) {
					if (autoSkill.learnSkill) {						
						bAuto = SelectSkill(eSkillType.AUTO3);
					}
				}
				if (!bAuto) {
					return;
				}
			} else if (this.Heroinfo.state == AnimState.skill_final && IsOnCC == false) 
			{
				// A final skill also requires IsOnCC to be false; if it is true, none of the
				// branches match and nothing starts.
				bool bUse = false;
				ProtoSkill autoSkill = baseObj.GetSkill(eSkillType.FINAL);
				if (autoSkill != null) {
					if (autoSkill.learnSkill) {						
						bUse = StartUserSkill(this, eSkillType.FINAL);
					}
				}
				if (!bUse) {
					return;
				}
			} else if (this.Heroinfo.state == AnimState.skill_active ) {
				bool bUse = false;
				ProtoSkill autoSkill = baseObj.GetSkill(eSkillType.ACTIVE);
				if (autoSkill != null) {
					if (autoSkill.learnSkill) {						
						bUse = StartUserSkill(this, eSkillType.ACTIVE);
					}
				}
				if (!bUse) {
					return;
				}
			}
		}
		catch (Exception ex) {
			AIUtility.LogErrorAndPause(ex);
		}
	}

	/// <summary>
	/// Random.Range with integers excludes the upper bound, so the result is 0, 1 or 2. The method
	/// is virtual so subclasses can replace the roll.
	/// </summary>
	protected virtual int GetAbyssAttack () {
		return UnityEngine.Random.Range (0, 3);
	}

	public virtual CharObj GetAbyssAttackTarget () {
		return null;
	}

	/// <summary>
	/// Clears the queued tempAnimState as well as the target, so AttackOrder's queued-action guard
	/// does not block orders once the state machine is back in SEARCH.
	/// </summary>
	private void AttackToSearch()
	{
		m_fSearchTime = 0.0f;
		m_MainTarget = null;
		m_FSMMgr.StateTransition((int)STATE.SEARCH);
		tempAnimState = AnimState.none;
	}

	/// <summary>
	/// A basic attack arms the attack delay and queues an attack animation, and always returns
	/// true. Any other type is resolved to its slot index and delegated to StartSkill, whose result
	/// is returned.
	/// </summary>
	public virtual bool SelectSkill(eSkillType skillType, int idx = 0)
	{
		int nPos = 0;
		if (skillType == eSkillType.ATTACK) {
			//수정 : AttackDelay 액티브 공속증가 적용하요
			m_fAttackRandomDelayTime = AttackDelay + this.fAddAttackSpeed;  
			// graylordCrouch overrides the abyss variant. Otherwise idx 1→attack1, 2→attack3 and
			// 3→attack2 mirror the mapping in AttackOrder, and 0 gives the plain attack.
			if (graylordCrouch) {
				tempAnimState = AnimState.attack_active;
			} else if (idx == 1) {
				tempAnimState = AnimState.attack1;
			} else if (idx == 2) {
				tempAnimState = AnimState.attack3;
			} else if (idx == 3) {
				tempAnimState = AnimState.attack2;
			} else {
				tempAnimState = AnimState.attack;
			}
			
			bAttack = true;
			this.EffectStartProcess(baseObj.attackSlot);
		} else {
			nPos = baseObj.GetSkillIndex(skillType);
			return StartSkill(nPos);
		}
		return true;
	}

	/// <summary>
	/// Refuses while the slot's cooldown is positive, unless the battle is a simulation. The new
	/// cooldown is the slot value times animDeplayRatio; for example, 10 s × 0.8 = 8 s. Active
	/// skills queue into skillAnimState, every other type into tempAnimState.
	/// </summary>
	public bool StartSkill(int idx)
	{
		if (skillCoolTime[idx] > 0 && !BattleMgr.s_Instance.bSimulation) {
			return false;
		}
		skillCoolTime[idx] = baseObj.skillSlot[idx].m_fSkillCooltime * animDeplayRatio;
		
		if (baseObj.skillSlot[idx].m_eSkillType == eSkillType.ACTIVE) {
			skillAnimState = baseObj.skillSlot[idx].aniState;
		} else {
			tempAnimState = baseObj.skillSlot[idx].aniState;
			// When the character with m_iVnum 104 starts skill_auto2, the first summon with
			// m_iVnum 1104 or 1103 mirrors it through OgongIllusionSkill. The break means at most
			// one summon does so.
			if (m_iVnum == 104 && tempAnimState == AnimState.skill_auto2) {
				for (int i = 0; i < summonList.Count; i++) {
					if (summonList[i].m_iVnum == 1104 || summonList[i].m_iVnum == 1103) {
						summonList[i].OgongIllusionSkill();
						break;
					}
				}
			}
		}
		
		this.EffectStartProcess(baseObj.skillSlot[idx]);
		return true;
	}

	/// <summary>
	/// Plays skill slot 2 directly, with no cooldown check and no cooldown update, so the summon
	/// needs at least three skill slots.
	/// </summary>
	public bool OgongIllusionSkill() {
		tempAnimState = baseObj.skillSlot[2].aniState;
		this.EffectStartProcess(baseObj.skillSlot[2]);
		return true;
	}

	public void SetInnekActiveSkill() 
	{ 
		// The count stops at 5; further calls leave it there.
		if (innekJavelinThrowCount < 5)
			innekJavelinThrowCount++; 
	}

	/// <summary>
	/// Refuses when dead, when the battle is not playing, or while m_bUsingUserSkill is set. After
	/// those checks every path returns true: mana is spent in full, skillAnimState is queued and
	/// the start effect plays before any FINAL-specific presentation.
	/// </summary>
	public bool StartUserSkill(CharObj obj, eSkillType skillType)// 유저 스킬로 사용할 액티브 스킬에 대해서 처리함.
	{
		if (IsDead()) {
			return false;
		}
		if (!BattleMgr.s_Instance.IsPlaying()) {
			return false;
		}

		if (m_bUsingUserSkill) {
			return false;
		}
		int idx = 0;

		idx = baseObj.GetSkillIndex(skillType);

		// For m_iVnum 13 the idle animation after the skill is the opposite of the current crouch
		// stance.
		if (m_iVnum == 13) {
			if(graylordCrouch)
				baseAnimState = AnimState.stand;
			else
				baseAnimState = AnimState.stand_active;
		}

		ManaPoint = 0f;
		skillAnimState = baseObj.skillSlot[idx].aniState;
		this.EffectStartProcess(baseObj.skillSlot[idx]);

		if (skillType == eSkillType.FINAL) {

			// Players with bShowFinish get the final sequence with a true flag. Monsters in the
			// listed stage types or in simulation get it with a false flag and return early, so
			// they set invincible here because the shared check at the end is skipped.
			if (IsPlayer () && BattleMgr.s_Instance.bShowFinish) {
				BattleMgr.s_Instance.StartFinalSkill (true, obj); // 스킬 처리 순서 합을 4초로 수정 및 파이널 스킬 시 아군의 사망 체크함.
			} else {
				if (IsMonster ()) {
					if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena || EpicTales.s_Instance.stageInfo.stageType ==eStageType.HeroStory || BattleMgr.s_Instance.bSimulation || EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands) {
						if (BattleMgr.s_Instance.bShowFinish) {
							BattleMgr.s_Instance.StartFinalSkill (false, obj); // 스킬 처리 순서 합을 4초로 수정 및 파이널 스킬 시 아군의 사망 체크함.
							if (m_iVnum == 103 || m_iVnum == 114) {
								invincible = true;
							}
							return true;
						}
					}
				}

				// For an abyss boss, the stage's rune type picks a base cut index (0, 3 or 6), and
				// falling HP shifts it by one (≤0.7) or two (≤0.3). For example, rune type 2 at a
				// ratio of 0.5 gives 4. Any other rune type leaves 0.
				if (bAbyssBoss) {
					BattleMgr.s_Instance.m_iFinalSkillTime = 2f;
					BattleMgr.s_Instance.m_bAbyssFinalSkill = true;
					int runeType = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic [EpicTales.s_Instance.stageInfo.iMapIdx].abyssAttrElement [EpicTales.s_Instance.stageInfo.iStageNum].runeType;
					int cutIndex = 0;
					float hpRatio = obj.Hp / obj.MaxHp;
					if (runeType == 1) {
						cutIndex = 0; // aragon
						if (hpRatio <= 0.3f)
							cutIndex = 2;
						else if (hpRatio <= 0.7)
							cutIndex = 1;
					} else if (runeType == 2) {
						cutIndex = 3; // elita
						if (hpRatio <= 0.3f)
							cutIndex = 5;
						else if (hpRatio <= 0.7)
							cutIndex = 4;
					} else if (runeType == 3) {
						cutIndex = 6; // aztec
						if (hpRatio <= 0.3f)
							cutIndex = 8;
						else if (hpRatio <= 0.7)
							cutIndex = 7;
					}
					
					TouchGageMgr.s_Instance.InitTouchGage (this, cutIndex);
					
				} else if (IsMonster () && baseObj.m_iVnum < 1000) {
					if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands || EpicTales.s_Instance.stageInfo.stageType ==eStageType.Adventure || EpicTales.s_Instance.stageInfo.stageType ==eStageType.Dungeon) {
						if (BattleMgr.s_Instance.bShowFinish) {
							string msg = string.Empty;
							// In GoldenIslands the ratio is always 100. The early return skips the
							// invincible check at the end of the method.
							if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands) {
								maxRatio = 100;
								msg = Translation.GetStr (6068);
								if (myHud) {
									myHud.AddSkillText (msg, Color.white);
								}
								return true;
							}
							
							// Level ≤50 has a level×2 percent chance of 50, otherwise 0; for
							// example, level 30 gives a 60% chance. Levels 51–68 have (level−50)×5
							// percent for 100, otherwise 50; level 60 gives 50%. Any higher level
							// has a flat 90% chance.
							if (this.baseObj.m_iHeroLevel <= 50) {
								float percent = this.baseObj.m_iHeroLevel * 2f;
								if (percent >= UnityEngine.Random.Range(0f, 100f)) {
									maxRatio = 50f;
									msg = Translation.GetStr (6067);
								} else {
									maxRatio = 0f;
									msg = Translation.GetStr (6066);
								}
							} else if (this.baseObj.m_iHeroLevel >= 51 && this.baseObj.m_iHeroLevel <= 68) {
								float percent = (this.baseObj.m_iHeroLevel - 50) * 5f;
								if (percent >= UnityEngine.Random.Range(0f, 100f)) {
									maxRatio = 100f;
									msg = Translation.GetStr (6068);
								} else {
									maxRatio = 50f;
									msg = Translation.GetStr (6067);
								}
							} else {
								float percent = 90f;
								if (percent >= UnityEngine.Random.Range(0f, 100f)) {
									maxRatio = 100f;
									msg = Translation.GetStr (6068);
								} else {
									maxRatio = 50f;
									msg = Translation.GetStr (6067);
								}
							}
							if (myHud) {
								myHud.AddSkillText (msg, Color.white);
							}
							
						}
					}
				}
			}
		}

		// Characters 103 and 114 become invincible whenever a user skill starts. RoundClear clears
		// the flag, and OnSkillFinal clears it for 114 when a delegate takes over the hit.
		if (m_iVnum == 103 || m_iVnum == 114) {
			invincible = true;
		}

		return true;
	}

	/// <summary>
	/// All four Effect helpers quietly do nothing when either the skill or its effectPlayer is
	/// null.
	/// </summary>
	public void EffectEventProcess(ProtoSkill skill, int iEffectIdx)
	{
		if (skill == null || skill.effectPlayer == null)
			return;
		skill.effectPlayer.PlayEventEffect(this, iEffectIdx);
	}

	public void EffectSkillProcess(ProtoSkill skill, int iEffectIdx)
	{
		if (skill == null || skill.effectPlayer == null)
			return;
		skill.effectPlayer.PlayAttackEffect(this, iEffectIdx);
	}

	public void EffectStartProcess(ProtoSkill skill)
	{
		if (skill == null || skill.effectPlayer == null)
			return;
		skill.effectPlayer.PlayStartEffect(this);
	}

	public void EffectHitProcess(CharObj obj, ProtoSkill skill)
	{
		if (skill == null || skill.effectPlayer == null)
			return;
		skill.effectPlayer.PlayHitEffect(obj);
	}

	/// <summary>
	/// idx 0 reads the active skill's cooldown and 1 the final skill's. Any other idx reads slot 0,
	/// and a missing skill (negative index) reports 0.
	/// </summary>
	public float GetUserSkillCoolTime(int idx)
	{
		int skIdx = 0;
		if (idx == 0) {
			skIdx = baseObj.GetSkillIndex(eSkillType.ACTIVE);
		} else if (idx == 1) {
			skIdx = baseObj.GetSkillIndex(eSkillType.FINAL);
		}
		if (skIdx < 0) {
			return 0f;
		}
		return skillCoolTime[skIdx];
	}

	private void OnEffectAttack(int idx)
	{
		EffectEventProcess(this.baseObj.attackSlot, idx);
	}

	/// <summary>
	/// Each OnEffect handler resolves the skill of its type and forwards the integer event index. A
	/// character without that skill plays nothing.
	/// </summary>
	private void OnEffectAuto1(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.AUTO1);
		if (skill == null)
			return;

		this.EffectEvent_x(skill, idx);
	}

	private void OnEffectAuto2(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.AUTO2);
		if (skill == null)
			return;
		
		this.EffectEvent_x(skill, idx);
	}

	private void OnEffectAuto3(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.AUTO3);
		if (skill == null)
			return;
		
		this.EffectEvent_x(skill, idx);
	}	

	private void OnEffectActive(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.ACTIVE);
		if (skill == null)
			return;
		
		this.EffectEvent_x(skill, idx);
	}

	private void OnEffectFinal(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.FINAL);
		if (skill == null)
			return;
		
		this.EffectEvent_x(skill, idx);
	}

	void EffectEvent_x (ProtoSkill skill, int iEffectIdx) {
		if (skill == null)
			return;

		EffectEventProcess(skill, iEffectIdx);
	}

	/// <summary>
	/// Loads the prefab from Resources. For m_iVnum 3001–3007 the number is appended; for example,
	/// "Hit" with 3003 loads "Prefabs/Effect/Hit_3003". A missing prefab is ignored.
	/// </summary>
	protected virtual void OnEffect(string effPath)
	{
		GameObject effectObj = null;
		if (m_iVnum > 3000 && m_iVnum < 3008) {
			effectObj = Resources.Load("Prefabs/Effect/" + effPath +"_"+ m_iVnum) as GameObject;
		} else {
			effectObj = Resources.Load("Prefabs/Effect/" + effPath) as GameObject;
		}
		if (effectObj == null)
			return;

		// The instance is bound to this character through Fx_ParentDummy, with bDeadDestroy false
		// so the character's death does not remove it. It is destroyed after 6 seconds.
		GameObject obj = (GameObject)GameObject.Instantiate(effectObj, myTransform.position, myTransform.rotation);
		Fx_ParentDummy fx_dummy = obj.GetComponent<Fx_ParentDummy>();
		if (fx_dummy == null)
			fx_dummy = obj.AddComponent<Fx_ParentDummy>();
		fx_dummy.ParentDummy = this.myTransform;
		fx_dummy.ParentObj = this;
		fx_dummy.bDeadDestroy = false;
		
		GameObject.DestroyObject (obj, 6f);
	}

	/// <summary>
	/// By default OnMove reports success and OnReturn does nothing; subclasses override them.
	/// </summary>
	protected virtual bool OnMove(int idx)
	{ 
		return true;
	}

	protected virtual void OnReturn(int idx) {
	}

	/// <summary>
	/// Stores the debuff only for Long battle types; every other type stores null instead.
	/// </summary>
	public AgmarAuto1Debuff SetAgmarAuto1Effect {
		get {
			return this.agmarAuto1Debuff;
		}
		set {
			if (this.baseObj.m_eBattleType == eBattleType.Long) {
				this.agmarAuto1Debuff = value;
			} else {
				this.agmarAuto1Debuff = null;
			}
		}
	}

	/// <summary>
	/// Notify delegates run only while the token allows it, and the first one returning true
	/// consumes the hit, so SkillProcess is skipped.
	/// </summary>
	private void OnAttack(int idx)
	{
		List<CharObj> targetList = this.baseObj.attackSlot.objList;

		if (this.attackNotifyAction != null && skillSideEffectsToken.IsExecute()) {
			// The invocation list is re-read each pass, so a delegate that unsubscribes changes
			// the bound the loop checks. If the field becomes null, the loop ends.
			for (int i = 0; i < this.attackNotifyAction.GetInvocationList ().Length; i++) {
				Delegate [] delegates = this.attackNotifyAction.GetInvocationList ();
				if (delegates == null)
					break;
				ActionNotifyEvent action = delegates [i] as ActionNotifyEvent;
				if (action (this, targetList) == true) {
					return;
				}
				if (this.attackNotifyAction == null)
					break;
			}
		}

		SkillProcess(baseObj.attackSlot, idx);
		// After the hit, the token is blocked while an attack clip is playing (attack1–3 for abyss
		// bosses, attack or attack_active otherwise), so delegates do not run again until the
		// token allows execution.
		if (bAbyssBoss) {
			if (anim.currentAnimation == AnimState.attack1.GetName () || anim.currentAnimation == AnimState.attack2.GetName () || anim.currentAnimation == AnimState.attack3.GetName ()) {
				skillSideEffectsToken.SetBolckToken ();
			}
		} else if (anim.currentAnimation == AnimState.attack.GetName () || anim.currentAnimation == AnimState.attack_active.GetName ()) {
			skillSideEffectsToken.SetBolckToken ();
		}
	}

	private void OnSkillAuto1(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.AUTO1);
		// Same interception pattern as OnAttack, but the delegates receive the skill's own target
		// list and the token is blocked only during the skill_auto1 clip.
		if (this.auto1NotifyAction != null && skillSideEffectsToken.IsExecute()) {
			for (int i = 0; i < this.auto1NotifyAction.GetInvocationList ().Length; i++) {
				Delegate [] delegates = this.auto1NotifyAction.GetInvocationList ();
				if (delegates == null)
					break;
				ActionNotifyEvent action = delegates [i] as ActionNotifyEvent;
				if (action (this, skill.objList) == true) {
					return;
				}
				if (this.auto1NotifyAction == null)
					break;
			}
		}
		SkillProcess(skill, idx);
		if (anim.currentAnimation == AnimState.skill_auto1.GetName ()) {
			skillSideEffectsToken.SetBolckToken ();
		}
	}

	private void OnSkillAuto2(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.AUTO2);
		if (this.auto2NotifyAction != null && skillSideEffectsToken.IsExecute()) {
			for (int i = 0; i < this.auto2NotifyAction.GetInvocationList ().Length; i++) {
				Delegate [] delegates = this.auto2NotifyAction.GetInvocationList ();
				if (delegates == null)
					break;
				ActionNotifyEvent action = delegates [i] as ActionNotifyEvent;
				if (action (this, skill.objList) == true) {
					return;
				}
				if (this.auto2NotifyAction == null)
					break;
			}
		}
		SkillProcess(skill, idx);
		if (anim.currentAnimation == AnimState.skill_auto2.GetName ()) {
			skillSideEffectsToken.SetBolckToken ();
		}
	}

	private void OnSkillAuto3(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.AUTO3);
		if (this.auto3NotifyAction != null && skillSideEffectsToken.IsExecute()) {
			for (int i = 0; i < this.auto3NotifyAction.GetInvocationList ().Length; i++) {
				Delegate [] delegates = this.auto3NotifyAction.GetInvocationList ();
				if (delegates == null)
					break;
				ActionNotifyEvent action = delegates [i] as ActionNotifyEvent;
				if (action (this, skill.objList) == true) {
					return;
				}
				if (this.auto3NotifyAction == null)
					break;
			}
		}
		SkillProcess(skill, idx);
		if (anim.currentAnimation == AnimState.skill_auto3.GetName ()) {
			skillSideEffectsToken.SetBolckToken ();
		}
	}

	/// <summary>
	/// Active skills have no notify delegates and no token block; they go straight to SkillProcess.
	/// </summary>
	private void OnSkillActive(int idx)
	{
		ProtoSkill skill = baseObj.GetSkill(eSkillType.ACTIVE);
		SkillProcess(skill, idx);
	}

	/// <summary>
	/// Re-enables shakeTrans whenever a BattleMgr instance exists, then uses the same interception
	/// pattern as the other handlers.
	/// </summary>
	protected virtual void OnSkillFinal(int idx)
	{
		if (BattleMgr.s_Instance != null) {
			if (!shakeTrans.gameObject.activeSelf)
				shakeTrans.gameObject.SetActive (true);
		}

		ProtoSkill skill = baseObj.GetSkill(eSkillType.FINAL);
		if (this.finishNotifyAction != null && skillSideEffectsToken.IsExecute ()) {
			for (int i = 0; i < this.finishNotifyAction.GetInvocationList ().Length; i++) {
				Delegate [] delegates = this.finishNotifyAction.GetInvocationList ();
				if (delegates == null)
					break;
				ActionNotifyEvent action = delegates [i] as ActionNotifyEvent;
				// For character 210, delegates whose target object is a DamerosObj are skipped
				// rather than allowed to intercept.
				if (this.m_iVnum == 210 && (action.Target is DamerosObj)) {
					continue;
				}
				if (action (this,skill.objList) == true) {
					if (this.m_iVnum == 114) {
						invincible = false;
					}
					return;
				}
				if (this.finishNotifyAction == null)
					break;
			}
		}
		SkillProcess(skill, idx);
		if (anim.currentAnimation == AnimState.skill_final.GetName ()) {
			skillSideEffectsToken.SetBolckToken ();
		}
	}

	/// <summary>
	/// The death-blow coroutine starts only once iAbyssTouchGage is zero or below.
	/// </summary>
	protected virtual void OnDeathBlow(int idx)
	{
		if (iAbyssTouchGage <= 0)
			StartCoroutine(DeathBlowApply());
	}

	void OnHide(int idx)
	{
		if (shakeTrans != null) {
			shakeTrans.gameObject.SetActive(false);
		}
	}

	protected virtual float DoDodge()
	{
		if (myHud) {
			myHud.AddText(Translation.GetStr(2003), Color.white);
		}
		return 0f;
	}

	/// <summary>
	/// The clip name is built from the index; for example, 2 gives "Camera_Shake2". fShakeTime
	/// records the clip's length.
	/// </summary>
	void OnShake(int idx)
	{
		string clipName = "Camera_Shake"+idx;
		AnimationClip clip = BattleMgr.s_Instance.cameraAnim.GetClip(clipName);
		BattleMgr.s_Instance.cameraAnim.clip = clip;
		BattleMgr.s_Instance.cameraAnim.Play();
		fShakeTime = BattleMgr.s_Instance.cameraAnim.clip.length;
	}

	void OnShow(int idx)
	{
		if (shakeTrans != null) {
			shakeTrans.gameObject.SetActive(true);
		}
	}

	protected virtual void OnTargetSelect (int idx) {
	}

	/// <summary>
	/// Attack sounds are muted while bFinalForce is set; other sounds are not.
	/// </summary>
	void OnAttackSound(int idx)
	{
		if (bFinalForce == false && m_SoundPlayer != null)
			m_SoundPlayer.PlayAttackSound(idx);
	}
	void OnPlaySound(int idx)
	{
		if (m_SoundPlayer != null)
			m_SoundPlayer.Sound_Play(idx);
	}

	void OnDieSound(int idx)
	{
		if (m_SoundPlayer != null)
			m_SoundPlayer.Sound_Die();
	}

	//final 액션 시 해야할 일.
	public void FinalAnimation(float _speed, bool bStop, bool bHigh, bool bEffect = false)
	{
		// Does nothing unless bShowFinish is on. Renderers and the animator are fetched lazily
		// because this can run before they were cached.
		if(BattleMgr.s_Instance.bShowFinish == false)
			return;
		if (myRenderer == null || myRenderer.Length == 0) {
			myRenderer = gameObject.GetComponentsInChildren<Renderer>();
		}
		if (anim == null) {
			anim = GetComponent<RuntimeAnimAdder>();
		}

		// Only the first renderer's layer is checked, so the loop is skipped when the whole set
		// already sits on the target layer. The ring's first child follows the same layer.
		if (bHigh) {
			int _l = LayerMask.NameToLayer ("Highlight");
			if (myRenderer.Length > 0 && myRenderer[0].gameObject.layer != _l) {
				for (int i = 0; i < myRenderer.Length; i++) {
					if (myRenderer [i] == null)
						continue;
					myRenderer [i].gameObject.layer = _l;
				}

				if (charRing) {
					charRing.transform.GetChild (0).gameObject.layer = _l;
				}
			}
			if (myBuff) {
				myBuff.gameObject.SetActive(true);
			}
			if (myHud) {
				myHud.gameObject.SetActive(true);
			} 
		} else {
			int _l = LayerMask.NameToLayer ("Default");
			if (myRenderer.Length > 0 && myRenderer[0].gameObject.layer != _l) {
				for (int i = 0; i < myRenderer.Length; i++) {
					if (myRenderer [i] == null)
						continue;
					myRenderer[i].gameObject.layer = _l;
				}
				
				if (charRing) {
					charRing.transform.GetChild (0).gameObject.layer = _l;
				}
			}
			// Leaving highlight while m_iFinalSkillTime is still positive hides the buff and HUD
			// widgets; once it reaches zero they are shown again.
			if (BattleMgr.s_Instance.m_iFinalSkillTime > 0) {
				if (myBuff) {
					myBuff.gameObject.SetActive(false);
				}
				if (myHud) {
					myHud.gameObject.SetActive(false);
				} 
			} else {
				if (myBuff) {
					myBuff.gameObject.SetActive(true);
				}
				if (myHud) {
					myHud.gameObject.SetActive(true);
				}
			}
		}

		m_bStateStop = bStop;
		m_bShowEffect = bEffect;
		m_bHighlight = bHigh;
		// The flags are stored before the speed change. The speed is left alone while bStopMotion
		// holds.
		if (!bStopMotion) {
			anim.AnimationSpeed (_speed);
		}

		// Character 207 hides finalEmily here, and SpecialAnimation shows it again. The cast
		// assumes this object is that subclass.
		if (m_iVnum == 207) {
			MarioObj rayobj = this as MarioObj;
			rayobj.finalEmily.SetActive (false);
		}
	}
	//special 액션 시 해야할 일.
	public void SpecialAnimation()
	{
		if (myRenderer == null || myRenderer.Length == 0) {
			myRenderer = gameObject.GetComponentsInChildren<Renderer>();
		}
		// Same first-renderer layer check as FinalAnimation, but always to Special, with state
		// stop cleared and effects enabled.
		int _l = LayerMask.NameToLayer ("Special");
		if (myRenderer.Length > 0 && myRenderer[0].gameObject.layer != _l) {
			for (int i = 0; i < myRenderer.Length; i++) {
				if (myRenderer [i] == null)
					continue;
				myRenderer[i].gameObject.layer = _l;
			}

			if (charRing) {
				charRing.transform.GetChild (0).gameObject.layer = _l;
			}
		}
		
		m_bStateStop = false;
		m_bShowEffect = true;

		if (m_iVnum == 207) {
			MarioObj rayobj = this as MarioObj;
			rayobj.finalEmily.SetActive (true);
		}
	}

	public virtual void RoundClear(bool gameEnd = true)
	{
		m_MainTarget = null;
		m_MarkTarget = null;
		invincible = false;

		// Players and monsters numbered below 1000 get a 0.01 s delay so they can attack almost at
		// once next round; everyone else waits the full AttackDelay plus fAddAttackSpeed.
		if (IsPlayer() || baseObj.m_iVnum < 1000) {
			m_fAttackRandomDelayTime = 0.01f;
		} else {
			m_fAttackRandomDelayTime = AttackDelay + this.fAddAttackSpeed;
		}

		// Characters 1106 and 1107 are deactivated at game end and return early, so the buff
		// cleanup below never runs for them.
		if (m_iVnum == 1106 || m_iVnum == 1107) {
			if (gameEnd) {
				this.gameObject.SetActive(false);
				return;
			}
		}


		if (anim.currentAnimation == AnimState.run.GetName() || anim.currentAnimation == AnimState.run_active.GetName()) {
			baseAnimState = AnimState.stand;
		}
		
	
		InitBuff();
		//초기화. 

		if (gameEnd) {
			// Transform characters cancel their transformation at game end; between rounds only
			// character 206 does.
			TransformCharObj tObj = this as TransformCharObj;
			if (tObj != null) {
				tObj.ChangeCancel();
			}
		} else {
			if (m_iVnum == 206) {
				TransformCharObj tObj = this as TransformCharObj;
				if (tObj != null) {
					tObj.ChangeCancel();
				}
			}
		}
		if (m_iVnum == 202) {
			ArcaneObj rayobj = this as ArcaneObj;
			if (rayobj.orbRemmoveAction != null && rayobj.orbRemmoveAction.Target != null) {
				rayobj.orbRemmoveAction();
			}
		} else if (m_iVnum == 8) {
			MikaObj rayobj = this as MikaObj;
			if (rayobj != null) {
				rayobj.OnRelease();
			}
		} else if (m_iVnum == 16) {
			RokTauObj rayobj = this as RokTauObj;
			if (rayobj != null) {
				rayobj.OnRelease();
			}
		} else if (m_iVnum == 208) {
			GlaurungObj rayobj = this as GlaurungObj;
			if (rayobj != null) {
				rayobj.glaurungFinal = false;
			}
		}

		// Walks the list backwards, so removals made by RemoveBuff or DeleteBuff do not shift
		// entries not yet visited. Permanent buffs are kept in both branches.
		for (int i = buffAttrList.Count - 1; i >= 0; i--) {
			if (this.buffAttrList [i] is iRemoveAbleBuff) {
				iRemoveAbleBuff attb = this.buffAttrList [i] as iRemoveAbleBuff;
				if (this.buffAttrList [i].isPermanent == false) {
					attb.RemoveBuff ();
				}
			} else {
				if (this.buffAttrList [i].isPermanent == false) {
					this.buffAttrList [i].DeleteBuff ();
				}
			}
		}
	}

	/// <summary>
	/// Replaces Heroinfo with the AI's round-start result.
	/// </summary>
	public void SetHeroinfo()
	{
		Heroinfo = ai_obj.OnRoundInit(GetHeroInfo());
	}

	public virtual void OnNextRoundAwake()
	{
		//회전값을 다시 앞으로 돌린다.
		transform.localRotation = Quaternion.Euler (0, 90f, 0);
	}

	/// <summary>
	/// Re-enables shakeTrans before the victory coroutine starts, since OnHide may have turned it
	/// off.
	/// </summary>
	public virtual void VictroyAnim(int iPos, bool bVictorySnd = false)
	{
		if (shakeTrans != null) {
			shakeTrans.gameObject.SetActive(true);
		}
		StartCoroutine(CoVictoryApply(iPos, bVictorySnd));
	}
}
