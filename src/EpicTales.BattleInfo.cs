/*
 * Builds the shared game data and the battle rosters on the EpicTales component. LoadMgrData runs
 * once: it spawns the prototype data managers, fills the slang filters and the translation table,
 * and creates one BaseObj per hero prototype in baseObjDic, which the later calls read from. The
 * hero setup methods turn the slot array m_heroVnum into m_battleHeroInfo, mostly by sharing the
 * BaseObj instances held in baseObjDic. The enemy methods build new BaseObj entries from
 * m_monsterVnum or from an arena partner, and all but the arena path also spawn hidden CharObj
 * copies into BattleMgr. Update regenerates black stones and skill points against stored
 * timestamps, and shows queued achievement notices one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public partial class EpicTales : MonoBehaviour
{
	public void LoadMgrData()
	{
		// The flag makes repeated calls return at once, so the managers are created and baseObjDic
		// is filled only on the first call.
		if (bLoadMgrDate)
			return;
		bLoadMgrDate = true;

		// Each manager prefab is instantiated and parented under this object, and the ProtoDataMgr
		// component is kept for every later lookup in this class.
		GameObject pdMgrAsset = (GameObject)Instantiate(BundleResources.Load("PlanData/ProtoDataMgr"));
		pdMgrAsset.transform.SetParent(this.transform);
		m_protoDataMgr = pdMgrAsset.GetComponent<ProtoDataMgr>();

		GameObject psMgrAsset = (GameObject)Instantiate(BundleResources.Load("PlanData/ProtoSlangMgr"));
		psMgrAsset.transform.SetParent(this.transform);
		m_protoSlangMgr = psMgrAsset.GetComponent<ProtoSlangMgr>();

		GameObject pdlMgrAsset = (GameObject)Instantiate(BundleResources.Load("PlanData/ProtoDialogueMgr"));
		pdlMgrAsset.transform.SetParent(this.transform);
		m_protoDialogueMgr = pdlMgrAsset.GetComponent<ProtoDialogueMgr>();

		GameObject lmMgrAsset = (GameObject)Instantiate(BundleResources.Load("PlanData/ProtoLordMemoryMgr"));
		lmMgrAsset.transform.SetParent(this.transform);
		m_protoLordMemoryMgr = lmMgrAsset.GetComponent<ProtoLordMemoryMgr>();

		// Every slang entry and every name entry is registered with the replacement "*" in two
		// separate filters.
		for (int i = 0; i < m_protoSlangMgr.SlangList.Count; i++)
		{
			slang.addSlang(m_protoSlangMgr.SlangList[i], "*");
		}

		for (int i = 0; i < m_protoSlangMgr.nameList.Count; i++)
		{
			slangName.addSlang(m_protoSlangMgr.nameList[i], "*");
		}

		// The translation prefab is loaded but not instantiated, so the Translation singleton is
		// the component on the loaded asset itself; its list is turned into a dictionary before
		// InitLanguage can use it.
		GameObject translationAsset = BundleResources.Load("PlanData/TranslationPrefab") as GameObject;
		Translation.s_Instance = translationAsset.GetComponent<Translation>();
		Translation.s_Instance.translationData.ConvertListToDictionary();
		if (RootSingleTone.s_Instance != null)
		{
			RootSingleTone.s_Instance.InitLanguage();
		}

		// The keys are copied into a list before the loop; vnums above 1208 get no BaseObj and so
		// never appear in baseObjDic.
		List<int> heroIter = new List<int>(m_protoDataMgr.heroElementDic.Keys);
		for (int i = 0; i < heroIter.Count; i++)
		{
			if (heroIter[i] > 1208)
			{
				continue;
			}
			BaseObj baseObj = new BaseObj(heroIter[i]);
			HeroElement pDHeroElement = m_protoDataMgr.heroElementDic[baseObj.m_iVnum];
			// Only equipment slots still holding Vnum 0 after construction are filled from the
			// prototype's default equipment, so any slot the BaseObj constructor already set is
			// kept.
			if( baseObj.equipSlot[0].Vnum == 0 )
				baseObj.equipSlot[0] = new ProtoEquip(pDHeroElement.equipSlot1);
			if (baseObj.equipSlot[1].Vnum == 0)
				baseObj.equipSlot[1] = new ProtoEquip(pDHeroElement.equipSlot2);
			if (baseObj.equipSlot[2].Vnum == 0)
				baseObj.equipSlot[2] = new ProtoEquip(pDHeroElement.equipSlot3);
			if (baseObj.equipSlot[3].Vnum == 0)
				baseObj.equipSlot[3] = new ProtoEquip(pDHeroElement.equipSlot4);

			// Add throws on a key that is already present, so baseObjDic must not already hold
			// these vnums; the guard flag above keeps a second call from getting here.
			baseObjDic.Add(baseObj.m_iVnum, baseObj);
		}

		GetFontSprite();

		// Hero and equipment icon sprites are fetched on every platform except iPhone, while the
		// font sprites are always fetched.
		if( Application.platform != RuntimePlatform.IPhonePlayer )
		{
            GetHeroIconSprite();
            GetEquipIconSprite();
        }

        TestCode();
	}

    /// <summary>
    /// Overwrites the state built by LoadMgrData. Outside LogoScene it resets every roster hero to
    /// grade, upgrade and level 1. In MainScene it then sets fixed currency and level values, marks
    /// every adventure stage as cleared with three stars and returns. In any other scene it builds
    /// m_battleHeroInfo from m_heroVnum and fills in stage info.
    /// </summary>
    void TestCode()
    {
        if (SceneDefine.IsScene("LogoScene"))
            return;

        if (!SceneDefine.IsScene("CharLoadScene"))
        {
            // A patch is started in every scene except CharLoadScene, and LogoScene has already
            // returned above.
            BundleResources.PatchProgress t = BundleResources.InitializePatch("", false);
        }

        List<int> baseIter = new List<int>(baseObjDic.Keys);
        for (int i = 0; i < baseIter.Count; i++)
        {
            BaseObj baseObj = baseObjDic[baseIter[i]];
            baseObj.m_iGrade = 1;
            baseObj.m_iUpgrade = 1;
            baseObj.m_iHeroLevel = 1;
        }

        if (SceneDefine.IsScene("MainScene"))
        {
            // Fresh nine-slot arrays replace the hero, monster and arena defence slot arrays, so
            // any earlier formation is dropped.
            m_heroVnum = new int[9];
            m_monsterVnum = new int[9];
            m_ArenaDefenceCharVnum = new int[9];

            // The lord level is set twice; the later value of 50 is the one that stays.
            m_iLordLevel = 1;
            m_iBlackStone = 300;
            m_iGem = 80000;
            m_iGold = 8000000;
            m_iSkillPoint = 300;
            m_playerName = "Lanberex";
            m_iLordLevel = 50;

            IntAdventureElementDic jmDic = s_Instance.m_protoDataMgr.adventureElementDic;
            var theKeys = new List<int>(jmDic.Keys);
            // The keys are sorted, but every stage of every adventure gets the same clear values,
            // so the order does not change the result.
            theKeys.Sort();
            for (int i = 0; i < theKeys.Count; i++)
            {
                List<StageElement> stageElement = jmDic[theKeys[i]].stageElement;
                for (int j = 0; j < stageElement.Count; j++)
                {
                    stageElement[j].ClearCount = 1;
                    stageElement[j].ClearStar = 3;
                    stageElement[j].ChallengeCount = 1;
                }
            }
            return;
        }

        // Slot vnums pick one of three sources. Above 5000, a new BaseObj at grade 1 is made. From
        // 2001 to 5000, 2000 is subtracted and the roster entry is used; for example 2103 reads
        // baseObjDic[103] and sets its grade to 1. Up to 2000, the roster entry is used directly
        // at grade 5 and upgrade 6. The last two cases change the shared roster objects
        // themselves.
        m_battleHeroInfo = new BaseObj[m_heroVnum.Length];
        for (int i = 0; i < m_heroVnum.Length; i++)
        {
            if (m_heroVnum[i] == 0)
                continue;

            if (m_heroVnum[i] > 5000)
            {
                m_battleHeroInfo[i] = new BaseObj(m_heroVnum[i]);
                m_battleHeroInfo[i].m_iGrade = 1;
            }
            else if (m_heroVnum[i] > 2000)
            {
                baseObjDic[m_heroVnum[i] - 2000].m_iGrade = 1;
                m_battleHeroInfo[i] = baseObjDic[m_heroVnum[i] - 2000];
            }
            else
            {
                baseObjDic[m_heroVnum[i]].m_iGrade = 5;
                baseObjDic[m_heroVnum[i]].m_iUpgrade = 6;
                m_battleHeroInfo[i] = baseObjDic[m_heroVnum[i]];
            }

            m_battleHeroInfo[i].SetUpdateCharStat();
            m_battleHeroInfo[i].m_iObjType = 0;
        }

        if (SceneDefine.IsScene("BattleScene"))
        {
            // The stage and map ids are fixed values passed to SetStageInfo.
            s_Instance.stageInfo.SetStageInfo(1001, 100101);
            s_Instance.stageInfo.iBoxCnt = 3; // 튜토리얼 보상으로 보여줄 장비 개수
        }
        else
        {
            m_iRCnt = 3;
            s_Instance.stageInfo.iBoxCnt = m_iRCnt;
        }
    }

	/// <summary>
	/// Both sort methods rebuild their list from the dictionary values on each call, so the lists
	/// show the dictionaries only as of that call.
	/// </summary>
	public void setGradeSortBaseObjList()
	{
		mlst_BaseObj = new List<BaseObj>(baseObjDic.Values);
		mlst_BaseObj.Sort(new SortGradeBaseObj());
	}

	public void setQualitySortSoulStoneInvenList()
	{
		mlst_SoulStoneInven = new List<ProtoSoulStone>(soulStoneInven.Values);
		mlst_SoulStoneInven.Sort(new SortQualityProtoSoulStone());
	}

	/// <summary>
	/// Same as the method above, but with the SortQualityProtoSoulStoneLow comparer.
	/// </summary>
	public void setQualitySortSoulStoneInvenListLowSort()
	{
		mlst_SoulStoneInven = new List<ProtoSoulStone>(soulStoneInven.Values);
		mlst_SoulStoneInven.Sort(new SortQualityProtoSoulStoneLow());
	}

	/// <summary>
	/// Builds a separate list from the same roster with the same grade comparer, so adventure views
	/// can reorder it without changing mlst_BaseObj.
	/// </summary>
	public void SetSortAdventureHeroBaseObjList()
	{
		adventureBaseObjList = new List<BaseObj>(baseObjDic.Values);
		adventureBaseObjList.Sort(new SortGradeBaseObj());
	}

	private void Update()
	{
		if (m_iBlackStone < m_iBasicBlackStone)
		{
			bool bAdd = false;
			// Remaining time is the regen interval minus the time since the timestamp. The loop
			// adds one stone per full interval that has passed and moves the timestamp forward by
			// one interval each time, so the leftover time carries over. For example, with a 300
			// interval and 650 elapsed, two stones are added, the timestamp moves by 600, and 250
			// remains.
			m_fBlackStoneTime = m_fBlackStoneRegenTime - (TimeManager.realtimeSinceStartup - m_fBlackStoneTimeStamp);
			
			// The cap check inside the loop stops the catch-up at m_iBasicBlackStone even if many
			// intervals have passed.
			while (m_fBlackStoneTime <= 0 && m_iBlackStone < m_iBasicBlackStone)
			{
				bAdd = true;
				m_iBlackStone++;
				m_fBlackStoneTimeStamp += m_fBlackStoneRegenTime;
				
				m_fBlackStoneTime = m_fBlackStoneRegenTime - (TimeManager.realtimeSinceStartup - m_fBlackStoneTimeStamp);
			}

			if (bAdd && GoodsCanvas.s_Instance != null)
			{
				GoodsCanvas.s_Instance.RefreshMain(false);
			}
		}
		else
		{
			// While at or above the cap, the timestamp follows the current time, so after spending
			// a stone the first regen takes a full interval.
			m_fBlackStoneTimeStamp = TimeManager.realtimeSinceStartup;
		}

		// Skill points use the same catch-up loop and cap rule as black stones, with their own
		// interval and timestamp.
		if (m_iSkillPoint < m_iBasicSkillPoint)
		{
			bool bAdd = false;
			m_fSkillPointTime = m_fSkillPointRegenTime - (TimeManager.realtimeSinceStartup - m_fSkillPointTimeStamp);

			while (m_fSkillPointTime <= 0 && m_iSkillPoint < m_iBasicSkillPoint)
			{
				bAdd = true;
				m_iSkillPoint++;
				m_fSkillPointTimeStamp += m_fSkillPointRegenTime;

				m_fSkillPointTime = m_fSkillPointRegenTime - (TimeManager.realtimeSinceStartup - m_fSkillPointTimeStamp);
			}

			if (bAdd && GoodsCanvas.s_Instance != null)
			{
				GoodsCanvas.s_Instance.RefreshMain(false);
			}
		}
		else
		{
			m_fSkillPointTimeStamp = TimeManager.realtimeSinceStartup;
		}

		// Notices are shown one at a time: the next one is taken from the front of the queue only
		// while the achievement popup reports bAdd as false.
		if (achievementNoticeList.Count > 0 && bAchievementNotice)
		{
			if (!achievementManager.bAdd)
            {
				achievementManager.AddPopupInfo(achievementNoticeList[0]);
				achievementNoticeList.RemoveAt(0);
			}			
		}
	}

	/// <summary>
	/// Shares each slot's BaseObj with baseObjDic, so a slot vnum missing from the roster throws
	/// KeyNotFoundException. Stats come from the server entry in heroStatDic when there is one;
	/// otherwise they are worked out locally by SetUpdateCharStat.
	/// </summary>
	public void SetServerToBattleHeroInfo()
	{
		m_battleHeroInfo = new BaseObj[m_heroVnum.Length];
		for (int i = 0; i < m_heroVnum.Length; i++)
		{
			if (m_heroVnum[i] == 0)
				continue;

			m_battleHeroInfo[i] = baseObjDic[m_heroVnum[i]];
			if (s_Instance.heroStatDic.ContainsKey(m_heroVnum[i]))
			{
				ProtoAbility statData = s_Instance.heroStatDic[m_heroVnum[i]];
				m_battleHeroInfo[i].SetServerUpdateCharStat(statData);
			}
			else
			{
				DBG.Log("Not Receive HeroStat");
				m_battleHeroInfo[i].SetUpdateCharStat();
			}
			
			m_battleHeroInfo[i].m_iObjType = 0;
		}
	}

	/// <summary>
	/// Same slot handling as the server version, but stats are always worked out locally; the
	/// BaseObj objects are shared with baseObjDic.
	/// </summary>
	public void SetBattleHeroInfo()
	{
		m_battleHeroInfo = new BaseObj[m_heroVnum.Length];
		for (int i = 0; i < m_heroVnum.Length; i++)
		{
			if (m_heroVnum[i] == 0)
				continue;

			m_battleHeroInfo[i] = baseObjDic[m_heroVnum[i]];

			m_battleHeroInfo[i].SetUpdateCharStat();
			m_battleHeroInfo[i].m_iObjType = 0;

		}
	}
	
	
	public void SetTutorialBattleHeroInfo()
    {
		// Replaces the player's slot array with a fixed layout, where 0 marks an empty slot. The
		// heroes are new BaseObj instances, so the roster in baseObjDic is not changed.
		m_heroVnum = new int[] { 1, 0, 203, 0, 101, 201, 2, 0, 107 };
		m_battleHeroInfo = new BaseObj[m_heroVnum.Length];
		for (int i = 0; i < m_heroVnum.Length; i++)
		{
			if (m_heroVnum[i] == 0)
				continue;

			m_battleHeroInfo[i] = new BaseObj(m_heroVnum[i]);
			m_battleHeroInfo[i].m_iHeroLevel = 80;
			m_battleHeroInfo[i].m_iGrade = 6;
			m_battleHeroInfo[i].m_iUpgrade = 6;
			int level = m_battleHeroInfo[i].m_iHeroLevel;
			// For each of the five skill slots, the level becomes one less than the index of the
			// first required level above the hero level. For example, required levels [1, 10, 20]
			// at hero level 15 stop at index 2 and give level 1. If the first entry is already
			// higher the level is -1. If no entry is higher, the level stays as constructed.
			for (int j = 0; j < 5; j++)
			{
				for (int k = 0; k < m_battleHeroInfo[i].skillSlot[j].m_arrSkillReqLevel.Count; k++)
				{
					int nextLevel = m_battleHeroInfo[i].skillSlot[j].m_arrSkillReqLevel[k];
					if (nextLevel > level)
					{
						m_battleHeroInfo[i].skillSlot[j].m_iLevel = k - 1;
						break;
					}
				}
			}
			m_battleHeroInfo[i].SetUpdateCharStat();
			m_battleHeroInfo[i].m_iObjType = 0;
		}
	}

	/// <summary>
	/// With roundCnt of -1, enemies get grade, upgrade and level 1. Otherwise the round data from
	/// stageInfo gives grade, level, size, hp ratio and the boss slot. Each kept enemy is then
	/// spawned as a hidden CharObj in BattleMgr.m_EnemyCharInfo at the same index.
	/// </summary>
	public void SetServerToBattleEnemyInfo(int roundCnt = -1)
	{
		m_battleEnemyInfo = new BaseObj[m_monsterVnum.Length];
		BattleMgr.s_Instance.m_EnemyCharInfo = new CharObj[m_monsterVnum.Length];
        for (int i = 0; i < m_monsterVnum.Length; i++)
		{
			if (m_monsterVnum[i] == 0)
				continue;

            float logtime3 = TimeManager.realtimeSinceStartup;

            m_battleEnemyInfo[i] = new BaseObj(m_monsterVnum[i]);

			if (roundCnt > -1)
			{
				// Upgrade is copied from grade, so round data controls both with one value.
				m_battleEnemyInfo[i].m_iGrade = s_Instance.stageInfo.GetNowRoundData(roundCnt).enemyGrade[i];
				m_battleEnemyInfo[i].m_iUpgrade = m_battleEnemyInfo[i].m_iGrade;
				m_battleEnemyInfo[i].m_iHeroLevel = s_Instance.stageInfo.GetNowRoundData(roundCnt).enemyLevel[i];
				m_battleEnemyInfo[i].m_fBigger = s_Instance.stageInfo.GetNowRoundData(roundCnt).enemyBig[i];
				m_battleEnemyInfo[i].m_fHpRatio = s_Instance.stageInfo.GetNowRoundData(roundCnt).enemyHp[i];
				// iBossSlot is 1-based, and 0 means the round has no boss; for example iBossSlot 3
				// marks index 2.
				if (s_Instance.stageInfo.GetNowRoundData(roundCnt).iBossSlot > 0 && i == s_Instance.stageInfo.GetNowRoundData(roundCnt).iBossSlot - 1)
				{

					m_battleEnemyInfo[i].m_bBoss = true;

				}

				if(stageInfo.stageType == eStageType.HeroStory)
				{
					// In hero story stages, a zero hp entry for the slot removes the enemy
					// entirely. Its BaseObj is set to null and no CharObj is spawned, so that
					// BattleMgr slot stays null.
					m_battleEnemyInfo[i].m_HeroStoryHp = s_Instance.m_protoDataMgr.heroStoryElementDic[stageInfo.iMapIdx].GetStageElement(stageInfo.iStageIdx).HeroStoryMonsterHpList[i];
					m_battleEnemyInfo[i].m_HeroStoryMp = 0;

					if (m_battleEnemyInfo[i].m_HeroStoryHp == 0)
					{
						m_battleEnemyInfo[i] = null;
						continue;
					}
				}

				if (m_monsterVnum[i] < 3000)
				{
					int level = m_battleEnemyInfo[i].m_iHeroLevel;

					// The hero story stage ids from 400101 to 400111 scale the level used for
					// skill unlocks by 0.1 to 0.9, rounded up; for example level 45 at 400101
					// gives ceil(4.5) = 5. The scaled value is used only for skill levels, and
					// m_iHeroLevel keeps the round value.
					if(s_Instance.stageInfo.stageType == eStageType.HeroStory)
					{
						if(s_Instance.stageInfo.iStageIdx == 400101 || s_Instance.stageInfo.iStageIdx == 400102)
						{
							level = Mathf.CeilToInt(level * 0.1f);
						}else if(s_Instance.stageInfo.iStageIdx == 400103 || s_Instance.stageInfo.iStageIdx == 400104)
						{
							level = Mathf.CeilToInt(level * 0.2f);
						}else if(s_Instance.stageInfo.iStageIdx == 400105)
						{
							level = Mathf.CeilToInt(level * 0.3f);
						}
						else if (s_Instance.stageInfo.iStageIdx == 400106)
						{
							level = Mathf.CeilToInt(level * 0.4f);
						}
						else if (s_Instance.stageInfo.iStageIdx == 400107)
						{
							level = Mathf.CeilToInt(level * 0.5f);
						}
						else if (s_Instance.stageInfo.iStageIdx == 400108)
						{
							level = Mathf.CeilToInt(level * 0.6f);
						}
						else if (s_Instance.stageInfo.iStageIdx == 400109)
						{
							level = Mathf.CeilToInt(level * 0.7f);
						}
						else if (s_Instance.stageInfo.iStageIdx == 400110)
						{
							level = Mathf.CeilToInt(level * 0.8f);
						}
						else if (s_Instance.stageInfo.iStageIdx == 400111)
						{
							level = Mathf.CeilToInt(level * 0.9f);
						}
					}

					// Vnums below 3000 use the same first-higher-required-level rule as the
					// tutorial heroes. Vnums 4001 to 4005 set only skill slot 1, using the shared
					// table at skillLevelElementDic[1].
					for (int j = 0; j < 5; j++)
					{
						for (int k = 0; k < m_battleEnemyInfo[i].skillSlot[j].m_arrSkillReqLevel.Count; k++)
						{
							int nextLevel = m_battleEnemyInfo[i].skillSlot[j].m_arrSkillReqLevel[k];
							if (nextLevel > level)
							{
								m_battleEnemyInfo[i].skillSlot[j].m_iLevel = k - 1;
								break;
							}
						}
					}
				}
				else if(m_monsterVnum[i] >= 4001 && m_monsterVnum[i] <= 4005)
				{
					int level = m_battleEnemyInfo[i].m_iHeroLevel;
					for (int k = 0; k < m_protoDataMgr.skillLevelElementDic[1].skillReqLevel.Count; k++)
					{
						int nextLevel = m_protoDataMgr.skillLevelElementDic[1].skillReqLevel[k];
						if (nextLevel > level)
						{
							m_battleEnemyInfo[i].skillSlot[1].m_iLevel = k-1;
							break;
						}
					}
				}
			}
			else
			{
				m_battleEnemyInfo[i].m_iGrade = 1;
				m_battleEnemyInfo[i].m_iUpgrade = 1;
				m_battleEnemyInfo[i].m_iHeroLevel = 1;
			}

			// The monster stat list is keyed by round and indexed by slot, so the server list must
			// have an entry for every slot index in use. A call with roundCnt of -1 always falls
			// back to local stats unless the dictionary has a -1 key.
			if (s_Instance.monsterStatDic.ContainsKey(roundCnt))
			{
				List<ProtoAbility> statDataList = s_Instance.monsterStatDic[roundCnt];
				m_battleEnemyInfo[i].SetServerUpdateMonsterStat(statDataList[i]);
			}
			else
			{
				DBG.Log("Not Receive Round MonsterStat");
				m_battleEnemyInfo[i].SetUpdateMonsterStat();
			}
			

			m_battleEnemyInfo[i].m_iObjType = 1;

            float logtime = TimeManager.realtimeSinceStartup;
            CharObj c = m_protoDataMgr.GetCharObj(m_battleEnemyInfo[i].heroElement.heroID);

            DBG.Log("GetEnemyObj End totalSec " + (c != null ? c.name : "") + " : " + (TimeManager.realtimeSinceStartup - logtime));

            // Without a CharObj prototype the enemy keeps its BaseObj data, but its BattleMgr slot
            // stays null.
            if ( c == null )
			{
				continue;
			}

            float logtime2 = TimeManager.realtimeSinceStartup;
			GameObject temp = Instantiate(c.gameObject, Vector3.zero, c.gameObject.transform.rotation) as GameObject;
            DBG.Log("Instantiate Enemy End totalSec " + c.name + " : " + (TimeManager.realtimeSinceStartup - logtime2));

            CharObj copy = temp.GetComponent<CharObj>();
			// Enemies are turned to a fixed 270 degree yaw after instantiation.
			copy.gameObject.transform.localRotation = Quaternion.Euler(0, 270, 0);
			RuntimeAnimAdder rAA = temp.gameObject.GetComponent<RuntimeAnimAdder>();
			copy.baseObj = m_battleEnemyInfo[i];
            // Animation clips load from a folder named after the prefab unless aniPath overrides
            // it, and the path is under monster or Player depending on the char type.
            string spath = c.gameObject.name;
            if (!string.IsNullOrEmpty(copy.aniPath))
                spath = copy.aniPath;

            if ( copy.baseObj.IsCharType() == eCharType.Monster )
			    copy.animNameList = rAA.AddClipsFromResources("Characters/monster/" + spath, spath);
            else
                copy.animNameList = rAA.AddClipsFromResources("Characters/Player/" + spath, spath);

            // Only non-dummy enemies get their own HP and buff widgets under the HUD canvases.
            // Dummies take their race from slot 0, so slot 0 must already be built when a dummy
            // appears at a later index.
            if (!copy.bDummyMon)
			{
				float logtime4 = TimeManager.realtimeSinceStartup;
                HudMgr hudMgr = Instantiate(BattleMgr.s_Instance.hudText.gameObject).GetComponent<HudMgr>();
				hudMgr.gameObject.transform.SetParent(BattleMgr.s_Instance.hudHpCanvas.gameObject.transform);
				hudMgr.gameObject.transform.localPosition = Vector3.zero;
				hudMgr.gameObject.transform.localScale = Vector3.one;
				hudMgr.charObj = copy;
				copy.myHud = hudMgr;

				BuffMgr buffMgr = Instantiate(BattleMgr.s_Instance.buffMgr.gameObject).GetComponent<BuffMgr>();
				buffMgr.gameObject.transform.SetParent(BattleMgr.s_Instance.hudBuffCanvas.gameObject.transform);
				buffMgr.gameObject.transform.localPosition = Vector3.zero;
				buffMgr.gameObject.transform.localScale = Vector3.one;
				buffMgr.charObj = copy;
				copy.myBuff = buffMgr;

				DBG.Log("HudMgr BuffMgr Enemy End totalSec " + c.name + " : " + (TimeManager.realtimeSinceStartup - logtime4));
			}
			else
			{
				m_battleEnemyInfo[i].m_eHeroRace = m_battleEnemyInfo[0].m_eHeroRace;
			}


			

			// Spawned enemies start inactive in BattleMgr, and their activation is left to other
			// code.
			BattleMgr.s_Instance.m_EnemyCharInfo[i] = copy;
			BattleMgr.s_Instance.m_EnemyCharInfo[i].gameObject.SetActive(false);

            DBG.Log("SetServerToBattleEnemyInfo End totalSec " + copy.name + " : " + (TimeManager.realtimeSinceStartup - logtime3));
        }
	}
	

	/// <summary>
	/// Same flow as SetServerToBattleEnemyInfo, without the hero story hp and level rules, and with
	/// stats always worked out locally by SetUpdateMonsterStat. Spawned enemies are also reparented
	/// under BattleMgr.globalParent when it is set.
	/// </summary>
	public void SetBattleEnemyInfo(int roundCnt = -1)
	{
		m_battleEnemyInfo = new BaseObj[m_monsterVnum.Length];
		BattleMgr.s_Instance.m_EnemyCharInfo = new CharObj[m_monsterVnum.Length];
		for (int i = 0; i < m_monsterVnum.Length; i++)
		{
			if (m_monsterVnum[i] == 0)
				continue;



			m_battleEnemyInfo[i] = new BaseObj(m_monsterVnum[i]);

			if (roundCnt > -1)
			{
				m_battleEnemyInfo[i].m_iGrade = s_Instance.stageInfo.GetNowRoundData(roundCnt).enemyGrade[i];
				m_battleEnemyInfo[i].m_iUpgrade = m_battleEnemyInfo[i].m_iGrade;
				m_battleEnemyInfo[i].m_iHeroLevel = s_Instance.stageInfo.GetNowRoundData(roundCnt).enemyLevel[i];
				m_battleEnemyInfo[i].m_fBigger = s_Instance.stageInfo.GetNowRoundData(roundCnt).enemyBig[i];
				m_battleEnemyInfo[i].m_fHpRatio = s_Instance.stageInfo.GetNowRoundData(roundCnt).enemyHp[i];

				if (s_Instance.stageInfo.GetNowRoundData(roundCnt).iBossSlot > 0 && i == s_Instance.stageInfo.GetNowRoundData(roundCnt).iBossSlot - 1)
				{
					
					m_battleEnemyInfo[i].m_bBoss = true;

				}

				if (m_monsterVnum[i] < 3000)
				{
					int level = m_battleEnemyInfo[i].m_iHeroLevel;
					for (int j = 0; j < 5; j++)
					{
						for (int k = 0; k < m_battleEnemyInfo[i].skillSlot[j].m_arrSkillReqLevel.Count; k++)
						{
							int nextLevel = m_battleEnemyInfo[i].skillSlot[j].m_arrSkillReqLevel[k];
							if (nextLevel > level)
							{
								m_battleEnemyInfo[i].skillSlot[j].m_iLevel = k - 1;
								break;
							}
						}
					}
				}
				else if (m_monsterVnum[i] >= 4001 && m_monsterVnum[i] <= 4005)
				{
					int level = m_battleEnemyInfo[i].m_iHeroLevel;
					for (int k = 0; k < m_protoDataMgr.skillLevelElementDic[1].skillReqLevel.Count; k++)
					{
						int nextLevel = m_protoDataMgr.skillLevelElementDic[1].skillReqLevel[k];
						if (nextLevel > level)
						{
							m_battleEnemyInfo[i].skillSlot[1].m_iLevel = k-1;
							break;
						}
					}
				}
			}
			else
			{
				m_battleEnemyInfo[i].m_iGrade = 1;
				m_battleEnemyInfo[i].m_iUpgrade = 1;
				m_battleEnemyInfo[i].m_iHeroLevel = 1;
			}

			m_battleEnemyInfo[i].SetUpdateMonsterStat();
			m_battleEnemyInfo[i].m_iObjType = 1;

			CharObj c = m_protoDataMgr.GetCharObj( m_battleEnemyInfo[i].heroElement.heroID );

			if ( c == null )
			{
				continue;
			}

			GameObject temp = Instantiate(c.gameObject, Vector3.zero, c.gameObject.transform.rotation) as GameObject;
			CharObj copy = temp.GetComponent<CharObj>();
			copy.gameObject.transform.localRotation = Quaternion.Euler(0, 270, 0);
			RuntimeAnimAdder rAA = temp.gameObject.GetComponent<RuntimeAnimAdder>();
			copy.baseObj = m_battleEnemyInfo[i];
			string spath = c.gameObject.name;
			if (!string.IsNullOrEmpty(copy.aniPath))
				spath = copy.aniPath;

			if ( copy.baseObj.IsCharType() == eCharType.Monster )
				copy.animNameList = rAA.AddClipsFromResources("Characters/monster/" + spath, spath);
			else
				copy.animNameList = rAA.AddClipsFromResources("Characters/Player/" + spath, spath);

			if (!copy.bDummyMon)
			{
				HudMgr hudMgr = Instantiate(BattleMgr.s_Instance.hudText.gameObject).GetComponent<HudMgr>();
				hudMgr.gameObject.transform.SetParent(BattleMgr.s_Instance.hudHpCanvas.gameObject.transform);
				hudMgr.gameObject.transform.localPosition = Vector3.zero;
				hudMgr.gameObject.transform.localScale = Vector3.one;
				hudMgr.charObj = copy;
				copy.myHud = hudMgr;


				BuffMgr buffMgr = Instantiate(BattleMgr.s_Instance.buffMgr.gameObject).GetComponent<BuffMgr>();
				buffMgr.gameObject.transform.SetParent(BattleMgr.s_Instance.hudBuffCanvas.gameObject.transform);
				buffMgr.gameObject.transform.localPosition = Vector3.zero;
				buffMgr.gameObject.transform.localScale = Vector3.one;
				buffMgr.charObj = copy;
				copy.myBuff = buffMgr;
			}
			else
			{
				m_battleEnemyInfo[i].m_eHeroRace = m_battleEnemyInfo[0].m_eHeroRace;
			}


			BattleMgr.s_Instance.m_EnemyCharInfo[i] = copy;
			BattleMgr.s_Instance.m_EnemyCharInfo[i].gameObject.SetActive(false);
			if (BattleMgr.s_Instance.globalParent != null)
				BattleMgr.s_Instance.m_EnemyCharInfo[i].gameObject.transform.SetParent(BattleMgr.s_Instance.globalParent.transform);
		}
	}
	
	/// <summary>
	/// Finds the partner whose Id matches, skipping null entries and entries with Id or Rank 0. It
	/// returns null and leaves m_battleEnemyInfo unchanged if there is no match. Otherwise it fills
	/// enemy slots from the partner's hero list and returns the partner. No CharObj objects are
	/// spawned here.
	/// </summary>
	public ArenaSystem.Arena SetServerToArenaEnemyInfo(long partnerID)
	{
		ArenaSystem.Arena enemyInfo = null;
		for(int i=0; i< s_Instance.m_ArenaPartner.Count; i++)
		{
			if (s_Instance.m_ArenaPartner[i] == null || s_Instance.m_ArenaPartner[i].Id == 0 || s_Instance.m_ArenaPartner[i].Rank == 0)
				continue;

			if (s_Instance.m_ArenaPartner[i].Id == partnerID)
			{
				enemyInfo = s_Instance.m_ArenaPartner[i];
				break;
			}
		}

		if(enemyInfo == null)
		{
			DBG.LogError("Not found partner info!!");
			return enemyInfo;
		}

		// The array is sized from m_monsterVnum, so every LocNo in the hero list must be a valid
		// index into it; slots with no listed hero stay null.
		m_battleEnemyInfo = new BaseObj[m_monsterVnum.Length];
		for (int i = 0; i < enemyInfo.heroList.Count; i++)
		{
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo] = new BaseObj(enemyInfo.heroList[i].HeroId);
			ArenaSystem.ArenaHero heroData = enemyInfo.heroList[i];
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].m_iGrade = heroData.HeroGrade;
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].m_iUpgrade = heroData.HeroUpGrade;
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].m_iHeroLevel = heroData.HeroLevel;
			// Skill levels are copied straight from the server data instead of being worked out
			// from required levels.
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].skillSlot[0].m_iLevel = heroData.HeroSkill0;
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].skillSlot[1].m_iLevel = heroData.HeroSkill1;
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].skillSlot[2].m_iLevel = heroData.HeroSkill2;
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].skillSlot[3].m_iLevel = heroData.HeroSkill3;
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].skillSlot[4].m_iLevel = heroData.HeroSkill4;
            List<ProtoAbility> statDataList = new List<ProtoAbility>();
			ProtoAbility monStat = new ProtoAbility();
			
			{
				monStat.Clear();
				monStat.AttackDamage = heroData.AttackDamage;
				monStat.AbilityPower = heroData.AbilityPower;
				// Server hit points are doubled for arena enemies; all other stats are copied as
				// given.
				monStat.HitPoint = heroData.HitPoint * 2;
				monStat.Armor = heroData.Armor;
				monStat.Resistance = heroData.Resistance;
				monStat.CriticalChance = heroData.CriticalChance;
				monStat.CriticalDamage = heroData.CriticalDamage;
				monStat.ArmorPenetration = heroData.ArmorPenetration;
				monStat.ResistReduction = heroData.ResistReduction;
				monStat.Dodge = heroData.Dodge;
				monStat.HPRecovery = heroData.HPRecovery;
				monStat.MPRecovery = heroData.MPRecovery;
				monStat.HPSteal = heroData.HPSteal;
				monStat.HPGrow = heroData.HPGrow;
				monStat.Hit = heroData.Hit;
				m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].SetServerUpdateCharStat(monStat);

			}
			// Object type 1 marks the entries as enemies, as in the other enemy setup methods.
			m_battleEnemyInfo[enemyInfo.heroList[i].LocNo].m_iObjType = 1;
		}
		return enemyInfo;
	}
	
	
}
