/*
 * Gives a projectile its shared lifecycle: setup, per-frame flight, picking up targets, delivering
 * hits, and release or destruction. Start calls InitBullet, which gathers the child effect
 * components, creates a hidden ground effect and starts the particles. Update then advances a
 * clock, checks the lifetime and the pass-by distance, adds new targets, moves the bullet and
 * calls the CheckDistAndTrigger hook, pausing every effect while IsFinishing reports true.
 * DestroyBullet shows the hit and ground effects and fires OnDestroy. It then either hands the
 * bullet to OnRelease and deactivates it, or destroys the GameObject after removeDelay. Subclasses
 * supply IsFinishing and IsTargetAlive and hook into the virtual steps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Abstract, so only subclasses that implement IsFinishing and IsTargetAlive can be attached to a
/// GameObject.
/// </summary>
public abstract class BulletBase : MonoBehaviour 
{
    public delegate void VoidDelegate();
    public delegate void ReleaseDelegate(BulletBase _bullet);

    public delegate void removeAction();
    public Transform transform;
    public int ID;
    public CharObj attacker;
    public GameObject fxChildObj;

    /// <summary>
    /// Invoked by DestroyBullet and DestroyBulletStucked after the hit and ground effects are
    /// shown, before the object is released or destroyed.
    /// </summary>
    public VoidDelegate OnDestroy;
    /// <summary>
    /// When set, DestroyBullet passes the bullet here and deactivates it instead of destroying the
    /// GameObject.
    /// </summary>
    public ReleaseDelegate OnRelease;
    #region Main variables

    // hit 라벨에 도달했을시
    public List<CharObj> hitTargetList = new List<CharObj>();
    /// <summary>
    /// Scratch list that NewInjectTargets fills with newly accepted characters and clears at the
    /// end of each call.
    /// </summary>
    protected List<CharObj> splashAvailCharList = new List<CharObj>();
    
    public ProtoSkill skillArg;
    /// <summary>
    /// Filter that NewInjectTargets applies to every candidate before adding it to hitTargetList.
    /// </summary>
    public onBulletTargetInfo bulletTargetInfo = new onBulletTargetInfo(); //타입별 타겟

    public bool isRunning = true;   // isRunning이 false가 되면 갖고있는 particle등 모든 효과는 그대로이지만, 더이상 moving등은 이루어지지 않음
    /// <summary>
    /// Seconds counted against timeDuration. InitBullet and DestroyBullet(float) reset it to zero.
    /// </summary>
    float playingTime = 0f;
    /// <summary>
    /// While running, 0 means no lifetime limit. Once isRunning is false, 0 makes Update destroy
    /// the bullet on its next frame.
    /// </summary>
    protected float timeDuration = 0;
    /// <summary>
    /// DestroyBullet copies this back into timeDuration before calling OnRelease, so a reused
    /// bullet starts with this lifetime rather than a leftover delay.
    /// </summary>
    protected float _initTimeDuration = 0;
    
    public float boundDistance = 0.5f;
    /// <summary>
    /// Read by InitBullet and ShowGroundVFX to place the ground effect, and by IsTargetPassBy and
    /// DistanceFromAimPosToTarget as the end of the path.
    /// </summary>
    public Vector3 aimPosition = Vector3.zero;      // bullet이 목표하는 위치, 
    public float maxMoveDistance = 30f;

    #endregion

    #region Generalization variables

    //Note	: 모든 bullet이 필요로 하지는 않은 변수들

    public List<ParticleSystem> particleList = new List<ParticleSystem>();
    public List<PointSpawner> pointSpawnerList = new List<PointSpawner>();
    public List<Fx_Base> fxBaseList = new List<Fx_Base>();
    public List<Animator> animatorList = new List<Animator>();
    public List<Animation> animationList = new List<Animation>();
    public List<MeshRenderer> rendererList = new List<MeshRenderer>();
    public List<TrailRenderer> trailRendererList = new List<TrailRenderer>();

    [HideInInspector]
    public float groundDestroyTime = 5.0f;
    protected float characterBound = 0.0f;
    public float boundWidth = 0.0f;
    public float boundHeight = 0.0f;
    
    /// <summary>
    /// While false, Update skips NewInjectTargets, so hitTargetList stops growing. It can only be
    /// written through injectAvailable.
    /// </summary>
    private bool _injectAvailable = true;
    public bool injectAvailable { set { _injectAvailable = value; } }
    /// <summary>
    /// Set in Start. It decides whether NewInjectTargets scans the attacker's enemy list or ally
    /// list.
    /// </summary>
    bool targetingOnEnemy = true;

    #endregion
    /// <summary>
    /// Units per second along transform.forward, used by BulletTransformUpdate.
    /// </summary>
    public float bulletSpeed = 0.0f;
    private Vector3 _from;

    //맞은 위치, 타겟 등에 대한 vfx Object
    public GameObject HitVFX;
    public bool onlyShowHitVFXOnTarget = false;
    /// <summary>
    /// Delay before the GameObject is destroyed in the non-pooled path of DestroyBullet. It is also
    /// the linger time OnTargetPassed passes to DestroyBullet(float).
    /// </summary>
    public float removeDelay = 0.5f;
    /// <summary>
    /// Copied into the RemoveVFX component that ShowHitVFX adds to each spawned hit effect.
    /// </summary>
    public float hitVFXRemoveTime = 0.5f;

    /// <summary>
    /// In the code here it is only the radius of the yellow gizmo sphere.
    /// </summary>
    public float explosionAmount = 0.0f;

    /// <summary>
    /// Passed unchanged to hitEventAction on every hit.
    /// </summary>
    public int shootCount = 0;             // 해당 bullet 발사의 순번
    
    public BulletShooter.HitEventAction hitEventAction;
    public BulletShooter.HitTheyEventAction hitArrayEventAction;

    /// <summary>
    /// While false, both HitAction overloads deliver nothing and still return true.
    /// </summary>
    public bool isHitActive = true;

    /// <summary>
    /// Set when the effects are paused, and cleared by OnBulletAnimResume. Update uses it to resume
    /// only once after IsFinishing turns false.
    /// </summary>
    protected bool inPauseState;

    /// <summary>
    /// When true, the attacker's death does not destroy the bullet in Update.
    /// </summary>
    public bool inViwerScene;

    /// <summary>
    /// The setter drops zero and negative values, so setting -1 leaves the previous duration.
    /// DestroyBullet(float) writes the field directly to get around this.
    /// </summary>
    public float TimeDuration
    {
        get { return timeDuration; }
        set
        {
            if(value > 0.0f)
                timeDuration = value;
        }
    }

    /// <summary>
    /// Reads through attacker, so attacker must be set before this is used.
    /// </summary>
    public float BulletSkillLv { get { return attacker.baseObj.m_iHeroLevel; } }

    /// <summary>
    /// Origin of the flight path. BulletTransformUpdate offsets from it, and IsTargetPassBy and
    /// RemoveDistance measure from it. Both accessors only read or write _from.
    /// </summary>
    protected Vector3 from
    {
        get
        {
            if(BattleMgr.s_Instance.globalParent != null)
            {
            }
            return _from;
        }
        set
        {
            _from = value;

        }
    }

    /// <summary>
    /// Public access to the same origin as from.
    /// </summary>
    public Vector3 shootStartPos
    {
        get
        {
            return from;
        }
        set
        {
            from = value;
        }
    }

    [HideInInspector]
    public GameObject groundVFX;
	/// <summary>
	/// Kept across InitBullet calls, so a pooled bullet reuses a single instance.
	/// </summary>
	protected GameObject groundInstanceVFX;
    /// <summary>
    /// ReUseVFX component on groundInstanceVFX. ShowGroundVFX gives it groundDestroyTime.
    /// </summary>
    private ReUseVFX reuseGround;
    
    protected float totDeltaTime = 0;   //이동거리를 알기 위해 bullet 초반 시작 부터 누적 시간합.
    /// <summary>
    /// Written at the end of Update with the last frame's deltaTime, while beforeToTTime sums them.
    /// Frames that return early (paused or passed the target) are not counted in either.
    /// </summary>
    protected float beforeDeltaTime = 0;
    protected float beforeToTTime = 0;
    /// <summary>
    /// Makes ShowGroundVFX show the ground effect at most once between InitBullet calls.
    /// </summary>
    bool alreadyShowGround = false;


    /// <summary>
    /// Walks the hierarchy depth first from child and appends the first T found on each node, the
    /// starting node included. For root→A→B the order is root, A, B. The list is appended to, not
    /// cleared.
    /// </summary>
    protected void GetChildObjList<T>(Transform child, ref List<T> list) where T : UnityEngine.Object
    {
        if (child.childCount == 0)
        {
			T obj = child.GetComponent(typeof(T)) as T;
			if (obj != null)
				list.Add(obj);
            return;
        }

		T obj2 = child.GetComponent(typeof(T)) as T;
		if (obj2 != null)
			list.Add(obj2);

        for(int i = 0; i < child.childCount; i ++)
        {            
            GetChildObjList<T>(child.transform.GetChild(i), ref list);
        }
    }

    /// <summary>
    /// Fills the public transform field, which hides the inherited property, so the whole class
    /// uses this cached reference. DestroyBullet returns early while it is null.
    /// </summary>
    void Awake()
    {
        transform = GetComponent<Transform>();

    }

    /// <summary>
    /// Runs InitBullet first, then picks the side to scan from the targets already assigned.
    /// </summary>
    protected virtual void Start()
    {
        InitBullet();
        // With an empty list the loop is skipped and targetingOnEnemy keeps its value, true unless
        // changed earlier.
        if (hitTargetList == null)
            return;
        // The first target on the other side from the attacker sets enemy targeting and stops the
        // loop. If every target is on the attacker's side, the result is ally targeting. Example:
        // a player attacker with [ally, enemy] ends with true, and with [ally, ally] ends with
        // false.
        if (hitTargetList.Count > 0) {
            for (int i = 0; i < hitTargetList.Count; i++) {
                if (attacker.IsPlayer() == hitTargetList[i].IsPlayer()) {
                    targetingOnEnemy = false;
                }
                else {
                    targetingOnEnemy = true;
                    break;
                }
            }
        }
        // An ally-targeting skill always scans allies, whatever side was chosen above.
        if (skillArg != null && skillArg.isTargetAlly) {
            targetingOnEnemy = false;
        }
    }

    // 외부상황등으로 더이상 bullet이 animation을 할 이유가 없는 상황을 체크
    protected abstract bool IsFinishing();

    /// <summary>
    /// Abstract like IsFinishing, so every concrete bullet must supply it.
    /// </summary>
    protected abstract bool IsTargetAlive();

    /// <summary>
    /// Public, so a pool can call it again on reuse. It resets the run flag and the clocks that
    /// drive Update and BulletTransformUpdate.
    /// </summary>
    public virtual void InitBullet()
    {
        isRunning = true;
        playingTime = 0f;
        totDeltaTime = 0f;
        beforeToTTime = 0f;
		// Only the first call creates the ground instance. Later calls on a reused bullet keep the
		// existing one.
		if (groundVFX != null && groundInstanceVFX == null) 
		{
			// Created at the aim position current at init time. ShowGroundVFX repositions it when
			// it is shown.
			groundInstanceVFX = Instantiate (groundVFX, aimPosition, Quaternion.identity) as GameObject;

			if (BattleMgr.s_Instance.globalParent != null)
				groundInstanceVFX.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);

            // Binds the ground effect to the attacker, using the same flag values ShowHitVFX gives
            // hit effects.
            Fx_ParentDummy FxDummy = groundInstanceVFX.AddComponent<Fx_ParentDummy>();

            FxDummy.ParentObj = attacker;
		    FxDummy.ParentDummy = attacker.transform;
		    FxDummy.bFixedPosition = true;
		    FxDummy.bAttachOnParentDummy = false;
		    FxDummy.bDeadDestroy = false;
		    FxDummy.needRotation = false;

            ReUseVFX target = groundInstanceVFX.AddComponent<ReUseVFX>();
            target.parent = attacker;

            reuseGround = target;

            // Stays hidden until ShowGroundVFX turns it on.
            groundInstanceVFX.SetActive(false);
        }

        // Each list is searched only when empty, so lists assigned in the inspector or filled by
        // an earlier InitBullet are kept and never duplicated.
        if (particleList == null || particleList.Count == 0)
            GetChildObjList<ParticleSystem>(transform, ref particleList);

        if (pointSpawnerList == null || pointSpawnerList.Count == 0)
            GetChildObjList<PointSpawner>(transform, ref pointSpawnerList);

        if (fxBaseList == null || fxBaseList.Count == 0)
            GetChildObjList<Fx_Base>(transform, ref fxBaseList);

        if (animatorList == null || animatorList.Count == 0)
            GetChildObjList<Animator>(transform, ref animatorList);

        if (animationList == null || animationList.Count == 0)
            GetChildObjList<Animation>(transform, ref animationList);

        if (rendererList == null || rendererList.Count == 0)
            GetChildObjList<MeshRenderer>(transform, ref rendererList);

        if (trailRendererList == null || trailRendererList.Count == 0)
            GetChildObjList<TrailRenderer>(transform, ref trailRendererList);

        if (trailRendererList == null || trailRendererList.Count == 0)
            GetChildObjList<TrailRenderer>(transform, ref trailRendererList);

        // Play가 되어있지 않은 partilce를 찾아 play시켜줌
        for (int i = 0; i < particleList.Count; i++)
        {
            // Every collected particle system is started, including ones that were left paused or
            // stopped by an earlier run.
            particleList[i].Play();
        }

        for (int i = 0; i < trailRendererList.Count; i++)
        {
             // Clearing removes the trail points left from the last flight, so a reused bullet
             // does not draw a streak from its old position.
             trailRendererList[i].Clear();
        }


        // For FINAL skills every effect is moved to a layer chosen from the attacker: Special if
        // m_bShowEffect, else Highlight if m_bHighlight, else Default. Without a BattleMgr
        // instance the name stays Default. Objects on the Billboard layer keep their layer.
        if (skillArg != null && skillArg.m_eSkillType == eSkillType.FINAL)
        {
            string layerName = "Default";
            if (BattleMgr.s_Instance != null)
            {
                if (attacker.m_bShowEffect)
                {
                    layerName = "Special";
                }
                else if (attacker.m_bHighlight)
                {
                    layerName = "Highlight";
                }

                // 빌보드 파튜클은 Layer 지정 X
                if (particleList != null && particleList.Count > 0)
                    for (int i = 0; i < particleList.Count; i++)
                    {
                        if (particleList[i] != null && particleList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            particleList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }

                if (rendererList != null && rendererList.Count > 0)
                    for (int i = 0; i < rendererList.Count; i++)
                    {
                        if (rendererList[i] != null && rendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            rendererList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }

                if (trailRendererList != null && trailRendererList.Count > 0)
                    for (int i = 0; i < trailRendererList.Count; i++)
                    {
                        if (trailRendererList[i] != null && trailRendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            trailRendererList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }
            }
            else
            {
                if (particleList != null && particleList.Count > 0)
                    for (int i = 0; i < particleList.Count; i++)
                    {
                        if (particleList[i] != null && particleList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            particleList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }

                if (rendererList != null && rendererList.Count > 0)
                    for (int i = 0; i < rendererList.Count; i++)
                    {
                        if (rendererList[i] != null && rendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            rendererList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }

                if (trailRendererList != null && trailRendererList.Count > 0)
                    for (int i = 0; i < trailRendererList.Count; i++)
                    {
                        if (trailRendererList[i] != null && trailRendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            trailRendererList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }
            }
        }
        // Cleared so the next destruction shows the ground effect again.
        alreadyShowGround = false;
    }

    /// <summary>
    /// Per-frame driver. The order is: death check, pause check, lifetime, pass-by, target
    /// injection, movement, trigger check, then the FINAL layer refresh.
    /// </summary>
    protected virtual void Update()
    {
        DrawBoundGizmo();

        // Execution continues below in the same frame after this call.
        if (attacker.IsDead() && !inViwerScene)
        {
            DestroyBullet();
        }

        // While IsFinishing is true, the effects are paused every frame and the frame ends here.
        // Time, movement and the layer refresh below all stop.
        if(IsFinishing())
        {            
            OnBulletAnimPaused();
            inPauseState = true;

            return;
        }

        else if (inPauseState)
            OnBulletAnimResume();

        if (isRunning == true)
        {
            if(IsFinishing() == false)
            {
                float dTime = Time.deltaTime;

                // Total flight time. BulletTransformUpdate derives the position from it, so it
                // must advance before the move.
                totDeltaTime += dTime;
                if (timeDuration > 0.0f)
                {
                    playingTime += dTime;

                    // Strictly greater: with timeDuration 2 and 0.5 s frames, playingTime is 2.0
                    // on the fourth frame and 2.5 on the fifth, which destroys the bullet. The
                    // rest of that frame still runs.
                    if (playingTime > timeDuration)
                    {
                        DestroyBullet();
                    }
                }

                // Once past the aim distance, the bullet stops moving and injecting here.
                // OnTargetPassed decides what happens next.
                if (IsTargetPassBy())
                {
                    OnTargetPassed();
                    return;
                }

                if (_injectAvailable)
                    NewInjectTargets();

                // Moves first so CheckDistAndTrigger tests the new position.
                BulletTransformUpdate();

                CheckDistAndTrigger();
            }
            else if(attacker.IsDead())
            {
                totDeltaTime = Time.deltaTime;

                if (_injectAvailable)
                    NewInjectTargets();

                BulletTransformUpdate();

                CheckDistAndTrigger();
            }
        }
        else
        {
            float dTime = Time.deltaTime;
            if (timeDuration > 0.0f)
            {
                playingTime += dTime;

                if (playingTime > timeDuration)
                {
                    DestroyBullet();
                }
            }
            else
            {
                DestroyBullet();
            }
        }

        // Repeated every active frame, so the layer follows changes to the attacker's flags. It
        // also puts back Special or Highlight after a pause, because pausing resets layers to
        // Default and returns before reaching this block.
        if (skillArg != null && skillArg.m_eSkillType == eSkillType.FINAL)
        {
            string layerName = "Default";
            if (BattleMgr.s_Instance != null)
            {
                if(attacker.m_bShowEffect)
                {
                    layerName = "Special";
                }
                else if (attacker.m_bHighlight)
                {
                    layerName = "Highlight";
                }

                // 빌보드 파튜클은 Layer 지정 X
                if (particleList != null && particleList.Count > 0)
                    for (int i = 0; i < particleList.Count; i++)
                    {
                        if (particleList[i] != null && particleList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            particleList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }

                if (rendererList != null && rendererList.Count > 0)
                    for (int i = 0; i < rendererList.Count; i++)
                    {
                        if (rendererList[i] != null && rendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            rendererList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }

                if (trailRendererList != null && trailRendererList.Count > 0)
                    for (int i = 0; i < trailRendererList.Count; i++)
                    {
                        if (trailRendererList[i] != null && trailRendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            trailRendererList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }
            }
            else
            {
                if (particleList != null && particleList.Count > 0)
                    for (int i = 0; i < particleList.Count; i++)
                    {
                        if (particleList[i] != null && particleList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            particleList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }

                if (rendererList != null && rendererList.Count > 0)
                    for (int i = 0; i < rendererList.Count; i++)
                    {
                        if (rendererList[i] != null && rendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            rendererList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }

                if (trailRendererList != null && trailRendererList.Count > 0)
                    for (int i = 0; i < trailRendererList.Count; i++)
                    {
                        if (trailRendererList[i] != null && trailRendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                            trailRendererList[i].gameObject.layer = LayerMask.NameToLayer(layerName);
                    }
            }
        }

        beforeDeltaTime = Time.deltaTime;
        beforeToTTime += Time.deltaTime;
    }

    /// <summary>
    /// Undoes OnBulletAnimPaused: resumes paused particles, restarts spawners, Fx_Base and legacy
    /// animations, and resets non-Billboard layers to Default.
    /// </summary>
    protected virtual void OnBulletAnimResume()
    {
        if (particleList != null)
        {
            for (int i = 0; i < particleList.Count; i++)
            {
                if (particleList[i] != null)
                {
                    if (particleList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        particleList[i].gameObject.layer = LayerMask.NameToLayer("Default");

                    if (particleList[i].isPaused)
                        particleList[i].Play();
                }

            }
        }

        if (rendererList != null && rendererList.Count>0)
            for(int i = 0; i < rendererList.Count; i ++)
            {
                if(rendererList[i]!=null)
                {
                    if (rendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        rendererList[i].gameObject.layer = LayerMask.NameToLayer("Default");
                }
               
            }

        if (trailRendererList != null && trailRendererList.Count>0)
            for (int i = 0; i < trailRendererList.Count; i++)
            {
                if (trailRendererList[i] != null)
                {
                    if (trailRendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        trailRendererList[i].gameObject.layer = LayerMask.NameToLayer("Default");
                }

            }

        for (int i = 0; i < pointSpawnerList.Count; i++)
        {
            PointSpawner temp = pointSpawnerList[i];
            temp.isRunning = true;
        }

        for (int i = 0; i < fxBaseList.Count; i++)
        {
            Fx_Base temp = fxBaseList[i];
            temp.isRunning = true;
        }

        for (int i = 0; i < animatorList.Count; i++)
        {
            // Only a speed of exactly 0 is restored to 1. Because pausing zeroes only a speed of
            // exactly 1, an Animator running at 1.5 is neither paused nor changed.
            if (animatorList[i].speed == 0.0f)
                animatorList[i].speed = 1.0f;
        }

        for (int i = 0; i < animationList.Count; i++)
        {
            // The legacy Animation is stopped by the pause and played again here, rather than
            // frozen in place.
            if (animationList[i].isPlaying == false)
                animationList[i].Play();
        }

        inPauseState = false;
    }

    /// <summary>
    /// Freezes the bullet's visuals while IsFinishing holds. Update calls it every such frame, so
    /// each step checks state first to stay repeatable.
    /// </summary>
    protected virtual void OnBulletAnimPaused()
    {
        if (particleList != null)
        {
            for (int i = 0; i < particleList.Count; i++)
            {
                if (particleList[i] != null)
                {
                    if(particleList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        particleList[i].gameObject.layer = LayerMask.NameToLayer("Default");

                    if (particleList[i].isPlaying)
                        particleList[i].Pause();
                }                                            
            }

            for (int i = 0; i < pointSpawnerList.Count; i++)
            {
                PointSpawner temp = pointSpawnerList[i];
                temp.isRunning = false;

            }
        }

        if(rendererList != null && rendererList.Count>0)
            for(int i = 0; i < rendererList.Count; i ++)
            {
                if(rendererList[i]!=null && rendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                    rendererList[i].gameObject.layer = LayerMask.NameToLayer("Default");
            }

        if (trailRendererList != null && trailRendererList.Count>0)
            for (int i = 0; i < trailRendererList.Count; i++)
            {
                if (trailRendererList[i] != null && trailRendererList[i].gameObject.layer != LayerMask.NameToLayer("Billboard"))
                    trailRendererList[i].gameObject.layer = LayerMask.NameToLayer("Default");
            }

        for(int i = 0; i < fxBaseList.Count; i ++)
        {
            Fx_Base temp = fxBaseList[i];
            temp.isRunning = false;
        }

        for (int i = 0; i < animatorList.Count; i++)
        {
            if (animatorList[i].speed == 1.0f)
                animatorList[i].speed = 0.0f;
        }

        for (int i = 0; i < animationList.Count; i++)
        {
            if (animationList[i].isPlaying)
                animationList[i].Stop();
        }

        inPauseState = true;
    }

    /// <summary>
    /// Recomputes the position from the origin every frame instead of stepping from the last one.
    /// From (0,0,0) facing +z at speed 10 with totDeltaTime 0.3, the bullet is at (0,0,3). Turning
    /// transform.forward mid-flight swings the whole path around from.
    /// </summary>
    protected virtual void BulletTransformUpdate()
    {
        Vector3 forwardDir = this.transform.forward;

        Vector3 position = from + (forwardDir * this.bulletSpeed * totDeltaTime);
        this.transform.position = position;
    }

    /// <summary>
    /// Empty hook called at the start of every Update.
    /// </summary>
    protected virtual void DrawBoundGizmo()
    {
    }



    /// <summary>
    /// Order matters here: effects first, then OnDestroy, then either pooling (OnRelease, stop,
    /// rewind particles, deactivate) or timed destruction with the component disabled so Update
    /// stops at once.
    /// </summary>
    public virtual void DestroyBullet()
    {
        if (transform == null)
            return;

        ShowHitVFX(transform.position);
        ShowGroundVFX();

        if (OnDestroy != null)
            OnDestroy();

        if (this != null && gameObject != null)
        {
            if(OnRelease != null)
            {
                timeDuration = _initTimeDuration;

                OnRelease(this);

                isRunning = false;

                for (int i = 0; i < particleList.Count; i++)
                {
                    particleList[i].time = 0.0f;
                }

                gameObject.SetActive(false);
            }
            else
            {
                DestroyObject(gameObject, removeDelay);
                enabled = false;
            }
        }
            
    }
    /// <summary>
    /// Does not destroy right away. It stops movement and lets Update count down delayTime before
    /// calling DestroyBullet. A delay of zero or less makes that happen on the next Update.
    /// </summary>
    public virtual void DestroyBullet(float delayTime)
    {
        isRunning = false;
        playingTime = 0f;
        timeDuration = delayTime;

    }

	/// <summary>
	/// Shows the ground effect once per InitBullet cycle. It is placed at the aim point, in the
	/// global parent's local space when that parent exists, otherwise at world height 0.
	/// </summary>
	protected virtual void ShowGroundVFX()
	{
        if(groundInstanceVFX != null && !alreadyShowGround)
        {
            // Turning the instance off before turning it on below makes a shown effect go through
            // a fresh enable.
            if (groundInstanceVFX){ groundInstanceVFX.SetActive(false); }

            Vector3 pos = aimPosition;

            if (BattleMgr.s_Instance.globalParent != null)
            {
                // Local coordinates under the parent: with the parent at (0,-2,5) and aim z 8, the
                // effect sits at local y 2 and z 3, with x taken from the bullet's own local x.
                pos.y = Mathf.Abs(BattleMgr.s_Instance.globalParent.transform.position.y);
                pos.z = aimPosition.z - BattleMgr.s_Instance.globalParent.transform.position.z;

                pos.x = transform.localPosition.x;

                groundInstanceVFX.transform.localPosition = pos;
            }
            else
            {
                pos.y = 0;
                groundInstanceVFX.transform.position = pos;
            }

            groundInstanceVFX.SetActive(true);
            reuseGround.Time = groundDestroyTime;

            alreadyShowGround = true;
        }
	}
	
    /// <summary>
    /// Like DestroyBullet, but it skips OnRelease and removeDelay and always destroys the
    /// GameObject after 0.5 s.
    /// </summary>
    protected virtual void DestroyBulletStucked()
    {
        ShowHitVFX(transform.position);
        ShowGroundVFX();

        if (OnDestroy != null)
            OnDestroy();

        if (this != null && gameObject != null)
        {
            isRunning = false;
            DestroyObject(gameObject, 0.5f);
        }
    }


    /// <summary>
    /// Hook called every running frame right after movement. The base version triggers nothing and
    /// returns false.
    /// </summary>
    public virtual bool CheckDistAndTrigger()
    {
        return false;
    }
    /// <summary>
    /// Routes one hit. It returns true in every case, including when hits are inactive or the
    /// target is null.
    /// </summary>
    public virtual bool HitAction(CharObj target, bool showHitVFX = true, bool surroundEffect = false)
    {
        //targets hit된 놈들은 계속적으로 remove되는 이슈가 있어서 catalog하느라.... 일단 target하나로 처리..
        //일반적 처리라면 CountInBetween등으로 처리해서 끊어서 찍어주면 됨.
        if (isHitActive && target != null)
        {
            // A list handler takes priority over a single handler; with neither set, the attacker
            // is handed a list holding the target.
            if (hitArrayEventAction != null)
            {
                List<CharObj> temp = new List<CharObj> ();
                temp.Add(target);

                hitArrayEventAction(temp, skillArg);
            }
            else if (hitEventAction != null)
            {
                hitEventAction(target, skillArg, this.shootCount);
            }
            else
            {                
                List<CharObj> targetLst = new List<CharObj> ();
                targetLst.Add(target);
                attacker.SetAttackHit(targetLst, skillArg); // ATTACK 공격 이펙트 호출 파트:: SKILL
            }
        }


        return true;
    }

    /// <summary>
    /// Same priority as the single-target overload, but a single-target handler is called once per
    /// list entry, all with the same shootCount. It returns true in every case.
    /// </summary>
    public virtual bool HitAction (List<CharObj> targetlist, bool showHitVFX = true, bool surroundEffect = false)
    {
        if (isHitActive)
        {
            if (hitArrayEventAction != null)
            {
                hitArrayEventAction(targetlist, skillArg);
                return true;
            }
            else if (hitEventAction != null)
            {
                for (int i = 0; i < targetlist.Count; i++)
                {
                    hitEventAction(targetlist[i], skillArg, shootCount);
                }
            }
            else
            {
                attacker.SetAttackHit(targetlist, skillArg); // ATTACK 공격 이펙트 호출 파트:: SKILL
            }
        }

        return true;
    }


    /// <summary>
    /// Checks once a second. It keeps waiting while IsFinishing holds and otherwise destroys the
    /// bullet, and the loop has no exit of its own.
    /// </summary>
    protected IEnumerator RemoveTimerOneSec()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);

            if (IsFinishing())
                continue;
            else
                DestroyBullet();
        }
    }

    /// <summary>
    /// Same as the one-second version with a custom interval in seconds.
    /// </summary>
    protected IEnumerator RemoveTimerOneSec(float removeTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(removeTime);

            if (IsFinishing())
                continue;
            else
                DestroyBullet();

        }
    }

    /// <summary>
    /// The distance is measured before the yield and compared after it, so the decision uses the
    /// previous frame's position. With a limit of 10, a reading of 10.2 destroys the bullet one
    /// frame later.
    /// </summary>
    protected IEnumerator RemoveDistance(float distance)
    {
        while (true)
        {
            float curDist = Vector3.Distance(transform.position, from);

            yield return null;

            if (curDist > distance) 
            {
                DestroyBullet();
            }
        }
    }

    /// <summary>
    /// After each second in which IsFinishing is false, it stops the bullet. Update then lingers
    /// for timeDuration, or destroys at once when that is 0.
    /// </summary>
    protected IEnumerator StopTimerOnSec()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);

            if (IsFinishing())
                continue;
            else
                isRunning = false;
        }
    }

    /// <summary>
    /// Takes a hit effect from the battle pool, gives it a timed RemoveVFX, places it at the given
    /// point and binds it to the attacker. An Fx_ParentDummy already on the pooled effect is reused
    /// instead of adding a second.
    /// </summary>
    protected virtual void ShowHitVFX(Vector3 hitVfxPosition)
    {
        if(HitVFX != null)
        {
            ReUseVFX effect = BattleMgr.s_Instance.pool.Get(HitVFX, attacker, false, 0.5f);

            //타겟 Dummy기준으로 지정되는 VFX는 해당 dummy에 대한 지속적인 reposition이 가능하지만
            //gorund같은경우에는 고정된 안에서 Billboard등을 써서 own fit하는 것이 많기 때문에 update를 안해줌.

            effect.gameObject.AddComponent<RemoveVFX>().removeTime = hitVFXRemoveTime;
            effect.transform.position = hitVfxPosition;

            if (attacker != null)
            {
                Fx_ParentDummy FxDummy = effect.fxParentDummy;
                if (FxDummy == null)
                    FxDummy = effect.gameObject.AddComponent<Fx_ParentDummy>();

                FxDummy.ParentObj = attacker;
                FxDummy.ParentDummy = attacker.transform;
                FxDummy.bFixedPosition = true;
                FxDummy.bAttachOnParentDummy = false;
                FxDummy.bDeadDestroy = false;
                FxDummy.needRotation = false;
            }
        }
    }

    /// <summary>
    /// Editor view: green shows boundDistance and yellow shows explosionAmount, both centred on the
    /// bullet.
    /// </summary>
    protected virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, boundDistance);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, explosionAmount);
    }


    /// <summary>
    /// Called each running frame while injection is allowed. It adds every character on the chosen
    /// side that is not already targeted and passes bulletTargetInfo. Example: with [A] targeted
    /// and enemies [A,B,C] where B is invincible, the result is [A,C]. Targets are only added,
    /// never removed here.
    /// </summary>
    protected virtual void NewInjectTargets()
    {
        if (hitTargetList == null || skillArg == null || attacker == null) {
            return;
        }

        List<CharObj> enemyCharList = new List<CharObj> ();
        if (targetingOnEnemy) {
            enemyCharList = attacker.GetEnemyCharList();
        }
        else {
            enemyCharList = attacker.GetAllyCharList();
        }

        for (int i = 0; i < enemyCharList.Count; i++) {
            if (!hitTargetList.Contains(enemyCharList[i])) {
                if (bulletTargetInfo.CheckOnTargeting(enemyCharList[i])) {                                  
                    splashAvailCharList.Add(enemyCharList[i]);
                }
            }
        }

        // Appends to a fresh copy, so any other code holding the previous list object does not see
        // the newly added targets.
        hitTargetList = new List<CharObj>(hitTargetList);
        for (int i = 0; i < splashAvailCharList.Count; i++) {
            hitTargetList.Add(splashAvailCharList[i]);
        }
        splashAvailCharList.Clear();

    }

    /// <summary>
    /// Eight flags, all true by default, that summons must match exactly in CheckOnTargeting.
    /// </summary>
    public class onBulletTargetInfo
    {
        public bool onRangeTarget = true,
                            onSplash = true,
                            onSkillTarget = true,
                            onBuff = true,
                            onHeal = true,
                            onDebuff = true,
                            onDOT = true,
                            onAoE = true;

        public onBulletTargetInfo()
        {

        }

        /// <summary>
        /// Inactive, uninitialised and invincible characters are rejected, and other non-summons
        /// pass. A summon passes only if each of its eight flags equals the matching field, so with
        /// the defaults a summon whose bHeal is false is rejected.
        /// </summary>
        public bool CheckOnTargeting(CharObj summonTarget)
        {
            if (!summonTarget.gameObject.activeInHierarchy || !summonTarget.IsInitDone)
                return false;

            if (summonTarget.invincible)
                return false;

            if (!summonTarget.IsSummon())
                return true;

            SummonData compData = summonTarget.summonData;

            if (compData.bLongTarget != onRangeTarget)
                return false;
            if (compData.bRangeTarget != onSplash)
                return false;
            if (compData.bSkillTarget != onSkillTarget)
                return false;
            if (compData.bGoodEffect != onBuff)
                return false;
            if (compData.bHeal != onHeal)
                return false;
            if (compData.bBadEffect != onDebuff)
                return false;
            if (compData.bContinueDamage != onDOT)
                return false;
            if (compData.bRegion != onAoE)
                return false;

            return true;
        }
    };



    /// <summary>
    /// Distance on the XZ plane only, so height is ignored: aim (0,5,0) to target (3,0,4) gives 5.
    /// </summary>
    protected virtual float DistanceFromAimPosToTarget(Vector3 targetPosition)
    {
        // 총알의 startPos, 목표타겟, 
        // TargetPosition이 query로 날라온 order의 규칙을 지켜야 함

        float len = Vector2.Distance(new Vector2(aimPosition.x, aimPosition.z), new Vector2(targetPosition.x, targetPosition.z));

        return len;
    }

    /// <summary>
    /// XZ-plane distance from the bullet's current position.
    /// </summary>
    protected float DistanceCurrentToTarget(Vector3 targetPosition)
    {
        Vector3 thisPosition = transform.position;
        return DistanceToTarget(thisPosition, targetPosition);
    }


    /// <summary>
    /// Shared XZ-plane distance, ignoring y.
    /// </summary>
    protected float DistanceToTarget(Vector3 atPos, Vector3 targetPosition)
    {
        return Vector2.Distance(new Vector2(atPos.x, atPos.z), new Vector2(targetPosition.x, targetPosition.z));
    }

    /// <summary>
    /// True once the bullet's XZ distance from its origin exceeds the origin-to-aim distance. Only
    /// lengths are compared: from (0,0,0) with aim (0,0,10), any position more than 10 away counts,
    /// whatever the direction. A null hitTargetList always gives false.
    /// </summary>
    protected virtual bool IsTargetPassBy()
    {
        bool b = false;
        if (hitTargetList != null) 
        {
            float atBulletToFrom = Vector2.Distance(new Vector2(from.x, from.z), new Vector2(transform.position.x, transform.position.z));
            if (atBulletToFrom > Vector2.Distance(new Vector2(from.x, from.z), new Vector2(aimPosition.x, aimPosition.z)))
            {
                b = true;
            }
        }

        return b;

    }


    /// <summary>
    /// Stops the bullet and lets it linger removeDelay seconds before Update destroys it. Update
    /// ignores the returned value.
    /// </summary>
    protected virtual bool OnTargetPassed()
    {

        DestroyBullet(removeDelay);
        return true;
    }

}
