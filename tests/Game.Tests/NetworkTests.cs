/*
 * Runs the client's networking against an in-process GameServer.Server: a ClientPeer connects,
 * signs in a lord, sends encrypted OPR requests and checks their results and the values the server
 * keeps across a fresh sign-in. Every exchange is pumped by TestGame.RunUntil, which steps the
 * game until a condition holds, so a response is only read after Wait has driven its WaitUntilDone
 * coroutine to the end. Each test starts its own server and stops it in finally, while the UI
 * tests go through TestGame.WithServers and named taps; the chat test reaches the server's
 * ChatPort through ChatMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lidgren.Network;
using Locus.NetMessage;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class NetworkTests
	{
		/// <summary>
		/// Records the connection callbacks in fields so tests can poll them through RunUntil.
		/// </summary>
		class Listener : INetListener
		{
			public bool connected;
			public string disconnectReason;
			public void OnConnected() { connected = true; }
			public void OnDisconnected(string reason) { disconnectReason = reason; }
		}

		/// <summary>
		/// The coroutine is stepped by hand: RunUntil advances the game until MoveNext returns
		/// false, meaning the response finished or the timeout ran out.
		/// </summary>
		static void Wait(ResponseBase response, float timeout)
		{
			IEnumerator wait = response.WaitUntilDone(timeout);
			TestGame.RunUntil(() => !wait.MoveNext());
		}

		/// <summary>
		/// The peer's app identifier must match the server's for Lidgren to accept the link; the
		/// call returns only after OnConnected has fired.
		/// </summary>
		static NetConnection Connect(GameServer.Server server, Listener listener)
		{
			ClientPeer client = new GameObject("NetworkTests").AddComponent<ClientPeer>();
			client.StartPeer(new NetPeerConfiguration("MyApp"));
			NetConnection connection = client.ConnectToServer(listener, "device", "127.0.0.1", server.GamePort, "hi there");
			TestGame.RunUntil(() => listener.connected);
			return connection;
		}

		[Fact]
		public void AnOprReachesTheServerAndItsAnswerComesBack()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				Listener listener = new Listener();
				NetConnection connection = Connect(server, listener);
				Assert.True(connection.IsConnected());

				UserInfo userInfo = new UserInfo(7, "device", "kr", "name", 3, "device");
				// The generic arguments give the types of Result1 to Result5 in order; here the
				// second result comes back as an empty string and the fourth as an empty list.
				Response<UserInfo, string, float, List<int>, byte> response = connection.SendOPREncrypted<UserInfo, string, float, List<int>, byte>("createPresetLordInfoOPR", userInfo, "player", 1);
				Wait(response, 10f);

				Assert.Equal(0, response.ReturnCode);
				Assert.True(response.IsSucceeded);
				Assert.NotNull(response.Result1);
				Assert.Equal(string.Empty, response.Result2);
				Assert.Empty(response.Result4);
			}
			finally
			{
				server.Stop();
			}
		}

		// the link signed in as the user's lord (made as the client makes one, where a name is given)
		static NetConnection SignIn(GameServer.Server server, string name, out LordInfo lord)
		{
			NetConnection connection = Connect(server, new Listener());
			UserInfo user = new UserInfo(0, "device", "kr", "poo123", 3, "device");
			Response<LordInfo, string, float, byte, byte> response = name != null
				? connection.SendOPREncrypted<LordInfo, string, float, byte, byte>("createLordInfoOPR", user, name, 0L)
				: connection.SendOPREncrypted<LordInfo, string, float, byte, byte>("sendLordInfoOPR", user, false, 0L);
			Wait(response, 10f);
			Assert.Equal(0, response.ReturnCode);
			lord = response.Result1;
			return connection;
		}

		/// <summary>
		/// Shortcut for single-result requests that fails the test on any nonzero ReturnCode.
		/// </summary>
		static T Ask<T>(NetConnection connection, string methodName, params object[] args)
		{
			Response<T> response = connection.SendOPREncrypted<T>(methodName, args);
			Wait(response, 10f);
			Assert.Equal(0, response.ReturnCode);
			return response.Result;
		}

		[Fact]
		public void ALordsValuesStayOrChangeAsTheRequestsSayAcrossARestart()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				LordInfo lord;
				NetConnection connection = SignIn(server, "tester", out lord);
				// a sale adds the item row's price (Sell, 10 a piece) and the items sold go; a name change takes 100 gems
				Assert.Equal(1000030, Ask<int>(connection, "SendItemSell", 60001, 3, 0L));
				Response<string, int> renamed = connection.SendOPREncrypted<string, int>("sendChangePlayerNameOPR", "renamed");
				Wait(renamed, 10f);
				// 900 is the gem count left after the 100 a rename costs.
				Assert.Equal(900, renamed.Result2);
				// Each GM request returns the new value: level 1 + 1 = 2, the added hero's id 5,
				// and a count of 1 for the new item.
				Assert.Equal(2, Ask<int>(connection, "sendLordIconVNum", 2));
				Assert.Equal(2, Ask<int>(connection, "sendGMChangeLordLevelOPR", 1));
				Assert.Equal(5, Ask<int>(connection, "sendGMAddHeroOPR", 5));
				Assert.Equal(1, Ask<int>(connection, "sendGMAddInvenItemOPR", 60004));

				// the next start finds all of it
				connection = SignIn(server, null, out lord);
				Assert.Equal("renamed", lord.PlayerName);
				Assert.Equal(1000030, lord.Gold);
				Assert.Equal(900, lord.Gem);
				Assert.Equal(2, lord.LordLevel);
				Assert.Equal(2, lord.LordIcon);
				// 7 is what remains of item 60001 after the three sold.
				Assert.Equal(7, lord.itemInven[60001].Cnt);
				Assert.Equal(1, lord.itemInven[60004].Cnt);
				// The first party still holds the starting heroes 1, 2 and 3, and the hero list
				// ends with the added 5.
				Assert.Equal(new short[] { 1, 2, 3 }, lord.partyInven[0].partyInfo[0].HeroId);
				List<HeroInfo> heroes = Ask<List<HeroInfo>>(connection, "sendHeroInfoOPR");
				Assert.Equal(new short[] { 1, 2, 3, 5 }, heroes.ConvertAll(x => x.HeroId));
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void AWonStageIsKeptAsClearedAndALostOneIsNot()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				LordInfo lord;
				NetConnection connection = SignIn(server, "tester", out lord);
				// The first pass wins stage 100101 and the second loses stage 100102, both in
				// chapter 1001.
				foreach (bool gameOver in new bool[] { false, true })
				{
					Response<List<SvrRewardItem>, List<int>, float, float, List<SvrRewardItem>> end = connection.SendOPREncrypted<List<SvrRewardItem>, List<int>, float, float, List<SvrRewardItem>>("sendEndAdventureOPR", eStageType.Adventure, gameOver, 1001, gameOver ? 100102 : 100101, (byte)3, (byte)0);
					Wait(end, 10f);
					Assert.Equal(0, end.ReturnCode);
					// a win reads four values, a loss one
					Assert.Equal(4, end.Result2.Count);
				}

				List<DicAdventure> clears = Ask<List<DicAdventure>>(connection, "sendAdventureInfoOPR");
				// Only one chapter with one stage is recorded, so the lost stage was not stored.
				SvrAdventure cleared = Assert.Single(Assert.Single(clears).stageInfo.Values);
				Assert.Equal(100101, cleared.Stage);
				Assert.Equal(1, cleared.ClearCount);
				// The star count is the (byte)3 sent with the win.
				Assert.Equal(3, cleared.Star);
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void AnAchievementIsTakenOnlyAsFarAsItsKeptCountReaches()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				LordInfo lord;
				NetConnection connection = SignIn(server, "tester", out lord);
				// achievement 1 counts the lord's levels, two a step: a new lord's one is not enough
				Response<List<SvrRewardItem>, int, int, bool> take = connection.SendOPREncrypted<List<SvrRewardItem>, int, int, bool>("sendAchievenemt", 1);
				Wait(take, 10f);
				// With the lord at level 1 the count is below the first step, so the request is
				// refused with this code.
				Assert.Equal((sbyte)ErrorCode.erroe_lackachithemt, take.ReturnCode);

				Ask<int>(connection, "sendGMChangeLordLevelOPR", 1);
				take = connection.SendOPREncrypted<List<SvrRewardItem>, int, int, bool>("sendAchievenemt", 1);
				Wait(take, 10f);
				// Result2 is the step now taken, and the step's reward is five of item 60002.
				Assert.Equal(1, take.Result2);
				SvrRewardItem reward = Assert.Single(take.Result1);
				Assert.Equal(60002, reward.Vnum);
				Assert.Equal(5, reward.Cnt);

				// a level taken back counts nothing
				Ask<int>(connection, "sendGMChangeLordLevelOPR", -1);
				// Lowering the level again leaves the kept count at 2 and the taken step at 1.
				SvrAchievement kept = Assert.Single(Ask<List<SvrAchievement>>(connection, "sendAchievementInfoOPR"));
				Assert.Equal(2, kept.Count);
				Assert.Equal(1, kept.Step);
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void AnAchievementsRewardIsTakenFromTheMissionsIntoTheInventoryOnce()
		{
			// Drives the real client UI through named taps against the started servers, then
			// restarts the client to read back what the server kept.
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
				Run.Taps.Do("OptionPopup.ShowGMMenu");
				Run.Taps.Do("GMMenu.GMUpLordLevelButton");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iLordLevel == 2));
				Run.Taps.Do("OptionPopup.HidePopup");

				// the lord's two levels reach the first step, which is listed first
				Run.Taps.Do("MainMenuLowBtnManager.ClickMissionPopup");
				AchievementElement level = EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[1];
				Run.Taps.Do("MissionRewardBtn[0].Click");
				Assert.True(TestGame.RunUntil(() => level.iRewardStep == 1));
				// 15 is the 5 the first step gives on top of the 60002 items the new lord already
				// held.
				Assert.Equal(15, EpicTales.s_Instance.GetInvenItemCount(60002));
				Assert.True(UIManager.s_Instance.m_AchievementRewardPopup.gameObject.activeSelf);

				// the next start reads the step taken back
				TestGame.StartAtMainMenu();
				Assert.Equal(1, EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[1].iRewardStep);
				Assert.Equal(15, EpicTales.s_Instance.GetInvenItemCount(60002));
			});
		}

		[Fact]
		public void AnEquipmentSoldFromAHeroIsGoneAtTheNextStart()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				Run.Taps.Do("GoodsCanvas.ClickHeroHolyPlace");
				// One 0.1-second frame lets the hero canvas open before a hero is selected on it.
				EngineHost.RunFrame(0.1f);
				UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, EpicTales.s_Instance.baseObjDic[1].heroElement);
				Run.Taps.Do("HeroPlaceMenuManager.ClickEquipMenu");
				Run.Taps.Do("HeroPlaceMenuManager.SetEquipInfo 0");
				Run.Taps.Do("HeroPlaceEquip.ClickSell");
				// A Vnum of 0 marks the first equipment slot as empty after the sale.
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.baseObjDic[1].equipSlot[0].Vnum == 0));

				TestGame.StartAtMainMenu();
				Assert.Equal(0, EpicTales.s_Instance.baseObjDic[1].equipSlot[0].Vnum);
			});
		}

		[Fact]
		public void ARequestAfterTheConnectionIsLostReachesTheFailurePath()
		{
			// No try/finally is used because stopping the server mid-test is the point.
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			Listener listener = new Listener();
			NetConnection connection = Connect(server, listener);
			server.Stop();
			TestGame.RunUntil(() => listener.disconnectReason != null);
			Assert.NotNull(listener.disconnectReason);
			Assert.False(connection.IsConnected());

			Response<bool> response = connection.SendOPREncrypted<bool>("updatePushOPR", (byte)1);
			// The short timeout suffices since the request fails locally with no answer from the
			// server; it ends with OPRErrorCode.Disconnected.
			Wait(response, 0.2f);

			Assert.False(response.IsSucceeded);
			Assert.Equal((sbyte)OPRErrorCode.Disconnected, response.ReturnCode);
		}

		[Fact]
		public void AChatMessageIsPublishedToTheRoomAndComesBackFromItsSender()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				ChatMgr chatMgr = new GameObject("NetworkTests").AddComponent<ChatMgr>();
				Response<JoinRoomData, JoinRoomData> joined = null;
				long senderId = 0;
				string message = null;
				// Only the join result and incoming messages are recorded; the other callbacks
				// ignore their input.
				chatMgr.SetConnectionDelegate(response => joined = response, reason => { }, (response, roomFull, channel) => { });
				chatMgr.SetMessageDelegate((userId, msgType, msg) => { senderId = userId; message = msg; }, msg => { }, () => { });

				// ConnectServer is a coroutine, so it runs on the ChatMgr component; the user id
				// 42 given here is what comes back as the sender.
				chatMgr.StartCoroutine(chatMgr.ConnectServer(null, "127.0.0.1", server.ChatPort, 111, 1, 0, new ChatUserInfo(42, "device", "kr", "player")));
				TestGame.RunUntil(() => joined != null);
				Assert.True(joined.IsSucceeded);
				// the lord of Grant.txt says its line to the user that joined
				TestGame.RunUntil(() => message != null);
				Assert.Equal("rival : 안녕하세요!", message);
				// Clearing the message makes the next wait hold out for a new one, not the
				// greeting.
				message = null;

				// PublishMessage returns true once the message is sent, and the room delivers it
				// back to its sender.
				Assert.True(chatMgr.PublishMessage(eChatType.Normal, "player : hello"));
				TestGame.RunUntil(() => message != null);
				Assert.Equal(42, senderId);
				Assert.Equal("player : hello", message);
			}
			finally
			{
				server.Stop();
			}
		}
	}
}
