/*
 * Tracks which targets a multi-target bullet has already struck, so each is hit at most once per
 * shot. hitCheckDictionary maps each target to true until OnTrigger uses it up. InitBullet
 * rebuilds the map, NewInjectTargets adds late targets as hittable, and subclasses decide when to
 * call OnTrigger. With a weapon bone attached, the bullet rides that bone and faces the attacker's
 * forward direction instead of using the base movement.
 */
using System.Collections.Generic;
using UnityEngine;

public class NonTargetingBullet : BulletBase
{
	/// <summary>
	/// True means the target may still be hit this shot; false means it has already been hit.
	/// </summary>
	protected Dictionary<CharObj, bool> hitCheckDictionary;

	protected Transform weaponBone = null;
	protected bool IsAttachedWeapon = false;
	public Transform AttachWeaponBone
	{
		get
		{
			return weaponBone;
		}
		set
		{
			if (value != null)
			{
				weaponBone = value;
				IsAttachedWeapon = true;
			}
			else
			{
				weaponBone = null;
				IsAttachedWeapon = false;
			}
		}
	}

	public override void InitBullet ()
	{
		base.InitBullet ();
		// An existing map is cleared rather than replaced, so a reused bullet starts with all
		// targets hittable again. Duplicate list entries share one key.
		if (this.hitCheckDictionary != null)
		{
			this.hitCheckDictionary.Clear();
		}
		else
		{
			this.hitCheckDictionary = new Dictionary<CharObj, bool>();
		}
		
		if (this.hitTargetList != null && this.hitTargetList.Count > 0)
		{
			for (int i = 0; i < this.hitTargetList.Count; i += 1)
			{
				if (this.hitCheckDictionary.ContainsKey(hitTargetList[i]) == false) 
				{
					this.hitCheckDictionary.Add(hitTargetList[i], true);
				} 
				else 
				{
					this.hitCheckDictionary[hitTargetList[i]] = true;
				}
			}
		}
	}

	protected override void BulletTransformUpdate()
	{
		if (IsAttachedWeapon)
		{
			if(transform != null)
			{
				transform.position = weaponBone.position;
				transform.LookAt(transform.position + attacker.transform.forward * 2f);
			}
		}
		else
		{
			base.BulletTransformUpdate();
		}
	}

	protected virtual void OnTrigger(CharObj hitTarget)
	{
		if (this.hitCheckDictionary == null)
			return;

		// Inactive or uninitialised targets are skipped without clearing their flag, so a later
		// call can still hit them. The target must already be a key, because the indexer below is
		// read without ContainsKey.
		if(hitTarget.gameObject.activeInHierarchy == false || hitTarget.IsInitDone == false) 
			return;

		if (this.hitCheckDictionary[hitTarget])
		{
			if (this.hitArrayEventAction != null)
			{
				List<CharObj> correctHitTaret = new List<CharObj>();
				correctHitTaret.Add(hitTarget);
				this.HitAction(correctHitTaret, true, false);
			}
			else
			{
				this.HitAction(hitTarget, true, false);
			}
			this.hitCheckDictionary[hitTarget] = false;
		}
	}

	protected virtual void OnTrigger(List<CharObj> hitTargetList)
	{
		if (this.hitCheckDictionary == null)
			return;

		List<CharObj> correctHitTaret = new List<CharObj>();
		for (int i = 0; i < hitTargetList.Count; i += 1) 
		{
			if (this.hitCheckDictionary.ContainsKey(hitTargetList[i]) && this.hitCheckDictionary[hitTargetList[i]])
			{
				if(hitTargetList[i].gameObject.activeInHierarchy == false || hitTargetList[i].IsInitDone == false) 
					continue;
				
				this.hitCheckDictionary[hitTargetList[i]] = false;
				correctHitTaret.Add(hitTargetList[i]);
				// Per-target hits fire only when there is no array callback. With one, the targets
				// are sent together once after the loop, possibly as an empty list.
				if (this.hitArrayEventAction == null && this.hitEventAction != null)
				{
					this.HitAction(hitTargetList[i], true, false);
				}
			}
		}
		
		if (this.hitArrayEventAction != null)
		{
			this.HitAction(correctHitTaret, true, false);
		}
	}

	protected override bool IsFinishing()
	{
		if (BattleMgr.s_Instance == null)
			return false;

		if (BattleMgr.s_Instance.m_iFinalSkillTime <= 0)
		{
			return false;
		}
		// AI의 경우는 죽어달리기를 할 가능성이 높기때문에 금한다
		else if (attacker.m_bStateStop == false)
		{
			return !(this.skillArg.m_eSkillType == eSkillType.FINAL);
		}
		return true;
	}

	protected override bool IsTargetAlive()
	{
		// No targets, or a null first entry, counts as alive here, the opposite of
		// ContinualBullet.
		if (this.hitTargetList == null || this.hitTargetList.Count <= 0 || this.hitTargetList[0] == null)
			return true;
		
		bool isAlive = !hitTargetList[0].IsDead();
		
		for (int i = 0; i < hitTargetList.Count; ++i)
		{
			if(hitTargetList[i] == null)
				continue;
			
			CharObj hitChar = hitTargetList[i];
			isAlive |= !hitChar.IsDead();
		}
		
		return isAlive;
	}

	protected override void NewInjectTargets()
	{
		base.NewInjectTargets();

		if (this.hitTargetList == null || this.hitCheckDictionary == null)
			return;
		
		// New targets are added as hittable, while existing entries keep their flags, so a target
		// already struck is not hit again. The scan is skipped when the counts already match.
		if (this.hitTargetList.Count != this.hitCheckDictionary.Count)
		{
			for (int i = 0; i < this.hitTargetList.Count; i += 1)
			{
				if (this.hitCheckDictionary.ContainsKey(this.hitTargetList[i]) == false) 
				{
					this.hitCheckDictionary.Add(this.hitTargetList[i], true);
				}
			}
		}
	}
}
