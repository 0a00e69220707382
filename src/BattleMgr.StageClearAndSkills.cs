/*
 * Records the results of a won stage, refreshes the per-character skill buttons, starts the shared
 * final-skill presentation, and runs the battle-start countdown. SetClearStageAttribute reads and
 * updates stage and achievement data on the EpicTales.s_Instance singleton. It raises star, boss,
 * act and dungeon achievements, sets the system-open value and grants guild coins. SkillUITimer
 * and StartFinalSkill share m_iFinalSkillTime. While StartFinalSkill keeps it above zero,
 * SkillUITimer holds back the final-skill ready effects and mana-bar toggles. CoReady keeps
 * bLockBtn set until the ready state ends and the opening wait has passed.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//배틀 매니저 - 액션테스트 메니저
public partial class BattleMgr : MonoBehaviour 
{
    #region 스테이지 클리어
    // 스테이지 클리어 정보
    public void SetClearStageAttribute(eStageType stageType, bool bGameOver, byte star, int mapIdx, int stageIdx)
    {
        // The stage element is looked up from EpicTales.s_Instance.stageInfo, not from the mapIdx
        // and stageIdx arguments. Those arguments are only used in the hard-coded comparisons
        // further down, so the two sources are expected to name the same stage.
        StageElement myStageEle = null;
        // Any stage type other than the four listed leaves myStageEle null, and the method then
        // does nothing at all.
        switch (stageType)
        {
            case eStageType.Adventure:
                myStageEle = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
                break;
            case eStageType.Dungeon:
                myStageEle = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
                break;
            case eStageType.HeroStory:
                myStageEle = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
                break;
            case eStageType.Abyss:
                myStageEle = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
                break;
        }
        if (myStageEle != null)
        {
            // A game over records nothing: no stars, no achievements, no coins, and ClearCount is
            // not incremented.
            if (bGameOver == false)
            {
                // Stars are only processed when this clear strictly beats the stored best.
                // Replaying a stage with the same or fewer stars skips all star achievements and
                // leaves ClearStar unchanged.
                if (myStageEle.ClearStar < star)
                {
                    if (stageType == eStageType.Adventure)
                    {
                        if (myStageEle.BattleType == (int)eStageBattleType.BossBattle)
                        {
                            // The star achievement receives only the improvement. Example: a
                            // stored best of 1 and a new result of 3 adds 2. A later 3-star replay
                            // adds nothing, because the check above fails.
                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.BossStarCnt, (star - myStageEle.ClearStar));

                            // The key is checked before the scan because the scan reads
                            // achievementElementDic[BossBattleCnt].iValue further down.
                            if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey((int)eAchievement.BossBattleCnt) == true)
                            {
                                // The three-star scan runs only when this clear itself reaches
                                // three stars. ClearStar is still updated below for 1- or 2-star
                                // improvements.
                                if (star >= (int)eStageStar.THREE_STAR)
                                {
                                    // ClearStar is set before the scan so that the stage just
                                    // cleared counts toward star3Cnt.
                                    myStageEle.ClearStar = star;
                                    int star3Cnt = 0;
                                    // Copying and sorting the keys makes the scan walk the
                                    // adventure maps in ascending key order. Dictionary
                                    // enumeration order is not guaranteed.
                                    List<int> keys = new List<int>(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Keys);
                                    keys.Sort();

                                    bool getOut = false;
                                    for (int i = 0; i < keys.Count; i++)
                                    {
                                        // Within a map, stages are visited in their stageElement
                                        // list order.
                                        for (int j = 0; j < EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[i]].stageElement.Count; j++)
                                        {
                                            // A non-boss stage ends the scan of this map only. The
                                            // scan then moves on to the next map key, so only the
                                            // boss stages at the front of each map's list are
                                            // counted.
                                            if (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[i]].stageElement[j].BattleType != (int)eStageBattleType.BossBattle)
                                            {
                                                break;
                                            }
                                            // A counted boss stage with three stars adds one. The
                                            // first one below three stars sets getOut, which ends
                                            // the whole scan, so star3Cnt is the length of the
                                            // unbroken three-star run.
                                            if (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[i]].stageElement[j].ClearStar >= (int)eStageStar.THREE_STAR)
                                            {
                                                star3Cnt++;
                                            }
                                            else
                                            {
                                                getOut = true;
                                                break;
                                            }
                                        }
                                        if (getOut)
                                        {
                                            break;
                                        }
                                    }
                                    // The update is the difference between the counted run and the
                                    // stored achievement value. Example: a run of 5 with a stored
                                    // iValue of 3 adds 2, which brings the value up to the count.
                                    // If the values are already equal, 0 is passed.
                                    int val = star3Cnt - EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.BossBattleCnt].iValue;
                                    EpicTales.s_Instance.AchievementUpdate((int)eAchievement.BossBattleCnt, val);
                                }
                            }
                        }
                        else if (myStageEle.BattleType == (int)eStageBattleType.MidBossBattle)
                        {
                            // This is the mid-boss counterpart of the boss path. It adds the star
                            // improvement, for example 2 stars to 3 adds 1, to MidBossStarCnt.
                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossStarCnt, (star - myStageEle.ClearStar));

                            if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey((int)eAchievement.MidBossBattleCnt) == true)
                            {
                                if (star >= (int)eStageStar.THREE_STAR)
                                {
                                    myStageEle.ClearStar = star;
                                    int star3Cnt = 0;
                                    // This is the same ordered scan as the boss path, matched on
                                    // MidBossBattle stages and compared against MidBossBattleCnt.
                                    List<int> keys = new List<int>(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Keys);
                                    keys.Sort();
                                    bool getOut = false;
                                    for (int i = 0; i < keys.Count; i++)
                                    {
                                        for (int j = 0; j < EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[i]].stageElement.Count; j++)
                                        {
                                            // A stage of any other battle type ends this map's
                                            // scan and moves on to the next map.
                                            if (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[i]].stageElement[j].BattleType != (int)eStageBattleType.MidBossBattle)
                                            {
                                                break;
                                            }
                                            // The first mid-boss stage below three stars ends the
                                            // whole scan.
                                            if (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[i]].stageElement[j].ClearStar >= (int)eStageStar.THREE_STAR)
                                            {
                                                star3Cnt++;
                                            }
                                            else
                                            {
                                                getOut = true;
                                                break;
                                            }
                                        }
                                        if (getOut)
                                        {
                                            break;
                                        }
                                    }
                                    // The delta keeps MidBossBattleCnt equal to the counted run.
                                    // Example: a run of 2 with a stored value of 2 adds 0.
                                    int val = star3Cnt - EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.MidBossBattleCnt].iValue;
                                    EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossBattleCnt, val);
                                }
                            }
                        }
                    }
                    // This records the new best for every stage type, not only adventure. On the
                    // three-star boss paths it repeats the value already assigned before the scan.
                    myStageEle.ClearStar = star;
                }
                // The adventure rewards below run on every win, whatever the star result.
                if (stageType == eStageType.Adventure)
                {
                    if (myStageEle.BattleType == (int)eStageBattleType.BossBattle)
                    {
                        // BossCnt and MidBossCnt count every win, including repeat clears of the
                        // same stage.
                        EpicTales.s_Instance.AchievementUpdate((int)eAchievement.BossCnt, 1);
                    }
                    else if (myStageEle.BattleType == (int)eStageBattleType.MidBossBattle)
                    {
                        EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossCnt, 1);
                    }
                    // ClearCount is incremented at the end of this method, so this block runs only
                    // on a stage's first successful clear.
                    if (myStageEle.ClearCount == 0)
                    {
                        if (myStageEle.BattleType == (int)eStageBattleType.BossBattle)
                        {
                            // Each pair of map and stage indices is tested independently. Because
                            // mapIdx and stageIdx are fixed for the call, at most one of these act
                            // checks matches.
                            if (mapIdx == 1001 && stageIdx == 100112)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                // The platform achievement is unlocked only when the service
                                // reports it is available. A null callback is passed, so the
                                // result is not observed here.
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT1", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_01");
                            }
                            if (mapIdx == 1002 && stageIdx == 100212)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT2", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_02");
                            }
                            if (mapIdx == 1003 && stageIdx == 100312)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT3", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_03");
                            }
                            if (mapIdx == 1004 && stageIdx == 100412)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT4", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_04");
                            }
                            if (mapIdx == 1005 && stageIdx == 100512)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT5", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_05");
                            }
                            if (mapIdx == 1006 && stageIdx == 100612)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT6", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_06");
                            }
                            if (mapIdx == 1007 && stageIdx == 100712)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT7", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_07");
                            }
                            if (mapIdx == 1008 && stageIdx == 100812)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT8", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_08");
                            }
                            if (mapIdx == 1009 && stageIdx == 100912)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT9", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_09");
                            }
                            if (mapIdx == 1010 && stageIdx == 101012)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                if (LanberexService.GooglePlayServiceAvailable) //google
                                    LanberexService.Google_UnlockAchievement("GOOGLE_ACHIEVEMENT_ID_ACT10", null);
                                // Retention log
                                EpicTales.s_Instance.SetRetention("ActClear_10");
                            }
                            // From this map on, only the internal achievement and the retention
                            // log are recorded. No platform achievement is unlocked.
                            if (mapIdx == 1011 && stageIdx == 101112)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                EpicTales.s_Instance.SetRetention("ActClear_11");
                            }
                            if (mapIdx == 1012 && stageIdx == 101212)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                EpicTales.s_Instance.SetRetention("ActClear_12");
                            }
                            if (mapIdx == 1013 && stageIdx == 101312)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                EpicTales.s_Instance.SetRetention("ActClear_13");
                            }
                            if (mapIdx == 1014 && stageIdx == 101412)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                EpicTales.s_Instance.SetRetention("ActClear_14");
                            }
                            if (mapIdx == 1015 && stageIdx == 101512)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.ActClearCnt, 1);
                                EpicTales.s_Instance.SetRetention("ActClear_15");
                            }

                            // These checks assign a single value to m_eSystemOpen, so the stage
                            // that matches decides what the singleton holds after the call.
                            if (mapIdx == 1001 && stageIdx == 100103)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act1Stage3;
                            }
                            if (mapIdx == 1001 && stageIdx == 100104)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act1Stage4;
                            }
                            if (mapIdx == 1001 && stageIdx == 100105)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act1Stage5;
                            }
                            // Some stages record only a first-time-experience key and leave
                            // m_eSystemOpen untouched.
                            if (mapIdx == 1001 && stageIdx == 100106)
                            {
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act1-6");
                            }
                            if (mapIdx == 1001 && stageIdx == 100108)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act1Stage8;
                            }
                            if (mapIdx == 1001 && stageIdx == 100109)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act1Stage9;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act1-9");
                            }
                            // This stage also matches an act check above, so one first clear logs
                            // the act clear and also sets the system-open value and the first-time
                            // key.
                            if (mapIdx == 1001 && stageIdx == 100112)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act1Stage12;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act1-12");
                            }
                            if (mapIdx == 1002 && stageIdx == 100201)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act2Stage1;
                            }
                            if (mapIdx == 1002 && stageIdx == 100203)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act2Stage3;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act2-3");
                            }
                            if (mapIdx == 1002 && stageIdx == 100206)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act2Stage6;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act2-6");
                            }
                            if (mapIdx == 1002 && stageIdx == 100209)
                            {
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act2-9");
                            }
                            if (mapIdx == 1002 && stageIdx == 100210)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act2Stage10;
                            }
                            if (mapIdx == 1002 && stageIdx == 100212)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act2Stage12;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act2-12");
                            }
                            if (mapIdx == 1003 && stageIdx == 100306)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act3Stage6;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act3-6");
                            }
                            if (mapIdx == 1003 && stageIdx == 100310)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act3Stage10;
                            }
                            if (mapIdx == 1003 && stageIdx == 100312)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act3Stage12;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act3-12");
                            }
                            if (mapIdx == 1004 && stageIdx == 100403)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act4Stage3;
                            }
                            if (mapIdx == 1004 && stageIdx == 100406)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act4Stage6;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act4-6");
                            }
                            if (mapIdx == 1004 && stageIdx == 100412)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act4Stage12;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act4-12");
                            }
                            if (mapIdx == 1005 && stageIdx == 100506)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act5Stage6;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act5-6");
                            }
                            if (mapIdx == 1005 && stageIdx == 100512)
                            {
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act5-12");
                            }
                            if (mapIdx == 1006 && stageIdx == 100606)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act6Stage6;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act6-6");
                            }
                            if (mapIdx == 1010 && stageIdx == 101012)
                            {
                                EpicTales.s_Instance.m_eSystemOpen = eSystemOpenType.Act10Stage12;
                                EpicTales.s_Instance.SetFirstTimeExperience("N_Act10-12");
                            }
                        }
                        else if (myStageEle.BattleType == (int)eStageBattleType.MidBossBattle)
                        {
                            // On the first clear of each listed mid-boss stage, MidBossClearCnt is
                            // raised by one.
                            if (mapIdx == 1101 && stageIdx == 110106)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1102 && stageIdx == 110206)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1103 && stageIdx == 110306)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1104 && stageIdx == 110406)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1105 && stageIdx == 110506)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1106 && stageIdx == 110606)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1107 && stageIdx == 110706)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1108 && stageIdx == 110806)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1109 && stageIdx == 110906)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1110 && stageIdx == 111006)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1111 && stageIdx == 111106)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1112 && stageIdx == 111206)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1113 && stageIdx == 111306)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1114 && stageIdx == 111406)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                            if (mapIdx == 1115 && stageIdx == 111506)
                            {
                                EpicTales.s_Instance.AchievementUpdate((int)eAchievement.MidBossClearCnt, 1);
                            }
                        }
                    }
                    //guild event
                    if (EpicTales.s_Instance.myGuildId > 0)
                    {
                        // Guild members get Coin3 on every adventure win. A boss gives 1, a
                        // mid-boss gives 2, and any battle type whose value is at least
                        // TailBossBattle gives 3.
                        if (myStageEle.BattleType == (int)eStageBattleType.BossBattle)
                            EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 1);
                        else if (myStageEle.BattleType == (int)eStageBattleType.MidBossBattle)
                            EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 2);
                        else if (myStageEle.BattleType >= (int)eStageBattleType.TailBossBattle)
                        {
                            EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 3);
                        }
                    }
                }
                else if (stageType == eStageType.Dungeon)
                {
                    // Dungeon progress achievements advance one step at a time. A stage counts
                    // only when its position matches the stored count, so stages must be cleared
                    // in order.
                    if (mapIdx == 2001)
                    {
						if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey((int)eAchievement.DetonatorCnt) == true)
						{
	                        // Example: with DetonatorCnt at 2, only clearing 200103 adds 1.
	                        // Clearing 200105 at that point adds nothing. Since stageIdx is fixed,
	                        // at most one of these checks can match per call.
	                        if (stageIdx == 200101 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.DetonatorCnt].iValue == 0)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.DetonatorCnt, 1);
	                        }
	                        if (stageIdx == 200102 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.DetonatorCnt].iValue == 1)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.DetonatorCnt, 1);
	                        }
	                        if (stageIdx == 200103 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.DetonatorCnt].iValue == 2)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.DetonatorCnt, 1);
	                        }
	                        if (stageIdx == 200104 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.DetonatorCnt].iValue == 3)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.DetonatorCnt, 1);
	                        }
	                        if (stageIdx == 200105 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.DetonatorCnt].iValue == 4)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.DetonatorCnt, 1);
	                        }
	                        if (stageIdx == 200106 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.DetonatorCnt].iValue == 5)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.DetonatorCnt, 1);
	                        }
						}
                    }
                    else if (mapIdx == 2002)
                    {
                        if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey((int)eAchievement.InfernoCnt) == true)
						{
	                        if (stageIdx == 200201 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.InfernoCnt].iValue == 0)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.InfernoCnt, 1);
	                        }
	                        if (stageIdx == 200202 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.InfernoCnt].iValue == 1)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.InfernoCnt, 1);
	                        }
	                        if (stageIdx == 200203 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.InfernoCnt].iValue == 2)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.InfernoCnt, 1);
	                        }
	                        if (stageIdx == 200204 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.InfernoCnt].iValue == 3)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.InfernoCnt, 1);
	                        }
	                        if (stageIdx == 200205 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.InfernoCnt].iValue == 4)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.InfernoCnt, 1);
	                        }
	                        if (stageIdx == 200206 && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.InfernoCnt].iValue == 5)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.InfernoCnt, 1);
	                        }
						}                     
                    }
                    else
                    {
                        if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey((int)eAchievement.GuardianCnt) == true)
						{
	                        // Other dungeon maps key on the last decimal digit of stageIdx.
	                        // Example: 200303 yields "3", which counts only while GuardianCnt is
	                        // 2.
	                        if (stageIdx.ToString().Substring(stageIdx.ToString().Length - 1, 1) == "1" && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.GuardianCnt].iValue == 0)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.GuardianCnt, 1);
	                        }
	                        if (stageIdx.ToString().Substring(stageIdx.ToString().Length - 1, 1) == "2" && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.GuardianCnt].iValue == 1)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.GuardianCnt, 1);
	                        }
	                        if (stageIdx.ToString().Substring(stageIdx.ToString().Length - 1, 1) == "3" && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.GuardianCnt].iValue == 2)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.GuardianCnt, 1);
	                        }
	                        if (stageIdx.ToString().Substring(stageIdx.ToString().Length - 1, 1) == "4" && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.GuardianCnt].iValue == 3)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.GuardianCnt, 1);
	                        }
	                        if (stageIdx.ToString().Substring(stageIdx.ToString().Length - 1, 1) == "5" && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.GuardianCnt].iValue == 4)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.GuardianCnt, 1);
	                        }
	                        if (stageIdx.ToString().Substring(stageIdx.ToString().Length - 1, 1) == "6" && EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[(int)eAchievement.GuardianCnt].iValue == 5)
	                        {
	                            EpicTales.s_Instance.AchievementUpdate((int)eAchievement.GuardianCnt, 1);
	                        }
						}
                    }
                    // Every dungeon win counts toward DungeonClearCnt, including repeats and
                    // stages that did not advance a progress achievement.
                    EpicTales.s_Instance.AchievementUpdate((int)eAchievement.DungeonClearCnt, 1);
					//guild event
					if(EpicTales.s_Instance.myGuildId > 0)
						EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 1);
                }
                else if (stageType == eStageType.Abyss)
                {
                    //guild event
					if(EpicTales.s_Instance.myGuildId > 0)
						EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 1);
                }
                else if (stageType == eStageType.HeroStory)
                {
                    //guild event
					if(EpicTales.s_Instance.myGuildId > 0)
						EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 1);
                }
                // ClearCount is raised only on wins, for every stage type that reached this point.
                // It is what limits the first-clear block above to one run per stage.
                myStageEle.ClearCount++;
            }
        }
    }
    #endregion
    /// <summary>
    /// Refreshes each active skill UI entry from its character. Slot 1 carries the HP and mana bars
    /// and the final-skill effects, and slot 0 has its label cleared. The final-skill gates read
    /// m_iFinalSkillTime and m_bAbyssFinalSkill, so the ready effects stay off while a final skill
    /// is playing.
    /// </summary>
    public void SkillUITimer()
    {
        // Entry i of skillUIMgrList is paired with character i of the chosen side's list. That
        // list needs an entry for every active UI index.
        for (int i = 0; i < skillUIMgrList.Count; ++i)
        {
            SkillUIMgr mgr = null;

            mgr = skillUIMgrList[i];
            // Inactive UI entries are skipped without touching their character.
            if (mgr.gameObject.activeSelf == false)
            {
                continue;
            }

            CharObj obj;
            // bAllyAttack decides whether the UI shows hero or enemy characters.
            if (bAllyAttack)
            {
                obj = m_HeroCharList[i];
            }
            else
            {
                obj = m_EnemyCharList[i];
            }
            // A null slot in the character list leaves its UI entry as it was.
            if (obj == null)
            {
                continue;
            }

			//hp
			if (mgr.skillBtn[1].hpBar != null)
			{
                // Only slot 1 has an HP bar update, and it is refreshed before the death check so
                // a dead character's bar still shows its final HP.
                mgr.skillBtn[1].hpBar.UpdateValue(obj.Hp, obj.MaxHp);
			}

			//오브젝트 죽음
			if (obj.IsDead())
			{
                // A dead character has both slots cleared. The mana bars read zero, the buttons
                // become non-interactable, and the final effects are turned off.
                for (int j = 0; j < 2; ++j)
                {
					mgr.skillBtn[j].text.text = string.Empty;

					//mp
					if (mgr.skillBtn[j].mpBar != null)
					{
						mgr.skillBtn[j].mpBar.UpdateValue(0, obj.MaxManaPoint);
					}

					//avatar button enable
					if (mgr.skillBtn[j].btn != null)
					{
						if (mgr.skillBtn[j].btn.interactable == true)
						{
							mgr.skillBtn[j].btn.interactable = false;
						}
					}
                    // In the tutorial, the final-skill effects are left as they are even after
                    // death.
                    if (EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
                    {
                        if (mgr.skillBtn[j].finalEff != null)
                        {
                            mgr.skillBtn[j].finalEff.SetActive(false);
                        }
                        if (mgr.skillBtn[j].finalAvatarEff != null)
                        {
                            mgr.skillBtn[j].finalAvatarEff.SetActive(false);
                        }
                    }
				}
				// This skips the live-state updates below, so a dead character's buttons stay
				// locked.
				continue;
			}

			for (int j = 0; j < 2; ++j)
			{
				//travelling, cc 인 경우
				if (j == 0)
				{
					// Slot 0's label is cleared whichever way this readiness check goes.
					if (obj.Heroinfo.bActiveSkill && 
						!obj.IsRun() &&
						!obj.m_bStateStop &&
						!obj.IsOnCC &&
						obj.GetUserSkillCoolTime(j) <= 0)
					{                        
						mgr.skillBtn[j].text.text = string.Empty;
					}
					else
					{
						mgr.skillBtn[j].text.text = string.Empty;
					}
				}
				else
				{
					//mp
					if (obj.baseObj.IsCharType() == eCharType.Monster ||
						obj.baseObj.m_iGrade == 0)
					{
						// Monsters and grade-0 characters have their mana bar hidden instead of
						// updated.
						if (mgr.skillBtn[j].mpBar != null)
						{
							if (mgr.skillBtn[j].mpBar.gameObject.activeSelf)
							{
								mgr.skillBtn[j].mpBar.gameObject.SetActive(false);
							}
						}
					}
					else 
					{
						if (mgr.skillBtn[j].mpBar != null)
						{
							// Other characters show current mana against maximum mana.
							mgr.skillBtn[j].mpBar.UpdateValue(obj.ManaPoint, obj.MaxManaPoint);
						}
					}

					//final skill
                    if (EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial ||
                        obj.bTutoSkill == false)
                    {
                        // In a tutorial stage, a character whose bTutoSkill is set skips this
                        // block. Otherwise the ready effect is shown only with full mana while not
                        // running, not under CC, during play, and with no final skill or abyss
                        // final skill in progress.
                        if (obj.IsMaxMana() &&
                            !obj.IsRun() &&
                            !obj.IsOnCC &&
                            IsPlaying() &&
                            m_iFinalSkillTime <= 0 &&
                            m_bAbyssFinalSkill == false)
                        {
                            // Heroes use finalEff and avatars use finalAvatarEff. Other character
                            // types get neither.
                            if (obj.baseObj.IsCharType() == eCharType.Hero)
                            {
                                mgr.skillBtn[j].finalEff.SetActive(true);
                            }
                            else if (obj.baseObj.IsCharType() == eCharType.Avatar)
                            {
                                mgr.skillBtn[j].finalAvatarEff.SetActive(true);
                            }
                        }
                        else
                        {
                            if (obj.baseObj.IsCharType() == eCharType.Hero)
                            {
                                mgr.skillBtn[j].finalEff.SetActive(false);
                            }
                            else if (obj.baseObj.IsCharType() == eCharType.Avatar)
                            {
                                mgr.skillBtn[j].finalAvatarEff.SetActive(false);
                            }
                        }
                    }

					//final cool time
					if (!obj.IsRun() &&
						!obj.IsOnCC &&
						IsPlaying() &&
						m_iFinalSkillTime <= 0 &&
						m_bAbyssFinalSkill == false)
					{
						// When no final skill is blocking, the mana bar's visibility is settled
						// here. It is hidden for character 208 with glaurungFinal set, hidden for
						// monsters and grade 0, and shown for everyone else.
						mgr.skillBtn[j].text.text = string.Empty;
						if (obj.m_iVnum == 208 && obj.glaurungFinal == true)
						{
							if (mgr.skillBtn[j].mpBar != null)
							{
								mgr.skillBtn[j].mpBar.gameObject.SetActive(false);
							}
						}
						else if (obj.baseObj.IsCharType() == eCharType.Monster ||
							obj.baseObj.m_iGrade == 0)
						{
							if (mgr.skillBtn[j].mpBar != null)
							{
								if (mgr.skillBtn[j].mpBar.gameObject.activeSelf)
								{
									mgr.skillBtn[j].mpBar.gameObject.SetActive(false);
								}
							}
						}
						else
						{
							if (mgr.skillBtn[j].mpBar != null)
							{
								if (mgr.skillBtn[j].mpBar.gameObject.activeSelf == false)
								{
									mgr.skillBtn[j].mpBar.gameObject.SetActive(true);
								}
							}
						}
					}
					else
					{
						// While blocked, character 208 still switches its mana bar on
						// glaurungFinal. Other characters keep whatever visibility the bar already
						// had.
						if (obj.m_iVnum == 208)
						{
							mgr.skillBtn[j].text.text = string.Empty;

							if (obj.glaurungFinal == true)
							{
								if (mgr.skillBtn[j].mpBar != null)
								{
									mgr.skillBtn[j].mpBar.gameObject.SetActive(false);
								}
							}
							else
							{
								if (mgr.skillBtn[j].mpBar != null)
								{
									mgr.skillBtn[j].mpBar.gameObject.SetActive(true);
								}
							}
						}
						else
						{
							mgr.skillBtn[j].text.text = string.Empty;
						}
					}
				}
			}
        }
    }
    #region 파이널 스킬
    // 필살기 시작
    public void StartFinalSkill(bool player, CharObj obj)
    {
        // finalObj keeps the caster for later use. It is overwritten by each call.
        finalObj = obj;

        // These new lists are replaced by the battle lists just below, so the loops act on
        // arrPlayerList and arrMonsterList directly.
        List<CharObj> tempArrList = new List<CharObj>();
        List<CharObj> tempArrList2 = new List<CharObj>();

        // The caster's side goes in tempArrList and the opposing side in tempArrList2.
        if (player)
        {
            tempArrList = arrPlayerList;
            tempArrList2 = arrMonsterList;
        }
        else
        {
            tempArrList = arrMonsterList;
            tempArrList2 = arrPlayerList;
        }

        // If a final skill is already playing, every non-caster on both sides gets the background
        // FinalAnimation, including highlighted characters.
        if (m_iFinalSkillTime > 0)
        {
            for (int i = 0; i < tempArrList.Count; ++i)
            {
                if (tempArrList[i] == null)
                {
                    continue;
                }
                if (tempArrList[i] == obj)
                {
                    if (!player)
                    {
                        // The caster plays the full-weight animation. Only a player caster passes
                        // m_bSkillFinalEff as the last argument, and an enemy caster always passes
                        // false.
                        tempArrList[i].FinalAnimation(1.0f, false, true, false);
                    }
                    else
                    {
                        tempArrList[i].FinalAnimation(1.0f, false, true, m_bSkillFinalEff);
                    }
                }
                else
                {
                    tempArrList[i].FinalAnimation(0.0f, true, false, false);
                }
            }

            for (int i = 0; i < tempArrList2.Count; ++i)
            {
                if (tempArrList2[i] == null)
                {
                    continue;
                }
                tempArrList2[i].FinalAnimation(0.0f, true, false, false);
            }
        }
        else
        {
            // For a fresh final skill, the caster is animated the same way as above.
            for (int i = 0; i < tempArrList.Count; ++i)
            {
                if (tempArrList[i] == null)
                {
                    continue;
                }
                if (tempArrList[i] == obj)
                {
                    if (!player)
                    {
                        tempArrList[i].FinalAnimation(1.0f, false, true, false);
                    }
                    else
                    {
                        tempArrList[i].FinalAnimation(1.0f, false, true, m_bSkillFinalEff);
                    }
                }
                else
                {
                    // Outside auto battle, characters already highlighted are left as they are on
                    // both sides. On an overlapping call, the branch above skips this exemption.
                    if (!m_bAutoBattle && tempArrList[i].m_bHighlight)
                    {
                        continue;
                    }
                    tempArrList[i].FinalAnimation(0.0f, true, false, false);
                }
            }

            for (int i = 0; i < tempArrList2.Count; ++i)
            {
                if (tempArrList2[i] == null)
                {
                    continue;
                }
                if (!m_bAutoBattle && tempArrList2[i].m_bHighlight)
                {
                    continue;
                }
                tempArrList2[i].FinalAnimation(0.0f, true, false, false);
            }
        }

        // The end coroutine starts only when no final skill timer is running. A call made while
        // one runs only resets the timer, so a single coroutine serves overlapping final skills. A
        // negative timer takes the highlight-respecting path above and starts no coroutine.
        if (m_iFinalSkillTime == 0)
        {
			if (bTest || bSimulation)
			{
            	// Test and simulation battles use a 2-second window, and normal battles use 1
            	// second.
            	m_iFinalSkillTime = 2.0f;
			}
			else
			{
				m_iFinalSkillTime = 1.0f;
			}

            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
            {
                // Abyss stages end the final skill through their own coroutine.
                StartCoroutine(CoAbyssEndFinalSkill());
            }
            else
            {
                StartCoroutine(CoEndFinalSkill());
            }
        }
		else
		{
			// An overlapping call restarts the window at its full length. Example: a timer at 0.3
			// goes back to 1.0 in a normal battle.
			if (bTest || bSimulation)
			{
				m_iFinalSkillTime = 2.0f;
			}
			else
			{
				m_iFinalSkillTime = 1.0f;
			}
		}

        // The banner shows the caster's FINAL skill name, translated from its name ID.
        finalSkillName.text = Translation.GetStr(obj.baseObj.GetSkill(eSkillType.FINAL).m_iSkillNameID);
    }
    #endregion
    #region 시작,끝
    // 슬로우 시간 설정

    public IEnumerator CoReady()
    {
        // 게임 시작시 에 모든 버튼을 비활성화
        bLockBtn = true;
        // 슬로우 종료
        while (m_GameState == eGameState.eREADY)
        {
            yield return null;
        }
        // The multiplication happens once, only after the state leaves eREADY, and it scales
        // whatever timeScale is current.
        Time.timeScale *= c_STOPTIME_WHEN_READY;
		// WaitForSeconds counts scaled time, so the real length depends on the factor above. For
		// example, a factor of 0.5 from a scale of 1 would take about 6 real seconds.
		yield return new WaitForSeconds(3.0f);
		// The battle speed step runs only after the opening wait, and buttons stay locked until it
		// returns.
		beforeSpeedBattle();
        bLockBtn = false;
    }
    #endregion
}
