/*
 * Abstract base for bullets aimed at one TargetObj, delivering hits through either a single-target
 * callback or a list callback, whichever one is set. isHitOnTarget keeps the main hit from being
 * delivered twice.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class TargetingBullet : BulletBase
{
    public CharObj TargetObj;
    protected bool isHitOnTarget;

    #region functions
    protected virtual void OnTrigger() 
    {
        if (isHitOnTarget)
            return;

        // Single mode hits TargetObj directly, then offers each non-null entry of hitTargetList to
        // OnExplosiveTrigger for splash. The splash loop runs even when TargetObj is null. If both
        // callbacks or neither are set, nothing happens.
        if (hitEventAction != null && hitArrayEventAction == null)  //Single
        {
            if (TargetObj != null)
            {
                isHitOnTarget = true;
                HitAction(TargetObj, true, false);
            }

            if (hitTargetList != null)
            {              
                for (int i = 0; i < hitTargetList.Count; i++)
                {
                    if (hitTargetList[i] == null)
                        continue;

                    OnExplosiveTrigger(hitTargetList[i]);
                }
            }
        }
        else if (hitEventAction == null && hitArrayEventAction != null) //list
        {
            List< CharObj > triggeredObj = null;

            // List mode sends one batch: TargetObj first, then others in splash range, skipping
            // invincible characters. The base version never returns null, so even an empty batch
            // is sent and sets isHitOnTarget.
            triggeredObj = OnExplosiveListTrigger();

            if (triggeredObj != null)
            {
                isHitOnTarget = true;
                HitAction(triggeredObj, true, true);
            }
        }
    }

    protected virtual void OnExplosiveTrigger(CharObj explosiveTarget)
    {
        float distance = DistanceFromAimPosToTarget(explosiveTarget.transform.position);
        // The splash radius explosionAmount is measured from the aim point; the main target is
        // excluded, and hit effects show only if onlyShowHitVFXOnTarget is off.
        if (distance <= explosionAmount && !explosiveTarget.Equals(TargetObj))
        {
            HitAction(explosiveTarget, !onlyShowHitVFXOnTarget, false);           
        }
    }

    protected virtual List< CharObj> OnExplosiveListTrigger()
    {
        List<CharObj> triggeredObj = new List<CharObj>();
        if (TargetObj != null && !TargetObj.invincible) //Target is first hit
            triggeredObj.Add(TargetObj);

        if (hitTargetList != null && hitTargetList.Count >0)
        {
            
            for (int i = 0; i < hitTargetList.Count; i++)
            {
                if (hitTargetList[i] == null)
                    continue;

                CharObj obj = hitTargetList[i];
                float distance = DistanceFromAimPosToTarget(obj.transform.position);
                if (distance <= explosionAmount && !obj.Equals(TargetObj) && !obj.invincible)
                {
                    triggeredObj.Add(obj);
                }
            }
        }

        return triggeredObj;
    }
    #endregion functions

    #region override
    protected override bool IsFinishing()
    {
        if (BattleMgr.s_Instance.m_iFinalSkillTime <= 0)
            return false;


        if (!attacker.m_bStateStop)
        {
            return skillArg.m_eSkillType != eSkillType.FINAL;
        }

        return true;
    }

    protected override bool IsTargetAlive()
    {
        // A missing target or attacker is reported as alive; only a present, dead target returns
        // false.
        if (TargetObj == null || attacker == null)
            return true;

        return !TargetObj.IsDead();
    }
    #endregion override

}
