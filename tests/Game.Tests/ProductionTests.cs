using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The production buildings of a new lord (the server stand-in's starting grant), reached from the main menu once
	// the GM menu has cleared act 4 (the last building opens at its twelfth stage); the test taps what the game shows.
	public class ProductionTests
	{
		[Fact]
		public void ATownDispatchSendsThePickedHeroToTheSlot()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickTown");
				Run.Taps.Do("TownPopup.SelectItem 0");
				EngineHost.RunFrame(0.1f);
				TownPopup town = UIManager.s_Instance.m_TownPopup;
				int picked = ((ProductionHeroCellInfo)town.m_HeroSelect.m_ReuseableScroller[0]).m_BaseObj.m_iVnum;
				Run.Taps.Do("ProductionHeroCell[0].Click");
				Run.Taps.Do("TownSelectHero.ClickDispatch");

				Assert.True(TestGame.RunUntil(() => !town.mg_SubMenu[1].activeSelf));
				Assert.Equal(picked, EpicTales.s_Instance.townProductionDic[0].HeroID);
				Assert.True(town.m_ProductionItem[0].mi_HeroIcon.gameObject.activeSelf);

				// the dispatch is back (the stand-in keeps no timer): the slot's item is collected
				int meat = EpicTales.s_Instance.itemInven[60001].Count;
				Run.Taps.Do("TownPopup.SelectItem 0");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven[60001].Count == meat + 10));
				Assert.Equal(0, EpicTales.s_Instance.townProductionDic[0].HeroID);
			});
		}

		[Fact]
		public void AMineRockOpenedOnItsThirdTapShowsItsItemAndLeavesTheOthers()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickMine");
				Assert.False(GameObject.FindObjectOfType<MineSubPopupCanvas>().mt_Time.gameObject.activeInHierarchy);
				for (int i = 0; i < 3; i++)
					Run.Taps.Do("MinePopup.ClickRock 2");

				ProductionMine mine = EpicTales.s_Instance.m_ProductionMine;
				Assert.True(TestGame.RunUntil(() => mine.mi_OpenCount == 1));
				Assert.Equal(2, mine.mlst_SlotOpen[2]);
				Assert.Equal(0, mine.mlst_ItemVnum[0]);
				Assert.NotNull(UIManager.s_Instance.m_MinePopup.m_RockCells[2].GetComponentInChildren<ItemKindSetting>());
				Assert.Null(UIManager.s_Instance.m_MinePopup.m_RockCells[0].GetComponentInChildren<ItemKindSetting>());
				// four rocks are left, so the all-open summary stays closed
				for (int i = 0; i < 20; i++)
					EngineHost.RunFrame(0.1f);
				Assert.Null(GameObject.FindObjectOfType<MineAllOpenPopup>());
			});
		}

		[Fact]
		public void AMagicSocietyMakeUsesAMakeAndItsGold()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickMagicSociety");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("MakeItemCell.ClickItem 0");
				Run.Taps.Do("MagicsocietyPopup.ClickMake");

				ProductionMagicSociety society = EpicTales.s_Instance.m_ProductionMagicSociety;
				Assert.True(TestGame.RunUntil(() => society.mi_Vnum == 60002));
				Assert.Equal(4, society.mi_UseMakeCount);
				// the item's grade's gold (spellAcademyDataList)
				Assert.Equal(999000, EpicTales.s_Instance.m_iGold);
			});
		}

		[Fact]
		public void APortExchangeHandsTheCountedItemsToTheServer()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickPort");
				Run.Taps.Do("PortPopup.ClickExchange");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("PortExchangeItemCell.Click");
				Run.Taps.Do("ItemCountPopup.ClickMax");
				Run.Taps.Do("ItemCountPopup.ClickOk");
				Run.Taps.Do("PortExchangePopup.ClickOk");

				// the first row, the higher grade's item (60003), all ten of them, each adding its points (GetPoint 10)
				Assert.True(TestGame.RunUntil(() => !EpicTales.s_Instance.itemInven.ContainsKey(60003) || EpicTales.s_Instance.itemInven[60003].Count == 0));
				Assert.Equal(10, EpicTales.s_Instance.itemInven[60002].Count);
				// the list shows no chosen count after the exchange
				Assert.DoesNotContain(UIManager.s_Instance.GetComponentsInChildren<PortExchangeItemCell>(false), cell => cell.mt_SelectCount.gameObject.activeInHierarchy);
				ProductionPort port = EpicTales.s_Instance.m_ProductionPort;
				Assert.Equal(100, port.mi_Point);

				// the points then buy the first slot's ten meat (10 points a piece)
				Run.Taps.Do("PortExchangePopup.ClickExit");
				int meat = EpicTales.s_Instance.itemInven[60001].Count;
				Run.Taps.Do("PortItemCell.Click");
				Run.Taps.Do("PortItemBuyPopup.ClickBuy");
				Assert.True(TestGame.RunUntil(() => port.mlst_SoldOut[0]));
				Assert.Equal(0, port.mi_Point);
				Assert.Equal(meat + 10, EpicTales.s_Instance.itemInven[60001].Count);
			});
		}

		[Fact]
		public void APortSlotBoughtOpensAndTakesItsCost()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickPort");
				ProductionPort port = EpicTales.s_Instance.m_ProductionPort;
				// the fourth slot costs 1000 gold, the fifth 50 gems (portDataElement)
				Run.Taps.Do("PortItemCell[3].Click");
				Run.Taps.Do("PortSlotBuyPopup.ClickBuy");
				Assert.True(TestGame.RunUntil(() => port.mi_OpenCount == 4));
				Assert.Equal(999000, EpicTales.s_Instance.m_iGold);
				Assert.False(UIManager.s_Instance.m_PortPopup.m_PortItemCell[3].mg_Lock.activeSelf);

				Run.Taps.Do("PortItemCell[4].Click");
				Run.Taps.Do("PortSlotBuyPopup.ClickBuy");
				Assert.True(TestGame.RunUntil(() => port.mi_OpenCount == 5));
				Assert.Equal(950, EpicTales.s_Instance.m_iGem);
				Assert.Equal(999000, EpicTales.s_Instance.m_iGold);

				// an opened slot's item prices itself from the port tables 1-7 and shows its own count and price
				Run.Taps.Do("PortItemCell[4].Click");
				PortItemBuyPopup ask = UIManager.s_Instance.GetComponentInChildren<PortItemBuyPopup>();
				Assert.Equal("x1", ask.mt_Count.text);
				Assert.Equal("10", ask.mt_Point.text);
			});
		}

		[Fact]
		public void AFusionExtractionTurnsAnAttributePointIntoASoulStone()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickFusion");
				Run.Taps.Do("FusionMenuManager.ClickTest");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[1] == 10));
				int stones = EpicTales.s_Instance.soulStoneInven.Count;
				Run.Taps.Do("FusionMenuManager.ClickExtraction 0");
				Run.Taps.Do("FusionExtractionPopup.ClickExtraction 1");

				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_FusionExtractionCompletePopup != null && UIManager.s_Instance.m_FusionExtractionCompletePopup.gameObject.activeSelf));
				Assert.Equal(9, EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[1]);
				Assert.Equal(stones + 1, EpicTales.s_Instance.soulStoneInven.Count);
				// its gold: the attribute's ExtractionGold (fusionElementDic)
				Assert.Equal(999900, EpicTales.s_Instance.m_iGold);
			});
		}

		[Fact]
		public void AFusionExchangeTurnsTheSoulStoneIntoItsTokens()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				// the grant's soul stone (70001: quality 1, grade 1) is worth one token (fusionExtractionDataElement)
				Run.Taps.Do("ProductionMenuManager.ClickFusion");
				Run.Taps.Do("FusionMenuManager.ClickPointAdd");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("FusionSoulStoneCell.Click");
				Assert.Equal("0 (+1)", UIManager.s_Instance.m_FusionSoulStoneInvenPopup.mt_Point.text);
				Run.Taps.Do("FusionSoulStoneInvenPopup.ClickComplete");

				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[0] == 1));
				// the menu shows it once the exchange's effect is over
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_FusionMenuManager.mt_AttributeCount[0].text == "1"));
				Assert.Empty(EpicTales.s_Instance.soulStoneInven);
			});
		}

		[Fact]
		public void AHeroTrainedInTheSchoolToItsEndGainsItsPoints()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				// the school opens at act 1's third stage
				TestGame.OpenStages(1, 3);
				Run.Taps.Do("OptionPopup.HidePopup");
				Run.Taps.Do("ProductionMenuManager.CllickTrainingSchool");
				EngineHost.RunFrame(0.1f);

				// the first slot's hero, one point (500 gold), done now (10 gems) and ended
				Run.Taps.Do("TrainingSlotCell[0].SelectHero");
				EngineHost.RunFrame(0.1f);
				// the picker shows each hero's training done of the cap (the table's ten steps of five)
				Assert.Equal("0/50", UnityEngine.Object.FindObjectOfType<TrainingHeroCell>().mt_training.text);
				Run.Taps.Do("TrainingHeroCell[0].Click");
				Run.Taps.Do("TrainingDetailPopup.CompleteSelect");
				Run.Taps.Do("TrainingDetailPopup.DoTraining");
				ProductionTraining slot = EpicTales.s_Instance.trainingProductionDic[0];
				Assert.True(TestGame.RunUntil(() => slot.Status == 1));
				BaseObj hero = EpicTales.s_Instance.baseObjDic[slot.HeroID];
				Assert.Equal(999500, EpicTales.s_Instance.m_iGold);
				Run.Taps.Do("TrainingSlotCell[0].DoCompleteNow");
				Run.Taps.Do("NowTrainingComletePopup.ClickOk");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGem == 990));
				Run.Taps.Do("TrainingSlotCell[0].DoneTraining");
				Assert.DoesNotContain("Exception:", TestGame.ConsoleOf(() => Assert.True(TestGame.RunUntil(() => slot.HeroID == 0))));
				Assert.Equal(1, hero.m_iTraining);
				// the emptied open slot shows no grade, finish fee or open price
				TrainingSlotCell cell = UIManager.s_Instance.m_TrainingShcoolPopup.GetComponentInChildren<TrainingSlotCell>();
				Assert.False(cell.gradeText.gameObject.activeInHierarchy);
				Assert.False(cell.nowCompleteLabel.gameObject.activeInHierarchy);
				Assert.False(cell.slotOpenBtnLabel.gameObject.activeInHierarchy);
				Run.Taps.Do("TrainingSlotCell[0].SelectHero");
				EngineHost.RunFrame(0.1f);
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<TrainingHeroCell>(), cell => cell.mt_training.text == "1/50");
			});
		}

		[Fact]
		public void AMineResetClosesTheRocksAndCountsOneOfTheDaysThree()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				// the five rocks opened: the all-open summary shows their items and closes
				Run.Taps.Do("ProductionMenuManager.ClickMine");
				ProductionMine mine = EpicTales.s_Instance.m_ProductionMine;
				for (int rock = 0; rock < 5; rock++)
				{
					for (int i = 0; i < 3; i++)
						Run.Taps.Do("MinePopup.ClickRock " + rock);
					Assert.True(TestGame.RunUntil(() => mine.mi_OpenCount == rock + 1));
				}
				Assert.True(TestGame.RunUntil(() => GameObject.FindObjectOfType<MineAllOpenPopup>() != null));
				MineAllOpenPopup summary = GameObject.FindObjectOfType<MineAllOpenPopup>();
				Assert.True(summary.m_ItemKindSetting[0].gameObject.activeSelf);
				Assert.True(TestGame.RunUntil(() => !summary.gameObject.activeSelf, () => Run.Taps.Do("MinePopup.HidePopup")));

				// a reset closes the rocks and counts one of the day's three; a fourth is refused
				Run.Taps.Do("MineSubPopupCanvas.ClickResetMine");
				Assert.True(TestGame.RunUntil(() => mine.mi_UseMineCount == 1));
				Assert.Equal(0, mine.mi_OpenCount);
				Assert.Equal(0, mine.mlst_ItemVnum[2]);
				Assert.Equal("2/3", UIManager.s_Instance.m_MinePopup.mt_Count.text);
				for (int reset = 2; reset <= 3; reset++)
				{
					Run.Taps.Do("MineSubPopupCanvas.ClickResetMine");
					Assert.True(TestGame.RunUntil(() => mine.mi_UseMineCount == reset));
				}
				Run.Taps.Do("MineSubPopupCanvas.ClickResetMine");
				Assert.Equal(Translation.GetStr(166), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
			});
		}

		// a make finished now takes its grade's gems (spellAcademyDataList's 10)
		[Fact]
		public void AMagicSocietyMakeFinishedNowTakesItsGems()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickMagicSociety");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("MakeItemCell.ClickItem 0");
				int count = EpicTales.s_Instance.itemInven[60002].Count;
				Run.Taps.Do("MagicsocietyPopup.ClickMakeNow");
				Run.Taps.Do("MagicSocityMakeNowPopup.ClickOk");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven[60002].Count == count + 1));
				Assert.Equal(990, EpicTales.s_Instance.m_iGem);
			});
		}

		// ten extractions at once: the result popup lists the ten soul stones drawn
		[Fact]
		public void TenFusionExtractionsListTheirTenSoulStones()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickFusion");
				Run.Taps.Do("FusionMenuManager.ClickTest");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[0] == 10));
				Run.Taps.Do("FusionMenuManager.ClickExtraction 0");
				Run.Taps.Do("FusionExtractionPopup.ClickExtraction 10");

				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_FusionExtractionCompletePopup != null && UIManager.s_Instance.m_FusionExtractionCompletePopup.gameObject.activeSelf));
				ItemKindSetting[] items = UIManager.s_Instance.m_FusionExtractionCompletePopup.m_ItemKindSetting;
				Assert.Equal(10, Array.FindAll(items, item => item.gameObject.activeSelf && item.getKind() == eItemKind.SoulStone).Length);
			});
		}

		// A fusion upgrade of the first attribute (fusionElementDic: 10 points, 5 crystals and 1,000 gold each) adds one
		// to the next attribute
		[Fact]
		public void AFusionUpgradeTakesItsPointsAndGold()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickFusion");
				Run.Taps.Do("FusionMenuManager.ClickTest");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[1] == 10));
				Run.Taps.Do("FusionMenuManager.ClickUpgrade 0");
				Run.Taps.Do("FusionExchangePopup.ClickExchange");

				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[0] == 0));
				Assert.Equal(11, EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[1]);
				Assert.Equal(1000000 - 1000, EpicTales.s_Instance.m_iGold);
				Assert.Equal(5, EpicTales.s_Instance.GetInvenItemCount(63001));
			});
		}

		// With act 1's stage 3 cleared, the production menu holds its six tiles, the training school's open and the others
		// locked; a locked tile tapped names the stage that opens it
		[Fact]
		public void TheProductionTilesAreLockedUntilTheirStageAndATapNamesIt()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(1, 3);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MainMenuLowBtnManager.ClickProduction");
				ProductionSubMenu[] tiles = UIManager.s_Instance.m_ProductionMenuManager.m_SubMenus;
				Assert.Equal(6, tiles.Length);
				for (int i = 0; i < tiles.Length; i++)
					Assert.Equal(i != (int)ProductionSubMenuKind_E.TrainingSchool, tiles[i].mg_Lock.activeSelf);
				Run.Taps.Do("ProductionSubMenu[1].ClickLock");
				Assert.Equal("4막 12 스테이지를 클리어하면 열립니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
			});
		}

		// a make runs for its grade's time (60 s): its item collected before the server's clock passes it is refused
		// (62), after it given; a make cancelled leaves none running, and one finished now ends the make running for
		// its grade's 10 gems
		[Fact]
		public void AMagicSocietyMakeRunsForItsTimeAndIsCancelledOrFinishedNow()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(4, 12);
				Run.Taps.Do("MainMenuLowBtnManager.ClickProduction");
				Run.Taps.Do("ProductionMenuManager.ClickMagicSociety");
				EngineHost.RunFrame(0.1f);
				ProductionMagicSociety society = EpicTales.s_Instance.m_ProductionMagicSociety;
				Run.Taps.Do("MakeItemCell.ClickItem 0");
				Run.Taps.Do("MagicsocietyPopup.ClickMake");
				Assert.True(TestGame.RunUntil(() => society.mi_Vnum == 60002));
				Assert.True(society.mf_ProductionTime - TimeManager.realtimeSinceStartup > 50f);
				Run.Taps.Do("MagicsocietyPopup.ClickMakeCancel");
				Run.Taps.Do("MagicSocityMakeCancelPopup.ClickOk");
				Assert.True(TestGame.RunUntil(() => society.mi_Vnum == 0));

				Run.Taps.Do("MakeItemCell.ClickItem 0");
				Run.Taps.Do("MagicsocietyPopup.ClickMake");
				Assert.True(TestGame.RunUntil(() => society.mi_Vnum == 60002));
				Run.Taps.Do("MagicsocietyPopup.ClickMakeNow");
				Run.Taps.Do("MagicSocityMakeNowPopup.ClickOk");
				Assert.True(TestGame.RunUntil(() => society.mi_Vnum == 0 && EpicTales.s_Instance.m_iGem == 990));
				// its effect played, the item got is shown
				MagicsocietyPopup popup = UIManager.s_Instance.m_MagicsocietyPopup;
				Assert.True(TestGame.RunUntil(() => popup.m_ItemGetPopup != null && popup.m_ItemGetPopup.gameObject.activeSelf));

				Run.Taps.Do("ItemGetPopup.ClickHide");
				Run.Taps.Do("MakeItemCell.ClickItem 0");
				Run.Taps.Do("MagicsocietyPopup.ClickMake");
				Assert.True(TestGame.RunUntil(() => society.mi_Vnum == 60002));
				int count = EpicTales.s_Instance.itemInven[60002].Count;
				Run.Taps.Do("MagicsocietyPopup.ClickGetItem");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_NoticePopup != null && UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf));
				Assert.Equal(60002, society.mi_Vnum);
				GameServer.Lords lords = (GameServer.Lords)typeof(GameServer.Social).GetField("m_lords", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server.Social);
				foreach (GameServer.Lords.Lord lord in lords.All)
					lord.MagicSocietyEnd = DateTime.Now;
				Run.Taps.Do("MagicsocietyPopup.ClickGetItem");
				Assert.True(TestGame.RunUntil(() => society.mi_Vnum == 0));
				Assert.Equal(count + 1, EpicTales.s_Instance.itemInven[60002].Count);
			});
		}

		// A town slot's grade and time sit under its hero's icon: shown with a hero dispatched, gone once it is back
		[Fact]
		public void ATownSlotsGradeAndTimeHideWithItsHeroIcon()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickTown");
				Run.Taps.Do("TownPopup.SelectItem 0");
				EngineHost.RunFrame(0.1f);
				TownPopup town = UIManager.s_Instance.m_TownPopup;
				Run.Taps.Do("ProductionHeroCell[0].Click");
				Run.Taps.Do("TownSelectHero.ClickDispatch");
				Assert.True(TestGame.RunUntil(() => town.m_ProductionItem[0].mt_Grade.gameObject.activeInHierarchy));
				Assert.Equal("1", town.m_ProductionItem[0].mt_Grade.text);
				Assert.True(town.m_ProductionItem[0].mt_Time.gameObject.activeInHierarchy);

				Run.Taps.Do("TownPopup.SelectItem 0");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.townProductionDic[0].HeroID == 0));
				Assert.False(town.m_ProductionItem[0].mt_Grade.gameObject.activeInHierarchy);
				Assert.False(town.m_ProductionItem[0].mt_Time.gameObject.activeInHierarchy);
			});
		}

		// The last attribute's extraction (its attribute point the sixth, as the menu's fifth extraction names it) turns
		// its point into a soul stone
		[Fact]
		public void TheLastAttributesExtractionTurnsItsPointIntoASoulStone()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickProduction", () =>
			{
				Run.Taps.Do("ProductionMenuManager.ClickFusion");
				Run.Taps.Do("FusionMenuManager.ClickTest");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[5] == 10));
				int stones = EpicTales.s_Instance.soulStoneInven.Count;
				Assert.DoesNotContain("Exception:", TestGame.ConsoleOf(() => Run.Taps.Do("FusionMenuManager.ClickExtraction 4")));
				Run.Taps.Do("FusionExtractionPopup.ClickExtraction 1");

				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_FusionExtractionCompletePopup != null && UIManager.s_Instance.m_FusionExtractionCompletePopup.gameObject.activeSelf));
				Assert.Equal(9, EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[5]);
				Assert.Equal(stones + 1, EpicTales.s_Instance.soulStoneInven.Count);
			});
		}
	}

	// A new lord at the main menu, the first tutorial line tapped away, with acts 1 to 4 cleared by the GM menu, the
	// menu tapped open, and the server stand-ins running while the job plays.
	static class MainMenu
	{
		public static void Play(string menu, Action job)
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(4, 12);
				Run.Taps.Do(menu);
				job();
			});
		}
	}
}
