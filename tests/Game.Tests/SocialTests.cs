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

		[Fact]
		public void TheMailListIsSyncedAndAMailIsTakenOnce()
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
				Assert.Equal(0, postCnt);

				Post mail = new Post();
				mail.title = "reward";
				mail.endTime = DateTime.UtcNow.AddDays(1);
				PostAttach attach = new PostAttach();
				attach.vnum = 7;
				attach.data0 = 3;
				mail.postAttachList.Add(attach);
				server.Social.SendPost(mail);

				List<Post> synced = null;
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.postSyncOPR(eSyncReqType.AllSync, (code, list, updateCnt, deleteCnt) => synced = list));
				Assert.True(TestGame.RunUntil(() => synced != null));
				Assert.Single(synced);
				Assert.Equal("reward", synced[0].title);
				Assert.True(PostMgr.s_Instance.GetRemainTime(synced[0].endTime) > TimeSpan.FromHours(23));

				sbyte takeCode = -1;
				Post taken = null;
				List<SvrRewardItem> items = null;
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.takePostOPR(synced[0].postNo, (code, post, list, itemList) => { takeCode = code; taken = post; items = itemList; }));
				Assert.True(TestGame.RunUntil(() => takeCode != -1));
				Assert.Equal(0, takeCode);
				Assert.True(taken.bTakeAttach);
				Assert.Equal(7, items[0].Vnum);
				Assert.Equal(3, items[0].Cnt);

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
				Assert.Single(requests);
				Assert.Equal(askerId, requests[0].fId);
				Assert.Equal("asker", requests[0].fName);

				FriendSystem.MyFriend accepted = null;
				FriendMgr.s_Instance.StartCoroutine(FriendMgr.s_Instance.acceptFriendOPR(askerId, (code, friend, reqList, friendList) => accepted = friend));
				Assert.True(TestGame.RunUntil(() => accepted != null));
				Assert.Equal(askerId, accepted.fId);
				Assert.Empty(requests);
			}
			finally
			{
				server.Stop();
			}
		}
	}
}
