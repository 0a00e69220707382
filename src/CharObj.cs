public partial class CharObj : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Name string held as a constant; this partial class never reads it.
	/// </summary>
	private const string FindEffectPlayer = "FindEffectPlayer";
	protected static bool EVENT_BLOCK = true;
	protected static bool EVENT_NON_BLOCK;
	public bool bDummyMon;
	public bool bAbyssBoss;
	private bool _pointMon;
	public UnityEngine.GameObject billboardEff;
	public int finalAniNum;
	public float fViewYPoint;
	public float fTutoYPoint;
	public int m_iVnum;
	public CharObj m_MainTarget;
	public CharObj m_MarkTarget;
	public CharObj ownerObj;
	public bool bSummon;
	public System.Collections.Generic.List<string> animNameList;
	public HudMgr myHud;
	public BuffMgr myBuff;
	public BaseObj baseObj;
	public sHeroInfo Heroinfo;
	protected UnityEngine.Transform shakeTrans;
	private UnityEngine.Transform modelTransform;
	protected UnityEngine.Transform shadowTrans;
	public bool m_bCriticalMotion;
	public bool m_bUsingAttack;
	public bool m_bUsingSkill;
	public bool mb_UsingUserSkill;
	public bool m_bStateStop;
	public bool m_bShowEffect;
	public bool m_bHighlight;
	public bool m_bAttackCancel;
	public bool bStopMotion;
	public bool bStunMotion;
	public bool bSleepMotion;
	public bool isTornado;
	public bool isVineRestriction;
	public bool isCaptivate;
	public bool isFreeze;
	public bool isOnHealDisturb;
	public bool isStandPosition;
	public bool bForcedCritical;
	private float fCcRecoverTime;
	private float fStunAniTime;
	private float fParalyzeTime;
	private float fFreezeTime;
	private float fSleepTime;
	private float m_fAttackRandomDelayTime;
	private FSMMgr m_FSMMgr;
	private AnimState baseAnimState;
	public RuntimeAnimAdder anim;
	protected float m_fPlayAniTime;
	private float _fPlayAniTime;
	public float[] skillCoolTime;
	protected UnityEngine.Transform myTransform;
	private UnityEngine.Renderer[] myRenderer;
	private UnityEngine.SkinnedMeshRenderer[] mySkinnedMeshRenderer;
	private Base_AI ai_obj;
	public float fAddArmor;
	public float fAddDevilArmor;
	public float fAddLongArmor;
	[System.ObsoleteAttribute("deprecated")]
	public float fAddAbility;
	public float fAddHp;
	public float fAddResist;
	public float fAddBeastResist;
	public float fAddMana;
	public float fAddMaxHp;
	public float fAddAttackSpeed;
	public RaceRelations raceRelation;
	public float fAttackByParty;
	public float fHitByParty;
	public float fAbilityByParty;
	public float fArmorByParty;
	public float fResistByParty;
	public float fIncMaxHpByParty;
	public float fIncHpRecoverByParty;
	public float fIncManaRecoverByParty;
	public float fResistReductionByParty;
	public float fArmorPenetrationByParty;
	public float fDodgeByParty;
	public float fSilenceResistByParty;
	public float fSubAttackByParty;
	public float fCriticalChanceByParty;
	public float fIncCriticalHitChance;
	public float fIncCriticalDmgPer;
	public float fGainDamageBuffValPer;
	public float fGainContinueDamageDecPer;
	public float fContinueDamageInc;
	public float fGainShortDamageDecPer;
	public float fGainAllDamageDecPer;
	public float fGainPhysicalDamagePer;
	public float fGainAbilityDamagePer;
	public float fManaDecPerDec;
	public float fAddArmorPenetration;
	public float fPerielPassiveResistLv;
	public float fHitRatio;
	public float fHpHealInc;
	public float fCaptivateResist;
	public float fHealAmountChange;
	public float fAddHpSteal;
	public float advManaPer;
	public bool bWeakCritical;
	public float fSilenceTime;
	public float fSilenceResistIncPer;
	public float fDefeasanceResistIncPer;
	public float fExtinctionResistIncPer;
	public float fBadControlResistLevel;
	private float _effectResistLevel;
	public float _addedEffectResistLevel;
	public float HpStealResistPer;
	public float stunResistPer;
	public float fBadResistPer;
	public float fGoodDelResistPer;
	public float fControlResistPer;
	public float forceMoveResistPer;
	public float reviveDisturbPer;
	public float criticalResistPer;
	public float fDotEvadePer;
	public bool isSummonAni;
	public float fDevilFromEffectResistPer;
	public float shortDamageDecActivePer;
	public float shortDamageDecPer;
	public float longRangeDecActivePer;
	public float longRangeDecPer;
	public bool bSelfPassive;
	public float fSelfPassiveTime;
	protected float estiaProtectAmount;
	protected UnityEngine.GameObject estiaProtectEffect;
	protected float heavenlyProtectAmount;
	protected UnityEngine.GameObject heavenlyProtectEffect;
	protected float glaurungProtectAmount;
	protected UnityEngine.GameObject glaurungProtectEffect;
	protected float barukaProtectAmount;
	protected float barukaHealPer;
	protected UnityEngine.GameObject barukaProtectEffect;
	protected float morgulaikProtectAmount;
	protected float morgulaikAbilityDamageDecPer;
	protected UnityEngine.GameObject morgulaikProtectEffect;
	protected float itoPhysicalDamageAcc;
	protected float itoAbilityDamageAcc;
	protected float oyukiAddDamage;
	protected float bayantemurSpiritDamage;
	public int lycanCryCount;
	public int innekJavelinThrowCount;
	public int itoBreathCount;
	public int bayantemurShockCount;
	public bool graylordCrouch;
	public float yuiDodgePer;
	public bool glaurungFinal;
	public bool bEmilyPossesion;
	public float fAddAttackDistance;
	public bool yuiHide;
	public bool invincible;
	public float daehoImmunityPer;
	public int daehoImmunityCount;
	public int daehoImmunityMax;
	public float straussHp;
	public float morgulaikClearHeal;
	public bool arakniaSnatch;
	public float spiritAddDamage;
	public float devilAddDamage;
	public bool allyWebFlag;
	private bool isOnArakniaWeb;
	public SummonData summonData;
	public int m_iEffectIdx;
	public int m_iSkillIdx;
	public UnityEngine.ParticleSystem runParticleSystem;
	public UnityEngine.GameObject normalObj;
	public UnityEngine.GameObject line1Obj;
	public UnityEngine.GameObject changeObj;
	public UnityEngine.GameObject line2Obj;
	public UnityEngine.GameObject chasePoint1;
	public UnityEngine.GameObject chasePoint2;
	public float maxRatio;
	public int iAbyssTouchGage;
	public int iAbyssInitTouchGage;
	public int iAbyssAtkCnt;
	public bool bTutoSkill;
	private HeroActivityRecord _activityRecord;
	/// <summary>
	/// Backing delegates for the notify events. The event accessors below decide where a new
	/// handler falls in each invocation list, and StealHp calls straussNotifyAciton directly, once
	/// per handler.
	/// </summary>
	protected CharObj.ActionNotifyEventBasic deadNotifyAction;
	protected CharObj.ActionNotifyEvent finishNotifyAction;
	public CharObj.ActionNotifyEvent attackNotifyAction;
	public CharObj.ActionNotifyEvent auto1NotifyAction;
	public CharObj.ActionNotifyEvent auto2NotifyAction;
	public CharObj.ActionNotifyEvent auto3NotifyAction;
	public CharObj.ActionNotifyEvent hitNotifyAction;
	public CharObj.ActionNotifyEvent2 realAttackNotifyAction;
	public CharObj.ActionNotifyEventSteal straussNotifyAciton;
	public CharObj.ActionNotifyEventSetBuff setOnBuffNotifyAction;
	public CharObj.ActionNotifyEventBasic releaseCCNotifyAction;
	public CharObj.ActionNotifyEvent hitOnFinalSkillNotifyAction;
	/// <summary>
	/// Public backing store for Hp. Neither the field nor the Hp property clamps the value; AddHp
	/// and AddDotHp keep it between 0 and MaxHp.
	/// </summary>
	public float _Hp;
	private bool isManaAuraEnable;
	private bool isForcedMove;
	private float _ManaPoint;
	private float _AttackDistance;
	private float _AttackDelay;
	private float _AttackSpeed;
	private float _Sight;
	public bool hasOnCritical;
	private System.Collections.Generic.List<UnityEngine.Material> toonShadingMaterial;
	private System.Collections.Generic.List<UnityEngine.Material> outlineShadingMaterial;
	private OnTrailController trailController;
	public UnityEngine.Transform hudPoint;
	[UnityEngine.SerializeField]
	private UnityEngine.Transform _headBone;
	private UnityEngine.Transform _spineBone;
	[UnityEngine.SerializeField]
	private UnityEngine.Transform centerDummyLink;
	public UnityEngine.Transform NuluHealPoint;
	public SoundPlayer m_SoundPlayer;
	public bool IsInitDone;
	public UnityEngine.GameObject charRing;
	private SimpleAgent agent;
	private UnityEngine.NavMeshObstacle obstacle;
	private bool applyPartyBuffStatus;
	public bool IsReviveTarget;
	/// <summary>
	/// Lowest HP recorded for this character when it is drained by a non-final skill aimed at its
	/// attacker's main target. StealHp uses it to work out how much mana that damage gives back.
	/// </summary>
	private float recordMinHp;
	public bool bDamageMinimun;
	public bool isActiveRolandLeader;
	private bool isDeportation;
	public bool bFinalForce;
	private System.Collections.IEnumerator followMoveUpdate;
	private bool bAttack;
	private CharObj.AgmarAuto1Debuff agmarAuto1Debuff;
	private float fShakeTime;
	public float fTotemHealTime;
	public float ogongLeftTime;
	public float incManaGainVal;
	private UnityEngine.GameObject _reflectVfx;
	private OnAttackController basicAttackCC;
	public int mulPoint = 1;
	public string aniPath = string.Empty;
	public float fViewScale = 1f;
	public System.Collections.Generic.List<BuffData> BuffDataList = new System.Collections.Generic.List<BuffData>();
	public System.Collections.Generic.List<iBuffAttribute> buffAttrList = new System.Collections.Generic.List<iBuffAttribute>();
	public System.Collections.Generic.Dictionary<eShooterType, BulletShooter> shooterDic = new System.Collections.Generic.Dictionary<eShooterType, BulletShooter>();
	public System.Collections.Generic.List<DotDamage> dotDamageList = new System.Collections.Generic.List<DotDamage>();
	public bool isSpawn = true;
	private float m_fSearchTime = 0.2f;
	private float m_fmoveSpeed = 3.5f;
	private AnimState topAnimState = AnimState.none;
	private AnimState tempAnimState = AnimState.none;
	private AnimState skillAnimState = AnimState.none;
	public float animDeplayRatio = 1f;
	public System.Collections.Generic.List<CharObj> summonList = new System.Collections.Generic.List<CharObj>();
	public UnityEngine.Vector3 targetPos = UnityEngine.Vector3.zero;
	public System.Collections.Generic.List<CharObj> finalTargetList = new System.Collections.Generic.List<CharObj>();
	/// <summary>
	/// Token that gates the caster's mana gain in the list form of StealHp. Once IsExecute lets a
	/// gain through, SetBolckToken is called, so later hits while it stays blocked add no more
	/// mana.
	/// </summary>
	public ContextChangeToken skillSideEffectsToken = new ContextChangeToken();
	public MyStateSkillDic m_MyStateSkillDic = new MyStateSkillDic();
	/// <summary>
	/// HP cap defaults to 100. The mana base is per level: MaxManaPoint multiplies it by the hero
	/// level, so level 5 gives 500.
	/// </summary>
	private float _MaxHp = 100f;
	private float _MaxManaPoint = 100f;
	public UnityEngine.Vector3 originScale = UnityEngine.Vector3.one;
	public bool bRootBone = true;
	private bool wasDisabled = true;
	public System.Collections.Generic.List<CharObj> targetList = new System.Collections.Generic.List<CharObj>();
	public float pushAmount = 1f;
	protected float dragonHabitRatio = 5f;
	/// <summary>
	/// Upper bound for effectResistLevel. It is public, static and writable, so a change affects
	/// every character.
	/// </summary>
	public static float MAX_RESIST_LEVEL = 200f;
	/// <summary>
	/// value.Target is read before anything else, so subscribing null throws. Combine(value,
	/// finishNotifyAction) puts a handler bound to a DamerosObj ahead of all existing handlers,
	/// while any other handler is appended after them.
	/// </summary>
	public event CharObj.ActionNotifyEvent OnFinalSkillEvent {
		add {
			if (value.Target is DamerosObj) {
				finishNotifyAction = (CharObj.ActionNotifyEvent)System.Delegate.Combine(value, finishNotifyAction);
			} else {
				finishNotifyAction += value;
			}
		}
		remove {
			finishNotifyAction -= value;
		}
	}
	/// <summary>
	/// One handler is attached to five delegates at once, so it fires for the basic attack, each of
	/// the three auto skills and the final skill. The remove accessor must detach it from the same
	/// five. Because it reaches finishNotifyAction through +=, it runs after any DamerosObj handler
	/// added first.
	/// </summary>
	public event CharObj.ActionNotifyEvent OnAllAttackEvent {
		add {
			attackNotifyAction += value;
			auto1NotifyAction += value;
			auto2NotifyAction += value;
			auto3NotifyAction += value;
			finishNotifyAction += value;
		}
		remove {
			attackNotifyAction -= value;
			auto1NotifyAction -= value;
			auto2NotifyAction -= value;
			auto3NotifyAction -= value;
			finishNotifyAction -= value;
		}
	}
	/// <summary>
	/// The MarioObj and DoloreasObj branches call Combine(deadNotifyAction, value), which appends
	/// the handler just as += does. Dead handlers therefore run in subscription order whatever
	/// their target, and a null handler throws on the Target read.
	/// </summary>
	public event CharObj.ActionNotifyEventBasic OnDeadEvent {
		add {
			if (value.Target is MarioObj) {
				deadNotifyAction = (CharObj.ActionNotifyEventBasic)System.Delegate.Combine(deadNotifyAction, value);
			} else if (value.Target is DoloreasObj) {
				deadNotifyAction = (CharObj.ActionNotifyEventBasic)System.Delegate.Combine(deadNotifyAction, value);
			} else {
				deadNotifyAction += value;
			}
		}
		remove {
			deadNotifyAction -= value;
		}
	}
	public bool bPointMon {
		get {
			return _pointMon;
		}
		set {
			_pointMon = value;
		}
	}
	/// <summary>
	/// Converts a point given in the model child's local space into world space. The child is
	/// looked up once, by this object's name minus its last seven characters, under shakeTrans if
	/// set, else under this transform. The result is cached in modelTransform and shared with
	/// ShakeTranScale. A name shorter than seven characters makes Substring throw.
	/// </summary>
	public UnityEngine.Vector3 ShakeTransByLocalPos(UnityEngine.Vector3 localPos) {
		if (modelTransform == null) {
			if (shakeTrans != null) {
				modelTransform = shakeTrans.FindChild(name.Substring(0, name.Length - 7));
			} else {
				modelTransform = transform.FindChild(name.Substring(0, name.Length - 7));
			}
		}
		if (modelTransform == null) {
			// Dummy monsters skip the warning, though they still take the fallback.
			if (!bDummyMon) {
				DBG.LogWarning("not found model transform (name: " + name + ")");
			}
			// If the child is not found, the position falls back to shakeTrans (or this transform
			// when there is none), while ShakeTranScale falls back to this transform.
			modelTransform = shakeTrans != null ? shakeTrans : transform;
		}
		// With no rotation and unit scale, a model at world (2,0,0) maps local (0,1,0) to (2,1,0).
		return modelTransform.localToWorldMatrix.MultiplyPoint(localPos);
	}
	/// <summary>
	/// World-space scale of the same cached model transform. The lookup is shared with
	/// ShakeTransByLocalPos, so whichever member runs first fixes which fallback sticks.
	/// </summary>
	public UnityEngine.Vector3 ShakeTranScale {
		get {
			if (modelTransform == null) {
				if (shakeTrans != null) {
					modelTransform = shakeTrans.FindChild(name.Substring(0, name.Length - 7));
				} else {
					modelTransform = transform.FindChild(name.Substring(0, name.Length - 7));
				}
			}
			if (modelTransform == null) {
				modelTransform = transform;
			}
			return modelTransform.lossyScale;
		}
	}
	/// <summary>
	/// The setter only ever clears the battle-wide abyss final-skill flag, and only when an abyss
	/// boss stops using its skill; setting true never raises it. IsMaxMana reads that flag, so
	/// clearing it lets final skills become ready again.
	/// </summary>
	public bool m_bUsingUserSkill {
		get {
			return mb_UsingUserSkill;
		}
		set {
			mb_UsingUserSkill = value;
			if (BattleMgr.s_Instance != null && bAbyssBoss && !mb_UsingUserSkill) {
				BattleMgr.s_Instance.m_bAbyssFinalSkill = mb_UsingUserSkill;
			}
		}
	}
	/// <summary>
	/// Base and added levels are summed, then clamped to 1 to MAX_RESIST_LEVEL. For example, 150 +
	/// 80 gives 200, and 0 + -5 gives 1.
	/// </summary>
	public float effectResistLevel {
		get {
			return UnityEngine.Mathf.Clamp(_effectResistLevel + _addedEffectResistLevel, 1f, MAX_RESIST_LEVEL);
		}
	}
	public float AddedEffectResistLevel {
		get {
			return _addedEffectResistLevel;
		}
		set {
			_addedEffectResistLevel = value;
		}
	}
	/// <summary>
	/// Sum of three percentage modifiers, for example 10 + 5 + 0 = 15.
	/// </summary>
	public float GetHitShortRangeDamageFactorPer {
		get {
			return fGainDamageBuffValPer + fGainAllDamageDecPer + fGainPhysicalDamagePer;
		}
	}
	public float getHitLongRangeDamageFactorPer {
		get {
			return fGainDamageBuffValPer + fGainAllDamageDecPer + fGainPhysicalDamagePer;
		}
	}
	public HeroActivityRecord activityRecord {
		get {
			return _activityRecord;
		}
		set {
			_activityRecord = value;
		}
	}
	public float MaxHp {
		get {
			return _MaxHp;
		}
		set {
			_MaxHp = value;
		}
	}
	public float Hp {
		get {
			return _Hp;
		}
		set {
			_Hp = value;
		}
	}
	public bool IsManaAuraEnable {
		get {
			return isManaAuraEnable;
		}
	}
	public bool IsForcedMove {
		get {
			return isForcedMove;
		}
		set {
			isForcedMove = value;
		}
	}
	public float ManaPoint {
		get {
			return _ManaPoint;
		}
		set {
			_ManaPoint = value;
		}
	}
	/// <summary>
	/// Scales with hero level, so level 3 gives 300 and level 0 gives 0. baseObj must be assigned
	/// before this is read.
	/// </summary>
	public float MaxManaPoint {
		get {
			return _MaxManaPoint * baseObj.m_iHeroLevel;
		}
	}
	/// <summary>
	/// The setter stores only the base value and the getter adds the bonus. Setting 2 with
	/// fAddAttackDistance 0.5 reads back 2.5; AttackSpeed works the same way.
	/// </summary>
	public float AttackDistance {
		get {
			return _AttackDistance + fAddAttackDistance;
		}
		set {
			_AttackDistance = value;
		}
	}
	public float AttackDelay {
		get {
			return _AttackDelay;
		}
		set {
			_AttackDelay = value;
		}
	}
	public float AttackSpeed {
		get {
			return _AttackSpeed + fAddAttackSpeed;
		}
		set {
			_AttackSpeed = value;
		}
	}
	public float Sight {
		get {
			return _Sight;
		}
		set {
			_Sight = value;
		}
	}
	/// <summary>
	/// Only one trail controller is kept, so a later call replaces the earlier one.
	/// </summary>
	public void SignInController(OnTrailController recver) {
		trailController = recver;
	}
	public void OffTrailController() {
		if (trailController != null) {
			trailController.OffTrailVFX(0);
		}
	}
	/// <summary>
	/// Grade 0 characters gain nothing. Others get GainManaValue(1) added silently through AddMana,
	/// so its caps and multipliers still apply.
	/// </summary>
	public void AddManaHitTick(eBattleType hitType) {
		if (baseObj.m_iGrade == 0) {
			return;
		}
		float gainMana = GainManaValue(1f);
		AddMana(gainMana, false);
	}
	/// <summary>
	/// Returns the mana actually applied, after clamping to 0..MaxManaPoint. Only positive amounts
	/// are doubled under bGStar, clamped to 0.1%–20% of the cap, raised by advManaPer percent and
	/// cut to a tenth in the tutorial. Negative amounts pass through unchanged.
	/// </summary>
	public virtual float AddMana(float manaVal, bool show = true) {
		if (IsDead()) {
			return 0f;
		}
		if (baseObj.m_iGrade == 0) {
			return 0f;
		}
		if (BattleMgr.s_Instance.bGStar && manaVal > 0f) {
			manaVal *= 2f;
		}
		if (manaVal > 0f) {
			manaVal = UnityEngine.Mathf.Clamp(manaVal, MaxManaPoint * 0.001f, MaxManaPoint * 0.2f);
			manaVal += manaVal * (advManaPer / 100f);
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial) {
				manaVal *= 0.1f;
			}
		}
		// Example: cap 500, current 480, input 150, advManaPer 20. The clamp gives 100, the bonus
		// gives 120, the total would be 600, so gained is 500 − 480 = 20.
		float gainedMana = manaVal;
		float addedMana = manaVal;
		ManaPoint += addedMana;
		if (ManaPoint > MaxManaPoint) {
			gainedMana = MaxManaPoint - (ManaPoint - addedMana);
			ManaPoint = MaxManaPoint;
		}
		// Example: current 30 and input −50 give −20, so gained becomes −50 − (−20) = −30 and mana
		// rests at 0.
		if (ManaPoint < 0f) {
			gainedMana -= ManaPoint;
			ManaPoint = 0f;
		}
		if (show) {
			// A zero change shows no floating text.
			if (gainedMana < 0f || gainedMana > 0f) {
				if (myHud) {
					myHud.AddManaText(gainedMana, UnityEngine.Color.blue, 0f, 0f, 0f);
				}
			}
		}
		return gainedMana;
	}
	/// <summary>
	/// Exact equality works because AddMana snaps ManaPoint to MaxManaPoint on overflow. Readiness
	/// also needs no final-skill timer running, no abyss final skill, no crowd control and, when a
	/// FINAL skill exists, its cooldown slot at or below 0.
	/// </summary>
	public bool IsMaxMana() {
		bool isMax = ManaPoint == MaxManaPoint && BattleMgr.s_Instance.m_iFinalSkillTime <= 0f && !BattleMgr.s_Instance.m_bAbyssFinalSkill && !IsOnCC;
		if (baseObj.GetSkillIndex(eSkillType.FINAL) != -1) {
			isMax = isMax && skillCoolTime[baseObj.GetSkillIndex(eSkillType.FINAL)] <= 0f;
		}
		return isMax;
	}
	/// <summary>
	/// Updates the HP bar before the text, so Hp and MaxHp must already hold the new values. A
	/// negative addHp is shown as a second rounded number: hp −120.4 with addHp −30.6 reads
	/// "120+31". A positive addHp never appears.
	/// </summary>
	public void DrawHud(bool heal, float hp, float addHp = 0f) {
		if (myHud == null) {
			return;
		}
		myHud.SetPoint(Hp / MaxHp);
		string text = string.Empty;
		if (addHp < 0f) {
			text = string.Format("{0}+{1}", UnityEngine.Mathf.Abs(UnityEngine.Mathf.RoundToInt(hp)), UnityEngine.Mathf.Abs(UnityEngine.Mathf.RoundToInt(addHp)));
		} else {
			text = string.Format("{0}", UnityEngine.Mathf.Abs(UnityEngine.Mathf.RoundToInt(hp)));
		}
		UnityEngine.Color color = UnityEngine.Color.white;
		if (heal) {
			color = UnityEngine.Color.green;
			myHud.AddHealText("+" + text, color, 0f, 0f, 0f);
		} else {
			color = UnityEngine.Color.red;
			myHud.AddDamageText(text, color, 0f, 0f, 0f);
		}
	}
	/// <summary>
	/// Like the overload above, except heals are yellow. Critical hits either pass the raw numbers
	/// to the skill-crit text, in white, when m_bDamageEff is on, or show yellow damage text, both
	/// with 0.5 as the last argument.
	/// </summary>
	public void DrawHud(bool heal, float hp, float addHp, bool hitCritical) {
		if (myHud == null) {
			return;
		}
		myHud.SetPoint(Hp / MaxHp);
		string text = string.Empty;
		if (addHp < 0f) {
			text = string.Format("{0}+{1}", UnityEngine.Mathf.Abs(UnityEngine.Mathf.RoundToInt(hp)), UnityEngine.Mathf.Abs(UnityEngine.Mathf.RoundToInt(addHp)));
		} else {
			text = string.Format("{0}", UnityEngine.Mathf.Abs(UnityEngine.Mathf.RoundToInt(hp)));
		}
		UnityEngine.Color color = UnityEngine.Color.white;
		if (heal) {
			color = UnityEngine.Color.yellow;
			myHud.AddHealText("+" + text, color, 0f, 0f, 0f);
		} else if (hitCritical) {
			if (EpicTales.s_Instance.m_bDamageEff) {
				myHud.AddSkillCirtDmgText(hp, addHp, color, 0f, 0f, 0.5f);
			} else {
				color = UnityEngine.Color.yellow;
				myHud.AddDamageText(text, color, 0f, 0f, 0.5f);
			}
		} else {
			color = UnityEngine.Color.red;
			myHud.AddDamageText(text, color, 0f, 0f, 0f);
		}
	}
	/// <summary>
	/// Keeps buffAttrList and BuffDataList in step. Duplicates are allowed, and List.Remove drops
	/// only the first match from each list.
	/// </summary>
	public void AddBuffAttr(iBuffAttribute _addBuff) {
		buffAttrList.Add(_addBuff);
		BuffDataList.Add(_addBuff.buffData);
	}
	public void DeleteBuffAttr(iBuffAttribute _removeBuff) {
		buffAttrList.Remove(_removeBuff);
		BuffDataList.Remove(_removeBuff.buffData);
	}
	/// <summary>
	/// Damage arrives negative, so any positive value (a heal) leaves at once. Shields are the buff
	/// attributes that implement iProtectByShield, tried in ascending BuffIndex order; List.Sort
	/// gives no fixed order for equal indexes.
	/// </summary>
	public void SetProtectHp(CharObj attacker, ref float calcedDamage, ref float subDamage) {
		if (calcedDamage > 0f) {
			return;
		}
		System.Collections.Generic.List<iProtectByShield> shields = new System.Collections.Generic.List<iProtectByShield>();
		for (int i = 0; i < buffAttrList.Count; i++) {
			iProtectByShield shield = buffAttrList[i] as iProtectByShield;
			if (shield != null) {
				shields.Add(shield);
			}
		}
		shields.Sort((x, y) => x.BuffIndex.CompareTo(y.BuffIndex));
		float remainDamage = calcedDamage;
		// Each shield gets the remainder left by the one before. Once a shield returns 0 or more,
		// the hit is fully absorbed: calcedDamage is set and later shields are never touched.
		// subDamage is handed to each shield but not changed here.
		for (int i = 0; i < shields.Count; i++) {
			shields[i].CalcProtectShield(remainDamage, subDamage, out remainDamage);
			if (remainDamage >= 0f) {
				calcedDamage = remainDamage;
				return;
			}
		}
		calcedDamage = remainDamage;
	}
	/// <summary>
	/// Returns the HP change actually applied. Dummies, dead characters and revive targets take
	/// nothing. With bDamageMinimun each damage part is capped at −1. Tutorial players and every
	/// target under bGStar take a tenth of the damage, and shields run only when an attacker is
	/// known.
	/// </summary>
	public virtual float AddHp(CharObj attacker, float hpVal, float subHpVal = 0f) {
		if (bDummyMon || IsDead() || IsReviveTarget) {
			return 0f;
		}
		if (bDamageMinimun && hpVal < -1f) {
			hpVal = -1f;
		}
		if (bDamageMinimun && subHpVal < -1f) {
			subHpVal = -1f;
		}
		if (IsPlayer() && EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial) {
			if (hpVal < 0f) {
				hpVal *= 0.1f;
			}
			if (subHpVal < 0f) {
				subHpVal *= 0.1f;
			}
		}
		if (BattleMgr.s_Instance.bGStar && hpVal < 0f) {
			hpVal *= 0.1f;
		}
		if (BattleMgr.s_Instance.bGStar && subHpVal < 0f) {
			subHpVal *= 0.1f;
		}
		if (attacker != null && hpVal < 0f) {
			SetProtectHp(attacker, ref hpVal, ref subHpVal);
		}
		// The sum is rounded before it changes Hp, while changedHp keeps the unrounded sum for the
		// return value.
		float changedHp = hpVal + subHpVal;
		int roundedHp = UnityEngine.Mathf.RoundToInt(changedHp);
		Hp += roundedHp;
		if (roundedHp < 0 && attacker != null) {
			// Damage dealt by a summon with an owner is credited to the owner's activity record.
			if (attacker.IsSummon() && attacker.ownerObj != null) {
				attacker.ownerObj.activityRecord.HitDamage = roundedHp;
			} else {
				attacker.activityRecord.HitDamage = roundedHp;
			}
		}
		if (hpVal > 0f) {
			if (Hp > MaxHp) {
				// Example: MaxHp 1000, Hp 950, heal 80 gives Hp 1030, so changedHp becomes 1000 −
				// 950 = 50.
				changedHp = MaxHp - (Hp - changedHp);
				if (changedHp < 0.01f) {
					changedHp = 0f;
				}
				Hp = MaxHp;
			}
			DrawHud(true, hpVal, subHpVal);
		} else {
			if (Hp < 0f) {
				// Example: Hp 30 and damage −50 give Hp −20, so changedHp becomes −50 − (−20) =
				// −30.
				changedHp -= Hp;
				Hp = 0f;
			}
			if (hpVal < 0f) {
				if (attacker != null && attacker.hasOnCritical) {
					DrawHud(false, hpVal, subHpVal, true);
				} else {
					DrawHud(false, hpVal, subHpVal);
				}
			} else if (hpVal == 0f) {
				DrawHud(true, 0f, 0f);
			}
		}
		return changedHp;
	}
	/// <summary>
	/// Applies HP changes without shields, sub-damage or activity records. A dummy forwards the
	/// change to the first enemy in the battle list when that entry's m_iVnum is 4000 or more;
	/// otherwise it logs and returns 0.
	/// </summary>
	public virtual float AddDotHp(float hpVal, bool bCritical = false) {
		if (bDummyMon) {
			CharObj dragon = BattleMgr.s_Instance.m_EnemyCharList[0];
			if (dragon.m_iVnum >= 4000) {
				return dragon.AddDotHp(hpVal, false);
			}
			DBG.Log("not found dragon");
			return 0f;
		}
		if (bDummyMon || IsDead() || IsReviveTarget) {
			return 0f;
		}
		if (bDamageMinimun && hpVal < -1f) {
			hpVal = -1f;
		}
		if (IsPlayer() && EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial && hpVal < 0f) {
			hpVal *= 0.1f;
		}
		if (BattleMgr.s_Instance.bGStar && hpVal < 0f) {
			hpVal *= 0.1f;
		}
		float changedHp = hpVal;
		int roundedHp = UnityEngine.Mathf.RoundToInt(changedHp);
		Hp += roundedHp;
		if (hpVal > 0f) {
			if (Hp > MaxHp) {
				// The overflow uses the rounded value. For example, Hp 990, heal 20.4 and MaxHp
				// 1000 give Hp 1010, so changedHp is 1000 − 990 = 10.
				changedHp = MaxHp - (Hp - roundedHp);
				if (changedHp < 0.01f) {
					changedHp = 0f;
				}
				Hp = MaxHp;
			}
			DrawHud(true, hpVal, 0f);
		} else {
			if (Hp < 0f) {
				changedHp -= Hp;
				Hp = 0f;
			}
			DrawHud(false, hpVal, 0f, bCritical);
		}
		return changedHp;
	}
	/// <summary>
	/// If the resist roll against HpStealResistPer succeeds, only text is shown and 0 is returned.
	/// Otherwise the amount is forced negative and trimmed so the victim keeps at least 1 HP. The
	/// amount actually drained, as a positive number, goes to every steal handler.
	/// </summary>
	public virtual float StealHp(float stealAmount, bool bCritical = false) {
		if (IsDead()) {
			return 0f;
		}
		float stolenHp = 0f;
		if (!IsEffectResist(HpStealResistPer)) {
			stealAmount = -UnityEngine.Mathf.Abs(stealAmount);
			if (m_iVnum == 1105) {
				stealAmount = -1f;
			}
			// Example: Hp 50 and steal 80 give a remainder of −30, so the steal becomes −80 + 30 +
			// 1 = −49, leaving 1 HP. At Hp 1 the steal becomes 0, nothing is drained and handlers
			// receive 0.
			float remainHp = Hp + UnityEngine.Mathf.RoundToInt(stealAmount);
			if (remainHp <= 0f) {
				stealAmount = UnityEngine.Mathf.RoundToInt(stealAmount) - remainHp + 1f;
			}
			if (stealAmount < 0f) {
				stolenHp += -AddDotHp(stealAmount, bCritical);
			}
			if (straussNotifyAciton != null) {
				for (int i = 0; i < straussNotifyAciton.GetInvocationList().Length; i++) {
					System.Delegate[] handlers = straussNotifyAciton.GetInvocationList();
					if (handlers == null) {
						break;
					}
					CharObj.ActionNotifyEventSteal handler = handlers[i] as CharObj.ActionNotifyEventSteal;
					handler(this, stolenHp);
				}
			}
		} else if (myHud) {
			myHud.AddText(Translation.GetStr(295), UnityEngine.Color.white, 0f, 0f, 0f);
		}
		return stolenHp;
	}
	/// <summary>
	/// This character is the caster; it returns the total positive damage dealt. Non-boss casters
	/// in an Abyss stage stop after the first list entry, even if that entry was skipped.
	/// </summary>
	public virtual float StealHp(System.Collections.Generic.List<CharObj> stealTargets, ProtoSkill skill, float stealAmount) {
		if (IsDead()) {
			return 0f;
		}
		float totalDamage = 0f;
		if (stealTargets.Count > 0) {
			HitFinalCritical(skill);
		}
		for (int idx = 0; idx < stealTargets.Count; idx++) {
			if (!bAbyssBoss && EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss && idx > 0) {
				break;
			}
			if (stealTargets[idx].invincible) {
				continue;
			}
			float skillDamage = 0f;
			float dealtDamage = 0f;
			float damageRatio = 0f;
			float prevHp = 0f;
			CharObj target = stealTargets[idx];
			if (target == null || target.IsDead()) {
				continue;
			}
			// A dummy target is swapped for the first enemy in the battle list, and every later
			// step uses that enemy.
			if (target.bDummyMon) {
				target = BattleMgr.s_Instance.m_EnemyCharList[0];
			}
			if (!IsActiveChar(target)) {
				continue;
			}
			prevHp = target.Hp;
			if (stealAmount > 0f) {
				float subDamage = 0f;
				bool isCritical = false;
				skillDamage = GetSkillDamage(target, skill, stealAmount, skill.m_fDamageDiv, out subDamage, out isCritical);
				// Zero damage against these two types plays the hit effect and text, then skips
				// mana, effects and sound.
				if (skillDamage == 0f && target is AngryMustacheObj || skillDamage == 0f && target is MarioObj) {
					skill.effectPlayer.PlayHitEffect(target);
					target.myHud.AddText(Translation.GetStr(10233), UnityEngine.Color.white, 0f, 0f, 0f);
					continue;
				}
				// Damage is applied through AddDotHp, so shields are bypassed. The caster's
				// hasOnCritical decides how it is shown, and the target is then kept at 1 HP or
				// more.
				dealtDamage = -UnityEngine.Mathf.RoundToInt(target.AddDotHp(-skillDamage, hasOnCritical));
				activityRecord.HitDamage = -UnityEngine.Mathf.Abs(dealtDamage);
				if (target.Hp <= 0f) {
					target.Hp = 1f;
				}
				totalDamage += dealtDamage;
				target.Heroinfo = target.GetCharAI().OnHit(target.GetHeroInfo());
			}
			if (dealtDamage > 0f && target.bAbyssBoss) {
				if (skill.m_eSkillType != eSkillType.FINAL && skill.m_eSkillType != eSkillType.PASSIVE && skillSideEffectsToken.IsExecute()) {
					AddMana(GainManaValue(1f), false);
					skillSideEffectsToken.SetBolckToken();
				}
			} else if (dealtDamage > 0f && m_MainTarget == target && skill.m_eSkillType != eSkillType.FINAL && skill.m_eSkillType != eSkillType.PASSIVE) {
				if (skillSideEffectsToken.IsExecute()) {
					AddMana(GainManaValue(1f), false);
					skillSideEffectsToken.SetBolckToken();
				}
				// Damage below the recorded minimum counts in full; damage regained above it
				// counts half. For example, min 800, prev 800, now 600 and MaxHp 1000 give
				// 200/1000 = 0.2, while min 500, prev 800, now 600 give (0 + 200/2)/1000 = 0.1.
				damageRatio = (UnityEngine.Mathf.Max(target.recordMinHp - target.Hp, 0f) + (prevHp - UnityEngine.Mathf.Max(target.recordMinHp, target.Hp)) / 2f) / target.MaxHp;
				target.recordMinHp = UnityEngine.Mathf.Min(target.recordMinHp, target.Hp);
				target.AddMana(target.GainManaValueByToTMana(damageRatio), false);
			}
			if (dealtDamage > 0f && target.bAbyssBoss) {
				target.StartCoroutine(target.HitColorApply());
			}
			if (dealtDamage > 0f) {
				SetEffectApply(skill, target);
			}
			// Runs even when no damage was dealt, for example when stealAmount is 0.
			EffectHitProcess(target, skill);
			if (dealtDamage > 0f) {
				// Region buff skills skip the hit and final-hit reactions.
				if (skill.skillinfo.buffType != eBuffType.Region && skill.skillinfo.buffType2 != eBuffType.Region) {
					target.StartCoroutine(target.HitApply());
				}
				if (skill.m_eSkillType == eSkillType.FINAL && skill.skillinfo.buffType != eBuffType.Region && skill.skillinfo.buffType2 != eBuffType.Region) {
					target.StartCoroutine(target.FinalHitApply());
				}
			}
			if (target.m_SoundPlayer != null && m_SoundPlayer != null) {
				EpicTales.s_Instance.m_audioBoxMgr.Sound_Hit(m_SoundPlayer.GetHitSoundClip(skill.m_iVnum), 0);
			}
		}
		return totalDamage;
	}
}
