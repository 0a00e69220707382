/*
 * Resolves combat for a battle unit. SkillProcess turns a skill into hits in one of two ways: it
 * hands the targets to a bullet shooter with SetAttackHit or SetSkillHit as the callback, or it
 * calls those methods directly. The hit methods roll dodge, split off critical damage and apply it
 * through AddHp. They also award mana, life steal and kill counts, refresh the target's AI info
 * and play hit effects and sounds. Heals and damage over time first sum bonuses from buff
 * attributes, then change HP. Death coroutines remove the HUD and buff objects, wait for the
 * animation and a dissolve fade, then take the unit out of BattleMgr's player or monster list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LitJson;

public partial class CharObj : MonoBehaviour
{
    protected virtual void SetFinalAnimationTargets(bool bFinalTarget, ProtoSkill skill)
    {
        // Only runs when this unit is not itself the final-animation target, and only for player
        // units or in Arena and HeroStory stages. Each other living unit in the skill's object
        // list then plays its final animation; null, dead and self entries are skipped.
        if (bFinalTarget == false)
        {
            if (IsPlayer() ||
                EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena
                || EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
            {
                for (int i = 0; i < skill.objList.Count; i++)
                {
                    if (skill.objList[i] == null || skill.objList[i].IsDead())
                        continue;

                    if (skill.objList[i] == this)
                        continue;

                    skill.objList[i].FinalAnimation(0.0f, true, true, false);
                }
            }
        }
    }

    protected void SetBaseAnim(AnimState state)
    {
        baseAnimState = state;
    }

    public bool IsDead()
    {
        // A revive target never counts as dead, even at zero HP. Otherwise HP at or below 0.001
        // counts as dead, so tiny float remainders left by damage math do not keep a unit alive.
        if (this.IsReviveTarget)
            return false;

        if (Hp <= 0.001f)
            return true;

        return false;
    }

    protected void AiStartForMonster()
    {
        // Registers states 1, 2, 4 and 6. In each one, the second FSMState argument equals the
        // number of AddTransition calls that follow it (1, 3, 2 and 3).
        m_FSMMgr = new FSMMgr(1);

        FSMState state = new FSMState(1, 1);
        state.AddTransition(1, 2);
        m_FSMMgr.AddState(state);

        state = new FSMState(2, 3);
        state.AddTransition(2, 4);
        state.AddTransition(3, 5);
        state.AddTransition(4, 6);
        m_FSMMgr.AddState(state);

        state = new FSMState(4, 2);
        state.AddTransition(8, 6);
        state.AddTransition(9, 2);
        m_FSMMgr.AddState(state);

        state = new FSMState(6, 3);
        state.AddTransition(5, 2);
        state.AddTransition(6, 4);
        state.AddTransition(7, 5);
        m_FSMMgr.AddState(state);
    }

    public bool IsPlayer()
    {
        // Type 0 is a player and type 1 is a monster. Any other value is neither, so the
        // player-then-monster branches in the despawn coroutines skip list removal for it.
        if (baseObj.m_iObjType == 0)
            return true;
        return false;
    }

    public bool IsMonster()
    {
        if (baseObj.m_iObjType == 1)
            return true;
        return false;
    }

    public bool IsSummon()
    {
        // Either an owner or the bSummon flag makes a unit a summon. An ownerless summon therefore
        // still counts, and callers that credit an owner must also check ownerObj.
        if (ownerObj != null || bSummon)
            return true;

        return false;
    }

    public bool IsAvailable()
    {
        if (!IsDead())
            return true;
        return false;
    }

    // 기본 공격, 스킬 공격 모두 여기로 들어옴.최종 적을 결정하는 부분.
    public virtual void SkillProcess(ProtoSkill skill, int iEffectIdx)
    {
		if (skill == null)
            return;

        bool hasShooter = true;

		// Skill types not listed here, such as PASSIVE, stay None. They then get a shooter only if
		// shooterDic holds an entry under None.
		eShooterType shooterType = eShooterType.None;
		switch (skill.m_eSkillType)
		{
		case eSkillType.ACTIVE:
            shooterType = eShooterType.Active;
			break;
		case eSkillType.FINAL:
			shooterType = eShooterType.Final;
			break;
		case eSkillType.AUTO1:
			shooterType = eShooterType.Auto1;
			break;
		case eSkillType.AUTO2:
			shooterType = eShooterType.Auto2;
			break;
		case eSkillType.AUTO3:
			shooterType = eShooterType.Auto3;
			break;
		case eSkillType.ATTACK:
			shooterType = eShooterType.Attack;
			break;
		}

		BulletShooter theShooter = null;
		if (this.shooterDic.TryGetValue(shooterType, out theShooter) == false)
			hasShooter = false;

		if (BattleMgr.s_Instance != null)
		{
			// GetCaptivateList fills both lists for this skill type. Only the second one reaches
			// the shooter, and only for non-attack skills, so those bullets target it rather than
			// skill.objList.
			List<CharObj> shooterGRPList = new List<CharObj>();
			List<CharObj> shooterCaptivateyList = new List<CharObj>();
			GetCaptivateList(ref shooterGRPList, ref shooterCaptivateyList, skill.m_eSkillType);

			// The callbacks work on a copy of objList. An empty list ends processing here, which
			// also skips the effect fallback at the end.
			List<CharObj> hitUnitList = new List<CharObj>(skill.objList);
			if (hitUnitList.Count == 0)
				return;

			if (hasShooter)
			{
				switch (skill.m_eSkillType)
				{
				case eSkillType.ATTACK:
					if (m_iVnum == 1204)
						theShooter.freeAimPos = true;
					if (hitUnitList.Count > 0)
						theShooter.ShootBullet(this, skill.targetPos, hitUnitList, skill, SetAttackHit);
					break;
				default:
					if (hitUnitList.Count > 0)
						theShooter.ShootBullet(this, skill.targetPos, shooterCaptivateyList, skill, SetSkillHit);
					break;
				}

			}
			else
			{
				// Without a shooter, the hits land at once on every unit in the copied list.
				if ( skill.m_eSkillType == eSkillType.ATTACK )
					SetAttackHit(hitUnitList, skill );
				else
					SetSkillHit(hitUnitList, skill );
			}
		}
		else if (hasShooter)
		{
			// Outside a battle (no BattleMgr), the shooter only plays its viewer shot, with no
			// targets and no hit callback.
			theShooter.ShootBulletInViewer(this, null);
		}

        // The effect fallback runs for every skill without a shooter, whether or not a battle is
        // running.
        if (hasShooter == false)
        {
            this.EffectSkillProcess(skill, iEffectIdx);
        }
    }

    public void SetDotHit(float fDotDamage, CharObj attacker, bool bCritical = false)
    {
        int attLevel = attacker.baseObj.m_iHeroLevel;

        // Resistance is the base value plus each iResistCalculate buff's bonus, plus fAddResist
        // and fResistByParty.
        float vResist = this.baseObj.heroStatus.Resistance;
        float tempResist = 0f;
        for (int i = 0; i < buffAttrList.Count; ++i)
        {
            if (buffAttrList[i] is iResistCalculate)
            {
                float tempPlus = 0f;
                var buff = buffAttrList[i] as iResistCalculate;
                if (buff != null)
                    tempPlus = buff.CalcResist(this, vResist);
                tempResist += tempPlus;
            }
        }
        vResist += tempResist + fAddResist + this.fResistByParty;

        // Resistance reduction adds each iResistReduction buff's result, computed against the
        // attacker, to the base value.
        float resistReduction = this.baseObj.heroStatus.ResistReduction;
        float tempResistReduction = 0f;
        for (int i = 0; i < this.buffAttrList.Count; ++i)
        {
            iBuffAttribute buffatt = this.buffAttrList[i];
            if (buffatt is iResistReduction)
            {
                float resultTemp = 0f;
                var buff = buffatt as iResistReduction;
                if (buff != null)
                    resultTemp = buff.CalcResistReduction(attacker, resistReduction);
                tempResistReduction += resultTemp;
            }
        }
        resistReduction += tempResistReduction;

        fDotDamage = CalcDamageValue(fDotDamage, vResist, resistReduction, attLevel);
        // The three fractions are added to 1. For example, 100 damage with fractions summing to
        // -0.3 becomes 70.
        fDotDamage *= (1f + this.fGainAllDamageDecPer + this.fGainAbilityDamagePer + this.morgulaikAbilityDamageDecPer);

        // The sign is forced negative whatever AddDotHp returns, so HitDamage always holds the
        // dealt amount as a negative number.
        float resultDamage = -Mathf.Abs(AddDotHp(-fDotDamage, bCritical));

        // A summon's damage is credited to its owner. An ownerless summon records nothing.
        if (attacker.IsSummon())
        {
            if (attacker.ownerObj != null)
                attacker.ownerObj.activityRecord.HitDamage = resultDamage;
        }
        else
            attacker.activityRecord.HitDamage = resultDamage;

        this.Heroinfo = ai_obj.OnHit(GetHeroInfo());

        // Unlike the damage record, the kill always goes to the attacker itself, even when it is a
        // summon.
        if (IsDead())
        {
            SetDead(true);
            attacker.activityRecord.KillCount++;
        }
    }

    public void ChangeShaderMainScene()
    {
        // Swaps only the two toon shaders for their lobby variants, matched by exact shader name;
        // all other shaders stay as they are.
        for (int i = 0; i < mySkinnedMeshRenderer.Length; ++i)
        {
            SkinnedMeshRenderer r = mySkinnedMeshRenderer[i];
            for (int j = 0; j < r.materials.Length; ++j)
            {
                if (r.materials[j].shader.name == "Toon/Toon")
                {
                    r.materials[j].shader = Shader.Find("Toon/Toon_Loby");
                }
                else if (r.materials[j].shader.name == "Toon/OutLine")
                {
                    r.materials[j].shader = Shader.Find("Toon/OutLine_Loby");
                }
            }
        }
    }


    IEnumerator CoDeSpawn()
    {
        // Outside GoldenIslands the HUD is destroyed right away. In GoldenIslands only players and
        // summoned monsters lose it here; other monsters keep it until after the fade.
        if (EpicTales.s_Instance.stageInfo.stageType != eStageType.GoldenIslands)
        {
            if (myHud)
            {
                DestroyObject(myHud.gameObject);
            }
        }
        else
        {
            // 골든 아일랜드에서는 소환형 몬스터 일경우는 따로 HP를 표현해주지 않으며 summon 속성에 id가 같으면 더이상 생성해주지 않음.
            if (IsPlayer())
            {
                if (myHud)
                {
                    DestroyObject(myHud.gameObject);
                }
            }
            else if (IsMonster() && IsSummon())
            {
                if (myHud)
                {
                    DestroyObject(myHud.gameObject);
                }
            }

            // Hides the multiply-point text on any HUD that is still present.
            if (myHud != null && myHud.myMultiplyPointText != null)
                myHud.myMultiplyPointText.gameObject.SetActive(false);
        }
        if (myBuff)
        {
            DestroyObject(myBuff.gameObject);
        }

        yield return null;

        // Leaves the owner's summon list one frame after the HUD and buff objects are destroyed.
        if (IsSummon() && ownerObj != null)
        {
            ownerObj.summonList.Remove(this);
        }
        // The default wait is one second. Units 1207 and 3281 skip both this wait and any
        // remaining animation time.
        float delayTime = 1.0f;
        if (m_iVnum == 1207)                // 가젤(갑옷에 의해 광역 데미지받아 죽은것일 경우). 딜레이 1초 없이 사라지도록 처리.
        {
            delayTime = 0.0f;
            m_fPlayAniTime = 0.0f;
        }
        if (m_iVnum == 3281)        // 유령함
        {
            delayTime = 0.0f;
            m_fPlayAniTime = 0.0f;
        }

        yield return new WaitForSeconds(delayTime);

        // m_fPlayAniTime counts down by frame time, so the death animation finishes before the
        // dissolve starts.
        while (m_fPlayAniTime > 0)
        {
            m_fPlayAniTime -= Time.deltaTime;
            yield return null;
        }
        this.shadowTransHide();

        // The unit stays in BattleMgr's list until the fade coroutine has completed.
        yield return StartCoroutine(DissolveUtility.ApplyDissolveFadeOut(this));

        if (IsPlayer())
        {
            BattleMgr.s_Instance.arrPlayerList.Remove(this);
        }
        else if (IsMonster())
        {
            BattleMgr.s_Instance.arrMonsterList.Remove(this);
        }

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
        {
            // 골든 아일랜드 일경우에는 Player일시 Object를 없애지 않으면서 다음 영웅을 생성시켜줌.
            if (IsPlayer() && !IsSummon())
            {
                // In GoldenIslands a dead non-summon player is replaced unless the battle has
                // finished. The coroutine waits until the final-skill timer reaches zero, then
                // requests a new hero with the same number.
                if (!BattleMgr.s_Instance.IsFinish())
                {
                    while (BattleMgr.s_Instance.m_iFinalSkillTime > 0f)
                        yield return null;

                    BattleMgr.s_Instance.RequestNewHero(m_iVnum);
                }
            }
            else if (IsMonster() && !IsSummon())
            {
                if (myHud)
                {
                    DestroyObject(myHud.gameObject);
                }
            }
        }

        // Non-summon players are only deactivated, so their GameObject survives. All other units
        // are destroyed.
        if (IsPlayer() && !IsSummon())
        {
            gameObject.SetActive(false);
        }
        else
        {
            DestroyObject(this.gameObject);
        }
    }

    /// <summary>
    /// Waits one frame and the remaining animation time, then removes the unit from its list. The
    /// HUD, the buff object and the GameObject are all kept.
    /// </summary>
    IEnumerator CoReviveDeSpawn()
    {
        yield return null;
        while (m_fPlayAniTime > 0)
        {
            m_fPlayAniTime -= Time.deltaTime;
            yield return null;
        }

        if (IsPlayer())
        {
            BattleMgr.s_Instance.arrPlayerList.Remove(this);
        }
        else if (IsMonster())
        {
            BattleMgr.s_Instance.arrMonsterList.Remove(this);
        }
    }

    /// <summary>
    /// Removes the HUD and buff objects at once, with no delay and no animation wait. After the
    /// fade the GameObject is always destroyed, even for a player-type unit.
    /// </summary>
    IEnumerator CoSummonDeSpawn()
    {
        if (myHud)
        {
            DestroyObject(myHud.gameObject);
        }
        if (myBuff)
        {
            DestroyObject(myBuff.gameObject);
        }
        yield return null;

        if (IsSummon() && ownerObj != null)
        {
            ownerObj.summonList.Remove(this);
        }

        yield return StartCoroutine(DissolveUtility.ApplyDissolveFadeOut(this));

        if (IsPlayer())
        {
            BattleMgr.s_Instance.arrPlayerList.Remove(this);
        }
        else if (IsMonster())
        {
            BattleMgr.s_Instance.arrMonsterList.Remove(this);
        }
        DestroyObject(this.gameObject);
    }

    public void setCharObjectColor(Color _color)
    {
        // Only materials using Toon/Toon are tinted.
        List<Material> toonMats = new List<Material>();
        for (int i = 0; i < mySkinnedMeshRenderer.Length; ++i)
        {
            SkinnedMeshRenderer r = mySkinnedMeshRenderer[i];
            for (int j = 0; j < r.materials.Length; ++j)
            {
                if (r.materials[j].shader.name == "Toon/Toon")
                {
                    toonMats.Add(r.materials[j]);
                }
            }
        }

        for (int i = 0; i < toonMats.Count; i++)
        {
            Material mat = toonMats[i];
            mat.SetColor("_BuffColor", _color);
            // Exactly black sets _Grayscale to 0; any other color sets it to 1.
            if (_color == Color.black)
            {
                mat.SetFloat("_Grayscale", 0.0f);
            }
            else
            {
                mat.SetFloat("_Grayscale", 1.0f);
            }

        }



    }


    public virtual void SetHeal(CharObj healer, ProtoSkill skill, float fAddHp = 0f)
    {
        // Summons without bHeal take no heals. Dead healers, dead targets and deported targets are
        // also ignored.
        if (IsSummon() && !summonData.bHeal)
            return;

        if (healer.IsDead() || this.IsDead() ||
            this.isDeportation)
            return;
        // Heal from a summon counts as the owner's heal for buffs and records. An ownerless summon
        // stays the healer.
        if (healer.IsSummon() && healer.ownerObj != null)
            healer = healer.ownerObj;

        // Under heal disturbance the heal is skipped and only a HUD text is shown.
        if (this.isOnHealDisturb)
        {
            if (isOnHealDisturb)
                myHud.AddText(Translation.GetStr(2001), Color.white);
            return;
        }

        // The total is val[0], plus fAddHp, plus the healer's iAbilityCalculate bonuses, plus the
        // iHealPowerCalculate bonuses of both healer and target, plus the healer's AbilityPower.
        float skillApplyValue = skill.skillinfo.val[0];
        float baseTo_AbilityPowerPlus = 0;
        float addedAbilityPlus = 0;
        for (int i = 0; i < healer.buffAttrList.Count; ++i)
        {
            if (healer.buffAttrList[i] is iAbilityCalculate)
            {
                float plusValue = 0f;
                var buff = healer.buffAttrList[i] as iAbilityCalculate;
                if (buff != null)
                    plusValue = buff.CalcAbility(this, healer.baseObj.heroStatus.AbilityPower);
                baseTo_AbilityPowerPlus += plusValue;
            }

            if (healer.buffAttrList[i] is iHealPowerCalculate)
            {
                float healTemp = 0f;
                var buff = healer.buffAttrList[i] as iHealPowerCalculate;
                if (buff != null)
                    healTemp = buff.CalcHealPower(healer, this, skillApplyValue);
                addedAbilityPlus += healTemp;
            }
        }
        for (int i = 0; i < this.buffAttrList.Count; ++i)
        {
            if (this.buffAttrList[i] is iHealPowerCalculate)
            {
                float healTemp2 = 0f;
                var buff = this.buffAttrList[i] as iHealPowerCalculate;
                if (buff != null)
                    healTemp2 = buff.CalcHealPower(healer, this, skillApplyValue);

                // On a self-heal the healer loop has already covered this list, so positive
                // bonuses are skipped to avoid counting them twice. Negative ones are still added.
                if (healer == this && healTemp2 > 0)
                    continue;

                addedAbilityPlus += healTemp2;
            }
        }

        skillApplyValue += fAddHp + baseTo_AbilityPowerPlus + addedAbilityPlus + healer.baseObj.heroStatus.AbilityPower;
        // A timed skill is spread over its duration: a total of 300 with time 3 gives 100 per
        // call. Otherwise the total is divided by m_fDamageDiv when that is positive.
        if (skill.skillinfo.time > 0.0f)
            skillApplyValue = skillApplyValue / skill.skillinfo.time;
        else if (skill.m_fDamageDiv > 0f)
            skillApplyValue = skillApplyValue / skill.m_fDamageDiv;

        // fHpHealInc is a percentage: 20 gives ×1.2. A positive fHealAmountChange then scales the
        // result by its own percentage, so 100 becomes 120 and then 60 at 50.
        skillApplyValue *= (1f+(this.fHpHealInc / 100f));
        if (fHealAmountChange > 0f)
            skillApplyValue *= (fHealAmountChange / 100f);

        AddHp(healer, skillApplyValue);
        // HealAmount records the computed value, not what AddHp actually restored.
        healer.activityRecord.HealAmount += skillApplyValue;

        // Skills without an effect player use the default heal VFX.
        if (skill.effectPlayer == null)
            CreateVFX("Skill/FX_Heal_01", 3.0f, true);
        else
            EffectHitProcess(this, skill);
    }

    /// <summary>
    /// Heals a flat amount. There are no buff bonuses and no redirection from summon to owner.
    /// </summary>
    public virtual void SetHeal(CharObj healer, float amount, float fAddHp = 0f)
    {
        if (IsSummon() && !summonData.bHeal)
            return;

        if (healer.IsDead() || this.IsDead() ||
            this.isDeportation)
            return;

        if (isOnHealDisturb)
        {
            if (isOnHealDisturb)
                myHud.AddText(Translation.GetStr(2001), Color.white);
        }
        else
        {
            amount *= (1f + (this.fHpHealInc / 100f));
            // When fHealAmountChange applies, death is checked after the change and HealAmount is
            // not updated. Otherwise the unscaled amount is recorded.
            if (fHealAmountChange > 0f)
            {
                var healValue = amount * (fHealAmountChange / 100f);
                AddHp(healer, healValue);
                if (IsDead())
                {
                    SetDead(true);
                }
            }
            else
            {
                AddHp(healer, amount);
                healer.activityRecord.HealAmount += amount;
            }
            CreateVFX("Skill/FX_Heal_01", 3.0f, true);
        }
    }



    protected virtual bool CheckDodge(float dodgeValue, float hitValue)
    {
        // Random.Range with floats includes both ends, so a roll of exactly 0 dodges even at 0%
        // chance.
        float dodge = UnityEngine.Random.Range(0f, 100f);
        // The chance is the dodge-minus-hit gap divided by this unit's level; in SetAttackHit that
        // is the attacker. For example, dodge 300, hit 100 and level 10 give 20%. The result is
        // clamped to 0–25%.
        float nowDodge = (dodgeValue - hitValue) / this.baseObj.m_iHeroLevel;

        nowDodge = Mathf.Clamp(nowDodge, 0f, 25f);

        if (dodge <= nowDodge)
            return true;

        return false;
    }

    protected virtual bool CheckCritical(CharObj hitTarget, float criticalPer)
    {
        // A critical happens on a successful criticalPer roll, a forced critical, or a weak
        // target. The target's criticalResistPer roll can then cancel any of them, forced ones
        // included.
        if (IsEffectResist(criticalPer) || this.bForcedCritical || hitTarget.bWeakCritical)
        {
            if (IsEffectResist(hitTarget.criticalResistPer))
            {
                return false;
            }
            return true;
        }

        return false;
    }

    public virtual bool SetAttackHit(List<CharObj> enemyList, ProtoSkill skill)
    {
        if (IsDead())
            return false;

        // Each attack call spends one multiply point. At 1 the counter text is hidden; above 1 it
        // shows the new value.
        if (mulPoint > 1)
        {
            mulPoint--;
            if (mulPoint == 1)
                myHud.myMultiplyPointText.gameObject.SetActive(false);
            else
                myHud.AddMulPointText(mulPoint);
        }

        float chgManaRate = 0.15f;
        //	유닛이 죽으면서 마나 주입
        for (int i = 0; i < enemyList.Count; i++)
        {
            // In Abyss only the first entry is hit, unless this unit is the abyss boss.
            if (bAbyssBoss == false && EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && i > 0) break;
            if (enemyList[i] == null)
                continue;

            if (enemyList[i].invincible) continue;    // 무적 상태일때는 데미지를 받지 않음. 메뉴전투 안드로메다 영혼등.

            float attack_dmg = 0.0f;
            float final_dmg = 0.0f;
            float hitManaRate = 0f;
            float lastHp = 0.0f;

            CharObj hitTarget = enemyList[i];
            if (hitTarget == null || hitTarget.IsDead())
                continue;

            // A dummy monster takes the hit on behalf of the first unit in m_EnemyCharList.
            if (hitTarget.bDummyMon == true)
            {
                hitTarget = BattleMgr.s_Instance.m_EnemyCharList[0];
                if (hitTarget == null || hitTarget.IsDead())
                    continue;
            }

            lastHp = hitTarget.Hp;

            //공격자. ---------------
            float hitPlus = 0f;
            for (int j = 0; j < buffAttrList.Count; ++j)
            {
                if (buffAttrList[j] is iHitAccuracyCacluate)
                {
                    float val = 0f;
                    var buff = buffAttrList[j] as iHitAccuracyCacluate;
                    if (buff != null)
                        val = buff.CalcHit(hitTarget, baseObj.heroStatus.Hit);
                    hitPlus += val;
                }
            }
            //타겟. ------------------
            float dodgePlus = 0f;
            for (int j = 0; j < hitTarget.buffAttrList.Count; ++j)
            {
                if (hitTarget.buffAttrList[j] is iDodgeAccuracyCacluate)
                {
                    float val = 0f;
                    var buff = hitTarget.buffAttrList[j] as iDodgeAccuracyCacluate;
                    if (buff != null)
                        val = buff.CalcDodge(this, hitTarget.baseObj.heroStatus.Dodge);
                    dodgePlus += val;
                }
            }
            //--------------

            float hitValue = this.baseObj.heroStatus.Hit + this.fHitByParty + hitPlus;
            // Dodge is clamped to 1–2500, whatever its buffs add.
            float dodgeValue = hitTarget.baseObj.heroStatus.Dodge + hitTarget.fDodgeByParty + dodgePlus;
            dodgeValue = Mathf.Clamp(dodgeValue, 1f, 2500f);

            // When the target's notify action returns true, the hit becomes a dodge without any
            // roll.
            if (hitTarget.hitNotifyAction != null && hitTarget.hitNotifyAction(this, enemyList) == true) // 적이 맞기 전에 알림이 필요할때 
            {
                final_dmg = hitTarget.DoDodge();
                continue;
            }
            else
            {
                if (CheckDodge(dodgeValue, hitValue))
                {
                    final_dmg = hitTarget.DoDodge();
                    continue;
                }
            }

            float criticalPart = 0f;
            // criticalPart is the critical share of the total. For example, 200 damage at 0.25
            // splits into 50 critical and 150 normal, and AddHp receives the two parts separately.
            attack_dmg = GetNormalDamage(hitTarget, baseObj.heroStatus.AttackDamage, out criticalPart);

            if (attack_dmg == 0f && hitTarget is AngryMustacheObj || attack_dmg == 0f && hitTarget is MarioObj)   // 앵그리수염 먼저 죽은 경우 실행.
            {
                skill.effectPlayer.PlayHitEffect(hitTarget);
                hitTarget.myHud.AddText(Translation.GetStr(10233), Color.white);
                continue;
            }

            float criticalValue = attack_dmg * criticalPart;
            attack_dmg -= criticalValue;

            final_dmg = Mathf.Abs(hitTarget.AddHp(this, -attack_dmg, -criticalValue));

            {
                if ((baseObj.heroStatus.HPSteal + this.fAddHpSteal) > 0)
                {
                    // Steal is capped by the damage dealt, and this unit is healed once, by what
                    // StealHp drains of that amount.
                    float stole = Mathf.Min((baseObj.heroStatus.HPSteal + this.fAddHpSteal), final_dmg);
                    // StealHp is called on the list entry. That differs from hitTarget when a
                    // dummy monster was redirected.
                    float steal = enemyList[i].StealHp(stole, false);

                    AddHp(this, steal);
                }
            }

            hitTarget.Heroinfo = hitTarget.GetCharAI().OnHit(hitTarget.GetHeroInfo());

            if (final_dmg > 0 && hitTarget.bAbyssBoss)
            {
                if (baseObj.m_eBattleType == eBattleType.Short)
                    AddManaHitTick(eBattleType.Short);

                hitTarget.StartCoroutine(hitTarget.HitColorApply());
                // Damage that pushes HP below its lowest recorded value gives full mana weight;
                // damage within HP that was healed back gives half. For example, with MaxHp 1000,
                // recordMinHp 800, lastHp 900 and new Hp 700, the rate is (100 + 100/2) / 1000 =
                // 0.15, and recordMinHp becomes 700.
                hitManaRate = (Mathf.Max(hitTarget.recordMinHp - hitTarget.Hp, 0) + ((lastHp - Mathf.Max(hitTarget.recordMinHp, hitTarget.Hp)) / 2)) / hitTarget.MaxHp;
                hitTarget.recordMinHp = Mathf.Min(hitTarget.recordMinHp, hitTarget.Hp);
                hitTarget.AddMana(hitTarget.GainManaValueByToTMana(hitManaRate));
            }
            else if (final_dmg > 0 && m_MainTarget == hitTarget )
            {
                if (baseObj.m_eBattleType == eBattleType.Short)
                    AddManaHitTick(eBattleType.Short);

                hitManaRate = (Mathf.Max(hitTarget.recordMinHp - hitTarget.Hp, 0) + ((lastHp - Mathf.Max(hitTarget.recordMinHp, hitTarget.Hp)) / 2)) / hitTarget.MaxHp;
                hitTarget.recordMinHp = Mathf.Min(hitTarget.recordMinHp, hitTarget.Hp);
                hitTarget.AddMana(hitTarget.GainManaValueByToTMana(hitManaRate));
            }
            else if (bAbyssBoss)
            {
                if (baseObj.m_eBattleType == eBattleType.Short)
                    AddManaHitTick(eBattleType.Short);

                hitManaRate = (Mathf.Max(hitTarget.recordMinHp - hitTarget.Hp, 0) + ((lastHp - Mathf.Max(hitTarget.recordMinHp, hitTarget.Hp)) / 2)) / hitTarget.MaxHp;
                hitTarget.recordMinHp = Mathf.Min(hitTarget.recordMinHp, hitTarget.Hp);
                hitTarget.AddMana(hitTarget.GainManaValueByToTMana(hitManaRate));

                SetEffectApply(skill, hitTarget);
            }

            if (hitTarget.IsDead())
            {
                hitTarget.SetDead(true);
                // Kills by owned summons go to the owner. Only the first kill in this call gives
                // the attacker mana, at rate 0.15.
                if (IsSummon() && ownerObj != null)
                    ownerObj.activityRecord.KillCount++;
                else
                    activityRecord.KillCount++;

                AddMana(GainManaValue(chgManaRate));
                chgManaRate = 0f;
            }
            else
            {
                // A damaging summon with unit number 1019 strips the target's first removable
                // non-debuff buff, then clears the buff icons.
                if (final_dmg > 0 && IsSummon() && m_iVnum == 1019)
                {
                    for (int j = 0; j < hitTarget.buffAttrList.Count; ++j)
                    {
                        if (hitTarget.buffAttrList[j] is iRemoveAbleBuff && hitTarget.buffAttrList[j].isDebuff == false)
                        {
                            var buff = hitTarget.buffAttrList[j] as iRemoveAbleBuff;
                            if (buff == null)
                                continue;

                            buff.RemoveBuff();

                            // 해당 캐릭터에 부폐되어있는 버프 아이콘 초기화 시켜줌.
                            // 스킬 상속버프에 대한 처리로 원래 char obj에 강하게 안붙도록(버프자체의 차이)
                            hitTarget.myBuff.ClearAttr(false);

                            break;
                        }
                    }
                }
                SetEffectApply(skill, hitTarget);
            }

            // Against non-boss Abyss targets the effect plays on the list entry rather than on the
            // redirected target.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && !bAbyssBoss) // 어비스면 효과 하나만 나오도록.
                EffectHitProcess(enemyList[i], skill);
            else
                EffectHitProcess(hitTarget, skill);

            if (final_dmg > 0)
            {
                hitTarget.StartCoroutine(hitTarget.HitApply());
            }

            if (hitTarget.m_SoundPlayer != null && m_SoundPlayer != null)
            {
                EpicTales.s_Instance.m_audioBoxMgr.Sound_Hit(m_SoundPlayer.GetHitSoundClip(skill.m_iVnum));
            }
        }

        // The attacker's own death is checked after all hits, and false is returned if it died.
        if (IsDead())
        {
            SetDead(true);
            return false;
        }

        return true;
    }

    public virtual bool SetSkillHit(List<CharObj> enemyList, ProtoSkill skill)
    {
        if (IsDead())
            return false;
        
        // The final-skill critical buff is cast before any target is processed.
        if (enemyList.Count > 0)
            HitFinalCritical(skill);

        float chgManaRate = 0.15f;
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (bAbyssBoss == false && EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && i > 0)
                break;

            //SP공격에는 제대로 반응을 못해서 추가
            if (enemyList[i] == null)
                continue;

            if (enemyList[i].invincible) continue;    // 무적 상태일때는 데미지를 받지 않음. 메뉴전투 안드로메다 영혼등.

            float attack_dmg = 0.0f;
            float final_dmg = 0.0f;
            float addMana = 0f;
            float hitManaRate = 0f;
            float lastHp = 0.0f;
            bool EffectOn = false;
            bool canAvoid = false;

            CharObj hitTarget = enemyList[i];
            if (hitTarget == null || hitTarget.IsDead())
                continue;

            if (hitTarget.bDummyMon == true)
            {
                hitTarget = BattleMgr.s_Instance.m_EnemyCharList[0];
            }
            if (IsActiveChar(hitTarget) == false) continue;

            // Dmg 구하기..
            lastHp = hitTarget.Hp;

            float skillDmg = skill.skillinfo.damage;

            // A positive tempDamage overrides the skill damage for this one call; it is reset to 0
            // after the loop.
            if (skill.skillinfo.tempDamage > 0)
                skillDmg = skill.skillinfo.tempDamage;
           
            // skillDmg 데미지가 있을때만 
            if (skillDmg > 0)
            {
                float criticalPart = 0f;
                Boolean criticalShow = false;
                // When a final skill is blocked by the target's notify action, the damage is still
                // calculated and shown on the HUD, but it is not applied.
                if (hitTarget.hitOnFinalSkillNotifyAction != null && skill.m_eSkillType == eSkillType.FINAL &&
                    hitTarget.hitOnFinalSkillNotifyAction(hitTarget, enemyList) == EVENT_BLOCK) // 적이 맞기 전에 알림이 필요할때 
                {
                    canAvoid = true;
                }

                attack_dmg = GetSkillDamage(hitTarget, skill, skillDmg, skill.m_fDamageDiv, out criticalPart, out criticalShow);

                if (attack_dmg == 0f && hitTarget is AngryMustacheObj || attack_dmg == 0f && hitTarget is MarioObj)   // 앵그리수염 먼저 죽은 경우 실행.
                {
                    skill.effectPlayer.PlayHitEffect(hitTarget);
                    hitTarget.myHud.AddText(Translation.GetStr(10233), Color.white);
                    continue;
                }

                float criticalValue = attack_dmg * criticalPart;
                attack_dmg -= criticalValue;

                if (bAbyssBoss)
                {
                    // Each touch the abyss boss has used cuts its damage by 10%. For example, 3
                    // used touches give ×0.7.
                    float tCount = iAbyssInitTouchGage - iAbyssTouchGage;
                    attack_dmg *= (1f - (tCount * 0.1f));
                }

                if (canAvoid)
                {
                    hitTarget.DrawHud(false, attack_dmg, criticalValue);
                }
                else
                {
                    final_dmg = Mathf.Abs(hitTarget.AddHp(this, -attack_dmg, -criticalValue));
                    hitTarget.Heroinfo = hitTarget.GetCharAI().OnHit(hitTarget.GetHeroInfo());
                }
            }

            if (final_dmg > 0 && hitTarget.bAbyssBoss)
            {
                // skillSideEffectsToken limits this one mana point: it is granted only while the
                // token allows it, and then the token is blocked.
                if (skill.m_eSkillType != eSkillType.FINAL && skill.m_eSkillType != eSkillType.PASSIVE)
                {
                    if (skillSideEffectsToken.IsExecute())
                    {
                        addMana = GainManaValue(1);
                        AddMana(addMana);
                        skillSideEffectsToken.SetBolckToken();
                    }
                }
            }
            else if (final_dmg > 0 && m_MainTarget == hitTarget && skill.m_eSkillType != eSkillType.FINAL && skill.m_eSkillType != eSkillType.PASSIVE)
            {
                if (skillSideEffectsToken.IsExecute())
                {
                    addMana = GainManaValue(1);
                    AddMana(addMana);
                    skillSideEffectsToken.SetBolckToken();
                }

                // Uses the same full/half mana weighting as attack hits, but only for the main
                // target of non-final, non-passive skills.
                hitManaRate = (Mathf.Max(hitTarget.recordMinHp - hitTarget.Hp, 0) + ((lastHp - Mathf.Max(hitTarget.recordMinHp, hitTarget.Hp)) / 2)) / hitTarget.MaxHp;
                hitTarget.recordMinHp = Mathf.Min(hitTarget.recordMinHp, hitTarget.Hp);
                hitTarget.AddMana(hitTarget.GainManaValueByToTMana(hitManaRate));
            }

            // Final skills give no kill mana. Otherwise only the first kill in the call gives it.
            if (hitTarget.IsDead() && skill.m_eSkillType != eSkillType.FINAL)
            {
                AddMana(GainManaValue(chgManaRate));
                chgManaRate = 0f;
            }

            if (final_dmg > 0 && hitTarget.bAbyssBoss)
            {
                hitTarget.StartCoroutine(hitTarget.HitColorApply());
            }

            if (hitTarget.IsDead())
            {
                hitTarget.SetDead(true);
                if (IsSummon() && ownerObj != null)
                    ownerObj.activityRecord.KillCount++;
                else
                    activityRecord.KillCount++;
            }
            else
            {
                // Effects are applied only to living targets that took damage.
                if (final_dmg > 0)
                    SetEffectApply(skill, hitTarget);
            }

            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && !bAbyssBoss) // 어비스면 효과 하나만 나오도록.
                EffectHitProcess(enemyList[i], skill);
            else
                EffectHitProcess(hitTarget, skill);

            if (EffectOn == true || final_dmg > 0)
            {
                // Region buff skills get no hit reaction. Final skills also play the final hit
                // reaction.
                if (skill.skillinfo.buffType != eBuffType.Region && skill.skillinfo.buffType2 != eBuffType.Region)
                {
                    hitTarget.StartCoroutine(hitTarget.HitApply());
                }

                if (skill.m_eSkillType == eSkillType.FINAL && skill.skillinfo.buffType != eBuffType.Region && skill.skillinfo.buffType2 != eBuffType.Region)
                {
                    hitTarget.StartCoroutine(hitTarget.FinalHitApply());
                }
            }


            if (hitTarget.m_SoundPlayer != null && m_SoundPlayer != null)
            {
                EpicTales.s_Instance.m_audioBoxMgr.Sound_Hit(m_SoundPlayer.GetHitSoundClip(skill.m_iVnum));
            }

            if (IsDead())
            {
                hitTarget.activityRecord.KillCount++;
            }
        }

        // Clears the one-call damage override.
        skill.skillinfo.tempDamage = 0;

        if (IsDead())
        {
            SetDead(true);
            return false;
        }

        return true;
    }

    protected virtual void HitFinalCritical(ProtoSkill skill)
    {
        // A nonzero maxRatio on a final skill casts FinalCriticalDmgInc on this unit, with this
        // unit as both caster and target.
        if (skill.m_eSkillType == eSkillType.FINAL && maxRatio != 0)
        {
            FinalCriticalDmgInc.CastBuffTo(maxRatio, this, this);
        }
    }
}
