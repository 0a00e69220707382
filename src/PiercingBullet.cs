/*
 * A bullet that passes through targets instead of stopping: each check triggers every live target
 * in range, and IsTargetPassBy always reports false so passing the aim never ends it.
 */
using UnityEngine;

public class PiercingBullet : NonTargetingBullet
{
    #region override
    public override void InitBullet()
    {
        base.InitBullet();

        StartCoroutine(RemoveDistance(30f));

        // A set explosion radius replaces boundDistance with explosionAmount + 0.5, e.g. 2 gives
        // 2.5.
        if (explosionAmount > 0)
            boundDistance = explosionAmount + 0.5f;

    }

    public override bool CheckDistAndTrigger()
    {
        if (hitTargetList == null)
            return false;

        for (int i = 0; i < hitTargetList.Count; i++)
        {
            CharObj hitObj = hitTargetList[i];

            if (hitObj == null)
                continue;

            if (hitObj.IsDead())
                continue;

            float distance = DistanceCurrentToTarget(hitObj.transform.position);
            if (boundDistance > 0)
            {
                bool b = distance <= boundDistance;
                if (b)
                {
                    OnTrigger(hitObj);
                    ShowGroundVFX();
                }
            }
            else
            {
                // With no radius the target must lie in the boundWidth × boundHeight rectangle and
                // be under 1 unit away.
                if (RangeUtility.GetRectContains(boundWidth, boundHeight, this, hitObj, false) &&(distance < 1))
                {
                    OnTrigger(hitObj);
                    ShowGroundVFX();
                }
                    
            }
        }

        return true;
    }


    protected override bool IsTargetPassBy()
    {
        return false;
    }
    #endregion override
}
