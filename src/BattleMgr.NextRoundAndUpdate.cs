/*
 * Runs a battle scene from round to round and frame to frame. NextRoundPlayerAwake resets the
 * camera and spawn anchors, loads the next round's enemies and background, puts the heroes back in
 * place and starts CoFadeOut. CoFadeOut fades the screen in and then starts camera movement,
 * tutorial steps and CoReady. Each frame, Update handles the Escape key, refreshes the repeat
 * counter and round clock in ProcessUIUpdate, advances the state machine in CheckGameState, ticks
 * registered passives and spawns queued monsters. CheckGameState shares m_GameState, fRoundTime
 * and m_fReadyTime with the UI code and chooses between game over, round end and stage end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Locus.NetMessage;

public partial class BattleMgr : MonoBehaviour
{
    /// <summary>
    /// Prepares the scene for the round at roundCount, which must be a valid index into roundInfo
    /// because every stage lookup below indexes with it. The mode flags are tested in the order
    /// bSimulation, bTest, bLive, so only the first flag that is set chooses the background, round
    /// caption, enemy list and fRoundTime. It ends by starting CoFadeOut, which in turn starts
    /// CoReady.
    /// </summary>
    private void NextRoundPlayerAwake()
    {
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon
            || EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure
            || EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial
            || EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
        {
            // StopCoroutine with a string only stops coroutines started with the same string name,
            // which matches how CoFadeOut starts DungeonCameraMove. Stopping it first means it
            // cannot keep moving the camera after the reset below.
            StopCoroutine("DungeonCameraMove");
           
            // Only the x axis is reset; y and z keep their values. movePos gets the same point, so
            // the next camera pan starts from x = 0 rather than from where the previous round
            // ended.
            cameraPos = new Vector3(0, cameraPos.y, cameraPos.z);
            movePos = cameraPos;
            Camera.main.transform.position = cameraPos;
            
            // The victory, enemy and box anchors go back to fixed x positions (the enemy parent to
            // 12, the box to 6.49), again keeping their y and z, so each round starts from the
            // same layout.
            victoryPoints[0].transform.parent.position = new Vector3(0, victoryPoints[0].transform.parent.position.y, victoryPoints[0].transform.parent.position.z);

            EpicTales.s_Instance.transform.position = Vector3.zero;
            dungeonEnemyPoints[0].transform.parent.position = new Vector3(12f, dungeonEnemyPoints[0].transform.parent.position.y, dungeonEnemyPoints[0].transform.parent.position.z);
            boxObj.transform.position = new Vector3(6.49f, boxObj.transform.position.y, boxObj.transform.position.z);

            // iTotalMonster counts only non-zero enemy IDs, so IDs {101, 0, 205, 0} give 2, and
            // iDaedMonster restarts at zero. GoldenIslands skips this count and keeps its own
            // counters. CheckGameState holds back the clear of camera-moving Dungeon and Adventure
            // rounds while iTotalMonster is positive.
            int count = 0;
            if (EpicTales.s_Instance.stageInfo.stageType != eStageType.GoldenIslands)
            {
                for (int i = 0; i < EpicTales.s_Instance.stageInfo.roundInfo[roundCount].enemyID.Count; i++)
                {
                    if (EpicTales.s_Instance.stageInfo.roundInfo[roundCount].enemyID[i] != 0)
                    {
                        count++;
                    }
                }

                iTotalMonster = count;
                iDaedMonster = 0;
            }
        }

        string bgName = string.Empty;

        // Simulation ignores the stage data: it uses a fixed castle map, a one-round caption and a
        // 9000-second clock.
        if (bSimulation)
        {
            bgName = "Battlemap/castle_inside";
            mt_RoundText.text = string.Format("ROUND {0}/{1}", roundCount + 1, 1);

            fRoundTime = 9000f;
        }
        else if (bTest)
        {
            // GoldenIslands in test mode only resets its wave counters. bgName stays unset here,
            // and the background texture step below is skipped for this stage type anyway.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
            {
                daedMonsterCount = 7;
                goldenIslandWaveClear = false;
                huddleDepth = 0;
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.None)
            {
                bgName = "BattleMap/CaveOfDestiny/cave02_normal";
                mt_RoundText.text = string.Format("ROUND {0}/{1}", roundCount + 1, 1);

                fRoundTime = 9000f;
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
            {
                bgName = MapPath + EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).sBgName;
                // Worked example: with iMapIdx 103 and iStageIdx 10305, chapterIndex is 103 % 100
                // = 3 and stageIndex is 10305 % 10300 = 5. The first round then shows "ACT 3-5
                // ROUND 1/n".
                int chapterIndex = EpicTales.s_Instance.stageInfo.iMapIdx % 100;
                int stageIndex = EpicTales.s_Instance.stageInfo.iStageIdx % (EpicTales.s_Instance.stageInfo.iMapIdx * 100);
                mt_RoundText.text = string.Format("ACT {0}-{1} ROUND {2}/{3}", chapterIndex, stageIndex, roundCount + 1, EpicTales.s_Instance.stageInfo.roundInfo.Count);

                // m_monsterVnum is rebuilt at the round's enemy count and filled in order, zero
                // IDs included, before SetServerToBattleEnemyInfo runs. The spawn loop further
                // down reads m_battleEnemyInfo and skips entries whose m_iVnum is zero or below.
                EpicTales.s_Instance.m_monsterVnum = new int[EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID.Count];
                for (int i = 0; i < EpicTales.s_Instance.m_monsterVnum.Length; i++)
                {
                    EpicTales.s_Instance.m_monsterVnum[i] = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID[i];
                }

                EpicTales.s_Instance.SetServerToBattleEnemyInfo(roundCount);

                fRoundTime = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).fRoundTime;
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
            {
                // Dungeon rounds show the dungeon's translated map name, looked up by iMapIdx,
                // instead of a round counter.
                mt_RoundText.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].MapNameID);
                bgName = MapPath + EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).sBgName;

                EpicTales.s_Instance.m_monsterVnum = new int[EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID.Count];
                for (int i = 0; i < EpicTales.s_Instance.m_monsterVnum.Length; i++)
                {
                    EpicTales.s_Instance.m_monsterVnum[i] = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID[i];
                }

                EpicTales.s_Instance.SetServerToBattleEnemyInfo(roundCount);

                fRoundTime = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).fRoundTime;
            }
            else
            {
                bgName = MapPath + EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).sBgName;

                // HeroStory shows a translated prefix followed by iStageNum % 400100. Every other
                // stage type in this branch shows the current round over the total round count,
                // e.g. "ROUND 2/3".
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
                    mt_RoundText.text = string.Format(Translation.GetStr(367) + "{0}", EpicTales.s_Instance.stageInfo.iStageNum % 400100);
                else
                    mt_RoundText.text = string.Format("ROUND {0}/{1}",
                        roundCount + 1,
                        EpicTales.s_Instance.stageInfo.roundInfo.Count);

                EpicTales.s_Instance.m_monsterVnum = new int[EpicTales.s_Instance.stageInfo.GetNowRoundData(
                    roundCount).enemyID.Count];
                for (int i = 0; i < EpicTales.s_Instance.m_monsterVnum.Length; i++)
                {
                    EpicTales.s_Instance.m_monsterVnum[i] = EpicTales.s_Instance.stageInfo.GetNowRoundData(
                        roundCount).enemyID[i];
                }

                //몬스터 정보 생성
                EpicTales.s_Instance.SetServerToBattleEnemyInfo(roundCount);

                //라운드 시간
                fRoundTime = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).fRoundTime;
            }
        }
        else if (bLive)
        {
            // Live play follows the same sequence as the generic test branch, but it always shows
            // "ROUND x/y" with no per-stage caption.
            bgName = MapPath + EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).sBgName;
            mt_RoundText.text = string.Format("ROUND {0}/{1}",
                roundCount + 1,
                EpicTales.s_Instance.stageInfo.roundInfo.Count);

            EpicTales.s_Instance.m_monsterVnum = new int[EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID.Count];

            for (int i = 0; i < EpicTales.s_Instance.m_monsterVnum.Length; i++)
            {
                EpicTales.s_Instance.m_monsterVnum[i] = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).enemyID[i];
            }

            //몬스터 정보 생성
            EpicTales.s_Instance.SetServerToBattleEnemyInfo(roundCount);

            //라운드 시간
            fRoundTime = EpicTales.s_Instance.stageInfo.GetNowRoundData(roundCount).fRoundTime;
        }

        // Every renderer in rendBg gets the same texture, while GoldenIslands keeps its current
        // background between waves.
        if (EpicTales.s_Instance.stageInfo.stageType != eStageType.GoldenIslands)
        {
            for (int i = 0; i < rendBg.Count; i++)
            {
                rendBg[i].material.mainTexture = BundleResources.Load<Texture>(bgName);
            }
        }

        // Enemy objects left in m_EnemyCharList from the previous round are destroyed before the
        // new ones are placed; Unity carries out the destruction at the end of the frame.
        for (int i = 0; i < m_EnemyCharList.Length; i++)
        {
            if (m_EnemyCharList[i] != null)
            {
                Destroy(m_EnemyCharList[i].gameObject);
            }
        }

        // GoldenIslands spawns from its queue instead of from m_battleEnemyInfo, and Update also
        // calls MonsterSpawnByQueue every frame.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
        {
            MonsterSpawnByQueue();
        }
        else
        {
            // A slot is spawned only if its info exists, has a positive m_iVnum and has a
            // heroElement. Slot i uses m_EnemyCharInfo[i] and the spawn point at index i, so the
            // info array, the character array and the point lists must line up by index.
            for (int i = 0; i < EpicTales.s_Instance.m_battleEnemyInfo.Length; i++)
            {
                if (EpicTales.s_Instance.m_battleEnemyInfo[i] == null) continue;
                if (EpicTales.s_Instance.m_battleEnemyInfo[i].m_iVnum <= 0) continue;
                if (EpicTales.s_Instance.m_battleEnemyInfo[i].heroElement == null) continue;

                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon ||
                    (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure && GetCameraMove()) ||
                    EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial ||
                    EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                {
                    // Dungeon-style rounds stop spawning once the index passes the number of
                    // dungeon spawn points. The other branch indexes testEnemyPoints directly, so
                    // that list needs an entry for every spawned slot.
                    if (i >= dungeonEnemyPoints.Count) break;

                    m_EnemyCharInfo[i].transform.position = dungeonEnemyPoints[i].transform.position;
                    m_EnemyCharInfo[i].gameObject.SetActive(true);
                    m_EnemyCharList[i] = m_EnemyCharInfo[i];

                    m_EnemyCharList[i].InitCharacter();
                }
                else
                {
                    m_EnemyCharInfo[i].transform.position = testEnemyPoints[i].transform.position;
                    m_EnemyCharInfo[i].gameObject.SetActive(true);
                    m_EnemyCharList[i] = m_EnemyCharInfo[i];

                    m_EnemyCharList[i].InitCharacter();
                }
            }
        }

        // Inactive or empty hero slots are left alone. Each active hero goes back to its ally
        // spawn point at the same index and has its hero info and per-round state reset.
        for (int i = 0; i < m_HeroCharList.Length; i++)
        {
            CharObj obj = m_HeroCharList[i];
            if (obj == null) continue;
            if (!obj.gameObject.activeSelf) continue;

            obj.gameObject.transform.position = testAllyPoints[i].transform.position;
            obj.SetHeroinfo();
            obj.OnNextRoundAwake();
        }

        StartCoroutine("CoFadeOut");
    }

    /// <summary>
    /// Fades the full-screen black image from opaque to clear over half a second, then starts the
    /// camera, tutorial and ready coroutines. Alpha is 1 - elapsed/0.5, so after 0.2 s it is 0.6.
    /// </summary>
    IEnumerator CoFadeOut()
    {
        float fFadeTime = 0;

        fadeBgImage.color = new Color(0f, 0f, 0f, 1f);

        while (fFadeTime < 0.5f)
        {
            fFadeTime += Time.deltaTime;
            fadeBgImage.color = new Color(0f, 0f, 0f, 1f - (fFadeTime / 0.5f));

            yield return null;
        }

        // The last loop step can overshoot to a slightly negative alpha, so the colour is set to
        // exactly transparent before the panel is hidden.
        fadeBgImage.color = new Color(0f, 0f, 0f, 0f);

        fadePanel.SetActive(false);

        // This is the same stage-type test used for enemy placement, and it decides whether the
        // camera pans across the dungeon layout.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon ||
            (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure && GetCameraMove()) ||
            EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial || 
            EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
        {
            StartCoroutine("DungeonCameraMove");
        }

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            // The tutorial shows its dialogue step and schedules a scripted skill with fixed
            // arguments before the ready countdown starts.
            EpicTales.s_Instance.tutorialMgr.SetDialogueData(4, false);

            StartCoroutine(StartTutorialSkill(6f, 5, 2, -70f));
        }

        // FadeOutComplete also starts CoReady, but without a fade.
        StartCoroutine(CoReady());
    }

    /// <summary>
    /// Adds one kill's gold to the running total: iMonLastGold when bFinal is true, iMonGold
    /// otherwise. The "n0" format shows whole numbers with the current culture's group separators,
    /// e.g. 12345 as "12,345".
    /// </summary>
    public void SetBattleGold(bool bFinal = false)
    {
        if (bFinal)
        {
            iSumBattleGold += iMonLastGold;
        }
        else
        {
            iSumBattleGold += iMonGold;
        }

        mt_GoldText.text = iSumBattleGold.ToString("n0");
    }

    /// <summary>
    /// Fills the per-slot skill panels from the heroes when ally is true, or from the enemies
    /// otherwise. Slot i of the chosen array drives skillUIMgrList[i] and autoSkillUIMgrList[i].
    /// Slots beyond either list are skipped, and an empty slot hides its panel.
    /// </summary>
    public void SetButton(bool ally)
    {
        CharObj[] battleObj = null;

        if (ally)
        {
            battleObj = m_HeroCharList;
        }
        else
        {
            battleObj = m_EnemyCharList;
        }

        for (int i = 0; i < battleObj.Length; i++)
        {
            if (i >= skillUIMgrList.Count) continue;

            CharObj obj = battleObj[i];
            SkillUIMgr skillUIMgr = null;

            if (obj == null)
            {
                skillUIMgr = skillUIMgrList[i];
                skillUIMgr.gameObject.SetActive(false);
            }
            else
            {
                skillUIMgr = skillUIMgrList[i];
                skillUIMgr.gameObject.SetActive(true);

                // The display name is the object name without "(Clone)" and without its first four
                // characters, so "ABCDname(Clone)" becomes "name". A stripped name shorter than
                // four characters makes Substring throw ArgumentOutOfRangeException.
                skillUIMgr.InitSkillUI(i, obj.gameObject.name.Replace("(Clone)", string.Empty).Substring(4),
                    obj.baseObj.heroElement.heroIcon,
                    obj.baseObj.m_iGrade);

                // The first skill button is always hidden on these panels; the auto panels below
                // start their checks at index 1.
                skillUIMgr.skillBtn[0].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < battleObj.Length; i++)
        {
            if (i >= autoSkillUIMgrList.Count) continue;

            // Auto-skill panels are visible only in simulation; in every other mode each one is
            // switched off.
            if (!bSimulation)
            {
                autoSkillUIMgrList[i].gameObject.SetActive(false);
            }
            else
            {
                CharObj obj = battleObj[i];
                if (obj == null)
                {
                    autoSkillUIMgrList[i].gameObject.SetActive(false);
                }
                else
                {
                    autoSkillUIMgrList[i].gameObject.SetActive(true);

                    autoSkillUIMgrList[i].InitAutoSkillUI(i, obj.gameObject.name.Replace("(Clone)", string.Empty).Substring(4));

                    for (int j = 1; j < autoSkillUIMgrList[i].skillBtn.Length; j++)
                    {
                        // Each auto button is shown only when the character has a skill of that
                        // button's skillType, so a character lacking a skill shows fewer buttons.
                        ProtoSkill protoSkill = obj.baseObj.GetSkill(autoSkillUIMgrList[i].skillBtn[j].skillType);

                        if (protoSkill == null)
                        {
                            autoSkillUIMgrList[i].skillBtn[j].gameObject.SetActive(false);
                        }
                        else
                        {
                            autoSkillUIMgrList[i].skillBtn[j].gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the treasure and gold effect prefabs into treasureVFX and moneyVFX. It spawns one copy
    /// of each 20 units above the origin and destroys it after one second, then spawns the MaxFinal
    /// prefab at the origin and keeps it. Players and ally buttons are set up before
    /// FadeOutComplete runs.
    /// </summary>
    void Start()
    {
        treasureVFX = BundleResources.Load("Prefabs/UI/UIEff/Fx_Box") as GameObject;
        GameObject temp5 = Instantiate(treasureVFX, Vector3.up * 20f, Quaternion.identity) as GameObject;
        Destroy(temp5.gameObject, 1f);
        moneyVFX = BundleResources.Load("Prefabs/UI/UIEff/Fx_Gold") as GameObject;
        GameObject temp6 = Instantiate(moneyVFX, Vector3.up * 20f, Quaternion.identity) as GameObject;
        Destroy(temp6.gameObject, 1f);
        GameObject temp3 = Instantiate(BundleResources.Load("Prefabs/Battle/MaxFinal"),Vector3.zero,Quaternion.identity) as GameObject;

        InitPlayer();
        SetButton(true);

        //게임시작
        FadeOutComplete();
    }

    /// <summary>
    /// Calls InitPlayerAwake only when every hero slot is null, so later calls with heroes already
    /// present do nothing. An empty m_HeroCharList also counts as uninitialised.
    /// </summary>
    public void InitPlayer()
    {
        bool init = true;

        for (int i = 0; i < m_HeroCharList.Length; i++)
        {
            if (m_HeroCharList[i] != null)
            {
                init = false;
                break;
            }
        }

        if (init)
        {
            InitPlayerAwake();
        }
    }

    /// <summary>
    /// Escape is handled in priority order. An open warning popup takes it first, and a visible
    /// network loading indicator or the tutorial blocks it; both of these cases return early and
    /// skip the rest of Update for that frame. Otherwise Escape closes the repeat popup if it is
    /// open, else hides the pause panel, or opens pause when the panel is hidden.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (EpicTales.s_Instance != null && EpicTales.s_Instance.warningPopup.gameObject.activeSelf)
            {
                EpicTales.s_Instance.warningPopup.InputEscape();
                return;
            }
            else
            {
                if (EpicTales.s_Instance != null)
                {
                    if (EpicTales.s_Instance.mg_NetWorkCircleLoading.activeSelf || EpicTales.s_Instance.isTutorial)
                    {
                        return;
                    }
                }

                if (pausePanel.activeSelf)
                {
                    if (s_Instance.repeatPopup != null && s_Instance.repeatPopup.gameObject.activeSelf)
                    {
                        s_Instance.repeatPopup.OnHidePopup();
                    }
                    else
                    {
                        pauseBtn.HideClick();
                    }
                }
                else
                {
                    pauseBtn.OnClick();
                }
            }
        }
        
        // ProcessUIUpdate counts m_fReadyTime down before CheckGameState reads it, so the switch
        // to ePLAYING happens in the same frame the ready time reaches zero.
        ProcessUIUpdate();

        CheckGameState();

        SkillUITimer();

        // Passive timers tick only while playing and with no final skill running. Each passive
        // action returns its next delay, so a return of 3.0 fires again about three seconds later,
        // and a zero or negative return fires again the next frame.
        if (m_iFinalSkillTime <= 0f && m_GameState == eGameState.ePLAYING)
        {
            if (heroThrymObj != null)
            {
                heroThrymDelayTime -= Time.deltaTime;

                if (heroThrymDelayTime <= 0)
                {
                    heroThrymDelayTime = heroThrymObj.ThrymPassiveAction();
                }
                else if (heroThrymDelayTime <= 0.5f && heroThrymObj.OnPreCastVFX == false)
                {
                    // Thrym's precast effect appears once the remaining delay falls to half a
                    // second. OnPreCastVFX guards it so it is requested only while that flag is
                    // false.
                    heroThrymObj.ShowPrecastVFX();
                }
            }

            if (enemyThrymObj != null)
            {
                enemyThrymDelayTime -= Time.deltaTime;

                if (enemyThrymDelayTime <= 0)
                {
                    enemyThrymDelayTime = enemyThrymObj.ThrymPassiveAction();
                }
                else if (enemyThrymDelayTime <= 0.5f && enemyThrymObj.OnPreCastVFX == false)
                {
                    enemyThrymObj.ShowPrecastVFX();
                }
            }

            if (heroCaptainSilverObj != null)
            {
                heroCaptainSilverDelayTime -= Time.deltaTime;

                if (heroCaptainSilverDelayTime <= 0)
                {
                    heroCaptainSilverDelayTime = heroCaptainSilverObj.CaptainSilverPassiveAction();
                }
            }

            if (enemyCaptainSilverObj != null)
            {
                enemyCaptainSilverDelayTime -= Time.deltaTime;

                if (enemyCaptainSilverDelayTime <= 0)
                {
                    enemyCaptainSilverDelayTime = enemyCaptainSilverObj.CaptainSilverPassiveAction();
                }
            }

            if (heroXiaotianObj != null)
            {
                heroXiaotianDelayTime -= Time.deltaTime;

                if (heroXiaotianDelayTime <= 0f)
                {
                    heroXiaotianDelayTime = heroXiaotianObj.XiaotianPassive();
                }
            }

            if (enemyXiaotianObj != null)
            {
                enemyXiaotianDelayTime -= Time.deltaTime;

                if (enemyXiaotianDelayTime <= 0f)
                {
                    enemyXiaotianDelayTime = enemyXiaotianObj.XiaotianPassive();
                }
            }
        }

        // Runs every frame regardless of game state or stage type.
        MonsterSpawnByQueue();
    }

    /// <summary>
    /// Stores the side's Thrym object with its first delay, replacing any earlier one on that side.
    /// RegistCaptain and RegistXiaotian follow the same pattern for their own slots.
    /// </summary>
    public void RegistThrym(bool isPlayer, ThrymObj thrym, float time)
    {
        if (isPlayer)
        {
            heroThrymObj = thrym;
            heroThrymDelayTime = time;
        }
        else
        {
            enemyThrymObj = thrym;
            enemyThrymDelayTime = time;
        }
    }

    public void RegistCaptain(bool isPlayer, CaptainSilverObj captain, float time)
    {
        if (isPlayer)
        {
            heroCaptainSilverObj = captain;
            heroCaptainSilverDelayTime = time;
        }
        else
        {
            enemyCaptainSilverObj = captain;
            enemyCaptainSilverDelayTime = time;
        }
    }

    public void RegistXiaotian(bool isPlayer, XiaotianObj xiaotian, float time)
    {
        if (isPlayer)
        {
            heroXiaotianObj = xiaotian;
            heroXiaotianDelayTime = time;
        }
        else
        {
            enemyXiaotianObj = xiaotian;
            enemyXiaotianDelayTime = time;
        }
    }

    /// <summary>
    /// Clears whichever side holds this Thrym, checking the hero slot first, and zeroes its delay;
    /// an object held by neither side is ignored. ReleaseCaptain works the same way.
    /// </summary>
    public void ReleaseThrym(ThrymObj thrym)
    {
        if (heroThrymObj != null && heroThrymObj.Equals(thrym))
        {
            heroThrymObj = null;
            heroThrymDelayTime = 0;
        }
        else if (enemyThrymObj != null && enemyThrymObj.Equals(thrym))
        {
            enemyThrymObj = null;
            enemyThrymDelayTime = 0;
        }
    }

    public void ReleaseCaptain(CaptainSilverObj captain)
    {
        if (heroCaptainSilverObj != null && heroCaptainSilverObj.Equals(captain))
        {
            heroCaptainSilverObj = null;
            heroCaptainSilverDelayTime = 0;
        }
        else if (enemyCaptainSilverObj != null && enemyCaptainSilverObj.Equals(captain))
        {
            enemyCaptainSilverObj = null;
            enemyCaptainSilverDelayTime = 0;
        }
    }


    /// <summary>
    /// Moves the state to eREADY only from eUNDEFINED and leaves any other state in place. It then
    /// starts the ready coroutine and hides the splash screen. For Adventure stages it also logs
    /// the seconds elapsed since testTime.
    /// </summary>
    private void FadeOutComplete()
    {
        if (m_GameState == eGameState.eUNDEFINED)
        {
            m_GameState = eGameState.eREADY;
        }

        StartCoroutine(CoReady());

        EpicTales.s_Instance.splashScreen.HideSplash();

        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
        {
            DBG.Log("BattleMgr End totalSec : " + (TimeManager.realtimeSinceStartup - EpicTales.s_Instance.testTime));
        }
    }

    private void ProcessUIUpdate()
    {
        // The repeat counter appears only in Adventure and Dungeon with a positive m_iRepeatCnt.
        // It is formatted from a translated template with the current and total repeat counts.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure
            || EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
        {
            if (EpicTales.s_Instance.m_iRepeatCnt > 0)
            {
                repeatInfo.SetActive(true);
                repeatText.text = string.Format(Translation.GetStr(6088), EpicTales.s_Instance.m_iNowRepeatCnt, EpicTales.s_Instance.m_iRepeatCnt);
            }
            else
            {
                repeatInfo.SetActive(false);
            }
        }
        else
        {
            repeatInfo.SetActive(false);
        }

        // Only eREADY does work here: m_fReadyTime counts down and stops changing once it is zero
        // or below. The other states have empty cases.
        switch (m_GameState)
        {
            case eGameState.eREADY:
                {
                    if (m_fReadyTime > 0)
                    {
                        m_fReadyTime -= Time.deltaTime;
                    }
                }
                break;
            case eGameState.ePLAYING:
                {
                }
                break;
            case eGameState.ePAUSE:
                {
                }
                break;
            case eGameState.eGAMEOVER:
                {
                }
                break;
            case eGameState.eSTAGECLEAR:
                {
                }
                break;
            case eGameState.eGIVEUP:
                {
                }
                break;
        }

        // The three clock blocks differ only in their text field. The time turns red below 30
        // seconds and a negative time shows as 00:00. For example, 75.4 seconds shows as 01:15,
        // and 25.7 shows as a red 00:25.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
        {
            if (mt_AbyssRoundTime != null)
            {
                float fRoundTime = this.fRoundTime;
                string tempStrS = string.Empty;
                string tempStrE = string.Empty;

                if (fRoundTime < 30)
                {
                    tempStrS = "<color=red>";
                    tempStrE = "</color>";
                }

                if (fRoundTime < 0)
                {
                    fRoundTime = 0;
                }

                string roundTimeStr = string.Format("{0}{1:00}:{2:00}{3}", tempStrS, (int)fRoundTime / 60, (int)fRoundTime % 60, tempStrE);
                mt_AbyssRoundTime.text = roundTimeStr;

                // Below 10 seconds the clock blinks, hidden for 0.3 s and shown for 0.7 s.
                // m_fBlink is shared by all three clocks, and at 10 seconds or more the clock is
                // forced visible again.
                if (fRoundTime < 10)
                {
                    m_fBlink -= Time.deltaTime;

                    if (m_fBlink < 0)
                    {
                        if (mt_AbyssRoundTime.enabled)
                        {
                            m_fBlink = 0.3f;
                            mt_AbyssRoundTime.enabled = false;
                        }
                        else
                        {
                            m_fBlink = 0.7f;
                            mt_AbyssRoundTime.enabled = true;
                        }
                    }
                }
                else
                {
                    mt_AbyssRoundTime.enabled = true;
                }
            }
        }
        else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
        {
            if (mt_ArenaRoundTime != null)
            {
                float fRoundTime = this.fRoundTime;
                string tempStrS = string.Empty;
                string tempStrE = string.Empty;

                if (fRoundTime < 30)
                {
                    tempStrS = "<color=red>";
                    tempStrE = "</color>";
                }

                if (fRoundTime < 0)
                {
                    fRoundTime = 0;
                }

                string roundTimeStr = string.Format("{0}{1:00}:{2:00}{3}", tempStrS, (int)fRoundTime / 60, (int)fRoundTime % 60, tempStrE);
                mt_ArenaRoundTime.text = roundTimeStr;

                if (fRoundTime < 10)
                {
                    m_fBlink -= Time.deltaTime;

                    if (m_fBlink < 0)
                    {
                        if (mt_ArenaRoundTime.enabled)
                        {
                            m_fBlink = 0.3f;
                            mt_ArenaRoundTime.enabled = false;
                        }
                        else
                        {
                            m_fBlink = 0.7f;
                            mt_ArenaRoundTime.enabled = true;
                        }
                    }
                }
                else
                {
                    mt_ArenaRoundTime.enabled = true;
                }
            }
        }
        else
        {
            if (mt_RoundTime != null)
            {
                float fRoundTime = this.fRoundTime;
                string tempStrS = string.Empty;
                string tempStrE = string.Empty;

                if (fRoundTime < 30)
                {
                    tempStrS = "<color=red>";
                    tempStrE = "</color>";
                }

                if (fRoundTime < 0)
                {
                    fRoundTime = 0;
                }

                string roundTimeStr = string.Format("{0}{1:00}:{2:00}{3}", tempStrS, (int)fRoundTime / 60, (int)fRoundTime % 60, tempStrE);
                mt_RoundTime.text = roundTimeStr;

                if (fRoundTime < 10)
                {
                    m_fBlink -= Time.deltaTime;

                    if (m_fBlink < 0)
                    {
                        if (mt_RoundTime.enabled)
                        {
                            m_fBlink = 0.3f;
                            mt_RoundTime.enabled = false;
                        }
                        else
                        {
                            m_fBlink = 0.7f;
                            mt_RoundTime.enabled = true;
                        }
                    }
                }
                else
                {
                    mt_RoundTime.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Advances the battle state machine and returns false while the battle is not live: give-up,
    /// undefined, game over, pause, or ready still counting down. Otherwise it returns true, and
    /// Update ignores the result. A ready state whose time has run out becomes ePLAYING and falls
    /// through to the clock update in the same call.
    /// </summary>
    public bool CheckGameState()
    {
        if (m_GameState == eGameState.eGIVEUP)
        {
            return false;
        }

        if (m_GameState == eGameState.eUNDEFINED)
        {
            return false;
        }

        if (m_GameState == eGameState.eSTAGECLEAR)
        {
            return true;
        }

        if (m_GameState == eGameState.eROUNDCLEAR)
        {
            return true;
        }

        if (m_GameState == eGameState.eGAMEOVER)
        {
            return false;
        }

        if (m_GameState == eGameState.eREADY)
        {
            if (m_fReadyTime <= 0)
            {
                m_GameState = eGameState.ePLAYING;

                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
                {
                    // Arena's real-time clock is anchored when play starts, so the first playing
                    // frame does not count the ready period.
                    lastRealTime = TimeManager.realtimeSinceStartup;
                }
            }
            else
            {
                return false;
            }
        }

        if (m_GameState == eGameState.ePAUSE)
        {
            return false;
        }

        float deltaTime = 0f;

        // Test and simulation advance the clock only while m_iFinalSkillTime is at most 1; other
        // modes require it to be at most 0. Arena measures real time scaled by Time.timeScale, and
        // refreshes lastRealTime even while the clock is held so the held period is never charged
        // later.
        if (bTest || bSimulation)
        {
            if (m_iFinalSkillTime <= 1f)
            {
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
                {
                    deltaTime = (TimeManager.realtimeSinceStartup - lastRealTime) * Time.timeScale;
                    fRoundTime -= deltaTime;
                    lastRealTime = TimeManager.realtimeSinceStartup;
                }
                else
                {
                    deltaTime = Time.deltaTime;
                    fRoundTime -= deltaTime;
                }

            }
            else
            {
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
                {
                    lastRealTime = TimeManager.realtimeSinceStartup;
                }
            }
        }
        else
        {
            if (m_iFinalSkillTime <= 0f)
            {
                deltaTime = Time.deltaTime;
                fRoundTime -= deltaTime;
            }
        }

        // This is true only on the frame the clock crosses zero. For example, 0.01 minus a 0.016
        // step gives -0.006, and -0.006 + 0.016 >= 0 triggers; the next frame's -0.022 + 0.016
        // does not. A held clock has deltaTime 0 and cannot trigger. On timeout, every living hero
        // gets Hp 0 and SetDead(false).
        if (fRoundTime < 0 && (fRoundTime + deltaTime) >= 0)
        {
            for (int i = 0; i < m_HeroCharList.Length; i++)
            {
                if (m_HeroCharList[i] != null && !m_HeroCharList[i].IsDead())
                {
                    m_HeroCharList[i].Hp = 0;
                    m_HeroCharList[i].SetDead(false);
                }
            }

            // In GoldenIslands the mercenary hero list is also zeroed on timeout.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
            {
                for (int i = 0; i < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; i++)
                {
                    EpicTales.s_Instance.m_mercernaryHeroVnum[i] = 0;
                }
            }
        }

        // Heroes are checked before enemies, so a frame in which both sides are gone counts as a
        // loss. The tutorial is the exception, because there a full hero loss never reaches
        // GameOver here.
        if (IsAllHeroDead() && EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
        {
            m_GameState = eGameState.eGAMEOVER;
            GameOver();
        }
        else if (IsAllEnemyDead())
        {
            // Camera-moving Dungeon and Adventure rounds, and the first tutorial round, return
            // without changing state while iTotalMonster is positive. With iTotalMonster at zero,
            // they fall through to the mode-based round or stage end below.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon || (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure && GetCameraMove()))
            {
                if (iTotalMonster > 0)
                {
                    return true;
                }
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
            {
                // Abyss never reaches the mode branches, and AbyssBossDie runs only while
                // bAbyssEnd is false.
                if (!bAbyssEnd)
                {
                    AbyssBossDie();
                }

                return true;
            }
            else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
            {
                if (BattleMgr.s_Instance.roundCount == 0)
                {
                    if (iTotalMonster > 0)
                    {
                        return true;
                    }
                }
                else
                {
                    // Tutorial rounds after the first move to eSTAGECLEAR and start TutorialEnd
                    // after two seconds, guarded by bTutorialEnd.
                    if (!bTutorialEnd)
                    {
                        m_GameState = eGameState.eSTAGECLEAR;
                        StartCoroutine(TutorialEnd(2f));
                    }

                    return true;
                }
            }

            // Every non-negative roundCount passes this test, so a simulation ends the stage on
            // its first clear.
            if (bSimulation)
            {
                if (roundCount + 1 >= 1)
                {
                    m_GameState = eGameState.eSTAGECLEAR;
                    GameEnd();
                }
                else
                {
                    m_GameState = eGameState.eROUNDCLEAR;
                    RoundEnd();
                }
            }
            else if (bTest)
            {
                // GoldenIslands in test mode always ends only the round. In live mode it calls
                // StartGameEnd with state eROUNDCLEAR and returns at once.
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                {
                    m_GameState = eGameState.eROUNDCLEAR;
                    RoundEnd();
                }
                else if (roundCount + 1 >= EpicTales.s_Instance.stageInfo.roundInfo.Count)
                {
                    m_GameState = eGameState.eSTAGECLEAR;
                    GameEnd();
                }
                else
                {
                    m_GameState = eGameState.eROUNDCLEAR;
                    RoundEnd();
                }
            }
            else if (bLive)
            {
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                {
                    m_GameState = eGameState.eROUNDCLEAR;
                    StartGameEnd();
                    return true;
                }

                // Worked example: with 3 rounds, roundCount 0 and 1 lead to RoundEnd, while
                // roundCount 2 gives 2 + 1 >= 3 and ends the stage.
                if (roundCount + 1 >= EpicTales.s_Instance.stageInfo.roundInfo.Count)
                {
                    m_GameState = eGameState.eSTAGECLEAR;
                    GameEnd();
                }
                else
                {

                    m_GameState = eGameState.eROUNDCLEAR;
                    RoundEnd();
                }
            }
            else
            {
                // With none of the mode flags set, the stage length is fixed at three rounds
                // regardless of the stage data.
                if (roundCount + 1 >= 3)
                {
                    m_GameState = eGameState.eSTAGECLEAR;
                    GameEnd();
                }
                else
                {
                    m_GameState = eGameState.eROUNDCLEAR;
                    RoundEnd();
                }
            }
        }

        return true;
    }
}
