/*
 * Drives one playable character in battle. On start it gives living allies its party buff and
 * raises its own effect resistance from the passive. SkillProcess sends each skill type to a
 * shooter whose hit callback deals the damage, and SetEffectApply then adds a debuff chosen by
 * skill type. Four buff classes hold those effects; each is built through a static cast method
 * that returns the buff only when its check passes, and null otherwise. Outside battle, skills
 * only play their shooter in a viewer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DaehoObj : CharObj
{
    private bool isActiveShelter;
    private bool isUsedActiveShelter;

    private bool usedDaehoAuto3 = true; //for 뎃쇼Auto3

    public DaehoObj()
        : base()
    {
    }

    override public void Start()
    {
        base.Start();

        // Buffs are set up only in battle; without a BattleMgr instance the character stays as
        // base.Start left it.
        if (BattleMgr.s_Instance == null)
            return;

        DaehoLeader(); //리더 스킬 설정
        DaehoPassiveCast(); // Passive 설정
    }

    /// <summary>
    /// Both branches look up a shooter for the skill type. EffectSkillProcess runs afterwards in
    /// every case, whether or not a shooter was found.
    /// </summary>
    override public void SkillProcess(ProtoSkill skill, int iEffectIdx)
    {
        if (skill == null)
            return;

        bool shooterExist = true;
        if (BattleMgr.s_Instance != null) //개발
        {

            BulletShooter bulletShooter = null;
            // A missing shooter is not an error: the else branch below falls back to a direct
            // SetSkillHit on the skill's targets, even for ATTACK.
            if (!shooterDic.TryGetValue(GetShooterTypeBySkill(skill), out bulletShooter))
            {
                shooterExist = false;
            }

            List<CharObj> hitTargets = new List<CharObj>();		//hit 타겟으로 설정될 몬스터 리스트
            List<CharObj> captiTargets = new List<CharObj>();	//Captivate 적용 대상

            // GetCaptivateList fills both lists by reference; of the two, only captiTargets is
            // read afterwards here.
            GetCaptivateList(ref hitTargets, ref captiTargets, skill.m_eSkillType);

            // A copy of skill.objList, handed to the shooter and its hit callback.
            List<CharObj> orgHitTargetList = new List<CharObj>(skill.objList);	//Hit 대상 리스트

            if (shooterExist)
            {
                List<CharObj> allEnemyList = new List<CharObj>(captiTargets);

                // Each case chooses the callback the shooter fires on hit. Skill types not listed
                // here fire no bullet and deal no damage in this method.
                switch (skill.m_eSkillType)
                {
                    case eSkillType.ATTACK:
                        bulletShooter.ShootBullet((CharObj)this, skill.targetPos, orgHitTargetList, skill,
                                                  new BulletShooter.HitTheyEventAction(SetAttackHit));
                        break;
                    //에너지화염검//////
                    case eSkillType.AUTO1:
                        bulletShooter.ShootBullet((CharObj)this, skill.targetPos, orgHitTargetList, skill,
                                                  new BulletShooter.HitTheyEventAction(Auto1Hit));
                        break;
                    //프로텍트실드//////
                    case eSkillType.AUTO2:
                        bulletShooter.ShootBullet((CharObj)this, skill.targetPos, orgHitTargetList, skill,
                                                  new BulletShooter.HitTheyEventAction(SetSkillHit));
                        break;
                    //돌입라인부스터//////		
                    case eSkillType.FINAL:
                        Vector3 bulletTargetPos = Vector3.zero;
                        // 최종 스킬 범위에 속하지 않는 대상은 누락될 가능성이 발생함으로 값이 저장되어 있으면 넣어줌. (디폴트값은 sceletonAnim 위치)
                        if (this.targetPos != Vector3.zero)
                            bulletTargetPos = this.targetPos;
                        else
                            bulletTargetPos = skill.targetPos;

                        // Only the final skill sets this flag before firing by position; the other
                        // cases leave the shooter's flag as it is.
                        bulletShooter.InjectAvailable = true;
                        bulletShooter.ShootBulletByPOS((CharObj)this, bulletTargetPos, orgHitTargetList, skill,
                                                       new BulletShooter.HitTheyEventAction(SetSkillHit));
                        break;
                }
            }
            else
            {
                // 혹시나 발사체가 없는 스킬은 발사체 없이 데미지 처리..						
                SetSkillHit(orgHitTargetList, skill);
            }
        }
        else // 비전투씬 판단.
        {
            // mTeam 에서 character 타입별로 subMotion 동작처리. 
            eShooterType sType = eShooterType.None;
            // Outside battle only AUTO1, ATTACK and FINAL map to a shooter type. Any other type
            // stays None and plays only if shooterDic holds a None entry.
            switch (skill.m_eSkillType)
            {
                case eSkillType.AUTO1:
                    sType = eShooterType.Auto1;
                    break;
                case eSkillType.ATTACK:
                    sType = eShooterType.Attack;
                    break;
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

        if (skill == null)
            return;

        EffectSkillProcess(skill, iEffectIdx);
    }

    override public void SetEffectApply(ProtoSkill hitSkill, CharObj hitTarget)
    {
        // The final skill deports and AUTO2 silences, both only on targets that IsActiveChar
        // accepts. The base handling runs for every skill type afterwards.
        if (hitSkill.m_eSkillType == eSkillType.FINAL)
        {
            if (CharObj.IsActiveChar(hitTarget) == true)
            {
                DaehoDeportaionDebuff.CastBuffTo(hitSkill, this, hitTarget);
            }
        }
        else if (hitSkill.m_eSkillType == eSkillType.AUTO2)
        {
            if (CharObj.IsActiveChar(hitTarget) == true)
            {
                DaehoSilenceDebuff.CastToBuff(hitSkill, this, hitTarget);
            }
        }

        base.SetEffectApply(hitSkill, hitTarget);
    }

    void DaehoLeader()
    {
        // The party skill acts only once learned; a null or unlearned skill leaves allies
        // untouched.
        ProtoSkill leaderSkill = baseObj.GetSkill(eSkillType.PARTY);
        if (leaderSkill == null || leaderSkill.learnSkill == false)
            return;

        List<CharObj> allyList = GetAllyPlayerList();

        // Null or dead slots are skipped. A party buff that fails its comparison check is simply
        // not kept.
        for (int i = 0; i < allyList.Count; i++)
        {
            CharObj ally = allyList[i];
            if (ally == null || ally.IsDead() == true)
                continue;

            DaehoPartyBuff.CastBuffTo(leaderSkill, this, ally);
        }
    }

    /// <summary>
    /// Casts DaehoAuto1DeBuff on every enemy handed over by the shooter that does not resist it,
    /// then hits them all through SetSkillHit and reports its result.
    /// </summary>
    bool Auto1Hit(List<CharObj> enemyList, ProtoSkill skill)
    {
        for (int i = 0; i < enemyList.Count; ++i)
        {
            DaehoAuto1DeBuff.CastBuffTo(skill, this, enemyList[i]);
        }
        return SetSkillHit(enemyList, skill);
    }

    /**
     * Passive 적용    
     */
    void DaehoPassiveCast()
    {
        ProtoSkill passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);

        if (passiveSkill == null || passiveSkill.learnSkill == false)
            return;

        // The passive's first value is added to AddedEffectResistLevel once per Start; for
        // example, val[0] of 15 raises it by 15.
        AddedEffectResistLevel += passiveSkill.skillinfo.val[0];
    }
}

