/*
 * Handles the stage-entry button. StartBattle checks the selected stage and party, and
 * AdmissionBattle then either asks the server for entry or, when offline, goes straight to a
 * scene. StartBattle reads the current StageInfo from EpicTales and finds the matching
 * StageElement in the prototype data. It stores that element in m_SelectStageElement and the map
 * index in mapNumber, and AdmissionBattle and most coroutines read both, so they must be set
 * first. Each coroutine builds an SvrParty from m_heroVnum, sends an encrypted request and waits
 * behind a loading bar. On success it copies server data into EpicTales and changes scene; on
 * failure it maps the return code to a popup.
 */
using Locus.NetMessage;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스테이지 진입버튼
/// </summary>
public class BattleStartButton : MonoBehaviour
{
    /// <summary>
    /// When true, StartBattle skips the client-side check that the black stone balance covers the
    /// stage's required stones; the coroutines can still get NotEnoughStone back from the server.
    /// </summary>
    public bool passBStone = false;

    /// <summary>
    /// Set by StartBattle for the current StageInfo and kept unchanged when no element matches;
    /// AdmissionBattle and the coroutines read its StageType and StageNum.
    /// </summary>
    public StageElement m_SelectStageElement;
    /// <summary>
    /// Copied from StageInfo.iMapIdx in StartBattle and sent to the server by the coroutines; the
    /// dungeon coroutine also uses it to pick an analytics name.
    /// </summary>
    int mapNumber;

