/*
 * Handles a character with no shooters: every battle skill hits its targets directly, attacks
 * through SetAttackHit and the rest through SetSkillHit. AUTO2 damage grows as the target's health
 * falls, and the final stuns. The passive is cast on itself the first time AddHp or AddDotHp would
 * bring its health to half or below. On start, living allies that are not summons get the party
 * buff.
 */
using UnityEngine;
using System.Collections.Generic;

public class DohaObj : CharObj
{

    public DohaObj()
        : base()
    {
    }

    override public void Start()
    {
        base.Start();

        if (BattleMgr.s_Instance == null)
            return;

        DohaPartyBuffCast();
    }

    override public void SkillProcess(ProtoSkill skill, int iEffectIdx)
    {
        if (skill == null)
            return;

        if (BattleMgr.s_Instance != null) //개발
        {
            List<CharObj> hitTargets = new List<CharObj>();		//hit 타겟으로 설정될 몬스터 리스트
            List<CharObj> captiTargets = new List<CharObj>();	//Captivate 적용 대상

            GetCaptivateList(ref hitTargets, ref captiTargets, skill.m_eSkillType);

            List<CharObj> orgHitTargetList = new List<CharObj>(skill.objList);	//Hit 대상 리스트

            // ATTACK takes the attack path; every other type, final included, takes SetSkillHit.
            if (skill.m_eSkillType == eSkillType.ATTACK)
            {
                SetAttackHit(orgHitTargetList, skill);
            }
            else if (skill.m_eSkillType == eSkillType.FINAL)
            {
                SetSkillHit(orgHitTargetList, skill);
            }
            else
            {
                SetSkillHit(orgHitTargetList, skill);
            }
        }

        // Runs after the hits in battle, and alone outside battle.
        EffectSkillProcess(skill, iEffectIdx);
    }

    override public void SetEffectApply(ProtoSkill hitSkill, CharObj hitTarget)
    {
        if (hitSkill.m_eSkillType == eSkillType.FINAL)
        {
            if (CharObj.IsActiveChar(hitTarget) == true)
            {
                // The final stun goes only to targets that IsActiveChar accepts; other skill types
                // add no effect here.
                DohaFinalStunDebuff.CastBuffTo(hitSkill, this, hitTarget);
            }
        }
    }

    override public float GetSkillDamage(CharObj hitTarget, ProtoSkill skill, float fSkillDamage, float skillDmgDiv, out float subMagicDmgRatio, out bool hasCriticalHit)
    {
        float final_dmg =
                    base.GetSkillDamage(hitTarget, skill, fSkillDamage, skillDmgDiv, out subMagicDmgRatio, out hasCriticalHit);

        if (skill.m_eSkillType == eSkillType.AUTO2)
        {
            // Missing-health bonus: val[1] of 200 and m_fDamageDiv of 2 give a base of 100, so a
            // target at 25% health adds 75 to the base damage.
            float hpper = hitTarget.Hp / hitTarget.MaxHp;
            float damage_base_skill = skill.skillinfo.val[1] / skill.m_fDamageDiv;
            float added_dmg = damage_base_skill * (1f - hpper);

            // 최종 데미지 : skill의 val2 시너지 딜량은 반영되도록 함
            final_dmg = final_dmg + added_dmg;
        }

        return final_dmg;
    }

    override public float AddHp(CharObj attacker, float hpVal, float addHpVal = 0f)
    {
        if (IsDead() == true)
            return 0f;

        float final_val = 0f;

        final_val = hpVal + addHpVal;

        int final_val_int = Mathf.RoundToInt(final_val);
        float final_hp = Hp;

        // The check uses Hp plus the rounded change before base.AddHp applies it. With Hp 600,
        // MaxHp 1000 and a change of -150, the projected 450 is at most 500, so the passive fires.
        final_hp += final_val_int;

        // Passive : 스킬 이펙트 추가
        ProtoSkill passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);
        if (passiveSkill != null && passiveSkill.learnSkill == true)
        {
            if (final_hp <= (MaxHp / 2f) && bSelfPassive == false)
            {
                DohaPassiveBuff.CastBuffTo(passiveSkill, this, this);
                // bSelfPassive limits the passive to one cast; nothing in this class resets it.
                bSelfPassive = true;
            }
        }

        final_val = base.AddHp(attacker, hpVal, addHpVal);

        return final_val;
    }

    /// <summary>
    /// The same half-health check as in AddHp, applied to changes over time.
    /// </summary>
    override public float AddDotHp(float hpVal, bool bCritical = false)
    {
        if (IsDead() == true)
            return 0;

        float final_val = 0f;

        final_val = hpVal;
        int final_val_int = Mathf.RoundToInt(final_val);
        float final_hp = Hp;

        final_hp += final_val_int;

        // Passive : 스킬 이펙트 추가
        ProtoSkill passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);
        if (passiveSkill != null && passiveSkill.learnSkill == true)
        {
            if (final_hp <= (MaxHp / 2f) && bSelfPassive == false)
            {
                DohaPassiveBuff.CastBuffTo(passiveSkill, this, this);
                bSelfPassive = true;
            }
        }

        final_val = base.AddDotHp(hpVal, bCritical);

        return final_val;
    }

    void DohaPartyBuffCast()
    {
        ProtoSkill partySkill = baseObj.GetSkill(eSkillType.PARTY);
        if (partySkill == null || partySkill.learnSkill == false)
            return;

        List<CharObj> allyList = GetAllyPlayerList();

        for (int i = 0; i < allyList.Count; ++i)
        {
            CharObj ally = allyList[i];
            // Summons are excluded, along with dead and null slots.
            if (ally == null || ally.IsDead() == true || ally.IsSummon())
                continue;

            DohaPartyBuff.CastBuffTo(partySkill, this, ally);
        }
    }
}
