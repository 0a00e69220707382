using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Lidgren.Network;
using Locus.NetMessage;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class NetworkTests
	{
		class Listener : INetListener
		{
			public bool connected;
			public string disconnectReason;
			public void OnConnected() { connected = true; }
			public void OnDisconnected(string reason) { disconnectReason = reason; }
		}

		// runs frames of the player loop until done, for at most 10 seconds
		static void RunFramesUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.Elapsed.TotalSeconds < 10)
			{
				EngineHost.RunFrame(0.02f);
				Thread.Sleep(5);
			}
		}

		static void Wait(ResponseBase response, float timeout)
		{
			IEnumerator wait = response.WaitUntilDone(timeout);
			RunFramesUntil(() => !wait.MoveNext());
		}

		static NetConnection Connect(GameServer.Server server, Listener listener)
		{
			ClientPeer client = new GameObject("NetworkTests").AddComponent<ClientPeer>();
			client.StartPeer(new NetPeerConfiguration("MyApp"));
			NetConnection connection = client.ConnectToServer(listener, "device", "127.0.0.1", server.GamePort, "hi there");
			RunFramesUntil(() => listener.connected);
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

		[Fact]
		public void ARequestAfterTheConnectionIsLostReachesTheFailurePath()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			Listener listener = new Listener();
			NetConnection connection = Connect(server, listener);
			server.Stop();
			RunFramesUntil(() => listener.disconnectReason != null);
			Assert.NotNull(listener.disconnectReason);
			Assert.False(connection.IsConnected());

			Response<bool> response = connection.SendOPREncrypted<bool>("updatePushOPR", (byte)1);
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
				chatMgr.SetConnectionDelegate(response => joined = response, reason => { }, (response, roomFull, channel) => { });
				chatMgr.SetMessageDelegate((userId, msgType, msg) => { senderId = userId; message = msg; }, msg => { }, () => { });

				chatMgr.StartCoroutine(chatMgr.ConnectServer(null, "127.0.0.1", server.ChatPort, 111, 1, 0, new ChatUserInfo(42, "device", "kr", "player")));
				RunFramesUntil(() => joined != null);
				Assert.True(joined.IsSucceeded);

				Assert.True(chatMgr.PublishMessage(eChatType.Normal, "player : hello"));
				RunFramesUntil(() => message != null);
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
