using UnityEngine;
using System.Collections.Generic;

public partial class BulletShooter : MonoBehaviour
{
    /// <summary>
    /// Takes a bullet of type T from the pool, puts it at from facing lookAt, and hands it this
    /// shooter's attacker, skill, targets, hit events and settings. With reviseYAxis and no free
    /// aim, the aim point is taken down to the launch height. removeAction then removes this
    /// bullet.
    /// </summary>
    protected T InstanceBulletAndVFX<T>(Vector3 from, Vector3 lookAt, List<CharObj> targetArray = null, bool reviseYAxis = true) where T : BulletBase
    {
        if (reviseYAxis && yPositionRevise && !freeAimPos)
        {
            lookAt.y = from.y;
        }

        T bullet = poolInstance.GetBullet<T>();
        // A pooled bullet that has flown before is stopped; Start will not run again, so it is
        // set up here.
        bool reused = bullet.isRunning == false;

        bullet.transform = bullet.GetComponent<Transform>();
        bullet.transform.position = from;
        if (lookAt != from)
        {
            bullet.transform.LookAt(lookAt);
        }
        bullet.transform.localScale = bulletScale;

        bullet.attacker = attacker;
        bullet.skillArg = skill;
        bullet.hitTargetList = targetArray;
        bullet.shootStartPos = from;
        bullet.aimPosition = lookAt;
        bullet.bulletSpeed = randomBulletSpeed ? Random.Range(bulletSpeed * 0.5f, bulletSpeed * 1.5f) : bulletSpeed;
        bullet.boundDistance = hitBoundSize;
        bullet.explosionAmount = explosionAmount;
        bullet.TimeDuration = totTimeDuration;
        bullet.removeDelay = removeDelayTime;
        bullet.HitVFX = preHitVFX;
        bullet.onlyShowHitVFXOnTarget = onlyShowHitVFXOnTarget;
        bullet.hitVFXRemoveTime = hitVFXRemoveTime;
        bullet.hitEventAction = hitAction;
        bullet.hitArrayEventAction = hitTheyAction;
        bullet.isHitActive = IsHitAction;
        bullet.injectAvailable = InjectAvailable;
        bullet.inViwerScene = inViewScene;
        bullet.OnDestroy = OnDestroy;
        OnDestroy = null;

        bullet.gameObject.SetActive(true);
        if (reused)
        {
            bullet.InitBullet();
        }

        removeAction = bullet.DestroyBullet;
        return bullet;
    }
}
