using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The hero menu, the inventory and the forge of a new lord (the server stand-in's starting grant: heroes 1-3,
	// equipment 20001 on hero 1, skill gems), reached from the start; the test taps what the game shows.
	public class HeroMenuTests
	{
		[Fact]
		public void AnEquipmentSoldFromTheHeroMenuLeavesTheHero()
		{
			Play(() =>
			{
				// hero 1 in the hero menu, its first equipment shown and sold
				BaseObj hero = HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.ClickEquipMenu");
				Run.Taps.Do("HeroPlaceMenuManager.SetEquipInfo 0");
				Assert.Equal(20001, hero.equipSlot[0].Vnum);
				int power = hero.GetBattlePower();
				Run.Taps.Do("HeroPlaceEquip.ClickSell");

				Assert.True(TestGame.RunUntil(() => hero.equipSlot[0].Vnum == 0));
				Assert.Equal(20002, hero.equipSlot[1].Vnum);
				Assert.True(hero.GetBattlePower() < power);
				Assert.True(UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceEquip().mg_NoEquip.activeSelf);
				Assert.False(UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceEquip().mt_EquipName.gameObject.activeInHierarchy);
			});
		}

		[Fact]
		public void ASoulStoneIsEquippedOnTheHeroAndAnotherSoldInTheSoulStoneTab()
		{
			Play(() =>
			{
				// a second soul stone 70001 (sets 1 and 2) beside the grant's
				TestGame.Gm(gm =>
				{
					gm.inputSoulStoneVNumText.text = "70001";
					gm.inputSoulStoneGradeText.text = "1";
				});
				Run.Taps.Do("GMMenu.GMAddSoulStone");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.soulStoneInven.Count == 2));
				Run.Taps.Do("OptionPopup.HidePopup");

				BaseObj hero = HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Solidarity");
				HeroPlaceSolidarity tab = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity();
				Assert.Equal("2", tab.mt_SetInCount[1].text);
				EngineHost.RunFrame(0.1f);

				// refused until act 1's stage 5 is cleared
				Run.Taps.Do("SoulStoneCell.Click");
				Run.Taps.Do("SoulStoneInvenPopup.ClickEquip");
				Assert.True(UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf);
				Assert.False(EpicTales.s_Instance.equipedSoulStone.ContainsKey((short)hero.m_iVnum));
				TestGame.OpenStages(1, 5);
				Run.Taps.Do("OptionPopup.HidePopup");

				Run.Taps.Do("SoulStoneInvenPopup.ClickEquip");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.equipedSoulStone.ContainsKey((short)hero.m_iVnum)
					&& EpicTales.s_Instance.equipedSoulStone[(short)hero.m_iVnum].ContainsKey(1)));
				Assert.Equal("1", tab.mt_SetInCount[1].text);

				// the other one sold: its set's count is hidden, the tab stays
				Run.Taps.Do("SoulStoneCell.Click");
				Run.Taps.Do("SoulStoneInvenPopup.ClickSell");
				Run.Taps.Do("ChoosePopup.ClickOK");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.soulStoneInven.Count == 0));
				// its row's price (Sell)
				Assert.Equal(1000010, EpicTales.s_Instance.m_iGold);
				Assert.False(tab.mt_SetInCount[1].transform.parent.gameObject.activeSelf);
				Assert.True(tab.gameObject.activeInHierarchy);
			});
		}

		[Fact]
		public void ASkillOfTheHeroIsLeveledUpWithTheLordsSkillGems()
		{
			Play(() =>
			{
				BaseObj hero = HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Skill");
				Assert.Equal(1, hero.skillSlot[0].m_iLevel);
				Run.Taps.Do("HeroPlaceSkillCell.ClickSkillUp");

				Assert.True(TestGame.RunUntil(() => hero.skillSlot[0].m_iLevel == 2));
				Assert.Equal("2", UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSkill().m_HeroPlaceSkillCell[0].mt_SkillLevel.text);
				// the level's gold shown on the cell (skillLevelElementDic) is taken
				Assert.Equal(1000000 - 100, EpicTales.s_Instance.m_iGold);
			});
		}

		[Fact]
		public void ALegendEquipmentMadeInTheForgeIsKeptForItsHero()
		{
			Play(() =>
			{
				// two legend swords (hero 1's) from the GM menu
				GiveLegendSwords(2);

				// the forge's make menu lists the sword with its three materials
				Run.Taps.Do("MainMenuLowBtnManager.ClickForge");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipMake");
				LegendEquipMakeMenu make = UIManager.s_Instance.m_LegendEquipMakeMenu;
				Assert.Equal(1, make.m_ReuseableScroller.Count);
				Assert.True(make.mi_MaterialIcon[2].gameObject.activeSelf);
				Assert.False(make.mi_MaterialIcon[3].gameObject.activeSelf);

				// one kept for hero 1, the other one listed to reinforce it
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipKeep");
				Run.Taps.Do("LegendEquipKeepCell.ClickVoid");
				Run.Taps.Do("LegendEquipInvenCell.Click");
				Run.Taps.Do("LegendEquipInvenPopup.ClickEquip");
				BaseObj hero = EpicTales.s_Instance.baseObjDic[1];
				Assert.True(TestGame.RunUntil(() => hero.equipSlot[4].Vnum == 20101));
				Assert.Equal(1, EpicTales.s_Instance.itemInven[62101].Count);
				Run.Taps.Do("LegendEquipKeepCell.ClickEquip");
				Run.Taps.Do("HeroEquipLegendEquip.ClickReinforce");
				Assert.Equal(1, UIManager.s_Instance.m_LegendEquipReinforcePopup.m_ReuseableScroller.Count);
			});
		}

		[Fact]
		public void AHeroGradesUpTwiceWithTheSoulStonesOfTheGmMenu()
		{
			Play(() =>
			{
				BaseObj hero = EpicTales.s_Instance.baseObjDic[1];
				TestGame.Gm(gm => gm.inputSummonVNumText.text = "2001");
				for (int stones = 1; stones <= 60; stones++)
				{
					Run.Taps.Do("GMMenu.GMAddAvatar");
					Assert.True(TestGame.RunUntil(() => hero.m_iSoulStone == stones));
				}
				Run.Taps.Do("OptionPopup.HidePopup");

				// the grade-up effect shown after the first grade-up leaves the button working for the second
				HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.ClickHeroGradeUp");
				Assert.True(TestGame.RunUntil(() => hero.m_iGrade == 2));
				Run.Taps.Do("HeroPlaceMenuManager.ClickHeroGradeUp");
				Assert.True(TestGame.RunUntil(() => hero.m_iGrade == 3));
				// each grade's soul stones and gold taken (heroGradeMaterial 20 and 40, heroGradeGold 2000 and 4000)
				Assert.Equal("0/80", UIManager.s_Instance.m_HeroPlaceMenu.mt_SoulStone.text);
				Assert.Equal(1000000 - 2000 - 4000, EpicTales.s_Instance.m_iGold);
			});
		}

		[Fact]
		public void AnItemIsSoldAndFoodGivenToTheHeroPickedFromTheInventory()
		{
			Play(() =>
			{
				OpenFood();

				// one of the materials shown first sold (the granted gold bar's auto sell closed)
				Run.Taps.Do("GoodsCanvas.ClickInventoryMenu");
				Run.Taps.Do("InventoryAutoSellPopup.ClickCancel");
				Run.Taps.Do("InventoryMenu.ClickKindBtn 1");
				Assert.False(UIManager.s_Instance.m_InventoryMenu.GetComponentInChildren<ItemCell>().mt_EquipGrade.gameObject.activeInHierarchy);
				Run.Taps.Do("InventoryMaterialItem.ClickSell");
				Run.Taps.Do("ItemSellPopup.ClickSell");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven[60002].Count + EpicTales.s_Instance.itemInven[60003].Count == 19));
				// its row's price (Sell)
				Assert.Equal(1000010, EpicTales.s_Instance.m_iGold);

				// a meat given to a hero picked in the list (the row the popup's index names)
				Run.Taps.Do("InventoryMenu.ClickKindBtn 3");
				Run.Taps.Do("InventorySubMenuUseItem.ClickUse");
				InventoryUseFoodHeroPopup food = UIManager.s_Instance.m_UseFoodHeroPopup;
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("InventoryHeroCell[1].Click");
				Assert.Same(((InventoryHeroCellInfo)food.m_HeroReuseableScroller[food.mi_SelectHeroIndex]).m_BaseObj, food.m_SelectHeroBaseObj);
				Run.Taps.Do("InventoryFoodItemCell.PressEat");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("InventoryFoodItemCell.ClickEat");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven[60001].Count == 9));
			});
		}

		[Fact]
		public void FoodGivenInTheHeroMenuRaisesTheHerosExperienceToTheNextLevel()
		{
			Play(() =>
			{
				OpenFood();

				// a meat (100 experience, the item table's) takes hero 1 past the 100 of level 1 (the level table's)
				BaseObj hero = HeroMenu();
				Assert.Equal("0/100", UIManager.s_Instance.m_HeroPlaceMenu.m_HeroPlaceBaseInfo.mt_HeroLevelExp.text);
				// its detail tells its story, and its skills have names
				Assert.NotEqual("\n", UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceInfo().mt_HeroStory.text);
				Assert.All(hero.skillSlot, skill => Assert.NotEqual("", Translation.GetStr(skill.m_iSkillNameID)));
				Assert.Equal("전투력 213", UIManager.s_Instance.m_HeroPlaceMenu.mt_HeroPower.text);
				Run.Taps.Do("HeroPlaceMenuManager.ClickLevelUp");
				Run.Taps.Do("HeroPlaceFoodItemCell.PressEat");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("HeroPlaceFoodItemCell.ClickEat");

				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven[60001].Count == 9));
				Assert.Equal(2, hero.m_iHeroLevel);
				Assert.Equal("0/150", UIManager.s_Instance.m_HeroPlaceMenu.m_HeroPlaceBaseInfo.mt_HeroLevelExp.text);
				// the level gained adds its grade's growth to the stats
				Assert.Equal("전투력 222", UIManager.s_Instance.m_HeroPlaceMenu.mt_HeroPower.text);
			});
		}

		// act 1's stage 8 cleared by the GM menu (food is locked until then)
		static void OpenFood()
		{
			TestGame.OpenStages(1, 8);
			Run.Taps.Do("OptionPopup.HidePopup");
		}

		// the servers up, a new lord, then the next start to the main menu, where the job is played
		static void Play(System.Action job)
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				job();
			});
		}

		// hero 1 picked in the hero list
		static BaseObj HeroMenu()
		{
			Run.Taps.Do("GoodsCanvas.ClickHeroHolyPlace");
			EngineHost.RunFrame(0.1f);
			BaseObj hero = EpicTales.s_Instance.baseObjDic[1];
			UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, hero.heroElement);
			return hero;
		}

		[Fact]
		public void ALegendEquipmentIsMadeForGoldAndAnotherForGems()
		{
			Play(() =>
			{
				// hero 1's sword made for the make's gold, in the items
				Run.Taps.Do("MainMenuLowBtnManager.ClickForge");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipMake");
				Run.Taps.Do("LegendEquipMakeMenu.ClickMake");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGold == 990000));
				Assert.Equal(1, EpicTales.s_Instance.itemInven[62101].Count);
				Assert.Contains("+ 10", UIManager.s_Instance.m_LegendEquipItemGetPopup.mt_MainStat[0].text);

				// another made for gems
				Run.Taps.Do("LegendEquipItemGetPopup.HidePopup");
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipCashMake 1");
				Run.Taps.Do("LegendEquipCashMakeAskPopup.ClickBuy");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGem == 900));
				Assert.Equal(2, EpicTales.s_Instance.itemInven[62101].Count);
			});
		}

		[Fact]
		public void ALegendEquipmentMakeShortOfMaterialsIsRefused()
		{
			Play(() =>
			{
				// the grant's ten iron ore and leather make two swords; the third is refused, its gold kept
				Run.Taps.Do("MainMenuLowBtnManager.ClickForge");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipMake");
				foreach (int gold in new int[] { 990000, 980000 })
				{
					Run.Taps.Do("LegendEquipMakeMenu.ClickMake");
					Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGold == gold));
					Run.Taps.Do("LegendEquipItemGetPopup.HidePopup");
				}
				Run.Taps.Do("LegendEquipMakeMenu.ClickMake");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_NoticePopup != null && UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf));
				Assert.Equal(Translation.GetStr(488), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				Assert.Equal(980000, EpicTales.s_Instance.m_iGold);
			});
		}

		// Mika's detail, opened from the hero list before summoning, fills its five skills and closes; hero 1's first
		// skill shows its detail
		[Fact]
		public void AnUnsummonedHerosDetailOpensAndASkillsDetailShowsItsText()
		{
			Play(() =>
			{
				Run.Taps.Do("GoodsCanvas.ClickHeroHolyPlace");
				Assert.DoesNotContain("Exception:", TestGame.ConsoleOf(() =>
				{
					UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroSummonPopup, false);
					UIManager.s_Instance.m_HeroSummonPopup.SettingPopup(EpicTales.s_Instance.baseObjDic[101]);
					EngineHost.RunFrame(0.1f);
				}));
				Assert.Equal(Translation.GetStr(EpicTales.s_Instance.baseObjDic[101].heroElement.heroNameID), UIManager.s_Instance.m_HeroSummonPopup.mt_HeroNameSub.text);
				// a skill's tooltip shows only while the skill is pressed
				Assert.False(UIManager.s_Instance.m_HeroSummonPopup.mt_SkillInfo.gameObject.activeInHierarchy);
				Run.Taps.Do("HeroSummonPopup.PressSkill 0");
				Assert.True(UIManager.s_Instance.m_HeroSummonPopup.mt_SkillRealInfo.gameObject.activeInHierarchy);
				Run.Taps.Do("HeroSummonPopup.HidePopup");
				Assert.False(UIManager.s_Instance.m_HeroSummonPopup.gameObject.activeSelf);

				HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Skill");
				Run.Taps.Do("HeroPlaceSkillCell.ShowSkillInfo");
				HeroPlaceSkill skill = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSkill();
				Assert.True(skill.mg_SkillInfoPopup.activeSelf);
				Assert.True(skill.mt_SkillInfo.gameObject.activeInHierarchy);
				Assert.NotEqual(string.Empty, skill.mt_SkillInfo.text);
			});
		}

		// The soul stone sale refuses an empty choice; the grant's stone, chosen by a tap on its cell, is sold
		[Fact]
		public void ASoulStoneIsChosenForSaleByTappingItsCellAndSold()
		{
			Play(() =>
			{
				HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Solidarity");
				Run.Taps.Do("HeroPlaceSolidarity.ClickShowSellPopup");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("SoulStoneSellPopup.ClickSell");
				Assert.Equal(Translation.GetStr(499), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);

				Run.Taps.Do("FusionSoulStoneCell.Click");
				Assert.NotEqual("0", UIManager.s_Instance.m_SoulStoneSellPopup.mt_Gold.text);
				Run.Taps.Do("SoulStoneSellPopup.ClickSell");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.soulStoneInven.Count == 0));
			});
		}

		// The hero list filtered to a race that no hero has: its cells, reused from the heroes', show no hero's name or
		// soul stones; filtered back to all, only its three tabs show their titles
		[Fact]
		public void TheHeroListFilteredToARaceNoHeroHasShowsNoHerosName()
		{
			Play(() =>
			{
				Run.Taps.Do("GoodsCanvas.ClickHeroHolyPlace");
				EngineHost.RunFrame(0.1f);
				HeroSelectCanvas list = UIManager.s_Instance.m_HeroSelectCanvas;
				Run.Taps.Do("HeroSelectCanvas.FilterBtn Devil");
				EngineHost.RunFrame(0.1f);
				Assert.DoesNotContain(list.GetComponentsInChildren<SoulTowerHeroCell>(), cell => cell.mt_HeroName.gameObject.activeInHierarchy || cell.mt_StoneCount.gameObject.activeInHierarchy);
				Run.Taps.Do("HeroSelectCanvas.FilterBtn None");
				EngineHost.RunFrame(0.1f);
				Assert.Equal(3, System.Array.FindAll(list.GetComponentsInChildren<SoulTowerHeroCell>(), cell => cell.mt_Title.gameObject.activeInHierarchy).Length);
			});
		}

		// the food shop's meat (its row: 10 for 400 gems) bought twice, each adding its count and taking its gems; a
		// third, with 200 gems left, is refused
		[Fact]
		public void TwoMeatsAreBoughtForTheirGemsAndAThirdIsRefused()
		{
			Play(() =>
			{
				OpenFood();
				HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.ClickLevelUp");
				Run.Taps.Do("HeroPlaceFoodPopup.ClickFoodShop");
				EngineHost.RunFrame(0.1f);
				for (int meat = 20; meat <= 30; meat += 10)
				{
					Run.Taps.Do("FoodShopCell.ClickBuy");
					Run.Taps.Do("FoodShopBuyAskPopup.ClickBuy");
					Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven[60001].Count == meat));
				}
				Assert.Equal(200, EpicTales.s_Instance.m_iGem);
				Run.Taps.Do("FoodShopCell.ClickBuy");
				Run.Taps.Do("FoodShopBuyAskPopup.ClickBuy");
				Assert.True(UIManager.s_Instance.m_TermsNotSatisfyPopup.gameObject.activeSelf);
				Assert.Equal(200, EpicTales.s_Instance.m_iGem);
			});
		}

		// The grant's soul stone (공격력 + 10%) equipped on hero 1 adds a tenth of its origin attack, which its power
		// shows; taken off, both fall back
		[Fact]
		public void ASoulStoneRaisesTheHerosAttackAndPowerAndTakenOffLowersThem()
		{
			Play(() =>
			{
				TestGame.OpenStages(1, 5);
				Run.Taps.Do("OptionPopup.HidePopup");
				BaseObj hero = HeroMenu();
				float attack = hero.heroStatus.AttackDamage;
				int power = hero.GetBattlePower();
				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Solidarity");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("SoulStoneCell.Click");
				Run.Taps.Do("SoulStoneInvenPopup.ClickEquip");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.soulStoneInven.Count == 0));
				Assert.Equal(attack + hero.heroOriginStatus.AttackDamage / 10, hero.heroStatus.AttackDamage, 3);
				Assert.True(hero.GetBattlePower() > power);

				Run.Taps.Do("HeroPlaceSolidaritySlotBtn.Click");
				Run.Taps.Do("EquipSoulStonePopup.ClickEquipOut");
				Run.Taps.Do("SoulStoneEquipOutPopup.ClickSoulStoneEquipOut");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.soulStoneInven.Count == 1));
				Assert.Equal(attack, hero.heroStatus.AttackDamage);
				Assert.Equal(power, hero.GetBattlePower());
			});
		}

		// A skill's detail closes when the finger is lifted (release), so the next skill's detail opens with its own text
		[Fact]
		public void TwoSkillsDetailsOpenOneAfterTheOtherWithTheirOwnTexts()
		{
			Play(() =>
			{
				BaseObj hero = HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Skill");
				HeroPlaceSkill skill = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSkill();
				for (int slot = 0; slot < 2; slot++)
				{
					Run.Taps.Do("HeroPlaceSkillCell[" + slot + "].ShowSkillInfo");
					Assert.StartsWith("<size=28>" + Translation.GetStr(hero.skillSlot[slot].m_iSkillNameID) + "</size>", skill.mt_SkillInfo.text);
					Run.Taps.Do("release");
					EngineHost.RunFrame(0.1f);
					Assert.False(skill.mg_SkillInfoPopup.activeSelf);
				}
			});
		}

		// The granted soul stone taken off hero 1 takes its fee (soulStoneClearGoldElementDic: 200 for its grade 1) and,
		// signed in again, is still in the bag
		[Fact]
		public void ASoulStoneTakenOffTakesItsFeeAndStaysOffAfterSigningInAgain()
		{
			Play(() =>
			{
				EquipTheGrantedSoulStone(5);
				Run.Taps.Do("HeroPlaceSolidaritySlotBtn.Click");
				Run.Taps.Do("EquipSoulStonePopup.ClickEquipOut");
				Run.Taps.Do("SoulStoneEquipOutPopup.ClickSoulStoneEquipOut");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.soulStoneInven.Count == 1));
				Assert.Equal(1000000 - 200, EpicTales.s_Instance.m_iGold);

				TestGame.StartAtMainMenu();
				Assert.Equal(1000000 - 200, EpicTales.s_Instance.m_iGold);
				Assert.Single(EpicTales.s_Instance.soulStoneInven);
				Assert.False(EpicTales.s_Instance.equipedSoulStone.ContainsKey(1));
			});
		}

		// The equipped stone's reinforcement popup shows its price, reinforces for it (soulStoneReinforceElementDic:
		// 100, then 200) with its effects, then shows the line of the next grade's new sub option, and closes
		[Fact]
		public void ASoulStoneReinforcedTwiceTakesItsGoldAndThePopupCloses()
		{
			Play(() =>
			{
				EquipTheGrantedSoulStone(9);
				Run.Taps.Do("HeroPlaceSolidaritySlotBtn.Click");
				string console = TestGame.ConsoleOf(() =>
				{
					Run.Taps.Do("EquipSoulStonePopup.ClickReinforce");
					SoulStoneReinforcePopup popup = UIManager.s_Instance.m_SoulStoneReinforcePopup;
					for (int level = 1; level <= 2; level++)
					{
						Assert.Equal((level * 100).ToString(), popup.mt_ReincarnationGold.text);
						Run.Taps.Do("SoulStoneReinforcePopup.ClickReinforce");
						Assert.True(TestGame.RunUntil(() => popup.mt_SoulStoneReinforce.text == level.ToString()));
					}
					Assert.Equal(1000000 - 100 - 200, EpicTales.s_Instance.m_iGold);
					Assert.True(popup.mt_SubOption[0].gameObject.activeSelf);
					Assert.Equal(Translation.GetStr(96), popup.mt_SubOption[0].text);
					Run.Taps.Do("SoulStoneReinforcePopup.ClickClose");
					Assert.False(popup.gameObject.activeSelf);
				});
				Assert.DoesNotContain("Exception", console);
			});
		}

		// A stone equipped into the slot that holds another sends that one back to the bag, as the kept lord shows at
		// the next sign-in
		[Fact]
		public void ASoulStoneEquippedIntoAnOccupiedSlotSendsTheOtherBackToTheBag()
		{
			Play(() =>
			{
				TestGame.Gm(gm =>
				{
					gm.inputSoulStoneVNumText.text = "70001";
					gm.inputSoulStoneGradeText.text = "1";
				});
				Run.Taps.Do("GMMenu.GMAddSoulStone");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.soulStoneInven.Count == 2));
				EquipTheGrantedSoulStone(5);
				long first = EpicTales.s_Instance.equipedSoulStone[1][1].slotKey;
				Run.Taps.Do("SoulStoneCell.Click");
				Run.Taps.Do("SoulStoneInvenPopup.ClickEquip");
				Run.Taps.Do("SoulStoneChangePopup.ClickEquip");
				Run.Taps.Do("ChoosePopup.ClickOK");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.equipedSoulStone[1][1].slotKey != first));

				TestGame.StartAtMainMenu();
				Assert.Equal(first, Assert.Single(EpicTales.s_Instance.soulStoneInven).Key);
				Assert.NotEqual(first, EpicTales.s_Instance.equipedSoulStone[1][1].slotKey);
			});
		}

		// A skill stone bought for its gems (skillGemBuyGem: 10 for the first buy), the buys counted; a skill level takes
		// one stone
		[Fact]
		public void ASkillStoneBoughtTakesItsGemsAndALevelUpTakesAStone()
		{
			Play(() =>
			{
				HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Skill");
				Run.Taps.Do("HeroPlaceSkill.ClickBuySkill");
				Assert.Equal("보석 10개로 스킬 보석을 사시겠습니까? (남은 횟수 20/20)", UIManager.s_Instance.m_SkillGemBuyPopup.mt_Msg.text);
				Run.Taps.Do("SkillGemBuyPopup.ClickOk");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iSkillGemExchangeCnt == 1));
				Assert.Equal(990, EpicTales.s_Instance.m_iGem);
				Assert.Equal(11, EpicTales.s_Instance.m_iSkillPoint);

				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Skill");
				Run.Taps.Do("HeroPlaceSkillCell.ClickSkillUp");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iSkillPoint == 10));
			});
		}

		// Hero 1's sword (20001) in its equipment menu: the reinforcement popup shows its main stat now and after
		[Fact]
		public void TheEquipmentReinforcementPopupShowsTheStatLines()
		{
			Play(() =>
			{
				Run.Taps.Do("GoodsCanvas.ClickHeroHolyPlace");
				EngineHost.RunFrame(0.1f);
				UIManager.s_Instance.m_HeroSelectCanvas.SelectEquip(true, EpicTales.s_Instance.baseObjDic[1].heroElement, 0);
				Run.Taps.Do("HeroEquipMenu.ClickReinforce");
				HeroEquipReinforcePopup popup = UIManager.s_Instance.m_HeroEquipReinforcePopup;
				Assert.Equal("공격력<color=red> + 10 </color>", popup.m_NowEquipInfo.mt_MainStat[0].text);
				Assert.Equal("공격력<color=red> + 30 </color>", popup.m_NextEquipInfo.mt_MainStat[0].text);
			});
		}

		// The soul stone tab's slot counts show in the slot tab and hide with it
		[Fact]
		public void TheSoulStoneSlotCountsHideWithTheirTab()
		{
			Play(() =>
			{
				HeroMenu();
				Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Solidarity");
				HeroPlaceSolidarity tab = UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity();
				Assert.False(tab.mt_SlideSlotInCount[0].gameObject.activeInHierarchy);
				Run.Taps.Do("HeroPlaceSolidarity.ClickSoulStoneSlot false");
				Assert.True(tab.mt_SlideSlotInCount[0].gameObject.activeInHierarchy);
				Assert.Equal("1", tab.mt_SlideSlotInCount[0].text);
				Run.Taps.Do("HeroPlaceSolidarity.ClickSoulStoneAttribute false");
				Assert.False(tab.mt_SlideSlotInCount[0].gameObject.activeInHierarchy);
			});
		}

		// hero 1's soul stone tab, with act 1 opened to the stage named, the granted stone equipped
		static void EquipTheGrantedSoulStone(int stage)
		{
			TestGame.OpenStages(1, stage);
			Run.Taps.Do("OptionPopup.HidePopup");
			HeroMenu();
			Run.Taps.Do("HeroPlaceMenuManager.RightSubMenu Solidarity");
			EngineHost.RunFrame(0.1f);
			Run.Taps.Do("SoulStoneCell.Click");
			Run.Taps.Do("SoulStoneInvenPopup.ClickEquip");
			Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.equipedSoulStone.ContainsKey(1) && EpicTales.s_Instance.equipedSoulStone[1].ContainsKey(1)));
		}

		// a grade-4 hero (its grades raised through the grade-up popup with 300 of the GM menu's soul stones) opens the
		// rebirth popup with no exception, and the rebirth raises it to grade 5 for that grade's stones and gold (160,
		// 16000)
		[Fact]
		public void AGradeFourHeroIsRebornAtGradeFiveForItsStonesAndGold()
		{
			Play(() =>
			{
				BaseObj hero = EpicTales.s_Instance.baseObjDic[1];
				TestGame.Gm(gm => gm.inputSummonVNumText.text = "2001");
				for (int i = 0; i < 300; i++)
					Run.Taps.Do("GMMenu.GMAddAvatar");
				Assert.True(TestGame.RunUntil(() => hero.m_iSoulStone == 300));
				Run.Taps.Do("OptionPopup.HidePopup");

				HeroMenu();
				for (int grade = 2; grade <= 4; grade++)
				{
					Run.Taps.Do("HeroPlaceMenuManager.ShowAskWakeUpReincarnationPopup");
					Run.Taps.Do("AskWakeUpReincarnationPopup.ClickOk");
					Assert.True(TestGame.RunUntil(() => hero.m_iGrade == grade));
				}
				Assert.DoesNotContain("Exception:", TestGame.ConsoleOf(() => Run.Taps.Do("HeroPlaceMenuManager.ShowAskWakeUpReincarnationPopup")));
				Assert.Equal("다손을(를) 환생시키겠습니까?", UIManager.s_Instance.m_AskWakeUpReincarnationPopup.mt_Msg.text);
				Assert.True(UIManager.s_Instance.m_HeroPlaceMenu.mt_ReincarnationName.gameObject.activeInHierarchy);
				Run.Taps.Do("AskWakeUpReincarnationPopup.ClickOk");
				Assert.True(TestGame.RunUntil(() => hero.m_iGrade == 5));
				// the rebirth button hidden, its name with it
				Assert.False(UIManager.s_Instance.m_HeroPlaceMenu.mt_ReincarnationName.gameObject.activeInHierarchy);
				Assert.Equal(0, hero.m_iSoulStone);
				Assert.Equal(1000000 - 2000 - 4000 - 8000 - 16000, EpicTales.s_Instance.m_iGold);

				// the hero story's name and text hidden with their panel; the hero's view names it in the hero's view only
				Run.Taps.Do("HeroPlaceMenuManager.HeroStoryView false");
				Assert.False(UIManager.s_Instance.m_HeroPlaceMenu.mg_RightMenu[0].GetComponent<HeroPlaceHeroInfo>().mt_HeroStoryName.gameObject.activeInHierarchy);
				Run.Taps.Do("HeroPlaceMenuManager.ClickHeroView");
				Assert.True(UIManager.s_Instance.m_HeroViewPopup.mt_Name[(int)ViewType_e.Hero].gameObject.activeInHierarchy);
				Assert.False(UIManager.s_Instance.m_HeroViewPopup.mt_Name[(int)ViewType_e.Avatar].gameObject.activeInHierarchy);
			});
		}

		// Leather composed in the inventory takes its recipe's three iron ore and its grade's 200 gold (itemComposeGold)
		// and gives one; its recipe's slot tapped shows the iron ore; a fourth compose, one ore left, is refused
		[Fact]
		public void ACompositionTakesItsPartsAndGoldAndGivesTheItem()
		{
			Play(() =>
			{
				OpenFood();
				Run.Taps.Do("GoodsCanvas.ClickInventoryMenu");
				Run.Taps.Do("InventoryAutoSellPopup.ClickCancel");
				Run.Taps.Do("InventoryMenu.ClickKindBtn 1");
				Run.Taps.Do("ItemCell[0].Click");
				MaterialInfo info = UIManager.s_Instance.m_InventoryMenu.mg_LeftMenu[0].GetComponent<InventoryMaterialItem>().m_MaterialInfo;
				Assert.Equal("가죽 x10", info.mt_MaterialName.text);
				foreach (int leather in new int[] { 11, 12, 13 })
				{
					Run.Taps.Do("MaterialInfo.ClickCompose");
					Assert.True(TestGame.RunUntil(() => !info.mb_ComPose && EpicTales.s_Instance.itemInven[60003].Count == leather));
				}
				Assert.Equal(1, EpicTales.s_Instance.itemInven[60002].Count);
				Assert.Equal(1000000 - 3 * 200, EpicTales.s_Instance.m_iGold);

				Run.Taps.Do("MaterialInfo.ClickCompose");
				Assert.Equal(Translation.GetStr(21), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				Run.Taps.Do("MaterialInfo.ClickMaterial 0");
				Assert.Equal("철광석 x1", info.mt_MaterialName.text);
			});
		}

		// The granted gold bar (a BuyItem) opens the auto sell on the inventory, with its row's price; the sale adds it
		[Fact]
		public void TheAutoSellOpensWithABuyItemHeldAndItsSaleAddsItsGold()
		{
			Play(() =>
			{
				OpenFood();
				Run.Taps.Do("GoodsCanvas.ClickInventoryMenu");
				Assert.True(UIManager.s_Instance.m_InventoryAutoSellPopup.gameObject.activeSelf);
				Assert.Equal("500", UIManager.s_Instance.m_InventoryAutoSellPopup.mt_GoldCount.text);
				Run.Taps.Do("InventoryAutoSellPopup.ClickSell");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGold == 1000500));
				Assert.False(EpicTales.s_Instance.itemInven.ContainsKey(66001));
			});
		}

		// The legend make's third material, the essence, opens its get-stage popup with its title and its two stages
		[Fact]
		public void ALegendMaterialsGetStagePopupListsItsStages()
		{
			Play(() =>
			{
				Run.Taps.Do("MainMenuLowBtnManager.ClickForge");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipMake");
				Run.Taps.Do("LegendEquipMakeMenu.ClickMaterialGetStage 2");
				var popup = UIManager.s_Instance.m_CharacterGetStagePopup;
				Assert.Equal("전설 재료 얻는 곳", popup.mt_Title.text);
				Assert.Equal(2, popup.m_ReuseableScroller.Count);
			});
		}

		// Iron ore, picked in leather's recipe while leather can be composed, has no recipe: its compose is sent and
		// refused with the shortage notice (code 28), and the game goes on
		[Fact]
		public void AComposeOfAMaterialWithNoRecipeIsRefused()
		{
			Play(() =>
			{
				OpenFood();
				Run.Taps.Do("GoodsCanvas.ClickInventoryMenu");
				Run.Taps.Do("InventoryAutoSellPopup.ClickCancel");
				Run.Taps.Do("InventoryMenu.ClickKindBtn 1");
				Run.Taps.Do("ItemCell[0].Click");
				Run.Taps.Do("MaterialInfo.ClickMaterial 0");
				MaterialInfo info = UIManager.s_Instance.m_InventoryMenu.mg_LeftMenu[0].GetComponent<InventoryMaterialItem>().m_MaterialInfo;
				Run.Taps.Do("MaterialInfo.ClickCompose");
				Assert.True(info.mb_ComPose);
				Assert.True(TestGame.RunUntil(() => !info.mb_ComPose));
				Assert.Equal(Translation.GetStr(21), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				Assert.Equal(10, EpicTales.s_Instance.itemInven[60002].Count);
			});
		}

		// legend swords (hero 1's) from the GM menu, each waited for in the inventory
		static void GiveLegendSwords(int swords)
		{
			TestGame.Gm(gm => gm.inputItemVNumText.text = "62101");
			for (int count = 1; count <= swords; count++)
			{
				Run.Taps.Do("GMMenu.GMAddInvenItem");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven.ContainsKey(62101) && EpicTales.s_Instance.itemInven[62101].Count == count));
			}
			Run.Taps.Do("OptionPopup.HidePopup");
		}

		// The last item of a tab sold, the list is empty: the item's panel is hidden and the empty tab's background shown
		[Fact]
		public void TheLastItemOfATabSoldLeavesTheTabEmpty()
		{
			Play(() =>
			{
				OpenFood();
				GiveLegendSwords(1);

				Run.Taps.Do("GoodsCanvas.ClickInventoryMenu");
				Run.Taps.Do("InventoryAutoSellPopup.ClickCancel");
				Run.Taps.Do("InventoryMenu.ClickKindBtn 5");
				InventoryMenu menu = UIManager.s_Instance.m_InventoryMenu;
				Assert.True(menu.mg_LeftMenu[2].activeSelf);
				Run.Taps.Do("InventoryEquipItem.ClickSell");
				Run.Taps.Do("ItemSellPopup.ClickSell");
				Assert.True(TestGame.RunUntil(() => menu.m_ReuseableScroller.Count == 0));
				Assert.False(menu.mg_LeftMenu[2].activeSelf);
				Assert.True(menu.mg_NotHaveBG.activeSelf);
			});
		}

		// Equip tapped in the legend keep list before a row is picked does nothing, and the row picked then is kept
		[Fact]
		public void ALegendKeepTappedBeforeARowIsPickedTakesTheRowPickedThen()
		{
			Play(() =>
			{
				GiveLegendSwords(1);

				Run.Taps.Do("MainMenuLowBtnManager.ClickForge");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipKeep");
				Run.Taps.Do("LegendEquipKeepCell.ClickVoid");
				Run.Taps.Do("LegendEquipInvenPopup.ClickEquip");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("LegendEquipInvenCell.Click");
				Run.Taps.Do("LegendEquipInvenPopup.ClickEquip");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.baseObjDic[1].equipSlot[4].Vnum == 20101));
			});
		}

		// A legend equipment's material row tapped more times than its stack holds picks the stack once (a sword, its
		// GetPoint 10), and the popup opened again starts its picks over
		[Fact]
		public void ALegendReinforceMaterialIsPickedNoMoreTimesThanItsStackHolds()
		{
			Play(() =>
			{
				// two legend swords (hero 1's) from the GM menu
				GiveLegendSwords(2);

				// one kept for hero 1, the other listed to reinforce it
				Run.Taps.Do("MainMenuLowBtnManager.ClickForge");
				Run.Taps.Do("ForgeMenu.ClickLegendEquipKeep");
				Run.Taps.Do("LegendEquipKeepCell.ClickVoid");
				Run.Taps.Do("LegendEquipInvenCell.Click");
				Run.Taps.Do("LegendEquipInvenPopup.ClickEquip");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven[62101].Count == 1));
				Run.Taps.Do("LegendEquipKeepCell.ClickEquip");
				Run.Taps.Do("HeroEquipLegendEquip.ClickReinforce");
				LegendEquipReinforcePopup popup = UIManager.s_Instance.m_LegendEquipReinforcePopup;
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("LegendEquipReinforceCell.ClickSelect");
				Run.Taps.Do("LegendEquipReinforceCell.ClickSelect");
				Assert.Equal("0(+10)/100", popup.mt_Exp.text);

				Run.Taps.Do("LegendEquipReinforcePopup.HidePopup");
				Run.Taps.Do("HeroEquipLegendEquip.ClickReinforce");
				Assert.Equal("0/100", popup.mt_Exp.text);
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("LegendEquipReinforceCell.ClickSelect");
				Assert.Equal("0(+10)/100", popup.mt_Exp.text);
			});
		}

		// In the inventory's food list a hero listed after a skipped one (hero 101: no grade, no soul stones) is picked
		// and fed by its own row (hero 107, not summoned, with a soul stone from the GM menu)
		[Fact]
		public void FoodIsGivenToAHeroListedAfterASkippedOne()
		{
			Play(() =>
			{
				BaseObj hero = EpicTales.s_Instance.baseObjDic[107];
				TestGame.Gm(gm => gm.inputSummonVNumText.text = "2107");
				Run.Taps.Do("GMMenu.GMAddAvatar");
				Assert.True(TestGame.RunUntil(() => hero.m_iSoulStone == 1));
				OpenFood();

				Run.Taps.Do("GoodsCanvas.ClickInventoryMenu");
				Run.Taps.Do("InventoryAutoSellPopup.ClickCancel");
				Run.Taps.Do("InventoryMenu.ClickKindBtn 3");
				Run.Taps.Do("InventorySubMenuUseItem.ClickUse");
				InventoryUseFoodHeroPopup food = UIManager.s_Instance.m_UseFoodHeroPopup;
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("InventoryHeroCell[3].Click");
				Assert.Same(hero, food.m_SelectHeroBaseObj);
				string console = TestGame.ConsoleOf(() =>
				{
					Run.Taps.Do("InventoryFoodItemCell.PressEat");
					EngineHost.RunFrame(0.1f);
					Run.Taps.Do("InventoryFoodItemCell.ClickEat");
					Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.itemInven[60001].Count == 9));
				});
				Assert.DoesNotContain("Exception:", console);
				Assert.Same(hero, ((InventoryHeroCellInfo)food.m_HeroReuseableScroller[food.mi_SelectHeroIndex]).m_BaseObj);
			});
		}
	}
}
