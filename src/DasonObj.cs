/*
 * Runs a character built around a dark-energy count held by a passive buff it puts on itself. Each
 * AUTO1 hit and each final skill either casts that buff at one stack or adds a stack, up to four.
 * When the passive is learned, each stack raises the character's MaxHp and armor. AUTO2 damage and
 * the final's life-steal percentage grow with the stack count, and the final's healing is capped
 * at 15% of MaxHp. On start, living allies get a party buff that works on fAddMaxHp.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DasonObj : CharObj
{
    private int DarkEnergyStack;
    /// <summary>
    /// The only passive buff on this character. It is null until the first AUTO1 or final hit, and
    /// is replaced once its stack has dropped to 0.
    /// </summary>
    private DasonPassiveBuff darkEnergyBuff = null;
    /// <summary>
    /// Copied from maxRatio when the final fires, and read in DasonFinal.
    /// </summary>
    private float finishCriticalRate;

    public DasonObj()
        : base()
    {

    }

    override public void Start()
    {
        base.Start();

        if (BattleMgr.s_Instance == null)
            return;

        DasonLeader(); // 파티 스킬 적용
    }

    override public void SkillProcess(ProtoSkill skill, int iEffectIdx)
    {
        if (skill == null)
            return;

        bool shooterExist = true;
        if (BattleMgr.s_Instance != null) //개발
        {

            BulletShooter bulletShooter = null;
            if (!shooterDic.TryGetValue(GetShooterTypeBySkill(skill), out bulletShooter))
            {
                shooterExist = false;
            }

            List<CharObj> hitTargets = new List<CharObj>();		//hit 타겟으로 설정될 몬스터 리스트
            List<CharObj> captiTargets = new List<CharObj>();	//Captivate 적용 대상

            GetCaptivateList(ref hitTargets, ref captiTargets, skill.m_eSkillType);

            List<CharObj> orgHitTargetList = new List<CharObj>(skill.objList);	//Hit 대상 리스트

            if (shooterExist)
            {
                // Default bullet target; the final may replace it with the stored targetPos when
                // that is not Vector3.zero.
                Vector3 bulletTargetPos = skill.targetPos;
                switch (skill.m_eSkillType)
                {
                    case eSkillType.FINAL:
                        {
                            finishCriticalRate = maxRatio;
                            // 최종 스킬 범위에 속하지 않는 대상은 누락될 가능성이 발생함으로 값이 저장되어 있으면 넣어줌. (디폴트값은 sceletonAnim 위치)
                            if (targetPos != Vector3.zero)
                                bulletTargetPos = targetPos;
                            // Both shooter cases pass captiTargets rather than the copied objList,
                            // so the captivate list decides who the bullet hits.
                            bulletShooter.ShootBulletByPOS((CharObj)this, bulletTargetPos, captiTargets, skill,
                                 new BulletShooter.HitTheyEventAction(DasonFinal));
                        }
                        break;

                    case eSkillType.AUTO2:
                        {
                            bulletShooter.ShootBulletByPOS((CharObj)this, bulletTargetPos, captiTargets, skill,
                                 new BulletShooter.HitTheyEventAction(SetAuto2Hit));
                        }
                        break;
                }
            }
            else
            {
                // 혹시나 발사체가 없는 스킬은 발사체 없이 데미지 처리..
                if (skill.m_eSkillType == eSkillType.ATTACK)
                {
                    SetAttackHit(orgHitTargetList, skill);
                }
                else if (skill.m_eSkillType == eSkillType.AUTO1)
                {
                    DasonAuto1(orgHitTargetList, skill);
                }
                else
                    SetSkillHit(orgHitTargetList, skill);
            }
        }
        else // 비전투씬 판단.
        {
            // mTeam 에서 character 타입별로 subMotion 동작처리. 
            eShooterType sType = eShooterType.None;
            // Outside battle only FINAL maps to a shooter type.
            switch (skill.m_eSkillType)
            {
                case eSkillType.FINAL:
                    sType = eShooterType.Final;
                    break;
            }

            BulletShooter bulletShooter = null;
            if (shooterDic.TryGetValue(sType, out bulletShooter))
            {
                bulletShooter.ShootBulletInViewer(this, null);
            }
            else
            {
                shooterExist = false;
            }

        }

        if (shooterExist == false)
        {
            if (skill == null)
                return;

            EffectSkillProcess(skill, iEffectIdx);
        }
    }

    /// <summary>
    /// Hits first, then steals life. The percentage is val[1] plus the hero's HPSteal and
    /// fAddHpSteal, and a positive result heals this character.
    /// </summary>
    void DasonAuto1(List<CharObj> enemyList, ProtoSkill skill)
    {
        SetSkillHit(enemyList, skill);

        float steal_hp = 0f;
        float steal_hp_per = skill.skillinfo.val[1];

        steal_hp = StealHp(enemyList, skill, steal_hp_per + baseObj.heroStatus.HPSteal + fAddHpSteal);
        if (steal_hp > 0f)
            AddHp(this, steal_hp);

        // 암흑에너지
        if (darkEnergyBuff == null || darkEnergyBuff.darkEnergyStack == 0)
        {
            darkEnergyBuff = DasonPassiveBuff.CastBuffTo(baseObj.GetSkill(eSkillType.PASSIVE), this, this);
        }
        else
        {
            darkEnergyBuff.IncreaseDarkEnergy();
        }
    }

    bool SetAuto2Hit(List<CharObj> enemyList, ProtoSkill skill)
    {
        if (darkEnergyBuff != null)
        {
            //강화된 피해 데미지 = 기본대미지 + 게이지당 증가량
            skill.skillinfo.tempDamage = skill.skillinfo.damage + skill.skillinfo.val[0] * darkEnergyBuff.darkEnergyStack;
        }

        bool retval = SetSkillHit(enemyList, skill);

        return retval;
    }

    /// <summary>
    /// Hit callback for the final bullet; it always returns true.
    /// </summary>
    bool DasonFinal(List<CharObj> enemyList, ProtoSkill skill)
    {
        float steal_hp = 0f;
        bool hasCri = false;
        if (finishCriticalRate > 0)
        {
            hasCri = true;
        }
        float add_per = 0f;
        if (darkEnergyBuff != null)
        {
            // Each stack adds val[1] to the steal percentage: val[0] of 10, val[1] of 5 and 2
            // stacks give 20 before HPSteal and fAddHpSteal are added.
            add_per = skill.skillinfo.val[1] * darkEnergyBuff.darkEnergyStack;
        }

        float steal_hp_per = skill.skillinfo.val[0] + add_per;
        steal_hp += StealHp(enemyList, skill, steal_hp_per + baseObj.heroStatus.HPSteal + fAddHpSteal);

        for (int i = 0; i < enemyList.Count; i++)
        {
            CharObj target = enemyList[i];
            // One drain effect plays per target, running from the target to this character.
            BulletShooter.ShootDrainVFX(null, target, this);
        }

        // Total healing is capped at 15% of MaxHp; for example, MaxHp 4000 limits it to 600.
        steal_hp = Mathf.Min(steal_hp, this.MaxHp * 0.15f);

        if (steal_hp > 0f)
            AddHp(this, steal_hp);

        // 암흑에너지
        if (darkEnergyBuff == null || darkEnergyBuff.darkEnergyStack == 0)
        {
            darkEnergyBuff = DasonPassiveBuff.CastBuffTo(baseObj.GetSkill(eSkillType.PASSIVE), this, this);
        }
        else
        {
            darkEnergyBuff.IncreaseDarkEnergy();
        }

        return true;
    }

    void DasonLeader()
    {
        ProtoSkill leaderSkill = baseObj.GetSkill(eSkillType.PARTY);
        if (leaderSkill == null || leaderSkill.learnSkill == false)
            return;

        List<CharObj> allyList = GetAllyPlayerList();

        for (int i = 0; i < allyList.Count; i++)
        {
            CharObj ally = allyList[i];
            // Null or dead allies are skipped.
            if (ally == null || ally.IsDead() == true)
                continue;

            DasonPartyBuff.CastBuffTo(leaderSkill, this, ally);
        }
    }
}

/// <summary>
/// Party buff applied through CompareAfterApply on the target's fAddMaxHp, returned only when that
/// call reports true. DasonLeader filters dead and null allies before calling it.
/// </summary>
[System.Serializable]
public class DasonPartyBuff : DevilTypePartyBuff
{
    private DasonPartyBuff(ProtoSkill _skill, CharObj _Caster, CharObj _effectedTarget)
        : base(_skill, _Caster, _effectedTarget)
    {
    }

    public static DasonPartyBuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
    {
        DasonPartyBuff buff = new DasonPartyBuff(skill, buffCaster, effectedTarget);
        if (buff.CompareAfterApply(skill, effectedTarget, ref effectedTarget.fAddMaxHp))
            return buff;
        else
            return null;
    }
}

/// <summary>
/// Permanent self-buff that counts dark energy from 0 to 4. Each stack adds incMaxHP to the
/// target's MaxHp and incArmor to its armor calculation, and RemoveBuff takes off one stack at a
/// time.
/// </summary>
[System.Serializable]
public class DasonPassiveBuff : VFXBuffAttribute, iArmorCalculate, iRemoveAbleBuff
{
    private ProtoSkill passiveSkill;
    private float incArmor = 0;
    private float incMaxHP = 0;
    /// <summary>
    /// Public so DasonObj can read the count for its damage and steal bonuses.
    /// </summary>
    public int darkEnergyStack = 0;
    private int _index = 1;

    protected DasonPassiveBuff(ProtoSkill _skill, CharObj _Caster, CharObj _effectedTarget)
        : base(_skill, _Caster, _effectedTarget)
    {
        vfxLifeTime = 0f;

        passiveSkill = _skill;
        isShowOnWorldPos = true;
        isDebuff = false;
        isPermanent = true;
        Caster = _Caster;
        effectedTarget = _effectedTarget;

        // An unlearned passive still stacks and swaps effects but adds no armor or MaxHp.
        if (_skill.learnSkill == true)
        {
            incArmor = buffData.mf_Value1;
            incMaxHP = buffData.mf_Value2;

        }
        else
        {
            incArmor = 0f;
            incMaxHP = 0f;
        }
    }

    public int BuffIndex { get { return _index; } }

    public static DasonPassiveBuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
    {
        if (effectedTarget == null || effectedTarget.IsDead() == true)
            return null;

        DasonPassiveBuff buff = new DasonPassiveBuff(skill, buffCaster, effectedTarget);
        buff.OnDrawBuff();
        // A new buff starts at 0 and is raised to 1 here, before it is attached to the target.
        buff.IncreaseDarkEnergy();
        effectedTarget.AddBuffAttr(buff);

        return buff;
    }

    public int IncreaseDarkEnergy()
    {
        // At 4 stacks nothing changes and 4 is returned.
        if (darkEnergyStack < 4)
        {
            darkEnergyStack++;

            effectedTarget.MaxHp += incMaxHP;
            // The previous stack's effect is destroyed before the next one is created.
            GameObject.DestroyObject(liveVfx);

            // More than 3 entries means indexes 0 to 3 exist for stacks 1 to 4. Otherwise a prefab
            // whose path ends in the stack number is loaded and attached to spineBone.
            if (passiveSkill.effectPlayer.BuffEffGroup0.Length > 3)
            {
                VfxResource = passiveSkill.effectPlayer.BuffEffGroup0[darkEnergyStack - 1].preResource;
                liveVfxBone = passiveSkill.effectPlayer.BuffEffGroup0[darkEnergyStack - 1].bone;
            }
            else
            {
                VFXPath = "Skill/FX_018_Dason_passive_LV0" + darkEnergyStack;
                VfxResource = Resources.Load("Prefabs/Effect/" + VFXPath) as GameObject;
                liveVfxBone = effectedTarget.spineBone;
            }



            if (liveVfxBone != null)
            {
                liveVfx = GameObject.Instantiate(VfxResource, liveVfxBone.position,
                                                                    effectedTarget.transform.rotation) as GameObject;

                // Fx_ParentDummy ties the effect to the bone and to the target.
                Fx_ParentDummy dummy = liveVfx.GetComponent<Fx_ParentDummy>();
                if (dummy == null)
                    dummy = liveVfx.AddComponent<Fx_ParentDummy>();

                dummy.ParentDummy = liveVfxBone;
                dummy.ParentObj = effectedTarget;
            }
        }

        return darkEnergyStack;
    }

    /// <summary>
    /// Undoes one IncreaseDarkEnergy's MaxHp gain. At 0 stacks the buff removes itself from the
    /// target, and DasonObj then casts a fresh one on the next stack.
    /// </summary>
    public void RemoveBuff()
    {
        if (darkEnergyStack > 0)
        {
            darkEnergyStack--;
            effectedTarget.MaxHp -= incMaxHP;
        }

        if (darkEnergyStack == 0)
            effectedTarget.DeleteBuffAttr(this);
    }

    /// <summary>
    /// For example, incArmor of 5 at 3 stacks returns 15, whatever the attacker and armorVal are.
    /// </summary>
    public float CalcArmor(CharObj attacker, float armorVal)
    {
        return incArmor * darkEnergyStack;
    }
}
