using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shot that flies out to its aim point and comes back to the attacker, hitting the characters
/// it passes. With isReturnHit the targets can be hit again on the way back.
/// </summary>
public class BoomerangBullet : NonTargetingBullet
{
	/// <summary>
	/// Sideways swing of the flight: the shot drifts floatsin units to the side at mid flight.
	/// </summary>
	public float floatsin = 1.0f;
	public bool isReturnHit = false;
	public bool isReturn = false;

	float outDistance;
	Vector3 returnFrom;
	float returnTime;

	public override void InitBullet()
	{
		base.InitBullet();
		isReturn = false;
		outDistance = Vector2.Distance(new Vector2(from.x, from.z), new Vector2(aimPosition.x, aimPosition.z));
	}

	protected override void BulletTransformUpdate()
	{
		if (isReturn == false)
		{
			base.BulletTransformUpdate();
			transform.position += transform.right * SwingOffset(Vector2.Distance(new Vector2(from.x, from.z), new Vector2(transform.position.x, transform.position.z)));
			return;
		}

		// On the way back the shot heads for the weapon bone, or the attacker, wherever it now is.
		returnTime += Time.deltaTime;
		Vector3 returnTo = IsAttachedWeapon ? weaponBone.position : attacker.transform.position;
		Vector3 dir = returnTo - returnFrom;
		float moved = bulletSpeed * returnTime;
		if (moved >= dir.magnitude)
		{
			transform.position = returnTo;
			DestroyBullet();
			return;
		}
		transform.position = returnFrom + dir.normalized * moved;
	}

	float SwingOffset(float distance)
	{
		if (outDistance <= 0f)
			return 0f;
		return Mathf.Sin(Mathf.Clamp01(distance / outDistance) * Mathf.PI) * floatsin;
	}

	public override bool CheckDistAndTrigger()
	{
		if (hitTargetList == null)
			return false;

		for (int i = 0; i < hitTargetList.Count; i++)
		{
			CharObj hitObj = hitTargetList[i];
			if (hitObj == null || hitObj.IsDead())
				continue;

			if (DistanceCurrentToTarget(hitObj.transform.position) <= boundDistance)
				OnTrigger(hitObj);
		}
		return true;
	}

	/// <summary>
	/// Passing the aim point turns the shot around instead of ending it.
	/// </summary>
	protected override bool IsTargetPassBy()
	{
		if (isReturn)
			return false;
		return base.IsTargetPassBy();
	}

	protected override bool OnTargetPassed()
	{
		isReturn = true;
		returnFrom = transform.position;
		returnTime = 0f;
		if (isReturnHit)
			ResetTargetArray();
		return true;
	}

	/// <summary>
	/// Every target may be hit once more.
	/// </summary>
	public void ResetTargetArray()
	{
		if (hitCheckDictionary == null)
			return;

		List<CharObj> keys = new List<CharObj>(hitCheckDictionary.Keys);
		for (int i = 0; i < keys.Count; i++)
			hitCheckDictionary[keys[i]] = true;
	}
}
