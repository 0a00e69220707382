using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using Xunit.Sdk;

namespace Game.Tests
{
	// Each test starts on an empty engine, as a fresh start on a new device finds it, and leaves one: the engine
	// stand-in (its objects, player loop, clock, PlayerPrefs) and the game's singletons are static, shared by every
	// test of the run, whatever their order.
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class EmptyEngineAttribute : BeforeAfterTestAttribute
	{
		public override void Before(MethodInfo methodUnderTest)
		{
			TestGame.End();
			PlayerPrefs.DeleteAll();
			// the loaded texts keep the language a test chose: a new device's is the prefab's own, Korean
			if (Translation.s_Instance != null)
				Translation.s_Instance.m_LocalizationType = eLocalizationType.KOREAN_0;
		}

		public override void After(MethodInfo methodUnderTest)
		{
			TestGame.End();
		}
	}

	// The tests' one way to start, play and end the game of the program (run/).
	public static class TestGame
	{
		// the game ended: its store's pending answers delivered (a refresh cut short would keep the store busy for
		// the next start), every object gone (those kept over scene loads, and the hidden ones with the last scene),
		// no scene load or message pending, no builders, the clock at its normal speed and the log on (PatchManager
		// turns it off for the release build it is)
		public static void End()
		{
			if (GameObject.Find("BILLINGRECEIVER") != null)
			{
				// the store stand-in answers each call at the next frame: the setup, then the products
				for (int i = 0; i < 3; i++)
					EngineHost.RunFrame(0f);
			}
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (t != null && t.parent == null)
					UnityEngine.Object.DestroyImmediate(t.gameObject);
			}
			EngineHost.SceneBuilder = null;
			EngineHost.PrefabBuilder = null;
			UnityEngine.SceneManagement.SceneManager.LoadScene("");
			EngineHost.RunFrame(0f);
			Time.timeScale = 1f;
			DBG.bDebugEnable = true;
		}

		// a fresh start of the program at that scene
		public static void Start(string sceneName = SceneDefine.LOGOSCENE)
		{
			End();
			Run.Host.Start(sceneName);
		}

		// what the program writes to the console while play runs: DBG.Log to the output, DBG.LogError and the engine
		// stand-in's report of an exception in a frame's message, coroutine or clip event ("Exception: ...", after
		// which the frame goes on) to the error stream
		public static string ConsoleOf(Action play)
		{
			TextWriter oldOut = Console.Out, oldError = Console.Error;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			Console.SetError(log);
			try
			{
				play();
			}
			finally
			{
				Console.SetOut(oldOut);
				Console.SetError(oldError);
			}
			return log.ToString();
		}

		// the GM menu open, its inputs set
		public static GMMenu Gm(Action<GMMenu> inputs)
		{
			Run.Taps.Do("GoodsCanvas.ClickOptionPopup");
			Run.Taps.Do("OptionPopup.ShowGMMenu");
			GMMenu gm = UIManager.s_Instance.m_OptionPopup.gmMenuPopup;
			inputs(gm);
			return gm;
		}

		// the GM menu opens the stages up to the act's stage named (the act by its place in the acts' order, as the menu
		// takes it; the hero tiers' stages with the stars given, else the menu's 1); it stays open
		public static GMMenu OpenStages(int act, int stage, int stars = 1)
		{
			GMMenu gm = Gm(g => { g.inputActNum.text = act.ToString(); g.inputStageNum.text = stage.ToString(); g.inputHeroStarNum.text = stars.ToString(); });
			Run.Taps.Do("GMMenu.GMOpenAdventureStage");
			System.Collections.Generic.List<int> keys = new System.Collections.Generic.List<int>(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Keys);
			keys.Sort();
			Assert.True(RunUntil(() => EpicTales.s_Instance.GetNormalAdventureClear(keys[act - 1], keys[act - 1] * 100 + stage)));
			return gm;
		}

		// frames of 0.1 s, about ten times faster than the clock (the game's slides and battles run on it), until
		// done, at most 120 s
		public static bool RunUntil(Func<bool> done, Action eachFrame = null)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.Elapsed.TotalSeconds > 120)
					return false;
				if (eachFrame != null)
					eachFrame();
				EngineHost.RunFrame(0.1f);
				Thread.Sleep(10);
			}
			return true;
		}

		// the script of the logo scene's shown step, if it is of type T
		public static T Step<T>() where T : Component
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

		// the server stand-ins (game, chat, version and board) running while the job plays
		public static void WithServers(Action<GameServer.Server> job)
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			GameServer.WebServer web = new GameServer.WebServer(server.GamePort, server.ChatPort);
			web.Start();
			try
			{
				job(server);
			}
			finally
			{
				web.Stop();
				server.Stop();
			}
		}

		// a fresh start to the server list, where a new user's Start asks for a name: "tester"
		public static void MakeLord()
		{
			Start();
			ServerSelectManager serverSelect = SignInToServerList();
			Run.Taps.Do("ServerSelectManager.ClickGameStart");
			Assert.True(RunUntil(() => serverSelect.mg_CreateUserPopup.activeSelf));
			Run.Taps.Do("ServerSelectManager.CreateUser tester");
		}

		// a new lord "tester", then the next start to the main menu
		public static void NewLordAtMainMenu()
		{
			MakeLord();
			Assert.True(RunUntil(() => EpicTales.s_Instance.m_playerName == "tester"));
			StartAtMainMenu();
		}

		// a start of the lord signed in, to the main menu (the first tutorial line tapped away)
		public static void StartAtMainMenu()
		{
			Start();
			SignInToServerList();
			Run.Taps.Do("ServerSelectManager.ClickGameStart");
			Assert.True(RunUntil(() =>
			{
				if (EpicTales.s_Instance != null && EpicTales.s_Instance.tutorialMgr.gameObject.activeInHierarchy)
					Run.Taps.Do("TutorialPanelMgr.Click");
				return GoodsCanvas.s_Instance != null && GoodsCanvas.s_Instance.gameObject.activeInHierarchy;
			}));
		}

		// through the sign-in screen (agreeing to the terms and tapping Guest where they are shown) to the server list
		public static ServerSelectManager SignInToServerList()
		{
			Assert.True(RunUntil(() => Step<LoginManager>() != null || Step<ServerSelectManager>() != null));
			LoginManager login = Step<LoginManager>();
			if (login != null)
			{
				if (login.mg_TermsManager.activeSelf)
				{
					Run.Taps.Do("TermsManager.ClickOk 0");
					Run.Taps.Do("TermsManager.ClickOk 1");
				}
				Assert.True(RunUntil(() => login.mg_GuestLoginBtn.activeSelf || Step<ServerSelectManager>() != null));
				if (login.mg_GuestLoginBtn.activeSelf)
					Run.Taps.Do("LoginManager.GuestLogin");
			}
			Assert.True(RunUntil(() => Step<ServerSelectManager>() != null));
			return Step<ServerSelectManager>();
		}
	}
}