/// <summary>
/// Lowers the target's attack and ability while it lasts. It is registered with the target's
/// BuffMgr as both calculators and returns the negated mf_Value1 and mf_Value2, whatever inputs it
/// gets.
/// </summary>
class DaehoAuto1DeBuff : VFXBuffAttribute, iAbilityCalculate, iAttackCalculate, iRemoveAbleBuff, iDebuff
{
    /// <summary>
    /// Fixed at 1 and exposed through BuffIndex.
    /// </summary>
    private int _buffIdx = 1;
    /// <summary>
    /// The caster's hero level, compared against the target's effect resistance in
    /// CheckCrowControlApply.
    /// </summary>
    private float effectLv;
    private List<BuffLevel> _BuffLv;
    private float decAbilityVal;
    private float decAttackval;

    private DaehoAuto1DeBuff(ProtoSkill _skill, CharObj _caster, CharObj _attacedChar)
        : base(_skill, _caster, _attacedChar)
    {
        // Duration comes from the buff data's third value, not from the skill info.
        lifeTime = buffData.mf_Value3;
        isDebuff = true;
    }

    public int BuffIndex { get { return _buffIdx; } }

    public static DaehoAuto1DeBuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
    {
        if (effectedTarget == null || effectedTarget.IsDead() == true)
            return null;

        DaehoAuto1DeBuff buff = new DaehoAuto1DeBuff(skill, buffCaster, effectedTarget);
        // This must be set before CheckCrowControlApply, which reads it; left unset, the roll
        // would use a level of 0.
        buff.effectLv = buffCaster.baseObj.m_iHeroLevel;
        // A resisted debuff is dropped before any drawing or registration, so the target stays
        // unaffected.
        if (buff.CheckCrowControlApply() == false)
            return null;
        buff.OnDrawBuff();

        effectedTarget.AddBuffAttr(buff);

        BuffMgr bm = effectedTarget.myBuff;
        if (bm != null)
        {
            // It is registered once per interface so the BuffMgr uses it in both the attack and
            // the ability calculations.
            bm.InjectNewBuff((iAttackCalculate)buff, buff.isDebuff);
            bm.InjectNewBuff((iAbilityCalculate)buff, buff.isDebuff);
        }


        return buff;
    }

