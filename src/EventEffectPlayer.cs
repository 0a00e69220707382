/*
 * Plays configured particle effects for a character's skill: start, attack, event, hit and buff
 * effects, each set up as EffectGroup arrays in the Inspector. Start builds two indexable lists of
 * the five attack and five event arrays. It then prepares every entry once: prewarmed entries get
 * a single inactive instance, and the others get their prefab cached. The Play methods pass one
 * array to PlayEffectList. For each entry it picks a source (the preloaded instance, a BattleMgr
 * pool object, or a new instance), places it at a bone or at a position worked out from the
 * character's collider, attaches Fx_ParentDummy to follow, and schedules destruction or
 * deactivation after the play time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Settings for one effect entry; each EffectGroup array holds several of these, and each entry is
/// played on its own.
/// </summary>
[System.Serializable]
public class EffectGroup
{
	public PathGameObject effect;		// 이펙트
	public Transform bone;				// 파티클 시작 위치의 본 (없을 시 pos 참조)
	public eEffectFirePos posType;      // 터짐 위치타입
	public float playTime;				// 플레이 시간 ( 0 나올시 기본 이펙트 Life time으로 )
	public bool prewarm;
	public bool fixedPosition;			// 고정위치
	/// <summary>
	/// Filled by Start only for prewarm entries: a single inactive instance that every later play
	/// moves, restarts and then deactivates instead of destroying.
	/// </summary>
	[HideInInspector]public GameObject preloaded;
	/// <summary>
	/// Filled by Start for non-prewarm entries from effect.GetValue(); PlayEffectList skips an
	/// entry when both this and preloaded are null.
	/// </summary>
	public GameObject preResource;
	/// <summary>
	/// Copied to Fx_ParentDummy.needRotation; for pooled bone effects, false also replaces the bone
	/// rotation with the character's rotation.
	/// </summary>
	public bool fallowRotaion = true;
}

/// <summary>
/// Holds a skill's effect entries and plays them on request; FindEffectPlayer links it to the
/// ProtoSkill whose m_iVnum equals m_iSkillVnum.
/// </summary>
public class EventEffectPlayer : MonoBehaviour 
{
	public int m_iSkillVnum;
	public CharObj hitObj;

	public EffectGroup[] startEffGroup0;

	public EffectGroup[] attackEffGroup0;
	public EffectGroup[] attackEffGroup1;
	public EffectGroup[] attackEffGroup2;
	public EffectGroup[] attackEffGroup3;
	public EffectGroup[] attackEffGroup4;

	public EffectGroup[] eventEffGroup0;
	public EffectGroup[] eventEffGroup1;
	public EffectGroup[] eventEffGroup2;
	public EffectGroup[] eventEffGroup3;
	public EffectGroup[] eventEffGroup4;

	public EffectGroup[] hitEffGroup0;

	public EffectGroup[] BuffEffGroup0;

	/// <summary>
	/// Built in Start so PlayAttackEffect and PlayEventEffect can use an index: 0 to 4 maps to
	/// attackEffGroup0 to attackEffGroup4, and the same for events.
	/// </summary>
	public List<EffectGroup[]> attackEffGroup;
	public List<EffectGroup[]> eventEffGroup;

	/// <summary>
	/// Despawn time in seconds for start, attack and event effects, used when an entry's playTime
	/// is not positive.
	/// </summary>
	float effectTime = 2f;

	void Start () 
	{
		// attackEffGroup 세팅
		attackEffGroup = new List<EffectGroup[]>();
		attackEffGroup.Add(attackEffGroup0);
		attackEffGroup.Add(attackEffGroup1);
		attackEffGroup.Add(attackEffGroup2);
		attackEffGroup.Add(attackEffGroup3);
		attackEffGroup.Add(attackEffGroup4);

		// eventEffGroup 세팅
		eventEffGroup = new List<EffectGroup[]>();
		eventEffGroup.Add(eventEffGroup0);
		eventEffGroup.Add(eventEffGroup1);
		eventEffGroup.Add(eventEffGroup2);
		eventEffGroup.Add(eventEffGroup3);
		eventEffGroup.Add(eventEffGroup4);

		// prewarm인것들 먼저 만들기 - startEffGroup
		for( int i = 0 ; i < startEffGroup0.Length ; i++ )
		{
			EffectGroup Eff = startEffGroup0[i];
			if(Eff == null || Eff.effect == null)
				continue;

			if( Eff.prewarm )
			{
				// Prewarm: one hidden instance is made now, so playing it later does not have to
				// instantiate.
				GameObject preEff = Eff.effect.GetValue();

				if( preEff == null )
					continue;

				Eff.preloaded = GameObject.Instantiate( preEff ) as GameObject;
				Eff.preloaded.SetActive(false);
			}
			else
			{
				GameObject preEff = null;
				
				preEff = Eff.effect.GetValue();

				if( preEff == null )
					continue;

				// Non-prewarm: only the prefab is kept, and an instance is made each time the
				// effect plays.
				Eff.preResource = preEff;
			}
		}

		// prewarm인것들 먼저 만들기 - attackEffGroup
		for( int k = 0 ; k < attackEffGroup.Count ; k++ )
		{
			EffectGroup[] prAttack = attackEffGroup[k];
			if(prAttack == null)
				continue;

			for( int i = 0 ; i < prAttack.Length ; i++ )
			{
				EffectGroup Eff = prAttack[i];
				if(Eff == null || Eff.effect == null)
					continue;

				if( Eff.prewarm )
				{
					GameObject preEff = Eff.effect.GetValue();

					if( preEff == null )
						continue;

					Eff.preloaded = GameObject.Instantiate( preEff ) as GameObject;
					Eff.preloaded.SetActive(false);
				}
				else
				{
					GameObject preEff = null;
					
					preEff = Eff.effect.GetValue();

					if( preEff == null )
						continue;

					Eff.preResource = preEff;
				}
			}
		}

		// prewarm인것들 먼저 만들기 - eventEffGroup
		for( int k = 0 ; k < eventEffGroup.Count ; k++ )
		{
			EffectGroup[] prEvent = eventEffGroup[k];
			if(prEvent == null)
				continue;

			for( int i = 0 ; i < prEvent.Length ; i++ )
			{
				EffectGroup Eff = prEvent[i];
				if(Eff == null || Eff.effect == null)
					continue;

				if( Eff.prewarm )
				{
					GameObject preEff = Eff.effect.GetValue();

					if( preEff == null )
						continue;

					Eff.preloaded = GameObject.Instantiate( preEff ) as GameObject;
					Eff.preloaded.SetActive(false);
				}
				else
				{
					GameObject preEff = null;
					
					preEff = Eff.effect.GetValue();

					if( preEff == null )
						continue;

					Eff.preResource = preEff;
				}
			}
		}

		// prewarm인것들 먼저 만들기 - hitEffGroup
		for( int i = 0 ; i < hitEffGroup0.Length ; i++ )
		{
			EffectGroup Eff = hitEffGroup0[i];
			if(Eff == null || Eff.effect == null)
				continue;

			if( Eff.prewarm )
			{
				GameObject preEff = Eff.effect.GetValue();

				if( preEff == null )
					continue;

				Eff.preloaded = GameObject.Instantiate( preEff ) as GameObject;
				Eff.preloaded.SetActive(false);
			}
			else
			{
				GameObject preEff = null;
				
				preEff = Eff.effect.GetValue();

				if( preEff == null )
					continue;

				Eff.preResource = preEff;
			}
		}

		// prewarm인것들 먼저 만들기 - buffEffGroup
		for (int i = 0; i < BuffEffGroup0.Length; i++)
		{
			EffectGroup Eff = BuffEffGroup0[i];
			if (Eff == null || Eff.effect == null)
				continue;

			if (Eff.prewarm)
			{
				GameObject preEff = Eff.effect.GetValue();

				if (preEff == null)
					continue;

				Eff.preloaded = GameObject.Instantiate(preEff) as GameObject;
				Eff.preloaded.SetActive(false);
			}
			else
			{
				GameObject preEff = null;

				preEff = Eff.effect.GetValue();

				if (preEff == null)
					continue;

				Eff.preResource = preEff;
			}
		}
	}
	
	void Update () {
	}
	
	void OnEnable()
	{

	}
	
	void OnDisable()
	{
	}

	/// <summary>
	/// Destroys the prewarmed instances held in the attack and event lists that Start built.
	/// </summary>
	void OnDestroy()
	{
		if (attackEffGroup != null)
		{
			for (int k = 0; k < attackEffGroup.Count; k++)
			{
				EffectGroup[] prAttack = attackEffGroup[k];
				if (prAttack == null)
					continue;

				for (int i = 0; i < prAttack.Length; i++)
				{
					EffectGroup Eff = prAttack[i];
					if (Eff == null || Eff.preloaded == null)
						continue;

					GameObject.Destroy(Eff.preloaded);
				}

			}
		}
		if(eventEffGroup != null)
		{
			for (int k = 0; k < eventEffGroup.Count; k++)
			{
				EffectGroup[] prEvent = eventEffGroup[k];
				if (prEvent == null)
					continue;

				for (int i = 0; i < prEvent.Length; i++)
				{
					EffectGroup Eff = prEvent[i];
					if (Eff == null || Eff.preloaded == null)
						continue;

					GameObject.Destroy(Eff.preloaded);
				}
			}
		}
	}

	/// <summary>
	/// Setting transform.parent keeps the world pose by changing the local values. Putting back the
	/// saved local rotation, position and scale gives the object the same local offsets under the
	/// new parent that it had before.
	/// </summary>
	static public void AttachToParentWithNoResize( Transform parent, GameObject eff)
	{
		Quaternion tempQuat = eff.transform.localRotation;
		Vector3 tempScale = eff.transform.localScale;
		Vector3 tempPos = eff.transform.localPosition;
		
		eff.transform.parent = parent;

		eff.transform.localRotation = tempQuat;
		eff.transform.localPosition = tempPos;
		eff.transform.localScale = tempScale;

	}

	/// <summary>
	/// Plays every entry of one array on defaultObj. defaultPosition is the base point for entries
	/// without a bone, despawnTime is the fallback lifetime, and bDeadDestroy is handed to the pool
	/// and to Fx_ParentDummy. Start must have run first; otherwise no entry has preloaded or
	/// preResource set, and every entry is skipped.
	/// </summary>
	public void PlayEffectList(EffectGroup[] eventEffGroup, CharObj defaultObj, Vector3 defaultPosition, float despawnTime, bool bDeadDestroy = true)
	{
		Transform defaultTrans = defaultObj.transform;
		Collider defaultCollider = defaultTrans.gameObject.GetComponent<Collider>();

		for (int j = 0; j < eventEffGroup.Length; j++)
		{
			EffectGroup eventEff = eventEffGroup[j];

			if (eventEff.effect == null)
				continue;

			// 어떤 본에서 나오는 이벤트인가에 따라서
			Transform effTransform;

			// playTime 이 없으면 despawnTime 만큼 play
			float playTime = eventEff.playTime;
			// Example: playTime 0 with despawnTime 2 plays for 2 seconds; if both are 0, the next
			// check sets 1 second.
			if (playTime <= 0)
				playTime = despawnTime;

			if (playTime <= 0)
				playTime = 1f;					// 그래도 <= 0 이면 그냥 바로 사라지니까..

			ReUseVFX reuseVFX = null;

			// 만약 본 위치가 설정 되어 있는 이벤트면
			if(eventEff.bone != null)
			{
				if(eventEff.preloaded == null)
				{
					if(eventEff.preResource == null)
						continue;

					// With no BattleMgr instance, a new object is made at the bone's pose;
					// otherwise the pool supplies one and is given the bone and playTime.
					if(BattleMgr.s_Instance == null)
					{
						GameObject effObj = (GameObject)Instantiate(eventEff.preResource, eventEff.bone.position, eventEff.bone.rotation);
						effTransform = effObj.transform;
					}
					else
					{
						reuseVFX = BattleMgr.s_Instance.pool.Get(eventEff.preResource, defaultObj, eventEff.bone, bDeadDestroy, playTime);
						effTransform = reuseVFX.transform;
						if(!eventEff.fallowRotaion)
							reuseVFX.transform.rotation = defaultObj.transform.rotation;
					}
				}
				else								// preloaded인 경우
				{
					// The single prewarmed instance is shared, so playing the entry again before
					// it is disabled moves the running effect and restarts it.
					effTransform = eventEff.preloaded.transform;

					effTransform.position = eventEff.bone.position;
					effTransform.rotation = eventEff.bone.rotation;

					// 한번 껏다 켜준다.
					if(eventEff.preloaded.activeSelf)
						eventEff.preloaded.SetActive(false);
					eventEff.preloaded.SetActive(true);	
				}

				// Active 제대로 안되어 있을 수 있으니 물어보수
				if(!effTransform.gameObject.activeSelf)
					effTransform.gameObject.SetActive(true);
				
				// 본 위치 따라다니기
				Fx_ParentDummy fx = null;
				if(reuseVFX != null)
					fx = reuseVFX.fxParentDummy;
				// Pooled objects carry their own Fx_ParentDummy; other objects reuse the one they
				// already have, or get one added when there is none.
				if(fx == null)
					fx = effTransform.GetComponent<Fx_ParentDummy>();
				if(fx == null)
					fx = effTransform.gameObject.AddComponent<Fx_ParentDummy>();
				// The effect is snapped to the bone now, before Fx_ParentDummy takes over
				// following it.
				fx.transform.position = eventEff.bone.position;
				fx.ParentDummy = eventEff.bone;
				fx.ParentObj = defaultObj;
				fx.bDeadDestroy = bDeadDestroy;
				fx.bFixedPosition = eventEff.fixedPosition;
				fx.needRotation = eventEff.fallowRotaion;
			}
			else	// 본 위치가 없으면
			{
				// 부모 CharObj 의 포지션
				Vector3 defaultCharPos = defaultPosition;
				
				// 부모 CharObj 의 로테이션 
				Quaternion defaultCharRot = defaultTrans.rotation;
				
				// 포지션 수정
				if( defaultCollider != null )
				{
					// center and top need a collider; without one, defaultPosition is used
					// unchanged for these types.
					if( eventEff.posType == eEffectFirePos.center )
					{
						defaultCharPos = defaultCollider.bounds.center;
					}
					else if( eventEff.posType == eEffectFirePos.top )
					{
						// Example: bounds center y 1.0 and extents.y 0.9 give y 1.9, the top of
						// the collider.
						defaultCharPos = defaultCollider.bounds.center + Vector3.up * 
																		defaultTrans.gameObject.GetComponent<Collider>().bounds.extents.y;
					}
				}

				// random shifts x by up to ±0.8 and y by up to ±0.5 in world units, and z is left
				// as it is.
				if( eventEff.posType == eEffectFirePos.random )
				{
					float x = Random.Range(-0.8f, 0.8f);
					float y = Random.Range(-0.5f, 0.5f);

					defaultCharPos.x = defaultCharPos.x + x;
					defaultCharPos.y = defaultCharPos.y + y;
				}
				else if( eventEff.posType == eEffectFirePos.dynamicPos )
				{
					// dynamicPos passes this component's local position to the character's
					// ShakeTransByLocalPos. It also keeps this transform's local rotation, which
					// is later applied to each particle system in the effect.
					defaultCharPos = defaultObj.ShakeTransByLocalPos(transform.localPosition);
					defaultCharRot = this.transform.localRotation;
				}
				else if(eventEff.posType == eEffectFirePos.bottom )
				{
					// bottom sets world y to 0 and keeps x and z.
					defaultCharPos.y = 0.0f;
				}

				if(eventEff.preloaded == null)
				{
					if(eventEff.preResource == null)
						continue;

					GameObject effObj = null;
					if (BattleMgr.s_Instance != null)
					{
						// This pool overload gets no position, so the pose is set on the next
						// lines for pooled and new objects alike.
						reuseVFX = BattleMgr.s_Instance.pool.Get(eventEff.preResource, defaultObj, bDeadDestroy, playTime);
						effObj = reuseVFX.gameObject;
					}
					else
					{
						effObj = (GameObject)Instantiate(eventEff.preResource, defaultCharPos, defaultTrans.rotation);
					}
					effObj.transform.position = defaultCharPos;
					effObj.transform.rotation = defaultTrans.rotation;

					if( eventEff.posType == eEffectFirePos.dynamicPos )
					{
						// GetChildObjList collects the root's ParticleSystem and those of all its
						// descendants, and each one gets the rotation stored from this transform.
						List<ParticleSystem> dynamicPos = new List<ParticleSystem>();
						GetChildObjList<ParticleSystem>(effObj.transform, ref dynamicPos );

						for( int i = 0 ; i < dynamicPos.Count ; i++ )
						{
							dynamicPos[i].gameObject.transform.localRotation = defaultCharRot;
						}
					}

					effTransform = effObj.transform;
				}
				else							// preloaded 인경우
				{
					effTransform = eventEff.preloaded.transform;

					// Active 제대로 안되어 있을 수 있으니 물어보수
					if(!effTransform.gameObject.activeSelf)
						effTransform.gameObject.SetActive(true);
					
					effTransform.position = defaultCharPos;
					effTransform.rotation = defaultTrans.rotation;

					if( eventEff.posType == eEffectFirePos.dynamicPos )
					{
						List<ParticleSystem> dynamicPos = new List<ParticleSystem>();
						// Reads the particle systems of the preloaded instance.
						GetChildObjList<ParticleSystem>(effTransform, ref dynamicPos );
						
						for( int i = 0 ; i < dynamicPos.Count ; i++ )
						{
							dynamicPos[i].gameObject.transform.localRotation = defaultCharRot;
						}
					}

					// 한번 껏다 켜준다.
					if(eventEff.preloaded.activeSelf)
						eventEff.preloaded.SetActive(false);
					eventEff.preloaded.SetActive(true);
				}
				// Same lookup order as in the bone case: the pool's dummy, then an existing
				// component, then a new one. Here the character's own transform is followed
				// instead of a bone.
				Fx_ParentDummy fx = null;
				if (reuseVFX != null)
					fx = reuseVFX.fxParentDummy;
				if (fx == null)
					fx = effTransform.GetComponent<Fx_ParentDummy>();
				if (fx == null)
					fx = effTransform.gameObject.AddComponent<Fx_ParentDummy>();
				fx.ParentDummy = defaultTrans;
				fx.ParentObj = defaultObj;
				fx.bDeadDestroy = bDeadDestroy;
				fx.bFixedPosition = eventEff.fixedPosition;
				fx.needRotation = eventEff.fallowRotaion;
			}
			// New non-pooled instances are destroyed after playTime. Otherwise the coroutine
			// deactivates the preloaded object. Pooled entries pass a null preloaded, so their
			// coroutine ends on its first frame, and their lifetime rests on the playTime given to
			// pool.Get.
			if (eventEff.preloaded == null && reuseVFX == null)				// preloaded가 아닌 경우
				Destroy(effTransform.gameObject, playTime);
			else
				StartCoroutine(CoDisableEffect(eventEff.preloaded, playTime));			// preloaded 인 경우
		}
	}

    /// <summary>
    /// Earlier variant of PlayEffectList. It never uses the pool, replaces playTime only when it is
    /// exactly 0, and scales particle startSize by ShakeTranScale.x for dynamicPos. For a preloaded
    /// entry it changes the particle systems of preResource, not those of the instance.
    /// </summary>
    public void PlayEffectList_Old(EffectGroup[] eventEffGroup, CharObj defaultObj, Vector3 defaultPosition, float despawnTime, bool bDeadDestroy = true)
    {
        Transform defaultTrans = defaultObj.transform;
        Collider defaultCollider = defaultTrans.gameObject.GetComponent<Collider>();

        for (int j = 0; j < eventEffGroup.Length; j++)
        {
            EffectGroup eventEff = eventEffGroup[j];

            if (eventEff.effect == null)
                continue;

            // 어떤 본에서 나오는 이벤트인가에 따라서
            Transform effTransform;

            // 만약 본 위치가 설정 되어 있는 이벤트면
            if (eventEff.bone != null)
            {
                if (eventEff.preloaded == null)
                {
                    if (eventEff.preResource == null)
                        continue;

                    GameObject effObj = (GameObject)Instantiate(eventEff.preResource, eventEff.bone.position, eventEff.bone.rotation);
                    effTransform = effObj.transform;
                }
                else         // preloaded인 경우
                {
                    effTransform = eventEff.preloaded.transform;

                    effTransform.position = eventEff.bone.position;
                    effTransform.rotation = eventEff.bone.rotation;

                    // 한번 껏다 켜준다.
                    if (eventEff.preloaded.activeSelf)
                        eventEff.preloaded.SetActive(false);
                    eventEff.preloaded.SetActive(true);
                }

                // Active 제대로 안되어 있을 수 있으니 물어보수
                if (!effTransform.gameObject.activeSelf)
                    effTransform.gameObject.SetActive(true);

                // 본 위치 따라다니기
                Fx_ParentDummy fx = effTransform.GetComponent<Fx_ParentDummy>();
                fx = fx ?? effTransform.gameObject.AddComponent<Fx_ParentDummy>();
                fx.ParentDummy = eventEff.bone;
                fx.ParentObj = defaultObj;
                fx.bDeadDestroy = bDeadDestroy;
                fx.bFixedPosition = eventEff.fixedPosition;
                fx.needRotation = eventEff.fallowRotaion;
            }
            else    // 본 위치가 없으면
            {
                // 부모 CharObj 의 포지션
                Vector3 defaultCharPos = defaultPosition;

                // 부모 CharObj 의 로테이션 
                Quaternion defaultCharRot = defaultTrans.rotation;

                // 포지션 수정
                if (defaultCollider != null)
                {
                    if (eventEff.posType == eEffectFirePos.center)
                    {
                        defaultCharPos = defaultCollider.bounds.center;
                    }
                    else if (eventEff.posType == eEffectFirePos.top)
                    {
                        defaultCharPos = defaultCollider.bounds.center + Vector3.up *
                                                                        defaultTrans.gameObject.GetComponent<Collider>().bounds.extents.y;
                    }
                }

                if (eventEff.posType == eEffectFirePos.random)
                {
                    float x = Random.Range(-0.8f, 0.8f);
                    float y = Random.Range(-0.5f, 0.5f);

                    defaultCharPos.x = defaultCharPos.x + x;
                    defaultCharPos.y = defaultCharPos.y + y;
                }
                else if (eventEff.posType == eEffectFirePos.dynamicPos)
                {
                    defaultCharPos = defaultObj.ShakeTransByLocalPos(transform.localPosition);
                    defaultCharRot = this.transform.localRotation;
                }
                else if (eventEff.posType == eEffectFirePos.bottom)
                {
                    defaultCharPos.y = 0.0f;
                }

                if (eventEff.preloaded == null)
                {
                    if (eventEff.preResource == null)
                        continue;

                    GameObject effObj = (GameObject)Instantiate(eventEff.preResource, defaultCharPos, defaultTrans.rotation);

                    if (eventEff.posType == eEffectFirePos.dynamicPos)
                    {
                        List<ParticleSystem> dynamicPos = new List<ParticleSystem>();
                        GetChildObjList<ParticleSystem>(effObj.transform, ref dynamicPos);

                        for (int i = 0; i < dynamicPos.Count; i++)
                        {
                            dynamicPos[i].startSize *= defaultObj.ShakeTranScale.x;
                            dynamicPos[i].gameObject.transform.localRotation = defaultCharRot;
                        }
                    }

                    effTransform = effObj.transform;
                }
                else                          // preloaded 인경우
                {
                    effTransform = eventEff.preloaded.transform;

                    // Active 제대로 안되어 있을 수 있으니 물어보수
                    if (!effTransform.gameObject.activeSelf)
                        effTransform.gameObject.SetActive(true);

                    effTransform.position = defaultCharPos;
                    effTransform.rotation = defaultTrans.rotation;

                    if (eventEff.posType == eEffectFirePos.dynamicPos)
                    {
                        List<ParticleSystem> dynamicPos = new List<ParticleSystem>();
                        GetChildObjList<ParticleSystem>(eventEff.preResource.transform, ref dynamicPos);

                        for (int i = 0; i < dynamicPos.Count; i++)
                        {
                            dynamicPos[i].startSize *= defaultObj.ShakeTranScale.x;
                            dynamicPos[i].gameObject.transform.localRotation = defaultCharRot;
                        }
                    }

                    // 한번 껏다 켜준다.
                    if (eventEff.preloaded.activeSelf)
                        eventEff.preloaded.SetActive(false);
                    eventEff.preloaded.SetActive(true);
                }
                Fx_ParentDummy fx = effTransform.GetComponent<Fx_ParentDummy>();
                fx = fx ?? effTransform.gameObject.AddComponent<Fx_ParentDummy>();
                fx.ParentDummy = defaultTrans;
                fx.ParentObj = defaultObj;
                fx.bDeadDestroy = bDeadDestroy;
                fx.bFixedPosition = eventEff.fixedPosition;
                fx.needRotation = eventEff.fallowRotaion;
            }

            // playTime 이 없으면 despawnTime 만큼 play
            float playTime = eventEff.playTime;
            if (playTime == 0)
                playTime = despawnTime;

            if (eventEff.preloaded == null)				// preloaded가 아닌 경우
                DestroyObject(effTransform.gameObject, playTime);
            else
                StartCoroutine(CoDisableEffect(eventEff.preloaded, playTime));			// preloaded 인 경우
        }
    }

    /// <summary>
    /// Counts seconds down by Time.deltaTime once per frame, then deactivates the object. If the
    /// object is destroyed meanwhile, it stops without touching it. Example: 0.35 s at 60 fps ends
    /// after about 21 frames.
    /// </summary>
    IEnumerator CoDisableEffect(GameObject preloaded, float seconds)
	{
		while( seconds > 0 )
		{
			yield return null;
			if(preloaded == null)
				yield break;

			seconds -= Time.deltaTime;
		}
		
		preloaded.SetActive(false);
	}

	public virtual void PlayStartEffect(CharObj stageObj)
	{
		PlayEffectList(startEffGroup0, stageObj, stageObj.transform.position, effectTime);
	}

	public virtual void PlayAttackEffect(CharObj stageObj, int iEffectIdx)
	{
		int t = iEffectIdx;
		// An index outside 0 to Count-1 (0 to 4 after Start) or an empty array plays nothing.
		if( attackEffGroup.Count > t && t >= 0 && attackEffGroup[t].Length > 0 )
		{
			PlayEffectList(attackEffGroup[t], stageObj, stageObj.transform.position, effectTime);
		}
	}

	public virtual void PlayEventEffect(CharObj stageObj, int iEffectIdx)
	{
		int t = iEffectIdx;
		if( eventEffGroup.Count > t && t >= 0 && eventEffGroup[t].Length > 0 )
		{
			PlayEffectList(eventEffGroup[t], stageObj, stageObj.transform.position, effectTime);
		}
	}
	
	public virtual void PlayHitEffect(CharObj stageObj)
	{
		//Hit는 오브젝트 가운데에서 생성
		Vector3 t = stageObj.centerBone.position;
		// Example: a centerBone at y -0.2 is raised to 1.3; any y above 0 stays as it is. The hit
		// effect lasts 0.35 s unless the entry sets playTime, and bDeadDestroy is false.
		if( t.y <= 0.0f )
			t.y += 1.5f;

		PlayEffectList(hitEffGroup0, stageObj,  t, 0.35f, false);
	}

	// 스킬사용시 사용하게 될 이벤트들을 연결해줌
	public virtual void FindEffectPlayer(ProtoSkill skill)
	{
		// Only the player whose m_iSkillVnum matches the skill's vnum is attached; all others
		// return without changes.
		if( m_iSkillVnum != skill.m_iVnum )
			return;

		skill.effectPlayer = this;
	}

	/// <summary>
	/// Depth-first walk that adds the node's own component before visiting its children in index
	/// order, so the list starts with the root's component.
	/// </summary>
	void GetChildObjList<T>( Transform child, ref List<T> list ) where T : Object
	{
		if( child.childCount == 0 )
		{
			T component = child.GetComponent( typeof(T) ) as T;
			if( component != null )
				list.Add(component);

			return;
		}

		T mycomponent = child.GetComponent( typeof(T) ) as T;
		if( mycomponent != null )
			list.Add(mycomponent);

		for( int i = 0 ; i < child.childCount ; i++ )
		{
			GetChildObjList<T>( child.GetChild(i), ref list );
		}
	}
}
