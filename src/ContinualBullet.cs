/*
 * Runs a bullet that repeats its hit on a timer instead of colliding. Each frame, Update lets the
 * base class advance and then reports through the toggle callbacks who is inside the
 * explosionAmount radius. CheckDistAndTrigger first removes dead or unsearchable targets and adds
 * up time while the attacker is not stopped. On each tick it either aims a spawned effect at one
 * random living target (shooting type) or hits every target inside a circle or a rectangle. The
 * spawned effect is kept in instanceVFX, and its child parts are played, paused and rewound
 * together through three component lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Strikes on a timer. Each time hitAfterDeltaTime reaches delayTime it hits once and counts a
/// loop, and it ends on the tick after loopCount hits (with loopCount -1 the loop index is
/// held below the count, so it hits on every tick until the bullet itself ends).
/// </summary>
public class ContinualBullet : BulletBase
{
	public int loopCount = 1;
	public int currentLoopIndex = 0;
	public bool isFollowing = false;
	public bool isShootingType = true;
	public float DelayTime
	{
		get
		{
			return delayTime;
		}
		set
		{
			delayTime = value;
		}
	}

	/// <summary>
	/// Seconds between ticks. The timer adds Time.deltaTime and fires once it reaches this value,
	/// so 1 means one hit per second of unstopped attacker time.
	/// </summary>
	float delayTime = 1f;
	public BulletShooter.ToggleEventAction hitToggleHitAction = null;
	public BulletShooter.ToggleTheyEventAction hitToggleArrayAction = null;
	/// <summary>
	/// Time gathered toward the next tick. It is seeded by InitBullet and reset to zero on every
	/// tick.
	/// </summary>
	private float hitAfterDeltaTime = 0f;

	/// <summary>
	/// These lists hold child components of instanceVFX, filled by GetChildObjList, so they can be
	/// started, paused and rewound together with the effect.
	/// </summary>
	[SerializeField]
	public List<ParticleSystem> hitVFXparticleList = new List<ParticleSystem>();
	[SerializeField]
	public List<PointSpawner>  hitVFXpointSpawnerList = new List<PointSpawner>();
	[SerializeField]
	public List<Fx_Base> hitVFXfxBaseList = new List<Fx_Base>();

	/// <summary>
	/// When this is set and isFollowing is on, the bullet tracks this transform instead of the
	/// first target.
	/// </summary>
	public Transform attachTransform = null;

	public GameObject continualVFX = null;
	private GameObject instanceVFX = null;

	public bool isHitFirstTick = false;
	public float firstTickDelay = 0f;

	private bool isBeforePaused = false;


	public override void InitBullet ()
	{
		base.InitBullet ();

		// The effect is created once up front and then hidden; each tick shows it again through
		// ChildParticleVFXPlay.
		if (continualVFX != null && isShootingType == true)
		{
			instanceVFX = (GameObject)Instantiate(continualVFX, this.transform.position, Quaternion.identity );
			instanceVFX.transform.SetParent(this.transform);
			
			GetChildObjList<ParticleSystem>(instanceVFX.transform,ref this.hitVFXparticleList);
			GetChildObjList<PointSpawner>(instanceVFX.transform,ref this.hitVFXpointSpawnerList);
			GetChildObjList<Fx_Base>(instanceVFX.transform,ref this.hitVFXfxBaseList);
			
			instanceVFX.SetActive(false);

		}

		// Seeding the timer makes the first hit land after firstTickDelay rather than a full
		// delayTime. With delayTime 1 and firstTickDelay 0.2, the timer starts at 0.8 and reaches
		// 1 after 0.2 s.
		if( isHitFirstTick == true )
		{
			hitAfterDeltaTime = delayTime - firstTickDelay;
		}
		else
		{
			hitAfterDeltaTime = 0;
		}

		// Resetting the loop index and removing any leftover ground effect lets the same object
		// start a fresh run.
		currentLoopIndex = 0;
		DestroyObject(groundInstanceVFX);
	}

	protected override void BulletTransformUpdate() 
	{
		// Only x and z follow the anchor, so the bullet keeps its own height. attachTransform wins
		// over the first target when both exist.
		if (hitTargetList == null)
			return;
		if (isFollowing)
		{
			if (attachTransform != null)
			{
				Vector3 pos = this.transform.position;
				pos.x = attachTransform.transform.position.x;
				pos.z = attachTransform.transform.position.z;
				this.transform.position = pos;
			}
			else if (hitTargetList.Count > 0 && hitTargetList[0] != null)
			{
				Vector3 pos = this.transform.position;
				pos.x = hitTargetList[0].transform.position.x;
				pos.z = hitTargetList[0].transform.position.z;
				this.transform.position = pos;
			}
		}
	}

	protected override void Update ()
	{
		base.Update ();
		// The toggle check is skipped once the bullet stops running, or while IsFinishing returns
		// true.
		if (isRunning && !IsFinishing())
		{
			CheckToggleEventAtFrame();
		}
	}

	// NOTE: 타이밍에 관계없이 매 프레임 체크를 한다.
	public void CheckToggleEventAtFrame() 
	{
		// Every target is reported each frame: true if inside the radius, false if outside. The
		// array callback is called twice per frame, even when one of the lists is empty.
		if (hitToggleArrayAction == null && hitToggleHitAction == null)
			return;
		
		List<CharObj> hitListTrue = new List<CharObj>();
		List<CharObj> hitListFalse = new List<CharObj>();

		if (hitTargetList.Count == 0)
			return;
		
		for (int i = 0; i < hitTargetList.Count; i++) 
		{
			if (hitTargetList[i] == null)
				continue;
			if (hitTargetList[i].NonSearchTarget())
				continue;

			// explosionAmount is the radius for the inside/outside toggle; OnDrawGizmos draws this
			// same value as a sphere.
			if (RangeUtility.GetRangeContains(this.explosionAmount, this.transform, hitTargetList[i].transform)) 
			{
				if (hitToggleHitAction != null) 
				{
					hitToggleHitAction(hitTargetList[i], skillArg, true, 0);
				}
				hitListTrue.Add(hitTargetList[i]);
			} 
			else 
			{
				if (hitToggleHitAction != null) 
				{
					hitToggleHitAction(hitTargetList[i], skillArg, false, 0);
				}
				hitListFalse.Add(hitTargetList[i]);
			}
		}

		if (hitToggleArrayAction != null) 
		{
			hitToggleArrayAction(hitListTrue, skillArg, true);
			hitToggleArrayAction(hitListFalse, skillArg, false);
		}
	}

	public override bool CheckDistAndTrigger() 
	{
		// Dead or unsearchable targets are collected first and removed afterwards, so removing
		// them does not shift the indices the loop is walking.
		if( hitTargetList != null )
		{
			List<CharObj> removeHitArray = new List<CharObj>();
			
			for( int i=0 ; i<hitTargetList.Count ; i++ )
			{
				if( hitTargetList[i] != null && (hitTargetList[i].IsDead() == true || hitTargetList[i].NonSearchTarget()))
				{
					removeHitArray.Add(hitTargetList[i]);
				}
			}

			for( int i=0 ; i<removeHitArray.Count ; i++ )
			{
				hitTargetList.Remove(removeHitArray[i]);
			}
		}
		
		if (hitAfterDeltaTime >= delayTime) 
		{
			hitAfterDeltaTime = 0;

			// An endless loop (loopCount -1) pins the index at -2 on each tick. The end test -1 <=
			// -2 then never passes, and the increment below only brings the index back to -1.
			if( loopCount == -1 )
			{
				currentLoopIndex = loopCount - 1;
			}

			if( loopCount <= currentLoopIndex )
			{
				DestroyBullet();
				return true;
			}

			if( isShootingType == true )
			{
				// If no effect exists, it is built here, this time with a RemoveVFX set to one
				// second. Without continualVFX the tick is abandoned without counting a loop, even
				// though the timer has already been reset.
				if( instanceVFX == null )
				{
					if (continualVFX != null)
					{
						instanceVFX = (GameObject)Instantiate(continualVFX, this.transform.position, Quaternion.identity );
						instanceVFX.transform.SetParent(this.transform);

						RemoveVFX vfx = instanceVFX.AddComponent<RemoveVFX>();

						vfx.removeTime = 1f;


						GetChildObjList<ParticleSystem>(instanceVFX.transform,ref this.hitVFXparticleList);
						GetChildObjList<PointSpawner>(instanceVFX.transform,ref this.hitVFXpointSpawnerList);
						GetChildObjList<Fx_Base>(instanceVFX.transform,ref this.hitVFXfxBaseList);
					}
					else
					{
						DBG.LogError("Not found continual VFX");
						return false;
					}
				}


				// With no targets, the effect aims at a ground point beside the bullet, shifted
				// along its right axis by a random -8 to 5 units, and no hit is applied.
				if (hitTargetList == null || hitTargetList.Count == 0)
				{
					Vector3 target = this.transform.position;
					target.y = 0;

					Vector3 randVec = this.transform.right * UnityEngine.Random.Range(-8f,5f);
					target += randVec;

					instanceVFX.transform.LookAt(target);
				}
				else
				{
					// A random start index spreads shots across the targets; findAliveTarget then
					// walks forward from it to the first living one.
					int idx = UnityEngine.Random.Range(0, hitTargetList.Count);

					CharObj charObj = findAliveTarget(this.hitTargetList, idx, 0);

					// When no target is alive, the hit is still applied with a null target and
					// true as the third argument, and the effect aims at aimPosition.
					if (charObj == null)
					{
						instanceVFX.transform.LookAt(aimPosition);

						this.HitAction(charObj, true, true);

						ShowGroundVFX();
					}
					else
					{
						instanceVFX.transform.LookAt(charObj.transform.position);

						this.HitAction(charObj, true, false);

						ShowGroundVFX();

						// The hit effect sits at the target's head bone, jittered by up to 0.8 on
						// x and 0.5 on y.
						Vector3 vfxPos = charObj.headBone.position;
						float randX = UnityEngine.Random.Range(-0.8f,0.8f);
						float randY = UnityEngine.Random.Range(-0.5f,0.5f);
						
						vfxPos.x += randX;
						vfxPos.y += randY;

						ShowHitVFX(vfxPos);
					}
				}
			}
			else
			{
				List<CharObj> hitArray = new List<CharObj>();
				
				if (hitTargetList != null && hitTargetList.Count > 0)
				{
					for (int i = 0; i < hitTargetList.Count; i += 1) 
					{
						// Null entries skip the range tests but are still passed to HitAction one
						// at a time.
						if (hitTargetList[i] == null)
						{
							this.HitAction(hitTargetList[i], true, false);
							continue;
						}

						// A positive boundDistance selects a circle test. Otherwise a target
						// counts as in range if either form of GetRectContains accepts it.
						if (this.boundDistance > 0) 
						{
							if (RangeUtility.GetRangeContains(this.boundDistance, this.transform, hitTargetList[i].transform)) 
							{
								ShowHitVFX(hitTargetList[i].transform.position);
								ShowGroundVFX();
								
								// Targets are batched only when the array callback exists and the
								// single callback does not; otherwise each target is hit at once.
								if (this.hitArrayEventAction != null && this.hitEventAction == null)
								{
									hitArray.Add(hitTargetList[i]);
								}
								else
								{
									this.HitAction(hitTargetList[i], true, false);
								}
							}
						} 
						else 
						{
							if (RangeUtility.GetRectContains(boundWidth, boundHeight, this.transform, hitTargetList[i].transform, false) ||
							    RangeUtility.GetRectContains(boundWidth, boundHeight, this.transform, hitTargetList[i].transform, true)) 
							{
								ShowHitVFX(hitTargetList[i].transform.position);
								ShowGroundVFX();
								
								if (this.hitArrayEventAction != null && this.hitEventAction == null)
								{
									hitArray.Add(hitTargetList[i]);
								}
								else
								{
									this.HitAction(hitTargetList[i], true, false);
								}
							}
						}
					}
					
					// The batch is sent once after the loop, even if no target was in range.
					if (this.hitArrayEventAction != null && this.hitEventAction == null) 
					{
						this.HitAction(hitArray, true, false);
					}
				}
			}
			
			// Each completed tick replays the child effects and advances both counters before
			// reporting a trigger.
			ChildParticleVFXPlay(true);
			this.shootCount ++;
			currentLoopIndex ++;
			return true;
		}

		// Time only advances while the attacker is not stopped, so a stopped attacker freezes the
		// tick schedule.
		if( attacker.m_bStateStop == false )
		{
			hitAfterDeltaTime += Time.deltaTime;
		}

		return false;
	}

	bool ContainsRect(Vector3 targetPos)
	{
		// The rectangle spans half the width on each side of the bullet in world x, and runs from
		// the bullet's z forward by boundHeight. The identity rotation leaves the target offset
		// unchanged, so the test ignores the bullet's facing.
		Rect rect = new Rect ((transform.position + Vector3.right * boundWidth * -0.5f).x, transform.position.z, boundWidth, boundHeight);
		Quaternion quaternion = Quaternion.identity;
		
		Vector3 dist = targetPos - transform.position;
		Vector3 pos = transform.position + quaternion * dist;
		
		return rect.Contains (new Vector2 (pos.x, pos.z));
	}

	protected override bool IsTargetPassBy()
	{
		return false;
	}

	/// <summary>
	/// Scans from selectIdx, wrapping to index 0 past the end, and gives up once recursiveIdx
	/// exceeds the count. With three dead targets and a start index of 1, it visits 1, 2, wraps to
	/// 0, and returns null when recursiveIdx reaches 4.
	/// </summary>
	CharObj findAliveTarget(List<CharObj> array, int selectIdx, int recursiveIdx)
	{
		if (recursiveIdx > array.Count)
			// 살아있는 놈이 하나도 없다
		{
			return null;
		}

		if (selectIdx < array.Count)
		{
			if (array[selectIdx] == null || array[selectIdx].IsDead())
			{
				return findAliveTarget(array, selectIdx += 1, recursiveIdx += 1);
			}
			else
			{
				return array[selectIdx];
			}
		}
		else
		{
			return findAliveTarget(array, 0, recursiveIdx += 1);
		}
	}

	/// <summary>
	/// Both branches need continualVFX set. False hides the effect and stops its parts; true shows
	/// the effect and restarts its parts, but only if instanceVFX exists.
	/// </summary>
	void ChildParticleVFXPlay(bool isDoPlay)
	{
		if( continualVFX != null )
		{
			if (isDoPlay == false)
			{
				instanceVFX.SetActive(false);

				for (int i = 0; i < hitVFXparticleList.Count; i += 1) 
				{
					if (hitVFXparticleList[i] != null)
					{
						hitVFXparticleList[i].Stop ();
					}
				}
				for (int i = 0; i < hitVFXpointSpawnerList.Count; i += 1) 
				{
					hitVFXpointSpawnerList[i].isRunning = false;
				}
				for (int i = 0; i < hitVFXfxBaseList.Count; i += 1) 
				{
					hitVFXfxBaseList[i].isRunning = false;
				}

			}
			else 
			{
				if (instanceVFX != null)
				{
					instanceVFX.SetActive(true);
					
					for (int i = 0; i < hitVFXparticleList.Count; i += 1) 
					{
						if (hitVFXparticleList[i] != null)
						{
							hitVFXparticleList[i].Play ();
						}
					}
					for (int i = 0; i < hitVFXpointSpawnerList.Count; i += 1) 
					{
						hitVFXpointSpawnerList[i].isRunning = true;
					}
					for (int i = 0; i < hitVFXfxBaseList.Count; i += 1) 
					{
						hitVFXfxBaseList[i].isRunning = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Particles are paused rather than stopped, so OnBulletAnimResume can continue them through
	/// ChildParticleVFXPlay(true).
	/// </summary>
	void ChildVFXPaused()
	{
		if( continualVFX != null )
		{
			for (int i = 0; i < hitVFXparticleList.Count; i += 1) 
			{
				if (hitVFXparticleList[i] != null)
				{
					hitVFXparticleList[i].Pause ();
				}
			}
			for (int i = 0; i < hitVFXpointSpawnerList.Count; i += 1) 
			{
				hitVFXpointSpawnerList[i].isRunning = false;
			}
			for (int i = 0; i < hitVFXfxBaseList.Count; i += 1) 
			{
				hitVFXfxBaseList[i].isRunning = false;
			}
		}
	}

	/// <summary>
	/// Hides the effect, stops its particles, and switches the spawners and effect components off
	/// and straight back on.
	/// </summary>
	void ChildVFXRewind()
	{
		if( continualVFX != null )
		{
			instanceVFX.SetActive(false);
			
			for (int i = 0; i < hitVFXparticleList.Count; i += 1) 
			{
				if (hitVFXparticleList[i] != null)
				{
					hitVFXparticleList[i].Stop ();
				}
			}
			for (int i = 0; i < hitVFXpointSpawnerList.Count; i += 1) 
			{
				// NOTE: prefab으로 만들어지면 light가 재생되지 않는 경우가 있어서 enable을 조정
				this.hitVFXpointSpawnerList[i].enabled = false;
				this.hitVFXpointSpawnerList[i].enabled = true;
			}
			for (int i = 0; i < hitVFXfxBaseList.Count; i += 1) 
			{
				hitVFXfxBaseList[i].isRunning = false;
				hitVFXfxBaseList[i].isRunning = true;
			}
		}
	}

	protected override bool IsFinishing()
	{
		// With no final-skill time left, nothing counts as finishing. Otherwise a running attacker
		// finishes unless this is a FINAL skill, and a stopped attacker always finishes.
		if (BattleMgr.s_Instance.m_iFinalSkillTime <= 0)
			return false;
		// AI의 경우는 죽어달리기를 할 가능성이 높기때문에 금한다
		else if (attacker.m_bStateStop == false)
			return !(this.skillArg.m_eSkillType == eSkillType.FINAL);
		return true;
	}

	protected override bool IsTargetAlive()
	{
		// Unlike NonTargetingBullet, an empty list here means no living target; a single living
		// target is enough to return true.
		if (this.hitTargetList == null || this.hitTargetList.Count == 0)
			return false;

		bool isAlive = false;
		
		for (int i = 0; i < hitTargetList.Count; ++i)
		{
			isAlive |= !hitTargetList[i].IsDead();
		}
		
		return isAlive;
	}

	protected IEnumerator ReplayChildVFX()
	{
		// Waits one second before showing the child effects again.
		yield return new WaitForSeconds(1);

		this.ChildParticleVFXPlay(true);
	}

	protected override void OnBulletAnimResume()
	{
		base.OnBulletAnimResume ();
		ChildParticleVFXPlay(true);
	}

	protected override void OnBulletAnimPaused()
	{
		base.OnBulletAnimPaused ();
		ChildVFXPaused();
	}

	protected override void ShowGroundVFX()
	{
		if (this.groundVFX != null) 
		{
			// The ground effect is placed under aimPosition at height 0 and removed after
			// groundDestroyTime. Only the latest instance is kept in groundInstanceVFX.
			groundInstanceVFX = (GameObject)Instantiate(this.groundVFX, this.aimPosition, Quaternion.identity );
			
			Vector3 pos = this.aimPosition;
			pos.y = 0;
			groundInstanceVFX.transform.position = pos;

			RemoveVFX vfx = groundInstanceVFX.AddComponent<RemoveVFX>();
			vfx.removeTime = groundDestroyTime;
		}
	}

	public override void DestroyBullet() 
	{
		// The ground effect and OnDestroy run before instanceVFX is destroyed. With OnRelease set,
		// the object is handed back and deactivated; otherwise the DestroyBullet(removeDelay)
		// overload takes over.
		if (transform == null)
			return;

		ShowGroundVFX();

		if (OnDestroy != null)
			OnDestroy();
		
		if (this != null  && instanceVFX != null)
			DestroyObject(instanceVFX);

		if (this != null && gameObject != null)
		{
			if(OnRelease != null)
			{
				OnRelease(this);
				this.gameObject.SetActive(false);
				isRunning = false;
			}
			else
			{
				DestroyBullet(removeDelay);
			}
		}
	}

	protected override void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere (this.transform.position, this.explosionAmount);

		// The rectangle is drawn only in rectangle mode, matching the boundDistance <= 0 branch of
		// CheckDistAndTrigger.
		if (boundWidth > 0 && boundDistance <= 0)
		{
			Gizmos.DrawLine (transform.position + transform.right * boundWidth * 0.5f, transform.position + transform.right * boundWidth * -0.5f);
			Gizmos.DrawLine (transform.position + transform.right * boundWidth * 0.5f, transform.position + transform.right * boundWidth * 0.5f + transform.forward * boundHeight);
			Gizmos.DrawLine (transform.position + transform.right * boundWidth * -0.5f, transform.position + transform.right * boundWidth * -0.5f + transform.forward * boundHeight);
			Gizmos.DrawLine (transform.position + transform.right * boundWidth * 0.5f + transform.forward * boundHeight, transform.position + transform.right * boundWidth * -0.5f + transform.forward * boundHeight);
		}
	}
}
