/*
 * Builds one bullet for the gear. It creates the shared pool from bulletDefaultVFX the first time
 * it is needed, then takes a bullet by that VFX name. The bullet is placed shootHeight above from
 * and given the gear's settings, then activated, and its DestroyBullet is kept in removeAction.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BulletShooterGear
{
	/// <summary>
	/// Takes a bullet of type T from the shared pool, made from bulletDefaultVFX, and hands it this
	/// gear's attacker, skill, targets and settings. With reviseYAxis the aim point is taken down
	/// to the launch height.
	/// </summary>
	protected T InstanceBulletAndVFX<T>(Vector3 from, Vector3 lookAt, List<CharObj> targetArray = null, bool reviseYAxis = true) where T : BulletBase
	{
		if (reviseYAxis && this.reviseYAxis)
			lookAt.y = from.y;

		if (poolInstance == null)
			poolInstance = new BulletShooter.BulletPool(bulletDefaultVFX);

		T bullet = poolInstance.GetBullet<T>(bulletDefaultVFX.name);
		// When the pool has no bullet under that name, its resource is switched to
		// bulletDefaultVFX and the fetch is tried once more.
		if (bullet == null)
		{
			poolInstance.SetChangeVFXResource(bulletDefaultVFX);
			bullet = poolInstance.GetBullet<T>(bulletDefaultVFX.name);
		}
		bool reused = bullet.isRunning == false;

		bullet.transform = bullet.GetComponent<Transform>();
		bullet.transform.position = from + new Vector3(0f, shootHeight, 0f);
		if (lookAt != from)
			bullet.transform.LookAt(lookAt);

		bullet.attacker = attacker;
		bullet.skillArg = skill;
		bullet.hitTargetList = targetArray;
		// This is read back from the transform, so it includes shootHeight: with from.y 0 and
		// shootHeight 1.5 the shot starts at 1.5 while a revised lookAt.y is 0, so it flies
		// downward.
		bullet.shootStartPos = bullet.transform.position;
		bullet.aimPosition = lookAt;
		bullet.bulletSpeed = randomBulletSpeed ? Random.Range(bulletSpeed * 0.5f, bulletSpeed * 1.5f) : bulletSpeed;
		bullet.maxMoveDistance = maximumMoveDist;
		bullet.boundDistance = hitBoundSize;
		bullet.explosionAmount = explosionAmount;
		bullet.TimeDuration = totTimeDuration;
		bullet.removeDelay = removeDelayTime;
		bullet.HitVFX = hitVFX;
		bullet.onlyShowHitVFXOnTarget = onlyShowHitVFXOnTarget;
		bullet.hitVFXRemoveTime = hitVFXRemoveTime;
		bullet.hitEventAction = hitAction;
		bullet.hitArrayEventAction = hitTheyAction;
		bullet.isHitActive = IsHitAction;
		bullet.injectAvailable = injectAvailable;
		bullet.inViwerScene = inViewScene;
		bullet.OnDestroy = OnDestroy;

		bullet.gameObject.SetActive(true);
		// InitBullet runs only for a pooled bullet that is not running, and only after the bullet
		// has been activated.
		if (reused)
			bullet.InitBullet();

		removeAction = bullet.DestroyBullet;
		return bullet;
	}
}
