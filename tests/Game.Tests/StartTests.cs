using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The start path of the program (run/): the scenes the host builds, the player loop, the server stand-ins.
	// The test is the player: it taps what the game shows, with the lines the program reads on its input.
	public class StartTests
	{
		[Fact]
		public void ANewPlayerMakesALordAndTheNextStartReachesTheMainScene()
		{
			TestGame.WithServers(server =>
			{
				// logo, version check, patch, client data, sign-in, server list; the server knows no lord of this user
				TestGame.Start();
				ServerSelectManager serverSelect = TestGame.SignInToServerList();
				Assert.Equal(server.GamePort, RootSingleTone.s_Instance.m_NowConnectServer.GamePort);
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(TestGame.RunUntil(() => serverSelect.mg_CreateUserPopup.activeSelf));
				Run.Taps.Do("ServerSelectManager.CreateUser tester");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_playerName == "tester"));

				// the next start finds the lord, loads the player's data and goes on to the main scene
				TestGame.Start();
				TestGame.SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));
				Assert.Equal("tester", EpicTales.s_Instance.m_playerName);
			});
		}

		// the social systems' test scenes, started as the editor plays the scene that is open
		[Fact]
		public void EachTestSceneStartsWithItsGui()
		{
			string[] scenes = { "TestFriendSystemScene", "TestPostSystemScene", "TestBoardSystemScene", "TestArenaSystemScene", "TestGuildSystemScene" };
			Type[] guis = { typeof(FriendGUI), typeof(PostGUI), typeof(BoardGUI), typeof(ArenaGUI), typeof(GuildGUI) };
			for (int i = 0; i < scenes.Length; i++)
			{
				TestGame.Start(scenes[i]);
				EngineHost.RunFrame(0.1f);
				Assert.NotNull(NetworkMgr.Instance.GetComponent(guis[i]));
			}
		}

		// the server list, opened through its button, shows a row (a ServerCell) for each server of the version server's
		// list: the list's cell comes from the table of views
		[Fact]
		public void TheServerListShowsARowForEachServer()
		{
			GameServer.WebServer web = new GameServer.WebServer(0, 0);
			web.Start();
			try
			{
				TestGame.Start();
				ServerSelectManager serverSelect = TestGame.SignInToServerList();
				Assert.False(LogoSceneManager.s_Instance.mt_CheckStateText.gameObject.activeInHierarchy);
				Run.Taps.Do("ServerSelectManager.ClickServerList");
				EngineHost.RunFrame(0.1f);
				ServerCell[] rows = serverSelect.m_ServerList.GetComponentsInChildren<ServerCell>();
				Assert.Equal(RootSingleTone.s_Instance.ServerList.Count, rows.Length);
				Assert.Contains(RootSingleTone.s_Instance.ServerList[0].ServerName, rows[0].mt_ServerText.text);
			}
			finally
			{
				web.Stop();
			}
		}

		[Fact]
		public void WithNoGameServerTheStartEndsInTheConnectionWarning()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			GameServer.WebServer web = new GameServer.WebServer(port, port);
			web.Start();
			try
			{
				TestGame.Start();
				TestGame.SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				// the connection is given up after 20 seconds and the server select's warning is shown
				ConnectWarningPopup warning = EpicTales.s_Instance.warningPopup;
				Assert.True(TestGame.RunUntil(() => warning.gameObject.activeSelf && warning.m_ConnectWarningState == ConnectWarningState_E.ServerSelectConnectFail));
				Assert.Equal(SceneDefine.LOGOSCENE, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			}
			finally
			{
				web.Stop();
			}
		}
	}
}
