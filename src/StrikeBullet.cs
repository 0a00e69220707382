/*
 * Drops a bullet straight down from its spawn height to the ground in durationFallTime seconds,
 * then strikes around the aim point. BulletTransformUpdate moves only y. CheckDistAndTrigger fires
 * once y reaches 0, and onTriggered keeps the strike to a single time.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrikeBullet : NonTargetingBullet
{
    public float removeTime = 2f;
    public float durationFallTime = 0.2f;

    private float highY;
    private float destY;

    #region override
    public override void InitBullet()
    {
        base.InitBullet();

        onTriggered = false;

        highY = transform.position.y;
        destY = aimPosition.y;

        timeDuration = removeTime;
    }

    bool onTriggered = false;
    protected override void BulletTransformUpdate()
    {
        // The strike stops if the attacker dies, except in the viewer scene.
        if (attacker.IsDead() && !inViwerScene)
            isRunning = false;

        float dis = Mathf.Abs(highY - destY);
        // a = 2·h/t² makes the fall take durationFallTime: h 10 and t 0.2 give a = 500, and
        // 0.5·500·0.2² = 10. A zero height gives zero acceleration.
        float Acceleration = 2 * dis / (durationFallTime * durationFallTime);

        if (dis == 0)
            Acceleration = 0;

        // Calc To positon;
        float y = from.y + 0.5f * -Acceleration * totDeltaTime * totDeltaTime;
        // The drop is clamped at ground 0 rather than at destY; x and z stay where they are.
        if (y < 0)
            y = 0;

        float offsetX = transform.position.x;
        float offsetZ = transform.position.z;

        transform.position = new Vector3(offsetX, y, offsetZ);
    }

    public override bool CheckDistAndTrigger()
    {
        Vector3 destPostion = transform.position;


        if (destPostion.y <= 0 && isRunning && !onTriggered)   //AutoDestroy
        {
            // Hit calc
            List<CharObj> triggeredObj = new List<CharObj>();

            if (hitTargetList != null)
            {
                for (int i = 0; i < hitTargetList.Count; i++)
                {
                    if (hitTargetList[i] == null || hitTargetList[i].IsDead())
                        continue;

                    float distance = Vector2.Distance(new Vector2(hitTargetList[i].transform.position.x, hitTargetList[i].transform.position.z), new Vector2(aimPosition.x, aimPosition.z));

                    // A target is hit if its XZ distance from the aim is within either
                    // boundDistance or explosionAmount.
                    if (boundDistance >= distance || explosionAmount >= distance)
                        triggeredObj.Add(hitTargetList[i]);
                }
            }

            OnTrigger(triggeredObj);
            ShowHitVFX(destPostion);
            ShowGroundVFX();

            DestroyBullet(removeDelay);
            onTriggered = true;
            return false;
        }

        return false;
    }

    #endregion override
    protected override void OnDrawGizmos()
    {
        Vector3 tempPos = transform.position;

        tempPos.y = 0;

        Gizmos.color = Color.red;

        Gizmos.DrawWireSphere(tempPos, explosionAmount);
    }


    protected override bool IsTargetPassBy()
    {
        return false;
    }
}
