using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using GuildSystem;
using Lidgren.Network;
using Locus.NetMessage;
using PostSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SocialTests
	{
		class Listener : INetListener
		{
			public bool connected;
			public void OnConnected() { connected = true; }
			public void OnDisconnected(string reason) { }
		}

		static NetConnection Connect(GameServer.Server server)
		{
			Listener listener = new Listener();
			ClientPeer client = new GameObject("SocialTests").AddComponent<ClientPeer>();
			client.StartPeer(new NetPeerConfiguration("MyApp"));
			NetConnection connection = client.ConnectToServer(listener, "device", "127.0.0.1", server.GamePort, "hi there");
			Assert.True(TestGame.RunUntil(() => listener.connected));
			return connection;
		}

		static void Wait(ResponseBase response)
		{
			System.Collections.IEnumerator wait = response.WaitUntilDone(10f);
			Assert.True(TestGame.RunUntil(() => !wait.MoveNext()));
		}

		// a link signed in as a new lord of that name, made as the client makes one
		static NetConnection SignIn(GameServer.Server server, string name, out long id)
		{
			NetConnection connection = Connect(server);
			UserInfo user = new UserInfo(0, name + "-device", "kr", "poo123", 3, name + "-device");
			Response<LordInfo, string, float, byte, byte> made = connection.SendOPREncrypted<LordInfo, string, float, byte, byte>("createLordInfoOPR", user, name, 0L);
			Wait(made);
			id = made.Result1.Id;
			return connection;
		}

		// the manager's Awake keeps the first one as its s_Instance
		static void Manager<T>() where T : MonoBehaviour
		{
			new GameObject("SocialTests").AddComponent<T>();
		}

		// the player's part, with the server stand-ins up (holding the lord firstLord, if named): a new lord "tester",
		// then the next start to the main menu (the first tutorial line tapped away); then the job
		static void Play(Action<GameServer.Server> job, string firstLord = null)
		{
			TestGame.WithServers(server =>
			{
				long firstId;
				if (firstLord != null)
					SignIn(server, firstLord, out firstId);
				TestGame.NewLordAtMainMenu();
				job(server);
			});
		}

		// the GM menu opens the stages up to act 3's sixth (the gate of the guild, the arena and the friends) and
		// raises the lord to level 10 (the guild's)
		static void OpenTheSocialMenus()
		{
			TestGame.OpenStages(3, 6);
			while (EpicTales.s_Instance.m_iLordLevel < 10)
			{
				int level = EpicTales.s_Instance.m_iLordLevel;
				Run.Taps.Do("GMMenu.GMUpLordLevelButton");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iLordLevel > level));
			}
			Run.Taps.Do("UIManager.HidePopup OptionPopup");
		}

		static T[] Shown<T>(Component under) where T : Component
		{
			return under.GetComponentsInChildren<T>(false);
		}

		// a guild made in the guild menu by the lord, its info shown with the maker as its one member
		static AllianceMenu MakeAGuild()
		{
			OpenTheSocialMenus();
			Run.Taps.Do("MainMenuLowBtnManager.ClickAllianceMenu");
			AllianceMenu menu = UIManager.s_Instance.m_AllianceMenu;
			Run.Taps.Do("AllianceMenu.ChangeAllianceMenuButton 1");
			menu.createAlliaceMenu.allianceInputField.text = "guild1";
			menu.createAlliaceMenu.joinLevelInputField.text = "1";
			Run.Taps.Do("CreateAllianceMenu.CreateAlliance");
			Assert.True(TestGame.RunUntil(() => menu.allianceInfoMenu != null && Shown<AllianceInfoPeopleCell>(menu.allianceInfoMenu).Length == 1));
			return menu;
		}

		[Fact]
		public void AGuildMadeInItsMenuKeepsTheMenuOpenAndItsMasterChangesItsJoinLevel()
		{
			Play(server =>
			{
				// the guild's info with its member list: the maker, seen as its master, on this machine's clock
				AllianceMenu menu = MakeAGuild();
				for (int i = 0; i < 10; i++)
					EngineHost.RunFrame(0.1f);
				Assert.True(menu.allianceInfoMenu.gameObject.activeInHierarchy);
				Assert.Equal("tester", menu.allianceInfoMenu.masterNameText.text);
				// the founding took the fee the client checks and shows (200,000 of the new lord's 1,000,000 gold)
				Assert.Equal(800000, EpicTales.s_Instance.m_iGold);
				Assert.True(Math.Abs((GuildMgr.s_Instance.ServerTime - DateTime.UtcNow).TotalMinutes) < 1);
				// its mana spring open for the day
				Assert.Equal(Translation.GetStr(10132), menu.allianceInfoMenu.manaJoinInfoText.text);

				// the master's administration tab: the join level changed
				Assert.True(menu.menuButtonList[(int)AllianceMenuKind_E.Admin].gameObject.activeSelf);
				Run.Taps.Do("AllianceMenu.ChangeAllianceMenuButton 5");
				Assert.True(TestGame.RunUntil(() => menu.adminMenu.limitLevelText.text == "1"));
				Run.Taps.Do("AllianceAdministrationMenu.ClickChangeLevelBtn");
				UIManager.s_Instance.m_GuildChangeLevelPopup.inputField.text = "5";
				Run.Taps.Do("GuildChangeLevelPopup.ClickChangeBtn");
				Assert.True(TestGame.RunUntil(() => menu.adminMenu.limitLevelText.text == "5"));
			});
		}

		[Fact]
		public void TheStartingMailIsTakenFromTheMailMenuIntoTheInventory()
		{
			Play(server =>
			{
				Run.Taps.Do("GoodsCanvas.ClickMailPopup");
				MailMenu menu = UIManager.s_Instance.m_MailMenu;
				Assert.True(TestGame.RunUntil(() => Shown<MailCell>(menu).Length == 1));
				Assert.Equal(0, EpicTales.s_Instance.GetInvenItemCount(60004));
				Run.Taps.Do("MailCell.Click");
				// its form's title (formListElementDic 1)
				Assert.Equal("선물", UIManager.s_Instance.m_MailDetailPopup.mt_Title.text);
				Assert.Equal("선물이 도착했습니다.", UIManager.s_Instance.m_MailDetailPopup.mt_Body.text);
				Run.Taps.Do("MailDetailPopup.GetMail");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60004) == 5));
				Assert.True(UIManager.s_Instance.m_AchievementRewardPopup.gameObject.activeSelf);
			});
		}

		[Fact]
		public void TheArenaListsTheOtherLordRankedAboveAsItsOpponentAndTheRankingListsBoth()
		{
			Play(server =>
			{
				OpenTheSocialMenus();
				Run.Taps.Do("MainMenuLowBtnManager.ClickHeroMatch");
				ArenaMenu menu = UIManager.s_Instance.m_ArenaMenu;
				Assert.True(TestGame.RunUntil(() => menu.battlePartnerStore[0].gameObject.activeSelf && menu.battlePartnerStore[0].partnerNameText.text == "rival"));
				Assert.Equal("1", menu.battlePartnerStore[0].rankingText.text);
				// its team's power: its five heroes' at their first level, by the game's formula
				Assert.Equal("906", menu.battlePartnerStore[0].battlePowerText.text);

				Run.Taps.Do("ArenaMenu.ShowBattleRanking");
				RankingListPopup ranking = UIManager.s_Instance.m_RankingListPoup;
				Assert.True(TestGame.RunUntil(() => Shown<ArenaRankerCell>(ranking).Length == 3));
				ArenaRankerCell[] rankers = Shown<ArenaRankerCell>(ranking);
				Assert.Equal("rival", rankers[0].rankerNickname.text);
				Assert.Equal("3", rankers[2].rank.text);
				Assert.Equal("tester", rankers[2].rankerNickname.text);
			});
		}

		[Fact]
		public void TheOtherLordsRequestIsAcceptedInTheFriendsMenuAndItIsListed()
		{
			Play(server =>
			{
				OpenTheSocialMenus();
				CooperativeMemberMenu friends = AcceptARequest(0);
				Assert.Equal("rival", Shown<CooperativeMemberCell>(friends)[0].nameText.text);

				// a gift sent to it adds a friend point, kept for the next start
				Run.Taps.Do("CooperativeMemberCell.ClickSupport");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iFriendShip == 1));
				TestGame.StartAtMainMenu();
				Assert.Equal(1, EpicTales.s_Instance.m_iFriendShip);
			});
		}

		[Fact]
		public void AManaSpringCheckInFillsTheGaugeAndASecondTheSameDayIsRefused()
		{
			Play(server =>
			{
				AllianceMenu menu = MakeAGuild();

				Run.Taps.Do("AllianceInfoMenu.ClickManaSpringBtn");
				Assert.True(TestGame.RunUntil(() => menu.manaSpringPopup != null && menu.manaSpringPopup.giveManaButton.activeSelf));
				Assert.EndsWith(" 0/30", menu.manaSpringPopup.manaGaugeText.text);
				Run.Taps.Do("ManaSpringMenu.ClickGiveManaButton");
				Assert.True(TestGame.RunUntil(() => menu.myGuildRecv.AttendCount == 1));
				Assert.EndsWith(" 1/30", menu.manaSpringPopup.manaGaugeText.text);
				// the guild chat tells of the gift
				ChatConnObj chat = EpicTales.s_Instance.chatCanvas.chatConn;
				Assert.True(TestGame.RunUntil(() => chat.ChatTextCount > 0 && chat.GetMsgElement(chat.ChatTextCount - 1).msg == "tester님이 마나의 샘에 마나를 바쳤습니다."));

				// the second check-in of the day: the code's own check shows its notice, and the count stays
				Run.Taps.Do("ManaSpringMenu.ClickGiveManaButton");
				Assert.True(UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf);
				for (int i = 0; i < 10; i++)
					EngineHost.RunFrame(0.1f);
				Assert.Equal(1, menu.myGuildRecv.AttendCount);
			});
		}

		[Fact]
		public void AFriendFoundByNameInTheFriendsMenuIsAskedAndTheOtherLordSeesIt()
		{
			Play(server =>
			{
				long otherId;
				NetConnection other = SignIn(server, "other", out otherId);
				OpenTheSocialMenus();
				Run.Taps.Do("MainMenuLowBtnManager.ClickCooperativeMenu");
				Run.Taps.Do("CooperativeMenu.ClickMenuBtn 1");
				RecruitmentMenu menu = UIManager.s_Instance.m_CooperativeMenu.recruitmentMenu;
				menu.inputField.text = "other";
				Run.Taps.Do("RecruitmentMenu.InsertFriendName");
				Assert.True(TestGame.RunUntil(() => Shown<CooperativeRecruitmentCell>(menu.recommendScroll).Length == 1));
				// the found lord's row comes after the other lords of Grant.txt's requests
				Run.Taps.Do("CooperativeRecruitmentCell[2].ClickRequest");
				// the asked lord leaves the list once the request is answered; the other lord sees it
				Assert.True(TestGame.RunUntil(() => Shown<CooperativeRecruitmentCell>(menu.recommendScroll).Length == 0));
				Response<List<FriendSystem.ReqFriend>, DateTime, eSyncReqType> requests = other.SendOPREncrypted<List<FriendSystem.ReqFriend>, DateTime, eSyncReqType>("reqFriendSyncOPR", eSyncReqType.AllSync);
				Wait(requests);
				Assert.Contains(requests.Result1, x => x.fName == "tester");
			});
		}

		[Fact]
		public void AChatLineTypedInTheChatWindowComesBackFromTheChannel()
		{
			Play(server =>
			{
				// the chat window, once its canvas has started and the chat server has put the user in the channel (its
				// notice line)
				ChatCanvas chat = EpicTales.s_Instance.chatCanvas;
				Assert.True(TestGame.RunUntil(() => chat.chatConn != null && chat.chatConn.ChatTextCount > 0));
				// closed, the window shows neither its lines nor its channel
				Assert.False(chat.textScroller.gameObject.activeInHierarchy);
				Assert.False(chat.channelInputField.gameObject.activeInHierarchy);
				Run.Taps.Do("GoodsCanvas.ClickShowChatWindow");
				chat.bodyInputField.text = "hello channel";
				Run.Taps.Do("ChatCanvas.SendTestText");
				Assert.True(TestGame.RunUntil(() => Array.Exists(Shown<ChatTextCell>(chat.textScroller), x => x.msgText.text == "hello channel")));
			});
		}

		[Fact]
		public void TheStartingMailIsSyncedAndTakenOnce()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				Manager<PostMgr>();
				long id;
				PostMgr.SetNetConnection(SignIn(server, "player", out id));
				int postCnt = -1;
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.getSyncInfoPostOPR((code, postSync, cnt) => postCnt = cnt));
				Assert.True(TestGame.RunUntil(() => postCnt != -1));
				Assert.Equal(1, postCnt);

				List<Post> synced = null;
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.postSyncOPR(eSyncReqType.AllSync, (code, list, updateCnt, deleteCnt) => synced = list));
				Assert.True(TestGame.RunUntil(() => synced != null));
				Assert.Single(synced);
				Assert.True(PostMgr.s_Instance.GetRemainTime(synced[0].endTime) > TimeSpan.FromDays(6));

				sbyte takeCode = -1;
				Post taken = null;
				List<SvrRewardItem> items = null;
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.takePostOPR(synced[0].postNo, (code, post, list, itemList) => { takeCode = code; taken = post; items = itemList; }));
				Assert.True(TestGame.RunUntil(() => takeCode != -1));
				Assert.Equal(0, takeCode);
				Assert.True(taken.bTakeAttach);
				Assert.Equal(60004, items[0].Vnum);
				Assert.Equal(5, items[0].Cnt);

				// a second take is refused, and the refusal reaches the callback without a mail
				takeCode = -1;
				taken = new Post();
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.takePostOPR(synced[0].postNo, (code, post, list, itemList) => { takeCode = code; taken = post; }));
				Assert.True(TestGame.RunUntil(() => takeCode != -1));
				Assert.Equal((sbyte)PostRetCode_E.Already_Get_Post, takeCode);
				Assert.Null(taken);
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void ABoardPostIsInsertedAndListedAndTheSameTextAgainIsRefused()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			GameServer.BoardServer server = new GameServer.BoardServer(port);
			server.Start();
			try
			{
				Manager<BoardMgr>();
				BoardMgr boardMgr = BoardMgr.s_Instance;
				string url = "http://127.0.0.1:" + port;

				BoardErrorCode insertCode = BoardErrorCode.None;
				Board inserted = null;
				boardMgr.StartCoroutine(boardMgr.insertBoardOPR(1, "notimplement", url, 5, 42, "player", "hello guild", (code, board) => { insertCode = code; inserted = board; }));
				Assert.True(TestGame.RunUntil(() => insertCode != BoardErrorCode.None));
				Assert.Equal(BoardErrorCode.Ok, insertCode);

				List<Board> listed = null;
				boardMgr.StartCoroutine(boardMgr.boardSyncOPR(1, "notimplement", url, 0, 5, false, 10, (code, recomList, boardList) => listed = boardList));
				Assert.True(TestGame.RunUntil(() => listed != null));
				Assert.Single(listed);
				Assert.Equal(inserted.serNo, listed[0].serNo);
				Assert.Equal("hello guild", listed[0].body);
				Assert.Equal(42, listed[0].id);

				// the same text again within 10 seconds is refused
				insertCode = BoardErrorCode.None;
				boardMgr.StartCoroutine(boardMgr.insertBoardOPR(1, "notimplement", url, 5, 42, "player", "hello guild", (code, board) => { insertCode = code; inserted = board; }));
				Assert.True(TestGame.RunUntil(() => insertCode != BoardErrorCode.None));
				Assert.Equal(BoardErrorCode.Duplicate, insertCode);
				Assert.Null(inserted);
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void AGuildsMakerIsItsMasterAndAMemberThatLeavesHasNoGuild()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				Manager<GuildMgr>();
				long masterId, playerId;
				NetConnection master = SignIn(server, "master", out masterId);
				NetConnection player = SignIn(server, "player", out playerId);

				Guild created = null;
				GuildMgr.SetNetConnection(master);
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.createGuildOPR("guild1", 2, true, 1, (code, guild, gold) => created = guild));
				Assert.True(TestGame.RunUntil(() => created != null));
				Assert.Equal(masterId, created.MasterId);

				sbyte joinCode = -1;
				bool autoJoined = false;
				GuildMgr.SetNetConnection(player);
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.requestJoinGuildOPR(created.GId, (code, joined) => { joinCode = code; autoJoined = joined; }));
				Assert.True(TestGame.RunUntil(() => joinCode != -1));
				Assert.Equal(0, joinCode);
				Assert.True(autoJoined);

				// the member sees the maker as the master, the members by their lords' ids and names, and the clock
				Guild mine = null;
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR((code, guild) => mine = guild));
				Assert.True(TestGame.RunUntil(() => mine != null));
				Assert.Equal(masterId, mine.MasterId);
				Assert.True(Math.Abs((GuildMgr.s_Instance.ServerTime - DateTime.UtcNow).TotalMinutes) < 1);
				List<GuildUserInfo> members = null;
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.getGuildMemberOPR(mine.GId, (code, list) => members = list));
				Assert.True(TestGame.RunUntil(() => members != null));
				Assert.Equal("master", members.Find(x => x.Id == masterId).PlayerName);
				Assert.Equal("player", members.Find(x => x.Id == playerId).PlayerName);
				// the list read, the maker's guild name is still its guild's
				Response<FriendSystem.ReqFriend> maker = player.SendOPREncrypted<FriendSystem.ReqFriend>("sendSearchFriendInfoOPR", "master");
				Wait(maker);
				Assert.Equal("guild1", maker.Result.GName);

				sbyte leaveCode = -1;
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.leaveGuildOPR(created.GId, code => leaveCode = code));
				Assert.True(TestGame.RunUntil(() => leaveCode != -1));
				Assert.Equal(0, leaveCode);

				// after leaving, my guild is answered as no guild, and the cached guild goes
				sbyte mineCode = -1;
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR((code, guild) => { mineCode = code; mine = guild; }));
				Assert.True(TestGame.RunUntil(() => mineCode != -1));
				Assert.Equal((sbyte)GuildErrorCode.NOT_EXIST_GUILD, mineCode);
				Assert.Null(mine);
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void AFriendRequestIsSeenByTheOtherLordAndAnUnknownNameIsNotFound()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				Manager<FriendMgr>();
				long askerId, otherId;
				NetConnection asker = SignIn(server, "asker", out askerId);
				NetConnection other = SignIn(server, "other", out otherId);

				Response<FriendSystem.ReqFriend> unknown = asker.SendOPREncrypted<FriendSystem.ReqFriend>("sendSearchFriendInfoOPR", "nobody");
				Wait(unknown);
				Assert.Equal((sbyte)FriendSystem.FriendErrorCode.NotExist, unknown.ReturnCode);
				Response<FriendSystem.ReqFriend> found = asker.SendOPREncrypted<FriendSystem.ReqFriend>("sendSearchFriendInfoOPR", "other");
				Wait(found);
				Assert.Equal(otherId, found.Result.fId);

				sbyte requestCode = -1;
				FriendMgr.SetNetConnection(asker);
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.requestFriendOPR(found.Result.fId, code => requestCode = code));
				Assert.True(TestGame.RunUntil(() => requestCode != -1));
				Assert.Equal(0, requestCode);

				List<FriendSystem.ReqFriend> requests = null;
				FriendMgr.SetNetConnection(other);
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.reqFriendSyncOPR(eSyncReqType.AllSync, (code, list, count) => requests = list));
				Assert.True(TestGame.RunUntil(() => requests != null));
				Assert.Equal("asker", requests.Find(x => x.fId == askerId).fName);

				FriendSystem.MyFriend accepted = null;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.acceptFriendOPR(askerId, (code, friend, reqList, friendList) => accepted = friend));
				Assert.True(TestGame.RunUntil(() => accepted != null));
				Assert.Equal(askerId, accepted.fId);
				Assert.DoesNotContain(requests, x => x.fId == askerId);
			}
			finally
			{
				server.Stop();
			}
		}
	

		// The Golden Island's rankings from the kept lords and guilds: the ready popup's guild ranking lists the guild
		// made, and at the popup's next opening its guild tab keeps the lord's rank (third, below the other lords) and
		// the day's plays; last week's ranking lists the lords, then the guilds.
		[Fact]
		public void TheGoldenIslandRankingsListTheKeptLordsAndGuild()
		{
			Play(server =>
			{
				MakeAGuild();
				TestGame.OpenStages(6, 6);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapBtnManager.ClickGoldenIslandBtn");

				Run.Taps.Do("GoldenIslandMenu.ClickBattleReady");
				GoldenIslandReadyPopup ready = UIManager.s_Instance.m_GoldenIslandReadyPopup;
				Assert.True(TestGame.RunUntil(() => ready.MyLeagueLayout.gameObject.activeSelf));
				Run.Taps.Do("GoldenIslandLeagueLayout.ToggleGuildRank");
				Assert.True(TestGame.RunUntil(() => Shown<GoldenIslandRankCell>(ready).Length == 2));
				Assert.Contains(Shown<GoldenIslandRankCell>(ready), x => x.rankerNickname.text == "guild1");
				Run.Taps.Do("GoldenIslandReadyPopup.HidePopup");
				EpicTales.s_Instance.m_goldenIslandLeagueRank = 0;
				Run.Taps.Do("GoldenIslandMenu.ClickBattleReady");
				Assert.True(TestGame.RunUntil(() => ready.MyLeagueLayout.gameObject.activeSelf));
				Assert.Equal(3, EpicTales.s_Instance.m_goldenIslandLeagueRank);
				Assert.Equal("3/3", ready.MyLeagueLayout.todayChallenge.text);
				Run.Taps.Do("GoldenIslandReadyPopup.HidePopup");

				Run.Taps.Do("GoldenIslandMenu.ClickBeforeRanking");
				GoldenIslandBeforeRankingPopup before = UIManager.s_Instance.m_GoldenIslandBeforeRankingPopup;
				Assert.True(TestGame.RunUntil(() => Shown<GoldenIslandRankCell>(before).Length == 3));
				Assert.Equal("rival", Shown<GoldenIslandRankCell>(before)[0].rankerNickname.text);
				Assert.Equal("tester", Shown<GoldenIslandRankCell>(before)[2].rankerNickname.text);
				Run.Taps.Do("GoldenIslandBeforeRankingPopup.ToggleGuildBtn");
				Assert.True(TestGame.RunUntil(() => Shown<GoldenIslandRankCell>(before).Length == 2));
				Assert.Contains(Shown<GoldenIslandRankCell>(before), x => x.rankerNickname.text == "guild1");
			});
		}

		// the other lord's request accepted in the friends menu, its row listed
		static CooperativeMemberMenu AcceptTheOtherLord()
		{
			TestGame.OpenStages(3, 6);
			Run.Taps.Do("UIManager.HidePopup OptionPopup");
			return AcceptARequest(0);
		}

		// a Grant lord's friend request (row 0 rival's, 1 seeker's) accepted in the friends menu, its row listed
		static CooperativeMemberMenu AcceptARequest(int row)
		{
			Run.Taps.Do("MainMenuLowBtnManager.ClickCooperativeMenu");
			Run.Taps.Do("CooperativeMenu.ClickMenuBtn 1");
			RecruitmentMenu requests = UIManager.s_Instance.m_CooperativeMenu.recruitmentMenu;
			Assert.True(TestGame.RunUntil(() => Shown<CooperativeRecruitmentCell>(requests.receiveScroll).Length == 2));
			Run.Taps.Do("CooperativeRecruitmentCell[" + row + "].ClickAccept");
			Assert.True(TestGame.RunUntil(() => Shown<CooperativeRecruitmentCell>(requests.receiveScroll).Length == 1));
			Run.Taps.Do("CooperativeMenu.ClickMenuBtn 0");
			CooperativeMemberMenu friends = UIManager.s_Instance.m_CooperativeMenu.cooperativeMemberMenu;
			Assert.True(TestGame.RunUntil(() => Shown<CooperativeMemberCell>(friends).Length == 1));
			return friends;
		}

		// The other lord of Grant.txt, once a friend, has sent a gift: its row shows it, and take-all takes it (a friend
		// point). A gift sent to it then waits for the daily reset: its button off, with the countdown, and send-all
		// skips it; the points are kept for the next start.
		[Fact]
		public void TheOtherLordsGiftIsTakenAndAGiftSentToItWaitsForTheDailyReset()
		{
			Play(server =>
			{
				CooperativeMemberMenu friends = AcceptTheOtherLord();
				CooperativeMemberCell cell = Shown<CooperativeMemberCell>(friends)[0];
				Assert.True(cell.laborAcceptBG.gameObject.activeSelf);
				Run.Taps.Do("CooperativeMemberMenu.GetAllItem");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iFriendShip == 1 && !cell.laborAcceptBG.gameObject.activeSelf));

				Run.Taps.Do("CooperativeMemberCell.ClickSupport");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_iFriendShip == 2));
				EngineHost.RunFrame(0.1f);
				Assert.False(cell.laborSendBtn.interactable);
				Assert.True(cell.laborSendTimeText.gameObject.activeSelf);
				Assert.Equal(EpicTales.s_Instance.RemainTimeToString((int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds), cell.laborSendTimeText.text);
				Run.Taps.Do("CooperativeMemberMenu.SendAllSupport");
				for (int i = 0; i < 10; i++)
					EngineHost.RunFrame(0.1f);
				Assert.Equal(2, EpicTales.s_Instance.m_iFriendShip);

				TestGame.StartAtMainMenu();
				Assert.Equal(2, EpicTales.s_Instance.m_iFriendShip);
			});
		}

		// A friend deleted in the friends menu leaves the list, and the day's deletions count it (of ten).
		[Fact]
		public void AFriendIsDeletedAndTheDaysDeletionsCountIt()
		{
			Play(server =>
			{
				CooperativeMemberMenu friends = AcceptTheOtherLord();
				Assert.Equal(Translation.GetStr(4107) + " 0/10", friends.deleteFriendCntText.text);
				Run.Taps.Do("CooperativeMemberCell.ClickDel");
				Run.Taps.Do("ChoosePopup.ClickOK");
				Assert.True(TestGame.RunUntil(() => Shown<CooperativeMemberCell>(friends).Length == 0));
				Assert.Equal("0/50", friends.friendCntText.text);
				Assert.Equal(Translation.GetStr(4107) + " 1/10", friends.deleteFriendCntText.text);
			});
		}

		// The chat window shows its channel's label; changed to channel 2, the other lord of Grant.txt says its line
		// there, whose user popup opens on a tap and asks the lord as a friend (the notice worded for it). A tap on the
		// lord's own line opens nothing. Closed, the popup hides its labels with it.
		[Fact]
		public void TheOtherLordsChatLineOpensItsUserPopupAndAsksItAsAFriend()
		{
			Play(server =>
			{
				ChatCanvas chat = EpicTales.s_Instance.chatCanvas;
				Assert.True(TestGame.RunUntil(() => chat.chatConn != null && chat.chatConn.ChatTextCount > 0));
				Run.Taps.Do("GoodsCanvas.ClickShowChatWindow");
				Assert.Equal("채널 1", chat.ChannelLabel[0].text);
				Assert.True(chat.ChannelLabel[0].gameObject.activeInHierarchy);
				Run.Taps.Do("ChatCanvas.ShowChangeChanel");
				chat.channelInputField.text = "2";
				Run.Taps.Do("ChatCanvas.InputChangeChannel");
				Assert.True(TestGame.RunUntil(() => Array.Exists(Shown<ChatTextCell>(chat.textScroller), x => x.msgText.text == "안녕하세요!")));
				Assert.Equal("채널 2", chat.ChannelLabel[0].text);

				chat.bodyInputField.text = "hello";
				Run.Taps.Do("ChatCanvas.SendTestText");
				Assert.True(TestGame.RunUntil(() => Array.Exists(Shown<ChatTextCell>(chat.textScroller), x => x.msgText.text == "hello")));
				Array.Find(Shown<ChatTextCell>(chat.textScroller), x => x.msgText.text == "hello").OnClickID();
				for (int i = 0; i < 10; i++)
					EngineHost.RunFrame(0.1f);
				Assert.False(chat.focusUserPopup.activeSelf);

				Array.Find(Shown<ChatTextCell>(chat.textScroller), x => x.msgText.text == "안녕하세요!").OnClickID();
				Assert.True(TestGame.RunUntil(() => chat.focusUserPopup.activeSelf));
				Assert.Equal("rival", chat.focusUserNickname.text);
				Run.Taps.Do("ChatCanvas.RequireMakeFriendMessage");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_NoticePopup != null && UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf));
				Assert.Equal("친구 요청을 보냈습니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				Run.Taps.Do("ChatCanvas.HideFocusUserPopup");
				Assert.False(chat.focusUserNickname.gameObject.activeInHierarchy);
			});
		}

		// The arena ranking's first ranker, the other lord of Grant.txt, opens its team's detail: a cell for each of
		// its five heroes.
		[Fact]
		public void ARankersTeamDetailShowsItsFiveHeroes()
		{
			Play(server =>
			{
				TestGame.OpenStages(3, 6);
				Run.Taps.Do("UIManager.HidePopup OptionPopup");
				Run.Taps.Do("MainMenuLowBtnManager.ClickHeroMatch");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_ArenaMenu != null && UIManager.s_Instance.m_ArenaMenu.gameObject.activeSelf));
				Run.Taps.Do("ArenaMenu.ShowBattleRanking");
				RankingListPopup ranking = UIManager.s_Instance.m_RankingListPoup;
				Assert.True(TestGame.RunUntil(() => Shown<ArenaRankerCell>(ranking).Length == 3));
				Run.Taps.Do("ArenaRankerCell[0].ShowDetailPartyInfo");
				Assert.True(ranking.detailInfoToolTip.activeSelf);
				ArenaEnemyCell[] cells = Shown<ArenaEnemyCell>(ranking);
				Assert.Equal(5, cells.Length);
				Assert.All(cells, x => Assert.Equal("1", x.gradeText.text));
			});
		}

		// The friend requests' and gifts' rules the friends menu rests on: a new lord may delete ten friends today,
		// until the daily reset; the other lord's gift is there once it is a friend, taken once (a second take refused);
		// a gift sent waits for the daily reset; a friend deleted counts one deletion, and a lord no longer a friend
		// can't be deleted again.
		[Fact]
		public void TheFriendsDeletionsAndGiftsFollowTheDailyReset()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				Manager<FriendMgr>();
				long id;
				FriendMgr.SetNetConnection(SignIn(server, "player", out id));
				short deletions = -1;
				TimeSpan reset = TimeSpan.Zero;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.myFriendSyncOPR(eSyncReqType.AllSync, (code, list, count, remain, updated) => { deletions = count; reset = remain; }));
				Assert.True(TestGame.RunUntil(() => deletions != -1));
				Assert.Equal(Const.c_iMaxDeleteFriendCount, deletions);
				Assert.True(Math.Abs((reset - (DateTime.Today.AddDays(1) - DateTime.Now)).TotalMinutes) < 1);

				List<FriendSystem.ReqFriend> requests = null;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.reqFriendSyncOPR(eSyncReqType.AllSync, (code, list, count) => requests = list));
				Assert.True(TestGame.RunUntil(() => requests != null));
				long rival = requests[0].fId;
				FriendSystem.MyFriend accepted = null;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.acceptFriendOPR(rival, (code, friend, reqList, friendList) => accepted = friend));
				Assert.True(TestGame.RunUntil(() => accepted != null));
				List<FriendSystem.FriendGift> gifts = null;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.friendGiftSyncOPR(eSyncReqType.AllSync, (code, list, count) => gifts = list));
				Assert.True(TestGame.RunUntil(() => gifts != null));
				Assert.Equal(rival, Assert.Single(gifts).fId);
				sbyte takeCode = -1;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.takeGiftOPR(rival, (code, gift, list) => takeCode = code));
				Assert.True(TestGame.RunUntil(() => takeCode != -1));
				Assert.Equal(0, takeCode);
				takeCode = -1;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.takeGiftOPR(rival, (code, gift, list) => takeCode = code));
				Assert.True(TestGame.RunUntil(() => takeCode != -1));
				Assert.Equal((sbyte)FriendSystem.FriendErrorCode.NotExistGift, takeCode);

				FriendSystem.MyFriend sent = null;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.sendGiftOPR(rival, 10, (code, friend) => sent = friend));
				Assert.True(TestGame.RunUntil(() => sent != null));
				Assert.True(Math.Abs((FriendMgr.s_Instance.GetRemainTime(sent.sendTime) - (DateTime.Today.AddDays(1) - DateTime.Now)).TotalMinutes) < 1);

				deletions = -1;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.deleteFriendOPR(rival, (code, friend, count, remain, list) => deletions = count));
				Assert.True(TestGame.RunUntil(() => deletions != -1));
				Assert.Equal(Const.c_iMaxDeleteFriendCount - 1, deletions);
				sbyte deleteCode = -1;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.deleteFriendOPR(rival, (code, friend, count, remain, list) => deleteCode = code));
				Assert.True(TestGame.RunUntil(() => deleteCode != -1));
				Assert.Equal((sbyte)FriendSystem.FriendErrorCode.NotFriend, deleteCode);
			}
			finally
			{
				server.Stop();
			}
		}

		// the guild menu of a lord without a guild: its recommended list holds the other lord's guild
		static AllianceListMenu TheGuildList()
		{
			OpenTheSocialMenus();
			Run.Taps.Do("MainMenuLowBtnManager.ClickAllianceMenu");
			AllianceListMenu list = UIManager.s_Instance.m_AllianceMenu.allianceListMenu;
			Assert.True(TestGame.RunUntil(() => Shown<AllianceCell>(list).Length == 1));
			return list;
		}

		[Fact]
		public void ALordWithoutAGuildFindsTheOtherLordsGuildByNameAsksToJoinAndWithdrawsTheRequest()
		{
			Play(server =>
			{
				AllianceListMenu list = TheGuildList();
				list.searchGuildInputField.text = "keepers";
				Run.Taps.Do("AllianceListMenu.InsertGuildName");
				Assert.True(TestGame.RunUntil(() => Shown<AllianceCell>(list).Length == 1 && Shown<AllianceCell>(list)[0].allianceNameText.text == "keepers"));
				Assert.Equal("rival", Shown<AllianceCell>(list)[0].masterNameText.text);
				// it asks approval: the request is listed and the guild leaves the recommended list
				Run.Taps.Do("AllianceCell.ClickRequestButton");
				Assert.True(TestGame.RunUntil(() => Shown<RequestAllianceCell>(list).Length == 1 && Shown<AllianceCell>(list).Length == 0));
				Run.Taps.Do("RequestAllianceCell.DeleteRequestAllainceCell");
				Assert.True(TestGame.RunUntil(() => Shown<RequestAllianceCell>(list).Length == 0 && Shown<AllianceCell>(list).Length == 1));
			});
		}

		[Fact]
		public void TheOtherLordsRequestToANewGuildIsAcceptedItIsHandedTheGuildAndTheMakerLeaves()
		{
			Play(server =>
			{
				AllianceMenu menu = MakeAGuild();
				// seeker, the asker, made a friend while it holds no guild
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				CooperativeMemberMenu friends = AcceptARequest(1);
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("MainMenuLowBtnManager.ClickAllianceMenu");
				Run.Taps.Do("AllianceMenu.ChangeAllianceMenuButton 5");
				Assert.True(TestGame.RunUntil(() => Shown<RequestAlliancePeopleCell>(menu.adminMenu).Length == 1));
				Run.Taps.Do("RequestAlliancePeopleCell.AcceptRequest");
				Assert.True(TestGame.RunUntil(() => Shown<RequestAlliancePeopleCell>(menu.adminMenu).Length == 0));

				Run.Taps.Do("AllianceAdministrationMenu.ShowGiveAllianceReaderPopup");
				GiveGuildReaderPopup give = UIManager.s_Instance.m_GiveGuildReaderPopup;
				Assert.True(TestGame.RunUntil(() => Shown<GiveGuildReaderCell>(give).Length == 1));
				Assert.Equal("seeker", Shown<GiveGuildReaderCell>(give)[0].nameText.text);
				Run.Taps.Do("GiveGuildReaderCell.ClickGiveBtn");
				Run.Taps.Do("GiveGuildReaderPopup.GiveMaster");
				Assert.True(TestGame.RunUntil(() => menu.allianceInfoMenu.gameObject.activeInHierarchy && menu.allianceInfoMenu.masterNameText.text == "seeker"));

				// a plain member now, the maker leaves: the list holds both guilds
				Run.Taps.Do("AllianceInfoMenu.ClickWithdrawalBtn");
				Run.Taps.Do("GuildWithdrawalPopup.ClickOK");
				Assert.True(TestGame.RunUntil(() => menu.allianceListMenu != null && Shown<AllianceCell>(menu.allianceListMenu).Length == 2));
				// the friend list shows seeker with the guild it holds now
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("MainMenuLowBtnManager.ClickCooperativeMenu");
				Run.Taps.Do("CooperativeMenu.ClickMenuBtn 0");
				Assert.True(TestGame.RunUntil(() => Shown<CooperativeMemberCell>(friends).Length == 1 && Shown<CooperativeMemberCell>(friends)[0].clanText.text == "길드 : guild1"));
				Assert.Equal("seeker", Shown<CooperativeMemberCell>(friends)[0].nameText.text);
			});
		}

		[Fact]
		public void ANewGuildsDinnerOpensWithItsPointsAndItsMasterJoinsItOnceForItsReward()
		{
			Play(server =>
			{
				AllianceMenu menu = MakeAGuild();
				Run.Taps.Do("AllianceMenu.ChangeAllianceMenuButton 5");
				Assert.True(TestGame.RunUntil(() => menu.adminMenu.alliancePointText.text == "30,000"));
				Run.Taps.Do("AllianceAdministrationMenu.ShowAllianceDiningPopup");
				GuildDinnerPopup popup = UIManager.s_Instance.m_GuildDinnerPopup;
				// a reward cell for each guildMeetingRewardList entry
				Assert.Equal(new int[] { 60001, 60002 }, Array.ConvertAll(popup.rewardItemList, x => x.itemVNum));
				Run.Taps.Do("GuildDinnerPopup.ClickStartDinner");
				Assert.True(TestGame.RunUntil(() => menu.adminMenu.alliancePointText.text == "0"));

				Run.Taps.Do("AllianceMenu.ChangeAllianceMenuButton 2");
				Assert.True(TestGame.RunUntil(() => menu.allianceInfoMenu.dinnerJoinInfoText.text == Translation.GetStr(10132)));
				Run.Taps.Do("AllianceInfoMenu.ClickDinnerBtn");
				DinnerMenu dinner = menu.diningPopup;
				Assert.Equal(new int[] { 60001, 60002 }, Array.ConvertAll(dinner.rewardItemList, x => x.itemVNum));
				int held = EpicTales.s_Instance.GetInvenItemCount(60001);
				Run.Taps.Do("DinnerMenu.ClickJoinDiningButton");
				Assert.True(TestGame.RunUntil(() => Shown<GuildEventJoinerCell>(dinner).Length == 1));
				Assert.Equal(held + 1, EpicTales.s_Instance.GetInvenItemCount(60001));
				Run.Taps.Do("AchievementRewardPopup.HidePopup");
				Run.Taps.Do("DinnerMenu.ClickJoinDiningButton");
				Assert.Equal("이미 만찬에 참여했습니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
			});
		}

		[Fact]
		public void TheManaSpringShowsItsFiveMilestonesAndTheGuildNoticeHidesWithItsPanel()
		{
			Play(server =>
			{
				AllianceMenu menu = MakeAGuild();
				Assert.True(menu.notiText.gameObject.activeInHierarchy);
				Run.Taps.Do("AllianceInfoMenu.ClickManaSpringBtn");
				Assert.True(TestGame.RunUntil(() => menu.manaSpringPopup != null && menu.manaSpringPopup.giveManaButton.activeSelf));
				Assert.False(menu.notiText.gameObject.activeInHierarchy);
				Assert.False(menu.liveNotiInputField.gameObject.activeInHierarchy);
				Assert.False(menu.notiBtn.activeInHierarchy);
				// a milestone for each guildAttendRewardElement entry; the first tapped before the offerings reach it
				ManaSpringRewardItem[] milestones = Shown<ManaSpringRewardItem>(menu.manaSpringPopup);
				Assert.Equal(new string[] { "5", "10", "15", "20", "30" }, Array.ConvertAll(milestones, x => x.manaNumText.text));
				Assert.Equal(60003, milestones[2].rewardItem.itemVNum);
				Run.Taps.Do("ManaSpringRewardItem.ClickGetRewardItem");
				Assert.Equal("출석 인원이 부족합니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
			});
		}

		// The dinner's rules: none is joined before it opens, an opening takes the guild's points (a second, short of
		// them, is refused), a lord outside the guild can't join, and a member joins once
		[Fact]
		public void ADinnerOpensOnlyWithItsPointsAndIsJoinedOnceByAMemberWhileOpen()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				Manager<GuildMgr>();
				long masterId, otherId;
				NetConnection master = SignIn(server, "master", out masterId);
				NetConnection other = SignIn(server, "other", out otherId);
				Guild created = null;
				GuildMgr.SetNetConnection(master);
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.createGuildOPR("guild1", 2, true, 1, (code, guild, gold) => created = guild));
				Assert.True(TestGame.RunUntil(() => created != null));
				Assert.Equal(30000, created.GPoint);

				sbyte joinCode = -1;
				GuildReward reward = null;
				List<GuildUserInfoDTO> joined = null;
				Action join = () =>
				{
					joinCode = -1;
					GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.joinGuildMeetingOPR(created.GId, masterId, (code, end, r, list) => { joinCode = code; reward = r; joined = list; }));
					Assert.True(TestGame.RunUntil(() => joinCode != -1));
				};
				join();
				Assert.Equal((sbyte)GUILD_ERROR_CODE_E.CANNNT_JOIN_EVENT, joinCode);

				sbyte openCode = -1;
				int points = -1;
				Action open = () =>
				{
					openCode = -1;
					GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.openGuildMeetingOPR(created.GId, (code, end, point) => { openCode = code; points = point; }));
					Assert.True(TestGame.RunUntil(() => openCode != -1));
				};
				open();
				Assert.Equal(0, openCode);
				Assert.Equal(0, points);
				open();
				Assert.Equal((sbyte)GUILD_ERROR_CODE_E.INSUFFICIENT_FUNDS, openCode);

				GuildMgr.SetNetConnection(other);
				join();
				Assert.Equal((sbyte)GUILD_ERROR_CODE_E.NOT_MEMBER, joinCode);

				GuildMgr.SetNetConnection(master);
				join();
				Assert.Equal(0, joinCode);
				Assert.Equal(60001, reward.itemVnum);
				Assert.Equal(1, reward.itemCnt);
				Assert.Equal("master", joined[0].PlayerName);
				join();
				Assert.Equal((sbyte)GUILD_ERROR_CODE_E.ALREADY_EVENT_JOIN, joinCode);
			}
			finally
			{
				server.Stop();
			}
		}

		// an arena reset takes the popup's 100 gems and is counted (2/2 left, then 1/2); past the two the server refuses
		// it with 17, whose notice says the resets are used up (a client that has not read the second answer sends it)
		[Fact]
		public void AnArenaResetTakesItsGemsAndPastTheTwoIsRefused()
		{
			TestGame.WithServers(server =>
			{
				TestGame.NewLordAtMainMenu();
				TestGame.OpenStages(2, 6);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MainMenuLowBtnManager.ClickHeroMatch");
				Run.Taps.Do("ArenaMenu.ClickResetBtn");
				Assert.Equal("2/2", UIManager.s_Instance.m_ArenaResetPopup.resetCntText.text);
				Run.Taps.Do("ArenaResetPopup.ClickResetBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_ArenaResetCnt == 1));
				Assert.Equal(900, EpicTales.s_Instance.m_iGem);
				Assert.Equal(5, EpicTales.s_Instance.m_ArenaChallengeCount);
				Run.Taps.Do("ArenaMenu.ClickResetBtn");
				Assert.Equal("1/2", UIManager.s_Instance.m_ArenaResetPopup.resetCntText.text);
				Run.Taps.Do("ArenaResetPopup.ClickResetBtn");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_ArenaResetCnt == 2));

				EpicTales.s_Instance.m_ArenaResetCnt = 1;
				Run.Taps.Do("ArenaMenu.ClickResetBtn");
				Run.Taps.Do("ArenaResetPopup.ClickResetBtn");
				Assert.True(TestGame.RunUntil(() => UIManager.s_Instance.m_NoticePopup != null && UIManager.s_Instance.m_NoticePopup.gameObject.activeSelf));
				Assert.Equal("초기화 횟수를 모두 썼습니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);
				Assert.Equal(800, EpicTales.s_Instance.m_iGem);
			});
		}

		// The Golden Island's ready popup shows the rows of the two lords above (rival, first, and seeker), and the team
		// screen its three supporter slots, one of which opens the supporter choice; an island not open yet says so (119)
		[Fact]
		public void TheGoldenIslandShowsItsNeighboursRowAndSupporterSlots()
		{
			Play(server =>
			{
				TestGame.OpenStages(6, 6);
				UIManager.s_Instance.AllPopupHide();
				Run.Taps.Do("MenuBackBtnCanvas.ClickBack");
				Run.Taps.Do("MainMenuLowBtnManager.ClickAdventureMenu");
				Run.Taps.Do("WorldMapBtnManager.ClickGoldenIslandBtn");
				Run.Taps.Do("GoldenIslandMenu.ClickIsland 1");
				Assert.Equal("아직 열리지 않았습니다.", UIManager.s_Instance.m_NoticePopup.mt_Msg.text);

				Run.Taps.Do("GoldenIslandMenu.ClickBattleReady");
				GoldenIslandLeagueLayout league = UIManager.s_Instance.m_GoldenIslandReadyPopup.GetComponentInChildren<GoldenIslandLeagueLayout>(true);
				Assert.True(TestGame.RunUntil(() => league.higherObj[2].activeInHierarchy));
				// the two Grant lords above, nobody below
				Assert.Equal("1위", league.higherRank[1].text);
				Assert.Equal("2위", league.higherRank[2].text);
				Assert.False(league.higherObj[0].activeSelf || league.lowerObj[0].activeSelf);

				Run.Taps.Do("GoldenIslandLeagueLayout.ReadyToBattle");
				Assert.Equal(3, UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.supporterList.Length);
				Run.Taps.Do("NineUnitUserTab[9].ClickUserTab");
				Assert.True(UIManager.s_Instance.m_NineUnitSelectPopup.supporterSelectPopup.gameObject.activeSelf);
			});
		}

		// The starting mail's detail shows its get button ([0]) while it is unclaimed, and once taken its delete button ([1])
		[Fact]
		public void TheMailDetailShowsGetBeforeTheMailIsTakenAndDeleteAfter()
		{
			Play(server =>
			{
				Run.Taps.Do("GoodsCanvas.ClickMailPopup");
				MailMenu menu = UIManager.s_Instance.m_MailMenu;
				Assert.True(TestGame.RunUntil(() => Shown<MailCell>(menu).Length == 1));
				Run.Taps.Do("MailCell.Click");
				MailDetailPopup popup = UIManager.s_Instance.m_MailDetailPopup;
				Assert.True(popup.btnObj[0].activeSelf);
				Assert.False(popup.btnObj[1].activeSelf);
				Run.Taps.Do("MailDetailPopup.GetMail");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.GetInvenItemCount(60004) == 5));
				Run.Taps.Do("AchievementRewardPopup.HidePopup");
				Assert.True(TestGame.RunUntil(() => Shown<MailCell>(menu).Length == 1));
				Run.Taps.Do("MailCell.Click");
				Assert.False(popup.btnObj[0].activeSelf);
				Assert.True(popup.btnObj[1].activeSelf);
			});
		}
	}
}
