/*
 * Flies straight toward the aim and stops on the first hit, triggering one target directly plus
 * optional splash around its own position. CheckDistAndTrigger first decides whether the bullet is
 * close enough to anything. It then takes the first live target in range from hitTargetList,
 * triggers it and its splash, and removes the bullet after removeDelay. IsTargetPassBy covers
 * overshooting: once flight time passes the expected time to the aim, it tests targets around the
 * aim instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class StuckBullet : NonTargetingBullet
{
    #region override
    private float destTime;

    public override void InitBullet()
    {
        base.InitBullet();

        float distance = Vector3.Distance(from, aimPosition);
        // Expected time to reach the aim, e.g. 12 units at speed 24 gives 0.5 s; read by
        // IsTargetPassBy and the gizmo.
        destTime = distance / bulletSpeed;

        StartCoroutine(RemoveDistance(maxMoveDistance));

        if (boundDistance <= 0)
            DBG.LogError(boundDistance + "value is lower 0");
    }

    public override bool CheckDistAndTrigger()
    {
        if (hitTargetList == null)
            return false;

        Vector3 destPostion = transform.position;

        float distance = DistanceCurrentToTarget(aimPosition);

        bool canTrigger = false;
        // Proximity gate: the bullet must be within characterBound + boundDistance of the aim or
        // of any active character in skillArg.objList before hitTargetList is searched.
        if (distance <= (characterBound + boundDistance))
        {
            canTrigger = true;

        }
        else
        {
            for (int i = 0; i < skillArg.objList.Count; i++)
            {
                if (skillArg.objList[i] != null && CharObj.IsActiveChar(skillArg.objList[i]))
                {
                    distance = DistanceCurrentToTarget(skillArg.objList[i].transform.position);
                    if (distance <= (characterBound + boundDistance))
                    {
                        canTrigger = true;
                        break;
                    }
                }
            }

        }

        if (canTrigger)
        {
            for (int i = 0; i < hitTargetList.Count; i++)
            {
                CharObj hitObj = hitTargetList[i];

                if (hitObj == null)
                    continue;

                if (hitObj.IsDead())
                    continue;

                //Calc Distance
                distance = DistanceCurrentToTarget(hitObj.transform.position);

                // Rounding loosens the range test: with boundDistance 1, a target 1.4 away rounds
                // to 1 and is hit, while one 1.6 away rounds to 2 and is not.
                distance = Mathf.Round(distance);

                if (boundDistance > 0)
                {
                    bool b = distance <= boundDistance;
                    if (b)
                    {
                        OnTrigger(hitObj);

                        if (explosionAmount > 0)
                        {
                            //Trigger explosion area
                            List<CharObj> triggeredObj = new List<CharObj>();
                            // Splash covers other non-null entries within explosionAmount of the
                            // bullet's XZ position, skipping the directly hit target so it is not
                            // triggered twice.
                            for (int j = 0; j < hitTargetList.Count; j++)
                            {
                                if (hitTargetList[j] == null)
                                    continue;

                                if (hitTargetList[i] == hitTargetList[j])
                                    continue;


                                float disX = (destPostion.x - hitTargetList[j].transform.position.x);
                                float disZ = (destPostion.z - hitTargetList[j].transform.position.z);
                                float explosionDistance = Mathf.Sqrt(disX * disX + disZ * disZ);

                                if (explosionDistance <= explosionAmount)
                                    triggeredObj.Add(hitTargetList[j]);
                            }

                            OnTrigger(triggeredObj);
                        }
                        // The first qualifying target ends the bullet; later entries in
                        // hitTargetList are not checked.
                        DestroyBullet(removeDelay);
                        return true;
                    }
                }
                else
                {
                    // Without a radius the target must be inside the boundWidth × boundHeight
                    // rectangle and under 1 unit away; the splash then follows the same rule as
                    // above.
                    if (RangeUtility.GetRectContains(boundWidth, boundHeight, this, hitObj, false) && (distance < 1))
                    {
                        OnTrigger(hitObj);

                        if (explosionAmount > 0)
                        {
                            //Trigger explosion area
                            List<CharObj> triggeredObj = new List<CharObj>();
                            for (int j = 0; j < hitTargetList.Count; j++)
                            {
                                if (hitTargetList[j] == null || hitTargetList[i] == hitTargetList[j])
                                    continue;

                                float explosionDistance = Vector2.Distance(new Vector2(destPostion.x, destPostion.z), new Vector2(hitTargetList[j].transform.position.x, hitTargetList[j].transform.position.z));

                                if (explosionDistance <= explosionAmount)
                                    triggeredObj.Add(hitTargetList[j]);
                            }

                            OnTrigger(triggeredObj);
                        }

                        DestroyBullet(removeDelay);
                        return true;
                    }
                }

            }
        }

        return false;
    }

    protected virtual void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        Vector3 pos = transform.position;

        // Marks where the bullet should be at destTime, moving along its forward axis at
        // bulletSpeed.
        pos = from + transform.forward * bulletSpeed * destTime;

        Gizmos.color = Color.magenta;
        Gizmos.DrawSphere(pos, 0.1f);
    }

    #endregion override

    protected override bool IsTargetPassBy()
    {
        if (hitTargetList == null)
            return false;

        // Runs only after the expected arrival time, and from then on returns true on every call
        // whether or not a target was hit. A hit removes the bullet, and distances are measured
        // from the aim, not from the bullet.
        if (destTime < totDeltaTime)
        {
            for (int i = 0; i < hitTargetList.Count; i++)
            {
                CharObj hitObj = hitTargetList[i];

                if (hitObj == null)
                    continue;

                if (hitObj.IsDead())
                    continue;

                float distance = DistanceFromAimPosToTarget(hitObj.transform.position);
                if (boundDistance > 0)
                {
                    bool b = distance <= boundDistance;
                    if (b)
                    {

                        OnTrigger(hitObj);
                        DestroyBullet(removeDelay);

                        return true;
                    }
                }
                else
                {
                    if (RangeUtility.GetRectContains(boundWidth, boundHeight, this, hitObj, false) && (distance < 1))
                    {
                        OnTrigger(hitObj);
                        DestroyBullet(removeDelay);
                        return true;
                    }
                }
            }
            return true;
        }
        return false;
    }
}
