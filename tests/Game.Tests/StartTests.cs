using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The start path of the program (run/): the scenes the host builds, the player loop, the server stand-ins.
	// The test is the player: it taps what the game shows, with the lines the program reads on its input.
	public class StartTests
	{
		// the objects of a run (or of other tests) gone, no scene or prefab built by the start and the log on
		internal static void EndGame()
		{
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (t != null && t.parent == null)
					UnityEngine.Object.DestroyImmediate(t.gameObject);
			}
			EngineHost.SceneBuilder = null;
			EngineHost.PrefabBuilder = null;
			// PatchManager turns the game's log off for the release build it is
			DBG.bDebugEnable = true;
		}

		// a fresh start at the first scene
		internal static void StartGame()
		{
			EndGame();
			Run.Host.Start();
		}

		// frames of 0.1 s, about ten times faster than the clock, until done (at most 60 s)
		internal static bool RunUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.Elapsed.TotalSeconds > 60)
					return false;
				EngineHost.RunFrame(0.1f);
				Thread.Sleep(10);
			}
			return true;
		}

		// the script of the logo scene's current step, if it is of type T
		static T Step<T>() where T : Component
		{
			LogoSceneManager logo = LogoSceneManager.s_Instance;
			if (logo == null || logo.mg_ProcessObj == null)
				return null;
			foreach (GameObject step in logo.mg_ProcessObj)
			{
				T script = step.GetComponent<T>();
				if (script != null && step.activeSelf)
					return script;
			}
			return null;
		}

		// through the sign-in screen (tapping Guest where it is shown) to the server list
		internal static ServerSelectManager SignInToServerList()
		{
			Assert.True(RunUntil(() => Step<LoginManager>() != null || Step<ServerSelectManager>() != null));
			LoginManager login = Step<LoginManager>();
			if (login != null)
			{
				Assert.True(RunUntil(() => login.mg_GuestLoginBtn.activeSelf || Step<ServerSelectManager>() != null));
				if (login.mg_GuestLoginBtn.activeSelf)
					Run.Taps.Do("LoginManager.GuestLogin");
			}
			Assert.True(RunUntil(() => Step<ServerSelectManager>() != null));
			return Step<ServerSelectManager>();
		}

		[Fact]
		public void ANewPlayerMakesALordAndTheNextStartReachesTheMainScene()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			GameServer.WebServer web = new GameServer.WebServer(server.GamePort, server.ChatPort);
			web.Start();
			try
			{
				// logo, version check, patch, client data, sign-in, server list; the server knows no lord of this user
				StartGame();
				ServerSelectManager serverSelect = SignInToServerList();
				Assert.Equal(server.GamePort, RootSingleTone.s_Instance.m_NowConnectServer.GamePort);
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(RunUntil(() => serverSelect.mg_CreateUserPopup.activeSelf));
				Run.Taps.Do("ServerSelectManager.CreateUser tester");
				Assert.True(RunUntil(() => EpicTales.s_Instance.m_playerName == "tester"));

				// the next start finds the lord, loads the player's data and goes on to the main scene
				StartGame();
				SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));
				Assert.Equal("tester", EpicTales.s_Instance.m_playerName);
			}
			finally
			{
				EndGame();
				web.Stop();
				server.Stop();
			}
		}

		// the social systems' test scenes, started as the editor plays the scene that is open
		[Fact]
		public void EachTestSceneStartsWithItsGui()
		{
			string[] scenes = { "TestFriendSystemScene", "TestPostSystemScene", "TestBoardSystemScene", "TestArenaSystemScene", "TestGuildSystemScene" };
			Type[] guis = { typeof(FriendGUI), typeof(PostGUI), typeof(BoardGUI), typeof(ArenaGUI), typeof(GuildGUI) };
			try
			{
				for (int i = 0; i < scenes.Length; i++)
				{
					EndGame();
					Run.Host.Start(scenes[i]);
					EngineHost.RunFrame(0.1f);
					Assert.NotNull(NetworkMgr.Instance.GetComponent(guis[i]));
				}
			}
			finally
			{
				EndGame();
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
				StartGame();
				ServerSelectManager serverSelect = SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickServerList");
				EngineHost.RunFrame(0.1f);
				ServerCell[] rows = serverSelect.m_ServerList.GetComponentsInChildren<ServerCell>();
				Assert.Equal(RootSingleTone.s_Instance.ServerList.Count, rows.Length);
				Assert.Equal(RootSingleTone.s_Instance.ServerList[0].ServerName, rows[0].mt_ServerText.text);
			}
			finally
			{
				EndGame();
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
				StartGame();
				SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				// the connection is given up after 20 seconds and the server select's warning is shown
				ConnectWarningPopup warning = EpicTales.s_Instance.warningPopup;
				Assert.True(RunUntil(() => warning.gameObject.activeSelf && warning.m_ConnectWarningState == ConnectWarningState_E.ServerSelectConnectFail));
				Assert.Equal(SceneDefine.LOGOSCENE, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			}
			finally
			{
				EndGame();
				web.Stop();
			}
		}
	}
}
