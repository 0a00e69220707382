/*
 * Tracks kill scoring and camera shake for the battle manager, and hosts VFXPool, which recycles
 * effect instances per key. IncKillMonster adds a wave-scaled point value to the kill totals and
 * refreshes the kill texts. VFXPool keeps one stack of idle ReUseVFX per key and one cached prefab
 * per key. A Get call registers the key on first use, allocates a new instance when the stack is
 * empty, pops one, activates it and hands it to its owner. ReleaseObject is stored as each
 * instance's release action and puts the instance back on its key's stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using LitJson;
using System.IO.Compression;

public partial class BattleMgr : MonoBehaviour
{
	/// <summary>
	/// None is an alias for Stop, so both share the value 0.
	/// </summary>
	private enum eCameraMoveType
	{
		Stop,
		Wait,
		Move,
		None = Stop
	};

	/// <summary>
	/// 몬스터를 죽였을때 호출됨
	/// </summary>
	/// <param name="isPointMonster"></param>
	/// <param name="killedMonster"></param>

	public void IncKillMonster(bool isPointMonster, CharObj killedMonster)
	{
		killCount++;

		// Point monsters score 11 × waveCount² plus the hero level, scaled by mulPoint; normal
		// monsters score 3 × waveCount² plus the level. Example: wave 3, level 5 and mulPoint 2
		// give (99 + 5) × 2 = 208 for a point monster, and 27 + 5 = 32 for a normal one.
		if(isPointMonster == true)
		{
			currIncPoint = 1*1*11*(waveCount * waveCount) + killedMonster.baseObj.m_iHeroLevel;
			currIncPoint = currIncPoint * killedMonster.mulPoint;

			pointMonsterKillPoint += currIncPoint;
		}
		else
		{			
			currIncPoint = 1*1*3*(waveCount * waveCount) + killedMonster.baseObj.m_iHeroLevel;

			normalMonsterKillPoint += currIncPoint;
		}

		totalKillPoint +=  currIncPoint;

		mt_killText.text = string.Format(Translation.GetStr(2150), killCount);
		mt_killPointText.text = totalKillPoint.ToString();
		killedMonster.myHud.Alive = false;

		SetRewardPointTextDrop(killedMonster);

		// currIncPoint is zeroed so it only holds a value while this call runs.
		currIncPoint = 0;
	}

	/// <summary>
	/// Outside SimulationScene this always reports true; only in that scene does the backing field
	/// decide.
	/// </summary>
	public bool bShowFinish
	{
		get
		{
			if(SceneDefine.IsScene("SimulationScene"))
				return _bShowFinish;
			else
				return true;
		}
	}


	/// <summary>
	/// Does nothing when the m_bCameraShake flag is off or the stage is Abyss. bMax picks the
	/// stronger, longer shake (amount 0.7 for 0.5 s) over the light one (0.5 for 0.2 s).
	/// ignoretimescale keeps the shake at real-time pace when Time.timeScale is changed.
	/// </summary>
	public void ShakeCamera(bool bMax)
	{
		if (!EpicTales.s_Instance.m_bCameraShake)
			return;

		if (EpicTales.s_Instance != null)
		{
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
				return;
		}

		if (bMax == true)
		{
			iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", Vector3.one * 0.7f, "time", 0.5f, "ignoretimescale", true));
		}
		else
		{
			iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", Vector3.one * 0.5f, "time", 0.2f, "ignoretimescale", true));
		}
	}

	/// <summary>
	/// VFX Pool class
	/// </summary>
	public class VFXPool
	{
		short count;
		/// <summary>
		/// Idle instances per key, keyed by resource path or prefab name; every push shown here is
		/// of an inactive instance that is ready for reuse.
		/// </summary>
		Dictionary<string, Stack<ReUseVFX> > container;
		/// <summary>
		/// Prefab cache per key, filled from a prefab passed to Get or by loading
		/// Prefabs/Effect/&lt;key&gt; from Resources, so each prefab is looked up once.
		/// </summary>
		Dictionary<string, GameObject> resources;

		public VFXPool()
		{
			container = new Dictionary<string, Stack<ReUseVFX>>();
			resources = new Dictionary<string, GameObject>();
		}

		/// <summary>
		/// Resist overloads create the stack for a new key and allocate its first instance;
		/// Dictionary.Add throws on a duplicate key, so callers check container first.
		/// </summary>
		void Resist(string key, CharObj owner, bool _withDead, float time)
		{
			Stack<ReUseVFX>	pool = new Stack<ReUseVFX>();
			container.Add(key, pool);
			Allock(pool, key, owner, _withDead, time);
		}

		/// <summary>
		/// Storing the passed prefab under its name lets Allock skip Resources.Load for
		/// prefab-based keys.
		/// </summary>
		void Resist(GameObject preResource, CharObj owner, bool _withDead, float time)
		{
			Stack<ReUseVFX>	pool = new Stack<ReUseVFX>();
			container.Add(preResource.name, pool);

			//add prefab instance
			if (!resources.ContainsKey(preResource.name))
			{
				resources.Add(preResource.name, preResource);
			}

			Allock(pool, preResource.name, owner, _withDead, time);
		}

		void Resist(GameObject preResource, CharObj owner, Transform bone, bool _withDead, float time)
		{
			Stack<ReUseVFX>	pool = new Stack<ReUseVFX>();
			container.Add(preResource.name, pool);

			//add prefab instance
			if (!resources.ContainsKey(preResource.name))
			{
				resources.Add(preResource.name, preResource);
			}

			Allock(pool, preResource.name, owner, bone, _withDead, time);
		}

		void Resist(string key, CharObj owner, Transform bone, bool _withDead, float time)
		{
			Stack<ReUseVFX>	pool = new Stack<ReUseVFX>();
			container.Add(key, pool);
			Allock(pool, key, owner, bone, _withDead, time);
		}

		/// <summary>
		/// Builds one inactive instance at the owner's position and rotation and pushes it onto
		/// pool. When no prefab is found, it logs and returns without pushing, so the pool is left
		/// unchanged.
		/// </summary>
		void Allock(Stack<ReUseVFX> pool, string pathKey, CharObj owner, bool withDead, float time)
		{
			GameObject preResource = null;
			if (resources.ContainsKey(pathKey))
				resources.TryGetValue(pathKey, out preResource);
			else
			{
				preResource = Resources.Load("Prefabs/Effect/" + pathKey) as GameObject;
				if (preResource == null)
				{
					DBG.LogError("Not found VFX resource prefab");
					return;
				}

				resources.Add(pathKey, preResource);
			}

			if (preResource == null)
			{
				DBG.Log("Not found resource prefab : " + pathKey);
				return;
			}

			GameObject instance = Instantiate(preResource, owner.transform.position, owner.transform.rotation) as GameObject;
			instance.transform.localScale = Vector3.one;
			// Fx_ParentDummy is added only when the prefab does not already carry one.
			Fx_ParentDummy fx_ParentDummy = instance.GetComponent<Fx_ParentDummy>();
			fx_ParentDummy = fx_ParentDummy ?? instance.AddComponent<Fx_ParentDummy>();
			ReUseVFX	reUseVFX = instance.AddComponent<ReUseVFX>();
			reUseVFX.key = pathKey;
			reUseVFX.withDead = withDead;
			// The release action points back at this pool, so releasing the effect returns it to
			// the stack for its key.
			reUseVFX.releaseAction = ReleaseObject;

			// Instances wait inactive until Get activates them.
			instance.SetActive(false);

			if(BattleMgr.s_Instance.globalParent != null)
				instance.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);

			pool.Push(reUseVFX);
		}

		/// <summary>
		/// Same steps as the owner-based Allock, but the instance spawns at the bone's position
		/// with identity rotation.
		/// </summary>
		void Allock(Stack<ReUseVFX> pool, string pathKey, CharObj owner, Transform bone, bool withDead, float time)
		{
			GameObject preResource = null;
			if (resources.ContainsKey(pathKey))
				resources.TryGetValue(pathKey, out preResource);
			else
			{
				preResource = Resources.Load("Prefabs/Effect/" + pathKey) as GameObject;
				if (preResource == null)
				{
					DBG.LogError("Not found VFX resource prefab");
					return;
				}

				resources.Add(pathKey, preResource);
			}

			if (preResource == null)
			{
				DBG.Log("Not found resource prefab : " + pathKey);
				return;
			}

			GameObject instance = Instantiate(preResource, bone.position, Quaternion.identity) as GameObject;

			instance.transform.localScale = Vector3.one;
			Fx_ParentDummy fx_ParentDummy = instance.GetComponent<Fx_ParentDummy>();
			fx_ParentDummy = fx_ParentDummy ?? instance.AddComponent<Fx_ParentDummy>();
			ReUseVFX	reUseVFX = instance.AddComponent<ReUseVFX>();
			reUseVFX.key = pathKey;
			reUseVFX.withDead = withDead;
			reUseVFX.releaseAction = ReleaseObject;

			instance.SetActive(false);

			if(BattleMgr.s_Instance.globalParent != null)
				instance.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);

			pool.Push(reUseVFX);
		}
		
		/// <summary>
		/// When no idle instance exists, a new one is allocated first. Time is set on every
		/// hand-out, so a recycled effect gets this call's duration.
		/// </summary>
		public GameObject Get(string vfxName, CharObj owner, bool withDead, float time = 1.0f)
		{
			Stack<ReUseVFX> pool = null;
			if (!container.ContainsKey(vfxName))
				Resist(vfxName, owner, withDead, time);
			
			container.TryGetValue(vfxName, out pool);

			if (pool != null)
			{
				if (pool.Count <= 0)
				{
					Allock(pool, vfxName, owner, withDead, time);
				}

				ReUseVFX newVFX = pool.Pop();
				newVFX.gameObject.SetActive(true);
				newVFX.ChangeOwner(owner);
				newVFX.Time = time;
				return newVFX.gameObject;
			}
			return null;
		}

		public GameObject Get(string vfxName, CharObj owner, Transform bone, bool withDead, float time = 1.0f)
		{
			Stack<ReUseVFX> pool = null;
			if (!container.ContainsKey(vfxName))
				Resist(vfxName, owner, bone, withDead, time);

			container.TryGetValue(vfxName, out pool);
			
			if (pool != null)
			{
				if (pool.Count <= 0)
				{
					// The empty-stack refill here uses the owner-based Allock, so the new instance
					// is created at the owner's position rather than the bone's.
					Allock(pool, vfxName, owner, withDead, time);
				}
				
				ReUseVFX newVFX = pool.Pop();
				newVFX.gameObject.SetActive(true);
				newVFX.ChangeOwner(owner, bone);
				newVFX.Time = time;
				return newVFX.gameObject;
			}
			return null;
		}


		/// <summary>
		/// Prefab overloads key the pool by preResource.name, so prefabs sharing a name share one
		/// stack; they return the ReUseVFX component instead of the GameObject.
		/// </summary>
		public ReUseVFX Get(GameObject preResource, CharObj owner, bool withDead, float time = 1.0f)
		{
			Stack<ReUseVFX> pool = null;
			if (!container.ContainsKey(preResource.name))
			{
				Resist(preResource, owner, withDead, time);
			}
			
			container.TryGetValue(preResource.name, out pool);

			if (pool != null)
			{
				if (pool.Count <= 0)
				{
					Allock(pool, preResource.name, owner, withDead, time);
				}

				ReUseVFX newVFX = pool.Pop();
				newVFX.gameObject.SetActive(true);
				newVFX.ChangeOwner(owner);
				newVFX.Time = time;
				return newVFX;
			}
			return null;
		}

		public ReUseVFX Get(GameObject preResource, CharObj owner, Transform bone, bool withDead, float time = 1.0f)
		{
			Stack<ReUseVFX> pool = null;
			if (!container.ContainsKey(preResource.name))
			{
				Resist(preResource, owner, bone, withDead, time);
			}
			
			container.TryGetValue(preResource.name, out pool);

			if (pool != null)
			{
				if (pool.Count <= 0)
				{
					Allock(pool, preResource.name, owner, bone, withDead, time);
				}

				ReUseVFX newVFX = pool.Pop();

				// A popped entry compares equal to null when its GameObject was destroyed while
				// pooled, and a fresh instance then takes its place.
				if (newVFX == null)
				{
					Allock(pool, preResource.name, owner, bone, withDead, time);
					newVFX = pool.Pop();
				}

				newVFX.gameObject.SetActive(true);

				newVFX.ChangeOwner(owner, bone);
				newVFX.Time = time;
				return newVFX;
			}
			return null;
		}

		/// <summary>
		/// The key must still be registered, because the indexer throws KeyNotFoundException for an
		/// unknown key, for example after Destroy.
		/// </summary>
		public void ReleaseObject(ReUseVFX finishObject)
		{
			if (finishObject.gameObject.activeInHierarchy)
				finishObject.gameObject.SetActive(false);

			Stack<ReUseVFX> pool = container[finishObject.key];

			// An object already in the stack is not pushed a second time, so no instance sits in the
			// pool twice.
			if (!pool.Contains(finishObject))
			{
				//push to back
				pool.Push(finishObject);
			}
		}

		/// <summary>
		/// Drops every pool and cached prefab reference; the instances themselves are not destroyed
		/// here, and the next Get for a key registers it again.
		/// </summary>
		public void Destroy()
		{
			container.Clear();
			resources.Clear();
		}
	}
}