    /// <summary>
    /// 전투 시작 버튼
    /// </summary>
    public void StartBattle()
    {
        // Blocks entry when connected and a shutdown time is set whose remaining time,
        // m_fShutDownTime minus realtimeSinceStartup, is 180 or less: 1000 - 850 = 150 blocks. A
        // shutdown time already passed gives a negative difference and also blocks, while a value
        // of 0 or below skips the check.
        if (NetworkMgr.IsConnected() && NetworkMgr.Instance.m_fShutDownTime > 0f && NetworkMgr.Instance.m_fShutDownTime - TimeManager.realtimeSinceStartup <= 180f)
        {
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10256));
            return;
        }

        StageInfo stageInfo = EpicTales.s_Instance.stageInfo;

        // Counts filled party slots, where a zero vnum marks an empty slot, so slots {12, 0, 7}
        // give a count of 2.
        int heroNumber = 0;
        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            if (EpicTales.s_Instance.m_heroVnum[i] != 0)
            {
                ++heroNumber;
            }
        }

        // A party below the popup's minimum size stops entry, and that minimum is inserted into
        // the notice text through string.Format.
        if (heroNumber < UIManager.s_Instance.m_NineUnitSelectPopup.settingMinCharNum)
        {
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(4294), UIManager.s_Instance.m_NineUnitSelectPopup.settingMinCharNum));
            return;
        }

        // Each listed stage type looks up its map by iMapIdx in the matching prototype dictionary,
        // so a map missing from it throws KeyNotFoundException. Types not listed, such as Arena,
        // leave m_SelectStageElement and mapNumber as they were.
        switch (stageInfo.stageType)
        {
            case eStageType.Adventure:
                // The scan has no break, so if several elements share the stage number the last
                // one wins; if none match, the earlier selection stays.
                for (int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[stageInfo.iMapIdx].stageElement.Count; ++i)
                {
                    if (EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[stageInfo.iMapIdx].stageElement[i].StageNum == stageInfo.iStageNum)
                    {
                        m_SelectStageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[stageInfo.iMapIdx].stageElement[i];
                    }
                }
                mapNumber = stageInfo.iMapIdx;
                break;
            // Same search as the adventure case, against the dungeon dictionary.
            case eStageType.Dungeon:
                for (int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[stageInfo.iMapIdx].stageElement.Count; ++i)
                {
                    if (EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[stageInfo.iMapIdx].stageElement[i].StageNum == stageInfo.iStageNum)
                    {
                        m_SelectStageElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[stageInfo.iMapIdx].stageElement[i];
                    }
                }
                mapNumber = stageInfo.iMapIdx;
                break;
            // Same search, against the hero story dictionary.
            case eStageType.HeroStory:
                for (int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[stageInfo.iMapIdx].stageElement.Count; ++i)
                {
                    if (EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[stageInfo.iMapIdx].stageElement[i].StageNum == stageInfo.iStageNum)
                    {
                        m_SelectStageElement = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[stageInfo.iMapIdx].stageElement[i];
                    }
                }
                mapNumber = stageInfo.iMapIdx;
                break;
            // Same search, against the abyss dictionary.
            case eStageType.Abyss:
                for (int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[stageInfo.iMapIdx].stageElement.Count; ++i)
                {
                    if (EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[stageInfo.iMapIdx].stageElement[i].StageNum == stageInfo.iStageNum)
                    {
                        m_SelectStageElement = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[stageInfo.iMapIdx].stageElement[i];
                    }
                }
                mapNumber = stageInfo.iMapIdx;
                break;

            case eStageType.GoldenIslands:
                var keyList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic.Keys);
                // A golden island map holds a single stage element, so it is taken directly
                // without matching a stage number.
                m_SelectStageElement = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[stageInfo.iMapIdx].stageElement;
                mapNumber = stageInfo.iMapIdx;
                break;
        }

        // Adventure stages with BattleType 1 have a repeat limit: once ChallengeCount reaches
        // RepeatCnt entry is refused, so 5 of 5 blocks and 4 of 5 passes.
        if (m_SelectStageElement.StageType == eStageType.Adventure && m_SelectStageElement.BattleType == 1)
        {
            if (m_SelectStageElement.ChallengeCount >= m_SelectStageElement.RepeatCnt)
            {
                UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(164));
                return;
            }
        }

        // Adventure stages with BattleType 2 or more are refused once ClearStar equals 3.
        if (m_SelectStageElement.StageType == eStageType.Adventure && m_SelectStageElement.BattleType >= 2)
        {
            if (m_SelectStageElement.ClearStar == 3)
            {
                UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4298));
                return;
            }
        }

        

        //입장 액션포인트가 0일때 예외 체크
        if (NetworkMgr.IsConnected() && !passBStone && EpicTales.s_Instance.m_iBlackStone < m_SelectStageElement.Reward.ReqStone)
        {
            //입장 팝업
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.TermsNotSatisfyPopup, false);
            // Reached when connected, passBStone is false and m_iBlackStone is below the stage
            // reward's ReqStone. For example, 4 stones against a requirement of 6 opens this popup
            // instead of entering.
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Shoes);
            return;
        }


        // Only adventure and dungeon entries check the soul stone inventory, and a count of 197 or
        // more stops entry with the inventory popup.
        if (stageInfo.stageType == eStageType.Adventure || stageInfo.stageType == eStageType.Dungeon)
        {
            if (EpicTales.s_Instance.soulStoneInven.Count >= 197)
            {
                UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.TermsNotSatisfyPopup, false);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
                return;
            }
        }

        // Counts filled slots again with the same zero-means-empty rule, this time to compare with
        // settingCharNum rather than the minimum.
        int heroNumber2 = 0;
        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            if (EpicTales.s_Instance.m_heroVnum[i] != 0)
            {
                ++heroNumber2;
            }
        }

        // If the party is smaller than the configured size, this looks for an unused eligible hero
        // that could fill a gap. Heroes with grade 0 or below are ignored. For hero story, heroes
        // below level 1 or with no story HP are also ignored, and for golden islands heroes already
        // used there. Heroes already in the party are skipped.
        if (heroNumber2 < UIManager.s_Instance.m_NineUnitSelectPopup.settingCharNum)
        {
            // Candidates come from adventureBaseObjList for every stage type, and the filters
            // below narrow them by type.
            List<BaseObj> heroList = EpicTales.s_Instance.adventureBaseObjList;
            bool isSettirgChar = false;
            for (int i = 0; i < heroList.Count; i++)
            {
                if (heroList[i].m_iGrade <= 0)
                    continue;
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory && (heroList[i].m_iHeroLevel < 1 || heroList[i].m_HeroStoryHp <= 0))
                    continue;
                if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands && heroList[i].mb_useGoldenIsland)
                    continue;

                // Cleared for each hero, then set when that hero's vnum already sits in any party
                // slot.
                isSettirgChar = false;
                foreach (var item in EpicTales.s_Instance.m_heroVnum)
                {
                    if (item == heroList[i].m_iVnum)
                    {
                        isSettirgChar = true;
                        break;
                    }
                }

                if (isSettirgChar)
                    continue;
                

                // A Free hero can fill any gap, so one eligible unused Free hero is enough to open
                // the party guide instead of entering.
                if (heroList[i].m_eBattlePosition == eBattlePosition.Free)
                {
                    UIManager.s_Instance.m_NineUnitSelectPopup.ShowNineUnitChoosePopup(NineUnitChooseKind_E.PartyGuide);
                    return;
                }
                else
                {

                    // Any other hero fits only an empty slot whose position matches its own. The
                    // position comes from the slot index as j % 3 + 1, so slots 0, 3 and 6 give 1,
                    // slots 1, 4 and 7 give 2, and slot 5 gives 5 % 3 + 1 = 3.
                    for (int j = 0; j < EpicTales.s_Instance.m_heroVnum.Length; j++)
                    {
                        if (EpicTales.s_Instance.m_heroVnum[j] != 0)
                            continue;

                        eBattlePosition position = (eBattlePosition)(j % 3 + 1);

                        if (heroList[i].m_eBattlePosition == position)
                        {
                            UIManager.s_Instance.m_NineUnitSelectPopup.ShowNineUnitChoosePopup(NineUnitChooseKind_E.PartyGuide);
                            return;
                        }

                    }
                }
            }

            // When no fitting hero was found, golden islands still opens the guide if any
            // supporter shows its active alert image; otherwise entry goes ahead with the smaller
            // party.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
            {
                for (int i = 0; i < UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.supporterList.Length; i++)
                {
                    if (UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.supporterList[i].charAlramImage.gameObject.activeSelf)
                    {
                        UIManager.s_Instance.m_NineUnitSelectPopup.ShowNineUnitChoosePopup(NineUnitChooseKind_E.PartyGuide);
                        return;
                    }
                }
            }

            AdmissionBattle();
        }
        else
        {

            // A party at full size skips the hero search, but golden islands still checks the
            // supporter alert images before entering.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
            {
                for (int i = 0; i < UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.supporterList.Length; i++)
                {
                    if (UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.supporterList[i].charAlramImage.gameObject.activeSelf)
                    {
                        UIManager.s_Instance.m_NineUnitSelectPopup.ShowNineUnitChoosePopup(NineUnitChooseKind_E.PartyGuide);
                        return;
                    }
                }
            }

            AdmissionBattle();
        }
    }

    /// <summary>
    /// 전투 입장
    /// </summary>
    public void AdmissionBattle()
    {
        // When connected, one coroutine per stage type asks the server for entry; otherwise local
        // battle data is prepared and the scene changes directly. Dungeon, Adventure, HeroStory
        // and Abyss are chosen by m_SelectStageElement.StageType, while Arena and GoldenIslands
        // are chosen by stageInfo.stageType. The element is read before the Arena test, so it must
        // be set first, and an element with Dungeon or Adventure type is routed there before
        // stageInfo is consulted.
        StageInfo stageInfo = EpicTales.s_Instance.stageInfo;

        if (NetworkMgr.IsConnected())
        {
            if (m_SelectStageElement.StageType == eStageType.Dungeon)
            {
                StartCoroutine(CoStartDungeon());
            }
            else if (m_SelectStageElement.StageType == eStageType.Adventure)
            {
                StartCoroutine(CoStartAdventure());
            }
            else if (stageInfo.stageType == eStageType.Arena)
            {
                // Arena entry checks the defence lineup by counting non-zero vnums in
                // m_ArenaDefenceCharVnum. Exactly 6 goes on, fewer shows a notice, and a count
                // above 6 does nothing.
                int heroNumber = 0;
                for (int i = 0; i < EpicTales.s_Instance.m_ArenaDefenceCharVnum.Length; i++)
                {
                    if (EpicTales.s_Instance.m_ArenaDefenceCharVnum[i] != 0)
                    {
                        ++heroNumber;
                    }
                }

                if (heroNumber == 6)
                {
                    // Refuses when no challenges remain and m_ArenaExtraTime still lies ahead of
                    // the current time. Once that time has passed, the request is sent even with a
                    // count of 0 or below.
                    if (EpicTales.s_Instance.m_ArenaChallengeCount <= 0 && EpicTales.s_Instance.m_ArenaExtraTime - TimeManager.realtimeSinceStartup > 0)
                    {
                        UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
                        UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(429));
                    }
                    else
                    {
                        StartCoroutine(CoStartArena());
                    }
                }
                else if (heroNumber < 6)
                {
                    UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(428));
                }
            }
            else if (m_SelectStageElement.StageType == eStageType.HeroStory)
            {
                StartCoroutine(CoStartHeroStory());
            }
            else if (m_SelectStageElement.StageType == eStageType.Abyss)
            {
                StartCoroutine(CoStartAbyss());
            }
            else if (stageInfo.stageType == eStageType.GoldenIslands)
            {
                StartCoroutine(CoStartGoldenIsland());
            }
        }
        else
        {
            // Offline path: battle data is built locally and the scene changes at once, with no
            // server request.
            EpicTales.s_Instance.SetBattleHeroInfo();
            EpicTales.s_Instance.splashScreen.ShowSplash(true);

            if (stageInfo.stageType == eStageType.Arena)
            {
                SceneManager.s_Instance.ChangeScene("TestScene");
            }
            else if (stageInfo.stageType == eStageType.Adventure)
            {
                SceneManager.s_Instance.ChangeScene("TestScene");
            }
            else if (stageInfo.stageType == eStageType.Dungeon)
            {
                SceneManager.s_Instance.ChangeScene("TestScene");
            }
            else if (stageInfo.stageType == eStageType.HeroStory)
            {
                SceneManager.s_Instance.ChangeScene("TestScene");
            }
            else if (stageInfo.stageType == eStageType.Abyss)
            {
                // Abyss is the only listed type with its own scene; the other listed types use
                // TestScene, and any other type falls back to BattleScene.
                SceneManager.s_Instance.ChangeScene("AbyssScene");
            }
            else if (stageInfo.stageType == eStageType.GoldenIslands)
            {
                SceneManager.s_Instance.ChangeScene("TestScene");
            }
            else
            {
                SceneManager.s_Instance.ChangeScene("BattleScene");
            }
        }
    }

    public IEnumerator CoStartDungeon()
    {
        // Requests dungeon entry. It sends every party slot cast to short, with empty ones as 0,
        // along with the popup's chosen party slot number, the map, the stage number and
        // m_IntervalWeek.
        List<short> heroList = new List<short>();
        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            heroList.Add((short)EpicTales.s_Instance.m_heroVnum[i]);
        }

        SvrParty party = new SvrParty();
        party.StageType = (byte)m_SelectStageElement.StageType;
        party.Slot = UIManager.s_Instance.m_NineUnitSelectPopup.currentSlotNum;
        party.HeroId = heroList;

        var response = NetworkMgr.GameServer.SendOPREncrypted<List<int>, float, Dictionary<int, ProtoAbility>, Dictionary<int, List<ProtoAbility>>>(
            "sendStartDungeonOPR", m_SelectStageElement.StageType, party, mapNumber, m_SelectStageElement.StageNum, EpicTales.s_Instance.m_IntervalWeek);

        // Execution resumes here after the request finishes, with the loading bar shown while
        // waiting.
        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            // Result1 is a list: element 0 is the treasure box count for the stage, and element 1
            // goes with Result2 into SyncBlackStoneFromServer.
            DBG.Log("Start Treasure Cnt : " + response.Result1[0]);
            EpicTales.s_Instance.stageInfo.SetBoxCnt(response.Result1[0]);
            EpicTales.s_Instance.splashScreen.ShowSplash(true);
            // Hero and monster stat tables from the server replace the stored ones before the
            // battle hero info, party and navigation stage are set.
            EpicTales.s_Instance.heroStatDic = response.Result3;
            EpicTales.s_Instance.monsterStatDic = response.Result4;
            EpicTales.s_Instance.SyncBlackStoneFromServer(response.Result1[1], response.Result2);
            EpicTales.s_Instance.SetServerToBattleHeroInfo();
            EpicTales.s_Instance.SetBattleParty(party);
            EpicTales.s_Instance.SetNavigationStage();

            EpicTales.s_Instance.AchievementUpdate(53, 1);

            //GA : 던전 타입별로 재진입 리텐션
            int iStageIdx = m_SelectStageElement.StageNum;
            string sName = string.Empty; 

            // Builds the dungeon analytics name from the map and only the last digit of the stage
            // number: map 2001 with stage 20013 gives "20013".Substring(4, 1) = "3", so
            // DunGold_03. Maps outside 2001 to 2006 leave the name empty, and no retention is
            // recorded.
            if (mapNumber == 2001)
                sName = string.Format("DunGold_0{0}", iStageIdx.ToString().Substring(iStageIdx.ToString().Length-1,1));
            else if (mapNumber == 2002)
                sName = string.Format("DunGiant_0{0}", iStageIdx.ToString().Substring(iStageIdx.ToString().Length - 1, 1));
            else if (mapNumber == 2003)
                sName = string.Format("DunBeast_0{0}", iStageIdx.ToString().Substring(iStageIdx.ToString().Length - 1, 1));
            else if (mapNumber == 2004)
                sName = string.Format("DunDevil_0{0}", iStageIdx.ToString().Substring(iStageIdx.ToString().Length - 1, 1));
            else if (mapNumber == 2005)
                sName = string.Format("DunSpirit_0{0}", iStageIdx.ToString().Substring(iStageIdx.ToString().Length - 1, 1));
            else if (mapNumber == 2006)
                sName = string.Format("DunHuman_0{0}", iStageIdx.ToString().Substring(iStageIdx.ToString().Length - 1, 1));

            if (!string.IsNullOrEmpty(sName))
                EpicTales.s_Instance.SetRetention(sName);

            // The scene changes only after all the state above has been stored.
            SceneManager.s_Instance.ChangeScene("TestScene");
        }
        else if (response.ReturnCode == (short)ErrorCode.NotEnoughTime)
        {
            DBG.Log(ErrorCode.NotEnoughTime.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6021));
        }
        else if (response.ReturnCode == (short)ErrorCode.NotEnoughCount)
        {
            DBG.Log(ErrorCode.NotEnoughCount.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6020));
        }
        else if (response.ReturnCode == (short)ErrorCode.NoStageInfo)
        {
            DBG.Log(ErrorCode.NoStageInfo.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(430));
        }
        else if (response.ReturnCode == (short)ErrorCode.NoStageEnter)
        {
            DBG.Log(ErrorCode.NoStageEnter.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6019));
        }
        else if (response.ReturnCode == (short)ErrorCode.NotEnoughStone)
        {
            DBG.Log(ErrorCode.NotEnoughTime.ToString() + " : " + response.ReturnCode);
            // A stone shortage reported by the server opens the same requirement popup that
            // StartBattle uses for its client-side check.
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Shoes);
        }
        else if (response.ReturnCode == (short)ErrorCode.IsLowLevel)
        {
            DBG.Log(ErrorCode.IsLowLevel.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6003));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }

    public IEnumerator CoStartAdventure()
    {
        // Requests adventure entry. The party is built as in CoStartDungeon, and a false flag is
        // sent ahead of the stage type.
        List<short> heroList = new List<short>();
        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            heroList.Add((short)EpicTales.s_Instance.m_heroVnum[i]);
        }

        SvrParty party = new SvrParty();
        party.StageType = (byte)m_SelectStageElement.StageType;
        party.Slot = UIManager.s_Instance.m_NineUnitSelectPopup.currentSlotNum;
        party.HeroId = heroList;

        var response = NetworkMgr.GameServer.SendOPREncrypted<int, int, float, Dictionary<int, ProtoAbility>, Dictionary<int, List<ProtoAbility>>>(
            "sendStartAdventureOPR", false, m_SelectStageElement.StageType, party, mapNumber, m_SelectStageElement.StageNum);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            // Stores the entry time in testTime.
            EpicTales.s_Instance.testTime = TimeManager.realtimeSinceStartup;
            // Here Result1 is a single box count and Result2 and Result3 are the black stone
            // values, whereas the dungeon response packs the count into a list.
            DBG.Log("Start Treasure Cnt : " + response.Result1);
            EpicTales.s_Instance.stageInfo.SetBoxCnt(response.Result1);
            EpicTales.s_Instance.splashScreen.ShowSplash(true);
            EpicTales.s_Instance.heroStatDic = response.Result4;
            EpicTales.s_Instance.monsterStatDic = response.Result5;
            EpicTales.s_Instance.SyncBlackStoneFromServer(response.Result2, response.Result3);
            EpicTales.s_Instance.SetServerToBattleHeroInfo();
            EpicTales.s_Instance.SetBattleParty(party);
            EpicTales.s_Instance.SetNavigationStage();

            //튜토
            if (EpicTales.IsTutorial((int)Tutorial.Start))
            {
                // When IsTutorial reports the Start step, SetTutorial is called for it. After that
                // at most one first-time event is recorded, with Stage1 taking precedence over
                // Stage2.
                EpicTales.SetTutorial((int)Tutorial.Start);
            }

            if (EpicTales.IsTutorial((int)Tutorial.Stage1))
            {
                EpicTales.s_Instance.SetFirstTimeExperience("N05_Tuto1-1");
            }
            else if (EpicTales.IsTutorial((int)Tutorial.Stage2))
            {
                EpicTales.s_Instance.SetFirstTimeExperience("N06_Tuto1-2");
            }


            EpicTales.s_Instance.SetRetention("Stage_Enter");

            SceneManager.s_Instance.ChangeScene("TestScene");
        }
        else if (response.ReturnCode == (short)ErrorCode.NoStageEnter)
        {
            DBG.Log(ErrorCode.NoStageEnter.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(424));
        }
        else if (response.ReturnCode == (short)ErrorCode.NoStageInfo)
        {
            DBG.Log(ErrorCode.NoStageInfo.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(425));
        }
        else if (response.ReturnCode == (short)ErrorCode.NotEnoughStone)
        {
            DBG.Log("Not enough BlackStone");
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Shoes);
        }
        else if (response.ReturnCode == (short)ErrorCode.SoulStoneInvenFull)
        {
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
        }
        else if (response.ReturnCode == (short)ErrorCode.OverChallengeCount)
        {
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(164));
        }
        else if (response.ReturnCode == (short)ErrorCode.NotEnoughLevel)
        {
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6003));
        }
        else if (response.ReturnCode == (short)ErrorCode.AddScheduledCondition)     //시즌4 온리온리 제한
        {
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4298));
        }
        else
        {
            // Codes without their own branch here go to ProcessError, including ones the dungeon
            // handles itself, such as NotEnoughTime.
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }

    public IEnumerator CoStartArena()
    {
        // Requests an arena battle against stageInfo.arenaPartnerID, sending the player's rank and
        // the party. The slot is always 0, and the stage type is fixed to Arena rather than read
        // from m_SelectStageElement.
        List<short> heroList = new List<short>();
        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            heroList.Add((short)EpicTales.s_Instance.m_heroVnum[i]);
        }

        SvrParty party = new SvrParty();
        party.StageType = (byte)eStageType.Arena;
        party.Slot = 0;
        party.HeroId = heroList;

        var response = NetworkMgr.GameServer.SendOPREncrypted<bool, Dictionary<int, ProtoAbility>, ArenaSystem.Arena, float>(
            "sendStartArenaBattleOPR", EpicTales.s_Instance.stageInfo.arenaPartnerID, EpicTales.s_Instance.m_MyArenaRank, party);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            // Copies the current rank into m_MyBeforeRank before any arena state changes.
            EpicTales.s_Instance.m_MyBeforeRank = EpicTales.s_Instance.m_MyArena.Rank;
            // One challenge is used locally, and AdmissionBattle tests this count against 0 on the
            // next entry.
            --EpicTales.s_Instance.m_ArenaChallengeCount;
            EpicTales.s_Instance.splashScreen.ShowSplash(true);
            EpicTales.s_Instance.heroStatDic = response.Result2;
            ArenaSystem.Arena recvPartner = response.Result3;

            // Adds realtimeSinceStartup to the server's Result4, so 300 + 1200 = 1500, which
            // AdmissionBattle later compares with the current time.
            EpicTales.s_Instance.m_ArenaExtraTime = response.Result4 + TimeManager.realtimeSinceStartup;

            EpicTales.s_Instance.SetServerToBattleHeroInfo();
            EpicTales.s_Instance.SetBattleParty(party);

            // Replaces the cached partner with the server's copy by matching Id. Null entries and
            // entries with Id or Rank 0 are skipped, and nothing changes when no Id matches.
            for (int i = 0; i < EpicTales.s_Instance.m_ArenaPartner.Count; ++i)
            {
                if (EpicTales.s_Instance.m_ArenaPartner[i] == null || EpicTales.s_Instance.m_ArenaPartner[i].Id == 0 || EpicTales.s_Instance.m_ArenaPartner[i].Rank == 0)
                    continue;

                if (EpicTales.s_Instance.m_ArenaPartner[i].Id == recvPartner.Id)
                {
                    EpicTales.s_Instance.m_ArenaPartner[i] = recvPartner;
                    break;
                }
            }
            EpicTales.s_Instance.SetNavigationStage();

            EpicTales.s_Instance.AchievementUpdate(54, 1);

            EpicTales.s_Instance.SetRetention("Arena_Enter");
            SceneManager.s_Instance.ChangeScene("TestScene");
        }
        else
        {
            // ArenaErrorCheck handles every failure code first, and a stone shortage also hides
            // the current popup and refreshes the arena menu.
            EpicTales.s_Instance.ArenaErrorCheck(response.ReturnCode);

            if (response.ReturnCode == (short)ErrorCode.NotEnoughStone)
            {
                UIManager.s_Instance.IsShowPopupHide();
                UIManager.s_Instance.m_ArenaMenu.RefreshArenaInfos();
            }
        }
    }

    public IEnumerator CoStartHeroStory()
    {
        // Requests hero story entry with slot 0. The last argument is the stage number modulo
        // 400100, so 400103 % 400100 = 3, and values below 400100 pass through unchanged.
        List<short> heroList = new List<short>();

        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            heroList.Add((short)EpicTales.s_Instance.m_heroVnum[i]);
        }

        SvrParty party = new SvrParty();
        party.StageType = (byte)m_SelectStageElement.StageType;
        party.Slot = 0;
        party.HeroId = heroList;

        var response = NetworkMgr.GameServer.SendOPREncrypted<Dictionary<int, ProtoAbility>, Dictionary<int, List<ProtoAbility>>, ArenaSystem.ArenaStory>(
            "sendStartHeroStoryOPR", m_SelectStageElement.StageType, party, mapNumber, m_SelectStageElement.StageNum, EpicTales.s_Instance.stageInfo.iStageNum % 400100);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            EpicTales.s_Instance.splashScreen.ShowSplash(true);
            EpicTales.s_Instance.heroStatDic = response.Result1;
            EpicTales.s_Instance.monsterStatDic = response.Result2;
            // Result3 is stored as the hero story arena data alongside the two stat tables.
            EpicTales.s_Instance.m_ArenaHeroStory = response.Result3;
            EpicTales.s_Instance.SetServerToBattleHeroInfo();
            EpicTales.s_Instance.SetBattleParty(party);
            EpicTales.s_Instance.SetNavigationStage();

            EpicTales.s_Instance.AchievementUpdate(55, 1);

            EpicTales.s_Instance.SetRetention("HeroBattle_Enter");
            SceneManager.s_Instance.ChangeScene("TestScene");
        }
        else if (response.ReturnCode == (short)ErrorCode.NoStageInfo)
        {
            DBG.Log(ErrorCode.NoStageInfo.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(430));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }

    public IEnumerator CoStartAbyss()
    {
        // Requests abyss entry with slot 0; the response's Result1 carries the abyss state.
        List<short> heroList = new List<short>();
        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            heroList.Add((short)EpicTales.s_Instance.m_heroVnum[i]);
        }

        SvrParty party = new SvrParty();
        party.StageType = (byte)m_SelectStageElement.StageType;
        party.Slot = 0;
        party.HeroId = heroList;

        var response = NetworkMgr.GameServer.SendOPREncrypted<SvrAbyss, Dictionary<int, ProtoAbility>, Dictionary<int, List<ProtoAbility>>>(
            "sendStartAbyssOPR", m_SelectStageElement.StageType, party, mapNumber, m_SelectStageElement.StageNum);

        yield return response.WaitUntilDoneWithLoadingBar();

        if (response.IsSucceeded)
        {
            EpicTales.s_Instance.splashScreen.ShowSplash(true);
            // The abyss state is applied through SetAbyssInfo with false before the stat tables
            // are replaced.
            EpicTales.s_Instance.SetAbyssInfo(response.Result1, false);
            EpicTales.s_Instance.heroStatDic = response.Result2;
            EpicTales.s_Instance.monsterStatDic = response.Result3;
            EpicTales.s_Instance.SetServerToBattleHeroInfo();
            EpicTales.s_Instance.SetBattleParty(party);
            EpicTales.s_Instance.SetNavigationStage();

            EpicTales.s_Instance.AchievementUpdate(56, 1);

            // Picks the retention event. % binds tighter than -, so the stage's step within the
            // map is found first and then 1 is subtracted: mapNumber 3 and StageNum 30005 give 5 -
            // 1 = 4. If that equals ClearStep it records Abyss_Enter, otherwise Abyss_ReEnter.
            // ClearStep is always read from the TowerType.ABYSS entry, whatever mapNumber is.
            if (m_SelectStageElement.StageNum % (mapNumber * 10000) - 1 == EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].ClearStep)
            {
                EpicTales.s_Instance.SetRetention("Abyss_Enter");
            }
            else
            {
                EpicTales.s_Instance.SetRetention("Abyss_ReEnter");
            }

            // Abyss battles load AbyssScene, as the offline path in AdmissionBattle also does.
            SceneManager.s_Instance.ChangeScene("AbyssScene");
        }
        else if (response.ReturnCode == (short)ErrorCode.NoStageInfo)
        {
            DBG.Log(ErrorCode.NoStageInfo.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(372));
        }
        else if (response.ReturnCode == (short)ErrorCode.NotEnoughTime)
        {
            DBG.Log(ErrorCode.NotEnoughTime.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6021));
        }
        else if (response.ReturnCode == (short)ErrorCode.NotEnoughCount)
        {
            DBG.Log(ErrorCode.NotEnoughCount.ToString() + " : " + response.ReturnCode);
            UIManager.s_Instance.ShowPopup(global::POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6020));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }

    public IEnumerator CoStartGoldenIsland()
    {
        // Requests a golden island battle with slot 0, sending the party, the map and every
        // mercenary vnum, zeros included.
        List<short> heroList = new List<short>();

        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            heroList.Add((short)EpicTales.s_Instance.m_heroVnum[i]);
        }

        SvrParty party = new SvrParty();
        party.StageType = (byte)m_SelectStageElement.StageType;
        party.Slot = 0;
        party.HeroId = heroList;

        List<int> mercernaryOwnerIdList = new List<int>();

        List<int> mercernaryVnumList = new List<int>();
        for (int i = 0; i < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; i++)
        {
            mercernaryVnumList.Add(EpicTales.s_Instance.m_mercernaryHeroVnum[i]);
        }

        var response = NetworkMgr.GameServer.SendOPREncrypted<Dictionary<int, ProtoAbility>, Dictionary<int, List<ProtoAbility>>, List<short>, int>(
            "sendStartGoldenIslandBattleOPR", m_SelectStageElement.StageType, party, mapNumber, mercernaryVnumList, 0);


        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            EpicTales.s_Instance.splashScreen.ShowSplash(true);
            EpicTales.s_Instance.heroStatDic = response.Result1;
            EpicTales.s_Instance.monsterStatDic = response.Result2;
            // The challenge count is 3 minus Result4, so a Result4 of 1 leaves 2 and a Result4
            // above 3 gives a negative count.
            EpicTales.s_Instance.m_GoldenIslandChallengeCount = 3 - response.Result4;

            // Each vnum in Result3 is flagged as used on golden islands, and StartBattle's hero
            // search then skips it. A vnum missing from baseObjDic throws KeyNotFoundException.
            for (int i = 0; i < response.Result3.Count; ++i)
            {
                int vnum = response.Result3[i];
                EpicTales.s_Instance.baseObjDic[vnum].mb_useGoldenIsland = true;
            }

            EpicTales.s_Instance.SetServerToBattleHeroInfo();

            // Slots are set to 0 after SetServerToBattleHeroInfo and before SetBattleParty. The
            // party stored for battle therefore holds 0 in every slot, while the request itself
            // carried the real ids.
            for (int i = 0; i < party.HeroId.Count; ++i)
            {
                party.HeroId[i] = 0;
            }

            EpicTales.s_Instance.SetBattleParty(party);
            EpicTales.s_Instance.SetNavigationStage();

            SceneManager.s_Instance.ChangeScene("TestScene");
        }
        else
        {
            // All failures go to GoldenIslandErrorCheck with the return code.
            EpicTales.s_Instance.GoldenIslandErrorCheck(response.ReturnCode);
        }
    }

}
