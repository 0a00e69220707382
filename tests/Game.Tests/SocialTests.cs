using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

		static void RunFramesUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.Elapsed.TotalSeconds < 10)
			{
				EngineHost.RunFrame(0.02f);
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		static NetConnection Connect(GameServer.Server server)
		{
			Listener listener = new Listener();
			ClientPeer client = new GameObject("SocialTests").AddComponent<ClientPeer>();
			client.StartPeer(new NetPeerConfiguration("MyApp"));
			NetConnection connection = client.ConnectToServer(listener, "device", "127.0.0.1", server.GamePort, "hi there");
			RunFramesUntil(() => listener.connected);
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
				PostMgr.SetNetConnection(Connect(server));
				int postCnt = -1;
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.getSyncInfoPostOPR((code, postSync, cnt) => postCnt = cnt));
				RunFramesUntil(() => postCnt != -1);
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
				RunFramesUntil(() => synced != null);
				Assert.Single(synced);
				Assert.Equal("reward", synced[0].title);
				Assert.True(PostMgr.s_Instance.GetRemainTime(synced[0].endTime) > TimeSpan.FromHours(23));

				sbyte takeCode = -1;
				Post taken = null;
				List<SvrRewardItem> items = null;
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.takePostOPR(synced[0].postNo, (code, post, list, itemList) => { takeCode = code; taken = post; items = itemList; }));
				RunFramesUntil(() => takeCode != -1);
				Assert.Equal(0, takeCode);
				Assert.True(taken.bTakeAttach);
				Assert.Equal(7, items[0].Vnum);
				Assert.Equal(3, items[0].Cnt);

				// a second take is refused, and the refusal reaches the callback without a mail
				takeCode = -1;
				taken = new Post();
				PostMgr.s_Instance.StartCoroutine(PostMgr.s_Instance.takePostOPR(synced[0].postNo, (code, post, list, itemList) => { takeCode = code; taken = post; }));
				RunFramesUntil(() => takeCode != -1);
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
				RunFramesUntil(() => insertCode != BoardErrorCode.None);
				Assert.Equal(BoardErrorCode.Ok, insertCode);

				List<Board> listed = null;
				boardMgr.StartCoroutine(boardMgr.boardSyncOPR(1, "notimplement", url, 0, 5, false, 10, (code, recomList, boardList) => listed = boardList));
				RunFramesUntil(() => listed != null);
				Assert.Single(listed);
				Assert.Equal(inserted.serNo, listed[0].serNo);
				Assert.Equal("hello guild", listed[0].body);
				Assert.Equal(42, listed[0].id);

				// the same text again within 10 seconds is refused
				insertCode = BoardErrorCode.None;
				boardMgr.StartCoroutine(boardMgr.insertBoardOPR(1, "notimplement", url, 5, 42, "player", "hello guild", (code, board) => { insertCode = code; inserted = board; }));
				RunFramesUntil(() => insertCode != BoardErrorCode.None);
				Assert.Equal(BoardErrorCode.Duplicate, insertCode);
				Assert.Null(inserted);
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void AGuildIsJoinedAndLeftAndThenNoGuildIsMine()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			try
			{
				Manager<GuildMgr>();
				NetConnection master = Connect(server);
				NetConnection player = Connect(server);

				Guild created = null;
				GuildMgr.SetNetConnection(master);
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.createGuildOPR("guild1", 2, true, 1, (code, guild, gold) => created = guild));
				RunFramesUntil(() => created != null);

				sbyte joinCode = -1;
				bool autoJoined = false;
				GuildMgr.SetNetConnection(player);
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.requestJoinGuildOPR(created.GId, (code, joined) => { joinCode = code; autoJoined = joined; }));
				RunFramesUntil(() => joinCode != -1);
				Assert.Equal(0, joinCode);
				Assert.True(autoJoined);

				Guild mine = null;
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR((code, guild) => mine = guild));
				RunFramesUntil(() => mine != null);
				Assert.Equal(created.GId, mine.GId);
				Assert.Equal(2, mine.MemberCnt);

				sbyte leaveCode = -1;
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.leaveGuildOPR(created.GId, code => leaveCode = code));
				RunFramesUntil(() => leaveCode != -1);
				Assert.Equal(0, leaveCode);

				// after leaving, my guild is refused as not a member, and the cached guild goes
				sbyte mineCode = -1;
				GuildMgr.s_Instance.StartCoroutine(GuildMgr.s_Instance.getMyGuildOPR((code, guild) => { mineCode = code; mine = guild; }));
				RunFramesUntil(() => mineCode != -1);
				Assert.Equal((sbyte)GuildErrorCode.NotBelongGuild, mineCode);
				Assert.Null(mine);
			}
			finally
			{
				server.Stop();
			}
		}
	}
}
