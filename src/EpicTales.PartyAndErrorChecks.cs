/*
 * Applies server data to the client's singleton game state and turns server result codes into user
 * feedback. Party methods fill `partyDic` and copy one saved party into `m_heroVnum`. Equipment
 * and soul-stone methods rebuild hero gear and the `soulStoneInven` and `equipedSoulStone`
 * collections, and recompute hero stats with `SetUpdateCharStat` after each change. Arena setup
 * runs in a chain: `SetMyArenaInfo` starts a coroutine whose callback, `SetArenaParterInfo`,
 * stores the opponents and advances `LogoSceneManager`. The two error checkers return true only on
 * success, and otherwise either log text or show a popup, depending on whether `UIManager` exists.
 */
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;

public partial class EpicTales : MonoBehaviour
{
    /// <summary>
    /// Copies the hero ids of party `slotNum` for `stageType` into `m_heroVnum`, padding the rest
    /// with zeros. When the stage or the slot is unknown, the array ends up all zeros. The saved
    /// party's `HeroId` list must not be longer than `m_heroVnum`, or the copy runs past the
    /// array's end.
    /// </summary>
    public void SetStageParty( byte stageType, byte slotNum = 0)
    {
        if (partyDic.ContainsKey(stageType))
        {
            // Clears the array first, so a shorter party (for example 3 heroes in a 5-entry array)
            // leaves zeros in the trailing entries instead of ids from an earlier party.
            for (int i = 0; i < m_heroVnum.Length; ++i)
            {
                m_heroVnum[i] = 0;
            }

            // Because this `if` has no braces, the `for` statement is its whole body, and the
            // `else` below pairs with this `if`.
            if (partyDic[stageType].partyInfo.ContainsKey( slotNum)  )
                for (int i = 0; i < partyDic[stageType].partyInfo[slotNum].HeroId.Count; ++i)
                {
                    m_heroVnum[i] = partyDic[stageType].partyInfo[slotNum].HeroId[i];
                }
            else
            {
                for (int i = 0; i < m_heroVnum.Length; ++i)
                {
                    m_heroVnum[i] = 0;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_heroVnum.Length; ++i)
            {
                m_heroVnum[i] = 0;
            }
        }
    }
    /// <summary>
    /// Stores a server party under its stage type and slot number, creating the stage entry on
    /// first use. An existing slot is overwritten, so the latest party received for a stage and
    /// slot wins.
    /// </summary>
    public void SetBattleParty(SvrParty party)
    {
        if (partyDic.ContainsKey(party.StageType))
        {
            // Both branches end with the party stored under `party.Slot`. The indexer adds a
            // missing key or replaces an existing one, and `Add` is only reached when the
            // dictionary is empty, so it cannot hit a duplicate key.
            if (partyDic[party.StageType].partyInfo.Count > 0)
            { partyDic[party.StageType].partyInfo[party.Slot] = party; }
            else
            { partyDic[party.StageType].partyInfo.Add(party.Slot, party); }
        }
        else
        {
            // Creates the per-stage container for a stage type seen for the first time, holding
            // just this one slot.
            DicParty dic = new DicParty();
            dic.partyInfo.Add(party.Slot, party);
            partyDic.Add(party.StageType, dic);
        }
    }

    /// <summary>
    /// Sets `mb_setSaveData` to record whether a previous menu was saved for navigation to return
    /// to. Coming back from either hero menu also resets the remembered material item.
    /// </summary>
    public void SetNavigationStage()
    {
        if (s_Instance.m_SaveMenuInfo.m_BeforeMenu != MENUNAME_E.NONE)
        {
            // Only these two menus reset `mi_LastMaterialItemVnum` to 0. Any other saved menu
            // keeps it.
            if (s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroSelectCanvas
                || s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroPlaceMenu)
            {
                s_Instance.m_SaveMenuInfo.mi_LastMaterialItemVnum = 0;
            }

            s_Instance.m_SaveMenuInfo.mb_setSaveData = true;
        }
        else
        {
            s_Instance.m_SaveMenuInfo.mb_setSaveData = false;
        }
    }

    /// <summary>
    /// Rebuilds the hero's equipment slots 0 to 3 from the server inventory, keyed by slot number,
    /// then recomputes the hero's stats once. A null inventory or a non-positive hero id returns
    /// before any change. The hero id must already exist in `baseObjDic`, because the dictionary
    /// indexer throws on a missing key.
    /// </summary>
    public void SetHeroEquip(Dictionary<byte, SvrEquipInven> inven, short heroId)
    {
        if (inven == null || heroId <= 0)
        {
            return;
        }

        BaseObj curBase = baseObjDic[heroId];
        for (byte i = 0; i < 4; i++)
        {
            if (inven.ContainsKey(i) && inven[i] != null)
            {
                // Each equipped entry gets a new `ProtoEquip` built from its item number. Exp,
                // upgrade total and option data are then copied on top of it.
                ProtoEquip protoEquip = new ProtoEquip(inven[i].Vnum);
                if (inven[i] != null)
                {
                    protoEquip.equipExp = inven[i].Exp;
                    protoEquip.totalUpgrade = inven[i].TotalGrade;
                    // Copies options by index, so the target's `optionEquipInfo` must hold at
                    // least as many entries as the server list.
                    for (int j = 0; j < inven[i].optionEquipInfo.Count; j++)
                    {
                        protoEquip.optionEquipInfo[j] = inven[i].optionEquipInfo[j];
                    }
                }
                // Equipment stats are derived after exp, upgrade and options are set, and before
                // the item goes into the hero's slot, so that `SetUpdateCharStat` below reads
                // finished values.
                protoEquip.SetUpdateEquipStat();
                protoEquip.EquipSlotKey = inven[i].EqSer;
                curBase.equipSlot[(int)i] = protoEquip;
            }
            // 장착 하지 않았을 경우는 갱신 하지 않습니다.
        }


        // Runs once after all four slots are handled, so the character stats reflect the whole
        // equipment set.
        curBase.SetUpdateCharStat();
    }

    /// <summary>
    /// Replaces all soul-stone state with the server list. Stones with a hero id above 0 go into
    /// `equipedSoulStone[heroId][SoulStoneSlot]`, and the rest go into `soulStoneInven` keyed by
    /// serial number. Entries whose item number is not in the prototype table are dropped.
    /// </summary>
    public void SetSoulStoneInfo(List<SvrSoulStone> soulStoneInfoList)
    {
        // Both collections are cleared first, so a stone the server no longer reports does not
        // survive in either one.
        soulStoneInven.Clear();
        equipedSoulStone.Clear();

        for (int i = 0; i < soulStoneInfoList.Count; i++)
        {
            SvrSoulStone dbSoulStone = soulStoneInfoList[i];
            // soulStoneVnum check
            if (!m_protoDataMgr.soulStoneElementDic.ContainsKey((int)dbSoulStone.Vnum))
            {
                continue;
            }

            // The stone is built from its item number and main option. The server's serial number
            // becomes its `slotKey`, which keys the inventory and is the key `SetEquipedSoulStone`
            // expects.
            ProtoSoulStone tmpSoulStone = new ProtoSoulStone((int)dbSoulStone.Vnum, (int)dbSoulStone.MainOptionID);
            tmpSoulStone.slotKey = dbSoulStone.SerNum;

            tmpSoulStone.grade = dbSoulStone.Grade;
            tmpSoulStone.totalReinforce = dbSoulStone.Reinforce;
            // subOption Data set
            for ( int o = 0; o < dbSoulStone.SubOptionID.Count; ++o)
            {
                // A sub-option id with no prototype data becomes `eAbilityType.None` with value 0,
                // keeping its position in the list. Value `o` is read from `SubValue` at the same
                // index as its id.
                if (m_protoDataMgr.soulStoneSubOptionDataElementDic.ContainsKey(dbSoulStone.SubOptionID[o]))
                {
                    tmpSoulStone.subOption[o].abilityType = m_protoDataMgr.soulStoneSubOptionDataElementDic[dbSoulStone.SubOptionID[o]].AbilityType;
                    tmpSoulStone.subOption[o].Value = dbSoulStone.SubValue[o];
                }
                else
                {
                    tmpSoulStone.subOption[o].abilityType = eAbilityType.None;
                    tmpSoulStone.subOption[o].Value = 0;
                }
            }

            // Stone stats are derived after grade, reinforce and every sub-option are set, so the
            // stats include all of them.
            tmpSoulStone.SetUpdateSoulStoneStat();

            // 장착된 영혼석
            if (dbSoulStone.HeroId > 0)
            {
                // If two stones report the same hero and slot, the one later in the list replaces
                // the earlier one, because the existing entry is removed before `Add`.
                if (equipedSoulStone.ContainsKey(dbSoulStone.HeroId))
                {
                    if (equipedSoulStone[dbSoulStone.HeroId].ContainsKey(tmpSoulStone.soulStoneElement.SoulStoneSlot))
                    {
                        equipedSoulStone[dbSoulStone.HeroId].Remove(tmpSoulStone.soulStoneElement.SoulStoneSlot);
                    }
                    equipedSoulStone[dbSoulStone.HeroId].Add(tmpSoulStone.soulStoneElement.SoulStoneSlot, tmpSoulStone);
                }
                else
                {
                    // The first stone seen for a hero creates that hero's slot dictionary.
                    equipedSoulStone.Add(dbSoulStone.HeroId, new SoulStoneElementDic());
                    equipedSoulStone[dbSoulStone.HeroId].Add(tmpSoulStone.soulStoneElement.SoulStoneSlot, tmpSoulStone);
                }

                // Recomputes the owner's stats after each equipped stone. The hero id must exist
                // in `baseObjDic`, or the indexer throws.
                baseObjDic[dbSoulStone.HeroId].SetUpdateCharStat();
            }
            // 가방에 있는 영혼석
            else
            {
                // `Add` throws on a duplicate key, so serial numbers of unequipped stones must be
                // unique within the list.
                soulStoneInven.Add(tmpSoulStone.slotKey, tmpSoulStone);
            }
        }
    }


    // 장착할 영혼석의 slotKey와 현재 슬롯 번호를 받아 장착 및 해제.
    public void SetEquipedSoulStone( short heroId, long slot, long slotKey = 0)
    {
        // A `slotKey` of 0 means unequip. If the slot is empty, no stone moves, but stats are
        // still recomputed at the end.
        if (slotKey == 0)
        {
            if (equipedSoulStone.ContainsKey(heroId) && equipedSoulStone[heroId].ContainsKey(slot) )
            {
                // Takes a new `ProtoSoulStone` built from the equipped stone before removing the
                // slot, then files it in the inventory under its own `slotKey`.
                ProtoSoulStone releaseSoulStone = new ProtoSoulStone( equipedSoulStone[heroId][slot] );

                equipedSoulStone[heroId].Remove(slot);

                // 인벤토리로 이동
                soulStoneInven.Add(releaseSoulStone.slotKey, releaseSoulStone);
            }
        }
        else
        {
            // 해당 영웅에 슬롯 정보가 있을때
            if (equipedSoulStone.ContainsKey(heroId))
            {
                // 이미 장착되어 있을때, Swap 시킨다.
                if ( equipedSoulStone[heroId].ContainsKey(slot) )
                {
                    // 해당 영웅의 해당 장비 해제, 인벤토리로 이동
                    ProtoSoulStone releaseSoulStone = new ProtoSoulStone( equipedSoulStone[heroId][slot] );
                    // Swap order: the current stone leaves slot `slot` and goes to the inventory,
                    // then the stone `slotKey` leaves the inventory and takes the slot. For
                    // example, hero 5 with stone A in slot 2 and `slotKey` B ends with B in slot 2
                    // and A in the inventory.
                    equipedSoulStone[heroId].Remove(slot);
                    // This `Add` throws if the inventory already holds a stone with the released
                    // stone's key.
                    soulStoneInven.Add(releaseSoulStone.slotKey, releaseSoulStone);

                    // 장착시킬 장비 인벤 -> 해제된 슬롯에 원활한 장착
                    ProtoSoulStone beforeSlotSoulStone = new ProtoSoulStone( soulStoneInven[slotKey] );
                    // Removing the key from the inventory keeps a stone from appearing both
                    // equipped and in the bag. `slotKey` must be present, or the lookup above
                    // throws.
                    soulStoneInven.Remove(slotKey);

                    equipedSoulStone[heroId].Add(slot, beforeSlotSoulStone);
                }
                // 장착상태가 아니면
                else
                {
                    // The slot is free, so the inventory stone moves in directly without touching
                    // any other stone.
                    ProtoSoulStone swapToEquipSoulStone = new ProtoSoulStone( soulStoneInven[slotKey] );
                    equipedSoulStone[heroId].Add(slot, swapToEquipSoulStone);
                    s_Instance.soulStoneInven.Remove(slotKey);
                }
            }
            else
            {
                // The hero has no slot dictionary yet, so one is created before the stone is
                // placed.
                equipedSoulStone.Add(heroId, new SoulStoneElementDic());

                // 장착시킬 영혼석 인벤 -> 슬롯에 장착
                ProtoSoulStone swapToEquipSoulStone = new ProtoSoulStone( soulStoneInven[slotKey] );
                equipedSoulStone[heroId].Add(slot, swapToEquipSoulStone);
                s_Instance.soulStoneInven.Remove(slotKey);
            }
        }

        // Runs on every path, including an unequip of an empty slot, so the hero must exist in
        // `baseObjDic`.
        baseObjDic[heroId].SetUpdateCharStat();
    }

    /// <summary>
    /// Copies the server's hero record onto the matching `BaseObj`, then recomputes its stats. A
    /// null record or a non-positive hero id is ignored, and a hero id missing from `baseObjDic`
    /// throws.
    /// </summary>
    public void SetHerosInfo(HeroInfo heroInfo)
    {
        if (heroInfo == null || heroInfo.HeroId <= 0)
        {
            return;
        }
        BaseObj curBase = baseObjDic[heroInfo.HeroId];
        curBase.m_iGrade = heroInfo.HeroGrade;
        curBase.m_iUpgrade = heroInfo.HeroUpGrade;
        curBase.m_iHeroLevel = heroInfo.HeroLevel;
        curBase.m_iHeroExp = heroInfo.HeroExp;
        curBase.m_iAbsorption = heroInfo.Absorption;
        curBase.m_iTranscendence = heroInfo.Transcendence;
        curBase.m_iSoulStone = heroInfo.SoulStone;
        curBase.m_iTranscendenceStone = heroInfo.TranscendenceStone;
        curBase.m_iTraining = heroInfo.HeroTraining;
        curBase.m_iTrainingPt = heroInfo.TrainingPt;
        // Both the training field and the done-training count take the same `HeroTraining` value.
        curBase.m_iCurrentDoneTraininCount = heroInfo.HeroTraining;
        // The training limit is five per training data entry. For example, 4 entries give 20.
        curBase.m_iMaxTrainingCount = m_protoDataMgr.trainingDataList.Count * 5;
        curBase.m_HeroStoryHp = heroInfo.HeroHp;
        curBase.m_HeroStoryMp = heroInfo.HeroMp;
        // During the dungeon tutorial this one hero gets grade 0 and 10 soul stones, replacing the
        // server values set just above.
        if (IsTutorial(TutorialTypeAll.Dungeon) && heroInfo.HeroId == (int)HERO_VNUM.DM_V_LINK)
        {
            curBase.m_iGrade = 0;
            curBase.m_iSoulStone = 10;
        }

        // Five skill slots, 0 to 4, each take their level from the matching server field, so
        // `skillSlot` must have at least five entries.
        curBase.skillSlot[0].m_iLevel = heroInfo.HeroSkill0;
        curBase.skillSlot[1].m_iLevel = heroInfo.HeroSkill1;
        curBase.skillSlot[2].m_iLevel = heroInfo.HeroSkill2;
        curBase.skillSlot[3].m_iLevel = heroInfo.HeroSkill3;
        curBase.skillSlot[4].m_iLevel = heroInfo.HeroSkill4;

        curBase.mb_useGoldenIsland = heroInfo.UseGoldenIsland;

        // Called last so derived stats use every field set above, including the tutorial override.
        curBase.SetUpdateCharStat();
    }

    /// <summary>
    /// Callback for the arena opponent request started in `SetMyArenaInfo`. Only `retCode` 0 stores
    /// the list and moves `LogoSceneManager` to its next step. Any other code only logs, so that
    /// step does not advance from here.
    /// </summary>
    public void SetArenaParterInfo(sbyte retCode, List<ArenaSystem.Arena> partners)
    {
        if (retCode == 0)
        {
            m_ArenaPartner = partners;
            // Fewer than three opponents only produces a warning. The list is still stored and
            // loading continues.
            if (partners.Count < 3 )
            {
                DBG.LogWarning("Arena Partner : " + partners.Count);
            }
            LogoSceneManager.s_Instance.NextProcess();
        }
        else
        {
            DBG.Log("get partner error");
        }
    }

    /// <summary>
    /// Copies the player's arena state, including rank, lock, remaining entries and defence lineup,
    /// then requests opponents, whose callback continues loading.
    /// </summary>
    public void SetMyArenaInfo(ArenaSystem.Arena arenaInfo)
    {
        m_ArenaLock = arenaInfo.IsLocked();
        m_MyArenaRank = arenaInfo.Rank;
        // Remaining tries are 5 minus those already played. For example, `PlayCount` 2 leaves 3. A
        // `PlayCount` above 5 gives a negative count.
        m_ArenaChallengeCount = 5 - arenaInfo.PlayCount;//이미 참여한 횟수
        // Turns the server's relative remaining time into a deadline on the `realtimeSinceStartup`
        // clock. For example, 60 remaining at time 100 gives 160.
        m_ArenaExtraTime = arenaInfo.RemainTime + TimeManager.realtimeSinceStartup;
        // Clears the defence lineup so that positions missing from `heroList` read as 0.
        for (int i = 0; i < m_ArenaDefenceCharVnum.Length; i++)
        {
            m_ArenaDefenceCharVnum[i] = 0;
        }
        for (int i = 0; i < arenaInfo.heroList.Count; i++)
        {
            // Heroes are placed by `LocNo`, not by list order, so each `LocNo` must be a valid
            // index into `m_ArenaDefenceCharVnum`.
            m_ArenaDefenceCharVnum[arenaInfo.heroList[i].LocNo] = arenaInfo.heroList[i].HeroId;
        }

        m_MyArena = arenaInfo;

        //Rank 1 Partner 3명을 가지고 있는다.  
        StartCoroutine(ArenaMgr.s_Instance.getArenaTargetOPR(1, false, s_Instance.SetArenaParterInfo));
    }

    /// <summary>
    /// Stores the player's league state. Tries left are 3 minus those already played. With no
    /// record, tries reset to 3 and both point fields keep their previous values.
    /// </summary>
    public void SetMyGoldenIslandInfo(LeagueSystem.LeagueRankNow myInfo, int rank, int weeklyRace)
    {
        if (myInfo != null)
        {
            m_GoldenIslandChallengeCount = 3 - myInfo.PlayCount;
            m_goldenIslandTodayPoint = myInfo.TodayScore;
            m_goldenIslandTotalPoint = myInfo.TopScore;
        }
        else
        {
            DBG.Log("my info is null");
            m_GoldenIslandChallengeCount = 3;
        }

        // The weekly race arrives as an int and is cast straight to `eHeroRace`, so it must match
        // that enum's numbering.
        m_goldenIslandSoloRaceType = (eHeroRace)weeklyRace;
        m_goldenIslandLeagueRank = rank;
    }

    /// <summary>
    /// Returns true only for `Ret_Success`. Any other code returns false after feedback. The first
    /// branch that matches wins, because post and server enum values are compared against the same
    /// `sbyte`. Each enum value is cast to `sbyte`, so it must fit from -128 to 127.
    /// </summary>
    public bool PostErrorCheck(sbyte retCode)
    {
        // With no `UIManager`, for example before the UI scene exists, failures only go to the
        // error log. Guild and connection codes have no branch here, so they only reach the plain
        // `DBG.Log` at the end.
        if (UIManager.s_Instance == null)
        {
            if (retCode == (sbyte)PostSystem.PostRetCode_E.Ret_Success)
            {
                return true;
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.Expired_Post)
            {
                DBG.LogError("잠시 후 다시 시도해주십시오. (error code: 125)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.No_Item)
            {
                DBG.LogError("첨부된 아이템이 없습니다. (error code: 4)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.No_Post)
            {
                DBG.LogError("우편이 존재하지 않습니다. (error code: 5)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.No_Post_Info)
            {
                DBG.LogError("우편 정보가 존재하지 않습니다. (error code: 6)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.Expired_Post_Term)
            {
                DBG.LogError("해당 우편의 수령기간이 만료되었습니다. (error code: 7)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.Full_Item_Max)
            {
                DBG.LogError("아이템 첨부 가능 개수가 최대치를 초과했습니다. (error code: 8)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.Already_Get_Post)
            {
                DBG.LogError("해당 우편은 이미 받았습니다. (error code: 9)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.Cash_Limit_Info_Fail)
            {
                DBG.LogError("사용 안함. (error code: 10)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.Raw_Item_Get_Fail)
            {
                DBG.LogError("우편 받기가 실패하였습니다. (error code: 11)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.Not_Get_Post_Item)
            {
                DBG.LogError("해당 우편에 받지 않은 아이템이 있어 삭제할 수 없습니다. (error code: 12)");
            }
            else if (retCode == (sbyte)PostSystem.PostRetCode_E.Error_Post_Info)
            {
                DBG.LogError("우편 정보가 잘못되었습니다. (error code: 99)");
            }
            else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_DB_ERROR)
            {
                DBG.LogError("DB 에러입니다. (error code: 102)");
            }
            else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_SERVER_lOGIC_ERROR)
            {
                DBG.LogError("서버 에러입니다. (error code: 103)");
            }
            else
            {
                // Unlisted codes are logged as a number and still return false.
                DBG.Log(retCode);
            }
       
            return false;
        }

        // With a UI present, each post failure opens the notice popup and fills it with a
        // `Translation` string id. The popup is shown before `Setting` is called on it.
        if (retCode == (sbyte)PostSystem.PostRetCode_E.Ret_Success)
        {
            return true;
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Expired_Post)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(296));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.No_Item)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(297));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.No_Post)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(298));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.No_Post_Info)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(299));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Expired_Post_Term)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(300));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Full_Item_Max)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(301));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Already_Get_Post)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(302));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Cash_Limit_Info_Fail)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(303));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Raw_Item_Get_Fail)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(304));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Not_Get_Post_Item)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(305));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Error_Post_Info)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(306));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Overlap_Guild_Post_Name)
        {//길드이름 중복
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(469));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Overlap_Guild_Invite_Name)
        {//이미 가입하신 길드에 가입완료된 아이디입니다.
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(470));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Over_Refuse_Invite_Guild)
        {//나에게 거절 메일을 보낸 길드는 가입할 수 없습니다.
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(471));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.Ignore_Guild)//길드가입신청 개수 초과
        {//이미 가입 신청한 길드입니다.
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(472));
        }
        else if (retCode == (sbyte)PostSystem.PostRetCode_E.May_Not_Join_Guild)//길드가입초대 개수 초과
        {//길드 초대 수를 초과하였습니다.
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(473));
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_DB_ERROR)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(307));
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_SERVER_lOGIC_ERROR)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(308));
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_DAILY_INIT)
        {
            // Daily reset, restart and kick-all codes use the game's own `warningPopup` rather
            // than `UIManager`. The popup is activated before `Setting`, and it is passed an empty
            // detail string.
            s_Instance.warningPopup.gameObject.SetActive(true);
            s_Instance.warningPopup.Setting(ConnectWarningState_E.DailyInit,string.Empty);
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_SERVER_RESTART)
        {
            s_Instance.warningPopup.gameObject.SetActive(true);
            s_Instance.warningPopup.Setting(ConnectWarningState_E.Restart, string.Empty);
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_KICK_ALL)
        {
            s_Instance.warningPopup.gameObject.SetActive(true);
            s_Instance.warningPopup.Setting(ConnectWarningState_E.KickAll, string.Empty);
        }
        else
        {
            DBG.Log(retCode);
        }

        return false;
    }
    /// <summary>
    /// Works like `PostErrorCheck` but for friend result codes: true only for `RC_Success`, false
    /// after logging or a popup for everything else. Friend and server codes share one `sbyte`
    /// value space, so the first matching branch wins.
    /// </summary>
    public bool FriendErrorCheck(sbyte retCode)
    {
        // The no-UI path logs fixed text only. Connection codes (daily reset, restart, kick-all)
        // fall through to the numeric log here.
        if (UIManager.s_Instance == null)
        {
            if (retCode == (sbyte)FriendRetCode_E.RC_Success)
            {
                return true;
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Expired_Time)
            {
                DBG.LogError("잠시 후 다시 시도해주십시오. (error code: 125)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Aleady_Friend)
            {
                DBG.LogError("이미 친구입니다. (error code: 1)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Not_Exist_Friend)
            {
                DBG.LogError("더 이상 친구가 아닙니다. (error code: 2)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Not_Exist_Req_Friend)
            {
                DBG.LogError("친구 요청 목록에 존재하지 않아 친구 수락을 할 수 없습니다. (error code: 3)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Disposal_Friend_Over)
            {
                DBG.LogError("하루에 삭제 할 수 있는 친구 수를 초과했습니다. (error code: 4)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Cant_Respond_Server)
            {
                DBG.LogError("해당 작업을 수행할 수 없습니다. (error code: 5)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_No_Exist_Info)
            {
                DBG.LogError("정보가 존재하지 않습니다. (error code: 6)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Diff_Friend_Kind)
            {
                DBG.LogError("사용안함. (error code: 7)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Mine_Full_List)
            {
                DBG.LogError("내 친구 목록이 가득 차서 친구 수락을 할 수 없습니다. (error code: 8)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Relative_User_Full_List)
            {
                DBG.LogError("상대의 친구 목록이 가득 차서 친구 수락을 할 수 없습니다. (error code: 9)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Send_Present)
            {
                DBG.LogError("사용안함. (error code: 10)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Not_Recv_Present)
            {
                DBG.LogError("선물 받기가 실패하였습니다. (error code: 11)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Mine_Full_Req_List)
            {
                DBG.LogError("상대의 친구요청 목록이 가득 찼습니다. (error code: 12)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Aleady_Send_Present)
            {
                DBG.LogError("해당 친구에게 이미 선물을 보낸 상태입니다. (error code: 13)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Not_Exist_Present)
            {
                DBG.LogError("해당 선물이 존재하지 않습니다. (error code: 14)");
            }
            else if (retCode == (sbyte)FriendRetCode_E.RC_Limit_FriendPoint)
            {
                DBG.LogError("더 이상 우정포인트를 받을 수 없습니다. (error code: 15)");
            }
            else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_DB_ERROR)
            {
                DBG.LogError("DB 에러입니다. (error code: 102)");
            }
            else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_SERVER_lOGIC_ERROR)
            {
                DBG.LogError("아레나 타입이 맞지 않습니다. (error code: 103)");
            }
            else
            {
                DBG.Log(retCode);
            }
            return false;
        }

        // With a UI present, most failures show the notice popup with a `Translation` id. Some
        // codes share an id, such as `RC_Diff_Friend_Kind` and `RC_Send_Present`, which both use
        // 303, and the expired-time code reuses the post check's 296.
        if (retCode == (sbyte)FriendRetCode_E.RC_Success)
        {
            return true;
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Expired_Time)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(296));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Aleady_Friend)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(309));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Not_Exist_Friend)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(310));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Not_Exist_Req_Friend)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(311));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Disposal_Friend_Over)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(312));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Cant_Respond_Server)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(313));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_No_Exist_Info)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Diff_Friend_Kind)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(303));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Mine_Full_List)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(315));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Relative_User_Full_List)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(316));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Send_Present)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(303));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Not_Recv_Present)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(317));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Mine_Full_Req_List)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(318));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Aleady_Send_Present)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(319));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Not_Exist_Present)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(320));
        }
        else if (retCode == (sbyte)FriendRetCode_E.RC_Limit_FriendPoint)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4111));
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_DB_ERROR)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(307));
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_SERVER_lOGIC_ERROR)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(308));
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_DAILY_INIT)
        {
            // The connection codes behave exactly as in `PostErrorCheck`, so both checkers raise
            // the same warning popup for a server-wide event.
            s_Instance.warningPopup.gameObject.SetActive(true);
            s_Instance.warningPopup.Setting(ConnectWarningState_E.DailyInit, string.Empty);
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_SERVER_RESTART)
        {
            s_Instance.warningPopup.gameObject.SetActive(true);
            s_Instance.warningPopup.Setting(ConnectWarningState_E.Restart, string.Empty);
        }
        else if (retCode == (sbyte)ServerResultCode_E.ServerResultCode_KICK_ALL)
        {
            s_Instance.warningPopup.gameObject.SetActive(true);
            s_Instance.warningPopup.Setting(ConnectWarningState_E.KickAll, string.Empty);
        }
        else
        {
            DBG.Log(retCode);
        }

        return false;
    }
}
