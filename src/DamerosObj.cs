/*
 * Controls a character whose final skill, when no shooter handles it, lands on one target per
 * Update instead of all at once. SkillProcess fills a queue, DoHit opens the gate, and Update
 * drains it. On start it gives living allies a party buff and subscribes its passive to each
 * living enemy's final-skill event. There, a successful resist roll returns a block result and
 * stops and shakes the caster. Final and AUTO2 hits add silence, while AUTO1 hits drain the
 * target's mana.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DamerosObj : CharObj
{
    /// <summary>
    /// Gate for the queued final hits; DoHit sets it and Update clears it once the queue is empty.
    /// </summary>
    private bool doHitEvent = false;
    /// <summary>
    /// Targets of a final skill fired without a shooter, hit one per Update call while doHitEvent
    /// is set.
    /// </summary>
    private Queue<CharObj> finalHitQueue = new Queue<CharObj>();
    /// <summary>
    /// Read only in OnRelease, where its target is cast to BoomerangBullet.
    /// </summary>
    BulletBase.removeAction bulletRemoveAction;

    public DamerosObj()
        : base()
    {
    }

    override public void Start()
    {
        base.Start();

        if (BattleMgr.s_Instance == null)
            return;

        PartyBuffCast();
        DamerosPersonalPassive();
    }

    override public void SkillProcess(ProtoSkill skill, int iEffectIdx)
    {
        if (skill == null)
            return;

        // Here EffectSkillProcess runs only when no shooter was found, in or out of battle.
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
                // With a shooter, only ATTACK fires; other skill types that have a shooter produce
                // no hit from this method.
                switch (skill.m_eSkillType)
                {
                    case eSkillType.ATTACK:
                        bulletShooter.ShootBullet((CharObj)this, skill.targetPos, orgHitTargetList, skill,
                                                  new BulletShooter.HitTheyEventAction(SetAttackHit));
                        break;
                }
            }
            else
            {
                // 혹시나 발사체가 없는 스킬은 발사체 없이 데미지 처리.	
                if (skill.m_eSkillType == eSkillType.ATTACK)
                {
                    SetAttackHit(orgHitTargetList, skill);
                }
                else if (skill.m_eSkillType == eSkillType.FINAL)
                {
                    // Each target is queued before the check, so an abyss boss or dummy monster is
                    // itself queued and ends the loop. For example, targets A, a boss and C queue
                    // only A and the boss.
                    for (int i = 0; i < orgHitTargetList.Count; i++)
                    {
                        finalHitQueue.Enqueue(orgHitTargetList[i]);

                        if (orgHitTargetList[i].bAbyssBoss == true || orgHitTargetList[i].bDummyMon == true)
                            break;
                    }
                }
                else
                    SetSkillHit(orgHitTargetList, skill);
            }
        }
        else // 비전투씬 판단.
        {
            // mTeam 에서 character 타입별로 subMotion 동작처리. 
            eShooterType sType = eShooterType.None;
            // Outside battle only AUTO2 and ATTACK map to a shooter for the viewer.
            switch (skill.m_eSkillType)
            {
                case eSkillType.AUTO2:
                    sType = eShooterType.Auto2;
                    break;
                case eSkillType.ATTACK:
                    sType = eShooterType.Attack;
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

    void DoHit()
    {
        doHitEvent = true;
    }

    override public void Update()
    {

        base.Update();

        //애자옹 훈련장, 비전투씬, 도감에서 적용시키지 않도록 한다.
        if (BattleMgr.s_Instance == null)
        {
            return;
        }

        // Both conditions are needed: SkillProcess fills the queue, but hits start only after
        // DoHit. One target is dequeued and hit with the learned final skill per Update call.
        if (finalHitQueue.Count > 0 && doHitEvent == true)
        {
            ProtoSkill skill = baseObj.GetSkill(eSkillType.FINAL);
            List<CharObj> targets = new List<CharObj>();
            targets.Add(finalHitQueue.Dequeue());
            SetSkillHit(targets, skill);

            // Clearing the gate here means a later final has to wait for another DoHit.
            if (finalHitQueue.Count == 0)
                doHitEvent = false;
        }
    }

    override public void SetEffectApply(ProtoSkill hitSkill, CharObj hitTarget)
    {
        // FINAL and AUTO2 cast the same silence debuff on active targets.
        if (hitSkill.m_eSkillType == eSkillType.FINAL)
        {
            if (CharObj.IsActiveChar(hitTarget) == true)
            {
                DamerosFinalSilenceDebuff.CastToBuff(hitSkill, this, hitTarget);
            }
        }
        else if (hitSkill.m_eSkillType == eSkillType.AUTO2)
        {
            if (CharObj.IsActiveChar(hitTarget) == true)
            {
                DamerosFinalSilenceDebuff.CastToBuff(hitSkill, this, hitTarget);
            }
        }
        else if (hitSkill.m_eSkillType == eSkillType.AUTO1)
        {
            if (CharObj.IsActiveChar(hitTarget) == true)
            {
                // The mana taken is a share of the target's maximum: val[2] of 20 on a 500-mana
                // target steals 100.
                hitTarget.StealMp(hitTarget.MaxManaPoint * (hitSkill.skillinfo.val[2] / 100f));
            }
        }
    }

    public void DamerosPersonalPassive()
    {
        // Without a learned passive, no enemy gets the handler.
        ProtoSkill _passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);
        if (_passiveSkill == null || _passiveSkill.learnSkill == false)
            return;

        List<CharObj> enemyList = GetEnemyPlayerList();

        for (int i = 0; i < enemyList.Count; ++i)
        {
            CharObj enemy = enemyList[i];
            if (enemy == null || enemy.IsDead() == true) continue;
            // Skips itself if it appears in the enemy list. Each remaining living enemy gets the
            // handler added to OnFinalSkillEvent.
            if (enemy.Equals(this)) continue;

            enemy.OnFinalSkillEvent += ReceiveDamerosPassive;
        }
    }

    /// <summary>
    /// Returns EVENT_NON_BLOCK unless this character is among the hit targets, not
    /// crowd-controlled, alive, has learned the passive and wins the resist roll.
    /// </summary>
    bool ReceiveDamerosPassive(CharObj recvChar, List<CharObj> hitTargets)
    {
        //캐릭터가 CC 상태일 때는 리턴한다.
        if (IsOnCC == true)
        {
            return EVENT_NON_BLOCK;
        }
        if (hitTargets.Contains(this) == false)
            return EVENT_NON_BLOCK;

        if (IsDead() == false)
        {
            ProtoSkill passive = baseObj.GetSkill(eSkillType.PASSIVE);

            if (passive.learnSkill == false)
                return EVENT_NON_BLOCK;

            float resist = passive.skillinfo.val[0];

            // Casters with one of these four m_iVnum values face double the resist value; for
            // example, val[0] of 25 becomes 50 before IsEffectResist.
            if ((recvChar.m_iVnum == 218) || (recvChar.m_iVnum == 112) || (recvChar.m_iVnum == 115) || (recvChar.m_iVnum == 217))
            {
                resist *= 2;
            }
            if (IsEffectResist(resist) == false)
                return EVENT_NON_BLOCK;

            // 스킬 자체가 블럭이된 상황.. 아예 데미지가 안들어가게 해야한다.
            if (myHud)
                myHud.AddText(Translation.GetStr(2019), Color.white);

            if (recvChar.myHud)
                recvChar.myHud.AddText(Translation.GetStr(2019), Color.white);

            EffectHitProcess(recvChar, passive);

            // 패시브 시전 vfx
            CreateVFX("Skill/FX_003_Dameros_Passive_Start", 1.0f, true);

            // After the passive effect and its VFX, the blocked caster is stopped and shaken for
            // one second.
            recvChar.SetStopAndShakeCharacter(1f);

            return EVENT_BLOCK;
        }
        return EVENT_NON_BLOCK;
    }

    void PartyBuffCast()
    {
        ProtoSkill partySkill = baseObj.GetSkill(eSkillType.PARTY);
        if (partySkill == null || partySkill.learnSkill == false)
            return;

        // Null or dead allies are skipped; the others each get one party buff attempt.
        List<CharObj> allyList = GetAllyPlayerList();

        for (int i = 0; i < allyList.Count; ++i)
        {
            CharObj ally = allyList[i];
            if (ally == null || ally.IsDead() == true)
                continue;

            DamerosPartyBuff.CastBuffTo(partySkill, this, ally);
        }
    }
    /// <summary>
    /// Acts only when a remove action is held: a returning boomerang has the action run, otherwise
    /// its target array is reset.
    /// </summary>
    public override void OnRelease()
    {
        if (bulletRemoveAction != null)
        {
            BoomerangBullet bullet = bulletRemoveAction.Target as BoomerangBullet;
            if (bullet.isReturn)
            {
                bulletRemoveAction.Invoke();
            }
            else
            {
                if (bullet != null)
                    bullet.ResetTargetArray();

            }
        }
    }

    /// <summary>
    /// Runs the passive subscription again against the enemies listed when the next round wakes.
    /// </summary>
    public override void OnNextRoundAwake()
    {
        base.OnNextRoundAwake();
        DamerosPersonalPassive();

    }
}


/// <summary>
/// Party buff applied through CompareAfterApply on the target's fResistReductionByParty. It has no
/// null or death check of its own; PartyBuffCast filters first.
/// </summary>
[System.Serializable]
public class DamerosPartyBuff : AllTypePartyBuff
{
    private DamerosPartyBuff(ProtoSkill _skill, CharObj _caster, CharObj _attachChar)
        : base(_skill, _caster, _attachChar)
    {
    }
    public static DamerosPartyBuff CastBuffTo(ProtoSkill skill, CharObj buffCaster, CharObj effectedTarget)
    {
        DamerosPartyBuff buff = new DamerosPartyBuff(skill, buffCaster, effectedTarget);
        if (buff.CompareAfterApply(skill, effectedTarget, ref effectedTarget.fResistReductionByParty))
            return buff;
        else
            return null;
    }
}


/// <summary>
/// Silence debuff shared by FINAL and AUTO2 hits, with its level from buffData.mf_Value2.
/// </summary>
[System.Serializable]
class DamerosFinalSilenceDebuff : SilenceAttr
{
    DamerosFinalSilenceDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget)
        : base(_skill, _caster, _effectedTarget)
    {
        SetBuffLv(_skill, buffData.mf_Value2);
        // Both skill types read the duration from value index 2; any other type keeps the base
        // class's lifeTime.
        if (_skill.m_eSkillType == eSkillType.FINAL)
        {
            lifeTime = _skill.skillinfo.val[2];
        }
        else if (_skill.m_eSkillType == eSkillType.AUTO2)
        {
            lifeTime = _skill.skillinfo.val[2];
        }
    }

    public static DamerosFinalSilenceDebuff CastToBuff(ProtoSkill skill, CharObj caster, CharObj effectedChar)
    {
        DamerosFinalSilenceDebuff buff = new DamerosFinalSilenceDebuff(skill, caster, effectedChar);

        // Drawn before it is attached, and only when the resist roll and CheckDispel both pass.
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
