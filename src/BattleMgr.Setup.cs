/*
 * Prepares a battle scene before combat: it adjusts stage data for special scenes, sets the
 * camera, picks background renderers and HUD panels by stage type and run mode (bTest, bSimulation
 * or bLive), splits reward gold across enemies, loads the map texture and round label, spawns
 * heroes and enemies, then starts music and any dialogue. All of it reads and writes the shared
 * EpicTales.s_Instance singleton (stageInfo, m_battleHeroInfo, m_battleEnemyInfo, m_monsterVnum),
 * so the order of steps matters. Stage-data overrides run first, and the SetServerTo… calls fill
 * enemy info before the spawn loop reads it. Golden Islands stages also pre-roll five randomized
 * enemy blocks, and tutorial stages start the TutorialDesc coroutine, which shows two timed
 * messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// BattleMgr
/// </summary>
public partial class BattleMgr : MonoBehaviour
{
    //---------------------------------------------------------------
    // Battlemgr awake
    //---------------------------------------------------------------
    // 전투 초기화를 시작한다
    // 맵 셋팅
    //---------------------------------------------------------------
    void InitPlayerAwake()
    {
        // Every later step dereferences the singleton, so without it the method returns early and
        // leaves all battle fields untouched.
        if (EpicTales.s_Instance == null)
        {
            return;
        }
        // Start time that the closing DBG.Log subtracts to report how long the whole setup took.
        float fLogBattleTimer = TimeManager.realtimeSinceStartup;

        //속도설정
        if (SceneDefine.IsScene("TutorialScene") && EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            // Only the tutorial scene with a tutorial stage type gets this reset: speed 0, stage
            // info overwritten with SetStageInfo(0, 1) and tutorial heroes loaded. This must run
            // before the hero spawn loop below reads m_battleHeroInfo.
            m_iSpeedBattle = 0;
            EpicTales.s_Instance.stageInfo.SetStageInfo(0, 1);
            EpicTales.s_Instance.SetTutorialBattleHeroInfo();
        }

        //결투장 카메라 위치 조정.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena || EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
        {
            // Arena and HeroStory share one fixed camera pose. It is copied into cameraPos and
            // cameraRot so those fields match the pose just set.
            Camera.main.transform.localPosition = new Vector3(0.0f, 7.84f, -17.86f);
            Camera.main.transform.localRotation = Quaternion.Euler(22.53f, 0.0f, 0.0f);
            cameraPos = Camera.main.transform.localPosition;
            cameraRot = Camera.main.transform.localRotation;
        }

        //갱신된 스테이지 아이디를 가져온다
        if (SceneDefine.IsScene("AbyssScene") && EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            // In the Abyss scene, a tutorial-typed stage is overwritten with fixed ids before any
            // later code reads stageInfo.
            EpicTales.s_Instance.stageInfo.SetStageInfo(6001,60010001);
        }
        
        if (SceneDefine.IsScene("TestScene_infinite") && EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            // In the infinite test scene, a tutorial-typed stage is rebuilt from the Golden
            // Islands table entry keyed 7001.
            EpicTales.s_Instance.stageInfo.SetStageInfo(EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[7001]);
        }
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
        {
            // Abyss battles reset the time scale to normal speed before the dragon effects are
            // created.
            Time.timeScale = 1.0f;
            // The first enemy id of the current round picks the dragon effect prefabs. Only ids
            // 4001 to 4005 have names here; any other id leaves strDragon empty.
            int abyssDragon = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID[0];
            string strDragon = string.Empty;
            if (4001 == abyssDragon)
            {
                strDragon = "4001_EarthDragon_skill_final";
            }
            else if (4002 == abyssDragon)
            {
                strDragon = "4002_GoldDragon_skill_final";
            }
            else if (4003 == abyssDragon)
            {
                strDragon = "4003_PheonixDragon_skill_final";
            }
            else if (4004 == abyssDragon)
            {
                strDragon = "4004_WaterDragon_skill_final";
            }
            else if (4005 == abyssDragon)
            {
                strDragon = "4005_BoneDragon_skill_final";
            }
      
            GameObject loadResources = BundleResources.Load<GameObject>("Prefabs/Battle/" + strDragon) as GameObject;
            // The skill effect is created at (1000, 0, 0) rather than at a spawn point.
            GameObject dragonFinallAttack = Instantiate(loadResources, new Vector3(1000.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

            // strDragon is cleared and rebuilt from the same id to pick the matching start effect.
            strDragon = string.Empty;
            if (4001 == abyssDragon)
            {
                strDragon = "4001_EarthDragon_start";
            }
            else if (4002 == abyssDragon)
            {
                strDragon = "4002_GoldDragon_start";
            }
            else if (4003 == abyssDragon)
            {
                strDragon = "4003_PheonixDragon_start";
            }
            else if (4004 == abyssDragon)
            {
                strDragon = "4004_WaterDragon_start";
            }
            else if (4005 == abyssDragon)
            {
                strDragon = "4005_BoneDragon_start";
            }
            
            loadResources = BundleResources.Load<GameObject>("Prefabs/Battle/" + strDragon) as GameObject;
            GameObject dragonStart = Instantiate(loadResources, new Vector3(1000.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

            // Abyss turns the parent of the victory points 90 degrees about Y.
            victoryPoints[0].transform.parent.localRotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
        }

        // All mode-specific gauges and the kill counter start hidden; the bTest branch re-enables
        // only the one its stage type needs.
        abyssGage.gameObject.SetActive(false);
        arenaGage.gameObject.SetActive(false);
        killCountInfo.SetActive(false);

        // In test mode each stage type disables the unused planes under TestStageMap and adds the
        // remaining plane's renderer to rendBg. rendBg later receives the map texture, so each
        // branch decides which surface shows the map.
        if (bTest)
        {
            // 이스테이지 정보를 여기서 가져온다. 던전 불러져 오기 테스트용
            // 이스테이지 정보를여기서 가져온다. 라운드 정보 세팅 테스트용
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
            {
                // GameObject.Find and FindChild look up by name, so the scene must contain
                // TestStageMap with these child names or the chained calls throw.
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("arena_Plane").gameObject.SetActive(false);
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("BG_Plane").gameObject.SetActive(false);
                rendBg.Add(GameObject.Find("TestStageMap").gameObject.transform.FindChild("dungeon_Plane").GetComponentInChildren<Renderer>());
                // The camera coroutine is started by its string name, so renaming
                // DungeonCameraMove needs this string changed too.
                StartCoroutine("DungeonCameraMove");
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
            {
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("arena_Plane").gameObject.SetActive(false);
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("dungeon_Plane").gameObject.SetActive(false);
                rendBg.Add(GameObject.Find("TestStageMap").gameObject.transform.FindChild("BG_Plane").GetComponentInChildren<Renderer>());
                StartCoroutine("DungeonCameraMove");
                // Adventure battles with iBattleType 2 or higher hide the whole box-count panel by
                // deactivating the text's parent.
                if (EpicTales.s_Instance.stageInfo.iBattleType >= 2)
                {
                    mt_BoxCntText.gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
            {
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("BG_Plane").gameObject.SetActive(false);
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("dungeon_Plane").gameObject.SetActive(false);
                rendBg.Add(GameObject.Find("TestStageMap").gameObject.transform.FindChild("arena_Plane").GetComponentInChildren<Renderer>());
                goodsInfo.SetActive(false);
                mt_PauseMsg.gameObject.SetActive(false);
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
            {
                // Arena re-enables the arena gauge that was hidden above, then hides the goods,
                // round and pause UI.
                arenaGage.gameObject.SetActive(true);
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("BG_Plane").gameObject.SetActive(false);
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("dungeon_Plane").gameObject.SetActive(false);
                rendBg.Add(GameObject.Find("TestStageMap").gameObject.transform.FindChild("arena_Plane").GetComponentInChildren<Renderer>());
                goodsInfo.SetActive(false);
                roundInfo.SetActive(false);
                mt_PauseMsg.gameObject.SetActive(false);
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
            {
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("arena_Plane").gameObject.SetActive(false);
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("dungeon_Plane").gameObject.SetActive(false);
                rendBg.Add(GameObject.Find("TestStageMap").gameObject.transform.FindChild("BG_Plane").GetComponentInChildren<Renderer>());
                StartCoroutine("DungeonCameraMove");
                roundInfo.SetActive(false);
                goodsInfo.SetActive(false);
                btnInfo.SetActive(false);
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
            {
                // Abyss gets a 30-second ready time and its own gauge. The background renderer and
                // abyssBg come from AbyssStageMap instead of TestStageMap, and the texture loop
                // below skips Abyss, so this renderer keeps its own material.
                m_fReadyTime = 30.0f;
                abyssGage.gameObject.SetActive(true);
                rendBg.Add(GameObject.Find("AbyssStageMap").gameObject.transform.FindChild("abyss").GetComponentInChildren<Renderer>());
                abyssBg = GameObject.Find("AbyssStageMap").gameObject.transform.FindChild("Abyss_BG").gameObject;
                goodsInfo.SetActive(false);
                roundInfo.SetActive(false);
                mt_PauseMsg.gameObject.SetActive(false);
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
            {
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("arena_Plane").gameObject.SetActive(false);
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("BG_Plane").gameObject.SetActive(false);
                // Golden Islands keeps dungeon_Plane as goldenIslandBg1, swaps the gold and wave
                // UI for the kill counter, and only then calls SetUpGoldenIsland.
                goldenIslandBg1 = GameObject.Find("TestStageMap").gameObject.transform.FindChild("dungeon_Plane").gameObject;
                goldInfo.SetActive(false);
                killCountInfo.SetActive(true);

                mt_waveText.gameObject.SetActive(false);
                m_waveTextBg.gameObject.SetActive(false);
                rendBg.Add(goldenIslandBg1.GetComponentInChildren<Renderer>());
                SetUpGoldenIsland();
                StartCoroutine("DungeonCameraMove");
            }
            else
            {
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("arena_Plane").gameObject.SetActive(false);
                GameObject.Find("TestStageMap").gameObject.transform.FindChild("dungeon_Plane").gameObject.SetActive(false);
                rendBg.Add(GameObject.Find("TestStageMap").gameObject.transform.FindChild("BG_Plane").GetComponentInChildren<Renderer>());
            }

            // Each paid-buff icon mirrors its flag on the singleton; this only happens on the test
            // path.
            if (EpicTales.s_Instance.PaidBuff.IncHp)
            {
                paidBuffIncHpObj.SetActive(true);
            }
            else
            {
                paidBuffIncHpObj.SetActive(false);
            }

            if (EpicTales.s_Instance.PaidBuff.IncAttackPower)
            {
                paidBuffIncAtkObj.SetActive(true);
            }
            else
            {
                paidBuffIncAtkObj.SetActive(false);
            }

            if (EpicTales.s_Instance.PaidBuff.IncDefPower)
            {
                paidBuffIncDefObj.SetActive(true);
            }
            else
            {
                paidBuffIncDefObj.SetActive(false);
            }

            if (EpicTales.s_Instance.PaidBuff.AutoCritical)
            {
                paidBuffAutoFinal.SetActive(true);
            }
            else
            {
                paidBuffAutoFinal.SetActive(false);
            }
        }
        else if (bSimulation)
        {
            // 이스테이지 정보를 여기서 가져온다. 시뮬레이션 테스트용
            GameObject.Find("TestStageMap").gameObject.transform.FindChild("arena_Plane").gameObject.SetActive(false);
            // Simulation always uses the plain BG_Plane background, whatever the stage type.
            GameObject.Find("TestStageMap").gameObject.transform.FindChild("dungeon_Plane").gameObject.SetActive(false);
            rendBg.Add(GameObject.Find("TestStageMap").gameObject.transform.FindChild("BG_Plane").GetComponentInChildren<Renderer>());
        }
        else
        {
            // 실전 투입
            rendBg.Add(GameObject.Find("StageMap").gameObject.transform.FindChild("BG_Plane").GetComponentInChildren<Renderer>());
        }

        
        // For Dungeon, Adventure and tutorial, iRewardGold is split evenly over every nonzero
        // enemy id in every round, and the remainder goes to iMonLastGold. For example, 100 gold
        // over 7 enemies gives iMonGold 14 and iMonLastGold 14 + 2 = 16. With no enemies,
        // totalCount stays 0, the division is skipped, and both fields keep their old values.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon || EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure || EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            int totalCount = 0;
            for (int i = 0; i < EpicTales.s_Instance.stageInfo.roundInfo.Count; i++)
            {
                for (int ii = 0; ii < EpicTales.s_Instance.stageInfo.roundInfo[i].enemyID.Count; ii++)
                {
                    if (EpicTales.s_Instance.stageInfo.roundInfo[i].enemyID[ii] != 0)
                    {
                        totalCount++;
                    }
                }
            }
            if (totalCount > 0)
            {
                iMonGold = (int)EpicTales.s_Instance.stageInfo.iRewardGold / totalCount;
                iMonLastGold = iMonGold + (EpicTales.s_Instance.stageInfo.iRewardGold % totalCount);
            }
            // totalCount is reused to count only the current round's nonzero ids. That count
            // becomes iTotalMonster, and the dead counter restarts at 0.
            totalCount = 0;
            // roundInfo is indexed directly by roundCount here, so roundCount must be within the
            // round list.
            for (int ii = 0; ii < EpicTales.s_Instance.stageInfo.roundInfo[roundCount].enemyID.Count; ii++)
            {
                if (EpicTales.s_Instance.stageInfo.roundInfo[roundCount].enemyID[ii] != 0)
                {
                    totalCount++;
                }
            }
            iTotalMonster = totalCount;
            iDaedMonster = 0;
        }
        
        // 이스테이지 정보를 여기서 가져온다. 테스트용
        string path = string.Empty;
        // Each mode next sets the map texture path, the round label and fRoundTime. Simulation
        // uses a fixed grassland map, a "ROUND n/1" label and a round time of 9000.
        if (bSimulation)
        {
            EpicTales.s_Instance.SetBattleEnemyInfo(-1);
            path = MapPath + "Battlemap/" + "grassland01";
            mt_RoundText.text = "ROUND " + (roundCount + 1) + "/" + 1;
            fRoundTime = 9000;
        }
        else if (bTest)
        {
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
            {
                path = MapPath + EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).sBgName;
                
                // Arena labels the round with translation 9 and sizes m_monsterVnum to 9 slots. It
                // fills enemy info from the server by partner id, and the returned character list
                // initializes the arena gauge.
                mt_RoundText.text = Translation.GetStr(9);

                EpicTales.s_Instance.m_monsterVnum = new int[9];

                var characterList = EpicTales.s_Instance.SetServerToArenaEnemyInfo(EpicTales.s_Instance.stageInfo.arenaPartnerID);

                fRoundTime = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).fRoundTime;

                arenaGage.InitArenaGage(characterList);
            }
            else if (EpicTales.s_Instance.stageInfo.stageType ==  eStageType.GoldenIslands)
            {
                // With no round data, Golden Islands falls back to a fixed dungeon map. fRoundTime
                // below reads roundInfo[0] only when it exists.
                if (EpicTales.s_Instance.stageInfo.roundInfo.Count > 0)
                {
                    // roundInfo[0] supplies the map name whenever a round exists, regardless of
                    // roundCount.
                    path = MapPath + EpicTales.s_Instance.stageInfo.roundInfo[0].sBgName;
                }
                else
                {
                    path = MapPath + "Battlemap2/" + "dungeon02";                    
                }
                
                // Golden Islands shows the stage name instead of a round counter.
                mt_RoundText.text = EpicTales.s_Instance.stageInfo.stageName;
                if (EpicTales.s_Instance.stageInfo.roundInfo.Count > 0)
                {
                    fRoundTime = EpicTales.s_Instance.stageInfo.roundInfo[0].fRoundTime;
                }
                // daedMonsterCount is set to 7 here and to no other value in this method.
                daedMonsterCount = 7;
            }
            else
            {
                // Non-tutorial test stages take map, label, enemies and round time from the
                // current round's data; tutorial falls to the fixed values in the else below.
                if (EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
                {
                    path = MapPath + EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).sBgName;
                    if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
                    {
                        // Dungeon labels come from the dungeon table entry for iMapIdx, translated
                        // through its MapNameID.
                        mt_RoundText.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].MapNameID);
                    }
                    else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
                    {
                        // HeroStory shows translation 367 followed by iStageNum % 400100; for
                        // example, iStageNum 400103 displays 3.
                        mt_RoundText.text = string.Format(Translation.GetStr(367) + "{0}", (EpicTales.s_Instance.stageInfo.iStageNum % 400100));
                    }
                    else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
                    {
                        // 101003 (1부 2장 3스테이지) 이런 방식으로 사용 중이네요.
                        int iAct = EpicTales.s_Instance.stageInfo.iMapIdx % 100;
                        // iAct takes the last two digits of iMapIdx, and iRound is the remainder
                        // of iStageIdx over iMapIdx × 100. With iMapIdx 1010 and iStageIdx 101003,
                        // iAct = 10 and iRound = 101003 % 101000 = 3, so round 0 of 3 reads "ACT
                        // 10-3 ROUND 1/3".
                        int iRound = EpicTales.s_Instance.stageInfo.iStageIdx % (EpicTales.s_Instance.stageInfo.iMapIdx * 100);
                        mt_RoundText.text =string.Format("ACT {0}-{1} ROUND {2}/{3}"
                            , iAct, iRound, (roundCount + 1), EpicTales.s_Instance.stageInfo.roundInfo.Count);
                    }
                    else
                    {
                        // Other stage types show a 1-based round number out of the total round
                        // count.
                        mt_RoundText.text = "ROUND " + (roundCount + 1) + "/" + EpicTales.s_Instance.stageInfo.roundInfo.Count;
                    }

                    // A HeroStory opponent with nonzero OwnerId and Id gets a 9-slot array filled
                    // from server data. Otherwise m_monsterVnum copies the current round's enemy
                    // ids one-for-one, including zeros, before SetServerToBattleEnemyInfo builds
                    // enemy info from them.
                    if(EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory &&
                        EpicTales.s_Instance.m_ArenaHeroStory != null &&
                        EpicTales.s_Instance.m_ArenaHeroStory.OwnerId != 0 &&
                        EpicTales.s_Instance.m_ArenaHeroStory.Id != 0)
                    {
                        EpicTales.s_Instance.m_monsterVnum = new int[9];
                        EpicTales.s_Instance.SetServerToHeroStoryEnemyInfo();
                    }
                    else
                    {
                        EpicTales.s_Instance.m_monsterVnum = new int[EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID.Count];
                        for (int i = 0; i < EpicTales.s_Instance.m_monsterVnum.Length; i++)
                        {
                            EpicTales.s_Instance.m_monsterVnum[i] = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID[i];
                        }
                        EpicTales.s_Instance.SetServerToBattleEnemyInfo(roundCount);
                    }

                    // Round time is read after enemy setup, from the same current-round data.
                    fRoundTime = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).fRoundTime;

                    if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
                    {
                        // The Abyss gauge is bound to enemy slot 0, and its fury time comes from
                        // the abyss table at iMapIdx, indexed by iStageIdx.
                        abyssGage.obj = m_EnemyCharInfo[0];
                        fAbyssFuryTime = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].abyssAttrElement[EpicTales.s_Instance.stageInfo.iStageIdx].furyTime;
                        abyssGage.InitGage(fAbyssFuryTime);
                    }
                }
                else
                {
                    // The tutorial on the test path reuses the simulation's fixed grassland map,
                    // "ROUND n/1" label and 9000 round time.
                    EpicTales.s_Instance.SetBattleEnemyInfo(-1);
                    path = MapPath + "Battlemap/" + "grassland01";
                    mt_RoundText.text = "ROUND " + (roundCount + 1) + "/" + 1;
                    fRoundTime = 9000;
                }
            }
        }
        else if (bLive)
        {
            // Live battles always use current-round data, with no per-stage-type labels or server
            // opponents.
            path = MapPath + EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).sBgName;
            mt_RoundText.text = "ROUND " + (roundCount + 1) + "/" + EpicTales.s_Instance.stageInfo.roundInfo.Count;
            EpicTales.s_Instance.m_monsterVnum = new int[EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID.Count];
            for (int i = 0; i < EpicTales.s_Instance.m_monsterVnum.Length; i++)
            {
                EpicTales.s_Instance.m_monsterVnum[i] = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID[i];
            }
            EpicTales.s_Instance.SetServerToBattleEnemyInfo(roundCount);
            fRoundTime = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).fRoundTime;
        }
        // The same texture loaded from path is applied to every collected background renderer,
        // except in Abyss.
        if (EpicTales.s_Instance.stageInfo.stageType != eStageType.Abyss)
        {
            for (int i = 0; i < rendBg.Count; i++)
            {
                rendBg[i].material.mainTexture = BundleResources.Load<Texture>(path);
            }
        }
        mt_RoundText.gameObject.SetActive(true);

        // 아군 캐릭터 리스폰
        for (int i = 0; i < EpicTales.s_Instance.m_battleHeroInfo.Length; i++)
        {
            // Hero slots that are null or have a non-positive vnum are skipped, so m_HeroCharList
            // keeps gaps at the same indices as m_battleHeroInfo.
            if (EpicTales.s_Instance.m_battleHeroInfo[i] == null)
                continue;
            if (EpicTales.s_Instance.m_battleHeroInfo[i].m_iVnum <= 0)
                continue;

            // Heroes are spawned by hero id into slot i, and the slot index decides placement.
            CharObj characterObj = SpawnHeroCharObj(EpicTales.s_Instance.m_battleHeroInfo[i].heroElement.heroID, i);

            if (EpicTales.s_Instance != null && characterObj != null)
            {
                // Each active paid buff is cast on the new hero with the value 10f.
                if (EpicTales.s_Instance.PaidBuff.IncHp)
                    PaidIncHpBuff.CastBuffTo(10f, characterObj);

                if (EpicTales.s_Instance.PaidBuff.IncAttackPower)
                    PaidIncAttackPowerBuff.CastBuffTo(10f, characterObj);

                if (EpicTales.s_Instance.PaidBuff.IncDefPower)
                    PaidIncDefencePowerBuff.CastBuffTo(10f, characterObj);
            }
            if (characterObj != null)
            {
                    // Only successful spawns are stored, so a failed spawn leaves that
                    // m_HeroCharList slot unchanged.
                    m_HeroCharList[i] = characterObj;
            }
        }
        // 적 캐릭터 리스폰
        for (int i = 0; i < EpicTales.s_Instance.m_battleEnemyInfo.Length; i++)
        {
            // Golden Islands spawns no enemies in this loop; the break exits on the first pass.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
            {
                break;
            }

            // Enemy slots without info, with a non-positive vnum or with no hero element are
            // skipped.
            if (EpicTales.s_Instance.m_battleEnemyInfo[i] == null)
                continue;
            if (EpicTales.s_Instance.m_battleEnemyInfo[i].m_iVnum <= 0)
                continue;
            if (EpicTales.s_Instance.m_battleEnemyInfo[i].heroElement == null)
                continue;
            // Dungeon-type stages stop once i passes the number of dungeonEnemyPoints, because
            // slot i is placed at dungeonEnemyPoints[i].
            if ((EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon || EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure|| EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial) && i >= dungeonEnemyPoints.Count)
            {
                break;
            }

            CharObj baseObj = null;
            // Arena and server-backed HeroStory need a prototype CharObj to clone; a slot whose
            // hero id has none is skipped.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
            {
                baseObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(EpicTales.s_Instance.m_battleEnemyInfo[i].heroElement.heroID);
                if (baseObj == null)
                {
                    continue;
                }
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory && 
                EpicTales.s_Instance.m_ArenaHeroStory != null &&
                EpicTales.s_Instance.m_ArenaHeroStory.OwnerId != 0 &&
                EpicTales.s_Instance.m_ArenaHeroStory.Id != 0)
            {
                baseObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(EpicTales.s_Instance.m_battleEnemyInfo[i].heroElement.heroID);
                if (baseObj == null)
                {
                    continue;
                }
            }
            GameObject loadResources = null;
            if ((EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon || EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure || EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial))
            {
                // Dungeon types reuse pre-built m_EnemyCharInfo objects: each is moved to its
                // point, activated, registered in m_EnemyCharList and initialized.
                m_EnemyCharInfo[i].transform.position = dungeonEnemyPoints[i].transform.position;
                m_EnemyCharInfo[i].gameObject.SetActive(true);
                m_EnemyCharList[i] = m_EnemyCharInfo[i];
                m_EnemyCharList[i].InitCharacter();
            }
            else
            {
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
                {
                    loadResources = Instantiate(baseObj.gameObject, testEnemyPoints[i].transform.position, baseObj.gameObject.transform.rotation) as GameObject;
                }
                else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory &&
                EpicTales.s_Instance.m_ArenaHeroStory != null &&
                EpicTales.s_Instance.m_ArenaHeroStory.OwnerId != 0 &&
                EpicTales.s_Instance.m_ArenaHeroStory.Id != 0)
                {
                    loadResources = Instantiate(baseObj.gameObject, testEnemyPoints[i].transform.position, baseObj.gameObject.transform.rotation) as GameObject;
                }
                else
                {
                    if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
                    {
                        // Abyss moves every enemy to its abyss point but activates and registers
                        // only slots above 0. Slot 0 keeps its current active state and stays out
                        // of m_EnemyCharList.
                        m_EnemyCharInfo[i].transform.position = abyssEnemyPoints[i].transform.position;

                        if (i > 0)
                        {
                            m_EnemyCharInfo[i].gameObject.SetActive(true);
                            m_EnemyCharList[i] = m_EnemyCharInfo[i];
                            m_EnemyCharList[i].InitCharacter();
                        }

                        continue;
                    }

                    // Other stage types reuse the pre-built object at testEnemyPoints[i]; continue
                    // skips the clone setup below.
                    m_EnemyCharInfo[i].transform.position = testEnemyPoints[i].transform.position;
                    m_EnemyCharInfo[i].gameObject.SetActive(true);
                    m_EnemyCharList[i] = m_EnemyCharInfo[i];
                    m_EnemyCharList[i].InitCharacter();

                    continue;
                }

                { //< install resource on testEnemyPoint

                    // Only cloned Arena and HeroStory enemies reach here. Each clone is turned to
                    // 270 degrees about Y, registered in slot i and linked to its battle info. It
                    // then loads its animation clips from the monster or player folder, using
                    // aniPath in place of the prototype's name when set.
                    CharObj rhs = loadResources.GetComponent<CharObj>();
                    rhs.gameObject.transform.localRotation = Quaternion.Euler(0.0f, 270.0f, 0.0f);
                    RuntimeAnimAdder anim = loadResources.gameObject.GetComponent<RuntimeAnimAdder>();
                    m_EnemyCharList[i] = rhs;
                    rhs.baseObj = EpicTales.s_Instance.m_battleEnemyInfo[i];
                    string fbxName = baseObj.gameObject.name;
                    if (!string.IsNullOrEmpty(rhs.aniPath))
                        fbxName = rhs.aniPath;

                    if (rhs.baseObj.IsCharType() == eCharType.Monster)
                    {
                        rhs.animNameList = anim.AddClipsFromResources("Characters/monster/" + fbxName, fbxName);
                    }
                    else
                    {
                        rhs.animNameList = anim.AddClipsFromResources("Characters/Player/" + fbxName, fbxName);
                    }
                    // InitCharacter runs after the animation list is filled.
                    rhs.InitCharacter();
                    // A HUD clone goes under hudHpCanvas with zero local offset and unit scale,
                    // and is linked both ways with the character.
                    HudMgr hudInfo = Instantiate<GameObject>(hudText.gameObject).GetComponent<HudMgr>();
                    hudInfo.gameObject.transform.SetParent(hudHpCanvas.gameObject.transform);
                    hudInfo.gameObject.transform.localPosition = Vector3.zero;
                    hudInfo.gameObject.transform.localScale = Vector3.one;
                    hudInfo.charObj = rhs;
                    rhs.myHud = hudInfo;

                    // A buff display is cloned the same way under hudBuffCanvas and linked both
                    // ways.
                    BuffMgr buffInfo = Instantiate<GameObject>(buffMgr.gameObject).GetComponent<BuffMgr>();
                    buffInfo.gameObject.transform.SetParent(hudBuffCanvas.gameObject.transform);
                    buffInfo.gameObject.transform.localPosition = Vector3.zero;
                    buffInfo.gameObject.transform.localScale = Vector3.one;
                    buffInfo.charObj = rhs;
                    rhs.myBuff = buffInfo;
                }
            }
        }
        // Background music is chosen by stage type and played looped, with BATTLE_BGM for any type
        // not listed.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayBgm((int)AUDIO_BGM.DUNGEON_BGM, true);
        }
        else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayBgm((int)AUDIO_BGM.BOSS_BGM, true);
        }
        else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayBgm((int)AUDIO_BGM.HERO_STORY_BGM, true);
        }
        else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayBgm((int)AUDIO_BGM.ABYSS_BGM, true);
        }
        else
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayBgm((int)AUDIO_BGM.BATTLE_BGM, true);
        }

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            // Tutorial stages load dialogue 1 and start the timed TutorialDesc messages by name.
            EpicTales.s_Instance.tutorialMgr.SetDialogueData(1);
            StartCoroutine("TutorialDesc");
        }

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
        {
            // Adventure dialogue runs only on a stage never cleared (ClearCount 0), and only if a
            // dialogue entry is keyed by the same iStageIdx.
            if (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(EpicTales.s_Instance.stageInfo.iMapIdx))
            {
                if (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx).ClearCount == 0)
                {
                    if (EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic.ContainsKey(EpicTales.s_Instance.stageInfo.iStageIdx))
                    {
                        EpicTales.s_Instance.tutorialMgr.SetDialogueData(EpicTales.s_Instance.stageInfo.iStageIdx);
                    }
                }
            }
        }

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
        {
            // Golden Islands pre-rolls five blocks, each holding 7 distinct normal enemy ids from
            // round 0's list and 3 distinct point-monster ids. Picks repeat until they are nonzero
            // and not yet in the block, so each source list needs at least that many distinct
            // nonzero ids for its loop to finish.
            GoldenIslandElement goldenIslandElement = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[EpicTales.s_Instance.stageInfo.iMapIdx];
            
            for (int stageIndex = 0; stageIndex < 5; ++stageIndex)
            {
                // Blocks are appended rather than replaced, so normMobBlcok[stageIndex] is the new
                // block only if the list starts empty.
                normMobBlcok.Add(new List<int>());
                var normMobBlock = normMobBlcok[stageIndex];
                for (int enemyIndex = 0; enemyIndex < 7; ++enemyIndex)
                {
                    int resultEnemyID = 0;
                    while (resultEnemyID == 0 || normMobBlock.Contains(resultEnemyID))
                    {
                        resultEnemyID = goldenIslandElement.stageElement.roundElement[0].EnemyIDList[UnityEngine.Random.Range(0, goldenIslandElement.stageElement.roundElement[0].EnemyIDList.Count)];
                    }
                    normMobBlock.Add(resultEnemyID);
                }

                pointMobBlock.Add(new List<int>());
                // The normMobBlock variable is reused to fill the point-monster block for the same
                // stage index.
                normMobBlock = pointMobBlock[stageIndex];
                for (int enemyIndex = 0; enemyIndex < 3; ++enemyIndex)
                {
                    int resultEnemyID = 0;
                    while (resultEnemyID == 0 || normMobBlock.Contains(resultEnemyID))
                    {
                        resultEnemyID = goldenIslandElement.pointMonsterData.EnemyIDList[UnityEngine.Random.Range(0, goldenIslandElement.pointMonsterData.EnemyIDList.Count)];
                    }
                    normMobBlock.Add(resultEnemyID);
                }
            }
            // CachingGoldenIslandsCharObj runs after all five blocks are filled.
            CachingGoldenIslandsCharObj();
        }
        // Logs the elapsed seconds since the start-time reading taken at entry.
        DBG.Log("InitPlayerAwake End totalSec : " + (TimeManager.realtimeSinceStartup - fLogBattleTimer));
    }

    /// <summary>
    /// Shows the tutorial frame with translation 379 for two seconds after a half-second delay,
    /// then with translation 380 for two seconds, then hides it; SetText gets 0.5f each time.
    /// </summary>
    private IEnumerator TutorialDesc()
    {
        yield return new WaitForSeconds(0.5f);
        tutorialFrame.SetText(Translation.GetStr(379), 0.5f);
        tutorialFrame.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        tutorialFrame.gameObject.SetActive(false);
        tutorialFrame.SetText(Translation.GetStr(380), 0.5f);
        tutorialFrame.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        tutorialFrame.gameObject.SetActive(false);
    }
}
