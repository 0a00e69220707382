using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The options popup, the lord's info popups and the GM menu of a new lord, reached from the start (run/), with
	// the server stand-ins; the test taps what the game shows.
	public class OptionTests
	{
		// push off, English, a new name and portrait: the next start reads them back
		[Fact]
		public void TheOptionsAndTheLordsNameAndPortraitStayOverARestart()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
				Run.Taps.Do("OptionPopup.ClickPushBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_UserInfo.Push == 0));
				Run.Taps.Do("OptionPopup.RefreshLaguage 1");
				Assert.Equal(Translation.GetStr(4024), UIManager.s_Instance.m_OptionPopup.languageText.text);
				Run.Taps.Do("OptionPopup.HidePopup");

				Run.Taps.Do("MainUserInfo.ClickUserInfo");
				Run.Taps.Do("UserInfoPopup.ClickChangeUserNameBtn");
				UIManager.s_Instance.m_ChangeUserNamePopup.nameInputField.text = "lord2";
				Run.Taps.Do("ChangeUserNamePopup.ClickChangeBtn");
				Assert.True(TestGame.RunUntil(() => MainUserInfo.sInstance.mt_UserName.text == "lord2"));
				Assert.Equal(900, EpicTales.s_Instance.m_iGem);
				Run.Taps.Do("MainUserInfo.ClickUserInfo");
				Run.Taps.Do("UserInfoPopup.ClickChangeIconBtn");
				EngineHost.RunFrame(0.1f);
				Run.Taps.Do("UserPortraitCell[1].ClickIcon");
				Run.Taps.Do("UserInfoPopup.HidePopup");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iLordIcon == 2002));

				TestGame.StartAtMainMenu();
				Assert.Equal("lord2", EpicTales.s_Instance.m_playerName);
				Assert.Equal(2002, EpicTales.s_Instance.m_iLordIcon);
				Assert.Equal(0, EpicTales.s_Instance.m_UserInfo.Push);
				Assert.Equal(eLocalizationType.ENGLISH_1, Translation.s_Instance.m_LocalizationType);
			});
		}

		// the customer centre's message reaches the board server the version file names
		[Fact]
		public void ACustomerCentreMessageIsSent()
		{
			GameServer.BoardServer board = new GameServer.BoardServer(GameServer.BoardServer.Port);
			board.Start();
			try
			{
				TestGame.WithServers(server =>
				{
					TestGame.NewLordAtMainMenu();
					Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
					Run.Taps.Do("OptionPopup.ClickCustomerBtn");
					CustomerCenterPopup popup = UIManager.s_Instance.m_CustomerCenterPopup;
					popup.inputTitle.text = "title";
					popup.inputBody.text = "body";
					Run.Taps.Do("CustomerCenterPopup.ClickTypeCellBtn 4155");
					Run.Taps.Do("CustomerCenterPopup.ClickSendBtn");
					Assert.True(TestGame.RunUntil(() => !popup.gameObject.activeSelf));
					Assert.Equal(Translation.GetStr(4153), UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				});
			}
			finally
			{
				board.Stop();
			}
		}

		// the GM menu's hero, item and lord level reach the server stand-in, which gives them back at the next start
		[Fact]
		public void WhatTheGMMenuAddsIsTheLordsAtTheNextStart()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
				Run.Taps.Do("OptionPopup.ShowGMMenu");
				GMMenu gm = UIManager.s_Instance.m_OptionPopup.gmMenuPopup;
				gm.inputHeroVNumText.text = "101";
				Run.Taps.Do("GMMenu.GMAddHero");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.baseObjDic[101].m_iGrade == 1));
				gm.inputItemVNumText.text = "60004";
				Run.Taps.Do("GMMenu.GMAddInvenItem");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60004) == 1));
				Run.Taps.Do("GMMenu.GMUpLordLevelButton");
				Assert.True(TestGame.RunUntil(() => MainUserInfo.sInstance.mt_Level.text == "2"));

				TestGame.StartAtMainMenu();
				Assert.Equal(1, EpicTales.s_Instance.baseObjDic[101].m_iGrade);
				Assert.Equal(1, EpicTales.s_Instance.GetInvenItemCount(60004));
				Assert.Equal(2, EpicTales.s_Instance.m_iLordLevel);
			});
		}

		// Japanese, one step back from Korean in the options: the options, a blank name's notice and the sign-in screen
		// after signing out show its texts, and the guest who signs in again finds it kept
		[Fact]
		public void JapaneseChosenInTheOptionsIsShownAndKeptOverASignOut()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
				Run.Taps.Do("OptionPopup.RefreshLaguage -1");
				Assert.Equal("日本語", UIManager.s_Instance.m_OptionPopup.languageText.text);
				Run.Taps.Do("OptionPopup.HidePopup");
				Run.Taps.Do("MainUserInfo.ClickUserInfo");
				Run.Taps.Do("UserInfoPopup.ClickChangeUserNameBtn");
				UIManager.s_Instance.m_ChangeUserNamePopup.nameInputField.text = "";
				Run.Taps.Do("ChangeUserNamePopup.ClickChangeBtn");
				Assert.Equal("名前を入力してください。", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);

				Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
				Run.Taps.Do("OptionPopup.ClickLogOutBtn");
				Run.Taps.Do("OptionChoosePopup.ClickOkBtn");
				Assert.True(TestGame.RunUntil(() => TestGame.Step<LoginManager>() != null && TestGame.Step<LoginManager>().mg_GuestLoginBtn.activeSelf));
				Assert.Equal("ログイン方法を選んでください。", TestGame.Step<LoginManager>().mt_LoginInfoText.text);
				TestGame.SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(TestGame.RunUntil(() =>
				{
					if (EpicTales.s_Instance != null && EpicTales.s_Instance.tutorialMgr.gameObject.activeInHierarchy)
						Run.Taps.Do("TutorialPanelMgr.Click");
					return GoodsCanvas.s_Instance != null && GoodsCanvas.s_Instance.gameObject.activeInHierarchy;
				}));
				Assert.Equal(eLocalizationType.JAPANESE_JP_2, Translation.s_Instance.m_LocalizationType);
			});
		}
	}
}
