/*
 * Builds bullet objects and sets each one up according to the shooter's bullet type: the public
 * Shoot entry points filter the target list, store the attacker, skill and hit callbacks in
 * fields, work out the start position and hit range, then dispatch on bulletType or
 * selectStrikeType to one private Shoot method per bullet kind. Multi-shot and strike kinds run
 * coroutines that fire one bullet per target with fireDelay between shots. These coroutines pause
 * while the attacker is state-stopped and swap dead targets for living ones. All of them share
 * countinueFireFlag, which StopContinueFire clears. Awake must run before Start, because Start
 * reads list indexes that Awake pads in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 탄막개체를 생성하고 타입별로 나뉘어 초기화해주는 역할 담당

public partial class BulletShooter : MonoBehaviour
{
    #region Field

    // CharacterObject를 타겟팅시에(데이먼지 하는 탄) 불리는 델리게이트
    // 타겟팅시 나가는 데미지와 관련된 이벤트가 여기서 발동한다
    public delegate bool HitEventAction(CharObj target, ProtoSkill skillArg, int index = 0);
    /// <summary>
    /// Set by the ShootBullet and ShootBulletByPOS overloads that take a single-target
    /// HitEventAction; it keeps its last value until another such call replaces it.
    /// </summary>
    protected HitEventAction hitAction;

    public delegate bool HitTheyEventAction(List<CharObj> target, ProtoSkill skillArg);
    /// <summary>
    /// The list-based counterpart of hitAction, set by the overloads that take a
    /// HitTheyEventAction; one shooter can hold both callbacks at once.
    /// </summary>
    protected HitTheyEventAction hitTheyAction;

    public delegate void ToggleEventAction(CharObj target, ProtoSkill skillArg, bool isOn, int index = 0);
    /// <summary>
    /// Passed on to each ContinualBullet as hitToggleHitAction by ShootContinualBullet; nothing in
    /// this class assigns it, so callers set it before shooting.
    /// </summary>
    public ToggleEventAction toggleAction;

    public delegate void ToggleTheyEventAction(List<CharObj> target, ProtoSkill skillArg, bool isOn);
    public ToggleTheyEventAction toggleTheyAction;

    /// <summary>
    /// Chooses which private Shoot method ShootBulletInViewer and ShootBulletBasic call;
    /// ShootBulletByPOS only acts on StrikeBullet and ContinualBullet.
    /// </summary>
    public eBulletType bulletType;
    public eShooterType shooterType;

    // 기본 탄환 형태 실행시 출력되는 VFX   (default)
    public PathGameObject BulletVFXPath;

    // (PathGameObject Init) (default)
    private GameObject preBulletVFX = null;

    // 기본 탄환 타격시 적용되는 VFX   (default)
    private GameObject preHitVFX = null;

    // 보조 이펙트  (default)
    private GameObject preSecondaryVFX = null;

    // 바닥  (default)
    private GameObject preGroundVFX = null;

    // 히트 VFX가 있을시, 타겟에 명중했을 때에만 나오도록 설정 가능. 
    public PathGameObject hitVFXPath;

    // Flag를 통해, 스킬 중심좌표에 있는 객체에만 Deal이 나오도록 하는 처리 추가. (ex. 충격파)
    public bool onlyShowHitVFXOnTarget = false;

    /// <summary>
    /// Every Shoot entry point overwrites skill and attacker, so they always describe the most
    /// recent shot; ShootBulletInViewer sets skill to null.
    /// </summary>
    [SerializeField, HideInInspector]
    public ProtoSkill skill;
    public CharObj attacker;

    public float totTimeDuration = 0f;      // skill 유지시간 
    public float explosionAmount = 0f;      // skill 했을 시 타겟에 데미지 적용 / 몬스터가 스킬 사용한 경우, explosionAmount에 사거리를 입혀줌

    // Shoot 시작 높이 편집기에서 수정 가능.
    [SerializeField, HideInInspector]
    public float shootHeight;

    [SerializeField, HideInInspector]
    public StrikeType selectStrikeType = StrikeType.TargetAirStrike;

    [SerializeField, HideInInspector]
    public bool isLooped = false;       // skill 사용시 (턴의 수?) 만큼 반복해주는 스킬 

    private GameObject SecondaryUseVFX;

    //구름대포에 해당하는 바닥 이펙트
    public PathGameObject groundVFXPath;

    [SerializeField, HideInInspector]
    public float groundDuration;        //바닥 이펙트 라이프 타임

    [SerializeField, HideInInspector]
    public float floatingStrikeHeight;  //  하늘에 띄우는 오브젝트 높이. 
    [SerializeField, HideInInspector]
    public int attachBoneCount;
    [SerializeField, HideInInspector]
    public eShootMoveType moveType = eShootMoveType.linearMove;

    // Shoot 종류에 따라 delay시간이 달라진다 
    [SerializeField, HideInInspector]
    public float firstTickDelayTime;

    [SerializeField, HideInInspector]
    public bool isContinualShotType;

    // 기본 범위에서 무작위 범위(언제번 끝날까)
    [SerializeField, HideInInspector]
    public bool randomBulletSpeed = false;

    // 탄막타격자 1명한테만 나가는탄막 FLAG 
    [SerializeField, HideInInspector]
    public bool isFollowingBullet;

    [SerializeField, HideInInspector]
    public bool freeFall;

    /// <summary>
    /// Copied only onto bullets made by ShootParabola, as showMark.
    /// </summary>
    public bool ShowMark = false;

    [HideInInspector]
    public bool hasReturnMove;
    [HideInInspector]
    private bool _injectAvailable = false;


    /// <summary>
    /// Created in Awake from the default bullet VFX, and only when that VFX resolves; ReleasePool
    /// destroys the bullets it is holding.
    /// </summary>
    private BulletPool poolInstance;

    /// <summary>
    /// Returned by most Shoot entry points and invoked by StopContinueFire; this class never
    /// assigns it, so it stays null until something else does.
    /// </summary>
    protected BulletBase.removeAction removeAction;

    public BulletBase.VoidDelegate OnDestroy;

    // 컷씬에서 쓰이는지 IG에서 쓰이는지 확인할 flag
    [HideInInspector]
    public bool inViewScene = false;

    /// <summary>
    /// When null, ShootBulletBasic uses positioningType; when it is this object's own transform,
    /// the local position is passed through the attacker's ShakeTransByLocalPos; otherwise its
    /// world position is used directly.
    /// </summary>
    public Transform shootBone;
    /// <summary>
    /// Read only while shootBone is null: CharBase starts at the attacker plus startPositionOffset,
    /// WorldBase starts at startWorldPosition, and for any other value the start stays at
    /// Vector3.zero.
    /// </summary>
    public eBulletInitPositionType positioningType = eBulletInitPositionType.CharBase;
    /// <summary>
    /// Index 0 holds the default bullet VFX path and index 1 the secondary and continual VFX path;
    /// Awake pads the list so that both indexes exist.
    /// </summary>
    public List<PathGameObject> bulletVFX_PathList = new List<PathGameObject>();
    /// <summary>
    /// While false, the straight-line and parabola shots flatten the aim point's y onto the start
    /// height, so they fly level.
    /// </summary>
    [HideInInspector]
    public bool freeAimPos = false;

    #endregion

    private float hitVFXRemoveTime = 1f;

    public bool IsHitAction = true;

    //=========================================================================== 
    // 탄환들의 속도를 결정
    public float bulletSpeed = 20f;
    // 탄환들의 히트박스? 크기 결정 
    float hitBoundSize = 0.5f;

    //  발사체가 떨어지는 시간을 결정.
    [SerializeField, HideInInspector]
    public float fallingDuration = 0.3f;

    [SerializeField, HideInInspector]
    protected float removeStrikeVFXTime = 2f;

    // 각각의 폭격가능한 타겟 top <-> bottom  떨어지는 시간. 
    [SerializeField, HideInInspector]
    public float fireDelay = 1f;

    // (BoomerangBullet) 발사체를 날렸을때 돌아오는 z값?
    [SerializeField, HideInInspector]
    public float SinFloat = 1.0f;

    /// <summary>
    /// Backs loopCount, which sets how many shots the multi-shot and strike paths fire or pad up
    /// to.
    /// </summary>
    [HideInInspector][SerializeField] private int bulletLoopCount = 1;

    // (Rise) (RemoveVFX)
    [SerializeField, HideInInspector]
    public float removeFloatingVFXSecond = 2f;
    #region  BaseDefault 

    public List<Transform> attachBoneList = new List<Transform>();

    [SerializeField, HideInInspector]
    public bool autoRotation = true;
    [HideInInspector, SerializeField]
    public bool isFirstTickHit = true;

    // Boomerang 피격 on/off
    [SerializeField, HideInInspector]
    public bool isBoomerangReturnHit = true;

    [SerializeField, HideInInspector]
    public float continualDelay = 1f;
    [HideInInspector, SerializeField]
    public float shootTheta = 45f;

    /// <summary>
    /// ShootStuck zeroes the bullet's explosionAmount when this is set, and ShootParabola copies it
    /// only onto bullets that arrive with a positive explosionAmount.
    /// </summary>
    [HideInInspector]
    public bool hitAlone = true;

    public float removeDelayTime = 1f;
    /// <summary>
    /// Checked once per ShootBulletBasic call: when false, that shot gives no mana and the flag is
    /// set back to true, so clearing it suppresses exactly one shot.
    /// </summary>
    public bool addManaActive = true;
    #endregion

    /// <summary>
    /// Start point for WorldBase positioning; ShootBulletByPOS (single lookAt) also uses it as the
    /// aim point for WorldBase shooters.
    /// </summary>
    [HideInInspector] public Vector3 startWorldPosition = Vector3.zero;

    /// <summary>
    /// Added to the attacker's position only for CharBase positioning with no shootBone.
    /// </summary>
    [HideInInspector]
    public Vector3 startPositionOffset = Vector3.zero;

    /// <summary>
    /// Shared by every firing coroutine of this shooter. Each loop checks it at the top of an
    /// iteration, so clearing it stops further shots while bullets already spawned keep flying.
    /// Each Shoot entry point sets it back to true.
    /// </summary>
    private bool countinueFireFlag = true;

    /// <summary>
    /// When true, continuallyStuckFire flattens each target's aim height onto the start height
    /// unless freeAimPos is set.
    /// </summary>
    private bool yPositionRevise = true;

    public Vector3 bulletScale = Vector3.one;

    public BulletShooter()
    {
    }

    /// <summary>
    /// Copies only shootBone; every other field keeps its declared initial value.
    /// </summary>
    public BulletShooter(BulletShooter orig)
    {
        shootBone = orig.shootBone;
    }

    /// <summary>
    /// Plain wrapper over bulletLoopCount with no clamping, so zero or negative values turn the
    /// padding loops and the strike loop into no-ops.
    /// </summary>
    public int loopCount
    {
        get
        {
            return bulletLoopCount;
        }
        set
        {
            this.bulletLoopCount = value;
        }
    }


    #region optional Value
    /// <summary>
    /// Each read has side effects: when BulletVFXPath is set it is written into list slot 0 and
    /// resolved, otherwise slot 0 is resolved if present. The result is also cached in
    /// preBulletVFX. If neither source exists, the previously cached value is returned.
    /// </summary>
    public GameObject bulletDefaultVFX
    {
        get
        {
            if (BulletVFXPath != null)
            {
                bulletVFX_PathList[0] = BulletVFXPath;
                preBulletVFX = BulletVFXPath.GetValue();
            }
            else
            {
                if (bulletVFX_PathList.Count >= 1 && bulletVFX_PathList[0] != null)
                    preBulletVFX = bulletVFX_PathList[0].GetValue();
            }
            return this.preBulletVFX;
        }
    }

    // Inject Bullet에서 각 Bullet 결정에 쓰는 Flag(?) 
    public bool InjectAvailable
    {
        get
        {
            return this._injectAvailable;
        }
        set
        {
            this._injectAvailable = value;
        }
    }
    #endregion

    #region Bullet Shooting function

    /// <summary>
    /// Pads bulletVFX_PathList to at least two entries so later code can index 0 and 1. For
    /// example, an empty list gains two blank paths and a one-entry list gains one.
    /// </summary>
    private void Awake()
    {
        if (bulletVFX_PathList.Count == 0)
        {
            bulletVFX_PathList.Add(new PathGameObject());
            bulletVFX_PathList.Add(new PathGameObject());
        }
        else if (bulletVFX_PathList.Count == 1)
        {
            bulletVFX_PathList.Add(new PathGameObject());
        }
        if (bulletDefaultVFX == null)
        {
            // Reached only when neither BulletVFXPath nor slot 0 yields a prefab; this appends a
            // third entry rather than filling slot 0.
            bulletVFX_PathList.Add(BulletVFXPath);
        }

        // The getter runs again here and may now pick up a value; the pool is built only from a
        // resolved prefab, otherwise an error naming the parent and this object is logged.
        if (bulletDefaultVFX != null)
        {
            poolInstance = new BulletPool(this.bulletDefaultVFX);
        }
        else
        {
            DBG.LogError("not found default vfx/ shooter is " + transform.parent.name + "(" + name + ")");
        }
    }

    /// <summary>
    /// Registers this shooter with its parent by message, then caches the bullet, secondary, hit
    /// and ground prefabs that the Shoot methods copy onto bullets. Without a parent, none of these
    /// caches are filled.
    /// </summary>
    private void Start()
    {
        if (this.transform.parent != null)
        {
            this.transform.parent.gameObject.SendMessage("SignInShooter", this, SendMessageOptions.DontRequireReceiver);

            // 기본 탄환 preBullet 체크 만약 여기서 체크가 안됐을 경우, PathGameObjct path에서 이펙트 가져옴. 
            if (bulletVFX_PathList[0] == null)
            {
                this.preBulletVFX = BulletVFXPath.GetValue();
            }
            else
            {
                this.preBulletVFX = bulletVFX_PathList[0].GetValue();
            }

            // Slot 1 is guaranteed to exist by Awake's padding; it may still hold a path that
            // resolves to nothing.
            if (bulletVFX_PathList[1] != null)
            {
                preSecondaryVFX = bulletVFX_PathList[1].GetValue();
            }
            if (hitVFXPath != null)
            {
                preHitVFX = hitVFXPath.GetValue();
            }
            if (groundVFXPath != null)
            {
                preGroundVFX = groundVFXPath.GetValue();
            }
        }
    }


    // 1. Shooter 메서드
    // 전시에서의 발사 기준으로 불리는 메서드
    public BulletBase.removeAction ShootBulletInViewer(CharObj shooter, GameObject charView = null)
    {
        // Preview firing outside battle: it does nothing and returns null whenever a SceneManager
        // instance exists. It shoots with no target list and no skill, aiming along this object's
        // forward.
        if (SceneManager.s_Instance != null) // 전투 씬에서 불려지지 않게 처리. 
            return null;

        attacker = shooter;
        skill = null;

        // Raised only for the length of the dispatch below, so bullets created during this call
        // can tell a preview from battle; it is lowered again before returning.
        inViewScene = true;

        //임시 스폰지점을 CharactoryObject의 head본 체계 대신 사용. 
        Vector3 initialShootingPosition = transform.position;

        // Every branch here passes the chosen point through ShakeTransByLocalPos, unlike
        // ShootBulletBasic, which uses shootBone.position as it is.
        if (shootBone != null)
        {
            if (shootBone.transform.Equals(this.transform))
            {
                initialShootingPosition = attacker.ShakeTransByLocalPos(transform.localPosition);
            }
            else
            {
                initialShootingPosition = attacker.ShakeTransByLocalPos(shootBone.position);
            }
        }
        else
        {
            initialShootingPosition = attacker.ShakeTransByLocalPos(initialShootingPosition);
        }


        // Aims a fixed 7 units ahead. For example, a start of (0,1,0) facing +z aims at (0,1,7).
        Vector3 aimPosition = initialShootingPosition + (this.transform.forward * 7f);

        if (bulletType == eBulletType.ParabolaBullet)
        {
            // Parabola previews get a sideways offset of up to one unit either way along the
            // shooter's right axis, so repeated previews land in slightly different spots.
            Vector3 randomFoward = this.transform.right * UnityEngine.Random.Range(-1f, 1f);
            aimPosition = aimPosition + randomFoward;
        }

        switch (bulletType)
        {
            case eBulletType.StuckBullet:
                this.ShootStuck(initialShootingPosition, aimPosition, null);
                break;
            case eBulletType.PierceBullet:
                this.ShootPierce(initialShootingPosition, aimPosition, null, true);
                break;
            case eBulletType.WaveBullet:
                this.ShootWave(initialShootingPosition, aimPosition, null);
                break;
            case eBulletType.ParabolaBullet:
                this.ShootParabola(initialShootingPosition, aimPosition, null);
                break;
            case eBulletType.Boomerang:
                this.ShootBoomerang(initialShootingPosition, aimPosition, null);
                break;
            case eBulletType.StrikeBullet:
                this.ShootStrikeByPOS(aimPosition, null);
                break;
            case eBulletType.MultiShot:
                this.ShootMultiShot(initialShootingPosition, null);
                break;
            case eBulletType.ContinualBullet:
                this.ShootContinualBullet(aimPosition, null);
                break;
        }

        inViewScene = false;
        return removeAction;
    }

    /// <summary>
    /// Single-target-callback entry: it stores the callback, keeps only usable targets and hands
    /// them to ShootBulletBasic.
    /// </summary>
    public BulletBase.removeAction ShootBullet(CharObj attackChar, Vector3 lookAt, List<CharObj> hitTargetList, ProtoSkill skillArg, HitEventAction hitEvent)
    {
        this.hitAction = hitEvent;

        List<CharObj> hitAvailCharacters = new List<CharObj>();

        // Null entries are skipped. A summon is kept only if its summonData allows range
        // targeting, and any other character only if it is not invincible. A null list gives an
        // empty target list rather than an error.
        if (hitTargetList != null)
        {
            for (int i = 0; i < hitTargetList.Count; i++)
            {
                if (hitTargetList[i] == null)
                    continue;
                if (hitTargetList[i].IsSummon())
                {
                    if (hitTargetList[i].summonData.bRangeTarget)
                    {
                        hitAvailCharacters.Add(hitTargetList[i]);
                    }
                }
                else if (!hitTargetList[i].invincible)
                {
                    hitAvailCharacters.Add(hitTargetList[i]);
                }
            }
        }

        return ShootBulletBasic(attackChar, lookAt, hitAvailCharacters, skillArg);
    }
    
    /// <summary>
    /// Same filtering as the overload above, but it stores a list-based callback instead.
    /// </summary>
    public BulletBase.removeAction ShootBullet(CharObj attackChar, Vector3 lookAt, List<CharObj> hitTargetList, ProtoSkill skillArg, HitTheyEventAction hitEvent)
    {
        this.hitTheyAction = hitEvent;

        List<CharObj> hitAvailCharacters = new List<CharObj>();

        if (hitTargetList != null)
        {
            for (int i = 0; i < hitTargetList.Count; i++)
            {
                if (hitTargetList[i] == null)
                    continue;
                if (hitTargetList[i].IsSummon())
                {
                    if (hitTargetList[i].summonData.bRangeTarget)
                    {
                        hitAvailCharacters.Add(hitTargetList[i]);
                    }
                }
                else if (!hitTargetList[i].invincible)
                {
                    hitAvailCharacters.Add(hitTargetList[i]);
                }
            }
        }

        return ShootBulletBasic(attackChar, lookAt, hitAvailCharacters, skillArg);
    }

    // 1. 직접적인 Bullet 생성 
    private BulletBase.removeAction ShootBulletBasic(CharObj attackChar, Vector3 lookAt, List<CharObj> targetList, ProtoSkill skillArg)
    {
        // These assignments must come first: the range calculation and the mana step below read
        // attacker and skill from the fields.
        this.attacker = attackChar;
        this.skill = skillArg;

        // Stays Vector3.zero if shootBone is null and positioningType is neither CharBase nor
        // WorldBase.
        Vector3 initialShootingPosition = Vector3.zero;

        // 스킬 발사 기준에 따른 이펙트 Position 결정
        if (shootBone == null)
        {
            if (positioningType == eBulletInitPositionType.CharBase)
            {
                initialShootingPosition = attackChar.transform.position;
                initialShootingPosition = initialShootingPosition + startPositionOffset;
            }
            else if (positioningType == eBulletInitPositionType.WorldBase)
            {
                initialShootingPosition = startWorldPosition;
            }
        }
        else
        {
            if (shootBone.transform.Equals(this.transform))
            {
               initialShootingPosition = attacker.ShakeTransByLocalPos(transform.localPosition);
            }
            else
            {
                initialShootingPosition = shootBone.position;
            }
        }

        //스킬의 종류에 따라 이펙트의 범위를 결정(Attacker의 범위 or Skill Data의 범위 참조)
        if (skillArg.m_eSkillType == eSkillType.ATTACK)
        {
            // Basic attacks take the attacker's splash range as explosionAmount and leave
            // hitBoundSize at whatever the previous shot set.
            explosionAmount = attacker.baseObj.m_fSplashRange;
        }
        else
        {
            // Other skills set hitBoundSize and leave explosionAmount unchanged. A non-zero bullet
            // range is used as it is; otherwise half the line width is used, so a width of 3 gives
            // 1.5; with neither set, it falls back to 0.5.
            if (skill.m_fBulletRange == 0)
            {
                if (skill.m_fLineWidth != 0)
                {
                    hitBoundSize = skill.m_fLineWidth / 2;
                }
                else
                {
                    hitBoundSize = 0.5f;
                }
            }
            else
            {
                hitBoundSize = skill.m_fBulletRange;
            }
        }
        // Re-arms firing in case an earlier StopContinueFire cleared the flag; any older coroutine
        // of this shooter that is still looping will also see it set again.
        countinueFireFlag = true;

        // StrikeBullet and ContinualBullet aim at lookAt itself, not from the start point; those
        // two ignore initialShootingPosition.
        switch (bulletType)
        {
            case eBulletType.StuckBullet:
                this.ShootStuck(initialShootingPosition, lookAt, targetList);
                break;
            case eBulletType.PierceBullet:
                this.ShootPierce(initialShootingPosition, lookAt, targetList);
                break;
            case eBulletType.WaveBullet:
                this.ShootWave(initialShootingPosition, lookAt, targetList);
                break;
            case eBulletType.ParabolaBullet:
                this.ShootParabola(initialShootingPosition, lookAt, targetList);
                break;
            case eBulletType.Boomerang:
                this.ShootBoomerang(initialShootingPosition, lookAt, targetList);
                break;
            case eBulletType.StrikeBullet:
                this.ShootStrikeByPOS(lookAt, targetList);
                break;
            case eBulletType.MultiShot:
                this.ShootMultiShot(initialShootingPosition, targetList);
                break;
            case eBulletType.ContinualBullet:
                this.ShootContinualBullet(lookAt, targetList);
                break;
        }

        // 평타 사용시 원거리 캐릭터의 MP 증가 
        if (this.addManaActive)
        {
            // Runs after dispatch, so a long-range attacker's mana tick is granted when firing
            // starts, even if coroutine shots are still pending.
            if (skillArg.m_eSkillType == eSkillType.ATTACK)
            {
                if (attacker.baseObj.m_eBattleType == eBattleType.Long)
                {
                    attacker.AddManaHitTick(eBattleType.Long);
                }
            }
        }
        else
        {
            this.addManaActive = true;
        }

        // Returns the field, not a fresh delegate, so the caller receives whatever removeAction
        // holds at this moment.
        return removeAction;
    }

    /// <summary>
    /// Ground-targeted entry for strike and continual bullets. It sets both explosionAmount and
    /// hitBoundSize to the skill's bullet range, so a range of 2 gives a splash and hit bound of 2.
    /// </summary>
    public BulletBase.removeAction ShootBulletByPOS(CharObj attackChar, Vector3 lookAt, List<CharObj> dest, ProtoSkill skillArg, HitTheyEventAction hitEvent = null)
    {
        this.attacker = attackChar;
        this.skill = skillArg;

        this.explosionAmount = skill.m_fBulletRange;
        this.hitBoundSize = skill.m_fBulletRange;
        this.hitTheyAction = hitEvent;

        this.countinueFireFlag = true;

        // A WorldBase shooter ignores the given lookAt and aims at startWorldPosition.
        if (this.positioningType == eBulletInitPositionType.WorldBase)
        {
            lookAt = startWorldPosition;
        }

        // Area shots keep summons only when summonData.bRegion is set; non-summons are kept unless
        // they are invincible.
        List<CharObj> hitAvailCharacters = new List<CharObj>();

        for (int i = 0; i < dest.Count; i++)
        {
            if (dest[i] == null)
                continue;
            if (dest[i].IsSummon())
            {
                if (dest[i].summonData.bRegion)
                {
                    hitAvailCharacters.Add(dest[i]);
                }
            }
            else if (!dest[i].invincible)
            {
                hitAvailCharacters.Add(dest[i]);
            }
        }

        switch (bulletType)
        {
            case eBulletType.StrikeBullet:
                this.ShootStrikeByPOS(lookAt, hitAvailCharacters);
                break;
            case eBulletType.ContinualBullet:
                this.ShootContinualBullet(lookAt, hitAvailCharacters);
                break;
        }

        return removeAction;
    }

    /// <summary>
    /// Same as the overload above, but with a single-target callback, and without the WorldBase aim
    /// override.
    /// </summary>
    public BulletBase.removeAction ShootBulletByPOS(CharObj attackChar, Vector3 lookAt, List<CharObj> dest, ProtoSkill skillArg, HitEventAction hitEvent = null)
    {
        this.attacker = attackChar;
        this.skill = skillArg;

        this.explosionAmount = skill.m_fBulletRange;
        this.hitBoundSize = skill.m_fBulletRange;
        this.hitAction = hitEvent;

        this.countinueFireFlag = true;

        List<CharObj> hitAvailCharacters = new List<CharObj>();

        for (int i = 0; i < dest.Count; i++)
        {
            if (dest[i].IsSummon())
            {
                if (dest[i].summonData.bRegion)
                {
                    hitAvailCharacters.Add(dest[i]);
                }
            }
            else if (!dest[i].invincible)
            {
                hitAvailCharacters.Add(dest[i]);
            }
        }

        switch (bulletType)
        {
            case eBulletType.StrikeBullet:
                this.ShootStrikeByPOS(lookAt, hitAvailCharacters);
                break;
            case eBulletType.ContinualBullet:
                this.ShootContinualBullet(lookAt, hitAvailCharacters);
                break;
        }

        return removeAction;
    }

    /// <summary>
    /// Multi-point carpet entry: it fires one strike per given position and returns a new delegate
    /// bound to StopContinueFire, so the caller can halt the remaining shots.
    /// </summary>
    public BulletBase.removeAction ShootBulletByPOS(CharObj attackChar, List<Vector3> lookAtList, List<CharObj> dest, ProtoSkill skillArg, HitTheyEventAction hitEvent = null)
    {
        this.attacker = attackChar;
        this.skill = skillArg;
  
        this.explosionAmount = skill.m_fBulletRange;
        this.hitBoundSize = skill.m_fBulletRange;
        this.hitTheyAction = hitEvent;

        this.countinueFireFlag = true;

        List<CharObj> hitAvailCharacters = new List<CharObj>();

        for (int i = 0; i < dest.Count; i++)
        {
            if (dest[i].IsSummon())
            {
                if (dest[i].summonData.bRegion)
                {
                    hitAvailCharacters.Add(dest[i]);
                }
            }
            else if (!dest[i].invincible)
            {
                hitAvailCharacters.Add(dest[i]);
            }
        }

        // Pads the target list by cycling from its start until it reaches loopCount entries. For
        // example, loopCount 5 with [A,B] becomes [A,B,A,B,A]; a list already at or above
        // loopCount is left as it is.
        if (isLooped && hitAvailCharacters != null)
        {
            List<CharObj> loopCharArray = new List<CharObj>(hitAvailCharacters);

            int remainShootTime = loopCount - loopCharArray.Count;

            int j = 0;

            for (int i = 0; i < remainShootTime; i++)
            {
                if (j + 1 > hitAvailCharacters.Count)
                {
                    j = 0;
                }
                loopCharArray.Add(hitAvailCharacters[j]);
                j++;
            }
            hitAvailCharacters = loopCharArray;
        }

        eBulletType currentType = this.bulletType;
        switch (currentType)
        {
            case eBulletType.StrikeBullet:

                // Only CarpetBoombing starts anything here; any other strike type or bullet type
                // fires nothing and still returns the stop delegate.
                if (selectStrikeType == StrikeType.CarpetBoombing)
                    StartCoroutine(continuallyStrikeFire(lookAtList, hitAvailCharacters, hitAvailCharacters));

                break;
        }

        return new BulletBase.removeAction(StopContinueFire);

    }

    // 4. Drain 형식의 VFX
    public static ParabolaBullet ShootDrainVFX(GameObject vfx, CharObj toChar, CharObj destChar)
    {
        // Drain-effect helper that fires one parabola from the source character's head toward the
        // receiving character through a throwaway BulletShooterGear. When no prefab is given, it
        // loads a fallback from Resources. It always returns null.
        if (vfx == null)  // Named Resources 의 default값 설정.
        {
            vfx = Resources.Load<GameObject>("Prefabs/Effect/Skill/FX_018_Dason_Skill_Final_Ball");
        }

        BulletShooterGear shooterGear = new BulletShooterGear();
        shooterGear.bulletDefaultVFX = vfx;
        shooterGear.attacker = destChar;

        shooterGear.totTimeDuration = 1f; // skill 유지 시간 

        Vector3 aimPos = Vector3.zero;

        // Without a head bone, the aim point is the character's root raised 1.5 units; for
        // example, a root at (2,0,3) gives (2,1.5,3).
        if (toChar.headBone != null)
        {
            aimPos = toChar.headBone.position;
        }
        else
        {
            aimPos = toChar.transform.position + new Vector3(0f, 1.5f, 0f);
        }

        Vector3 hitPos = destChar.transform.position;

        List<CharObj> targetArray = new List<CharObj>();
        targetArray.Add(destChar);

        // A fixed speed of 20 is passed here instead of this object's bulletSpeed, since the
        // helper is static and uses no shooter instance.
        shooterGear.ShootParabola(aimPos, hitPos, targetArray, 20f);
        return null;
    }

    #endregion


    #region Bullet Shooting (virtual)

    /// <summary>
    /// Fires one straight bullet from from toward aimPos, flattened to the start height unless
    /// freeAimPos is set.
    /// </summary>
    [HideInInspector]
    private void ShootStuck(Vector3 from, Vector3 aimPos, List<CharObj> targetArray)
    {
        if (freeAimPos == false)
        {
            aimPos.y = from.y;
        }

        StuckBullet bullet = InstanceBulletAndVFX<StuckBullet>(from, aimPos, targetArray);

        // A hitAlone shooter gives this bullet no splash, so only the target it strikes is
        // affected.
        if (this.hitAlone)
            bullet.explosionAmount = 0f;

        // Clears the shooter-level inject flag after every stuck shot; ShootParabola instead sets
        // injectAvailable on its bullet.
        this.InjectAvailable = false;

        bullet.groundVFX = this.preGroundVFX;
        bullet.groundDestroyTime = groundDuration;
    }

    // P : SingleShot , MultiShot 
    private void ShootMultiShot(Vector3 from, List<CharObj> targetArray)
    {
        // Builds the final per-shot target order, which is handed to a coroutine that fires one
        // bullet per entry.
        List<CharObj> LoopCharArray = new List<CharObj>();

        // Looped mode pads by cycling the targets up to loopCount; for example, loopCount 4 with
        // [A,B,C] gives [A,B,C,A]. A null or empty list skips padding and leaves the order empty.
        if (this.isLooped && targetArray != null && targetArray.Count > 0)
        {
            for (int i = 0; i < targetArray.Count; i++)
            {
                LoopCharArray.Add(targetArray[i]);
            }

            int remainShootTime = this.loopCount - targetArray.Count;

            int j = 0;
            // 공격 횟수만큼 보장해줌.
            for (int i = 0; i < remainShootTime; i++)
            {
                //공격 대상이 없어서 0번 대상 공격 
                if (j + 1 > targetArray.Count)
                {
                    // 0번 대상
                    j = 0;
                }
                LoopCharArray.Add(targetArray[j]);
                j++;
            }
            targetArray = LoopCharArray;
        }
        else if (!this.isLooped && targetArray != null)   // Loop off 일 경우, loopCount 만큼만 
        {
            // Non-looped mode truncates to loopCount; for example, loopCount 2 with [A,B,C] gives
            // [A,B]. A null list leaves the order empty.
            if (loopCount < targetArray.Count)
            {
                for (int i = 0; i < loopCount; i++)
                {
                    LoopCharArray.Add(targetArray[i]);
                }
            }
            else
            {
                for (int i = 0; i < targetArray.Count; i++)
                {
                    LoopCharArray.Add(targetArray[i]);
                }
            }
        }
        // An empty order still starts a coroutine, which then fires at fixed ground points instead
        // of targets; a moveType outside these two fires nothing.
        if (moveType == eShootMoveType.linearMove)
        {
            StartCoroutine(continuallyStuckFire(from, LoopCharArray));
        }
        else if (moveType == eShootMoveType.ParabolicMove)
        {
            StartCoroutine(continuallyParabolaFire(from, LoopCharArray));
        }
    }
    // 8. 관통형 탄환.
    private void ShootPierce(Vector3 from, Vector3 aimPos, List<CharObj> targetArray, bool inViwerScene = false)
    {
        // Creates exactly one piercing bullet, whatever the number of attach bones.
        PiercingBullet bullet = InstanceBulletAndVFX<PiercingBullet>(from, aimPos, targetArray);

        // Each attach bone is assigned in turn to the same bullet, so the last bone in the list is
        // the one assigned last.
        if (attachBoneList.Count != 0)
        {
            for (int k = 0; k < attachBoneList.Count; k++)
            {
                bullet.AttachWeaponBone = attachBoneList[k];
            }
        }

        bullet.groundVFX = this.preGroundVFX;
        bullet.inViwerScene = inViwerScene;
    }

    // 9. FrontWave : 가로로 넓은 파동의 형태로 발사되는 탄환
    private void ShootWave(Vector3 from, Vector3 aimPos, List<CharObj> targetArray)
    {
        // One wide wave bullet; the attach-bone loop below assigns every bone to this single
        // bullet, last bone last.
        FrontWaveBullet bullet = InstanceBulletAndVFX<FrontWaveBullet>(from, aimPos, targetArray);

        if (attachBoneList.Count != 0)
        {
            // 무기의 이펙트 출력 위치에 따라, 탄막 위치 초기화 
            for (int i = 0; i < attachBoneList.Count; i++)
            {
                bullet.AttachWeaponBone = attachBoneList[i];
            }
        }
    }

    // 10. Parabola : 포물선의 형태로 발사하는 탄환
    private void ShootParabola(Vector3 from, Vector3 aimPos, List<CharObj> targetArray)
    {
        // Fires one arcing shell from from toward aimPos; the target list is attached after
        // creation rather than passed to InstanceBulletAndVFX.
        if (freeAimPos == false)
        {
            aimPos.y = from.y;
        }

        ParabolaBullet bullet = InstanceBulletAndVFX<ParabolaBullet>(from, aimPos);
        bullet.constTheta = this.shootTheta;

        bullet.hitTargetList = targetArray;
        bullet.isAutoRotate = autoRotation;
        bullet.hasReturnMove = this.hasReturnMove;

        // Defaults to single-target hits; the shooter's hitAlone setting is used only when the
        // bullet arrives with a positive explosionAmount.
        bullet.hitAlone = true;

        if (bullet.explosionAmount > 0)
        {
            bullet.hitAlone = hitAlone;
        }

        bullet.freeFall = freeFall;

        // Ground의 출력 VFX 및 지속시간 결정 
        bullet.groundVFX = this.preGroundVFX;
        bullet.groundDestroyTime = groundDuration;

        bullet.returnBone = shootBone;
        bullet.injectAvailable = true;

        // Gravity scales with bulletSpeed; for example, the default speed of 20 gives g = 80.
        bullet.g = bulletSpeed * 4.0f;
        bullet.showMark = ShowMark;
    }

    // 11. Boomerangs : 발사된 이후, 발사자의 위치로 복귀하는 탄환.
    private void ShootBoomerang(Vector3 from, Vector3 lookAt, List<CharObj> targetArray)
    {
        // The copy is shared by every per-bone bullet, so changes to the caller's list after this
        // point do not affect them.
        List<CharObj> boomerangTargetArray = null;
        if (targetArray != null)
        {
            boomerangTargetArray = new List<CharObj>(targetArray);
        }

        // With attach bones, one boomerang per bone starts at that bone's position; each name gets
        // the suffix _0, _1 and so on, so they can be told apart.
        if (attachBoneList.Count != 0)
        {
            //무기의 이펙트 출력 위치에 따라, 탄막 위치 초기화 
            for (int i = 0; i < attachBoneList.Count; i++)
            {
                BoomerangBullet bullet = this.InstanceBulletAndVFX<BoomerangBullet>(attachBoneList[i].position, lookAt);
                bullet.name = bullet.name + "_" + i;
                bullet.hitTargetList = boomerangTargetArray;
                bullet.floatsin = SinFloat;
                bullet.AttachWeaponBone = attachBoneList[i];
                bullet.isReturnHit = isBoomerangReturnHit;
            }
        }
        else
        {
            // Without bones, a single boomerang starts at from and uses the caller's list itself,
            // not the copy.
            BoomerangBullet bullet = this.InstanceBulletAndVFX<BoomerangBullet>(from, lookAt);
            bullet.hitTargetList = targetArray;
            bullet.floatsin = SinFloat;
            bullet.isReturnHit = isBoomerangReturnHit;
        }
    }

    #region continual

    // 1. 발사체가 직접 적과 상호작용하는 지속형 탄막 
    private void ShootContinualBullet(Vector3 from, List<CharObj> destArray)
    {
        // The parameter is the target point: the bullet starts shootHeight above it and aims
        // straight down at it; for example, a point (1,0,4) with shootHeight 3 starts at (1,3,4).
        Vector3 shootStartPos = new Vector3(from.x, from.y + shootHeight, from.z);

        ContinualBullet bullet = InstanceBulletAndVFX<ContinualBullet>(shootStartPos, from, destArray, false);

        bullet.TimeDuration = totTimeDuration;
        bullet.loopCount = loopCount;
        bullet.explosionAmount = explosionAmount;

        // The continual VFX is resolved from slot 1 on every shot, not taken from the cached
        // preSecondaryVFX.
        if (bulletVFX_PathList[1] != null)
        {
            bullet.continualVFX = this.bulletVFX_PathList[1].GetValue();
        }

        // These fields copy the shooter's tick settings: whether the first tick hits, the delay
        // before that tick, and the gap between ticks.
        bullet.isHitFirstTick = isFirstTickHit;
        bullet.isShootingType = isContinualShotType;
        bullet.firstTickDelay = firstTickDelayTime;
        bullet.DelayTime = continualDelay;
        bullet.isFollowing = this.isFollowingBullet;
        bullet.hitToggleHitAction = this.toggleAction;
        bullet.hitToggleArrayAction = this.toggleTheyAction;
        bullet.groundVFX = this.preGroundVFX;
        bullet.groundDestroyTime = this.groundDuration;

        // Only the first attach bone is used; any others are ignored.
        if (attachBoneList.Count != 0)
        {
            //(just Use idx 0) 
            bullet.attachTransform = attachBoneList[0];
        }
    }
    #endregion 


    // 2. 특정 지점에서 발사한 투사체가 대상 지점에 낙하하여 폭발되는 타입의 탄막
    private void ShootStrikeByPOS(Vector3 lookAt, List<CharObj> destArray)
    {
        // targetArray is an unpadded copy that serves as the hit list, while destArray may be
        // padded below to set the number and order of strikes.
        List<CharObj> targetArray = null;

        if (destArray != null)
        {
            targetArray = new List<CharObj>(destArray);
        }

        // Same cyclic padding as ShootMultiShot; for example, loopCount 3 with [A] gives [A,A,A].
        if (isLooped && destArray != null)
        {
            List<CharObj> LoopCharArray = new List<CharObj>(destArray);

            int remainShootTime = loopCount - LoopCharArray.Count;

            int j = 0;

            for (int i = 0; i < remainShootTime; i++)
            {
                // re-count reset. NormalLoop.
                if (j + 1 > destArray.Count)
                {
                    j = 0;
                }
                LoopCharArray.Add(destArray[j]);
                j++;
            }
            destArray = LoopCharArray;
        }

        switch (selectStrikeType)
        {
            // 선택한 적의 상공에서 낙하하는 탄막 
            case StrikeType.TargetAirStrike:

                // A single strike falls from shootHeight above lookAt; the padded list becomes its
                // hit list.
                Vector3 shootStartPos = new Vector3(lookAt.x, lookAt.y + this.shootHeight, lookAt.z);

                StrikeBullet bullet = InstanceBulletAndVFX<StrikeBullet>(shootStartPos, lookAt, targetArray, false);
                bullet.durationFallTime = this.fallingDuration;
                bullet.removeTime = this.removeStrikeVFXTime;
                bullet.hitTargetList = destArray;
                bullet.explosionAmount = this.explosionAmount;
                bullet.groundVFX = this.preGroundVFX;
                bullet.groundDestroyTime = this.groundDuration;

                // Monster attackers get the bullet reset and turned 180 degrees about the y axis,
                // so it faces the other way.
                if (attacker.IsMonster())
                {
                    bullet.transform.rotation = Quaternion.identity;
                    bullet.transform.Rotate(new Vector3(0, 180, 0));
                }
                break;

            case StrikeType.CarpetBoombing:

                // The padded list serves as both the strike order and the hit list. A null list
                // makes the coroutine fall back to its five fixed ground points.
                StartCoroutine(continuallyStrikeFire(destArray, destArray));
                break;

            case StrikeType.ContinualStrike:

                //상공에 띄우는 보조 이펙트
                if (bulletVFX_PathList.Count > 1 && bulletVFX_PathList[1] != null && this.preSecondaryVFX != null)
                {
                    // The secondary effect floats floatingStrikeHeight above lookAt; it is drawn
                    // only when slot 1 exists and Start cached a secondary prefab.
                    Vector3 floatingShootPos = new Vector3(lookAt.x, lookAt.y + floatingStrikeHeight, lookAt.z);

                    GameObject makedObject = Object.Instantiate(this.preSecondaryVFX, floatingShootPos, Quaternion.identity) as GameObject;

                    // RemoveVFX with removeFloatingVFXSecond bounds the effect's lifetime, since
                    // it is not pooled.
                    RemoveVFX removeTimer = makedObject.AddComponent<RemoveVFX>();
                    removeTimer.removeTime = removeFloatingVFXSecond;

                    if (BattleMgr.s_Instance.globalParent != null)
                    {
                        makedObject.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
                    }

                    RemovedFXContoll(makedObject);
                }

                // Unlike CarpetBoombing, strikes follow the padded order but hit against the
                // unpadded copy.
                StartCoroutine(continuallyStrikeFire(destArray, targetArray));

                break;
        }
    }

    /// <summary>
    /// Carpet-bombing coroutine: it fires one falling strike per target, or at fixed points when
    /// there is no target list.
    /// </summary>
    private IEnumerator continuallyStrikeFire(List<CharObj> strikeTargetArray, List<CharObj> hitAvailCharacters)
    {
        //Skill Active Point FIELD
        if (firstTickDelayTime > 0)
        {
            // A zero or negative firstTickDelayTime falls back to a one-second wait before the
            // first strike.
            yield return new WaitForSeconds(firstTickDelayTime);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }

        // Fallback for a null target list: five strikes along a fixed row at z = 5, with x
        // stepping -6, -3, 0, 3, 6, at this object's height. This branch does not check
        // countinueFireFlag.
        if (strikeTargetArray == null)
        {
            for (int i = 0; i < 5; i++)
            {
                //Ground
                Vector3 lookAt = transform.position;

                lookAt.x = -6.0f + (3 * i);
                lookAt.z = 5;

                Vector3 shootStartPos = new Vector3(lookAt.x, lookAt.y + this.shootHeight, lookAt.z);

                StrikeBullet bullet = this.InstanceBulletAndVFX<StrikeBullet>(shootStartPos, lookAt, hitAvailCharacters, false);
                bullet.removeTime = this.removeStrikeVFXTime;
                bullet.shootCount = i;
                bullet.durationFallTime = this.fallingDuration;
                bullet.groundVFX = this.preGroundVFX;

                if (attacker.IsMonster())
                {
                    bullet.transform.rotation = Quaternion.identity;
                    bullet.transform.Rotate(new Vector3(0, 180, 0));
                }

                yield return new WaitForSeconds(fireDelay);
            }
        }
        else
        {
            for (int i = 0; i < strikeTargetArray.Count; i++)
            {
                // Checked before each strike, so a stop takes effect after the current fireDelay
                // wait ends.
                if (!countinueFireFlag)
                {
                    break;
                }
                // Spins one frame at a time while the attacker is state-stopped, so the strikes
                // pause with the caster instead of being skipped.
                while (attacker.m_bStateStop)
                {
                    yield return null;
                }
                CharObj findChar = strikeTargetArray[i];
                // A dead target is replaced by the first living one elsewhere in the list; if none
                // is left, the whole barrage ends.
                if (findChar.IsDead())
                {
                    findChar = GetAliveCharacter(strikeTargetArray, findChar);

                    if (findChar == null)
                    {
                        yield break;
                    }
                }

                //Ground에 해당.
                Vector3 strikePosition = findChar.transform.position;
                // Each strike falls shootHeight above the target's current position, so it follows
                // targets that move between shots.
                Vector3 shootStartPos = new Vector3(strikePosition.x, strikePosition.y + this.shootHeight, strikePosition.z);

                StrikeBullet bullet = this.InstanceBulletAndVFX<StrikeBullet>(shootStartPos, findChar.transform.position, hitAvailCharacters, false);
                bullet.hitTargetList = hitAvailCharacters;
                bullet.removeTime = this.removeStrikeVFXTime;
                bullet.explosionAmount = this.explosionAmount;
                bullet.shootCount = i;
                bullet.durationFallTime = this.fallingDuration;
                bullet.groundVFX = this.preGroundVFX;
                bullet.groundDestroyTime = this.groundDuration;

                if (attacker.IsMonster())
                {
                    bullet.transform.rotation = Quaternion.identity;
                    bullet.transform.Rotate(new Vector3(0, 180, 0));
                }

                yield return new WaitForSeconds(this.fireDelay);
            }
        }
    }


    #region strike
    /// <summary>
    /// Repeats strikes at one fixed point up to loopCount times, capped by the length of the target
    /// list. An empty target list ends it before the first strike.
    /// </summary>
    private IEnumerator continuallyStrikeFire(Vector3 strikePos, List<CharObj> strikeTargetArray, List<CharObj> targetArray)
    {
        // filtering if strike targets are empty.
        if (strikeTargetArray != null && strikeTargetArray.Count == 0)
        {
            yield break;
        }

        // For example, loopCount 4 with three targets fires at most three strikes, because the
        // loop stops once i reaches the list length.
        for (int i = 0; i < loopCount; i++)
        {
            if (!countinueFireFlag || strikeTargetArray.Count <= i)
            {
                break;
            }
            while (attacker.m_bStateStop)
            {
                yield return null;
            }
            // The targets here only gate the barrage: a strike fires while some living target
            // remains, but it always aims at strikePos.
            CharObj findChar = strikeTargetArray[i];
            if (findChar.IsDead())
            {
                findChar = GetAliveCharacter(strikeTargetArray, findChar);

                if (findChar == null)
                {
                    yield break;
                }
            }

            // Every strike starts at the same point, shootHeight above strikePos.
            Vector3 shootStartPos = new Vector3(strikePos.x, strikePos.y + this.shootHeight, strikePos.z);

            //Ground에 해당.
            StrikeBullet bullet = this.InstanceBulletAndVFX<StrikeBullet>(shootStartPos, strikePos, targetArray, false);

            //create Detail
            bullet.hitTargetList = targetArray;
            bullet.removeTime = removeStrikeVFXTime;
            bullet.explosionAmount = explosionAmount;
            bullet.shootCount = i;
            bullet.durationFallTime = this.fallingDuration;
            bullet.groundVFX = this.preGroundVFX;
            bullet.groundDestroyTime = this.groundDuration;
            yield return new WaitForSeconds(this.fireDelay);
        }
    }

    /// <summary>
    /// Fires one strike per position in strikePosList; the target list only decides whether the
    /// barrage runs at all, and a null list fires nothing.
    /// </summary>
    private IEnumerator continuallyStrikeFire(List<Vector3> strikePosList, List<CharObj> strikeTargetArray, List<CharObj> targetArray)
    {
        if (strikeTargetArray != null)
        {
            // When the first tick is not set to hit, the first strike waits one second.
            if (!isFirstTickHit)
            {
                yield return new WaitForSeconds(1f);
            }

            // Ends early when the caster dies or firing is stopped, and pauses while the caster is
            // state-stopped.
            for (int i = 0; i < strikePosList.Count; i++)
            {
                // 시전자가 죽으면 중단. 
                if (attacker.IsDead())
                {
                    yield break;
                }
                if (!countinueFireFlag)
                {
                    break;
                }
                while (attacker.m_bStateStop)
                {
                    yield return null;
                }

                //All Fire
                Vector3 shootStartPos = new Vector3(strikePosList[i].x, strikePosList[i].y + this.shootHeight, strikePosList[i].z);

                //Ground에 해당.
                StrikeBullet bullet = this.InstanceBulletAndVFX<StrikeBullet>(shootStartPos, strikePosList[i], targetArray, false);
                bullet.aimPosition = strikePosList[i];
                bullet.durationFallTime = this.fallingDuration;
                bullet.hitTargetList = targetArray;
                bullet.removeTime = removeStrikeVFXTime;
                bullet.explosionAmount = explosionAmount;
                bullet.groundVFX = this.preGroundVFX;
                bullet.shootCount = i;

                yield return new WaitForSeconds(fireDelay);
            }
        }
    }
    #endregion

    #region stuck

    /// <summary>
    /// Straight-line multi-shot coroutine: it fires one bullet per entry of a copied list, so
    /// changes to the caller's list during firing do not change the number of shots.
    /// </summary>
    private IEnumerator continuallyStuckFire(Vector3 from, List<CharObj> targetArray)
    {
        // copy list from param targetArray for counting addictional List. 
        List<CharObj> LoopCharArray = new List<CharObj>(targetArray);

        // With no targets, loopCount bullets fly toward a fixed row at z = 10, x = -6 + 3i; for
        // example, the third shot aims at x = 0. This branch ignores the stop flag and the
        // caster's stopped state.
        if (targetArray.Count == 0)
        {
            for (int i = 0; i < this.loopCount; i++)
            {
                Vector3 lookAt = transform.position;

                // Only x and z are replaced; y stays at this object's height.
                lookAt.x = -6.0f + (3 * i);
                lookAt.z = 10;

                StuckBullet bullet = this.InstanceBulletAndVFX<StuckBullet>(from, lookAt);
                bullet.shootCount = i;

                yield return new WaitForSeconds(this.fireDelay);
            }
        }
        else
        {
            for (int i = 0; i < LoopCharArray.Count; i++)
            {
                if (!countinueFireFlag)
                {
                    break;
                }

                //Caster State Control	
                while (attacker.m_bStateStop)
                {
                    yield return null;
                }

                CharObj findChar = LoopCharArray[i];
                // Target 죽었을 경우 처리. 
                if (findChar.IsDead())
                {
                    // The search uses the caller's list; the replacement is used only for this
                    // shot, and later entries are still checked in order.
                    findChar = GetAliveCharacter(targetArray, findChar);
                    if (findChar == null)
                    {
                        yield break;
                    }
                }
                Vector3 lookAt = findChar.transform.position;
                // Flattens the aim onto the start height so the bullet flies level, unless
                // freeAimPos is set.
                if (yPositionRevise && !freeAimPos)
                {
                    lookAt.y = from.y;
                }

                // Each bullet gets a one-element hit list, so it can only damage the target it was
                // aimed at.
                List<CharObj> targetList = new List<CharObj>();
                targetList.Add(findChar);

                StuckBullet bullet = this.InstanceBulletAndVFX<StuckBullet>(from, lookAt, targetList);
                bullet.shootCount = i;

                yield return new WaitForSeconds(this.fireDelay);
            }
        }
    }



    /// <summary>
    /// Parabolic multi-shot coroutine: it lobs one shell per entry, or five shells at fixed points
    /// when the list is empty.
    /// </summary>
    private IEnumerator continuallyParabolaFire(Vector3 from, List<CharObj> targetArray)
    {
        if (targetArray.Count == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                Vector3 lookAt = transform.position;

                lookAt.x = -6.0f + (3 * i);
                lookAt.z = 10;
                // The bullet's aimPosition swaps x and z; for example, shot 0 aims its spawn at
                // (-6, y, 10) but sets aimPosition to (10, y, -6).
                Vector3 lookPos = new Vector3(lookAt.z, lookAt.y, lookAt.x);

                Vector3 shootStartPos = new Vector3(lookAt.x, lookAt.y + this.shootHeight, lookAt.z);

                ParabolaBullet makedBullet = this.InstanceBulletAndVFX<ParabolaBullet>(shootStartPos, lookAt);
                makedBullet.aimPosition = lookPos;
                makedBullet.injectAvailable = true;
                makedBullet.isAutoRotate = autoRotation;
                makedBullet.shootCount = i;
                makedBullet.hasReturnMove = this.hasReturnMove;
                makedBullet.returnBone = shootBone;

                yield return new WaitForSeconds(this.fireDelay);
            }
        }
        else
        {
            // This loop never reads countinueFireFlag; it runs through the whole list unless no
            // living target is left.
            for (int i = 0; i < targetArray.Count; i++)
            {
                while (attacker.m_bStateStop)
                {
                    yield return null;
                }

                CharObj findChar = targetArray[i];
                if (findChar.IsDead())
                {
                    findChar = GetAliveCharacter(targetArray, findChar);
                    if (findChar == null)
                    {
                        yield break;
                    }
                }

                ParabolaBullet makedBullet = this.InstanceBulletAndVFX<ParabolaBullet>(from, findChar.transform.position);
                makedBullet.isAutoRotate = autoRotation;
                makedBullet.shootCount = i;
                makedBullet.hitTargetList = targetArray;
                makedBullet.hasReturnMove = this.hasReturnMove;
                makedBullet.returnBone = shootBone;

                makedBullet.constTheta = this.shootTheta;
                makedBullet.freeFall = freeFall;

                // Gorund에 해당
                makedBullet.groundVFX = this.preGroundVFX;
                makedBullet.groundDestroyTime = this.groundDuration;
                makedBullet.injectAvailable = true;
                makedBullet.g = bulletSpeed * 4.0f;

                yield return new WaitForSeconds(this.fireDelay);
            }
        }
    }

    #endregion


    /// <summary>
    /// Returns the first living, non-null character in the list other than currentTarget, searching
    /// from the start of the list, or null when there is none.
    /// </summary>
    private CharObj GetAliveCharacter(List<CharObj> targetArray, CharObj currentTarget)
    {
        CharObj findChar = null;
        int targetIndex = targetArray.IndexOf(currentTarget);

        List<CharObj> copyArray = new List<CharObj>(targetArray);

        // Remove drops only the first occurrence; further copies of the dead target in a padded
        // list are still skipped by the IsDead check.
        copyArray.Remove(currentTarget);

        //새로운 케릭터를 찾는다.
        for (int j = 0; j < copyArray.Count; j++)
        {
            if (copyArray[j] == null)
                continue;
            if (!copyArray[j].IsDead())
            {
                findChar = copyArray[j];
                break;
            }
        }
        return findChar;
    }
    #endregion

    /// <summary>
    /// Inspects an effect object and reports whether it carries a usable Fx_Base. It looks on the
    /// root first and then on its first child. It returns false when no Fx_Base is found, when the
    /// root has no children at all (even if the root has one), or when the component is a
    /// PointSpawner. It changes nothing.
    /// </summary>
    public bool RemovedFXContoll(GameObject target)
    {
        Fx_Base fxcontinuallyStrike = target.GetComponent<Fx_Base>();
        if (fxcontinuallyStrike == null && target.transform.childCount > 0)
        {
            fxcontinuallyStrike = target.transform.GetChild(0).GetComponent<Fx_Base>();
            if (fxcontinuallyStrike == null)
            {
                return false;
            }
        }
        else if (target.transform.childCount == 0)
        {
            return false;
        }

        PointSpawner pointSpawner = fxcontinuallyStrike as PointSpawner;
        if (pointSpawner != null)
        {
            return false;
        }
        return true;
    }

    #region clean object
    /// <summary>
    /// Calls removeAction before clearing the flag, so removeAction must be assigned by then;
    /// coroutines notice the cleared flag at their next iteration.
    /// </summary>
    protected void StopContinueFire()
    {
        removeAction();
        countinueFireFlag = false;
    }

    /// <summary>
    /// Destroys only the bullets currently parked in the pool; bullets in flight are not reached.
    /// </summary>
    public void ReleasePool()
    {
        poolInstance.Destroy();
    }

    #endregion


    #region InnerVariable

    public delegate CharObj InjectShootTargetOne();

    public delegate void NewInjectTargetAction(CharObj newTarget, BulletBase controllBullet);
    #endregion


    #region experimental 


    // Effect를 Pool 형식으로 Instance/Disabled/Recycle
    public class BulletPool
    {
        /// <summary>
        /// Counts every allocation across the untagged and tagged stacks; it is never decreased.
        /// </summary>
        private short count;
        /// <summary>
        /// Untagged stack used by the parameterless GetBullet and ReleaseBullet.
        /// </summary>
        private Stack<BulletBase> pool;
        private BulletShooter shooter;
        private GameObject vfxResource;

        /// <summary>
        /// Stacks keyed by prefab name, each paired with the prefab of the same name in
        /// resourcePool.
        /// </summary>
        private Dictionary<string, Stack<BulletBase>> dictionaryPool;
        private Dictionary<string, GameObject> resourcePool;

        /// <summary>
        /// Registers the prefab under its name in both dictionaries, so tagged requests for that
        /// name use a stack separate from the untagged pool.
        /// </summary>
        public BulletPool(GameObject _vfx)
        {
            this.pool = new Stack<BulletBase>();
            this.dictionaryPool = new Dictionary<string, Stack<BulletBase>>();
            resourcePool = new Dictionary<string, GameObject>();

            this.vfxResource = _vfx;

            resourcePool.Add(_vfx.name, vfxResource);
            dictionaryPool.Add(_vfx.name, new Stack<BulletBase>());

            this.count = 0;
        }
        /// <summary>
        /// Same as the GameObject constructor, but it resolves the path first.
        /// </summary>
        public BulletPool(PathGameObject _pathVfx)
        {
            this.pool = new Stack<BulletBase>();
            this.dictionaryPool = new Dictionary<string, Stack<BulletBase>>();
            resourcePool = new Dictionary<string, GameObject>();

            this.vfxResource = _pathVfx.GetValue();

            resourcePool.Add(vfxResource.name, vfxResource);
            dictionaryPool.Add(vfxResource.name, new Stack<BulletBase>());

            this.count = 0;
        }

        /// <summary>
        /// Adds another prefab the tagged GetBullet can use. Dictionary.Add throws if a prefab of
        /// the same name is already registered, including the constructor's.
        /// </summary>
        public void SetChangeVFXResource(GameObject changeResource)
        {
            dictionaryPool.Add(changeResource.name, new Stack<BulletBase>());
            resourcePool.Add(changeResource.name, changeResource);
        }

        /// <summary>
        /// Instantiates the prefab under a new empty root that holds the bullet component. It parks
        /// the bullet inactive on the untagged stack and wires its release back to this pool.
        /// </summary>
        private void Alloc<T>() where T : BulletBase
        {
            GameObject going = GameObject.Instantiate(this.vfxResource) as GameObject;
            // Unity clone names usually end in "(Clone)", so the root name is "__", then the clone
            // name, then "_Bullet".
            GameObject bullet = new GameObject("__" + going.name + "_Bullet");
            T stack = bullet.AddComponent<T>();

            // When the bullet finishes, it returns itself to the untagged stack through this
            // callback.
            stack.OnRelease = ReleaseBullet;

            stack.gameObject.SetActive(false);
            // The bullet is pushed before the caller pops, so the object just made is the one
            // handed out.
            this.pool.Push(stack);

            going.transform.SetParent(bullet.transform);

            going.transform.localPosition = Vector3.zero;
            going.transform.localScale = Vector3.one;

            // The ID is the root object's instance ID, not the effect child's.
            stack.ID = bullet.GetInstanceID();

            RemovedFXContoll(going);

            ++this.count;

            // Island Only.
            if (BattleMgr.s_Instance.globalParent != null)
            {
                bullet.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
            }
        }

        /// <summary>
        /// Tagged version: it builds from the prefab registered under resourceTag and pushes into
        /// the given stack. resourcePool[resourceTag] throws if the tag was never registered.
        /// </summary>
        private void Alloc<T>(string resourceTag, Stack<BulletBase> allocTargetPool) where T : BulletBase
        {
            // The tagged resource is read into a local, so vfxResource keeps the one given to
            // the constructor for the untagged Alloc.
            GameObject tagResource = resourcePool[resourceTag];
            GameObject going = GameObject.Instantiate(tagResource);
            GameObject bullet = new GameObject("__" + going.name + "_Bullet");
            T stack = bullet.AddComponent<T>();

            // The closure captures the tagged stack, so a finished bullet returns to the stack it
            // came from, not to the untagged pool.
            stack.OnRelease = (finishObject) => ReleaseBullet(finishObject, allocTargetPool);

            stack.gameObject.SetActive(false);
            allocTargetPool.Push(stack);

            going.transform.SetParent(bullet.transform);

            going.transform.localPosition = Vector3.zero;
            going.transform.localScale = Vector3.one;

            stack.ID = bullet.GetInstanceID();

            RemovedFXContoll(going);

            ++this.count;

            // Island Only.
            if (BattleMgr.s_Instance.globalParent != null)
            {
                // Like the untagged Alloc, this reparents the bullet root to globalParent.
                bullet.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
            }
        }

        /// <summary>
        /// Pops a parked bullet, allocating one first if the stack is empty; the bullet comes back
        /// inactive, and activating it is left to the caller.
        /// </summary>
        public T GetBullet<T>() where T : BulletBase
        {
            if (this.pool.Count == 0)
            {
                this.Alloc<T>();
            }

            // The cast yields null if the parked bullet is not of type T, because the untagged
            // stack can hold any BulletBase kind.
            T bullet = this.pool.Pop() as T;
            return bullet;
        }
        public T GetBullet<T>(string vfxResourceTag) where T : BulletBase
        {
            if (dictionaryPool == null)
            {
                DBG.LogError("not maked dictionary store");
                return null;
            }
            // Returns null for an unregistered tag instead of allocating.
            if (dictionaryPool.ContainsKey(vfxResourceTag))
            {
                Stack<BulletBase> targetPool = dictionaryPool[vfxResourceTag];
                // BulletShooterGear keeps its pool in a static field, past its scene; bullets destroyed
                // with that scene are dropped.
                while (targetPool.Count > 0 && targetPool.Peek() == null)
                {
                    targetPool.Pop();
                }
                if (targetPool.Count == 0)
                {
                    this.Alloc<T>(vfxResourceTag, targetPool);
                }
                T bullet = targetPool.Pop() as T;

                return bullet;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Public release path for untagged bullets.
        /// </summary>
        public void ReleaseBullet(BulletBase finishObject)
        {
            ReleaseBullet(finishObject, this.pool);
        }

        /// <summary>
        /// Deactivates the bullet before pushing it, so parked bullets are never active.
        /// </summary>
        private void ReleaseBullet(BulletBase finishObject, Stack<BulletBase> targetPool)
        {
            finishObject.gameObject.SetActive(false);
            // Contains is a linear scan of the stack, so each release costs time in proportion to
            // the number of parked bullets.
            if (!targetPool.Contains(finishObject))
            {
                // OnFinish 타이밍이 중복으로 들어올 경우, 중복 Push가 나갈 수 있으므로, 보호 처리. 
                targetPool.Push(finishObject);
            }
        }

        /// <summary>
        /// Same check as the shooter's RemovedFXContoll: a usable, non-PointSpawner Fx_Base on the
        /// root or its first child, with at least one child present.
        /// </summary>
        private bool RemovedFXContoll(GameObject target)
        {
            Fx_Base fxcontinuallyStrike = target.GetComponent<Fx_Base>();
            if (fxcontinuallyStrike == null && target.transform.childCount > 0)
            {
                fxcontinuallyStrike = target.transform.GetChild(0).GetComponent<Fx_Base>();
                if (fxcontinuallyStrike == null)
                {
                    return false;
                }
            }
            else if (target.transform.childCount == 0)
            {
                return false;
            }

            PointSpawner pointSpawner = fxcontinuallyStrike as PointSpawner;
            if (pointSpawner != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empties the untagged stack and every tagged stack, destroying each bullet; the stacks
        /// and dictionaries themselves stay registered.
        /// </summary>
        public void Destroy()
        {
            while (this.pool.Count > 0)
            {
                BulletBase bullet = this.pool.Pop();
                // The release callback and remove delay are cleared first, so a bullet being
                // destroyed does not push itself back into a stack or wait before removal.
                bullet.OnRelease = null;
                bullet.removeDelay = 0f;

                DestroyObject(bullet);
            }
            foreach (Stack<BulletBase> taggedPool in this.dictionaryPool.Values)
            {
                while (taggedPool.Count > 0)
                {
                    BulletBase taggedBullet = taggedPool.Pop();
                    taggedBullet.OnRelease = null;
                    taggedBullet.removeDelay = 0f;

                    DestroyObject(taggedBullet);
                }
            }
        }

    }
    #region CarpetDataUsing


    /// <summary>
    /// Chooses the branch in ShootStrikeByPOS: one strike over the target, a per-target barrage, or
    /// a barrage with a floating secondary effect.
    /// </summary>
    public enum StrikeType
    {
        // 일반격 
        TargetAirStrike,

        // 카펫 폭격. 
        CarpetBoombing,

        // 연속 폭격. 
        ContinualStrike,
    }
    #endregion


    /// <summary>
    /// Chooses the coroutine ShootMultiShot starts: straight stuck bullets or arcing parabola
    /// bullets.
    /// </summary>
    public enum eShootMoveType
    {
        linearMove,
        ParabolicMove,
    }
    #endregion

}
