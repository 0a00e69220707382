/*
 * Drives the post-battle result screen. RewardInit picks a lose or win presentation from the
 * reward type, stage type and star count, hides every panel and button, and starts SecondUIStart,
 * which after 2.5 seconds shows the panel for the stage type, applies rewards and removes the
 * battle characters. On ordinary win stages each hero slot's experience bar is given EndAction as
 * its callback; once every occupied slot has reported, EndAction lays out the buttons and, while
 * repeat runs remain, starts CoStartAdventure or CoStartDungeon. Those coroutines count down five
 * seconds, ask the game server to start the same stage again and change scene on success. State is
 * shared through rewardType, m_CheckExpCount, the cached tooltip and the global game and battle
 * singletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using Locus.NetMessage;

public class RewardUIMgr : MonoBehaviour {
	
	public GameObject	secondUI;
	public GameObject	winUI;
	public GameObject	loseUI;

	public ArenaTopRankRewardPopup arenaWin;
	public RewardHeroStoryWin	hsWin;
	public RewardAbyssWin		abyssWin;
	public RewardGoldenIsland 	goldenIslandWin;

	public GameObject	battleAdventureWin; //모험 맵
	public GameObject	battleAdventureHeroWin; //영웅 수호자 격파
	public GameObject	battleWin; //던전 맵
	public GameObject	battleLost;

	public RewardBattleLog	battleLog;

	public Text repeatTimer;
	public Text loseText;
	public Text winText;
	public Text lordExpText;
	public Text lordGoldText;
	public Text getTitleText;

	public GameObject btnGrid;
	public GameObject homeBtn;
	public GameObject worldMapBtn;
	public GameObject replayBtn;
	public GameObject backBtn;
	public GameObject nextStageBtn;
	public GameObject trainingBtn;

	/// <summary>
	/// Indexed in parallel with the game singleton's m_heroVnum; a slot is skipped when it lies
	/// beyond that array or holds hero id 0.
	/// </summary>
	public FilledAnimation[] expObj;
	public NineUnitUserTab[] userTabs;

	/// <summary>
	/// Filled in order from the pending reward item list; slots past the end of that list are
	/// hidden.
	/// </summary>
	public RewardItemInfo[]	itemInfo;

	/// <summary>
	/// Read in SecondUIStart only for Adventure stages, where these replace the stage info's hero
	/// experience and gold rewards.
	/// </summary>
	public int iRewardHeroExp;
	public int iRewardGold;

	/// <summary>
	/// Counts EndAction calls for the current screen; it is reset to 0 once it reaches the number
	/// of occupied hero slots, so the next result screen starts from zero.
	/// </summary>
	int m_CheckExpCount = 0;

	/// <summary>
	/// Set by RewardInit and read after the delay in SecondUIStart to choose between the lose and
	/// win layouts.
	/// </summary>
	eRewardType rewardType = eRewardType.Normal;

	/// <summary>
	/// Created from the game singleton's ItemInfo prefab on the first RewardInit, parented under
	/// this object and reused on every later call.
	/// </summary>
	private SubInfoTooltip toolTip = null;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Entry point for the result screen. Lose means a loss; any other reward type is treated as
	/// a win. Star values other than 1, 2 or 3 leave the reward animation on its default clip.
	/// </summary>
	public void RewardInit( eRewardType rewardType, int star ) {
		// Eu the fade panel is turned off before any result animation is instanced, so it does not
		// cover the result.
		BattleMgr.s_Instance.fadePanel.SetActive(false);

		if ( EpicTales.s_Instance.onShowChatwindow ) {
			EpicTales.s_Instance.chatCanvas.ShowChatWindow();
		}

		this.rewardType = rewardType;
		GameObject obj;
		Animation ani;

		// Only Lose counts as a loss; every other reward type, including the fixed Perfect used by
		// the arena and golden island entries, takes the win path.
		if( rewardType == eRewardType.Lose )
		{
			obj = Instantiate( battleLost )as GameObject;
			ani = obj.GetComponent<Animation>();

			ani.Play();
			loseText.gameObject.SetActive( true );
			winText.gameObject.SetActive( false );

			EpicTales.s_Instance.m_BattleLose = true;
			EpicTales.s_Instance.m_audioBoxMgr.PlayBgm(8, false);
		}
		else
		{
			//Vibration
			if (EpicTales.s_Instance.m_bVibrate)
			{
				//Vibration
				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure || 
					EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
				{
					// Vibration needs both the player's setting and an Adventure or Dungeon stage;
					// other win stages never vibrate.
					Handheld.Vibrate();
				}
			}

			if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
			{
				// A battle type below 2 uses the adventure-map win prefab and 2 or above uses the
				// hero-guardian prefab; both branches then choose the same star clip names.
				if(EpicTales.s_Instance.stageInfo.iBattleType < 2)
				{
					obj = Instantiate(battleAdventureWin)as GameObject;

					Animation aniClip = obj.transform.FindChild("Battle_Reword").GetComponent<Animation>();
					// The star count only swaps the clip before Play: star 2 sets "Reword_2star",
					// while 0 or 4 matches no branch and plays whatever clip the prefab already
					// has.
					if( star == 1 )
					{
						AnimationClip star1 = aniClip.GetClip("Reword_1star");
						aniClip.clip = star1;
					}

					else if ( star == 2 )
					{
						AnimationClip star2 = aniClip.GetClip("Reword_2star");
						aniClip.clip = star2;
					}
					else if ( star == 3 )
					{
						AnimationClip star3 = aniClip.GetClip("Reword_3star");
						aniClip.clip = star3;
					}					
					aniClip.Play();
				}
				else
				{
					obj = Instantiate(battleAdventureHeroWin)as GameObject;
					
					Animation aniClip= obj.transform.FindChild("Battle_Reword").GetComponent<Animation>();
					if( star == 1 )
					{
						AnimationClip star1 = aniClip.GetClip("Reword_1star");
						aniClip.clip = star1;				
					}						
					else if ( star == 2 )
					{
						AnimationClip star2 = aniClip.GetClip("Reword_2star");
						aniClip.clip = star2;				
					}						
					else if ( star == 3 )
					{
						AnimationClip star3 = aniClip.GetClip("Reword_3star");
						aniClip.clip = star3;			
					}						
					aniClip.Play();
				}
			}
			else
			{
				// Golden Islands wins instance no win animation and hide both result texts; the
				// setup below is repeated here and then the method returns early so the win text
				// is never switched on.
				if( EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands )
				{
					winText.gameObject.SetActive( false );
					loseText.gameObject.SetActive( false );

					EpicTales.s_Instance.m_audioBoxMgr.PlayBgm(7, false);
					gameObject.SetActive(true);
					winUI.SetActive(false);
					loseUI.SetActive(false);
					
					arenaWin.gameObject.SetActive(false);
					hsWin.gameObject.SetActive(false);
					abyssWin.gameObject.SetActive(false);
					goldenIslandWin.gameObject.SetActive(false);
					
					repeatTimer.gameObject.SetActive(false);
					secondUI.SetActive(false);
					
					homeBtn.SetActive(false);
					worldMapBtn.SetActive(false);
					replayBtn.SetActive(false);
					nextStageBtn.SetActive(false);
					backBtn.SetActive(false);
					
					if (toolTip == null)
					{
						GameObject sampleObject = EpicTales.s_Instance.ItemInfo;
						GameObject objectInstance = Instantiate(sampleObject, new Vector3(), Quaternion.identity) as GameObject;
						toolTip = objectInstance.GetComponent<SubInfoTooltip>();
						toolTip.transform.SetParent(this.transform);
						toolTip.transform.localScale = Vector3.one;
					}
					toolTip.InitTooltip();
					
					StartCoroutine( SecondUIStart() );
					return;
				}
				else
				{
					obj = Instantiate( battleWin )as GameObject;
				}
			}
			// Reached by Adventure wins and by every non-Golden-Islands win that instanced
			// battleWin.
			loseText.gameObject.SetActive( false );
			winText.gameObject.SetActive( true );
			EpicTales.s_Instance.m_audioBoxMgr.PlayBgm(7, false);
		}
		
		// Every remaining path hides all panels and buttons here, so SecondUIStart begins from a
		// blank layout and enables only what its stage type needs.
		gameObject.SetActive(true);
		winUI.SetActive(false);
		loseUI.SetActive(false);

		arenaWin.gameObject.SetActive(false);
		hsWin.gameObject.SetActive(false);
		abyssWin.gameObject.SetActive(false);
		goldenIslandWin.gameObject.SetActive(false);
		
		repeatTimer.gameObject.SetActive(false);
		secondUI.SetActive(false);
		
		homeBtn.SetActive(false);
		worldMapBtn.SetActive(false);
		replayBtn.SetActive(false);
		nextStageBtn.SetActive(false);
		backBtn.SetActive(false);

		// The tooltip is instanced only once; later result screens reinitialise the existing one.
		if (toolTip == null)
		{
			GameObject sampleObject = EpicTales.s_Instance.ItemInfo;
			GameObject objectInstance = Instantiate(sampleObject, new Vector3(), Quaternion.identity) as GameObject;
			toolTip = objectInstance.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(this.transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();

		// RewardInit returns at once; the panels and buttons appear only when this coroutine
		// resumes.
		StartCoroutine( SecondUIStart() );
	}

	/// <summary>
	/// Arena values are stored on the arena panel first, then the screen always runs as a
	/// three-star Perfect win, so this entry never shows the lose layout.
	/// </summary>
	public void ArenaRewardInit(int beforeRank, int currentRank, int rewardGem, int rewardGold)
	{
		arenaWin.SetRewardValue(beforeRank, currentRank, rewardGem, rewardGold);
		RewardInit( eRewardType.Perfect, 3 );
	}

	/// <summary>
	/// playSuccess only reaches the golden island panel; the screen itself still goes through the
	/// win path of RewardInit.
	/// </summary>
	public void GoldenIslandRewardInit( bool playSuccess = true )
	{
		goldenIslandWin.SetPoint(playSuccess);
		RewardInit( eRewardType.Perfect, 3 );
	}

	/// <summary>
	/// Performs the same teardown as CharDestroy, but as a coroutine that first waits five seconds.
	/// </summary>
	IEnumerator CoCharDestroy()
	{
		yield return new WaitForSeconds( 5f );
		for ( int p = 0; p < BattleMgr.s_Instance.m_HeroCharList.Length; p++ ) 
		{
			CharObj hero = BattleMgr.s_Instance.m_HeroCharList[p];
			if(hero == null)
			{
				continue;
			}
			for ( int s = 0; s < hero.summonList.Count; s++ ) 
			{
				DestroyObject(hero.summonList[s].gameObject);
			} 
			DestroyObject(hero.gameObject);
		}
		for ( int p = 0; p < BattleMgr.s_Instance.m_EnemyCharList.Length; p++ ) 
		{
			CharObj hero = BattleMgr.s_Instance.m_EnemyCharList[p];
			if(hero == null)
			{
				continue;
			}
			for ( int s = 0; s < hero.summonList.Count; s++ ) 
			{
				DestroyObject(hero.summonList[s].gameObject);
			} 
			DestroyObject(hero.gameObject);
		}
	}

	/// <summary>
	/// Destroys every hero and enemy character in the battle manager's lists along with their
	/// summons; null slots are skipped. Each owner's summons are destroyed before the owner, since
	/// they are read from its summonList.
	/// </summary>
	void CharDestroy()
	{
		for ( int p = 0; p < BattleMgr.s_Instance.m_HeroCharList.Length; p++ ) 
		{
			CharObj hero = BattleMgr.s_Instance.m_HeroCharList[p];
			if(hero == null)
			{
				continue;
			}
			for ( int s = 0; s < hero.summonList.Count; s++ ) 
			{
				DestroyObject(hero.summonList[s].gameObject);
			} 
			DestroyObject(hero.gameObject);
		}
		for ( int p = 0; p < BattleMgr.s_Instance.m_EnemyCharList.Length; p++ ) 
		{
			CharObj hero = BattleMgr.s_Instance.m_EnemyCharList[p];
			if(hero == null)
			{
				continue;
			}
			for ( int s = 0; s < hero.summonList.Count; s++ ) 
			{
				DestroyObject(hero.summonList[s].gameObject);
			} 
			DestroyObject(hero.gameObject);
		}
	}

	IEnumerator SecondUIStart()
	{
		// The 2.5 second wait lets the win or lose animation play before the second stage of the
		// screen is shown.
		yield return new WaitForSeconds( 2.5f );
		
		secondUI.SetActive(true);
		btnGrid.SetActive(true);
		
		if ( rewardType == eRewardType.Lose )
		{
			winUI.SetActive(false);
			loseUI.SetActive(true);
			homeBtn.SetActive(true);

			// The training button depends on GetNormalAdventureClear for the fixed map and stage
			// ids passed here.
			trainingBtn.SetActive(EpicTales.s_Instance.GetNormalAdventureClear(1001, 100103));

			// Arena, Dungeon and HeroStory losses move the button grid to x 528 and offer back
			// instead of world map and replay; Abyss does the same and may end a tutorial; any
			// other stage type uses x 450 with world map and replay.
			if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena
			   || EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon 
			   || EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory )
			{
				btnGrid.transform.localPosition = new Vector3( 528, btnGrid.transform.localPosition.y, 0 );
				worldMapBtn.SetActive(false);
				replayBtn.SetActive(false);
				backBtn.SetActive(true);
			}
			else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
			{
				btnGrid.transform.localPosition = new Vector3(528, btnGrid.transform.localPosition.y, 0 );
				worldMapBtn.SetActive(false);
				replayBtn.SetActive(false);
				backBtn.SetActive(true);
				if(EpicTales.IsTutorial(53))
				{
					EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(53));
				}
			}
			else
			{
				btnGrid.transform.localPosition = new Vector3(450, btnGrid.transform.localPosition.y, 0 );
				worldMapBtn.SetActive(true);
				replayBtn.SetActive(true);
				backBtn.SetActive(false);
			}
			nextStageBtn.SetActive(false);
			CharDestroy();
		}
		else
		{
			// Wins start with the grid at x 0; for ordinary wins EndAction later moves it to 240
			// or 460 once the experience bars finish.
			btnGrid.transform.localPosition = new Vector3(0, btnGrid.transform.localPosition.y, 0 );
			if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena  )
			{
				loseUI.SetActive(false);
				winUI.SetActive(false);
				
				arenaWin.gameObject.SetActive(true);
				hsWin.gameObject.SetActive(false);
				abyssWin.gameObject.SetActive(false);
				goldenIslandWin.gameObject.SetActive(false);

				homeBtn.SetActive(true);
				replayBtn.SetActive(false);
				backBtn.SetActive(true);
				worldMapBtn.SetActive(false);
				nextStageBtn.SetActive(false);	
				CharDestroy();
			}
			else if( EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
			{
				loseUI.SetActive(false);
				winUI.SetActive(false);
				
				arenaWin.gameObject.SetActive(false);
				abyssWin.gameObject.SetActive(false);
				hsWin.gameObject.SetActive(true);
				goldenIslandWin.gameObject.SetActive(false);

				hsWin.Setting();

				homeBtn.SetActive(true);
				replayBtn.SetActive(false);
				backBtn.SetActive(true);
				worldMapBtn.SetActive(false);
				nextStageBtn.SetActive(false);	
				CharDestroy();
			}
			else if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss)
			{
				loseUI.SetActive(false);
				winUI.SetActive(false);
				
				arenaWin.gameObject.SetActive(false);
				hsWin.gameObject.SetActive(false);
				abyssWin.gameObject.SetActive(true);
				goldenIslandWin.gameObject.SetActive(false);

				abyssWin.SettingReward ();

				homeBtn.SetActive(true);
				replayBtn.SetActive(false);
				backBtn.SetActive(true);
				worldMapBtn.SetActive(false);
				nextStageBtn.SetActive(false);	

				// Abyss applies its reward here, since it never reaches the generic branch below
				// where SetApplyReward is otherwise called.
				EpicTales.s_Instance.SetApplyReward();
				CharDestroy();
				if (EpicTales.IsTutorial(53))
				{
					EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(53));
				}
			}
			else if( EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands)
			{
				// Golden Islands enables no buttons at this point, so navigation is left to its
				// own panel.
				BattleMgr.s_Instance.goldenIslandEndLabel.gameObject.SetActive(false);
				loseUI.SetActive(false);
				winUI.SetActive(false);
				
				arenaWin.gameObject.SetActive(false);
				hsWin.gameObject.SetActive(false);
				goldenIslandWin.gameObject.SetActive(true);
				
				homeBtn.SetActive(false);
				replayBtn.SetActive(false);
				backBtn.SetActive(false);
				worldMapBtn.SetActive(false);
				nextStageBtn.SetActive(false);
				CharDestroy();
			}
			else
			{
				// Generic win, reached by Adventure, Dungeon and any other stage type not handled
				// above.
				loseUI.SetActive(false);
				winUI.SetActive(true);
				
				arenaWin.gameObject.SetActive(false);
				hsWin.gameObject.SetActive(false);
				abyssWin.gameObject.SetActive(false);
				goldenIslandWin.gameObject.SetActive(false);
				
				SetHeroReplace();
				
				// Rewards default to the stage info values; Adventure replaces them with this
				// component's iRewardHeroExp and iRewardGold and picks the title text id by battle
				// type, using 4288 when the type is 2 or more and 6092 otherwise.
				int RewardHeroExp = EpicTales.s_Instance.stageInfo.iRewardHeroExp;
				int RewardGold = EpicTales.s_Instance.stageInfo.iRewardGold;
				if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure )
				{
					RewardHeroExp = iRewardHeroExp;
					RewardGold = iRewardGold;
					getTitleText.text = Translation.GetStr( ( (EpicTales.s_Instance.stageInfo.iBattleType >= 2) ? 4288 : 6092 ) );
				}
				else
				{
					//hero
					getTitleText.text = Translation.GetStr( 6092 );
				}
				//lord
				lordExpText.text = string.Format( Translation.GetStr( 6056 ), EpicTales.s_Instance.stageInfo.iRewardLordExp );
				// The "n0" format adds group separators and no decimals, e.g. 12345 becomes
				// "12,345" in a culture that uses commas.
				lordGoldText.text = string.Format( Translation.GetStr( 6057 ), RewardGold.ToString("n0") );
				
				// Example: with 5 slots and 3 reward items, slots 0 to 2 are filled and slots 3
				// and 4 are hidden.
				for( int i = 0; i < itemInfo.Length; i++ )
				{
					if( i < EpicTales.s_Instance.m_rewardItemInfo.Count )
					{
						itemInfo[i].setRewardItem( EpicTales.s_Instance.m_rewardItemInfo[i] );
					}
					else
					{
						itemInfo[i].gameObject.SetActive( false );
					}
				}
				
				EpicTales.s_Instance.SetLordExp( EpicTales.s_Instance.stageInfo.iRewardLordExp );
				
				// Each bar is given the hero's current level and experience, the reward amount,
				// EndAction as its callback and 0.5f. The ints are read here, ahead of SetHeroExp,
				// AddGold and SetApplyReward below, so moving those calls above this loop could
				// change what is passed. Every nonzero hero id must be a key in baseObjDic.
				for(int i=0; i< expObj.Length;i++)
				{
					if( i >= EpicTales.s_Instance.m_heroVnum.Length)
					{
						continue;
					}
					if( EpicTales.s_Instance.m_heroVnum[i]==0)
						continue;
					
					int iHeroID = EpicTales.s_Instance.m_heroVnum[i];
					expObj[i].StartAnimation(EpicTales.s_Instance.baseObjDic[iHeroID].m_iHeroLevel,
					                         EpicTales.s_Instance.baseObjDic[iHeroID].m_iHeroExp,
					                         RewardHeroExp,
					                         EndAction,
					                         0.5f,
					                         EpicTales.s_Instance.baseObjDic[iHeroID]);
				}
				
				EpicTales.s_Instance.SetHeroExp( RewardHeroExp );
				EpicTales.s_Instance.AddGold(RewardGold);
				EpicTales.s_Instance.SetApplyReward();
				
			}
		}
	}

	/// <summary>
	/// Fills each user tab from the matching hero id, showing the empty image for id 0; m_heroVnum
	/// must hold at least as many entries as there are tabs.
	/// </summary>
	void SetHeroReplace()
	{
		for(int i=0 ; i < userTabs.Length ; i++)
		{
			if(EpicTales.s_Instance.m_heroVnum[i] == 0)
			{
				userTabs[i].SettingUserEmptyImage( true );
				continue;
			}
			
			
			NineUnitPanelCellInfo heroInfo = new NineUnitPanelCellInfo();
			heroInfo.charVNum = EpicTales.s_Instance.m_heroVnum[i];
			if( heroInfo.charVNum != 0 )
			{
				userTabs[i].SettingTabImage(heroInfo);
			}
			else
			{
				userTabs[i].SettingUserEmptyImage( true );
			}
		}
	}

	/// <summary>
	/// Counts occupied slots as the number of tabs minus those with hero id 0; with 5 tabs and 2
	/// empty slots the third call passes the check. Only that call lays out the final buttons and
	/// removes the battle characters.
	/// </summary>
	public void EndAction()
	{
		int expCount = userTabs.Length;
		for(int i=0 ; i < userTabs.Length ; i++)
		{
			if(EpicTales.s_Instance.m_heroVnum[i] == 0)
			{
				expCount--;
			}
		}
		m_CheckExpCount++;
		
		if(m_CheckExpCount >= expCount)
		{
			m_CheckExpCount = 0;
			// Default layout puts the grid at x 240 with only the home button; the stage-specific
			// branches below adjust it.
			btnGrid.transform.localPosition = new Vector3(240, btnGrid.transform.localPosition.y, btnGrid.transform.localPosition.z);
			homeBtn.SetActive(true);
			
			// An Adventure run with repeats left, e.g. 1 of 3 done, hides home, moves the grid to
			// 460 and starts the automatic restart countdown.
			if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure
			   && (EpicTales.s_Instance.m_iNowRepeatCnt<EpicTales.s_Instance.m_iRepeatCnt) )
			{
				btnGrid.transform.localPosition = new Vector3(460, btnGrid.transform.localPosition.y, btnGrid.transform.localPosition.z);
				homeBtn.SetActive(false);
				worldMapBtn.SetActive(true);
				StartCoroutine(CoStartAdventure());
			}
			else if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure)
			{
				worldMapBtn.SetActive(true);

				// Replay is hidden only when the battle type is 2 or more and the current stage's
				// ClearStar is 3; any other Adventure win keeps it.
				if(EpicTales.s_Instance.stageInfo.iBattleType >= 2 && 
				   EpicTales.s_Instance.m_protoDataMgr.adventureElementDic
						[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(
							EpicTales.s_Instance.stageInfo.iStageIdx).ClearStar == 3 )
				{
					replayBtn.SetActive(false);
				}
				else
				{
					replayBtn.SetActive(true);
				}
				backBtn.SetActive(false);
				// GetNextStage decides the next stage button first, and active save data then
				// forces it off.
				GetNextStage();
				if (EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData)
				{
					nextStageBtn.SetActive(false);
				}
				if(EpicTales.IsTutorial(2))
				{
					EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
				}
				else if(EpicTales.IsTutorial(7))
				{
					EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
				}
			}
			else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon
			         && (EpicTales.s_Instance.m_iNowRepeatCnt<EpicTales.s_Instance.m_iRepeatCnt))
			{
				btnGrid.transform.localPosition = new Vector3(460, btnGrid.transform.localPosition.y, btnGrid.transform.localPosition.z);
				
				worldMapBtn.SetActive(false);
				nextStageBtn.SetActive(false);
				replayBtn.SetActive(false);
				homeBtn.SetActive(false);
				
				backBtn.SetActive(true);

				StartCoroutine(CoStartDungeon());
			}
			else if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon)
			{
				worldMapBtn.SetActive(false);
				nextStageBtn.SetActive(false);
				
				replayBtn.SetActive(false);
				backBtn.SetActive(true);
			}
			// Characters are removed after every layout choice, including stage types that match
			// none of the branches above.
			CharDestroy();
		}
	}

	/// <summary>
	/// Sorts the adventure map keys ascending and scans every map's stage list in order for the
	/// first StageNum equal to the current stage index. If that stage is last in its list the
	/// button is hidden, a dialogue may start, and the method returns; otherwise the following
	/// StageNum is checked on the current map. Example: stages 101, 102, 103 with current 102
	/// checks 103. If no stage matches, the current stage index itself is checked.
	/// </summary>
	public void GetNextStage()
	{
		//다음 스테이지 버튼 셋팅 메서드.

		eAdventureClear ac = eAdventureClear.Lock;
		int mapindex = EpicTales.s_Instance.stageInfo.iMapIdx;
		int stageindex = EpicTales.s_Instance.stageInfo.iStageIdx;
		
		//Stage 비교 및 stage보유 여부
		List<int> _list = new List<int>(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Keys);
		_list.Sort();
		
		bool isBreak = false;
		
		for(int i = 0 ; i < _list.Count ; i ++)
		{
			List<StageElement> _stageList = 
				EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[_list[i]].stageElement;
			
			for(int j = 0 ; j < _stageList.Count ; j++)
			{
				if(_stageList[j].StageNum == stageindex)
				{
					if(j == (_stageList.Count-1))
					{
						//보유한 스테이지가 maxStage가 끝판왕일 경우
						nextStageBtn.SetActive(false);
						// The dialogue is considered only when the final stage has battle type 0
						// and a clear count of exactly 1.
						if(_stageList[j].BattleType == 0 && _stageList[j].ClearCount == 1)
						{
							// The dialogue id is 600 plus the map key modulo 1000, e.g. key 1002
							// gives 602; nothing happens if that id is missing from the dialogue
							// table.
							int iTutoIndex = 600 + _list[i]%1000;
							if ( EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic.ContainsKey( iTutoIndex ) ) {
								EpicTales.s_Instance.tutorialMgr.SetDialogueData( iTutoIndex, false );
							}
						}
						return;
					}
					else
					{
						//만약 다음 스테이지가 존재할 경우
						stageindex = _stageList[j+1].StageNum;
						
						isBreak = true;
						break;
					}
				}
			}
			if(isBreak)
				break;
		}
		
		ac = EpicTales.s_Instance.GetAdventureClear(mapindex, stageindex);
		// The button is shown only when the clear state of the stage checked is Lock; any other
		// state hides it.
		if(ac == eAdventureClear.Lock)
		{
			nextStageBtn.SetActive(true);
		}
		else
		{
			nextStageBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Activates the battle log popup before asking it to fill its contents.
	/// </summary>
	public void ShowBattleLog()
	{
		battleLog.gameObject.SetActive(true);
		battleLog.SettingPopup();
	}

	/// <summary>
	/// Counts down five seconds, updating the label every frame with the run number
	/// (m_iNowRepeatCnt plus 1), the total repeat count and the remaining whole seconds, so 3.7
	/// seconds shows as 3. Then it asks the server to start the same adventure stage with the
	/// current party.
	/// </summary>
	public IEnumerator CoStartAdventure(){
		repeatTimer.gameObject.SetActive(true);
		float fTime = 5f;
		repeatTimer.text = string.Format( Translation.GetStr( 6087 ),( EpicTales.s_Instance.m_iNowRepeatCnt+1 ),EpicTales.s_Instance.m_iRepeatCnt , EpicTales.s_Instance.RemainTimeToString( (int)fTime ) );
		while( true )
		{
			fTime -= Time.deltaTime;
			repeatTimer.text = string.Format( Translation.GetStr( 6087 ),( EpicTales.s_Instance.m_iNowRepeatCnt+1 ),EpicTales.s_Instance.m_iRepeatCnt , EpicTales.s_Instance.RemainTimeToString( (int)fTime ) );
			if ( fTime <= 0 )
			{
				break;
			}
			yield return null;
		}
		// Every party slot is sent, including id 0, each narrowed to short.
		List<short> heroList = new List<short>();
		for(int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length;i++)
		{
			heroList.Add((short)EpicTales.s_Instance.m_heroVnum[i]);
		}
		
		SvrParty party = new SvrParty();
		party.StageType = (byte)EpicTales.s_Instance.stageInfo.stageType;
		// The party slot comes from the saved adventure slot preference and defaults to 0.
		party.Slot = (byte)PlayerPrefsMgr.LoadValueInt("AdventurePartySlotNum",0) ;
		party.HeroId = heroList;

		var response = NetworkMgr.GameServer.SendOPREncrypted<int /*Treasure Cnt*/, int /*Paid BlackStone*/, float /*RemainTime*/,
			Dictionary<int, ProtoAbility> /* Hero Ability List */,
			Dictionary<int, List<ProtoAbility>> /* Monster Ability List (int: StageNum) */>(
				"sendStartAdventureOPR",false , EpicTales.s_Instance.stageInfo.stageType, party,EpicTales.s_Instance.stageInfo.iMapIdx,EpicTales.s_Instance.stageInfo.iStageIdx );
		
		// The coroutine resumes only after the request finishes, with a loading bar shown
		// meanwhile.
		yield return response.WaitUntilDoneWithLoadingBar();
		if ( response.IsSucceeded ) 
		{
			EpicTales.s_Instance.testTime = TimeManager.realtimeSinceStartup;
			DBG.Log("Start Treasure Cnt : " + response.Result1);
			EpicTales.s_Instance.stageInfo.SetBoxCnt(response.Result1);
			EpicTales.s_Instance.splashScreen.ShowSplash(true);
			
			EpicTales.s_Instance.heroStatDic = response.Result4;
			EpicTales.s_Instance.monsterStatDic = response.Result5;

			// The blackstone count and remaining time from the server are synced before the battle
			// hero info and party are set.
			EpicTales.s_Instance.SyncBlackStoneFromServer(response.Result2, response.Result3);
			EpicTales.s_Instance.SetServerToBattleHeroInfo();
			EpicTales.s_Instance.SetBattleParty(party);
			
			EpicTales.s_Instance.SetRetention("Stage_Enter");

			// The repeat counter rises only on success, just before the scene change; EndAction's
			// repeat checks stop restarting once it reaches m_iRepeatCnt.
			EpicTales.s_Instance.m_iNowRepeatCnt++;
			SceneManager.s_Instance.ChangeScene("TestScene");
		}
		else if(response.ReturnCode == (int)ErrorCode.NoStageEnter)
		{
			DBG.Log( ErrorCode.NoStageEnter + " : " + response.ReturnCode );
			EpicTales.s_Instance.GoToAdventure();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.NoStageInfo)
		{
			DBG.Log( ErrorCode.NoStageInfo + " : " + response.ReturnCode );
			EpicTales.s_Instance.GoToAdventure();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.NotEnoughBlackStone)
		{
			DBG.Log( "Not enough BlackStone" );
			EpicTales.s_Instance.GoToAdventure();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.SoulStoneInventoryIsFull)
		{
			EpicTales.s_Instance.m_bMaxSoulStoneInven = true;
			EpicTales.s_Instance.GoToAdventure();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.TutorialData)
		{
			EpicTales.s_Instance.GoToAdventure();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.InvalidPlayState)
		{
			EpicTales.s_Instance.GoToAdventure();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else
		{
			NetworkMgr.Instance.ProcessError( response );
			DBG.Log( response.ReturnCode );
		}
	}

	/// <summary>
	/// Same five-second countdown as CoStartAdventure, but it uses the dungeon party slot
	/// preference and also sends m_IntervalWeek. The first result is a list holding the treasure
	/// count at index 0 and the paid blackstone at index 1.
	/// </summary>
	public IEnumerator CoStartDungeon(){
		repeatTimer.gameObject.SetActive(true);
		float fTime = 5f;
		repeatTimer.text = string.Format( Translation.GetStr( 6087 ),( EpicTales.s_Instance.m_iNowRepeatCnt+1 ),EpicTales.s_Instance.m_iRepeatCnt , EpicTales.s_Instance.RemainTimeToString( (int)fTime ) );
		while( true )
		{
			fTime -= Time.deltaTime;
			repeatTimer.text = string.Format( Translation.GetStr( 6087 ),( EpicTales.s_Instance.m_iNowRepeatCnt+1 ),EpicTales.s_Instance.m_iRepeatCnt , EpicTales.s_Instance.RemainTimeToString( (int)fTime ) );
			if ( fTime <= 0 )
			{
				break;
			}
			yield return null;
		}
		List<short> heroList = new List<short>();
		for(int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length;i++)
		{
			heroList.Add((short)EpicTales.s_Instance.m_heroVnum[i]);
		}
		
		SvrParty party = new SvrParty();
		party.StageType = (byte)EpicTales.s_Instance.stageInfo.stageType;
		party.Slot = (byte)PlayerPrefsMgr.LoadValueInt("DungeonPartySlotNum",0) ;
		party.HeroId = heroList;

		var response = NetworkMgr.GameServer.SendOPREncrypted<List<int> /* Treasure Cnt, Paid BlackStone */
			,float /* RemainTime */
			,Dictionary<int, ProtoAbility> /* Hero Ability List */
			,Dictionary<int, List<ProtoAbility>> /* Monster Ability List (int: StageNum) */ >(
				"sendStartDungeonOPR",EpicTales.s_Instance.stageInfo.stageType, party, EpicTales.s_Instance.stageInfo.iMapIdx,EpicTales.s_Instance.stageInfo.iStageIdx
				, EpicTales.s_Instance.m_IntervalWeek);
		yield return response.WaitUntilDoneWithLoadingBar();
		
		
		if ( response.IsSucceeded ) 
		{
			DBG.Log("Start Treasure Cnt : " + response.Result1[0]);
			EpicTales.s_Instance.stageInfo.SetBoxCnt(response.Result1[0]);
			EpicTales.s_Instance.splashScreen.ShowSplash(true);
			
			EpicTales.s_Instance.heroStatDic = response.Result3;
			EpicTales.s_Instance.monsterStatDic = response.Result4;

			EpicTales.s_Instance.SyncBlackStoneFromServer(response.Result1[1], response.Result2);
			EpicTales.s_Instance.SetServerToBattleHeroInfo();
			EpicTales.s_Instance.SetBattleParty(party);
			//챌린지 틴커벨 업적 카운팅 추가
			EpicTales.s_Instance.AchievementUpdate(53, 1 );

			//리텐션 (Dungeon)
			int num = EpicTales.s_Instance.stageInfo.iStageIdx;
			string sEnterDungeon = string.Empty;
			// Maps 2001 to 2006 each give a retention label of a fixed prefix, "0" and the last
			// digit of the stage index, e.g. stage 20013 on map 2001 gives "DunGold_03"; any other
			// map leaves the label empty and no retention event is sent.
			if(EpicTales.s_Instance.stageInfo.iMapIdx == 2001)
			{
				sEnterDungeon = string.Format("DunGold_0{0}",num.ToString().Substring(num.ToString().Length-1,1));
			}
			else if(EpicTales.s_Instance.stageInfo.iMapIdx == 2002)
			{
				sEnterDungeon = string.Format("DunGiant_0{0}",num.ToString().Substring(num.ToString().Length-1,1));
			}
			else if(EpicTales.s_Instance.stageInfo.iMapIdx == 2003)
			{
				sEnterDungeon = string.Format("DunBeast_0{0}",num.ToString().Substring(num.ToString().Length-1,1));
			}
			else if(EpicTales.s_Instance.stageInfo.iMapIdx == 2004)
			{
				sEnterDungeon = string.Format("DunDevil_0{0}",num.ToString().Substring(num.ToString().Length-1,1));
			}
			else if(EpicTales.s_Instance.stageInfo.iMapIdx == 2005)
			{
				sEnterDungeon = string.Format("DunSpirit_0{0}",num.ToString().Substring(num.ToString().Length-1,1));
			}
			else if(EpicTales.s_Instance.stageInfo.iMapIdx == 2006)
			{
				sEnterDungeon = string.Format("DunHuman_0{0}",num.ToString().Substring(num.ToString().Length-1,1));
			}
			if(!string.IsNullOrEmpty(sEnterDungeon))
			{
				EpicTales.s_Instance.SetRetention(sEnterDungeon);
			}

			// As in the adventure restart, the counter rises only after a successful start.
			EpicTales.s_Instance.m_iNowRepeatCnt++;
			SceneManager.s_Instance.ChangeScene("TestScene");
		}
		else if(response.ReturnCode == (int)ErrorCode.NotEnoughTime)
		{
			DBG.Log( ErrorCode.NotEnoughTime + " : " + response.ReturnCode );
			EpicTales.s_Instance.GoToDungeon();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.NotEnoughCount)
		{
			DBG.Log( ErrorCode.NotEnoughCount + " : " + response.ReturnCode );
			EpicTales.s_Instance.GoToDungeon();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.NoStageInfo)
		{
			DBG.Log( ErrorCode.NoStageInfo + " : " + response.ReturnCode );
			EpicTales.s_Instance.GoToDungeon();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.NoStageEnter)
		{
			DBG.Log( ErrorCode.NoStageEnter + " : " + response.ReturnCode );
			EpicTales.s_Instance.GoToDungeon();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.NotEnoughBlackStone)
		{
			DBG.Log( ErrorCode.NotEnoughTime + " : " + response.ReturnCode );
			EpicTales.s_Instance.GoToDungeon();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if(response.ReturnCode == (int)ErrorCode.IsLowLevel)
		{
			DBG.Log( ErrorCode.IsLowLevel + " : " + response.ReturnCode );
			EpicTales.s_Instance.GoToDungeon();
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else
		{
			NetworkMgr.Instance.ProcessError( response );
			DBG.Log( response.ReturnCode );
		}
	}
}
