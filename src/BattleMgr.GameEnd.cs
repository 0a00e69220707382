/*
 * Runs the end of a battle round or a whole stage: round cleanup, victory and defeat handling, the
 * shared end coroutine, and the server call that closes a dungeon run. RoundEnd, GameEnd and
 * GameOver each tidy heroes, enemies and their summons, clear AOE objects, and then go through
 * StartGameEnd, which starts CoGameEnd only while no earlier run's handle is still stored.
 * CoGameEnd branches on m_GameState and on the bSimulation, bTest and bLive flags. It either fades
 * out and prepares the next round, reloads a simulation or test scene, or hands off to GameFinish.
 * GameFinish starts the per-stage-type end coroutine when the network is connected, and otherwise
 * records the result locally and opens the reward UI; GiveUpStage sets the give-up state and calls
 * it directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
using UnityEngine.UI;

public partial class BattleMgr : MonoBehaviour {

	/// <summary>
	/// Scripted tutorial ending run as a coroutine: it clears the living heroes, waits time
	/// seconds, plays dialogue 6, shakes the camera, plays dialogue 7, spawns the prologue prefab
	/// and destroys every non-null player object. Each dialogue wait polls tutorialMgr.dialogueEnd
	/// once per frame, so the sequence stays paused until that flag turns true.
	/// </summary>
	IEnumerator TutorialEnd(float time)
	{
		// Set before the first yield, so the flag already holds during the timed wait below.
		bTutorialEnd = true;

		for(int i = 0; i < m_HeroCharList.Length; i++)
		{
			if (m_HeroCharList[i] == null || m_HeroCharList[i].IsDead()) continue;

			m_HeroCharList[i].RoundClear(true);
		}

		yield return new WaitForSeconds(time);

		EpicTales.s_Instance.tutorialMgr.SetDialogueData(6, false);

		while (!EpicTales.s_Instance.tutorialMgr.dialogueEnd)
			yield return null;

		// The starting local position is kept in the field originAmount, so the shake swings
		// around it and the camera can be put back exactly afterwards.
		originAmount = Camera.main.transform.localPosition;

		Transform trans = Camera.main.transform;

		bool bShake = false;
		float fShakeTime = 2f;

		// The offset flips between -0.1 and +0.1 on y every 0.05 s. A 2 s budget gives about 40
		// flips (float subtraction can add one), starting with the downward offset.
		while (fShakeTime > 0)
		{
			bShake = !bShake;
			fShakeTime -= 0.05f;

			if (bShake)
				trans.localPosition = originAmount - new Vector3(0, 0.1f, 0);
			else
				trans.localPosition = originAmount + new Vector3(0, 0.1f, 0);

			yield return new WaitForSeconds(0.05f);
		}

		// Restores the stored position so the camera does not stay 0.1 off after the last flip.
		trans.localPosition = originAmount;

		EpicTales.s_Instance.tutorialMgr.SetDialogueData(7, false);

		while (!EpicTales.s_Instance.tutorialMgr.dialogueEnd)
			yield return null;

		// The prefab is loaded through BundleResources and placed at (1000, 0, 0) with no
		// rotation.
		UnityEngine.GameObject prefab = BundleResources.Load("Prefabs/Battle/EarthDragon_Prologue") as GameObject; 
		GameObject obj = UnityEngine.Object.Instantiate(prefab, new Vector3(1000, 0, 0), Quaternion.identity) as GameObject;

		// Destroys each entry's GameObject but leaves the entries in arrPlayerList; Unity performs
		// the destruction at the end of the frame.
		for (int i = 0; i < arrPlayerList.Count; i++)
		{
			CharObj charObj = arrPlayerList[i];

			if (charObj == null)
				continue;

			UnityEngine.Object.DestroyObject(charObj.gameObject);
		}
	}

	/// <summary>
	/// 한 라운드가 끝날 때 행동
	/// </summary>
	void RoundEnd()
	{
		// Living heroes get RoundClear(false), where GameEnd and TutorialEnd pass true, and lose
		// their revive-target flag.
		for(int i = 0; i < m_HeroCharList.Length; i++)
		{
			if (m_HeroCharList[i] == null) continue;
			if (m_HeroCharList[i].IsDead()) continue;

			m_HeroCharList[i].RoundClear(false);

			if (m_HeroCharList[i].IsReviveTarget)
				m_HeroCharList[i].IsReviveTarget = false;
		}

		// 라운드 종료시 아군 소환수 깨격리 타입 처리
		for (int i = 0; i < m_HeroCharList.Length; i++)
		{
			CharObj heroObj = m_HeroCharList[i];

			if (heroObj == null) continue;

			// Every summon of every hero, dead or alive, is checked; entries and their summonData
			// must be non-null. A normal summon (not bExtinction, vnum neither 1104 nor 1103) is
			// round-cleared unless its owner is dead and it has bWithDead. For example, a dead
			// owner with a bWithDead summon is skipped, while a bWithDead=false summon is cleared.
			// Any other summon that is still alive is removed with SetExtinction.
			for (int j = 0; j < heroObj.summonList.Count; j++)
			{
				if (heroObj.summonList[j].summonData.bExtinction == false &&
					heroObj.summonList[j].m_iVnum != 1104 &&
					heroObj.summonList[j].m_iVnum != 1103)
				{
					if(heroObj.IsDead() == false || heroObj.summonList[j].summonData.bWithDead == false)
					    heroObj.summonList[j].RoundClear(false);
				}
				else
				{
					// 메테오랑 피닉스의 patch
					if (heroObj.summonList[j].IsDead() == false)
					{
						heroObj.summonList[j].SetExtinction(null);
					}
				}
			}
		}
		// 라운드 종료시 아군 소환수 깨격리 타입 처리
		for (int i = 0; i < arrPlayerList.Count; i++)
		{
			// Independently of owners, any living summon in arrPlayerList without bWithDead and
			// with a vnum other than 1207 is removed with SetExtinction.
			CharObj playObj = arrPlayerList[i];

			if (playObj == null) continue;

			if (playObj.IsSummon() == true &&
				playObj.summonData.bWithDead == false &&
				playObj.m_iVnum != 1207)
			{
				if (playObj.IsDead() != true)
				{
					playObj.SetExtinction(null);
				}
			}
		}
	
		// 라운드 종료시 적군 소환수 깨격리 타입 처리
		for (int i = 0; i < m_EnemyCharList.Length; i++)
		{
			// Mirrors the hero-side summon pass for enemies and arrMonsterList.
			CharObj heroObj = m_EnemyCharList[i];

			if (heroObj == null) continue;

			for (int j = 0; j < heroObj.summonList.Count; j++)
			{
				if (heroObj.summonList[j].summonData.bExtinction == false &&
					heroObj.summonList[j].m_iVnum != 1104 &&
					heroObj.summonList[j].m_iVnum != 1103)
				{
					if(heroObj.IsDead() == false || heroObj.summonList[j].summonData.bWithDead == false)
						heroObj.summonList[j].RoundClear(false);
				}
				else
				{
					// 메테오랑 피닉스의 patch
					if (heroObj.summonList[j].IsDead() == false)
					{
						heroObj.summonList[j].SetExtinction(null);
					}
				}
			}
		}
		// 라운드 종료시 적군 소환수 깨격리 타입 처리
		for (int i = 0; i < arrMonsterList.Count; i++)
		{
			CharObj playObj = arrMonsterList[i];

			if (playObj == null) continue;

			if (playObj.IsSummon() == true &&
				playObj.summonData.bWithDead == false &&
				playObj.m_iVnum != 1207)
			{
				if (playObj.IsDead() != true)
				{
					playObj.SetExtinction(null);
				}
			}
		}

		// AOE objects are cleared before the code chooses between continuing at once and waiting
		// for the next button.
		AOEObserver.Instance.RemoveAll();

		// GoldenIslands always continues at once, whatever the auto-battle setting. The return
		// keeps the next-button setup from running.
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
		{
			StartGameEnd();
			return;
		}

		// Without auto battle, the next button is shown, plus a click-next prompt in the tutorial.
		// CoGameEnd hides both again when it starts.
		if (s_Instance.m_bAutoBattle)
		{
			StartGameEnd();
		}
		else
		{
			nextBtn.gameObject.SetActive(true);
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
			{
				tutorialFrame.SetText(Translation.GetStr(eOldTranslationKIndex.ClickNext), 0.5f);
				tutorialFrame.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// 이겼을 때 실행하는 함수
	/// </summary>
	void GameEnd()
	{
		// 배틀 종료 -> 재배속 버튼 초기화
		m_iSpeedBattle = 0;

		// 승리 애니메이션
		List<int[]> array = new List<int[]>();

		// Victory pose indices by number of living heroes: row n-1 has n entries. Each row wraps
		// the row two above it with 2n-3 on the left and 2n-2 on the right. For example, 3 heroes
		// give {3,0,4} and 5 heroes give {7,3,0,4,8}. There are nine rows, so up to nine living
		// heroes are covered.
		array.Add(new int[1]);
		array.Add(new int[]{ 1, 2 });
		array.Add(new int[]{ 3, 0, 4 });
		array.Add(new int[]{ 5, 1, 2, 6 });
		array.Add(new int[]{ 7, 3, 0, 4, 8 });
		array.Add(new int[]{ 9, 5, 1, 2, 6, 10 });
		array.Add(new int[]{ 11, 7, 3, 0, 4, 8, 12 });
		array.Add(new int[]{ 13, 9, 5, 1, 2, 6, 10, 14 });
		array.Add(new int[]{ 15, 11, 7, 3, 0, 4, 8, 12, 16 });

		// Counts living heroes. At least one and at most nine are needed, or array[nCnt - 1] falls
		// outside the table.
		int nCnt= 0;

		for(int i = 0; i < m_HeroCharList.Length; i++)
		{
			if (m_HeroCharList[i] == null) continue;
			if (m_HeroCharList[i].IsDead()) continue;

			nCnt++;
		}

		// The integer Random.Range excludes its upper bound, so selectHero is a living-order index
		// from 0 to nCnt-1.
		int selectHero = UnityEngine.Random.Range(0, nCnt);
		
		int[] iHeroIndex = array[nCnt - 1];

		// j counts only living heroes, because it advances after the dead check. For heroes [A
		// alive, B dead, C alive], nCnt is 2 and the row is {1,2}. A gets pose 1 and C gets pose
		// 2, and if selectHero is 1, C plays the true variant.
		int j = 0;
		for(int i = 0; i < m_HeroCharList.Length; i++)
		{
			if (m_HeroCharList[i] == null) continue;

			// Activity records are gathered for every non-null hero, dead ones included, and
			// appended to heroRecordList without clearing it first.
			if (m_HeroCharList[i].activityRecord == null)
				DBG.LogWarning("not found activity record");
			else
			{
				m_HeroCharList[i].activityRecord.vnum = m_HeroCharList[i].m_iVnum;
				heroRecordList.Add(m_HeroCharList[i].activityRecord);
			}

			if (m_HeroCharList[i].IsDead()) continue;

			m_HeroCharList[i].RoundClear(true);

			// The tutorial skips every victory animation, but j still advances so the indices stay
			// in step.
			if (EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
			{
				if (j == selectHero)
				{
					m_HeroCharList[i].VictroyAnim(iHeroIndex[j], true);
				}
				else
				{
					m_HeroCharList[i].VictroyAnim(iHeroIndex[j], false);
				}

				// Hero vnum 207 whose first summon is vnum 1207 has that summon copy the owner's
				// pose index, always with the false variant.
				if (m_HeroCharList[i].m_iVnum == 207 && m_HeroCharList[i].summonList.Count > 0 &&
					m_HeroCharList[i].summonList[0].m_iVnum == 1207) //불꽃 정령
				{
					m_HeroCharList[i].summonList[0].VictroyAnim(iHeroIndex[j], false);
				}
				// For hero vnum 204, every living summon copies the owner's pose index.
				if(m_HeroCharList[i].m_iVnum == 204) //피닉스
				{
					for (int s = 0; s < m_HeroCharList[i].summonList.Count; s++)
					{
						if (m_HeroCharList[i].summonList[s] == null || m_HeroCharList[i].summonList[s].IsDead())
							continue;

						m_HeroCharList[i].summonList[s].VictroyAnim(iHeroIndex[j], false);
					}
				}
			}


			if (m_HeroCharList[i].IsReviveTarget)
				m_HeroCharList[i].IsReviveTarget = false;

			j++;
		}

		// 전투 종료시 아군 소환수 깨격리 타입 처리
		for (int i = 0; i < m_HeroCharList.Length; i++)
		{
			// Same summon cleanup as in RoundEnd, but with RoundClear(true).
			CharObj heroObj = m_HeroCharList[i];

			if (heroObj == null) continue;

			for (int s = 0; s < heroObj.summonList.Count; s++)
			{
				if (heroObj.summonList[s].summonData.bExtinction == false &&
					heroObj.summonList[s].m_iVnum != 1104 &&
					heroObj.summonList[s].m_iVnum != 1103)
				{
					if(heroObj.IsDead() == false || heroObj.summonList[s].summonData.bWithDead == false)
					    heroObj.summonList[s].RoundClear(true);
				}
				else
				{
					// 메테오랑 피닉스의 patch
					if (heroObj.summonList[s].IsDead() == false)
					{
						heroObj.summonList[s].SetExtinction(null);
					}
				}
			}
		}
		// 전투 종료시 아군 소환수 깨격리 타입 처리
		for (int i = 0; i < arrPlayerList.Count; i++)
		{
			CharObj playObj = arrPlayerList[i];

			if (playObj == null) continue;

			if (playObj.IsSummon() == true &&
				playObj.summonData.bWithDead == false &&
				playObj.m_iVnum != 1207)
			{
				if (playObj.IsDead() != true)
				{
					playObj.SetExtinction(null);
				}
			}
		}
	
		// 전투 종료시 적군 소환수 깨격리 타입 처리
		for (int i = 0; i < m_EnemyCharList.Length; i++)
		{
			CharObj heroObj = m_EnemyCharList[i];

			if (heroObj == null) continue;

			for (int s = 0; s < heroObj.summonList.Count; s++)
			{
				if (heroObj.summonList[s].summonData.bExtinction == false &&
					heroObj.summonList[s].m_iVnum != 1104 &&
					heroObj.summonList[s].m_iVnum != 1103)
				{
					if(heroObj.IsDead() == false || heroObj.summonList[s].summonData.bWithDead == false)
					    heroObj.summonList[s].RoundClear(true);
				}
				else
				{
					// 메테오랑 피닉스의 patch
					if (heroObj.summonList[s].IsDead() == false)
					{
						heroObj.summonList[s].SetExtinction(null);
					}
				}
			}
		}
		// 전투 종료시 적군 소환수 깨격리 타입 처리
		for (int i = 0; i < arrMonsterList.Count; i++)
		{
			CharObj playObj = arrMonsterList[i];

			if (playObj == null) continue;

			if (playObj.IsSummon() == true &&
				playObj.summonData.bWithDead == false &&
				playObj.m_iVnum != 1207)
			{
				if (playObj.IsDead() != true)
				{
					playObj.SetExtinction(null);
				}
			}
		}


		// After all characters are settled, the shared end coroutine is started.
		AOEObserver.Instance.RemoveAll();
		StartGameEnd();

	}
	
	/// <summary>
	/// 졌을 때 실행하는 함수
	/// </summary>
	void GameOver()
	{
		m_iSpeedBattle = 0;

		// Records are gathered for all non-null heroes; heroes get no RoundClear on defeat.
		for(int i = 0; i < m_HeroCharList.Length; i++)
		{
			if (m_HeroCharList[i] == null) continue;

			if (m_HeroCharList[i].activityRecord == null)
				DBG.LogWarning("not found activity record");
			else
			{
				m_HeroCharList[i].activityRecord.vnum = m_HeroCharList[i].m_iVnum;
				heroRecordList.Add(m_HeroCharList[i].activityRecord);
			}
		}
		// Living enemies are cleared with RoundClear(true) and lose their revive flag.
		for(int i = 0; i < m_EnemyCharList.Length; i++)
		{
			if (m_EnemyCharList[i] == null)
				continue;

			if (m_EnemyCharList[i].IsDead()) continue;

			m_EnemyCharList[i].RoundClear(true);

			if (m_EnemyCharList[i].IsReviveTarget)
				m_EnemyCharList[i].IsReviveTarget = false;
		}

		// 전투 종료시 적군 소환수 깨격리 타입 처리
		for (int i = 0; i < m_EnemyCharList.Length; i++)
		{
			CharObj heroObj = m_EnemyCharList[i];

			if (heroObj == null) continue;

			// Unlike GameEnd, every normal enemy summon is cleared without the owner-death or
			// bWithDead check. Living summons in the other group get SetDead(false) instead of
			// SetExtinction.
			for (int j = 0; j < heroObj.summonList.Count; j++)
			{
				if (heroObj.summonList[j].summonData.bExtinction == false &&
					heroObj.summonList[j].m_iVnum != 1104 &&
					heroObj.summonList[j].m_iVnum != 1103)
				{
					heroObj.summonList[j].RoundClear(true);
				}
				else
				{
					// 메테오랑 피닉스의 patch
					if (heroObj.summonList[j].IsDead() == false)
					{
						heroObj.summonList[j].SetDead(false);
					}
				}
			}
		}
	
		AOEObserver.Instance.RemoveAll();
		StartGameEnd();
	}

	/// <summary>
	/// 게임 종료 처리를 다루는 코루틴을 연다.(필요 시 지연 실행)
	/// </summary>
	public void StartGameEnd()
	{
		// A stored handle blocks new runs. CoGameEnd nulls it only at its very end, so after its
		// yield-break paths any further call does nothing.
		if (coGameEndRoutine == null)
		{
			// The handle is stored before StartCoroutine, which runs the coroutine up to its first
			// yield at once, so the guard already holds during that step.
			coGameEndRoutine = CoGameEnd();
			StartCoroutine(coGameEndRoutine);
		}
	}

	/// <summary>
	/// 게임 종료처리(모든 처리 OR 보상창)
	/// </summary>
	public void GameFinish()
	{
		// On stage clear while connected, the stage type picks the end coroutine; a type not
		// listed here, such as tutorial, starts nothing.
		if(m_GameState == eGameState.eSTAGECLEAR)
		{
			if(NetworkMgr.IsConnected())
			{
				if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
				{
					StartCoroutine( CoEndAdventure() );
				}
				else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
				{
					StartCoroutine( CoEndDungeon() );
				}
				else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
				{
					StartCoroutine( CoEndArena() );
				}
				else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
				{
					StartCoroutine(CoEndHeroStory(false));
				}
                else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                {
                    StartCoroutine(CoEndGoldenIsland());
                }
                else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
                {
                    StartCoroutine(CoEndAbyss());
                }
			}
			else
			{
				// While offline, the star count is worked out and recorded locally as a success,
				// and a Perfect reward is shown.
				byte star = GetClearStar();
				SetClearStageAttribute( EpicTales.s_Instance.stageInfo.stageType, false, star, EpicTales.s_Instance.stageInfo.iMapIdx, EpicTales.s_Instance.stageInfo.iStageIdx);
				
				rewardUIMgr.RewardInit( eRewardType.Perfect, star );
			}
			
		}
		else if(m_GameState == eGameState.eGAMEOVER || m_GameState == eGameState.eGIVEUP)
		{
			// Simulation defeat or give-up sets m_iRCnt and iBoxCnt to 3 and reloads
			// SimulationScene. The time scale is reset to 1 only on give-up.
			if(bSimulation)
			{
				// simulation
				EpicTales.s_Instance.m_iRCnt = 3;
				EpicTales.s_Instance.stageInfo.iBoxCnt = 3;

				if(m_GameState == eGameState.eGIVEUP)
					Time.timeScale = 1.0f;

				SceneDefine.LoadScene("SimulationScene");
			}
			else if(bTest)
			{
				// Connected test play passes the defeat flag to each end coroutine. HeroStory adds
				// a second true on give-up, and GoldenIslands passes false on give-up. An unknown
				// stage type returns to MainScene.
				if(EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
				{
					if(NetworkMgr.IsConnected())
					{
						if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
						{
							StartCoroutine( CoEndAdventure( true ) );
						}
						else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
						{
							StartCoroutine( CoEndDungeon(true) );
						}
						else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
						{
							StartCoroutine( CoEndArena( true ) );
						}
						else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
						{
							if (m_GameState == eGameState.eGAMEOVER)
								StartCoroutine(CoEndHeroStory(true));
							else if (m_GameState == eGameState.eGIVEUP)
								StartCoroutine(CoEndHeroStory(true, true));
						}
						else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
						{
							StartCoroutine(CoEndAbyss(true));
						}
                        else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                        {
                            if (m_GameState == eGameState.eGAMEOVER)
                                StartCoroutine(CoEndGoldenIsland());
                            else if (m_GameState == eGameState.eGIVEUP)
                                StartCoroutine(CoEndGoldenIsland(false));
                        }
                        else
                        {
                            //잘못된 스테이지 타입
                            EpicTales.s_Instance.splashScreen.ShowSplash(false);
                            SceneManager.s_Instance.ChangeScene("MainScene");
                        }
					}
					else
					{
						// While offline, the defeat is recorded with zero stars. A give-up goes
						// straight back to the stage-type scene; otherwise GoldenIslands shows its
						// end label and own reward, and other types show Lose.
						SetClearStageAttribute( EpicTales.s_Instance.stageInfo.stageType, true, 0, EpicTales.s_Instance.stageInfo.iMapIdx, EpicTales.s_Instance.stageInfo.iStageIdx);
						
						if(m_GameState == eGameState.eGIVEUP)
						{
							EpicTales.s_Instance.splashScreen.ShowSplash(false);
							SceneManager.s_Instance.ChangeScene( EpicTales.s_Instance.stageInfo.stageType );
						}
                        else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                        {
                            if (goldenIslandEndLabel != null)
                                goldenIslandEndLabel.SetActive(true);

                            rewardUIMgr.GoldenIslandRewardInit(true);
                        }
                        else
                        {
                            rewardUIMgr.RewardInit(eRewardType.Lose, 0);
                        }
					}
				}
				else
				{
					// Test play in the tutorial resets the counters to 3 and reloads TestScene.
					EpicTales.s_Instance.m_iRCnt = 3;
					EpicTales.s_Instance.stageInfo.iBoxCnt = 3;
					
					if( m_GameState == eGameState.eGIVEUP )
						Time.timeScale = 1.0f;
					
					SceneDefine.LoadScene("TestScene");
				}
			}
			else if(bLive)
			{
				// Live play mirrors test play, except GoldenIslands uses the default end call for
				// both defeat and give-up, and the offline path has no GoldenIslands case. With
				// none of the three flags set, nothing happens.
				if(NetworkMgr.IsConnected())
				{
					if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
					{
						StartCoroutine( CoEndAdventure( true ) );
					}
					else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
					{
						StartCoroutine( CoEndDungeon(true) );
					}
					else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
					{
						StartCoroutine( CoEndArena( true ) );
					}
					else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
					{
						if(m_GameState == eGameState.eGAMEOVER)
							StartCoroutine(CoEndHeroStory(true));
						else if(m_GameState == eGameState.eGIVEUP)
							StartCoroutine(CoEndHeroStory(true, true));
					}
					else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
					{
						StartCoroutine(CoEndAbyss(true));
					}
                    else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
                    {
                        StartCoroutine(CoEndGoldenIsland());
                    }
				}
				else
				{
					SetClearStageAttribute( EpicTales.s_Instance.stageInfo.stageType, true, 0, EpicTales.s_Instance.stageInfo.iMapIdx, EpicTales.s_Instance.stageInfo.iStageIdx);

					if(m_GameState == eGameState.eGIVEUP)
					{
						EpicTales.s_Instance.splashScreen.ShowSplash(false);
						SceneManager.s_Instance.ChangeScene( EpicTales.s_Instance.stageInfo.stageType );
					}
					else
					{
						rewardUIMgr.RewardInit(eRewardType.Lose, 0);
					}
				}
			}
		}
	} // GameFinish

	/// <summary>
	/// 라운드 or 게임 종료 시 종료처리 코루틴
	/// </summary>
    public IEnumerator CoGameEnd()
	{
		// Hides the next button and tutorial prompt that RoundEnd may have shown.
		nextBtn.gameObject.SetActive(false);
		
		if(EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
			tutorialFrame.gameObject.SetActive(false);

		// 라운드 클리어
		if(m_GameState == eGameState.eROUNDCLEAR)
		{
			// Polls IsAllStand each frame for up to 5 s of scaled time. Because Time.deltaTime
			// scales with timeScale, at timeScale 2 this lasts about 2.5 real seconds.
			float fTime = 5.0f;
			while(!IsAllStand(true))
			{
				yield return null;
				
				fTime -= Time.deltaTime;
				if (fTime <= 0)
					break;
			}
			
			// (공유)선연 AOE 오브젝트 지우기
			AOEObserver.Instance.RemoveAll();

			// The extra second is added only for auto battle outside GoldenIslands.
			if (EpicTales.s_Instance.stageInfo.stageType != eStageType.GoldenIslands && s_Instance.m_bAutoBattle)
				yield return new WaitForSeconds(1.0f);


			for(int i = 0; i < m_HeroCharList.Length; i++)
			{
				if(m_HeroCharList[i] == null) continue;
				if(m_HeroCharList[i].IsDead()) continue;
				// 부활했던 애 처리
				if (m_HeroCharList[i].IsReviveTarget)
					m_HeroCharList[i].IsReviveTarget = false;


				// GoldenIslands heroes recover HP between rounds; in other modes they play the run
				// animation.
				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
				{
					m_HeroCharList[i].RoundClearHpRecover();
				}
				else
				{
					m_HeroCharList[i].RunAnim(true);
				}
			}

			// Waits 0.75 s, then multiplies the current time scale rather than assigning it. This
			// branch then falls through to the flag section below.
			yield return new WaitForSeconds(0.75f);
			//라운드 클리어시 타임 스케일
			Time.timeScale *= c_STOPTIME_WHEN_READY;
		}
		else if(m_GameState == eGameState.eSTAGECLEAR)
		{
			// Live or test stage clear waits, clears AOE, pauses 3 s and hands off to GameFinish.
			// The yield break leaves coGameEndRoutine set.
			if(bLive)
			{
				float fTime = 5.0f;
				while(!IsAllStand(true))
				{
					yield return null;
					
					fTime -= Time.deltaTime;
					if (fTime <= 0)
						break;
				}
							
				// (공유)선연 AOE 오브젝트 지우기
				AOEObserver.Instance.RemoveAll();

				yield return new WaitForSeconds(3.0f);

				GameFinish();
				yield break;
			}
			else if(bTest)
			{
				// A tutorial stage clear under bTest skips this and falls through to the TestScene
				// reload below.
				if(EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
				{
					float fTime = 5.0f;
					while(!IsAllStand(true))
					{
						yield return null;
						
						fTime -= Time.deltaTime;
						if (fTime <= 0)
							break;
					}

					// (공유)선연 AOE 오브젝트 지우기
					AOEObserver.Instance.RemoveAll();
							
					yield return new WaitForSeconds(3.0f);
					
					GameFinish();
					yield break;
				}
			}

		}
		else if(m_GameState == eGameState.eGAMEOVER)
		{
			// Defeat waits on IsAllStand(false) rather than true, then goes to GameFinish.
			float fTime = 5.0f;
			while(!IsAllStand(false))
			{
				yield return null;
				
				fTime -= Time.deltaTime;
				if (fTime <= 0)
					break;
			}
			
			yield return new WaitForSeconds(3.0f);
			
			GameFinish();
			yield break;
		}

		// Reached after a round clear, or after a stage clear that matched no inner case.
		if(bSimulation)
		{
			float fTime = 5.0f;
			while(!IsAllStand(true))
			{
				yield return null;
				
				fTime -= Time.deltaTime;
				if (fTime <= 0)
					break;
			}
			
			yield return new WaitForSeconds(3.0f);
			
			EpicTales.s_Instance.m_iRCnt = 3;
			EpicTales.s_Instance.stageInfo.iBoxCnt = 3;
			SceneDefine.LoadScene("SimulationScene");
		}
		else if(bTest)
		{
            // GoldenIslands test rounds fade without the one-second delay. They cache characters,
            // reset huddleDepth and do not increment roundCount.
            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
            {
                fadePanel.SetActive(true);

                float fFadeTime = 0.0f;

                fadeBgImage.color = new Color(0, 0, 0, 0);

                while (fFadeTime < 0.5f)
                {
                    fFadeTime += Time.deltaTime;
                    // Alpha rises linearly, reaching 0.5 at 0.25 s. The value is then pinned to 1,
                    // because the last frame can stop short of or pass 0.5 s.
                    fadeBgImage.color = new Color(0, 0, 0, fFadeTime / 0.5f);
                    yield return null;
                }

                fadeBgImage.color = new Color(0, 0, 0, 1);

                CachingGoldenIslandsCharObj();

                huddleDepth = 0;

                AOEObserver.Instance.RemoveAll();
                // The state goes back to eREADY before NextRoundPlayerAwake starts the next round.
                m_GameState = eGameState.eREADY;

				beforeSpeedBattle();

                NextRoundPlayerAwake();

            }
			else if(EpicTales.s_Instance.stageInfo.stageType != eStageType.tutorial)
			{
				// (공유)선연 AOE 오브젝트 지우기
				AOEObserver.Instance.RemoveAll();
				
				yield return new WaitForSeconds(1.0f);
				fadePanel.SetActive(true);
				
				float fFadeTime = 0.0f;
				
				fadeBgImage.color = new Color(0, 0, 0, 0);
				
				while(fFadeTime < 0.5f)
				{
					fFadeTime += Time.deltaTime;
					fadeBgImage.color = new Color(0, 0, 0, fFadeTime / 0.5f);
					yield return null;
				}

				fadeBgImage.color = new Color(0, 0, 0, 1);

				// (공유)선연 AOE 오브젝트 지우기
				AOEObserver.Instance.RemoveAll();
				// Normal test rounds increment roundCount, unlike the GoldenIslands branch above.
				m_GameState = eGameState.eREADY;
				roundCount++;

				beforeSpeedBattle();

				NextRoundPlayerAwake();
			}
			else
			{
				float fTime = 5.0f;
				while(!IsAllStand(true))
				{
					yield return null;
					
					fTime -= Time.deltaTime;
					if (fTime <= 0)
						break;
				}

				yield return new WaitForSeconds(3.0f);

				EpicTales.s_Instance.m_iRCnt = 3;
				EpicTales.s_Instance.stageInfo.iBoxCnt = 3;
				SceneDefine.LoadScene("TestScene");
				
			}
		}
		else if(bLive)
		{
			// (공유)선연 AOE 오브젝트 지우기
			AOEObserver.Instance.RemoveAll();
			// In live play GoldenIslands only resets huddleDepth and skips the delay. roundCount
			// is still incremented for every stage type here.
			if(EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
			{
                huddleDepth = 0;
            }
			else
			{
				yield return new WaitForSeconds(1.0f);
			}

			fadePanel.SetActive(true);
			
			float fFadeTime = 0.0f;
			
			fadeBgImage.color = new Color(0, 0, 0, 0);
			
			while(fFadeTime < 0.5f)
			{
				fFadeTime += Time.deltaTime;
				fadeBgImage.color = new Color(0, 0, 0, fFadeTime / 0.5f);
				yield return null;
			}
			
			fadeBgImage.color = new Color(0, 0, 0, 1);
			
			m_GameState = eGameState.eREADY;
			roundCount++;

			beforeSpeedBattle();

			NextRoundPlayerAwake();
		}

		// Clears the handle so StartGameEnd can run the next round's end.
		coGameEndRoutine = null;

	} // CoGameEnd

	/// <summary>
	/// 스테이지 포기(게임 종료에 사용하는 변수를 게임 포기로 설정 후 종료처리 실행)
	/// </summary>
	public void GiveUpStage()
	{
		// Sets the give-up state and calls GameFinish directly, bypassing CoGameEnd and its waits.
		m_GameState = eGameState.eGIVEUP;
		GameFinish();
	}

	public IEnumerator CoEndDungeon(bool bGameOver = false)
	{
		// Old reward items are cleared so that only this response's items remain.
		EpicTales.s_Instance.m_rewardItemInfo.Clear(); // 보상 아이템 지우기

		// Indices are captured before the request yields and are reused for SetClearStageAttribute
		// afterwards.
		int mapIdx = EpicTales.s_Instance.stageInfo.iMapIdx;
		int stageIdx = EpicTales.s_Instance.stageInfo.iStageIdx;

		// Stars are worked out from the battle state before the request is sent.
		byte star = GetClearStar(bGameOver);

		// Encrypted request with stage type, defeat flag, map and stage indices, and the party
		// slot read from PlayerPrefs as a byte. The reply holds the reward list, two values for
		// the black stone sync, a time value and the entry count.
		Response<List<SvrRewardItem>, int, float, float, short> res =
			NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>, int, float, float, short>(
			"sendEndDungeonOPR",
			EpicTales.s_Instance.stageInfo.stageType,
			bGameOver, // 게임오버인가?
			EpicTales.s_Instance.stageInfo.iMapIdx,
			EpicTales.s_Instance.stageInfo.iStageIdx,
			(byte)PlayerPrefsMgr.LoadValueInt("DungeonPartySlotNum")
			);

		// Waits for the reply while showing the loading bar.
		yield return res.WaitUntilDoneWithLoadingBar();

		if (res.IsSucceeded)
		{
			// 보상 아이템 가져오기
			DBG.Log("End Treasure Cnt : " + res.Result1.Count);
			// Each reward item returned is added through SetRewardItem.
			for (int i = 0; i < res.Result1.Count; i++)
				EpicTales.s_Instance.SetRewardItem(res.Result1[i]);

			// 흑석 정보 세팅
			EpicTales.s_Instance.SyncBlackStoneFromServer(res.Result2, res.Result3);

			// 일일 징표 초기화 시간 세팅
			EpicTales.s_Instance.m_fDailyInitTime = res.Result4 + TimeManager.realtimeSinceStartup;

			// 현재 던전 입장횟수 동기화
			if (EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic.ContainsKey(EpicTales.s_Instance.stageInfo.iMapIdx))
				EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].enterCount = res.Result5;
				

			// 스테이지 클리어
			SetClearStageAttribute(EpicTales.s_Instance.stageInfo.stageType, bGameOver, star, mapIdx, stageIdx);
			// 보상 표시
			
			if(bGameOver)
			{
				// Give-up goes straight back to the stage-type scene without a reward window.
				if(m_GameState == eGameState.eGIVEUP)
				{
					EpicTales.s_Instance.splashScreen.ShowSplash(false);
					SceneManager.s_Instance.ChangeScene( EpicTales.s_Instance.stageInfo.stageType );
				}
				else
				{
					rewardUIMgr.RewardInit(eRewardType.Lose, 0);
				}
			}
			else
			{
				rewardUIMgr.RewardInit(eRewardType.Perfect, star);
			}
		}
		else if (res.ReturnCode == 10)
		{
			DBG.LogError(ErrorCode.NotEnoughBlackStone + " : " + res.ReturnCode);
			rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
		else if (res.ReturnCode == 13)
		{
			DBG.LogError(ErrorCode.NoStageInfo + " : " + res.ReturnCode);
			rewardUIMgr.RewardInit(eRewardType.Lose, 0);
		}
		else
		{
			// Any other failure goes to the shared network error handler and opens no reward UI.
			NetworkMgr.Instance.ProcessError(res);
			
			DBG.Log(res.ReturnCode);
		}
	}

}
