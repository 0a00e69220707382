/*
 * Runs a Unity battle scene through one singleton component. Awake reads mode markers and saved
 * player settings, hides spawn-point markers and caches the camera. For Golden Islands stages,
 * CachingGoldenIslandsCharObj preloads prefabs and fills the point-monster queues. MakeMonsterWave
 * then turns the current block of monster ids into live enemies, using RespawnMonster to build
 * each one. MonsterSpawnByQueue advances to the next wave once enough monsters have died, and for
 * other stage types it refills empty enemy slots one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Locus.NetMessage;

public partial class BattleMgr : MonoBehaviour {
	/// <summary>
	/// Singleton reference, replaced by each new instance in Awake and set to null in OnDestroy.
	/// </summary>
	public static BattleMgr s_Instance = null;

	/// <summary>
	/// Despite its name, this is the time scale used for battle speed 1, so speed 1 runs at 1.5x.
	/// </summary>
	private const float c_STOPTIME_WHEN_READY = 1.5f;
	public const string SummonPath = "WorldObj/Player/";
	public const string MapPath = "BattleMap/";

	public GuideAnimation tutorialFrame;
	public GameObject tutorialArrow;
	public CharObj moveCharObj;
	public GameObject hudHpCanvas;
	public GameObject hudBuffCanvas;
	public HudMgr hudText;
	public BuffMgr buffMgr;
	public List<GameObject> victoryPoints;
	public List<GameObject> testAllyPoints;
	public List<GameObject> testEnemyPoints;
	public List<GameObject> dungeonEnemyPoints;
	public List<GameObject> abyssEnemyPoints;
	public List<GameObject> abyssHeroPoints;
	public GameObject fadePanel;
	public Image finalBgImage;
	public Image fadeBgImage;
	public GameObject skillNamePanel;
	public Text finalSkillName;
	public SkillDescInfo skillDescInfo;
	public List<CharObj> arrMonsterList;
	public List<CharObj> arrPlayerList;
	public List<SkillUIMgr> skillUIMgrList;
	public List<SkillUIMgr> autoSkillUIMgrList;
	public float m_iFinalSkillTime;
	public bool m_bAbyssFinalSkill;
	public GameObject nextBtn;
	public GameObject pausePanel;
	public PauseBtn pauseBtn;
	private float m_fReadyTime;
	public CharObj[] m_HeroCharList;
	public CharObj[] m_EnemyCharList;
	public bool bSimulation;
	public bool bLive;
	public bool bTest;
	public Text mt_RoundText;
	public Text mt_GoldText;
	public Text mt_killText;
	public Text mt_killPointText;
	public Text mt_waveText;
	public Image m_waveTextBg;
	public Text mt_BoxCntText;
	public Text mt_RoundTime;
	public Text mt_PauseMsg;
	public ThrymObj heroThrymObj;
	public float heroThrymDelayTime;
	public ThrymObj enemyThrymObj;
	public float enemyThrymDelayTime;
	public CaptainSilverObj heroCaptainSilverObj;
	public float heroCaptainSilverDelayTime;
	public CaptainSilverObj enemyCaptainSilverObj;
	public float enemyCaptainSilverDelayTime;
	public XiaotianObj heroXiaotianObj;
	public float heroXiaotianDelayTime;
	public XiaotianObj enemyXiaotianObj;
	public float enemyXiaotianDelayTime;
	public int roundCount;
	public bool m_bAutoBattle;
	public int iSpeedBattle;
	public RewardUIMgr rewardUIMgr;
	public GameObject goldInfo;
	public GameObject goodsInfo;
	public GameObject roundInfo;
	public GameObject killCountInfo;
	public GameObject paidBuffIncHpObj;
	public GameObject paidBuffIncAtkObj;
	public GameObject paidBuffIncDefObj;
	public GameObject paidBuffAutoFinal;
	public GameObject goldenIslandEndLabel;
	public GameObject btnInfo;
	public GameObject repeatInfo;
	public Text repeatText;
	public RepeatSetPopup repeatPopup;
	public AbyssGageMgr abyssGage;
	public Text mt_AbyssRoundTime;
	public ArenaBattleInfo arenaGage;
	public Text mt_ArenaRoundTime;
	public GameObject boxObj;
	private GameObject treasureVFX;
	private GameObject moneyVFX;
	private eGameState m_GameState;
	private GameObject abyssBg;
	public VFXPool pool;
	public GameObject globalParent;
	private GameObject goldenIslandBg1;
	private GameObject goldenIslandBg2;
	/// <summary>
	/// Golden Islands depth. MonsterSpawnByQueue raises it after each cleared wave and stops
	/// spawning once it reaches 6. RespawnMonster adds ten monster levels per step.
	/// </summary>
	private int huddleDepth;
	public GameObject map1;
	private float lastRealTime;
	public int killCount;
	public int totalKillPoint;
	/// <summary>
	/// Count of waves started. It feeds the on-screen wave text, and from 22 on the monster block
	/// index stops advancing.
	/// </summary>
	private int waveCount;
	private int currIncPoint;
	public int normalMonsterKillPoint;
	public int pointMonsterKillPoint;
	private List<Renderer> rendBg = new List<Renderer>();

	/// <summary>
	/// Goes from 0 at time 0 to 1 at time 0.5.
	/// </summary>
	public AnimationCurve cameraCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.5f, 1));

	/// <summary>
	/// Wraps iSpeedBattle so that each assignment also sets Time.timeScale.
	/// </summary>
	public int m_iSpeedBattle{
		get {
			return iSpeedBattle;
		}
		set {
			// Speed can only change while the battle is unfinished. Once IsFinish is true, any
			// assignment resets speed to 0 and scale to 1.
			if(IsFinish() == false ){
                iSpeedBattle = value;

                // Only 0 and 1 are mapped here. Any other value is stored but leaves
                // Time.timeScale unchanged.
                switch (iSpeedBattle)
                {
                    case 0:
                        Time.timeScale = 1.0f;
                        break;
                    case 1:
                        Time.timeScale = c_STOPTIME_WHEN_READY;
                        break;
                }
            }else{
                iSpeedBattle = 0;
                Time.timeScale = 1.0f;
            }
        }
	}

	public bool m_bSkillFinalEff = true;

	/// <summary>
	/// Reapplies the stored speed to Time.timeScale. Unlike the setter, it also maps speed 2 to
	/// double speed.
	/// </summary>
	public void beforeSpeedBattle(){
		switch (m_iSpeedBattle) {
		case 0:
			Time.timeScale = 1.0f;
			break;
		case 1:
			Time.timeScale = c_STOPTIME_WHEN_READY;
			break;
		case 2:
			Time.timeScale = 2.0f;
			break;
		}
	}

    private void Awake()
    {
        // A leftover instance is destroyed at once, so the static reference only ever points at
        // this component.
        if (s_Instance){
			DestroyImmediate(s_Instance);
		}
        s_Instance = this;
		pool = new VFXPool();
		arrMonsterList = new List<CharObj>();
		arrMonsterList.Clear();
		arrPlayerList = new List<CharObj>();
		arrPlayerList.Clear();

		// The battle mode comes from which marker objects exist in the loaded scene. An
		// InfiniteMode marker also turns on bTest.
		GameObject simulationMode = GameObject.Find("SimulationMode");
		GameObject liveMode = GameObject.Find("LiveMode");
		GameObject testMode = GameObject.Find("TestMode");
		GameObject arenaMode = GameObject.Find("ArenaMode");
		GameObject infiniteMode = GameObject.Find ("InfiniteMode");
		if( simulationMode ){
			bSimulation = true;
		} else {
			bSimulation = false;
		}
		if(liveMode){
			bLive = true;
		} else {
			bLive = false;
		}
		if(testMode){
			bTest = true;
		} else {
			bTest = false;
		}
		if (infiniteMode) {
			bTest = true;
		}
		// Spawn points are only position markers, so their colliders and renderers are switched
		// off for play.
		for(int i = 0; i < testAllyPoints.Count; i++){
			( testAllyPoints[i].GetComponent<BoxCollider>() as Collider).enabled = false;
			( testAllyPoints[i].GetComponent<MeshRenderer>() as Renderer).enabled = false;
		}
		for(int i = 0; i < testEnemyPoints.Count; i++){
			( testEnemyPoints[i].GetComponent<BoxCollider>() as Collider).enabled = false;
			( testEnemyPoints[i].GetComponent<MeshRenderer>() as Renderer).enabled = false;
		}
		for(int i = 0; i < dungeonEnemyPoints.Count; i++){
			( dungeonEnemyPoints[i].GetComponent<BoxCollider>() as Collider).enabled = false;
			( dungeonEnemyPoints[i].GetComponent<MeshRenderer>() as Renderer).enabled = false;
		}
		for(int i = 0; i < abyssEnemyPoints.Count; i++){
			( abyssEnemyPoints[i].GetComponent<BoxCollider>() as Collider).enabled = false;
			( abyssEnemyPoints[i].GetComponent<MeshRenderer>() as Renderer).enabled = false;
		}
		for(int i = 0; i < abyssHeroPoints.Count; i++){
			( abyssHeroPoints[i].GetComponent<BoxCollider>() as Collider).enabled = false;
			( abyssHeroPoints[i].GetComponent<MeshRenderer>() as Renderer).enabled = false;
		}
		// The int is stored in prefs and converted to bool, so any nonzero value means auto battle
		// is on. A missing key is written as 0 first.
		if( PlayerPrefsMgr.HasKey("AutoBattle") == true ){
			int iAuto = PlayerPrefsMgr.LoadValueInt ("AutoBattle");
			m_bAutoBattle = System.Convert.ToBoolean(iAuto);
		} else {
			PlayerPrefsMgr.SaveValue ("AutoBattle", 0);
			m_bAutoBattle = false;
		}
		// The tutorial always forces auto battle off and saves that choice.
		if(SceneDefine.IsScene("TutorialScene")) {
			m_bAutoBattle = false;
			PlayerPrefsMgr.SaveValue ("AutoBattle", 0);
		}
		if( PlayerPrefsMgr.HasKey("BattleSpeed") == true ){
			// While repeat runs are pending, speed 1 is forced and saved, overriding the player's
			// stored choice.
			if (EpicTales.s_Instance != null && EpicTales.s_Instance.m_iRepeatCnt > 0) {
				PlayerPrefsMgr.SaveValue("BattleSpeed", 1);
				m_iSpeedBattle = 1;
			} else {
				m_iSpeedBattle = PlayerPrefsMgr.LoadValueInt("BattleSpeed");
			}
		} else {
			PlayerPrefsMgr.SaveValue("BattleSpeed", 1);
			m_iSpeedBattle = 1;
		}
		// The tutorial plays at speed 0 for this session but saves 1 as the stored speed.
		if(SceneDefine.IsScene("TutorialScene")) {
			m_iSpeedBattle = 0;
			PlayerPrefsMgr.SaveValue ("BattleSpeed", 1);
		}
		if( PlayerPrefsMgr.HasKey("SkillFinal") == true ){
			int iSkillFinal = PlayerPrefsMgr.LoadValueInt("SkillFinal");
			m_bSkillFinalEff = System.Convert.ToBoolean(iSkillFinal);
		} else {
			PlayerPrefsMgr.SaveValue("SkillFinal", 1);
			m_bSkillFinalEff = true;
		}
		if(SceneDefine.IsScene("TutorialScene")) {
			m_bSkillFinalEff = true;
			PlayerPrefsMgr.SaveValue ("SkillFinal", 1);
		}
		// The camera animation, position and rotation are cached here, before InitPlayerAwake
		// runs.
		cameraAnim = Camera.main.GetComponent<Animation>();
		cameraPos = Camera.main.transform.localPosition;
		cameraRot = Camera.main.transform.localRotation;

		InitPlayerAwake();

		if (goldenIslandEndLabel != null) {
			goldenIslandEndLabel.SetActive (false);
		}
		if(EpicTales.s_Instance != null){
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands) {
				mt_PauseMsg.text = Translation.GetStr(6132);
			} else {
				// The format argument is 3 when iBattleType is 2 or more, and 1 otherwise.
				mt_PauseMsg.text = string.Format (Translation.GetStr (6099), EpicTales.s_Instance.stageInfo.iBattleType >= 2 ? 3 : 1);
			}
		}
    }

	void OnDestroy()
    {
        if (EpicTales.s_Instance != null)
        {
			// Moves the global EpicTales object back to the origin when the battle is torn down.
			EpicTales.s_Instance.transform.position = Vector3.zero;
        }
        s_Instance = null;
    }

    public List<HeroActivityRecord>     heroRecordList = new List<HeroActivityRecord>();

    /// <summary>
    /// Monster ids waiting to spawn. MakeMonsterWave enqueues into it, and both spawn paths dequeue
    /// from it.
    /// </summary>
    private Queue<int>                  respawnBufferQueue = new Queue<int>();
    /// <summary>
    /// Point-monster ids in groups of three, where a 0 marks an empty slot. Filled by
    /// CachingGoldenIslandsCharObj and read by MakeMonsterWave.
    /// </summary>
    public Queue<int>                   respawnPointMonsterQueue = new Queue<int>();

    private List<int>                   respawnNormVnum = new List<int>();
    private List<int>                   respawnPointVnum = new List<int>();
    private List<List<int>>             normMobBlcok = new List<List<int>>();
    private List<List<int>>             pointMobBlock = new List<List<int>>();
    /// <summary>
    /// Inactive point-monster instances, built in the same order as the nonzero ids in
    /// respawnPointMonsterQueue. RespawnMonster takes one for each nonzero id that MakeMonsterWave
    /// dequeues.
    /// </summary>
    private Queue<CharObj>              pointMonsterInstQueue = new Queue<CharObj>();

    /// <summary>
    /// Prefab cache keyed by vnum or hero id, so each prototype is fetched from the proto data
    /// manager only once.
    /// </summary>
    private Dictionary<int, CharObj>    charChachedDic = new Dictionary<int, CharObj>();
    private List<CharObj>               respawnHeros = new List<CharObj>();

	public int							iTotalMonster = 45;

    private void MonsterSpawnByQueue()
    {
		// Other stage types need a queued id to do anything. Golden Islands continues so the
		// dead-count check can run.
		if (respawnBufferQueue.Count == 0 && EpicTales.s_Instance.stageInfo.stageType != eStageType.GoldenIslands){return;}
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands) {
			// A wave counts as cleared when the dead count reaches the first dead threshold of the
			// first round. For example, with a threshold of 10, the tenth death resets the count
			// and starts the next depth.
			if (daedMonsterCount >= EpicTales.s_Instance.stageInfo.roundInfo [0].dead [0]) {
				daedMonsterCount = 0;
				huddleDepth++;
				if (huddleDepth < 6) {
					MakeMonsterWave ();
				} else {
					goldenIslandWaveClear = true;
				}
			}
		} else {
			// Outside Golden Islands, only the first empty enemy slot is filled per call, so
			// enemies refill one at a time. The queued id is used as an index into
			// m_EnemyCharInfo.
			for (int i = 0; i < m_EnemyCharList.Length; i++) {
				if (m_EnemyCharList [i] == null) {
					int vnum = respawnBufferQueue.Dequeue ();

					m_EnemyCharList [i] = m_EnemyCharInfo [vnum];
					// Pre-placed characters are activated and initialised only on their first use.
					if (!m_EnemyCharList [i].IsInitDone) {
						m_EnemyCharList [i].gameObject.SetActive (true);
						m_EnemyCharList [i].InitCharacter ();
					}
                    return;
				}
			}
		}
    }

    private Vector3 originAmount = Vector3.zero;
    private Vector3 movePos = Vector3.zero;

    /// <summary>
    /// Starts the next Golden Islands wave. It queues the current block's normal monster ids and
    /// places as many as fit into empty enemy slots. When the normal queue runs out, up to three
    /// remaining slots are given point monsters.
    /// </summary>
    private void MakeMonsterWave()
    {
		waveCount++;
		StartCoroutine( WaveTextMove());
		bool newMob = false;
		// The block changes only on the first wave or at depth 1, and only before wave 22.
		// Otherwise the previous block's ids are queued again.
		if (waveCount == 1 || huddleDepth == 1) {
			if (waveCount < 22) {
				newMob = true;
			}
		}
		if (newMob == true) {
			respawnNormVnum.Clear ();
			respawnNormVnum = normMobBlcok [islandsHuddleVal];
		}
        for(int i=0;i<respawnNormVnum.Count;i++)
        {
            respawnBufferQueue.Enqueue(respawnNormVnum[i]);
        }
		if (newMob == true) {
			respawnPointVnum.Clear ();
			respawnPointVnum = pointMobBlock [islandsHuddleVal];
			// The block index is advanced after both lists are chosen. This is why RespawnMonster
			// reads its grade and level tables at islandsHuddleVal - 1.
			islandsHuddleVal++;
		}

		int bossMonSpawnCount = 0;
		for (int i = 0; i < m_EnemyCharList.Length; i++) {
			if (m_EnemyCharList [i] == null) {
				if (respawnBufferQueue.Count > 0) {
					int vnum = respawnBufferQueue.Dequeue ();
					m_EnemyCharList [i] = RespawnMonster (vnum);
					// If a normal monster fails to build, the rest of this wave's placement stops.
					// The id just dequeued is not queued again.
					if (m_EnemyCharList [i] == null) {
						return;
					}
					m_EnemyCharList [i].InitCharacter ();
					m_EnemyCharList [i].transform.position = dungeonEnemyPoints [UnityEngine.Random.Range (0, dungeonEnemyPoints.Count)].transform.position;
					m_EnemyCharList [i].gameObject.SetActive (true);
					if (globalParent != null) {
						m_EnemyCharList [i].gameObject.transform.SetParent (globalParent.transform);
					}
				} else {
					// Three point-queue entries are read per wave, one group as built by
					// CachingGoldenIslandsCharObj. A 0 entry uses up its turn and leaves the slot
					// empty.
					if (bossMonSpawnCount < 3) {
						bossMonSpawnCount++;
						int vnum = respawnPointMonsterQueue.Dequeue ();
						if (vnum == 0) {continue;}
						m_EnemyCharList [i] = RespawnMonster (vnum, true);
						if (m_EnemyCharList [i] == null) {
							continue;
						}
						m_EnemyCharList [i].InitCharacter ();
						m_EnemyCharList [i].transform.position = dungeonEnemyPoints [UnityEngine.Random.Range (0, dungeonEnemyPoints.Count)].transform.position;
						m_EnemyCharList [i].gameObject.SetActive (true);
						if (globalParent != null) {
							m_EnemyCharList [i].gameObject.transform.SetParent (globalParent.transform);
						}
						// Random.Range with int bounds excludes the upper bound, so the multiplier
						// is between 5 and 8.
						m_EnemyCharList [i].mulPoint = UnityEngine.Random.Range (5, 9);
						if (m_EnemyCharList [i].myHud != null) {
							m_EnemyCharList [i].myHud.AddMulPointText (m_EnemyCharList [i].mulPoint);
						}

					}
				}
			}
		}
    }

	/// <summary>
	/// Shows the wave banner for two seconds. The alpha follows sin(pi*ratio), rising from 0 to 1
	/// at the midpoint and back to 0. Past ratio 0.8, the font size becomes 60*sin(pi*(ratio-0.3)),
	/// which is 60 at 0.8 and about 48 at 1.0.
	/// </summary>
	private IEnumerator WaveTextMove(){
		float durationTime = 2.0f;
		float playTime = 0.0f;
		m_waveTextBg.gameObject.SetActive (true);
		mt_waveText.gameObject.SetActive (true);
		float maxSize = 60;
		mt_waveText.color = new Color (1, 1, 1, 0);
		while (playTime < durationTime) {
			yield return null;
			float deltaTime = Time.deltaTime;
			mt_waveText.text = string.Format (Translation.GetStr(2158), waveCount);
			float ratio = (playTime + deltaTime) / durationTime;
			if (ratio > 0.8f) {
				mt_waveText.fontSize = (int)(maxSize * Mathf.Sin (Mathf.PI * (ratio - 0.3f))); 
			}
			mt_waveText.color = new Color (1, 1, 1, Mathf.Sin (Mathf.PI * ratio));
			m_waveTextBg.color = new Color (1, 1, 1, Mathf.Sin (Mathf.PI * ratio));
			playTime += deltaTime;
		}
		mt_waveText.gameObject.SetActive (false);
		m_waveTextBg.gameObject.SetActive (false);
	}

    /// <summary>
    /// Index of the next monster block. MakeMonsterWave increments it after choosing a new block.
    /// </summary>
    private int islandsHuddleVal = 0;

	/// <summary>
	/// Preloads Golden Islands characters ahead of spawning. It caches prefabs for the current
	/// normal and point blocks, then builds the point-monster queue and its matching inactive
	/// instances. Finally, it instantiates one inactive copy for each nonzero mercenary hero id.
	/// </summary>
	private void CachingGoldenIslandsCharObj(){
		if (EpicTales.s_Instance == null || EpicTales.s_Instance.stageInfo == null) {
			return;
		}
		// A map index of 0 is replaced with a default so the dictionary lookup below has a key.
		if (EpicTales.s_Instance.stageInfo.iMapIdx == 0) {
			EpicTales.s_Instance.stageInfo.iMapIdx = 7001;
		}
		GoldenIslandElement element = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[EpicTales.s_Instance.stageInfo.iMapIdx];

		if (waveCount < 22) {
			float time2 = TimeManager.realtimeSinceStartup;
			for (int i = 0; i < normMobBlcok [islandsHuddleVal].Count; i++) {
				int vnum = normMobBlcok [islandsHuddleVal] [i];
				if (vnum == 0) {
					continue;
				}
				if (!charChachedDic.ContainsKey (vnum)) {
					CharObj charObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj (vnum);
					charChachedDic.Add (vnum, charObj);
				}
			}
			DBG.Log ("norm mob inst " + (TimeManager.realtimeSinceStartup - time2));
			for (int i = 0; i < pointMobBlock [islandsHuddleVal].Count; i++) {
				int vnum = pointMobBlock [islandsHuddleVal] [i];
				if (vnum == 0) {
					continue;
				}
				CharObj charObj = null;
				if (!charChachedDic.ContainsKey (vnum)) {
					charObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj (vnum);
					charChachedDic.Add (vnum, charObj);
                }
			}
		}
		float time4 = TimeManager.realtimeSinceStartup;
		// Five groups of three slots are built. pCount is 1 or 2 and randV is 0 or 1. For example,
		// with pCount 1, the group is [id, 0, 0], or [0, 0, 0] if the chosen id is 0.
		for (int i = 0; i < 5; i++) {
			int pCount = UnityEngine.Random.Range (1, 3);
			for (int j = 0; j < 3; j++) {
				int randV = UnityEngine.Random.Range (0, 2);
                if (waveCount >= 22)
                {
                    // From wave 22 on, point monsters always come from the last block.
                    islandsHuddleVal = pointMobBlock.Count - 1;
                }
				int vnum = pointMobBlock [islandsHuddleVal] [randV];
				if (vnum == 0) {
					respawnPointMonsterQueue.Enqueue (0);
					continue;
				} else if (j >= pCount) {
					respawnPointMonsterQueue.Enqueue (0);
					continue;
				} else {
					respawnPointMonsterQueue.Enqueue (vnum);
				}

                CharObj charObj = null;
                if (!charChachedDic.ContainsKey(vnum)) {
                    charObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(vnum);
                    charChachedDic.Add(vnum, charObj);
                } else {
                    charObj = charChachedDic[vnum];
                }

                // An instance is created only when a nonzero id is queued, which keeps the
                // instance queue aligned with the id queue.
                GameObject go = Instantiate(charObj.gameObject, Vector3.zero, charObj.gameObject.transform.rotation) as GameObject;
                CharObj charObjInst = go.GetComponent<CharObj>();
                charObjInst.gameObject.SetActive(false);
                pointMonsterInstQueue.Enqueue(charObjInst);
			}
		}

		DBG.Log ("point mob inst " + (TimeManager.realtimeSinceStartup - time4));

		float time5 = TimeManager.realtimeSinceStartup;
        int mercernaryHeroVCnt = 0;
        for (int i = 0; i < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; i++)
        {
            if(EpicTales.s_Instance.m_mercernaryHeroVnum[i] != 0)
            {
                mercernaryHeroVCnt++;
            }
        }

        // Heroes are instantiated only while fewer exist than the nonzero mercenary ids. On a
        // later call, every nonzero id gets a new instance again.
        if(respawnHeros.Count < mercernaryHeroVCnt) 
        {
            for (int i = 0; i < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; i++)
            {
                int vnum = EpicTales.s_Instance.m_mercernaryHeroVnum[i];
                if (vnum == 0)
                {
                    continue;
                }
                int cVnum = 0;
                // Heroes below grade 5 look up their prefab under vnum + 2000. Others use their
                // own vnum.
                if (EpicTales.s_Instance.baseObjDic[vnum].m_iGrade < 5)
                {
                    cVnum = vnum + 2000;
                }
                else
                {
                    cVnum = vnum;
                }

                CharObj charObj = null;
                if (!charChachedDic.ContainsKey(cVnum))
                {
                    charObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(cVnum);
                    charChachedDic.Add(cVnum, charObj);
                }
                else
                {
                    charObj = charChachedDic[cVnum];
                }

                CharObj chObjInst = Instantiate(charObj).GetComponent<CharObj>();
                chObjInst.gameObject.SetActive(false);
                respawnHeros.Add(chObjInst);
            }
        }
        DBG.Log("mercernary Hero inst " + (TimeManager.realtimeSinceStartup - time5));
    }

    public int iDaedMonster = 0;
	private int daedMonsterCount = 0;
    /// <summary>
    /// Builds one Golden Islands monster for the id. Its grade comes from the current block's
    /// table, and its level is the block start level plus ten per depth, clamped to 1..200 (start
    /// 45 at depth 3 gives 75). Point monsters reuse a queued instance, while others are
    /// instantiated from the cached prefab. Returns null for id 0 or when no prefab is found.
    /// </summary>
    private CharObj RespawnMonster(int vnum, bool pointMon = false)
    {
		BaseObj baseObj = null;
		if (vnum == 0) {
			return null;
		}
        baseObj = new BaseObj(vnum);
		if (EpicTales.s_Instance.stageInfo.iMapIdx == 0) {
			EpicTales.s_Instance.stageInfo.iMapIdx = 7001;
		}
		GoldenIslandElement element = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic [EpicTales.s_Instance.stageInfo.iMapIdx];
		int huddleInfoCount = element.stageElement.roundElement [0].EnemyIDList.Count;

		if (pointMon) {
			baseObj.m_iGrade = element.PointMobGradeList [islandsHuddleVal - 1];
			baseObj.m_iHeroLevel = Mathf.Clamp (element.PointMobStartLvList [islandsHuddleVal - 1] + (huddleDepth * 10), 1, 200);
		} else {
			baseObj.m_iGrade = element.GradeList [islandsHuddleVal - 1];
			baseObj.m_iHeroLevel = Mathf.Clamp (element.StartLvList [islandsHuddleVal - 1] + (huddleDepth * 10), 1, 200);
		}
		// Upgrade is set to match grade before the stats are computed from both.
		baseObj.m_iUpgrade = baseObj.m_iGrade;
        baseObj.SetUpdateMonsterStat();
        baseObj.m_iObjType = 1;
		CharObj charObj = null;
		RuntimeAnimAdder runtimeAnim = null;

		if (pointMon) {
			charObj = pointMonsterInstQueue.Dequeue ();
			charObj.gameObject.SetActive (true);
		} else {
			CharObj charObjE = null;
			if (charChachedDic.ContainsKey (baseObj.heroElement.heroID)) {
				charObjE = charChachedDic [baseObj.heroElement.heroID];
			} else {
				charObjE = EpicTales.s_Instance.m_protoDataMgr.GetCharObj (baseObj.heroElement.heroID);
				charChachedDic.Add (baseObj.heroElement.heroID, charObjE);
			}

			if (charObjE == null) {
				return null;
			}

			GameObject go = Instantiate (charObjE.gameObject, Vector3.zero, charObjE.gameObject.transform.rotation) as GameObject;
			charObj = go.GetComponent<CharObj> ();
		}
		// Every spawned monster is turned to a fixed yaw of 270 degrees.
		charObj.gameObject.transform.localRotation = Quaternion.Euler (0, 270, 0);
		runtimeAnim = charObj.gameObject.GetComponent<RuntimeAnimAdder> ();

		charObj.baseObj = baseObj;
		string aniFolderName = charObj.gameObject.name;
		// Animation clips load from the character's aniPath folder when set, otherwise from a
		// folder named after the object. The monster or player root is chosen by character type.
		if (!string.IsNullOrEmpty (charObj.aniPath)) {
			aniFolderName = charObj.aniPath;
		}
		if (charObj.baseObj.IsCharType () == eCharType.Monster) {
			charObj.animNameList = runtimeAnim.AddClipsFromResources ("Characters/monster/" + aniFolderName, aniFolderName);
		} else {
			charObj.animNameList = runtimeAnim.AddClipsFromResources ("Characters/Player/" + aniFolderName, aniFolderName);
		}

		// Dummy monsters get no HP or buff HUD, and bPointMon stays unset for them.
		if (!charObj.bDummyMon) {
			HudMgr hud = Instantiate (s_Instance.hudText.gameObject).GetComponent<HudMgr> ();
            hud.gameObject.transform.SetParent (s_Instance.hudHpCanvas.gameObject.transform);
			hud.gameObject.transform.localPosition = Vector3.zero;
            hud.gameObject.transform.localScale = Vector3.one;
            hud.charObj = charObj;
            charObj.myHud = hud;
            BuffMgr buff = Instantiate (s_Instance.buffMgr.gameObject).GetComponent<BuffMgr> ();
            buff.gameObject.transform.SetParent (s_Instance.hudBuffCanvas.gameObject.transform);
			buff.gameObject.transform.localPosition = Vector3.zero;
            buff.gameObject.transform.localScale = Vector3.one;
            buff.charObj = charObj;
            charObj.myBuff = buff;
            charObj.bPointMon = pointMon;
        }

        return charObj;
    }

	public int iMonGold = 0;
	public int iMonLastGold = 0;
	public int iSumBattleGold = 0;

	private float m_fBlink = 0.0f; 

    public bool bTutorialEnd = false;
	public bool bAbyssEnd = false;

    public float fRoundTime = 0;

	public bool bLockBtn = false;
    private IEnumerator coGameEndRoutine;

	public GameObject hudPanel;

    public CharObj finalObj = null;
	public CharObj finalChar = null;

	bool maxFinal = false;
	public bool finalTargeting = false;

	bool goldenIslandWaveClear = false;

	public float fAbyssFuryTime = 0.0f;

	#region Camera Function
	private Quaternion cameraRot = Quaternion.identity;
	public Animation cameraAnim;
	public Vector3 cameraPos = Vector3.zero;
	#endregion

	public bool bGStar = false;

	public MaxSimpleFinalSkillMgr simpleFinalMgr;

	public CharObj[] m_EnemyCharInfo;

	// 배틀에서 skill_final
	bool bSkillFinal = true;
	public bool bAllyAttack = true;

	bool _bShowFinish = true;
}
