using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// A cell of the test list: it keeps the info the scroller hands it and how often it was handed one.
	public class UiTestCell : MonoBehaviour
	{
		public string info;
		public int bindCount;

		void OnVisible(string cellInfo)
		{
			info = cellInfo;
			bindCount++;
		}
	}

	public class UiTests
	{
		static T MakePopup<T>(Transform grid) where T : UIPopup
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.transform.SetParent(grid);
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		static UIManager MakeUIManager()
		{
			UIManager uim = new GameObject("UIManager").AddComponent<UIManager>();
			uim.mg_PopupBackGround = new GameObject("PopupBackGround");
			uim.mg_PopupBackGround.SetActive(false);
			uim.mt_PopupGrid = new GameObject("PopupGrid").transform;
			uim.m_NotificationPopup = MakePopup<NotificationPopup>(uim.mt_PopupGrid);
			uim.m_GameTermsPopup = MakePopup<GameTermsPopup>(uim.mt_PopupGrid);
			return uim;
		}

		[Fact]
		public void PopupIsShownAndHiddenThroughUIManager()
		{
			UIManager uim = MakeUIManager();

			uim.ShowPopup(POPUPNAME_E.NotificationPopup);

			Assert.True(uim.m_NotificationPopup.gameObject.activeSelf);
			Assert.True(uim.mg_PopupBackGround.activeSelf);
			Assert.Equal(POPUPNAME_E.NotificationPopup, uim.getPopupState());
			Assert.True(uim.GetIsShowMenuORPopup());
			Assert.True(uim.GetActivePopup());

			// A tap on the dim background closes the popup on top.
			uim.IsShowPopupHide();

			Assert.False(uim.m_NotificationPopup.gameObject.activeSelf);
			Assert.False(uim.mg_PopupBackGround.activeSelf);
			Assert.Equal(POPUPNAME_E.NONE, uim.getPopupState());
			Assert.False(uim.GetIsShowMenuORPopup());
		}

		[Fact]
		public void StackedPopupsCloseOneAtATimeFromTheTop()
		{
			UIManager uim = MakeUIManager();

			uim.ShowPopup(POPUPNAME_E.NotificationPopup);
			uim.ShowPopup(POPUPNAME_E.GameTermsPopup);

			uim.IsShowPopupHide();
			Assert.False(uim.m_GameTermsPopup.gameObject.activeSelf);
			Assert.True(uim.m_NotificationPopup.gameObject.activeSelf);
			Assert.True(uim.mg_PopupBackGround.activeSelf);
			Assert.Equal(POPUPNAME_E.NotificationPopup, uim.getPopupState());

			uim.IsShowPopupHide();
			Assert.False(uim.m_NotificationPopup.gameObject.activeSelf);
			Assert.Equal(POPUPNAME_E.NONE, uim.getPopupState());
		}

		[Fact]
		public void AllPopupHideClosesEveryPopupInitRegistered()
		{
			UIManager uim = MakeUIManager();
			uim.m_NotificationPopup.Init();
			uim.m_GameTermsPopup.Init();
			uim.ShowPopup(POPUPNAME_E.NotificationPopup);
			uim.ShowPopup(POPUPNAME_E.GameTermsPopup);

			uim.AllPopupHide();

			Assert.False(uim.m_NotificationPopup.gameObject.activeSelf);
			Assert.False(uim.m_GameTermsPopup.gameObject.activeSelf);
			Assert.Equal(POPUPNAME_E.NONE, uim.getPopupState());
		}

		static ReuseableScroller MakeScroller(List<string> infos)
		{
			GameObject view = new GameObject("View");
			view.AddComponent<RectTransform>().sizeDelta = new Vector2(100f, 250f);
			GameObject content = new GameObject("Content");
			content.AddComponent<RectTransform>();
			content.transform.SetParent(view.transform, false);

			GameObject cellPrefab = new GameObject("Cell");
			cellPrefab.AddComponent<RectTransform>();
			cellPrefab.AddComponent<UiTestCell>();
			cellPrefab.SetActive(false);

			ReuseableScroller scroller = view.AddComponent<ReuseableScroller>();
			scroller.mg_CellPrefab = cellPrefab;
			scroller.mt_Content = (RectTransform)content.transform;
			scroller.mv2_CellSize = new Vector2(100f, 50f);

			for (int i = 0; i < infos.Count; i++)
				scroller.Add(infos[i]);
			return scroller;
		}

		static UiTestCell CellShowing(ReuseableScroller scroller, string info)
		{
			foreach (UiTestCell cell in scroller.mt_Content.GetComponentsInChildren<UiTestCell>())
			{
				if (cell.gameObject.activeSelf && cell.info == info)
					return cell;
			}
			return null;
		}

		[Fact]
		public void ScrollerIsFilledRefreshedAndFocusedOnAnIndex()
		{
			List<string> infos = new List<string>();
			for (int i = 0; i < 20; i++)
				infos.Add("row" + i);
			ReuseableScroller scroller = MakeScroller(infos);

			Assert.Equal(20, scroller.Count);
			Assert.Equal("row7", scroller[7]);

			scroller.FocusIndex(10);

			// The view holds five rows of 50; one more cell covers a row cut in half.
			Assert.Equal(6, scroller.mt_Content.GetComponentsInChildren<UiTestCell>(true).Length);
			Assert.Equal(500f, scroller.mt_Content.anchoredPosition.y, 3);
			Assert.NotNull(CellShowing(scroller, "row10"));
			Assert.NotNull(CellShowing(scroller, "row15"));
			Assert.Null(CellShowing(scroller, "row9"));
			Assert.Equal(-500f, CellShowing(scroller, "row10").GetComponent<RectTransform>().anchoredPosition.y, 3);

			UiTestCell row12 = CellShowing(scroller, "row12");
			int before = row12.bindCount;
			scroller.RefreshIndex(12);
			Assert.Equal(before + 1, row12.bindCount);

			scroller.RefreshAll();
			Assert.Equal(before + 2, row12.bindCount);

			// Near the end the list stops where its last row meets the bottom of the view.
			scroller.FocusIndex(19);
			Assert.Equal(750f, scroller.mt_Content.anchoredPosition.y, 3);
			Assert.NotNull(CellShowing(scroller, "row19"));
		}

		[Fact]
		public void ClearedScrollerHidesItsCellsOnForceUpdate()
		{
			ReuseableScroller scroller = MakeScroller(new List<string> { "a", "b", "c" });
			scroller.ForceUpdate();
			Assert.NotNull(CellShowing(scroller, "b"));

			scroller.Clear();
			scroller.ForceUpdate();

			Assert.Equal(0, scroller.Count);
			Assert.Null(CellShowing(scroller, "a"));
			Assert.Null(CellShowing(scroller, "b"));
			Assert.Equal(0f, scroller.mt_Content.sizeDelta.y, 3);
		}

		// Each menu and popup of the main menu, opened by its own button on a new lord whose adventure the GM menu has
		// opened up to act 6 (the features open by the clears), is shown with its rows, and its back button closes it.
		[Fact]
		public void EveryMainMenuButtonOpensItsMenu()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();

				UIManager uim = UIManager.s_Instance;
				TestGame.OpenStages(6, 6);
				uim.AllPopupHide();

				Func<Component>[] menus =
				{
					() => uim.m_WorldMapMenu, () => uim.m_ArenaMenu, () => uim.m_HeroStoryMenu, () => uim.m_DungeonLobbyMenu,
					() => uim.m_AbyssMenu, () => uim.m_AllianceMenu, () => uim.m_CooperativeMenu, () => uim.m_ShopMenu,
					() => uim.m_CoinExchangeMenu, () => uim.m_AchievementMenu, () => uim.m_ProductionMenuManager,
					() => uim.m_ForgeMenu, () => uim.m_HeroSelectCanvas, () => uim.m_InventoryMenu, () => uim.m_MailMenu,
				};
				string[] taps =
				{
					"MainMenuLowBtnManager.ClickAdventureMenu", "MainMenuLowBtnManager.ClickHeroMatch", "MainMenuLowBtnManager.ClickHeroStory",
					"MainMenuLowBtnManager.ClickDungeon", "MainMenuLowBtnManager.ClickAbyssMenu", "MainMenuLowBtnManager.ClickAllianceMenu",
					"MainMenuLowBtnManager.ClickCooperativeMenu", "MainMenuLowBtnManager.ClickShopMenu", "MainMenuLowBtnManager.ClickCoinExchangeMenu",
					"MainMenuLowBtnManager.ClickMissionPopup", "MainMenuLowBtnManager.ClickProduction", "MainMenuLowBtnManager.ClickForge",
					"GoodsCanvas.ClickHeroHolyPlace", "GoodsCanvas.ClickInventoryMenu", "GoodsCanvas.ClickMailPopup",
				};
				for (int i = 0; i < taps.Length; i++)
				{
					Run.Taps.Do(taps[i]);
					EngineHost.RunFrame(0.1f);
					Assert.True(menus[i]() != null && menus[i]().gameObject.activeInHierarchy, taps[i]);
					uim.AllPopupHide();
					Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
					Assert.False(uim.GetIsShowMenuORPopup(), taps[i]);
				}
				// the lists show rows: the heroes, an offer for each of the summon tab's seven
				Assert.NotEqual(0, uim.m_HeroSelectCanvas.GetComponentInChildren<ReuseableScroller>(true).Count);
				Assert.NotEqual(0, uim.m_InventoryMenu.m_ReuseableScroller.Count);
				Assert.Equal(7, uim.m_ShopMenu.GetComponentsInChildren<ShopCell>(true).Length);

				// the production's training school, closed by its back button
				Run.Taps.Do("MainMenuLowBtnManager.ClickProduction");
				Run.Taps.Do("ProductionMenuManager.CllickTrainingSchool");
				Assert.True(uim.m_TrainingShcoolPopup.gameObject.activeSelf);
				Run.Taps.Do("TrainingSchoolPopup.HidePopup");
				Assert.False(uim.m_TrainingShcoolPopup.gameObject.activeSelf);
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");

				// the golden island, from the world map
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapBtnManager.ClickGoldenIslandBtn");
				Assert.True(uim.m_GoldenIslandMenu.gameObject.activeInHierarchy);

				// the popups of the main screen's buttons
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("MainMenuBtnManager.ClickDayRewardPopup");
				Run.Taps.Do("MainUserInfo.ClickUserInfo");
				Run.Taps.Do("MainMenuBtnManager.ClickEventPopup");
				Assert.True(uim.m_DayRewardPopup.gameObject.activeSelf && uim.m_UserInfoPopup.gameObject.activeSelf && uim.m_EventPopup.gameObject.activeSelf);
				// the event page's link comes from the web server: no connection warning
				int frames = 0;
				TestGame.RunUntil(() => ++frames > 30);
				Assert.False(EpicTales.s_Instance.warningPopup.gameObject.activeSelf);
			});
		}

		// the first tutorial's dialogues tapped away, as the README's first start does: the main scene's next loads
		// then wait for no dialogue
		static void EndFirstTutorial()
		{
			Assert.True(TestGame.RunUntil(() =>
			{
				if (EpicTales.s_Instance.tutorialMgr.gameObject.activeInHierarchy)
					Run.Taps.Do("TutorialPanelMgr.Click");
				return !EpicTales.IsTutorial(0);
			}));
		}

		// heroes 101, 107 and 201 added by the GM menu to a new lord's 1, 2 and 3, and act 2 stage 6 opened
		static void SixHeroesAndTheArena()
		{
			GMMenu gm = TestGame.Gm(g => { g.inputActNum.text = "2"; g.inputStageNum.text = "6"; });
			foreach (int vnum in new int[] { 101, 107, 201 })
			{
				gm.inputHeroVNumText.text = vnum.ToString();
				Run.Taps.Do("GMMenu.GMAddHero");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.baseObjDic[vnum].m_iGrade == 1));
			}
			Run.Taps.Do("GMMenu.GMOpenAdventureStage");
			Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206)));
			UIManager.s_Instance.AllPopupHide();
		}

		// in the party popup: the automatic placing's three heroes (level 1), the GM menu's three by hand in the first row
		static void PlaceSixHeroes()
		{
			Run.Taps.Do("NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn");
			for (int tab = 0; tab < 3; tab++)
			{
				Run.Taps.Do("NineUnitUserTab[" + tab + "].ClickUserTab");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("NineUnitPanelCell[0].ClickCell");
			}
		}

		// A blank lord name is refused at the first start: the popup says so and sends nothing (a name sent closes it);
		// a name is sent without its surrounding spaces.
		[Fact]
		public void ABlankLordNameIsRefusedAndANameSentTrimmed()
		{
			TestGame.WithServers(server =>
			{
				TestGame.Start();
				ServerSelectManager serverSelect = TestGame.SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(TestGame.RunUntil(() => serverSelect.mg_CreateUserPopup.activeSelf));
				CreateUserPopup popup = serverSelect.mg_CreateUserPopup.GetComponent<CreateUserPopup>();

				popup.mt_InputText.text = "   ";
				serverSelect.mt_ErrorMsg.text = "-";
				Run.Taps.Do("CreateUserPopup.Click");
				Assert.Equal(Translation.GetStr(6073), serverSelect.mt_ErrorMsg.text);
				int frames = 0;
				TestGame.RunUntil(() => ++frames > 30);
				Assert.True(serverSelect.mg_CreateUserPopup.activeSelf);

				popup.mt_InputText.text = " tester ";
				Run.Taps.Do("CreateUserPopup.Click");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_playerName == "tester"));
			});
		}

		// The arena's defence team, six heroes: refused with fewer, then saved and shown in the arena's team cells.
		[Fact]
		public void TheArenaDefenceTeamIsSavedWithItsSixHeroes()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				SixHeroesAndTheArena();
				Run.Taps.Do("MainMenuLowBtnManager.ClickHeroMatch");
				Run.Taps.Do("ArenaMenu.ClickHeroSelectList");
				Run.Taps.Do("NineUnitSelectPopup.SetStageParty true");
				Assert.True(UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf);
				Assert.All(EpicTales.s_Instance.m_ArenaDefenceCharVnum, vnum => Assert.Equal(0, vnum));

				PlaceSixHeroes();
				Run.Taps.Do("NineUnitSelectPopup.SetStageParty true");

				ArenaMenu arena = UIManager.s_Instance.m_ArenaMenu;
				Assert.True(TestGame.RunUntil(() => !arena.entryParty[5].noSelect.activeSelf));
				Assert.Equal(6, Array.FindAll(EpicTales.s_Instance.m_ArenaDefenceCharVnum, vnum => vnum != 0).Length);
				Assert.True(arena.entryParty[6].noSelect.activeSelf);
				Assert.False(UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf);
			});
		}

		// With the defence team saved, a match against the other lord started from the arena menu is fought to its
		// result with no exception at its end (the party's empty slots skipped), and the result's replay button leads
		// back to the arena menu, where the win has moved the lord to the first rank.
		[Fact]
		public void AnArenaMatchIsFoughtToItsResultAndLeadsBackToTheArena()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				EndFirstTutorial();
				SixHeroesAndTheArena();
				Run.Taps.Do("MainMenuLowBtnManager.ClickHeroMatch");
				Run.Taps.Do("ArenaMenu.ClickHeroSelectList");
				PlaceSixHeroes();
				Run.Taps.Do("NineUnitSelectPopup.SetStageParty true");
				ArenaMenu arena = UIManager.s_Instance.m_ArenaMenu;
				Assert.True(TestGame.RunUntil(() => !arena.entryParty[5].noSelect.activeSelf && arena.battlePartnerStore[0].partnerNameText.text == "rival"));

				// the match's own party, placed as the defence team
				Run.Taps.Do("ArenaPartnerCell.StartArenaBattle");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_NineUnitSelectPopup.gameObject.activeSelf));
				// the match's popup shows its heroes' count, not the adventure's repeat line; the hero panel hides the count
				NineUnitSelectPopup popup = UIManager.s_Instance.m_NineUnitSelectPopup;
				Assert.False(popup.repeatBattleText.gameObject.activeInHierarchy);
				Assert.True(popup.hsJoinInfoText.gameObject.activeInHierarchy);
				Run.Taps.Do("NineUnitUserTab.ClickUserTab");
				Assert.False(popup.hsJoinInfoText.gameObject.activeInHierarchy);
				PlaceSixHeroes();
				Run.Taps.Do("BattleStartButton.StartBattle");
				Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsPlaying()));
				RewardUIMgr result = BattleMgr.s_Instance.rewardUIMgr;
				Assert.DoesNotContain("Exception:", TestGame.ConsoleOf(() => Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance.IsFinish()
					&& result.gameObject.activeSelf && result.secondUI.activeSelf))));
				Assert.True(result.winText.gameObject.activeInHierarchy || result.loseText.gameObject.activeInHierarchy);
				Run.Taps.Do("RewardEndBtn[1].OnClick");
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null
					&& UIManager.s_Instance.m_ArenaMenu != null && UIManager.s_Instance.m_ArenaMenu.gameObject.activeInHierarchy));
				// the win over the lord ranked above swaps the two ranks
				Assert.Equal(1, EpicTales.s_Instance.m_MyArenaRank);

				// the match, kept at its end, is listed in the arena log with the other lord's name
				Run.Taps.Do("ArenaMenu.ShowHistory");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_ArenaLogListPopup.GetComponentsInChildren<ArenaLogCell>(false).Length == 1));
				Assert.Equal("rival", UIManager.s_Instance.m_ArenaLogListPopup.GetComponentsInChildren<ArenaLogCell>(false)[0].nickNameText.text);
			});
		}

		// The adventure's party, saved in its party popup, stands on the main menu, each hero in its own place, and
		// again at the main scene's next load (as after a battle).
		[Fact]
		public void TheAdventurePartyStandsOnTheMainMenu()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				EndFirstTutorial();
				SixHeroesAndTheArena();
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureStageCell[0].ClickStageCellBtn");
				Run.Taps.Do("NineUnitUserTab[0].ClickUserTab");
				Run.Taps.Do("NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn");
				Run.Taps.Do("NineUnitUserTab[0].ClickUserTab");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("NineUnitPanelCell[0].ClickCell");
				Run.Taps.Do("NineUnitSelectPopup.SetStageParty true");

				Assert.True(TestGame.RunUntil(() => MainMenuCharManager.sInstance.mainMenuCharList.Count == 4));
				List<float> places = MainMenuCharManager.sInstance.mainMenuCharList.ConvertAll(c => c.transform.localPosition.x);
				Assert.Equal(4, new HashSet<float>(places).Count);

				MainMenuCharManager before = MainMenuCharManager.sInstance;
				SceneDefine.LoadScene(SceneDefine.MAINSCENE);
				Assert.True(TestGame.RunUntil(() => MainMenuCharManager.sInstance != before && MainMenuCharManager.sInstance != null
					&& MainMenuCharManager.sInstance.mainMenuCharList.Count == 4));
			});
		}

		// The achievements' second tab shows the daily list, the first the missions.
		[Fact]
		public void TheAchievementsDailyTabShowsTheDailyList()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("MainMenuLowBtnManager.ClickMissionPopup");
				ReuseableScroller list = UIManager.s_Instance.m_AchievementMenu.m_ReuseableScroller;
				Assert.Equal("업적", UIManager.s_Instance.m_AchievementMenu.tabBtn[0].nameText.text);
				Assert.Equal("일일 업적", UIManager.s_Instance.m_AchievementMenu.tabBtn[1].nameText.text);

				Run.Taps.Do("AchievementTabBtn[1].Click");
				Assert.NotEqual(0, list.Count);
				for (int i = 0; i < list.Count; i++)
					Assert.Equal(AchievementType_E.Daily, ((AchievementElement)list[i]).MissionType);

				Run.Taps.Do("AchievementTabBtn[0].Click");
				Assert.NotEqual(0, list.Count);
				for (int i = 0; i < list.Count; i++)
					Assert.Equal(AchievementType_E.Mission, ((AchievementElement)list[i]).MissionType);

				// closed, the menu takes the back button's title with it
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Assert.False(MenuBackBtnCanvas.s_Instance.mt_MenuName.gameObject.activeInHierarchy);

				// in English, the tabs read their rows in English
				Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
				Run.Taps.Do("OptionPopup.RefreshLaguage 1");
				Run.Taps.Do("OptionPopup.HidePopup");
				Run.Taps.Do("MainMenuLowBtnManager.ClickMissionPopup");
				Assert.Equal("Achievements", UIManager.s_Instance.m_AchievementMenu.tabBtn[0].nameText.text);
				Assert.Equal("Daily achievements", UIManager.s_Instance.m_AchievementMenu.tabBtn[1].nameText.text);
			});
		}

		// A Golden Island battle's result shows its own end button (the training button shows only after a loss), which
		// leads back to the Golden Island.
		[Fact]
		public void AGoldenIslandResultLeadsBackToTheGoldenIsland()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				EndFirstTutorial();
				TestGame.OpenStages(6, 6);
				UIManager.s_Instance.AllPopupHide();

				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapBtnManager.ClickGoldenIslandBtn");
				Run.Taps.Do("GoldenIslandMenu.ClickBattleReady");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_GoldenIslandReadyPopup.MyLeagueLayout.gameObject.activeSelf));
				Assert.Equal("3/3", UIManager.s_Instance.m_GoldenIslandReadyPopup.MyLeagueLayout.todayChallenge.text);
				int gold = EpicTales.s_Instance.m_iGold;
				Run.Taps.Do("GoldenIslandLeagueLayout.ReadyToBattle");
				// a supporter slot's choice, opened while all three heroes are free, is closed once they are placed: its
				// slots' marks then show no free hero, which the start asks for
				Run.Taps.Do("NineUnitUserTab[9].ClickUserTab");
				Run.Taps.Do("NineUnitUserTab.ClickUserTab");
				Run.Taps.Do("NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn");
				Run.Taps.Do("NineUnitSupporterSelectPopup.HidePopup false");
				Run.Taps.Do("BattleStartButton.StartBattle");
				Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsFinish()));
				// its round title, the stage row's name
				Assert.Equal("황금섬 1", BattleMgr.s_Instance.mt_RoundText.text);
				RewardUIMgr result = BattleMgr.s_Instance.rewardUIMgr;
				Assert.True(TestGame.RunUntil(() => result.gameObject.activeSelf && result.secondUI.activeSelf));
				Assert.True(result.goldenIslandWin.gameObject.activeSelf);
				Assert.False(result.trainingBtn.activeSelf);
				// the play counted, as the server stand-in counts it
				Assert.Equal("2/3", result.goldenIslandWin.leftChallengeText.text);
				int score = BattleMgr.s_Instance.ResultKillPoint;
				Assert.NotEqual(0, score);
				Run.Taps.Do("RewardEndBtn.OnClick");
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null
					&& UIManager.s_Instance.m_GoldenIslandMenu != null && UIManager.s_Instance.m_GoldenIslandMenu.gameObject.activeInHierarchy));
				// the battle's end adds its score to the kept gold
				Assert.Equal(gold + score, EpicTales.s_Instance.m_iGold);
			});
		}

		// The back key at the main menu opens the quit popup, whose cancel closes it; the guide shows its hint (525)
		[Fact]
		public void TheBackKeyOpensTheQuitPopupAndTheGuideShowsItsHint()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				// the back key does nothing while a request's loading circle shows
				Assert.True(TestGame.RunUntil(() => !EpicTales.s_Instance.mg_NetWorkCircleLoading.activeSelf));
				Run.Taps.Do("back");
				EngineHost.RunFrame(0.1f);
				Assert.True(EpicTales.s_Instance.gameQuitPopup.activeSelf);
				Run.Taps.Do("GameQuitPopup.OnCancel");
				Assert.False(EpicTales.s_Instance.gameQuitPopup.activeSelf);

				Run.Taps.Do("MainMenuBtnManager.ClickGuideBtn");
				Assert.Equal("받을 수 있는 일일 임무 보상이 있습니다.", MainMenuBtnManager.sInstance.m_MainMenuGuideFuntionPopup.mt_Msg.text);
			});
		}

		// The back key closes what is open before it opens the quit popup: a popup, then its menu; once a frame
		[Fact]
		public void TheBackKeyClosesThePopupAndMenuBeforeTheQuitPopup()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("MainMenuLowBtnManager.ClickForge");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipMake");
				Run.Taps.Do("LegendEquipMakeMenu.ClickMaterialGetStage 0");
				Assert.True(TestGame.RunUntil(() => !EpicTales.s_Instance.mg_NetWorkCircleLoading.activeSelf));
				Run.Taps.Do("back");
				EngineHost.RunFrame(0.1f);
				EngineHost.RunFrame(0.1f);
				Assert.False(UIManager.s_Instance.m_CharacterGetStagePopup.gameObject.activeSelf);
				Assert.True(UIManager.s_Instance.m_LegendEquipMakeMenu.gameObject.activeSelf);
				Assert.False(EpicTales.s_Instance.gameQuitPopup.activeSelf);
				Assert.True(TestGame.RunUntil(() => !EpicTales.s_Instance.mg_NetWorkCircleLoading.activeSelf));
				Run.Taps.Do("back");
				Assert.True(TestGame.RunUntil(() => !UIManager.s_Instance.m_LegendEquipMakeMenu.gameObject.activeSelf));
				Assert.False(EpicTales.s_Instance.gameQuitPopup.activeSelf);
			});
		}

		// A Golden Island battle uses the lord's three heroes for the day (given up at once): the next ready is refused,
		// fewer than three being free (2261); with three more given and placed, the used ones as supporters, the second
		// battle starts (no party guide for the used heroes)
		[Fact]
		public void AGoldenIslandBattleUsesItsHeroesForTheDay()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				EndFirstTutorial();
				TestGame.OpenStages(6, 6);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapBtnManager.ClickGoldenIslandBtn");
				Run.Taps.Do("GoldenIslandMenu.ClickBattleReady");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_GoldenIslandReadyPopup.MyLeagueLayout.gameObject.activeSelf));
				Run.Taps.Do("GoldenIslandLeagueLayout.ReadyToBattle");
				Run.Taps.Do("NineUnitUserTab[9].ClickUserTab");
				Run.Taps.Do("NineUnitUserTab.ClickUserTab");
				Run.Taps.Do("NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn");
				Run.Taps.Do("NineUnitSupporterSelectPopup.HidePopup false");
				Run.Taps.Do("BattleStartButton.StartBattle");
				Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsPlaying()));
				Run.Taps.Do("PauseBtn.OnClick");
				Run.Taps.Do("GiveupBtn.OnClick");
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null
					&& UIManager.s_Instance.m_GoldenIslandMenu != null && UIManager.s_Instance.m_GoldenIslandMenu.gameObject.activeInHierarchy));

				Run.Taps.Do("GoldenIslandMenu.ClickBattleReady");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_GoldenIslandReadyPopup.MyLeagueLayout.gameObject.activeSelf));
				Run.Taps.Do("GoldenIslandLeagueLayout.ReadyToBattle");
				Assert.Equal("영웅을 3명 이상 배치해 주세요.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);

				Run.Taps.Do("GoldenIslandReadyPopup.HidePopup");
				SixHeroesAndTheArena();
				Run.Taps.Do("GoldenIslandMenu.ClickBattleReady");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_GoldenIslandReadyPopup.MyLeagueLayout.gameObject.activeSelf));
				Run.Taps.Do("GoldenIslandLeagueLayout.ReadyToBattle");
				PlaceSixHeroes();
				Run.Taps.Do("NineUnitSelectPopup.HideHeroSelectPanel");
				for (int tab = 9; tab < 12; tab++)
				{
					Run.Taps.Do("NineUnitUserTab[" + tab + "].ClickUserTab");
					EngineHost.RunFrame(0.1f);
					Run.Taps.Do("ProductionHeroCell[0].Click");
					Run.Taps.Do("NineUnitSupporterSelectPopup.HidePopup true");
				}
				Run.Taps.Do("BattleStartButton.StartBattle");
				Assert.True(TestGame.RunUntil(() => BattleMgr.s_Instance != null && BattleMgr.s_Instance.IsPlaying()));
				Assert.Equal(1, EpicTales.s_Instance.m_GoldenIslandChallengeCount);
			});
		}

		// A battle started with a hero left out that fits an empty slot opens the party guide, with its title, message
		// and OK label
		[Fact]
		public void ThePartyGuideShowsItsWords()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				SixHeroesAndTheArena();
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureStageCell[0].ClickStageCellBtn");
				Run.Taps.Do("NineUnitUserTab.ClickUserTab");
				Run.Taps.Do("NineUnitHeroSelectPanel.ClickAutoBatchPositionBtn");
				Run.Taps.Do("BattleStartButton.StartBattle");
				NineUnitSelectChoosePopup guide = UIManager.s_Instance.m_NineUnitSelectPopup.nineUnitChoosePopup;
				Assert.True(guide.gameObject.activeSelf);
				Assert.Equal("파티 안내", guide.titleText.text);
				Assert.Equal("빈 자리에 배치할 수 있는 영웅이 있습니다. 파티를 채워 주세요.", guide.msgText.text);
				Assert.Equal("확인", guide.okText.text);
			});
		}

		// With acts 1 and 2 cleared but not the elite act 1, the elite act 1's next page is refused with the previous
		// act's notice; the world map then shows the elite tier's page (ActLevel), its acts named as the elite's
		[Fact]
		public void TheEliteNextPageIsRefusedUntilItsActIsClearedAndTheWorldMapNamesTheEliteActs()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(2, 12);
				Run.Taps.Do("OptionPopup.HidePopup");
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapActCell[0].ClickAct");
				Run.Taps.Do("AdventureMenu.ClickEliteStageBtn");
				AdventureMenu adventure = UIManager.s_Instance.m_AdventureMenu;
				Assert.Equal(adventure.adventureMaxActNum, adventure.currentActNum);

				Run.Taps.Do("AdventureMenu.ClickNextPageBtn");
				Assert.Equal(adventure.adventureMaxActNum, adventure.currentActNum);
				Assert.Equal(Translation.GetStr(395), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);

				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				int eliteAct = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[1101].ActNameID;
				Assert.Equal(Translation.GetStr(eliteAct), UIManager.s_Instance.m_WorldMapMenu.btnManager.actCellList[0].actText.text);
			});
		}
	}
}
