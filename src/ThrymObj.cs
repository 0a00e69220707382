using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Thrym hero. With its passive learned it registers with BattleMgr in battle, which calls
/// ThrymPassiveAction each time the passive delay runs out; the returned value is the next delay.
/// </summary>
public class ThrymObj : CharObj
{
    /// <summary>
    /// Set once the cast effect for the coming passive has been shown.
    /// </summary>
    public bool OnPreCastVFX;

    override public void Start()
    {
        base.Start();

        if (BattleMgr.s_Instance == null)
            return;

        ProtoSkill passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);
        if (passiveSkill == null || passiveSkill.learnSkill == false)
            return;

        BattleMgr.s_Instance.RegistThrym(IsPlayer(), this, passiveSkill.m_fSkillCooltime);
    }

    /// <summary>
    /// Hits the passive skill's targets and returns the passive cooldown. A dead Thrym casts
    /// nothing.
    /// </summary>
    public float ThrymPassiveAction()
    {
        OnPreCastVFX = false;

        ProtoSkill passiveSkill = baseObj.GetSkill(eSkillType.PASSIVE);
        if (IsDead() || !BattleMgr.s_Instance.IsPlaying())
            return passiveSkill.m_fSkillCooltime;

        passiveSkill.GetHitPlayer(m_MainTarget, GetAllyCharList(), GetEnemyCharList());
        SkillProcess(passiveSkill, 0);

        return passiveSkill.m_fSkillCooltime;
    }

    public void ShowPrecastVFX()
    {
        OnPreCastVFX = true;
        EffectStartProcess(baseObj.GetSkill(eSkillType.PASSIVE));
    }

    public override bool SetDead(bool notifyAction = true)
    {
        bool dead = base.SetDead(notifyAction);
        if (dead && BattleMgr.s_Instance != null)
            BattleMgr.s_Instance.ReleaseThrym(this);
        return dead;
    }
}
