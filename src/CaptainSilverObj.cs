using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CaptainSilver hero. With its passive learned it registers with BattleMgr in battle, which calls
/// CaptainSilverPassiveAction each time the passive delay runs out; the returned value is the next delay.
/// </summary>
public class CaptainSilverObj : CharObj
{
    override public void Start()
    {
        base.Start();

        if (BattleMgr.s_Instance == null)
            return;

        ProtoSkill passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);
        if (passiveSkill == null || passiveSkill.learnSkill == false)
            return;

        BattleMgr.s_Instance.RegistCaptain(IsPlayer(), this, passiveSkill.m_fSkillCooltime);
    }

    /// <summary>
    /// Hits the passive skill's targets and returns the passive cooldown. A dead CaptainSilver casts
    /// nothing.
    /// </summary>
    public float CaptainSilverPassiveAction()
    {
        ProtoSkill passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);
        if (IsDead() || !BattleMgr.s_Instance.IsPlaying())
            return passiveSkill.m_fSkillCooltime;

        passiveSkill.GetHitPlayer(m_MainTarget, GetAllyCharList(), GetEnemyCharList());
        SkillProcess(passiveSkill, 0);

        return passiveSkill.m_fSkillCooltime;
    }

    public override bool SetDead(bool notifyAction = true)
    {
        bool dead = base.SetDead(notifyAction);
        if (dead && BattleMgr.s_Instance != null)
            BattleMgr.s_Instance.ReleaseCaptain(this);
        return dead;
    }
}