    public float CalcAbility(CharObj hitTarget, float abilityVal)
    {
        // Both arguments are ignored; for example, mf_Value2 of 30 always yields -30.
        return -buffData.mf_Value2;
    }

    public float CalcAttack(CharObj hitTarget, float attack)
    {
        return -buffData.mf_Value1;
    }

    public bool CheckDispel()
    { return true; }

    public void RemoveBuff()
    {
        DeleteBuff();
    }

    /// <summary>
    /// The roll is delegated to IsSkillActivate with the target's resist level and the stored
    /// caster level.
    /// </summary>
    public bool CheckCrowControlApply()
    {
        float effectResist = effectedTarget.effectResistLevel;
        float effectLevel = effectLv;

        return CharObj.IsSkillActivate(effectResist, effectLevel);
    }
}

/// <summary>
/// Party buff from the leader skill. CompareAfterApply works on the target's fResistByParty by
/// reference, and the buff is returned only when that call reports true.
/// </summary>
[System.Serializable]
class DaehoPartyBuff : BeastTypePartyBuff
{
    private DaehoPartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _attachedChar)
        : base(_skill, _caster, _attachedChar)
    {
    }

    public static DaehoPartyBuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
    {
        if (effectedTarget == null || effectedTarget.IsDead() == true)
            return null;

        DaehoPartyBuff buff = new DaehoPartyBuff(skill, buffCaster, effectedTarget);
        if (buff.CompareAfterApply(skill, effectedTarget, ref effectedTarget.fResistByParty))
            return buff;
        else
            return null;
    }
}

/// <summary>
/// Deportation debuff from the final skill, with its level from skill value index 2 and its
/// duration from index 3.
/// </summary>
class DaehoDeportaionDebuff : DeportationAttr
{
    public DaehoDeportaionDebuff(ProtoSkill _skill, CharObj _caster, CharObj _attacedChar)
        : base(_skill, _caster, _attacedChar)
    {
        SetBuffLv(_skill, _skill.skillinfo.val[2]);
        isDebuff = true;
        isPermanent = false;
        lifeTime = _skill.skillinfo.val[3];

        // A non-positive duration falls back to 12; for example, val[3] of 0 gives a lifeTime of
        // 12.
        if (lifeTime <= 0)
            lifeTime = 12;
    }

    public static DaehoDeportaionDebuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedChar)
    {
        if (effectedChar == null || effectedChar.IsDead() == true)
            return null;

        DaehoDeportaionDebuff buff = new DaehoDeportaionDebuff(skill, buffCaster, effectedChar);
        // Applied only when both the resistance roll and CheckDispel pass. The buff is attached
        // before its effect is drawn.
        if (buff.CheckCrowControlApply() == true && buff.CheckDispel() == true)
        {
            effectedChar.AddBuffAttr(buff);
            buff.OnDrawBuff();
            return buff;
        }
        else
        {
            return null;
        }
    }
}

/// <summary>
/// Silence debuff from AUTO2 hits, with its level from buffData.mf_Value2 and its duration from
/// skill value index 2.
/// </summary>
[System.Serializable]
class DaehoSilenceDebuff : SilenceAttr
{
    DaehoSilenceDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget)
        : base(_skill, _caster, _effectedTarget)
    {
        SetBuffLv(_skill, buffData.mf_Value2);
        lifeTime = _skill.skillinfo.val[2];
    }

    /// <summary>
    /// There is no null or death check here. SetEffectApply calls it only for targets that pass
    /// IsActiveChar.
    /// </summary>
    public static DaehoSilenceDebuff CastToBuff(ProtoSkill skill, CharObj caster, CharObj effectedChar)
    {
        // The buff is built before any check, so a resisted silence is simply discarded.
        DaehoSilenceDebuff buff = new DaehoSilenceDebuff(skill, caster, effectedChar);

        if (buff.CheckCrowControlApply() == true
            && buff.CheckDispel() == true)
        {
            buff.OnDrawBuff();
            effectedChar.AddBuffAttr(buff);
            return buff;
        }

        return null;
    }
}
