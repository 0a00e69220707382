using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The store as the game reaches it: IAPService calls the billing plugin through the engine's Java bridge and the
	// plugin answers the game's receiver (BILLINGRECEIVER). Nothing is on sale here and nothing is ever paid.
	public class StoreTests
	{
		[Fact]
		public void TheStoreRefreshEndsAndEveryPurchaseIsRefused()
		{
			// the refresh that NetworkMgr.CoIAPRefresh runs, then the purchase of CoIAPPurchase: nothing is on sale
			IAPService.AddProduct("gem3300");
			IAPService.RefreshRequest refresh = new IAPService.RefreshRequest();
			refresh.Refresh();
			Assert.True(TestGame.RunUntil(() => refresh.isDone));
			Assert.True(refresh.isSucceeded);
			Assert.Empty(refresh.purchases);
			Assert.False(IAPService.ShouldRefresh);

			IAPService.PurchaseRequest purchase = new IAPService.PurchaseRequest("gem3300", "payload");
			purchase.Purchase();
			Assert.True(TestGame.RunUntil(() => purchase.isDone));
			Assert.False(purchase.isSucceeded);
			Assert.Equal(IAPErrorCode.NotExistProduct, purchase.errorCode);

			// a product that the test itself puts on sale reaches the store, which refuses it unpaid; the next
			// purchase waits for a new refresh
			GameObject.Find("BILLINGRECEIVER").SendMessage("OnProducttDetailsRecive", "gem3300|$0.99|Gem|Gems|990000|USD");
			IAPService.PurchaseRequest unpaid = new IAPService.PurchaseRequest("gem3300", "payload");
			unpaid.Purchase();
			Assert.True(TestGame.RunUntil(() => unpaid.isDone));
			Assert.False(unpaid.isSucceeded);
			Assert.Equal(IAPErrorCode.PurchaseFail, unpaid.errorCode);
			Assert.Null(unpaid.original);

			IAPService.PurchaseRequest next = new IAPService.PurchaseRequest("gem3300", "payload");
			next.Purchase();
			Assert.Equal(IAPErrorCode.NotRefresh, next.errorCode);
		}

		// the shop's purchases, tapped in a new lord's shop (ShopCell's tab and offer, then the confirm popup)
		static void Buy(ShopType tab)
		{
			Run.Taps.Do("ShopMenu.ChangeShop " + (int)tab);
			Run.Taps.Do("ShopCell[0].Click 0");
			Run.Taps.Do("ShopBuyResultPopup.BuyClick");
		}

		[Fact]
		public void AGoldPurchaseReachesTheServerAndShowsTheStepBought()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickShopMenu", () =>
			{
				Buy(ShopType.Gold);
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGoldBuyCount5 == 1));
				Assert.True(UIManager.s_Instance.m_ShopBuyResultPopup.otherItemMgr.gameObject.activeSelf);
				// the table's first step: 1000 gold for 10 gems
				Assert.Equal(1001000, EpicTales.s_Instance.m_iGold);
				Assert.Equal(990, EpicTales.s_Instance.m_iGem);
				// the next offer's cell shows the price that its confirm popup shows
				Run.Taps.Do("ShopCell[1].Click 0");
				Assert.Equal(UIManager.s_Instance.m_ShopBuyResultPopup.confirmMgr.Title2.text,
					UIManager.s_Instance.m_ShopMenu.goldMenu.GetComponentsInChildren<ShopCell>()[1].PriceText.text);
			});
		}

		[Fact]
		public void ASummonReachesTheServerAndPlaysItsEffect()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickShopMenu", () =>
			{
				Buy(ShopType.Summon);
				Assert.True(TestGame.RunUntil(() => GameObject.FindObjectOfType<AnimationSummonEffect>() != null));
				Assert.Equal(1, UIManager.s_Instance.m_ShopMenu.rewardList[0].Vnum);
				// the first summon's 300 gems, the price that its cell and its confirm popup show
				Assert.Equal(700, EpicTales.s_Instance.m_iGem);
				Assert.Equal("300", UIManager.s_Instance.m_ShopBuyResultPopup.confirmMgr.Title2.text);
				Assert.Equal("300", UIManager.s_Instance.m_ShopMenu.summonMenu.GetComponentsInChildren<ShopCell>()[0].PriceText.text);
				// its subtitle tells what it gives
				Assert.Equal("보석으로 영웅을 1회 소환합니다.", UIManager.s_Instance.m_ShopMenu.summonMenu.GetComponentsInChildren<ShopCell>()[0].Title2.text);
			});
		}

		[Fact]
		public void AFriendShopPurchaseTakesFiftyFriendPoints()
		{
			TestGame.WithServers(server =>
			{
				// act 1's stage 4 cleared (the friends' menu opens then) and 120 friend points, from the GM menu
				TestGame.NewLordAtMainMenu();
				GMMenu gm = TestGame.OpenStages(1, 4);
				gm.inputAddFriendShipText.text = "120";
				Run.Taps.Do("GMMenu.GMAddFriendShip");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iFriendShip == 120));
				Run.Taps.Do("OptionPopup.HidePopup");

				Run.Taps.Do("MainMenuLowBtnManager.ClickCooperativeMenu");
				Run.Taps.Do("CooperativeMenu.ClickMenuBtn 2");
				// each offer's cell shows its 50 friend points
				Assert.All(UIManager.s_Instance.m_CooperativeMenu.friendShopMenu.GetComponentsInChildren<ShopCell>(), cell => Assert.Equal("50", cell.PriceText.text));
				// the friend shop's cells are tapped with its box id (ShopType.Friend)
				Run.Taps.Do("ShopCell[0].Click " + (int)ShopType.Friend);
				Run.Taps.Do("ShopBuyResultPopup.BuyClick");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_ShopBuyResultPopup.otherItemMgr.gameObject.activeSelf));
				Assert.Equal(70, EpicTales.s_Instance.m_iFriendShip);
				Assert.Equal(1000, EpicTales.s_Instance.m_iGem);
				// the offer's 20 shoes
				Assert.Equal(20, EpicTales.s_Instance.m_iBlackStone);
			});
		}

		[Fact]
		public void AGemPurchaseFromTheShopEndsRefusedAndUnpaid()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickShopMenu", () =>
			{
				Buy(ShopType.Gem);
				GameObject loading = EpicTales.s_Instance.mg_NetWorkCircleLoading;
				Assert.True(loading.activeSelf);
				Assert.True(TestGame.RunUntil(() => !loading.activeSelf));
				Assert.Equal(1000, EpicTales.s_Instance.m_iGem);
				Assert.False(UIManager.s_Instance.m_ShopBuyResultPopup.otherItemMgr.gameObject.activeSelf);
				// the offer's cell shows the price that its confirm popup showed
				Assert.Equal(UIManager.s_Instance.m_ShopBuyResultPopup.confirmMgr.Title2.text,
					UIManager.s_Instance.m_ShopMenu.gemMenu.GetComponentsInChildren<ShopCell>()[0].PriceText.text);
			});
		}

		[Fact]
		public void TwoTrophyShopOffersAreBoughtForTheirPrices()
		{
			// 10000 trophies (the coin of exchange list 1) from the GM menu
			MainMenu.Play("GMMenu.GMAddCoins", () =>
			{
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin == 10000));
				Run.Taps.Do("OptionPopup.HidePopup");
				Run.Taps.Do("MainMenuLowBtnManager.ClickShopMenu");
				Run.Taps.Do("ShopMenu.ChangeShop " + (int)ShopType.Trophy);

				// the hero offer (2) and the item offer (3), 100 trophies each the first time
				Run.Taps.Do("ShopCell[2].Click 0");
				Run.Taps.Do("ShopBuyResultPopup.BuyClick");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin == 9900));
				Assert.Equal(1, UIManager.s_Instance.m_ShopMenu.rewardList[0].Vnum);
				Run.Taps.Do("ShopCell[3].Click 0");
				Run.Taps.Do("ShopBuyResultPopup.BuyClick");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin == 9800));
				Assert.Equal(20, EpicTales.s_Instance.itemInven[60001].Count);
				Assert.Equal("9,800", UIManager.s_Instance.m_ShopMenu.trophyText.text);
			});
		}

		// the first day's take gives what its cell shows: one of the month's first item (10 of it held from the start)
		[Fact]
		public void TheFirstDaysAttendanceGivesWhatItsCellShows()
		{
			MainMenu.Play("MainMenuBtnManager.ClickDayRewardPopup", () =>
			{
				// the title names this machine's month
				Assert.Equal(string.Format(Translation.GetStr(4174), DateTime.Today.Month), UIManager.s_Instance.m_DayRewardPopup.titleText.text);
				Run.Taps.Do("DayRewardItem[0].ClickGetRewradItem");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_AttendReward));
				Assert.Equal(11, EpicTales.s_Instance.itemInven[60001].Count);
			});
		}

		// a reshuffle takes its cost (100 of the first coin) from the coins the GM menu adds, and the next purchase
		// takes its entry's price (10, its row of coinExchangeDropElementDic)
		[Fact]
		public void ACoinExchangeReshuffleTakesItsCostAndTheNextPurchaseItsPrice()
		{
			MainMenu.Play("GMMenu.GMAddCoins", () =>
			{
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin == 10000));
				Run.Taps.Do("UIManager.HidePopup OptionPopup");
				Run.Taps.Do("MainMenuLowBtnManager.ClickCoinExchangeMenu");
				Run.Taps.Do("CoinExchangeMenu.ClickRelocationBtn");
				Run.Taps.Do("ChoosePopup.ClickOK");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin == 9900));
				Run.Taps.Do("CoinExchangeMenuItemInfo[0].ClickItemCell");
				Run.Taps.Do("CoinExchangeResultPopup.ClickBuyBtn");
				CoinExchangeData entry = EpicTales.s_Instance.coinExchangeDic[1].exchangeDataList[0];
				Assert.True(TestGame.RunUntil(() => entry.Reward));
				Assert.Equal(9890, EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin);
			});
		}

		// a day taken, then the kept lord's day of counts moved back one (the clock's next day): the next start offers
		// the second day, not yet taken
		[Fact]
		public void OnTheNextDayTheAttendanceMovesOnFromTheDayTaken()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("MainMenuBtnManager.ClickDayRewardPopup");
				Run.Taps.Do("DayRewardItem[0].ClickGetRewradItem");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_AttendReward));
				GameServer.Lords lords = (GameServer.Lords)typeof(GameServer.Social).GetField("m_lords", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server.Social);
				foreach (GameServer.Lords.Lord lord in lords.All)
					lord.Day = DateTime.Today.AddDays(-1);

				TestGame.StartAtMainMenu();
				Assert.Equal(1, EpicTales.s_Instance.m_AttendCount);
				Assert.False(EpicTales.s_Instance.m_AttendReward);
			});
		}

		// the shop's seventh summon (100 gems) draws a hero, a ten summon (98000 gold) ten, and the free normal summon
		// counts the day's free pulls
		[Fact]
		public void TheShopsSummonsTakeTheirPricesDrawTenAndCountTheFreePulls()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickShopMenu", () =>
			{
				Run.Taps.Do("ShopMenu.ChangeShop " + (int)ShopType.Summon);
				Run.Taps.Do("ShopCell[6].Click 0");
				Run.Taps.Do("ShopBuyResultPopup.BuyClick");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGem == 900));
				Assert.Equal(1, UIManager.s_Instance.m_ShopMenu.rewardList[0].Vnum);

				Run.Taps.Do("ShopCell[5].Click 0");
				Run.Taps.Do("ShopBuyResultPopup.BuyClick");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iGold == 902000));
				Assert.Equal(10, UIManager.s_Instance.m_ShopMenu.rewardList.Count);

				Run.Taps.Do("ShopCell[4].Click 0");
				Run.Taps.Do("ShopBuyResultPopup.BuyClick");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iSummonBuyCount5 == 1));
				EngineHost.RunFrame(0.1f);
				Assert.Equal("4/5", UIManager.s_Instance.m_ShopMenu.summonMenu.GetComponentsInChildren<ShopCell>()[4].Count.text);
			});
		}

		// The goods bar's shortcuts open the shop's tabs, the shoes' the gold tab with its five shoe offers; the first
		// offer takes its step's gems and adds its shoes (shoesShopLimit: 1,000 for 10), the second its own (95 for 135)
		[Fact]
		public void TheGoodsBarOpensTheShopTabsAndAShoeOfferAddsItsShoes()
		{
			MainMenu.Play("GoodsBtnsManager.ClickBuyGemPupup", () =>
			{
				ShopMenu shop = UIManager.s_Instance.m_ShopMenu;
				Assert.True(shop.gemMenu.activeInHierarchy);
				Run.Taps.Do("GoodsBtnsManager.ClickGoldExchangePopup");
				Assert.True(shop.goldMenu.activeInHierarchy);
				Assert.False(shop.gemMenu.activeInHierarchy);
				Run.Taps.Do("GoodsBtnsManager.ClickBlackStoneExchangePopup");
				Assert.True(shop.goldMenu.activeInHierarchy);
				ShopCell[] shoes = Array.FindAll(shop.goldMenu.GetComponentsInChildren<ShopCell>(), cell => cell.shopType == ShopType.Shoes);
				Assert.Equal(5, shoes.Length);
				Assert.Equal("신발 1,000개", shoes[0].Title1.text);
				Assert.Equal("10", shoes[0].PriceText.text);

				Run.Taps.Do("ShopCell[6].Click 0");
				Run.Taps.Do("ShopBuyResultPopup.BuyClick");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iShoesBuyCount5 == 1));
				Assert.Equal(990, EpicTales.s_Instance.m_iGem);
				Assert.Equal(1000, EpicTales.s_Instance.m_iBlackStone);
				Run.Taps.Do("ShopBuyResultPopup.HidePopup");
				Run.Taps.Do("ShopCell[7].Click 0");
				Run.Taps.Do("ShopBuyResultPopup.BuyClick");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iBlackStone == 1095));
				Assert.Equal(990 - 135, EpicTales.s_Instance.m_iGem);
			});
		}

		// The package tab lists its six offers; one tapped opens its banner
		[Fact]
		public void ThePackageTabListsItsSixOffersAndOneOpensItsBanner()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickShopMenu", () =>
			{
				Run.Taps.Do("ShopMenu.ChangeShop " + (int)ShopType.Package);
				PackageCell[] offers = Array.FindAll(UIManager.s_Instance.m_ShopMenu.packageMenu.GetComponentsInChildren<PackageCell>(), cell => cell.packageType == PackageType.Normal);
				Assert.Equal(6, offers.Length);
				Run.Taps.Do("PackageCell[0].Click 0");
				Assert.True(EpicTales.s_Instance.m_BannerPopupMgr != null && EpicTales.s_Instance.m_BannerPopupMgr.gameObject.activeInHierarchy);
			});
		}

		// the first day's cell tapped twice before the answer: the server gives the day's reward once (the kept count is
		// the one shown) and refuses the second with 69, whose notice says it was taken, read by a client that has not
		// yet read the first answer
		[Fact]
		public void ADoubleTappedAttendanceGivesTheDaysRewardOnce()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("MainMenuBtnManager.ClickDayRewardPopup");
				Run.Taps.Do("DayRewardItem[0].ClickGetRewradItem");
				Run.Taps.Do("DayRewardItem[0].ClickGetRewradItem");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_AttendReward));
				GameServer.Lords lords = (GameServer.Lords)typeof(GameServer.Social).GetField("m_lords", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server.Social);
				foreach (GameServer.Lords.Lord lord in lords.All)
				{
					if (lord.Info.PlayerName == "tester")
						Assert.Equal(11, lord.Info.itemInven[60001].Cnt);
				}
				Assert.Equal(11, EpicTales.s_Instance.itemInven[60001].Count);

				EpicTales.s_Instance.m_AttendReward = false;
				Run.Taps.Do("UIManager.HidePopup AchievementRewardPopup");
				Run.Taps.Do("MainMenuBtnManager.ClickDayRewardPopup");
				Run.Taps.Do("DayRewardItem[0].ClickGetRewradItem");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_NoticePopup != null && UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf));
				Assert.Equal("이미 받은 보상입니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				Assert.Equal(11, EpicTales.s_Instance.itemInven[60001].Count);
			});
		}

		// The coin exchange's confirm shows its item, and after the buy only the result shows it
		[Fact]
		public void ACoinExchangeShowsTheConfirmThenOnlyTheResult()
		{
			MainMenu.Play("GMMenu.GMAddCoins", () =>
			{
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.coinExchangeDic[1].ExchangeCoin == 10000));
				Run.Taps.Do("UIManager.HidePopup OptionPopup");
				Run.Taps.Do("MainMenuLowBtnManager.ClickCoinExchangeMenu");
				Run.Taps.Do("CoinExchangeMenuItemInfo[0].ClickItemCell");
				CoinExchangeResultPopup popup = UIManager.s_Instance.m_CoinExchangeResultPopup;
				Assert.True(popup.confirmItemInfo.gameObject.activeInHierarchy);
				Assert.False(popup.otherResultItemInfo.gameObject.activeInHierarchy);
				Run.Taps.Do("CoinExchangeResultPopup.ClickBuyBtn");
				Assert.True(TestGame.RunUntil(() => popup.otherResultItemInfo.gameObject.activeInHierarchy));
				Assert.False(popup.confirmItemInfo.gameObject.activeInHierarchy);
			});
		}

		// The gold ladder's confirm shows its purchases left; the next gold bundle's confirm, in the same popup, does not
		[Fact]
		public void TheGoldLaddersPurchasesLeftShowOnlyOnItsOwnConfirm()
		{
			MainMenu.Play("MainMenuLowBtnManager.ClickShopMenu", () =>
			{
				Run.Taps.Do("ShopMenu.ChangeShop " + (int)ShopType.Gold);
				Run.Taps.Do("ShopCell[0].Click 0");
				OtherResultItem confirm = UIManager.s_Instance.m_ShopBuyResultPopup.confirmMgr;
				Assert.True(confirm.addDescObj.activeSelf);
				Run.Taps.Do("ShopBuyResultPopup.HidePopup");
				Run.Taps.Do("ShopCell[1].Click 0");
				Assert.False(confirm.addDescObj.activeSelf);
			});
		}
	}
}
