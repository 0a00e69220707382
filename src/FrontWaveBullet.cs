/*
 * Sweeps a wave that hits each living, still-hittable target once, when the target's x comes
 * within boundDistance of the wave's x, whatever its z. The once-only flags come from
 * NonTargetingBullet, and InitBullet starts a RemoveDistance coroutine with maxMoveDistance.
 */
using UnityEngine;

public class FrontWaveBullet : NonTargetingBullet
{
	public override void InitBullet ()
	{
		base.InitBullet ();
		StartCoroutine(RemoveDistance(this.maxMoveDistance));
	}
	
	public override bool CheckDistAndTrigger ()
	{
		Vector3 pos = transform.position;

		if (this.hitTargetList == null || this.hitCheckDictionary == null)
			return false;
			
		for (int i = 0; i < hitTargetList.Count; i += 1)
		{
			if(hitTargetList[i] == null || !hitCheckDictionary.ContainsKey(hitTargetList[i]))
				continue;
			if (hitTargetList[i].IsDead() || !hitCheckDictionary[hitTargetList[i]])
				continue;
			
			float dist = pos.x - hitTargetList[i].transform.position.x;
			
			if (Mathf.Abs(dist) < boundDistance)
			{
				this.OnTrigger(hitTargetList[i]);
			}
		}

		return false;
	}

	protected override bool IsTargetPassBy()
	{
		return false;
	}
}
