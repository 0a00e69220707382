/*
 * Five coroutines close out a finished battle by reporting its outcome to the game server and
 * applying the reply to the shared EpicTales.s_Instance state. Each one clears the reward item
 * list, sends an encrypted request for its mode, and yields on the loading-bar wait before reading
 * the results. On success the adventure, arena, hero story and abyss paths update local counters
 * and then branch three ways: a give-up (m_GameState == eGIVEUP) hides the splash and changes
 * scene, any other loss opens the Lose reward screen, and a win opens the reward screen with the
 * server values. Golden island branches on endGame instead of the give-up state. Failed requests
 * either show the Lose screen or go to a mode-specific or general error handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

public partial class BattleMgr : MonoBehaviour 
{
	public IEnumerator CoEndAdventure(bool bGameOver = false)
	{
		// The reward list is cleared first so that the SetRewardItem calls below leave only this
		// battle's rewards in it.
		EpicTales.s_Instance.m_rewardItemInfo.Clear();
		// The map and stage indices and the star count are captured before the request and passed
		// to SetClearStageAttribute after the reply.
		int mapIdx = EpicTales.s_Instance.stageInfo.iMapIdx;
		int stageIdx = EpicTales.s_Instance.stageInfo.iStageIdx;
		byte star = this.GetClearStar(bGameOver);

		Response<List<SvrRewardItem>, List<int>, float, float, List<SvrRewardItem>> response = NetworkMgr.GameServer.
			SendOPREncrypted<List<SvrRewardItem>, List<int>, float, float, List<SvrRewardItem>>
		("sendEndAdventureOPR", 
			EpicTales.s_Instance.stageInfo.stageType,
			bGameOver,
			EpicTales.s_Instance.stageInfo.iMapIdx,
			EpicTales.s_Instance.stageInfo.iStageIdx,
			star,
		(byte)PlayerPrefsMgr.LoadValueInt("AdventurePartySlotNum", 0));
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			DBG.Log("End Treasure Cnt : " + response.Result1.Count);
			for (int i = 0, count = response.Result1.Count; i < count; ++i)
				EpicTales.s_Instance.SetRewardItem(response.Result1[i]);
			
			// Result2 is read by position: index 0 goes to the black-stone sync together with
			// Result3, indices 1 and 2 become the reward hero experience and gold, and index 3
			// becomes the adventure hero step on a win.
			EpicTales.s_Instance.SyncBlackStoneFromServer(response.Result2[0], response.Result3);
			// Adding the returned value to TimeManager.realtimeSinceStartup turns a relative
			// offset into a point on the local clock. For example, a reply of 3600 received when
			// the clock reads 120 stores 3720.
			EpicTales.s_Instance.m_fDailyInitTime = response.Result4 + TimeManager.realtimeSinceStartup;

			SetClearStageAttribute(EpicTales.s_Instance.stageInfo.stageType, bGameOver, star, mapIdx, stageIdx);
			if (bGameOver)
			{
				EpicTales.s_Instance.SetRetention("Stage_Lose");
				// A give-up skips the result screen. The game returns to the saved adventure and
				// stage when saved menu data is flagged, and otherwise changes to the scene for
				// the stage type.
				if (m_GameState == eGameState.eGIVEUP)
				{
					EpicTales.s_Instance.splashScreen.ShowSplash(false);
					if(EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData){
                        EpicTales.s_Instance.GoToAdventureAndStage(true);
                    }else{
                        SceneManager.s_Instance.ChangeScene(EpicTales.s_Instance.stageInfo.stageType);
                    }
				}
				else
				{
					rewardUIMgr.RewardInit (eRewardType.Lose,0);

				}
				
			}
			else
			{
				StageElement stageElement =
                    EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
					
				// The challenge count is raised locally, and only on a win.
				stageElement.ChallengeCount += 1;
				
				// At most one tutorial flag is set per win, and tutorial 1 is checked before
				// tutorial 6.
				if (EpicTales.IsTutorial(1))
				{
					EpicTales.SetTutorial(1);
				}
				else if (EpicTales.IsTutorial(6))
				{
					EpicTales.SetTutorial(6);
				}
				
				rewardUIMgr.iRewardHeroExp = response.Result2[1];
				rewardUIMgr.iRewardGold = response.Result2[2];
				rewardUIMgr.RewardInit (eRewardType.Perfect, star);
				
				EpicTales.s_Instance.m_iAdventureHeroStep = response.Result2[3];
				EpicTales.s_Instance.SetRetention("Stage_Win");
			}
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughBlackStone)
		{
			DBG.LogError(ErrorCode.NotEnoughBlackStone.ToString() + " : " + response.ReturnCode);
            rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughCount)
		{
			DBG.LogError(ErrorCode.NotEnoughCount.ToString() + " : " + response.ReturnCode);
            rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NoStageInfo)
		{
			DBG.LogError(ErrorCode.NoStageInfo.ToString() + " : " + response.ReturnCode);
            rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public IEnumerator CoEndArena(bool bGameOver = false)
	{
		EpicTales.s_Instance.m_rewardItemInfo.Clear();
		long partnerID = EpicTales.s_Instance.stageInfo.arenaPartnerID;
		Response<ArenaResultInfo, long, int, int> response = NetworkMgr.GameServer.
			SendOPREncrypted<ArenaResultInfo, long, int, int>("sendEndArenaBattleOPR", partnerID, !bGameOver);
		yield return response.WaitUntilDoneWithLoadingBar();
		
		// When ArenaErrorCheck returns false, nothing from the reply is applied and only the Lose
		// screen is shown.
		if (EpicTales.s_Instance.ArenaErrorCheck(response.ReturnCode))
		{
			// bNotRanked is read before it is cleared below. On a first win while unranked, -1 is
			// passed as the previous rank instead of m_MyBeforeRank.
			bool notRanked = EpicTales.s_Instance.m_MyArena.bNotRanked;
			ArenaResultInfo result = response.Result1;
			// Result2 is passed to the DateTime(long) constructor, which treats it as ticks, and
			// the result becomes the arena cool time.
			System.DateTime coolT = new System.DateTime(response.Result2);
			EpicTales.s_Instance.m_MyArena.CoolTime = coolT;
			EpicTales.s_Instance.m_MyArena.PlayCount = result.playCount;

			if (bGameOver)
			{
				EpicTales.s_Instance.SetRetention("Arena_Lose");
				if (m_GameState == eGameState.eGIVEUP)
				{
					EpicTales.s_Instance.splashScreen.ShowSplash(false);
					SceneManager.s_Instance.ChangeSceneAndGoToArena();
				}
				else
				{
					rewardUIMgr.RewardInit (eRewardType.Lose,0);
					
				}
				
			}
			else
			{
				EpicTales.s_Instance.m_MyArena.Rank = result.resultMyRank;
				EpicTales.s_Instance.m_MyBeforeRank = response.Result3;
				EpicTales.s_Instance.m_iGem = response.Result4;

				if(notRanked)
					rewardUIMgr.ArenaRewardInit(-1, EpicTales.s_Instance.m_MyArenaRank, result.rewardDia, result.rewardGold);
				else
					rewardUIMgr.ArenaRewardInit(EpicTales.s_Instance.m_MyBeforeRank, EpicTales.s_Instance.m_MyArenaRank, result.rewardDia, result.rewardGold);
				
				EpicTales.s_Instance.m_MyArena.bNotRanked = false;
				EpicTales.s_Instance.m_ArenaPartner.Clear();
				
				// A player whose guild id is positive receives one Coin3 locally after each arena
				// win.
				if(EpicTales.s_Instance.myGuildId > 0)
					EpicTales.s_Instance.AddCoin(eItemKind.Coin3, 1);
					
				if(LanberexService.GooglePlayServiceAvailable)
					LanberexService.Google_PostScore("YOUR_ARENA_LEADERBOARD_ID", result.totalWin * 10, null);
					
				EpicTales.s_Instance.SetRetention("Arena_Win");
				
			}
			
			// Stats are refreshed for every battle hero slot that is non-null and has a positive
			// vnum, after both wins and losses. Each such vnum must be a key in baseObjDic.
			for(int i = 0;i < EpicTales.s_Instance.m_battleHeroInfo.Length; i++)
			{
				if( EpicTales.s_Instance.m_battleHeroInfo[i] != null && EpicTales.s_Instance.m_battleHeroInfo[i].m_iVnum > 0 )
				{
					EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_battleHeroInfo[i].m_iVnum].SetUpdateCharStat();
				}
			}
		}
		else
		{
			rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
	}

	public IEnumerator CoEndHeroStory(bool bGameOver = false, bool bGiveUp = false)
	{
		EpicTales.s_Instance.m_rewardItemInfo.Clear();
		int mapIdx = EpicTales.s_Instance.stageInfo.iMapIdx;
		int stageNum = EpicTales.s_Instance.stageInfo.iStageIdx;
		byte star = this.GetClearStar(bGameOver);

		int stageIdx = -1;

		// stageIdx becomes the one-based position of the stage whose StageNum matches iStageIdx,
		// and stays -1 when none matches. For example, a match at list index 2 gives 3. This
		// position, not iStageIdx, is sent to the server and passed to SetClearStageAttribute.
		for (int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].stageElement.Count; ++i)
		{
			if (EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].stageElement[i].StageNum == EpicTales.s_Instance.stageInfo.iStageIdx)
			{
				stageIdx = i + 1;
				break;
			}
		}

		List<short> heroHpList = new List<short>();
		List<short> heroMpList = new List<short>();
		List<short> monHpList = new List<short>();
		if (bGameOver)
		{
			if (bGiveUp)
			{
				// A give-up reports the HP and MP stored on each hero's base object rather than
				// live character values, with 0 for empty vnum slots. It also reports the stage's
				// stored monster HP unchanged, copied into a new list.
				for(int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i)
				{
					if(EpicTales.s_Instance.m_heroVnum[i] == 0){
						heroHpList.Add((short)0);
						heroMpList.Add((short)0);
					}else{
						heroHpList.Add(EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_heroVnum[i]].m_HeroStoryHp);
					    heroMpList.Add (EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_heroVnum[i]].m_HeroStoryMp);
					}
				}
				StageElement se = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
				monHpList = new List<short>(se.HeroStoryMonsterHpList);
			}
			else
			{
				for(int i = 0;i < m_HeroCharList.Length; ++i)
				{
					if(m_HeroCharList[i]== null || m_HeroCharList[i].IsDead())
					{
						heroHpList.Add((short)0);
    					heroMpList.Add ((short)0);
					}
				}
				for(int i = 0;i < m_EnemyCharList.Length; ++i)
				{
					if(m_EnemyCharList[i]== null || m_EnemyCharList[i].IsDead())
					{
						monHpList.Add((short)0);
					}
					else
					{
						// HP is reported as a truncated percentage of max HP, for example 37 of
						// 200 gives 18. A living unit that would round to 0 is raised to 1, so
						// that 0 always means dead or absent.
						short hp = (short) (m_EnemyCharList[i].Hp / m_EnemyCharList[i].MaxHp * 100.0f);
						if (hp == 0)
							hp = 1;

						monHpList.Add(hp);
					}
				}
			}
		}
		else
		{
			for(int i = 0;i < m_HeroCharList.Length; ++i)
			{
				if(m_HeroCharList[i]== null || m_HeroCharList[i].IsDead())
				{
					heroHpList.Add((short)0);
					heroMpList.Add ((short)0);
				}
				else
				{
					// For a hero with vnum 207 whose first summon has vnum 1207, the summon's HP
					// is added to the hero's. The total is capped at MaxHp, so the percentage
					// never exceeds 100.
					if (m_HeroCharList[i].m_iVnum == 207)
					{
						if (  m_HeroCharList[i].summonList.Count > 0 && m_HeroCharList[i].summonList[0].m_iVnum == 1207 )
						{
							float fHp = (m_HeroCharList[i].Hp + m_HeroCharList[i].summonList[0].Hp);
							if (fHp > m_HeroCharList[i].MaxHp)
								fHp = m_HeroCharList[i].MaxHp;

							short hp = (short) (fHp / m_HeroCharList[i].MaxHp * 100.0f);
							if (hp == 0)
								hp = 1;

							heroHpList.Add(hp);
						}
						else
						{
							short hp = (short) (m_HeroCharList[i].Hp / m_HeroCharList[i].MaxHp * 100.0f);
							if (hp == 0)
								hp = 1;
							
							heroHpList.Add(hp);
						}
					}
					else
					{
						short hp = (short) (m_HeroCharList[i].Hp / m_HeroCharList[i].MaxHp * 100.0f);
						if (hp == 0)
							hp = 1;

						heroHpList.Add(hp);
					}

					// MP uses the same truncated percentage and the same minimum of 1 for a living
					// hero.
					short mp = (short) (m_HeroCharList[i].ManaPoint / m_HeroCharList[i].MaxManaPoint * 100.0f);
					if (mp == 0)
						mp = 1;

					heroMpList.Add(mp);
				}
			}
			// On a win every enemy slot reports 0 HP.
			for(int i = 0;i < m_EnemyCharList.Length; ++i)
			{
				monHpList.Add((short) 0);
			}
		}

		Response<float> response = NetworkMgr.GameServer.
		SendOPREncrypted<float>("sendEndHeroStoryOPR", 
			EpicTales.s_Instance.stageInfo.stageType, 
		    heroHpList,
		    heroMpList,
		    monHpList,             
			bGameOver, bGiveUp,
			stageIdx);
		yield return response.WaitUntilDoneWithLoadingBar();
		if (response.IsSucceeded)
		{
			// The reply holds only the daily reset offset, which is converted to local clock time
			// in the same way as in the adventure path.
			EpicTales.s_Instance.m_fDailyInitTime = response.Result + TimeManager.realtimeSinceStartup;
			
			SetClearStageAttribute(EpicTales.s_Instance.stageInfo.stageType, bGameOver, star, mapIdx, stageIdx);
			if (bGameOver)
			{
				if (m_GameState == eGameState.eGIVEUP)
				{
			    	EpicTales.s_Instance.splashScreen.ShowSplash(false);
					SceneManager.s_Instance.ChangeScene(EpicTales.s_Instance.stageInfo.stageType);
				}
				else
				{
					rewardUIMgr.RewardInit (eRewardType.Lose, 0);

					// After a non-give-up loss, the stored hero-story HP is zeroed for every
					// non-empty hero slot. The stage keeps the monster HP percentages that were
					// just sent.
					for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; ++i)
					{
						if (EpicTales.s_Instance.m_heroVnum[i] == 0)
							continue;

						EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_heroVnum[i]].m_HeroStoryHp = 0;
					}

					StageElement se = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
					for (int i = 0; i < se.HeroStoryMonsterHpList.Count; ++i)
					{
						se.HeroStoryMonsterHpList[i] = monHpList[i];
					}
				}
			}
			else
			{
				rewardUIMgr.RewardInit (eRewardType.Perfect, star);

				// The win path adds exactly one HP and one MP entry per m_HeroCharList slot, so
				// index i in heroHpList and heroMpList lines up with character i. These values are
				// stored on the base object whose vnum matches that character.
				for(int i = 0;i < m_HeroCharList.Length; ++i)
				{
					if(m_HeroCharList[i]== null)
						continue;

					for (int j = 0; j < EpicTales.s_Instance.m_heroVnum.Length; ++j)
					{
                        if (EpicTales.s_Instance.m_heroVnum[j] == 0)
                            continue;

						if (m_HeroCharList[i].m_iVnum == EpicTales.s_Instance.m_heroVnum[j])
						{
							EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_heroVnum[j]].m_HeroStoryHp = heroHpList[i];
							EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_heroVnum[j]].m_HeroStoryMp = heroMpList[i];
							break;
						}
					}
				}

				// Clearing the stage resets its stored monster HP to 0.
				StageElement se = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
				for (int i = 0; i < se.HeroStoryMonsterHpList.Count; ++i)
				{
					se.HeroStoryMonsterHpList[i] = 0;
				}

				// Achievement 18 advances only when the cleared stage sits at position 12.
				if (stageIdx == 12)
					EpicTales.s_Instance.AchievementUpdate(18, 1);

				EpicTales.s_Instance.SetRetention("HeroBattle_Win");

			}

			for(int i = 0;i < EpicTales.s_Instance.m_battleHeroInfo.Length; ++i)
			{
				if( EpicTales.s_Instance.m_battleHeroInfo[i] != null && EpicTales.s_Instance.m_battleHeroInfo[i].m_iVnum > 0 )
				{
					EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_battleHeroInfo[i].m_iVnum].SetUpdateCharStat();
				}
			}
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NoStageInfo)
		{
			DBG.Log(ErrorCode.NoStageInfo.ToString() + " : " + response.ReturnCode);
            rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}


	public IEnumerator CoEndAbyss(bool bGameOver = false)
	{
		EpicTales.s_Instance.m_rewardItemInfo.Clear();
		int mapIdx = EpicTales.s_Instance.stageInfo.iMapIdx;
		int stageIdx = EpicTales.s_Instance.stageInfo.iStageIdx;
		byte star = this.GetClearStar(bGameOver);
		
		// Result3 is the new abyss clear step and Result4 is the ticket count.
		Response<List<SvrRewardItem>, float, short, byte> response = NetworkMgr.GameServer.
			SendOPREncrypted<List<SvrRewardItem>, float, short, byte>
			("sendEndAbyssOPR", 
			 EpicTales.s_Instance.stageInfo.stageType, 
			 bGameOver,
			 mapIdx,
			 stageIdx);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			for (int i = 0, count = response.Result1.Count; i < count; ++i)
				EpicTales.s_Instance.SetRewardItem(response.Result1[i]);

			EpicTales.s_Instance.m_fDailyInitTime = response.Result2 + TimeManager.realtimeSinceStartup;

			EpicTales.s_Instance.m_iAbyssTicket = response.Result4;

			SetClearStageAttribute(EpicTales.s_Instance.stageInfo.stageType, bGameOver, star, mapIdx, stageIdx);
			if (bGameOver)
			{
				if (m_GameState == eGameState.eGIVEUP)
				{
			    	EpicTales.s_Instance.splashScreen.ShowSplash(false);
					SceneManager.s_Instance.ChangeScene(EpicTales.s_Instance.stageInfo.stageType);
				}
				else
				{
					rewardUIMgr.RewardInit (eRewardType.Lose, 0);
				}
			}
			else
			{
				rewardUIMgr.RewardInit (eRewardType.Perfect, star);

				// Achievement 17 advances only when the server's clear step is higher than the
				// locally stored one.
				if (EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].ClearStep <
				   response.Result3)
				{
					EpicTales.s_Instance.AchievementUpdate(17, 1);
				}
				// Both checks compare against the old ClearStep, so they must run before it is
				// overwritten below. For example, mapIdx 3 and stageIdx 30005 give 30005 % 30000 -
				// 1 = 4, so a stored ClearStep of 4 counts as "Abyss_Win" and any other value as
				// "Abyss_ReWin".
				if (stageIdx % (mapIdx * 10000) - 1 == EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].ClearStep)
				{
					EpicTales.s_Instance.SetRetention("Abyss_Win");
				}
				else
				{
					EpicTales.s_Instance.SetRetention("Abyss_ReWin");
				}

				EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].ClearStep = response.Result3;
			}
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NotEnoughCount)
		{
            DBG.Log(ErrorCode.NotEnoughCount.ToString() + " : " + response.ReturnCode);
            rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.NoStageInfo)
		{
			DBG.Log(ErrorCode.NoStageInfo.ToString() + " : " + response.ReturnCode);
            rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public IEnumerator CoEndGoldenIsland(bool endGame = true)
	{
		EpicTales.s_Instance.m_rewardItemInfo.Clear();
		int score = 0;

		// When endGame is false, the score sent is 0 and nothing is added to today's points.
		if( endGame )
		{
			if( goldenIslandEndLabel != null )
			goldenIslandEndLabel.SetActive(true);
			score = ResultKillPoint;
			// Today's points are increased before the request is sent, and are reduced again if
			// the server answers GoldenIslandRefresh.
			EpicTales.s_Instance.m_goldenIslandTodayPoint += ResultKillPoint;
		}

		Response<int> response = NetworkMgr.GameServer.
		SendOPREncrypted<int>("sendEndGoldenIslandBattleOPR", EpicTales.s_Instance.stageInfo.stageType, endGame, 0, score);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// The returned integer replaces the local gold total.
			EpicTales.s_Instance.m_iGold = response.Result;
			DBG.Log("Success update");
			if( endGame == false )
			{
				EpicTales.s_Instance.splashScreen.ShowSplash(false);
				EpicTales.s_Instance.GoToGoldenIsland();
			}
			else
			{
				rewardUIMgr.GoldenIslandRewardInit(true);
			}
		}
		else if ((ErrorCode)response.ReturnCode == ErrorCode.GoldenIslandRefresh)
		{
			DBG.Log(LeagueSystem.LeagueErrorCode.dailyRefresh.ToString() + " : " + response.ReturnCode);
			if( endGame == false )
			{
				EpicTales.s_Instance.splashScreen.ShowSplash(false);
				EpicTales.s_Instance.GoToGoldenIsland();
			}
			else
			{
				EpicTales.s_Instance.m_goldenIslandTodayPoint -= this.ResultKillPoint;
                rewardUIMgr.GoldenIslandRewardInit(false);
			}
		}
		else
		{
			// Any other failure goes to GoldenIslandErrorCheck, and no local state from this
			// battle is changed apart from the point increase made above.
			EpicTales.s_Instance.GoldenIslandErrorCheck(response.ReturnCode);
			DBG.Log(response.ReturnCode);
		}
	}
}
