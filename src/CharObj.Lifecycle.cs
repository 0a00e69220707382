/*
 * Drives a battle character's setup and per-frame behaviour: Awake caches renderers and, inside a
 * battle, builds the AI object and a ShakeBone pivot; Start resets animation flags and gathers
 * toon materials; InitCharacter then fills stats, skills, path finding and battle-list membership.
 * Each frame Update runs ProcessUpdate (timers, AI, facing), then AnimUpdate, which picks one
 * animation state by priority and passes it to CrossFade, then UpdatePathFinding. CrossFade starts
 * clips, sets the m_bUsing* flags and aims the skill being played. Path finding switches between a
 * SimpleAgent and a carving NavMeshObstacle, with wasDisabled tying the stop and start calls
 * together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class CharObj : MonoBehaviour
{
	/// <summary>
	/// Removes mana and returns how much was taken, never letting ManaPoint reach zero. The rounded
	/// amount is used only for the floor test; the unrounded amount is what gets subtracted.
	/// Example: ManaPoint 20, request 30 gives currentMp -10, so the amount becomes -30 + 10 + 1 =
	/// -19, leaving 1 mana and returning 19. With ManaPoint 50 and 12.6, currentMp is 37, so 12.6
	/// is taken.
	/// </summary>
	public virtual float StealMp(float stealAmount)
	{
		if (IsDead())
		{
			return 0f;
		}

		// A dummy monster forwards the steal to the first enemy in the battle list, but only when
		// that enemy's m_iVnum is 4000 or more; otherwise nothing is taken.
		if (bDummyMon)
		{
			CharObj dummy = BattleMgr.s_Instance.m_EnemyCharList[0];

			if (dummy.m_iVnum >= 4000)
			{
				return dummy.StealMp(stealAmount);
			}

			DBG.Log("not found dragon");
			return 0f;
		}

		float realStealAmount =0f;
		// The sign of the input is ignored: any value is turned into a negative delta.
		stealAmount = -Mathf.Abs(stealAmount);
		float currentMp = ManaPoint + Mathf.RoundToInt(stealAmount);

		if (currentMp <=0)
		{
			stealAmount = Mathf.RoundToInt(stealAmount) - currentMp +1f;
		}

		// Stays non-negative when ManaPoint is already 1 or less, so nothing is taken in that
		// case.
		if (stealAmount <0)
		{
			ManaPoint += stealAmount;
			realStealAmount = Mathf.Abs(stealAmount);
		}

		return realStealAmount;
	}

	protected void OnDrawGizmos()
	{
	}

	/// <summary>
	/// Lazily resolves and caches a head transform through a fallback chain; once non-null the
	/// cached value is returned without a new search. Before Awake has created shakeTrans the first
	/// search returns null, so outside a battle the chain ends at the root transform.
	/// </summary>
	public Transform headBone
	{
		get
		{
			if (_headBone ==null)
			{
				_headBone = FindChildTransformByName(shakeTrans,"Bip01 Head");

				if (_headBone ==null)
				{
					_headBone = FindChildTransformByName(transform,"HudPoint");
				}

				if (_headBone ==null)
				{
					_headBone = FindChildTransformByName(transform,"b_head");
				}

				if (_headBone ==null)
				{
					if (BattleMgr.s_Instance !=null)
					{
						_headBone = shakeTrans;
					}
					else
					{
						_headBone = transform;
					}
				}

				return _headBone;
			}
			else
			{
				return _headBone;
			}
		}
	}

	/// <summary>
	/// Searches only under shakeTrans; stays null, and is searched again on each get, when no
	/// matching child exists.
	/// </summary>
	public Transform spineBone
	{
		get
		{
			if (_spineBone ==null)
			{
				_spineBone = FindChildTransformByName(shakeTrans,"Bip01 Pelvis");
			}

			return _spineBone;
		}
	}

	/// <summary>
	/// Falls back to myTransform, so reading this before Awake has run can cache null.
	/// </summary>
	public Transform centerBone
	{
		get
		{
			if (centerDummyLink ==null)
			{
				centerDummyLink = FindChildTransformByName(transform,"Center_Dummy");

				if (centerDummyLink ==null)
				{
					centerDummyLink = myTransform;
				}
			}

			return centerDummyLink;
		}
	}

	/// <summary>
	/// Depth-first, pre-order search that returns the first transform whose name contains the given
	/// text, including the start transform itself. Substring matching means a name like "Bip01
	/// Head" also matches longer names that contain it. A null start returns null.
	/// </summary>
	Transform FindChildTransformByName(Transform child, string name)
	{
		if (child ==null)
		{
			return null;
		}

		if (child.childCount ==0)
		{
			if (child.name.Contains(name))
			{
				return child;
			}

				return null;
		}
		else
		{
			if (child.name.Contains(name))
			{
				return child;
			}

			for (int i =0; i < child.childCount; i++)
			{
				Transform transform = FindChildTransformByName(child.GetChild(i), name);

				if (transform !=null)
				{
					return transform;
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Outside a battle (no BattleMgr instance) only the visual caching and material setup run;
	/// skillCoolTime, the AI object, Heroinfo and shakeTrans stay unset.
	/// </summary>
	void Awake()
	{
		float time = TimeManager.realtimeSinceStartup;

		myTransform = transform;
		myRenderer = gameObject.GetComponentsInChildren<Renderer>();
		mySkinnedMeshRenderer = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

		// The prop child carries the object's own name without Unity's "(Clone)" suffix.
		Transform prop = myTransform.FindChild(gameObject.name.Replace("(Clone)", string.Empty));

		if (prop)
		{
			Transform runSmoke = prop.FindChild("Run_Smoke");

			if (runSmoke)
			{
				runParticleSystem = runSmoke.GetComponent<ParticleSystem>();
				// Run smoke starts hidden; CrossFade reactivates it when a run state begins.
				runParticleSystem.gameObject.SetActive(false);
			}

			shadowTrans = prop.FindChild("shadow_Plane");
		}

		anim = GetComponent<RuntimeAnimAdder>();

		anim.billboardEff = billboardEff;

		SoundPlayer sp = gameObject.GetComponent<SoundPlayer>();

		if (sp != null)
		{
			m_SoundPlayer = sp;
		}

		if (normalObj !=null)
		{
			normalObj.SetActive(true);
		}

		if (line1Obj !=null)
		{
			line1Obj.SetActive(true);
		}

		if (changeObj !=null)
		{
			changeObj.SetActive(false);
		}

		if (line2Obj !=null)
		{
			line2Obj.SetActive(false);
		}

		// Reading materials gives this renderer its own material instances, so setting _Rim here
		// does not touch shared assets.
		for (int i =0; i < mySkinnedMeshRenderer.Length; i++)
		{
			SkinnedMeshRenderer m = mySkinnedMeshRenderer[i];

			for (int j =0; j < m.materials.Length; j++)
			{
				Material mat = m.materials[j];

				if (mat.shader.name =="Toon/Toon")
				{
					mat.SetInt("_Rim",0);
				}
			}
		}

		if (BattleMgr.s_Instance ==null)
		{
			return;
		}

		skillCoolTime =new float[5];

		if (m_FSMMgr ==null)
		{
			AiStartForMonster();
		}

		string type = string.Empty;
		// Builds the AI class name from the underscore-separated object name minus its first part.
		// Example: "X_Orc_Archer(Clone)" becomes "Orc_Archer_AI". When no such type is found, a
		// plain Base_AI is used.
		string[] name = gameObject.name.Replace("(Clone)", string.Empty).Split('_');

		for (int i =1; i < name.Length; i++)
		{
			type = type + name[i] +"_";
		}

		type = type +"AI";

		System.Type classType = System.Type.GetType(type);

		if (classType == null)
		{
			ai_obj = Activator.CreateInstance<Base_AI>();
		}
		else
		{
			ai_obj = Activator.CreateInstance(classType) as Base_AI;
		}

		Heroinfo =new sHeroInfo();

		Heroinfo.Init();
		// Heroinfo is first initialised, then replaced by whatever the AI returns for the round.
		Heroinfo = ai_obj.OnRoundInit(GetHeroInfo());

		// Inserts a ShakeBone pivot between the root and the skinned mesh's parent bone, so
		// scaling or shaking shakeTrans moves the whole visible rig; InitCharacter scales this
		// pivot.
		shakeTrans =new GameObject("ShakeBone").transform;

		shakeTrans.parent = myTransform;
		shakeTrans.localPosition = Vector3.zero;
		shakeTrans.localRotation = Quaternion.identity;

		SkinnedMeshRenderer sm = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();

		if (sm !=null)
		{
			Transform bone = sm.transform.parent;

			bone.parent = shakeTrans;
			bone.localRotation = Quaternion.identity;
		}

		hudPoint = myTransform.FindChild("HudPoint");

		// Raises the HUD point by 0.5 before mapping it through the ShakeBone pivot; abyss bosses
		// keep their authored position.
		if (!bAbyssBoss && hudPoint !=null && shakeTrans !=null)
		{
			hudPoint.localPosition = ShakeTransByLocalPos(hudPoint.localPosition +new Vector3(0f,0.5f,0f));
		}

		NuluHealPoint = myTransform.FindChild("NuluHealPoint");

		DBG.Log(m_iVnum +") CharObj Awake End totalSec :" + (TimeManager.realtimeSinceStartup - time));
	}

	/// <summary>
	/// OnEnable and OnDisable keep the separately parented HUD and buff displays in step with this
	/// object's active state.
	/// </summary>
	void OnEnable()
	{
		if (myHud)
		{
			myHud.gameObject.SetActive(true);
		}

		if (myBuff)
		{
			myBuff.gameObject.SetActive(true);
		}
	}

	void OnDisable()
	{
		if (myHud)
		{
			myHud.gameObject.SetActive(false);
		}

		if (myBuff)
		{
			myBuff.gameObject.SetActive(false);
		}
	}

	public Base_AI GetCharAI()
	{
		return ai_obj;
	}

	/// <summary>
	/// True only for m_iVnum 4001 to 4005; these share the summon entrance animation and the
	/// delayed root-bone switch in Update.
	/// </summary>
	bool GetEarthDragon()
	{
		return m_iVnum ==4001 || m_iVnum ==4002 || m_iVnum ==4003 || m_iVnum ==4004 || m_iVnum ==4005;
	}

	bool GetSummonAni()
	{
		return m_iVnum ==1009 ||
			m_iVnum ==1010 ||
			m_iVnum ==1011 ||
			m_iVnum ==1012 ||
			m_iVnum ==1013 ||
			m_iVnum ==1019 ||
			m_iVnum ==1103 ||
			m_iVnum ==1104 ||
			m_iVnum ==1105 ||
			m_iVnum ==1110 ||
			m_iVnum ==1118 ||
			m_iVnum ==1208;
	}

	/// <summary>
	/// Resets every action flag so AnimUpdate starts from the stand state with no pending top or
	/// skill animation.
	/// </summary>
	public virtual void Start()
	{
		float time = TimeManager.realtimeSinceStartup;

		m_bUsingAttack = false;
		m_bUsingSkill = false;
		m_bUsingUserSkill = false;

		bStopMotion = false;
		bSleepMotion = false;
		bStunMotion = false;
		m_bStateStop = false;
		m_bAttackCancel = false;

		topAnimState = AnimState.none;
		baseAnimState = AnimState.stand;

		// Characters in either vnum list open with the summon state and its coroutine; isSummonAni
		// also pauses UpdatePathFinding and stops InitCharacter from starting the coroutine a
		// second time.
		if (GetSummonAni() || GetEarthDragon())
		{
			isSummonAni =true;
			tempAnimState = AnimState.summon;
			StartCoroutine(SkeletonSummon());
		}
		else
		{
			tempAnimState = AnimState.none;
		}

		skillAnimState = AnimState.none;

		if (BattleMgr.s_Instance !=null)
		{
			// Applies the race relation buff for this character; races outside the four cases get
			// none.
			switch (baseObj.m_eHeroRace)
			{
				case eHeroRace.Human:
					HumanRelation.CastBuffTo(this);
				break;

				case eHeroRace.Devil:
					DevilRelation.CastBuffTo(this);
				break;

				case eHeroRace.Beast:
					BeastRelation.CastBuffTo(this);
				break;

				case eHeroRace.Spirit:
					SpiritRelation.CastBuffTo(this);
				break;
			}

			recordMinHp = Hp;

			// A summon shares its owner's activity record object instead of keeping its own.
			if (IsSummon())
			{
				_activityRecord = ownerObj.activityRecord;
			}
			else
			{
				_activityRecord =new HeroActivityRecord();
			}
		}

		outlineShadingMaterial =new List<Material>();
		toonShadingMaterial =new List<Material>();

		// Splits the toon materials into outline materials (on meshes whose name contains "line")
		// and body materials, skipping the shadow plane; only the shader names "Toon/OutLine" and
		// "Toon/Toon" are collected.
		for (int i =0; i < mySkinnedMeshRenderer.Length; i++)
		{
			SkinnedMeshRenderer m = mySkinnedMeshRenderer[i];

			if (m.gameObject.name =="shadow_Plane")
			{
				continue;
			}

			if (m.gameObject.name =="line" || m.gameObject.name.Contains("line"))
			{
				for (int j =0; j < m.materials.Length; j++)
				{
					Material mat = m.materials[j];

					if (mat.shader.name =="Toon/OutLine")
					{
						outlineShadingMaterial.Add(mat);
					}
				}
			}
			else
			{
				for (int j =0; j < m.materials.Length; j++)
				{
					Material mat = m.materials[j];

					if (mat.shader.name =="Toon/Toon")
					{
						toonShadingMaterial.Add(mat);
					}
				}
			}
		}

		DBG.Log(m_iVnum +") CharObj Awake End totalSec :" + (TimeManager.realtimeSinceStartup - time));
	}

	/// <summary>
	/// Broadcasts the attack slot and every non-null skill slot to all children so that any
	/// component handling the FindEffectPlayer message can bind to it.
	/// </summary>
	public void InitSkillEffectPlayer()
	{
		if (baseObj.attackSlot !=null)
		{
			gameObject.BroadcastMessage(FindEffectPlayer, baseObj.attackSlot, SendMessageOptions.DontRequireReceiver);
		}

		for (int i =0; i < baseObj.skillSlot.Length; i++)
		{
			if (baseObj.skillSlot[i] !=null)
			{
				gameObject.BroadcastMessage(FindEffectPlayer, baseObj.skillSlot[i], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Expects Awake to have run in battle first, since it writes into skillCoolTime and scales
	/// shakeTrans.
	/// </summary>
	public void InitCharacter()
	{
		float time = TimeManager.realtimeSinceStartup;

		if (!bAbyssBoss)
		{
			isSpawn =false;
		}

		if (shakeTrans !=null)
		{
			if (bAbyssBoss)
			{
				// Scaling multiplies the current scale, so each call compounds. Example: a normal
				// character with m_fBigger 1.25 ends at 1.44 × 1.25 = 1.8 times its prior scale;
				// originScale records that result.
				shakeTrans.localScale *=2f;
			}
			else
			{
				shakeTrans.localScale *=1.44f;
			}

			shakeTrans.localScale *= baseObj.m_fBigger;
			originScale = shakeTrans.localScale;
		}

		m_bUsingAttack = false;
		m_bUsingSkill = false;
		m_bUsingUserSkill = false;
		m_bStateStop = false;
		bSleepMotion = false;
		bStopMotion = false;
		bStunMotion = false;
		m_bAttackCancel = false;

		topAnimState = AnimState.none;
		baseAnimState = AnimState.stand;

		if (!isSummonAni && (GetSummonAni() || GetEarthDragon()))
		{
			isSummonAni =true;
			tempAnimState = AnimState.summon;
			StartCoroutine(SkeletonSummon());
		}
		else
		{
			tempAnimState = AnimState.none;
		}

		skillAnimState = AnimState.none;

		AttackDistance = baseObj.m_fAttackRange;
		Sight =999f;

		AttackSpeed = baseObj.m_fAttackSpeed;
		AttackDelay = AttackSpeed;

		// Players and vnums below 1000 can attack almost at once. Others wait a random 0.01 to
		// AttackDelay + fAddAttackSpeed seconds, e.g. 0.01 to 2.0 for 1.5 + 0.5; an abyss boss
		// waits a fixed 5.0 for the same values.
		if (IsPlayer() || m_iVnum <1000)
		{
			m_fAttackRandomDelayTime =0.01f;
		}
		else
		{
			m_fAttackRandomDelayTime = UnityEngine.Random.Range(0.01f, AttackDelay + fAddAttackSpeed);

			if (bAbyssBoss)
			{
				m_fAttackRandomDelayTime = AttackDelay + fAddAttackSpeed +3f;
			}
		}

		MaxHp = baseObj.heroStatus.HitPoint;

		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
		{
			// Hero story stages carry HP and player MP over as percentages, e.g. MaxHp 2000 with
			// m_HeroStoryHp 40 gives 800.
			Hp = MaxHp * (baseObj.m_HeroStoryHp /100f);

			if (IsPlayer())
			{
				ManaPoint = MaxManaPoint * (baseObj.m_HeroStoryMp /100f);
			}
		}
		else
		{
			Hp = MaxHp;
		}

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure
            || EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon
			)
		{
			if (IsMonster() && baseObj.m_iUpgrade >0)
			{
                if (baseObj.IsCharType() == eCharType.Hero || baseObj.IsCharType() == eCharType.Avatar)
				{
					ManaPoint = MaxManaPoint /2f;
				}
			}

			// Players open adventure and dungeon stages with 10% of max mana plus one recovery
			// tick; e.g. max 100, MPRecovery 5 and party bonus 2 add 17.
			if (IsPlayer())
			{
				float vfx = baseObj.heroStatus.MPRecovery + fIncManaRecoverByParty;
				AddMana(MaxManaPoint * 0.1f + vfx, true);
			}
		}

		if (baseObj.attackSlot !=null)
		{
			baseObj.attackSlot.SetSkillInfo(this);
		}

		for (int i =0; i < baseObj.skillSlot.Length; i++)
		{
			if (baseObj.skillSlot[i] !=null)
			{
				baseObj.skillSlot[i].SetSkillInfo(this);

				// Slots other than FINAL and ACTIVE begin on full cooldown, stored at the same
				// index in skillCoolTime, which Awake sized to five entries.
				if (baseObj.skillSlot[i].m_eSkillType != eSkillType.FINAL &&
					baseObj.skillSlot[i].m_eSkillType != eSkillType.ACTIVE)
				{
					skillCoolTime[i] = baseObj.skillSlot[i].m_fSkillCooltime;
				}
			}
		}

		InitSkillEffectPlayer();
		InitPathFinding();

		if (BattleMgr.s_Instance !=null)
		{
			if (IsPlayer())
			{
				BattleMgr.s_Instance.arrPlayerList.Add(this);
				gameObject.tag ="Player";
			}
			else if (IsMonster())
			{
				// Abyss bosses get the Monster tag but are not added to the monster list and get
				// no ground ring.
				if (!bAbyssBoss)
				{
					BattleMgr.s_Instance.arrMonsterList.Add(this);
				}

				gameObject.tag ="Monster";

				if (!bDummyMon && !bAbyssBoss)
				{
					charRing = CreateRing(baseObj.m_bBoss);
				}
			}
		}

		_effectResistLevel = baseObj.m_iHeroLevel;

		IsInitDone =true;

		DBG.Log(m_iVnum +") CharObj-InitCharacter End totalSec :" + (TimeManager.realtimeSinceStartup - time));
	}

	/// <summary>
	/// Loads the boss or normal ring prefab, places it just above ground level under the character
	/// and tints it green for players and red otherwise; returns null when the prefab does not
	/// load.
	/// </summary>
	GameObject CreateRing(bool bBoss =false)
	{
		GameObject ringObject =null;

		if (bBoss)
		{
			ringObject = BundleResources.Load("Prefabs/Battle/Boss_Ring") as GameObject;
		}
		else
		{
			ringObject = BundleResources.Load("Prefabs/Battle/Char_Ring") as GameObject;
		}

		if (ringObject ==null)
		{
			return null;
		}

		Vector3 ringPos =new Vector3(myTransform.position.x,0.001f, myTransform.position.z);
		GameObject ring = Instantiate(ringObject, ringPos, myTransform.rotation) as GameObject;

		Renderer ringRenderer = ring.GetComponentInChildren<Renderer>();

		if (IsPlayer())
		{
			ringRenderer.materials[0].SetColor("_TintColor",new Color(0f,1f,0f));
		}
		else
		{
			ringRenderer.materials[0].SetColor("_TintColor",new Color(1f,0f,0f));
		}

		ring.transform.SetParent(myTransform);

		return ring;
	}

	/// <summary>
	/// Summons without bump never get path finding; every path-finding method checks the same
	/// condition. The obstacle is created disabled because the agent and obstacle are meant to be
	/// active one at a time.
	/// </summary>
	void InitPathFinding()
	{
		if (IsSummon() && !summonData.bBump)
		{
			return;
		}

		if (agent ==null)
		{
			agent = gameObject.AddComponent<SimpleAgent>();
		}

		agent.speed = m_fmoveSpeed;

		if (obstacle ==null)
		{
			obstacle = gameObject.AddComponent<NavMeshObstacle>();
		}

		obstacle.shape = NavMeshObstacleShape.Capsule;
		obstacle.radius =0.7f;
		obstacle.carving =true;
		obstacle.enabled =false;
		obstacle.carveOnlyStationary =false;
	}

	void DisablePathFinding()
	{
		if (IsSummon() && !summonData.bBump)
		{
			return;
		}

		if (agent !=null)
		{
			agent.enabled =false;
		}

		if (obstacle !=null)
		{
			obstacle.enabled =false;
		}
	}

	/// <summary>
	/// Freezes the character as a carving obstacle so others path around it, and sets wasDisabled
	/// for StartPathFinding.
	/// </summary>
	public void StopPathFinding()
	{
		if (IsSummon() && !summonData.bBump)
		{
			return;
		}

		if (agent !=null && agent.enabled)
		{
			agent.Stop();
			agent.enabled =false;
		}

		if (obstacle !=null && !obstacle.enabled)
		{
			obstacle.enabled =true;
		}

		wasDisabled =true;
	}

	/// <summary>
	/// Summons without bump simply walk forward while their run clip plays.
	/// </summary>
	private void StartPathFinding()
	{
		if (IsSummon() && !summonData.bBump)
		{
			if (anim.currentAnimation == EnumNames.GetName(AnimState.run))
			{
				myTransform.position += myTransform.forward * m_fmoveSpeed * Time.deltaTime;
			}

			return;
		}

		if (agent ==null)
		{
			return;
		}

		// The first call after a stop only turns off the obstacle and clears wasDisabled; the
		// agent is re-enabled on the following call, giving the carved NavMesh a frame to update.
		if (wasDisabled)
		{
			wasDisabled =false;

			if (obstacle !=null && obstacle.enabled)
			{
				obstacle.enabled =false;
			}

			return;
		}

		if (obstacle !=null && obstacle.enabled)
		{
			obstacle.enabled =false;
		}

		if (agent !=null && !agent.enabled)
		{
			agent.enabled =true;
		}
	}

	void UpdatePathFinding()
	{
		if (bAbyssBoss)
		{
			return;
		}

		if (IsSummon() && !summonData.bBump)
		{
			return;
		}

		if (isSummonAni)
		{
			return;
		}

		if (agent ==null)
		{
			return;
		}

		// Chases the main target while it is alive and neither side is force-moved; otherwise the
		// agent targets its own position to hold still.
		if (agent.enabled)
		{
			if (!m_bStateStop && m_MainTarget !=null && !m_MainTarget.IsDead() && !m_MainTarget.IsForcedMove && !IsForcedMove)
			{
				agent.SetDestination(m_MainTarget.transform.position);
			}
			else
			{
				agent.SetDestination(myTransform.position,true);
			}

			// A hit reaction is dropped once the agent is driving movement.
			if (tempAnimState == AnimState.hit)
			{
				tempAnimState = AnimState.none;
			}
		}
	}

	/// <summary>
	/// Same swap to obstacle as StopPathFinding, but without the summon check, so it also acts on
	/// summons that have an agent.
	/// </summary>
	public void PathFindDiable()
	{
		if (agent !=null && agent.enabled)
		{
			agent.Stop();
			agent.enabled =false;
		}

		if (obstacle !=null && !obstacle.enabled)
		{
			obstacle.enabled =true;
		}

		wasDisabled =true;
	}

	public virtual void Update()
	{
		// Listed vnums keep their original skinned-mesh root bone until, in battle, their local x
		// reaches -8; then every skinned mesh is rooted on the character's transform. Others clear
		// the flag on the first frame.
		if (bRootBone)
		{
			if (m_iVnum ==103 ||
				m_iVnum ==118 ||
				m_iVnum ==114 ||
				m_iVnum ==104 ||
				m_iVnum ==210 ||
				m_iVnum ==107 ||
				GetEarthDragon()
				)
			{
				if (BattleMgr.s_Instance !=null)
				{
					if (myTransform.localPosition.x >= -8)
					{
						bRootBone =false;

						for (int i =0; i < mySkinnedMeshRenderer.Length; i++)
						{
							SkinnedMeshRenderer s = mySkinnedMeshRenderer[i];
							s.rootBone = myTransform;
						}
					}
				}
				else
				{
					bRootBone =false;

					for (int i =0; i < mySkinnedMeshRenderer.Length; i++)
					{
						SkinnedMeshRenderer s = mySkinnedMeshRenderer[i];
						s.rootBone = myTransform;
					}
				}
			}
			else
			{
				bRootBone =false;
			}
		}

		if (BattleMgr.s_Instance !=null)
		{
			// Party buffs are applied once; ApplyPartyBuff is expected to set
			// applyPartyBuffStatus.
			if (!applyPartyBuffStatus)
			{

				ApplyPartyBuff();
			}

			ProcessUpdate();
			AnimUpdate();
			UpdatePathFinding();
		}
	}

	void ProcessUpdate()
	{
		// After a round or stage clear, non-summons that are running just keep moving forward and
		// skip all other processing.
		if (!IsSummon())
		{
			if (BattleMgr.s_Instance !=null
				&& (BattleMgr.s_Instance.IsClear() || BattleMgr.s_Instance.IsRoundClear()))
			{
				if (anim.currentAnimation == EnumNames.GetName(AnimState.run)
					|| anim.currentAnimation == EnumNames.GetName(AnimState.run_active))
				{
					myTransform.position += myTransform.forward * m_fmoveSpeed * Time.deltaTime;
					return;
				}
			}
		}

		if (IsDead())
		{
			return;
		}

		// A state stop freezes timers and AI as well, and pauses the run smoke until the stop
		// ends.
		if (m_bStateStop)
		{
			if (runParticleSystem !=null && runParticleSystem.isPlaying)
			{
				runParticleSystem.Pause();
			}

			return;
		}
		else
		{
			if (runParticleSystem !=null && runParticleSystem.isPaused)
			{
				runParticleSystem.Play();
			}
		}


		if (BattleMgr.s_Instance.IsPlaying())
		{
			BuffReduction();

			if (m_fAttackRandomDelayTime >=0)
			{
				m_fAttackRandomDelayTime -= Time.deltaTime;
			}

			if (fCcRecoverTime >0)
			{
				fCcRecoverTime -= Time.deltaTime;
			}

			// Cooldowns only count down while m_iFinalSkillTime is 1 or less.
			if (BattleMgr.s_Instance.m_iFinalSkillTime <=1f)
			{
				CoolTimeReduction();
			}
		}

		if (!BattleMgr.s_Instance.IsGameReadyState())
		{
			ExecuteAI();
		}

		AniReduction();

		// Facing the target is skipped while any attack or skill is playing, so the swing is not
		// turned mid-clip.
		if (m_MainTarget && !m_MainTarget.IsDead())
		{
			if (!m_bUsingUserSkill && !m_bUsingAttack && !m_bUsingSkill && !m_bAttackCancel)
			{
				RotateToTarget(this, m_MainTarget);
			}
		}
	}

	/// <summary>
	/// Picks one state per frame by priority: death, then top, then skill, then temp, then base. A
	/// top state cancels pending skills and restarts the attack delay at AttackDelay +
	/// fAddAttackSpeed, e.g. 1.5 + 0.5 = 2.0 seconds.
	/// </summary>
	void AnimUpdate()
	{
		if (m_bStateStop)
		{
			return;
		}
		if ( baseAnimState ==  AnimState.die)
		{
			CrossFade(baseAnimState);
		}
		else if (topAnimState != AnimState.none)
		{
			CrossFade(topAnimState);

			m_bUsingAttack = false;
			m_bUsingSkill = false;
			m_bUsingUserSkill = false;
			skillAnimState = AnimState.none;
			tempAnimState = AnimState.none;
			m_fAttackRandomDelayTime = AttackDelay + fAddAttackSpeed;
		}
		else if (skillAnimState != AnimState.none)
		{
			CrossFade(skillAnimState);

			m_bUsingAttack = false;
			m_bUsingSkill = false;
			tempAnimState = AnimState.none;
		}
		else if (tempAnimState != AnimState.none)
		{
			CrossFade(tempAnimState);
		}
		else
		{
			CrossFade(baseAnimState);
		}
	}

	void CrossFade(AnimState state)
	{
		if (state == AnimState.none)
		{
			return;
		}

		ProtoSkill protoSkill =null;
		float playSpeed =0.05f;

		if (state == AnimState.run && !isSpawn)
		{
			isSpawn =true;
		}

		// Attack states replay only when bAttack requests a new swing, even if the same clip is
		// already playing; every other state is started only when it differs from the current
		// clip.
		if (state == AnimState.attack || state == AnimState.attack_active || state == AnimState.attack1 || state == AnimState.attack2 || state == AnimState.attack3)
		{
			if (bAttack)
			{
				skillSideEffectsToken.ChangeContext();
				bAttack =false;

				m_fAttackRandomDelayTime -= Time.deltaTime;

				m_fPlayAniTime = anim.Play(EnumNames.GetName(state), playSpeed,true) * animDeplayRatio;

				m_bUsingSkill =false;
				m_bUsingUserSkill =false;
				m_bUsingAttack =true;

				protoSkill = baseObj.attackSlot;

				if (runParticleSystem)
				{
					runParticleSystem.loop =false;
				}
			}
		}
		else if (anim.currentAnimation != EnumNames.GetName(state))
		{
			skillSideEffectsToken.ChangeContext();
	        hasOnCritical = false;

			if (state == AnimState.run || state == AnimState.run_active)
			{
				if (runParticleSystem)
				{
					// Toggling the object restarts the run smoke with looping on.
					runParticleSystem.gameObject.SetActive(false);
					runParticleSystem.loop =true;
					runParticleSystem.gameObject.SetActive(true);
				}
			}
			else
			{
				if (runParticleSystem)
				{
					runParticleSystem.loop =false;
				}
			}

			if (state == AnimState.stand || state == AnimState.stand_active || state == AnimState.stand_pose)
			{
				playSpeed =0.1f;
				targetPos = Vector3.zero;

				if (trailController !=null)
				{
					trailController.OffTrailVFX();
				}
			}

			// The final skill plays at its natural length, while other clips have their reported
			// time scaled by animDeplayRatio.
			if (state == AnimState.skill_final)
			{
				m_fPlayAniTime = anim.Play(EnumNames.GetName(state), playSpeed,true);
			}
			else
			{
				m_fPlayAniTime = anim.Play(EnumNames.GetName(state), playSpeed,true) * animDeplayRatio;
			}

			if (state == AnimState.attack || state == AnimState.attack_active || state == AnimState.attack1 || state == AnimState.attack2 || state == AnimState.attack3)
			{
				m_bUsingSkill =false;
				m_bUsingUserSkill =false;
				m_bUsingAttack =true;

				protoSkill = baseObj.attackSlot;
			}
			else if (state == AnimState.skill_auto1 || state == AnimState.skill_auto2 || state == AnimState.skill_auto3)
			{
				m_bUsingAttack =false;
				m_bUsingUserSkill =false;
				m_bUsingSkill =true;

				if (state == AnimState.skill_auto1)
				{
					protoSkill = baseObj.GetSkill(eSkillType.AUTO1);
				}
				else if (state == AnimState.skill_auto2)
				{
					protoSkill = baseObj.GetSkill(eSkillType.AUTO2);
				}
				else if (state == AnimState.skill_auto3)
				{
					protoSkill = baseObj.GetSkill(eSkillType.AUTO3);
				}
			}
			else if (state == AnimState.skill_active || state == AnimState.skill_final)
			{
				m_bUsingUserSkill =true;
				m_bUsingAttack =false;
				m_bUsingSkill =false;

				if (state == AnimState.skill_active)
				{
					protoSkill = baseObj.GetSkill(eSkillType.ACTIVE);
				}
				else if (state == AnimState.skill_final)
				{
					protoSkill = baseObj.GetSkill(eSkillType.FINAL);
				}
			}
		}

		if (protoSkill !=null)
		{
			List<CharObj> listPlayer =new List<CharObj>();
			List<CharObj> listMonster =new List<CharObj>();

			// The lists are ordered from the caster's side: allies first, opponents second.
			if (IsPlayer())
			{
				listPlayer = BattleMgr.s_Instance.arrPlayerList;
				listMonster = BattleMgr.s_Instance.arrMonsterList;
			}
			else if (IsMonster())
			{
				listPlayer = BattleMgr.s_Instance.arrMonsterList;
				listMonster = BattleMgr.s_Instance.arrPlayerList;
			}

			protoSkill.GetHitPlayer(m_MainTarget, listPlayer, listMonster);

			bool finalSkillTarget =false;

			// For a final skill, a chosen ground position or a pending finalTargetList replaces
			// the computed hits; finalTargetList is emptied so it is used only once.
			if (protoSkill.m_eSkillType == eSkillType.FINAL)
			{
				if (protoSkill.m_eTargetKind == eTargetKind.POSITION ||
					protoSkill.m_eTargetKind == eTargetKind.RECT ||
					protoSkill.m_eTargetKind == eTargetKind.ANGLE
					)
				{
					if (targetPos != Vector3.zero)
					{
						finalSkillTarget =true;
						protoSkill.objList.Clear();
					}
				}

				if (finalTargetList.Count > 0)
				{
					finalSkillTarget =true;
					protoSkill.objList.Clear();

					if (finalTargetList.Count > 1)
					{
						for (int i =0; i < finalTargetList.Count; i++)
						{
							protoSkill.objList.Add(finalTargetList[i]);
						}
					}
					else
					{
						protoSkill.objList.Add(finalTargetList[0]);
					}

					finalTargetList.Clear();
				}

				SetFinalAnimationTargets(finalSkillTarget, protoSkill);
			}

			// Area skills aimed at a position face that point and return early, which also skips
			// the vnum 1019 retarget below.
			if (protoSkill.m_eTargetKind == eTargetKind.POSITION || protoSkill.m_eTargetKind == eTargetKind.RECT || protoSkill.m_eTargetKind == eTargetKind.ANGLE)
			{
				if (targetPos != Vector3.zero)
				{
					Vector3 targetDir = targetPos - myTransform.position;
					RotateToDir(targetDir);
					return;
				}
			}

			if (protoSkill.objList.Count >0)
			{
				Vector3 targetDir = protoSkill.targetPos - myTransform.position;
				RotateToDir(targetDir);

				// Vnum 1019 switches its main target to the first hit of the skill.
				if (m_iVnum == 1019)
				{
					m_MainTarget = protoSkill.objList[0];
				}
			}
		}
	}
}
