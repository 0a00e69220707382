using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The battle: a stage played as the program plays it (the server stand-in, the start's taps, the shipped tables
	// and clips) ending in a win or a loss by the characters' own hits; and the rules of a skill's crowd control,
	// on characters set up by hand.
	public class BattleTests
	{
		const int c_HeroVnum = 99;
		const int c_MonsterVnum = 5099;

		static GameObject NewObject(string name, bool active)
		{
			GameObject go = new GameObject(name);
			go.SetActive(active);
			return go;
		}

		// The tables a battle reads: one hero and one monster, each with a basic attack and an
		// AUTO2 skill in slot 0.
		void MakeTables()
		{
			GameObject go = NewObject("EpicTales", false);
			EpicTales.s_Instance = go.AddComponent<EpicTales>();
			EpicTales.s_Instance.m_mercernaryHeroVnum = new int[0];
			EpicTales.s_Instance.stageInfo.stageType = eStageType.Arena;

			ProtoDataMgr proto = NewObject("ProtoDataMgr", false).AddComponent<ProtoDataMgr>();
			EpicTales.s_Instance.m_protoDataMgr = proto;
			proto.skillLevelElementDic[0] = new SkillLevelElement();

			foreach (int vnum in new[] { c_HeroVnum, c_MonsterVnum })
			{
				HeroElement element = new HeroElement();
				element.heroID = vnum;
				element.attackRange = 2f;
				proto.heroElementDic[vnum] = element;

				SkillElement auto2 = new SkillElement();
				auto2.skillType = (int)eSkillType.AUTO2;
				auto2.skillCoolTime = 5f;
				SkillTableElement table = new SkillTableElement();
				table.skillElement.Add(auto2);
				proto.skillTableElementDic[vnum] = table;
			}

			// The ring prefab under each monster is drawn by a renderer.
			GameObject ring = (GameObject)Resources.Load("Prefabs/Battle/Char_Ring");
			if (ring.GetComponent<MeshRenderer>() == null)
				ring.AddComponent<MeshRenderer>();
		}

		BattleMgr MakeBattle()
		{
			MakeTables();
			BattleMgr battle = NewObject("BattleMgr", false).AddComponent<BattleMgr>();
			BattleMgr.s_Instance = battle;
			battle.arrPlayerList = new List<CharObj>();
			battle.arrMonsterList = new List<CharObj>();
			battle.m_HeroCharList = new CharObj[1];
			battle.m_EnemyCharList = new CharObj[1];
			battle.victoryPoints = new List<GameObject> { NewObject("VictoryPoint", true) };
			battle.bSimulation = true;
			battle.fRoundTime = 60f;
			// The fade-in leaves the battle ready.
			typeof(BattleMgr).GetField("m_GameState", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(battle, eGameState.eREADY);
			return battle;
		}

		// The characters start on the next frame; the first check after that starts the play.
		static void Play(BattleMgr battle)
		{
			EngineHost.RunFrame(0.02f);
			battle.CheckGameState();
			Assert.True(battle.IsPlaying());
		}

		T MakeChar<T>(int vnum, int objType, float hp, float attack) where T : CharObj
		{
			// Set up as the prefab holds it, then put in the scene.
			GameObject go = NewObject("Hero_Test" + vnum, false);
			go.AddComponent<RuntimeAnimAdder>();
			T charObj = go.AddComponent<T>();
			charObj.m_iVnum = vnum;
			charObj.baseObj = new BaseObj(vnum);
			charObj.baseObj.m_iObjType = objType;
			charObj.baseObj.m_iGrade = 1;
			charObj.baseObj.m_iUpgrade = 5;
			charObj.baseObj.heroStatus.HitPoint = hp;
			charObj.baseObj.heroStatus.AttackDamage = attack;
			charObj.baseObj.heroStatus.Hit = 100f;
			go.SetActive(true);
			charObj.InitCharacter();
			if (objType == 0)
				BattleMgr.s_Instance.m_HeroCharList[0] = charObj;
			else
				BattleMgr.s_Instance.m_EnemyCharList[0] = charObj;
			return charObj;
		}

		static void RunSeconds(float seconds)
		{
			for (float t = 0f; t < seconds; t += 0.1f)
				EngineHost.RunFrame(0.1f);
		}

		// Daeho's AUTO2 hits for its skill damage through the target's resistance and silences the
		// target for val[2] seconds at level val[1]; the silence ends on its own.
		[Fact]
		public void SkillHitDamagesAndItsSilenceRunsOut()
		{
			BattleMgr battle = MakeBattle();
			DaehoObj daeho = MakeChar<DaehoObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			monster.baseObj.heroStatus.Resistance = 100f;
			Play(battle);

			ProtoSkill auto2 = daeho.baseObj.GetSkill(eSkillType.AUTO2);
			auto2.skillinfo.damage = 300f;
			auto2.skillinfo.val[1] = 300f;
			auto2.skillinfo.val[2] = 2f;
			auto2.objList.Add(monster);

			daeho.SkillProcess(auto2, 0);

			// 300 damage against 100 resistance from a level 1 caster: 300 * 110 / 210.
			Assert.Equal(1000f - Mathf.Round(300f * 110f / 210f), monster.Hp);
			Assert.Contains(monster.buffAttrList, buff => buff is SilenceAttr);
			Assert.True(monster.AskUsingSkill);

			RunSeconds(1f);
			Assert.True(monster.fSilenceTime > 0f);

			RunSeconds(1.5f);
			Assert.DoesNotContain(monster.buffAttrList, buff => buff is SilenceAttr);
			Assert.Equal(0f, monster.fSilenceTime);
		}

		// A silence that the target resists is not put on it: the level is far below its
		// resistance level.
		[Fact]
		public void ResistedSilenceIsNotApplied()
		{
			BattleMgr battle = MakeBattle();
			DaehoObj daeho = MakeChar<DaehoObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			monster.AddedEffectResistLevel = 150f;
			Play(battle);

			ProtoSkill auto2 = daeho.baseObj.GetSkill(eSkillType.AUTO2);
			auto2.skillinfo.damage = 300f;
			auto2.skillinfo.val[1] = 1f;
			auto2.skillinfo.val[2] = 2f;
			auto2.objList.Add(monster);

			daeho.SkillProcess(auto2, 0);

			Assert.True(monster.Hp < 1000f);
			Assert.DoesNotContain(monster.buffAttrList, buff => buff is SilenceAttr);
			Assert.False(monster.AskUsingSkill);
		}

		// --- a battle as the program plays it: the server stand-in on this machine, a lord that owns heroes 1, 2 and 3
		// (its starting party), the shipped tables and clips ---

		// a start up to the server list (a guest signs in where the sign-in screen is shown), then Start
		static ServerSelectManager StartToServer()
		{
			TestGame.Start();
			ServerSelectManager serverSelect = TestGame.SignInToServerList();
			Run.Taps.Do("ServerSelectManager.ClickGameStart");
			return serverSelect;
		}

		// a new lord made on the first start; the next start takes it to the main scene
		static void NewLordInMainScene()
		{
			ServerSelectManager serverSelect = StartToServer();
			Assert.True(TestGame.RunUntil(() => serverSelect.mg_CreateUserPopup.activeSelf));
			Run.Taps.Do("ServerSelectManager.CreateUser tester");
			Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_playerName == "tester"));
			StartToServer();
			Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));
		}

		// the stage's party popup (opened by open) starts the battle; it plays until its result screen shows the win
		// or the loss
		static BattleMgr PlayStage(Func<bool> open)
		{
			Assert.True(open());
			// a slot of the party opens the hero list, whose automatic placing fills the party with the lord's heroes
			Run.Taps.Do("NineUnitUserTab.ClickUserTab");
			Run.Taps.Do("NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn");
			Run.Taps.Do("BattleStartButton.StartBattle");
			Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsPlaying()));
			BattleMgr battle = BattleMgr.s_Instance;
			// the result screen, shown at the server's answer, shows its panels once its cut has played
			Assert.True(TestGame.RunUntil(() => battle.IsFinish() && battle.rewardUIMgr.gameObject.activeSelf && battle.rewardUIMgr.secondUI.activeSelf));
			return battle;
		}

		// a new lord, the stages to act 4's sixth opened, starts a hero story: its stages' page shows
		static void NewLordOnAHeroStorysStages()
		{
			TestGame.NewLordAtMainMenu();
			TestGame.OpenStages(4, 6);
			UIManager.s_Instance.AllPopupHide();
			Run.Taps.Do("MainMenuLowBtnManager.ClickHeroStory");
			Run.Taps.Do("HeroStoryMenu.ClickNextBtn");
			Run.Taps.Do("ChoosePopup.ClickOK");
			Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStorySubPage == 1));
		}

		static void WithServer(Action play)
		{
			TestGame.WithServers(server => play());
		}

		// The party fights stage 100101's monsters: each side finds the other, and the clips' hits kill every
		// monster before the round's clock runs out. The result screen shows the win, and the server's answer keeps
		// the stage cleared, which opens the next one.
		[Fact]
		public void TheHeroesKillTheMonstersAndTheWonStageOpensTheNext()
		{
			WithServer(() =>
			{
				NewLordInMainScene();
				Assert.Equal(eAdventureClear.NotClear, EpicTales.s_Instance.GetAdventureClear(1001, 100102));

				BattleMgr battle = PlayStage(() => UIManager.s_Instance.CallStageByNumber(1001, 100101));

				Assert.True(battle.IsClear());
				Assert.True(battle.fRoundTime > 0f);
				Assert.True(battle.rewardUIMgr.winUI.activeSelf);
				Assert.NotEqual(eAdventureClear.NotClear, EpicTales.s_Instance.GetAdventureClear(1001, 100102));
				// the stage row's hero experience and gold, shown and kept; its lord experience kept for the next start
				Assert.Equal(30, battle.rewardUIMgr.iRewardHeroExp);
				Assert.Equal(1000100, EpicTales.s_Instance.m_iGold);
				StartToServer();
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));
				Assert.Equal(50, EpicTales.s_Instance.m_iLordExp);
			});
		}

		// With the stronger monster 3003 in the stage (the test's own change of the round's row), its hits kill the
		// party before the clock runs out: the stage is lost, the result screen shows the loss and the stage stays
		// uncleared.
		[Fact]
		public void AStrongerMonsterKillsTheHeroesAndTheResultScreenShowsTheLoss()
		{
			WithServer(() =>
			{
				NewLordInMainScene();
				List<int> enemies = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[1001].GetStageElement(100101).roundElement[0].EnemyIDList;
				for (int i = 0; i < enemies.Count; i++)
				{
					if (enemies[i] != 0)
						enemies[i] = 3003;
				}

				BattleMgr battle = PlayStage(() => UIManager.s_Instance.CallStageByNumber(1001, 100101));

				Assert.True(battle.IsAllHeroDead());
				Assert.True(battle.fRoundTime > 0f);
				Assert.True(battle.rewardUIMgr.loseUI.activeSelf);
				Assert.Equal(eAdventureClear.NotClear, EpicTales.s_Instance.GetAdventureClear(1001, 100102));
			});
		}

		// The gold dungeon (2001), entered as its menu enters a stage: its second stage's strong monster 3003 kills
		// the party, and the result screen shows the loss.
		[Fact]
		public void TheDungeonsStrongMonsterKillsTheHeroes()
		{
			WithServer(() =>
			{
				NewLordInMainScene();

				BattleMgr battle = PlayStage(() => UIManager.s_Instance.DoPlayDungeonCheck(2001, 200102));

				Assert.Equal(eStageType.Dungeon, EpicTales.s_Instance.stageInfo.stageType);
				Assert.True(battle.IsAllHeroDead());
				Assert.True(battle.rewardUIMgr.loseUI.activeSelf);
				// the entry is one of the day's, as the server stand-in counts it
				Assert.Equal(1, EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[2001].enterCount);
			});
		}
	
		// The hero story's first stage, against the arena team of the other lord of Grant.txt: with the three heroes the
		// GM menu adds (placed by hand, as they have no battle power before their first battle) the party wins, and the
		// result screen shows the hero story's win with the stage cleared (the battle's end skipping the party's empty
		// slots); its reward taken, the second stage is fought to its result.
		[Fact]
		public void AHeroStoryStageIsWonAgainstTheOtherLordsTeam()
		{
			WithServer(() =>
			{
				NewLordInMainScene();
				Assert.True(TestGame.RunUntil(() =>
				{
					if (EpicTales.s_Instance.tutorialMgr.gameObject.activeInHierarchy)
						Run.Taps.Do("TutorialPanelMgr.Click");
					return UIManager.s_Instance.mg_MainMenuBtnCanvas != null;
				}));
				Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
				Run.Taps.Do("OptionPopup.ShowGMMenu");
				foreach (int vnum in new[] { 101, 107, 201 })
				{
					UIManager.s_Instance.m_OptionPopup.gmMenuPopup.inputHeroVNumText.text = vnum.ToString();
					Run.Taps.Do("GMMenu.GMAddHero");
					Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.baseObjDic[vnum].m_iGrade == 1));
				}
				Run.Taps.Do("UIManager.HidePopup OptionPopup");

				UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroStoryMenu);
				UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();
				// no battle done yet
				Assert.Equal("0회", UIManager.s_Instance.m_HeroStoryMenu.firstStep.battleEndCntText.text);
				Run.Taps.Do("HeroStoryMenu.ClickNextBtn");
				Run.Taps.Do("ChoosePopup.ClickOK");
				HeroStoryMenu menu = UIManager.s_Instance.m_HeroStoryMenu;
				Assert.True(TestGame.RunUntil(() => menu.secondStep != null && menu.secondStep.gameObject.activeSelf));
				// the opponent's power: its five heroes' at their first level, by the game's formula
				Assert.Equal(906, menu.secondStep.stageCellList[0].GetHeroStoryBattlePower());
				// each tap a few frames after the last, as a player taps
				foreach (string tap in new[] { "HeroStoryStageCell.ClickBattleBtn", "NineUnitUserTab.ClickUserTab", "NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn",
					"NineUnitUserTab[0].ClickUserTab", "NineUnitPanelCell[0].ClickCell", "NineUnitUserTab[1].ClickUserTab", "NineUnitPanelCell[0].ClickCell",
					"NineUnitUserTab[2].ClickUserTab", "NineUnitPanelCell[0].ClickCell", "BattleStartButton.StartBattle" })
				{
					Run.Taps.Do(tap);
					for (int i = 0; i < 5; i++)
						EngineHost.RunFrame(0.1f);
				}
				Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsPlaying()));
				BattleMgr battle = BattleMgr.s_Instance;
				// the end's answer is handled in a coroutine, after the result screen is set: the party's empty slots
				// raise no exception there
				Assert.DoesNotContain("Exception:", TestGame.ConsoleOf(() => Assert.True(TestGame.RunUntil(() => battle.IsFinish()
					&& battle.rewardUIMgr.gameObject.activeSelf && battle.rewardUIMgr.secondUI.activeSelf))));
				Assert.True(battle.IsClear());
				Assert.True(battle.rewardUIMgr.hsWin.gameObject.activeSelf);
				Assert.Equal(1, EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[4001].stageElement[0].ClearCount);

				// back in the story's menu, the stage's reward taken moves the story's page on by one (its ticket taken),
				// and the second stage is fought to its result
				Run.Taps.Do("RewardEndBtn.OnClick");
				Assert.True(TestGame.RunUntil(() =>
				{
					if (SceneDefine.IsScene(SceneDefine.MAINSCENE) && EpicTales.s_Instance.tutorialMgr.gameObject.activeInHierarchy)
						Run.Taps.Do("TutorialPanelMgr.Click");
					return SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null && UIManager.s_Instance.mg_MainMenuBtnCanvas != null;
				}));
				UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroStoryMenu);
				UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();
				Run.Taps.Do("HeroStoryStageCell[0].ClickRewardBtn");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_AchievementRewardPopup != null && UIManager.s_Instance.m_AchievementRewardPopup.gameObject.activeSelf));
				Assert.Equal(1, EpicTales.s_Instance.m_iHeroStorySubPage);
				Assert.Equal(1, EpicTales.s_Instance.m_iHeroStoryPage);
				Assert.Equal(0, EpicTales.s_Instance.m_iHeroStoryTicket);
				// the taken reward's cell shows neither the reward's label nor the battle's
				HeroStoryStageCell taken = UIManager.s_Instance.m_HeroStoryMenu.secondStep.stageCellList[0];
				Assert.False(taken.rewardText.gameObject.activeInHierarchy);
				Assert.False(taken.battleText.gameObject.activeInHierarchy);
				BattleMgr second = PlayStage(() =>
				{
					Run.Taps.Do("HeroStoryStageCell[1].ClickBattleBtn");
					return UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf;
				});
				// the next lord of Grant.txt's team, against a party still hurt: won or lost, its own result panel
				Assert.True(second.IsClear() ? second.rewardUIMgr.hsWin.gameObject.activeSelf : second.rewardUIMgr.loseUI.activeSelf);
			});
		}

		// The abyss (6001), entered as its menu and its ready menu enter it: the party kills the boss before the
		// clock runs out, and the result screen shows the abyss's win. The entry takes the two tickets its start button
		// shows.
		[Fact]
		public void TheHeroesKillTheAbyssBoss()
		{
			WithServer(() =>
			{
				NewLordInMainScene();

				BattleMgr battle = PlayStage(() =>
				{
					// the first tutorial line is tapped away, which makes the main menu's buttons
					Assert.True(TestGame.RunUntil(() =>
					{
						if (EpicTales.s_Instance.tutorialMgr.gameObject.activeInHierarchy)
							Run.Taps.Do("TutorialPanelMgr.Click");
						return UIManager.s_Instance.mg_MainMenuBtnCanvas != null;
					}));
					UIManager.s_Instance.ShowMenu(MENUNAME_E.AbyssMenu);
					UIManager.s_Instance.m_AbyssMenu.SettingMenu();
					Run.Taps.Do("AbyssMonsterInfoCell.ClickEnterBtn");
					Run.Taps.Do("AbyssReadyMenu.ClickChallBtn");
					// the party popup shows no dungeon entry count for the abyss
					Assert.False(UIManager.s_Instance.m_NineUnitSelectPopup.remainCntText.gameObject.activeInHierarchy);
					return UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf;
				});

				Assert.True(SceneDefine.IsScene("AbyssScene"));
				Assert.True(battle.IsClear());
				Assert.True(battle.rewardUIMgr.abyssWin.gameObject.activeSelf);
				// the step won is kept
				Assert.Equal(1, EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[6001].ClearStep);
				Assert.Equal(2, EpicTales.s_Instance.m_iAbyssTicket);
			});
		}
	

		// The adventure's hero tier: with its first act's crowns opened by the GM menu, the first step's crown reward is
		// taken in its popup, listed in its inner popup, and arrives in the inventory; a second tap before the answer is refused by the server (its
		// notice shown), and the world map opened after leaving the hero tier raises no exception.
		[Fact]
		public void AHeroTierCrownRewardIsTakenOnceAndTheWorldMapOpensAfter()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(31, 12);
				UIManager.s_Instance.AllPopupHide();

				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureMenu.ClickHeroStageBtn");
				Run.Taps.Do("AdventureDropBoxBtn[0].ClickBoxBtn");
				Run.Taps.Do("AdventureMenu.ClickAdventureCrownRewardBtn");
				Run.Taps.Do("AdventureCrownRewardCell.ClickRecvBtn");
				Run.Taps.Do("AdventureCrownRewardCell.ClickRecvBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60001) == 11 && UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf));
				Assert.Equal(Translation.GetStr(10168), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				Assert.False(EpicTales.s_Instance.IsAdventureCrownRewardRecv(0, 0));
				// the taken reward is listed in the popup's inner reward popup
				AchievementRewardItem taken = UIManager.s_Instance.m_AdventureCrownRewardPopup.rewardPopup.rewardItemList[0];
				Assert.True(taken.gameObject.activeSelf);
				Assert.Equal(60001, taken.itemVNum);
				UIManager.s_Instance.AllPopupHide();

				// the act's crown reward popup, opened as the act's button opens it, lists the act's reward item
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.ActCrownRewardPopup, false);
				UIManager.s_Instance.m_ActCrownRewardPopup.SettingPopup();
				AchievementRewardItem item = UIManager.s_Instance.m_ActCrownRewardPopup.itemList[0];
				Assert.True(item.gameObject.activeSelf);
				Assert.Equal(60001, item.itemVNum);
				UIManager.s_Instance.AllPopupHide();
				Assert.DoesNotContain("Exception:", TestGame.ConsoleOf(() =>
				{
					Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
					Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_WorldMapMenu.gameObject.activeInHierarchy));
				}));
			});
		}

		// Every act holds its twelve stages: with the stages opened by the GM menu, the party popup shows the stage's
		// enemy power, the first hero step's first act shows 36/36 crowns and its act crown reward is taken once (a second
		// tap refused in words), and the world map's second act opened from the hero step is the step's second.
		[Fact]
		public void AHeroStepActHoldsItsCrownsAndItsRewardIsTakenOnce()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(32, 1, 3);
				UIManager.s_Instance.AllPopupHide();

				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureStageCell[0].ClickStageCellBtn");
				Assert.Equal(Translation.GetStr(4035) + " 91", UIManager.s_Instance.m_NineUnitSelectPopup.fiveEnemyTabManager.battlePowerText.text);
				Run.Taps.Do("NineUnitSelectPopup.HidePopup");
				Run.Taps.Do("AdventureMenu.ClickHeroStageBtn");
				Run.Taps.Do("AdventureDropBoxBtn[0].ClickBoxBtn");
				Assert.Equal("36/36", UIManager.s_Instance.m_AdventureMenu.actHeroCrownNumText.text);
				Run.Taps.Do("AdventureMenu.ClickActCrownRewardBtn");
				Run.Taps.Do("ActCrownRewardPopup.ClickRecvBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60001) == 12));
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("AdventureMenu.ClickActCrownRewardBtn");
				Assert.Equal(Translation.GetStr(10168), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);

				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_WorldMapMenu.gameObject.activeInHierarchy));
				Run.Taps.Do("WorldMapActCell[1].ClickAct");
				Assert.Equal("영웅 1단계 2막", UIManager.s_Instance.m_AdventureMenu.mapPanelTitle.text);
				// the elite page shows none of the hero step's crowns
				Run.Taps.Do("AdventureMenu.ClickEliteStageBtn");
				Assert.False(UIManager.s_Instance.m_AdventureMenu.heroCrownNumText.gameObject.activeInHierarchy);
				Assert.False(UIManager.s_Instance.m_AdventureMenu.actHeroTitleName.gameObject.activeInHierarchy);
				Assert.False(UIManager.s_Instance.m_AdventureMenu.actHeroCrownNumText.gameObject.activeInHierarchy);
			});
		}

		// The acts' five tiers of fifteen: with act 14 opened by the GM menu, the normal tier's pages run from act 1 to
		// act 14, whose "next" shows the last act's notice, the soul stone mark shows the pouch's quality as a range, and
		// elite act 1, opened by normal act 1's twelve stages, is the elite button's page, whose first stage opens.
		[Fact]
		public void TheNormalTierRunsToActFourteenAndEliteActOneOpensAfterActOne()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(14, 1);
				UIManager.s_Instance.AllPopupHide();

				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				AdventureMenu menu = UIManager.s_Instance.m_AdventureMenu;
				Assert.Equal("1~", menu.soulStoneQText1.text);
				Assert.Equal("3", menu.soulStoneQText2.text);
				Run.Taps.Do("AdventureMenu.ClickEliteStageBtn");
				Assert.Equal("정예 1막", menu.mapPanelTitle.text);
				Run.Taps.Do("AdventureEliteStageCell[0].ClickStageCellBtn");
				Assert.True(UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf);
				Run.Taps.Do("NineUnitSelectPopup.HidePopup");

				Run.Taps.Do("AdventureMenu.ClickNormalStageBtn");
				for (int i = 0; i < 13; i++)
					Run.Taps.Do("AdventureMenu.ClickNextPageBtn");
				Assert.Equal("14막", menu.mapPanelTitle.text);
				Run.Taps.Do("AdventureMenu.ClickNextPageBtn");
				Assert.Equal("14막", menu.mapPanelTitle.text);
				Assert.Equal("마지막 막입니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
			});
		}

		// The hero steps open one by one: the GM menu's opening of the last stage of hero step 1's fourteenth act raises
		// the step (the server's answer), so the drop box's step 2 opens on its acts, whose act crown reward lists its
		// items and is taken once; step 3 stays locked, in 4300's words.
		[Fact]
		public void AHeroStepsFourteenthActOpensTheNextStep()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(44, 12);
				Assert.Equal(1, EpicTales.s_Instance.m_iAdventureHeroStep);
				TestGame.OpenStages(47, 1, 3);
				UIManager.s_Instance.AllPopupHide();

				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureMenu.ClickHeroStageBtn");
				Run.Taps.Do("AdventureDropBoxBtn[1].ClickBoxBtn");
				Assert.Equal("영웅 2단계 1막", UIManager.s_Instance.m_AdventureMenu.mapPanelTitle.text);
				Run.Taps.Do("AdventureMenu.ClickActCrownRewardBtn");
				Assert.Equal(60001, UIManager.s_Instance.m_ActCrownRewardPopup.itemList[0].itemVNum);
				int meat = EpicTales.s_Instance.GetInvenItemCount(60001);
				Run.Taps.Do("ActCrownRewardPopup.ClickRecvBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60001) == meat + 2));
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("AdventureMenu.ClickActCrownRewardBtn");
				Assert.Equal(Translation.GetStr(10168), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);

				Run.Taps.Do("AdventureMenu.ClickHeroStageBtn");
				Run.Taps.Do("AdventureDropBoxBtn[2].ClickBoxBtn");
				Assert.Equal("아직 열리지 않은 영웅 단계입니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
			});
		}

		// A dungeon entry past the day's three, tapped in the dungeon menu, is refused with its notice
		[Fact]
		public void ADungeonEntryPastTheDaysThreeIsRefusedWithItsNotice()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(2, 1);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MainMenuLowBtnManager.ClickDungeon");
				Run.Taps.Do("DungeonLobbyMenu.SelectDungeon 0");
				// the day's three entries used, as the server's answer to a third battle's end sets them
				EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[2001].enterCount = 3;
				Run.Taps.Do("DungeonMenu.SelectStage 1");
				Assert.True(UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf);
				Assert.Equal("오늘은 더 입장할 수 없습니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
			});
		}

		// The gold dungeon's battle paused shows its notice, is continued by the pause panel's continue button (the notice
		// gone with its panel), then paused again and given up by its give-up button, back to the main scene (the
		// adventure's first stages hide the pause button until their tutorials end)
		[Fact]
		public void APausedBattleIsContinuedThenGivenUpBackToTheMenu()
		{
			WithServer(() =>
			{
				NewLordInMainScene();
				Assert.True(UIManager.s_Instance.DoPlayDungeonCheck(2001, 200101));
				Run.Taps.Do("NineUnitUserTab.ClickUserTab");
				Run.Taps.Do("NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn");
				Run.Taps.Do("BattleStartButton.StartBattle");
				Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsPlaying()));
				BattleMgr battle = BattleMgr.s_Instance;
				Assert.False(battle.mt_PauseMsg.gameObject.activeInHierarchy);

				Run.Taps.Do("PauseBtn.OnClick");
				Assert.Equal(0f, Time.timeScale);
				Assert.True(battle.mt_PauseMsg.gameObject.activeInHierarchy);
				Run.Taps.Do("ContinueBtn.OnClick");
				Assert.False(battle.mt_PauseMsg.gameObject.activeInHierarchy);
				Assert.NotEqual(0f, Time.timeScale);

				Run.Taps.Do("PauseBtn.OnClick");
				Run.Taps.Do("GiveupBtn.OnClick");
				Assert.True(battle.IsFinish());
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));
			});
		}

		// Stage 1-3 won opens the factory: back in the main scene, the feature-open popup names it
		[Fact]
		public void TheFeatureOpenPopupAfterStage13NamesTheFeature()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(1, 2);
				Run.Taps.Do("OptionPopup.HidePopup");
				BattleMgr battle = PlayStage(() => UIManager.s_Instance.CallStageByNumber(1001, 100103));
				Assert.True(TestGame.RunUntil(() => battle.rewardUIMgr.worldMapBtn.activeInHierarchy));
				Run.Taps.Do("RewardEndBtn[1].OnClick");

				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance != null && UIManager.s_Instance.m_LordLevelUpPopup != null
					&& UIManager.s_Instance.m_LordLevelUpPopup.funcInfo.gameObject.activeInHierarchy));
				Assert.Equal(Translation.GetStr(4), UIManager.s_Instance.m_LordLevelUpPopup.funcInfo.rewardCellList[0].funcNameText.text);
			});
		}

		// Stage 1-1 won gives its row's item (Reward: 60002, one): the result screen shows it, and the next start's
		// inventory holds it, as the server keeps it
		[Fact]
		public void AWonStageShowsItsRowsItemAndTheNextStartHoldsIt()
		{
			WithServer(() =>
			{
				NewLordInMainScene();

				BattleMgr battle = PlayStage(() => UIManager.s_Instance.CallStageByNumber(1001, 100101));

				RewardItemInfo item = battle.rewardUIMgr.itemInfo[0];
				Assert.True(item.gameObject.activeSelf);
				Assert.Equal(60002, item.iVnum);
				Assert.Equal("x1", item.itemCnt.text);
				StartToServer();
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));
				Assert.Equal(11, EpicTales.s_Instance.GetInvenItemCount(60002));
			});
		}

		// The dungeon's first stage won gives its row's item, shown on the result screen and added to the inventory
		[Fact]
		public void AWonDungeonStageShowsItsRowsItem()
		{
			WithServer(() =>
			{
				NewLordInMainScene();

				BattleMgr battle = PlayStage(() => UIManager.s_Instance.DoPlayDungeonCheck(2001, 200101));

				Assert.True(battle.IsClear());
				Assert.True(battle.rewardUIMgr.itemInfo[0].gameObject.activeSelf);
				Assert.Equal(60002, battle.rewardUIMgr.itemInfo[0].iVnum);
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60002) == 11));
			});
		}

		// Stage 1-1 (three stars by the GM menu) swept with two tickets: each battle's row lists the row's item under
		// its battle number, lord experience and gold; the closing row shows none of those three labels
		[Fact]
		public void ASweepsRowsListTheirItemsAndItsClosingRowNoBattleLabels()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(1, 1);
				TestGame.Gm(g => g.inputAutoTicketText.text = "2");
				Run.Taps.Do("GMMenu.GMAddAutoBattleTicket");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60700) == 2));
				UIManager.s_Instance.AllPopupHide();

				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureStageCell[0].ClickStageCellBtn");
				Run.Taps.Do("NineUnitSelectPopup.ClickAutoBattleBtn");
				Run.Taps.Do("AutoBattleRewardPopup.ClickRetryTenBtn");
				AutoBattleRewardPopup popup = UIManager.s_Instance.m_AutoBattleRewardPopup;
				Assert.True(TestGame.RunUntil(() => popup.bAnimEndList.Count == 3 && popup.bAnimEndList.TrueForAll(done => done)));

				AutoBattleRewardCell[] rows = popup.rewardScroller.GetComponentsInChildren<AutoBattleRewardCell>();
				Assert.Equal(3, rows.Length);
				for (int i = 0; i < 2; i++)
				{
					Assert.Equal(60002, rows[i].itemList[0].iVnum);
					Assert.True(rows[i].itemList[0].gameObject.activeInHierarchy);
					Assert.Equal((i + 1) + "번째 전투", rows[i].numText.text);
					Assert.True(rows[i].numText.gameObject.activeInHierarchy);
				}
				Assert.False(rows[2].numText.gameObject.activeInHierarchy);
				Assert.False(rows[2].expText.gameObject.activeInHierarchy);
				Assert.False(rows[2].lordGoldText.gameObject.activeInHierarchy);
				Assert.Equal(12, EpicTales.s_Instance.GetInvenItemCount(60002));
			});
		}

		// The abyss's first step won twice: the first win gives and shows the step's first-clear rewards (abyssReward:
		// 60003 x2, 60001 x1), the second its repeat reward (60002 x1) with the second slot hidden
		[Fact]
		public void AnAbyssStepGivesItsFirstClearRewardsThenItsRepeatReward()
		{
			WithServer(() =>
			{
				NewLordInMainScene();
				Func<bool> enter = () =>
				{
					Assert.True(TestGame.RunUntil(() =>
					{
						if (EpicTales.s_Instance.tutorialMgr.gameObject.activeInHierarchy)
							Run.Taps.Do("TutorialPanelMgr.Click");
						return UIManager.s_Instance != null && UIManager.s_Instance.mg_MainMenuBtnCanvas != null;
					}));
					UIManager.s_Instance.ShowMenu(MENUNAME_E.AbyssMenu);
					UIManager.s_Instance.m_AbyssMenu.SettingMenu();
					Run.Taps.Do("AbyssMonsterInfoCell.ClickEnterBtn");
					Run.Taps.Do("AbyssReadyMenu.ClickChallBtn");
					return UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf;
				};

				BattleMgr battle = PlayStage(enter);
				RewardItemInfo[] items = battle.rewardUIMgr.abyssWin.rewardItems;
				Assert.Equal(new[] { 60003, 60001 }, new[] { items[0].iVnum, items[1].iVnum });
				Assert.Equal("x2", items[0].itemCnt.text);
				Assert.True(items[1].gameObject.activeSelf);
				Assert.Equal(12, EpicTales.s_Instance.GetInvenItemCount(60003));

				Run.Taps.Do("RewardEndBtn.OnClick");
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));
				battle = PlayStage(enter);
				items = battle.rewardUIMgr.abyssWin.rewardItems;
				Assert.Equal(60002, items[0].iVnum);
				Assert.Equal("x1", items[0].itemCnt.text);
				Assert.False(items[1].gameObject.activeSelf);
				Assert.Equal(12, EpicTales.s_Instance.GetInvenItemCount(60003));
				Assert.Equal(11, EpicTales.s_Instance.GetInvenItemCount(60002));
			});
		}

		// The abyss menu's step cell shows its first-clear rewards, an item's tap its name; the abyss reward list shows
		// each step's first-clear rewards, and on its repeat tab each step's repeat reward
		[Fact]
		public void TheAbyssRewardListShowsEachStepsItems()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(5, 6);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MainMenuLowBtnManager.ClickAbyssMenu");
				RewardItemInfo[] cellItems = UIManager.s_Instance.m_AbyssMenu.cellScroller.GetComponentsInChildren<AbyssMonsterInfoCell>()[0].rewardItemList;
				Assert.Equal(new[] { 60003, 60001 }, new[] { cellItems[0].iVnum, cellItems[1].iVnum });
				Run.Taps.Do("RewardItemInfo.Down");
				Assert.Equal("가죽", ToolTipWindowMgr.getToolTip.mt_Name.text);
				Assert.True(ToolTipWindowMgr.getToolTip.mt_Name.gameObject.activeInHierarchy);
				Run.Taps.Do("AbyssMenu.ClickAllRewardList");
				AbyssRewardListPopup list = UIManager.s_Instance.m_AbyssRewardListPopup;

				Assert.True(TestGame.RunUntil(() => list.cellScroller.GetComponentsInChildren<AbyssRewardCell>().Length == 2));
				AbyssRewardCell[] rows = list.cellScroller.GetComponentsInChildren<AbyssRewardCell>();
				Assert.Equal(new[] { 60003, 60001 }, new[] { rows[1].itemList[0].iVnum, rows[1].itemList[1].iVnum });
				Assert.Equal(new[] { "x3", "x2" }, new[] { rows[1].itemList[0].itemCnt.text, rows[1].itemList[1].itemCnt.text });
				Run.Taps.Do("AbyssRewardListPopup.ClickRetryBtn");
				EngineHost.RunFrame(0.1f);
				rows = list.cellScroller.GetComponentsInChildren<AbyssRewardCell>();
				Assert.Equal("x2", rows[1].itemList[0].itemCnt.text);
				Assert.Equal(60002, rows[1].itemList[0].iVnum);
				Assert.False(rows[1].itemList[1].gameObject.activeSelf);
			});
		}

		// A swept stage with no ticket offers the tickets: the buy takes its 120 gems and gives 100 tickets
		[Fact]
		public void AnAutoBattleTicketBuyTakesItsGems()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickAdventureMenu", () =>
			{
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureStageCell[0].ClickStageCellBtn");
				Run.Taps.Do("NineUnitSelectPopup.ClickAutoBattleBtn");
				Run.Taps.Do("BuyAutoBattleTicketPopup.ClickBuyBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60700) == 100));
				Assert.Equal(1000 - 120, EpicTales.s_Instance.m_iGem);
			});
		}

		// the hero story: a reset asked while the ticket is held is refused with its notice; a story started takes the
		// ticket and, given up, is back at its first step, where "next" needs a ticket; the ticket's reset (200 gems,
		// counted) gives one, and "next" starts a new story; a second reset is refused past the one
		[Fact]
		public void AGivenUpHeroStoryStartsAnewWithTheResetsTicket()
		{
			WithServer(() =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(4, 6);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MainMenuLowBtnManager.ClickHeroStory");
				Run.Taps.Do("HeroStoryFirstStep.ClickResetBtn");
				Assert.Equal("입장권이 남아 있어 초기화할 수 없습니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				Run.Taps.Do("HeroStoryMenu.ClickNextBtn");
				Run.Taps.Do("ChoosePopup.ClickOK");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStorySubPage == 1 && EpicTales.s_Instance.m_iHeroStoryTicket == 0));

				Run.Taps.Do("HeroStorySecondStep.ClickGiveUpBtn");
				Run.Taps.Do("HeroStoryGiveUpPopup.ClickGiveUpBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStorySubPage == 0));
				Run.Taps.Do("HeroStoryFirstStep.ClickResetBtn");
				Run.Taps.Do("ArenaResetPopup.ClickResetBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStoryTicket == 1));
				Assert.Equal(800, EpicTales.s_Instance.m_iGem);
				Assert.Equal(1, EpicTales.s_Instance.m_iHeroStoryResetCnt);
				Run.Taps.Do("HeroStoryMenu.ClickNextBtn");
				Run.Taps.Do("ChoosePopup.ClickOK");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStorySubPage == 1 && EpicTales.s_Instance.m_iHeroStoryTicket == 0));

				Run.Taps.Do("HeroStorySecondStep.ClickGiveUpBtn");
				Run.Taps.Do("HeroStoryGiveUpPopup.ClickGiveUpBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStorySubPage == 0));
				EpicTales.s_Instance.m_iHeroStoryResetCnt = 0;
				Run.Taps.Do("HeroStoryFirstStep.ClickResetBtn");
				Run.Taps.Do("ArenaResetPopup.ClickResetBtn");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf
					&& UIManager.s_Instance.m_NoticePopup.mt_Msg.text == "초기화 횟수를 모두 썼습니다."));
				Assert.Equal(800, EpicTales.s_Instance.m_iGem);
			});
		}

		// elite 1-6 (its entries counted): its entry reset popup names the stage, and the reset takes the first charge's
		// 100 gems, counts the charge and gives the entries back, as the server keeps them
		[Fact]
		public void AnEliteStagesEntriesAreResetForItsGemsInAPopupNamingIt()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(16, 6);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureMenu.ClickEliteStageBtn");
				Run.Taps.Do("AdventureEliteStageCell[5].ClickStageCellBtn");
				Run.Taps.Do("NineUnitSelectPopup.ClickEnterCntResetBtn");
				Assert.StartsWith("정예 1-6\n", UIManager.s_Instance.m_NineUnitSelectPopup.chargeEnterPopup.stageText.text);
				Run.Taps.Do("ChargeEnterCntPopup.ClickResetBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGem == 900));
				StageElement stage = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[1101].GetStageElement(110106);
				Assert.Equal(1, stage.ChargeCnt);
				Assert.Equal(0, stage.ChallengeCount);
				GameServer.Lords lords = (GameServer.Lords)typeof(GameServer.Social).GetField("m_lords", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server.Social);
				foreach (GameServer.Lords.Lord lord in lords.All)
				{
					if (lord.Info.PlayerName == "tester")
					{
						Assert.Equal(1, lord.Adventure[1101].stageInfo[110106].ChargeCount);
						Assert.Equal(0, lord.Adventure[1101].stageInfo[110106].Count);
					}
				}
			});
		}

		// the gold dungeon's battle paused: the pause panel's repeat button opens the repeat popup
		[Fact]
		public void ThePausePanelsRepeatButtonOpensTheRepeatPopup()
		{
			WithServer(() =>
			{
				NewLordInMainScene();
				Assert.True(UIManager.s_Instance.DoPlayDungeonCheck(2001, 200101));
				Run.Taps.Do("NineUnitUserTab.ClickUserTab");
				Run.Taps.Do("NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn");
				Run.Taps.Do("BattleStartButton.StartBattle");
				Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsPlaying()));
				Run.Taps.Do("PauseBtn.OnClick");
				Run.Taps.Do("RepeatBtn.OnClick");
				Assert.True(BattleMgr.s_Instance.repeatPopup.gameObject.activeInHierarchy);
			});
		}

		// the hero story's twelfth stage won (the server's story set so: the eleven before it won and their rewards taken,
		// the third page shown at the next start): its reward, taken as the player takes it, opens the last reward popup,
		// whose item cell shows the reward's count, and the inventory holds it
		[Fact]
		public void TheTwelfthStagesRewardOpensTheLastRewardPopupWithItsItem()
		{
			TestGame.WithServers(server =>
			{
				NewLordOnAHeroStorysStages();
				GameServer.Lords lords = (GameServer.Lords)typeof(GameServer.Social).GetField("m_lords", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server.Social);
				foreach (GameServer.Lords.Lord lord in lords.All)
				{
					if (lord.Info.PlayerName != "tester")
						continue;
					for (int i = 0; i < 12; i++)
					{
						lord.HeroStory[i].ClearCount = 1;
						lord.HeroStory[i].Reward = i < 11;
					}
					lord.Info.HeroStoryPage = 11;
					lord.Info.HeroStorySubPage = 3;
				}
				TestGame.StartAtMainMenu();
				int held = EpicTales.s_Instance.GetInvenItemCount(60001);
				Run.Taps.Do("MainMenuLowBtnManager.ClickHeroStory");
				Run.Taps.Do("HeroStoryStageCell[3].ClickRewardBtn");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_HeroStoryLastRewardPopup != null && UIManager.s_Instance.m_HeroStoryLastRewardPopup.gameObject.activeSelf));
				AchievementRewardItem cell = Assert.Single(UIManager.s_Instance.m_HeroStoryLastRewardPopup.rewardItem);
				Assert.True(cell.gameObject.activeSelf);
				Assert.Equal("x10", cell.count.text);
				Assert.Equal(held + 10, EpicTales.s_Instance.GetInvenItemCount(60001));
				Assert.Equal(12, EpicTales.s_Instance.m_iHeroStoryPage);
			});
		}

		// The dungeon's first stage won (Reward: 100 gold, 50 lord experience, 30 hero experience): the next start holds
		// them, as the server keeps them
		[Fact]
		public void AWonDungeonStagesGoldAndExperienceAreKeptForTheNextStart()
		{
			WithServer(() =>
			{
				NewLordInMainScene();
				PlayStage(() => UIManager.s_Instance.DoPlayDungeonCheck(2001, 200101));
				StartToServer();
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));
				Assert.Equal(1000100, EpicTales.s_Instance.m_iGold);
				Assert.Equal(50, EpicTales.s_Instance.m_iLordExp);
				Assert.Equal(30, EpicTales.s_Instance.baseObjDic[1].m_iHeroExp);
			});
		}

		// the hero story's first stage lost by the lord's three heroes: the next sign-in finds them still down, as the
		// server keeps the party's hit points; a new story (given up, its ticket reset) brings them back
		[Fact]
		public void AHeroStorysFallenHeroStaysDownAfterSigningInUntilANewStory()
		{
			TestGame.WithServers(server =>
			{
				NewLordOnAHeroStorysStages();
				BattleMgr battle = PlayStage(() =>
				{
					Run.Taps.Do("HeroStoryStageCell.ClickBattleBtn");
					return UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf;
				});
				Assert.False(battle.IsClear());
				TestGame.StartAtMainMenu();
				Assert.Equal(0, EpicTales.s_Instance.baseObjDic[1].m_HeroStoryHp);

				Run.Taps.Do("MainMenuLowBtnManager.ClickHeroStory");
				Run.Taps.Do("HeroStorySecondStep.ClickGiveUpBtn");
				Run.Taps.Do("HeroStoryGiveUpPopup.ClickGiveUpBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStorySubPage == 0));
				Run.Taps.Do("HeroStoryFirstStep.ClickResetBtn");
				Run.Taps.Do("ArenaResetPopup.ClickResetBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStoryTicket == 1));
				Run.Taps.Do("HeroStoryMenu.ClickNextBtn");
				Run.Taps.Do("ChoosePopup.ClickOK");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iHeroStorySubPage == 1));
				TestGame.StartAtMainMenu();
				Assert.Equal(100, EpicTales.s_Instance.baseObjDic[1].m_HeroStoryHp);
			});
		}

		// a shown object's handler, tapped as the player would
		static void TapShown<T>(string line) where T : Component
		{
			T shown = UnityEngine.Object.FindObjectOfType<T>();
			if (shown != null && shown.gameObject.activeInHierarchy)
				Run.Taps.Do(line);
		}

		// In the tutorial battle's second round hero 203's prompted final skill is held, then released far from Dason,
		// the hero it must aim at: the hold is cancelled and the battle runs on at its speed.
		[Fact]
		public void ATutorialSkillHoldReleasedOffItsTargetLetsTheBattleRunOn()
		{
			TestGame.WithServers(server =>
			{
				TestGame.MakeLord();
				// the second round's monster is the stronger 3003, so the round still runs when the prompt shows
				EpicTales.s_Instance.m_protoDataMgr.tutorialElementDic[0].stageElement[0].roundElement[1].EnemyIDList[0] = 3003;
				int frame = 0;
				Assert.True(TestGame.RunUntil(() =>
				{
					BattleMgr battle = BattleMgr.s_Instance;
					return battle != null && battle.IsPlaying() && battle.m_HeroCharList != null && battle.m_HeroCharList[2] != null
						&& battle.m_HeroCharList[2].bTutoSkill && battle.m_HeroCharList[2].IsMaxMana() && !battle.m_HeroCharList[2].IsRun();
				}, () =>
				{
					if (++frame % 20 != 0)
						return;
					TapShown<GameStory>("GameStory.ClickStoryStepSkip");
					TapShown<TutorialPanelMgr>("TutorialPanelMgr.Click");
					TapShown<NextStageBtn>("NextStageBtn.OnClick");
				}));
				BattleMgr tutorial = BattleMgr.s_Instance;
				CharObj hero = tutorial.m_HeroCharList[2];
				Assert.Equal(203, hero.m_iVnum);
				SkillBtn skillBtn = tutorial.skillUIMgrList[2].skillBtn[1];

				skillBtn.Down();
				Assert.Equal(0f, Time.timeScale);
				// the finger dragged 5 units away from Dason
				hero.targetPos = new Vector3(tutorial.m_HeroCharList[0].transform.position.x + 5f, 0f, tutorial.m_HeroCharList[0].transform.position.z);
				skillBtn.Up();

				Assert.Null(tutorial.finalChar);
				Assert.NotEqual(0f, Time.timeScale);
			});
		}

		// An arena battle at double speed with half a second left on its clock: a frame of one real second runs the
		// clock out, and the time-out is the loss (every hero falls).
		[Fact]
		public void AnArenaClockRunOutAtDoubleSpeedIsTheLoss()
		{
			TestGame.End();
			BattleMgr battle = MakeBattle();
			CharObj hero = MakeChar<CharObj>(c_HeroVnum, 0, 1000f, 100f);
			MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			Play(battle);

			Time.timeScale = 2f;
			battle.fRoundTime = 0.5f;
			typeof(BattleMgr).GetField("lastRealTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(battle, TimeManager.realtimeSinceStartup - 1f);
			battle.CheckGameState();
			Time.timeScale = 1f;

			Assert.True(battle.fRoundTime < 0f);
			Assert.True(hero.IsDead());
		}

		// The camera that a skill's targeting reads: enemies 10.5 or more from it on x are out of view.
		static void MakeMainCamera()
		{
			GameObject camera = NewObject("Main Camera", true);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
		}

		// A skill that picks eight random enemies within its range, with the one enemy beyond that range, picks none
		// and ends, where the draws left uncounted kept it drawing for ever.
		[Fact]
		public void EightRandomPicksWithNoEnemyInRangeEnd()
		{
			BattleMgr battle = MakeBattle();
			MakeMainCamera();
			DaehoObj daeho = MakeChar<DaehoObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			Play(battle);
			monster.transform.position = daeho.transform.position + new Vector3(5f, 0f, 0f);

			ProtoSkill auto2 = daeho.baseObj.GetSkill(eSkillType.AUTO2);
			auto2.m_iTargetType = (int)eTargetType.RandomEnem8;
			auto2.m_fTargetRange = 2f;
			Task<List<CharObj>> pick = Task.Run(() => auto2.GetHitPlayer(monster, battle.arrPlayerList, battle.arrMonsterList));

			Assert.True(pick.Wait(5000));
			Assert.Empty(pick.Result);
		}

		// A skill of target type 31 (a Devil enemy, else any) with the one enemy out of view picks none, where the
		// empty pool's first entry was read and threw.
		[Fact]
		public void ADevilPickWithNoEnemyInViewPicksNone()
		{
			BattleMgr battle = MakeBattle();
			MakeMainCamera();
			DaehoObj daeho = MakeChar<DaehoObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			Play(battle);
			monster.transform.position = new Vector3(20f, 0f, 0f);

			ProtoSkill auto2 = daeho.baseObj.GetSkill(eSkillType.AUTO2);
			auto2.m_iTargetType = 31;

			Assert.Empty(auto2.GetHitPlayer(monster, battle.arrPlayerList, battle.arrMonsterList));
		}

		// A heal skill's bullet (its target type draws from the caster's side), started on the caster, takes in
		// characters of that side in flight, never the enemies.
		[Fact]
		public void AnAllyTargetingSkillsBulletTakesInNoEnemies()
		{
			BattleMgr battle = MakeBattle();
			CharObj hero = MakeChar<CharObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			Play(battle);

			ProtoSkill heal = hero.baseObj.GetSkill(eSkillType.AUTO2);
			heal.m_iTargetType = (int)eTargetType.LowHPAlly;
			NonTargetingBullet bullet = NewObject("Bullet", true).AddComponent<NonTargetingBullet>();
			bullet.attacker = hero;
			bullet.skillArg = heal;
			bullet.aimPosition = new Vector3(10f, 0f, 0f);
			bullet.hitTargetList = new List<CharObj> { hero };
			EngineHost.RunFrame(0.02f);

			Assert.DoesNotContain(monster, bullet.hitTargetList);
		}

		// A continual bullet's tick passes over an emptied entry of its target list (a character gone from the
		// battle): the area kind hits the others, the shooting kind counts its tick.
		[Fact]
		public void AContinualBulletsTickPassesOverAnEmptyTarget()
		{
			BattleMgr battle = MakeBattle();
			CharObj hero = MakeChar<CharObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			Play(battle);

			List<CharObj> hits = new List<CharObj>();
			ContinualBullet area = NewObject("AreaBullet", true).AddComponent<ContinualBullet>();
			area.isShootingType = false;
			area.hitTargetList = new List<CharObj> { null, monster };
			ContinualBullet shooting = NewObject("ShootingBullet", true).AddComponent<ContinualBullet>();
			shooting.continualVFX = NewObject("ShootingVfx", true);
			shooting.hitTargetList = new List<CharObj> { null };
			foreach (ContinualBullet bullet in new[] { area, shooting })
			{
				bullet.transform.position = monster.transform.position;
				bullet.attacker = hero;
				bullet.isHitFirstTick = true;
				bullet.hitEventAction = (target, skill, index) => { hits.Add(target); return true; };
			}
			EngineHost.RunFrame(0.02f);

			Assert.Equal(new List<CharObj> { monster }, hits);
			Assert.Equal(1, shooting.currentLoopIndex);
		}

		// A continual bullet of loopCount -1 repeats its tick while it lasts: it hits on its first tick and again on
		// the next ones, where its first tick ended it without a hit.
		[Fact]
		public void AContinualBulletOfEndlessLoopsKeepsHitting()
		{
			BattleMgr battle = MakeBattle();
			CharObj hero = MakeChar<CharObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			Play(battle);

			List<CharObj> hits = new List<CharObj>();
			ContinualBullet bullet = NewObject("EndlessBullet", true).AddComponent<ContinualBullet>();
			bullet.isShootingType = false;
			bullet.loopCount = -1;
			bullet.isFollowing = true;
			bullet.hitTargetList = new List<CharObj> { monster };
			bullet.transform.position = monster.transform.position;
			bullet.attacker = hero;
			bullet.isHitFirstTick = true;
			bullet.hitEventAction = (target, skill, index) => { hits.Add(target); return true; };
			RunSeconds(2.5f);

			Assert.Equal(new List<CharObj> { monster, monster, monster }, hits);
			Assert.True(bullet.isRunning);
		}

		// A basic attack by a hero with an HP steal stat heals the hero once by what it drains from the target, where
		// the capped amount healed it a second time.
		[Fact]
		public void ABasicAttacksHpStealHealsTheAttackerOnce()
		{
			BattleMgr battle = MakeBattle();
			CharObj hero = MakeChar<CharObj>(c_HeroVnum, 0, 1000f, 100f);
			CharObj monster = MakeChar<CharObj>(c_MonsterVnum, 1, 1000f, 100f);
			hero.baseObj.heroStatus.HPSteal = 10f;
			Play(battle);
			hero.Hp = 500f;

			ProtoSkill attack = hero.baseObj.GetSkill(eSkillType.ATTACK);
			attack.objList.Add(monster);
			hero.SkillProcess(attack, 0);

			Assert.True(monster.Hp < 990f);
			Assert.Equal(510f, hero.Hp);
		}
	}
}
