using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The dialogue panel and the account's sign-out, through the start of the program (run/).
	public class TutorialAndAccountTests
	{
		static void EndGame()
		{
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (t != null && t.parent == null)
					UnityEngine.Object.DestroyImmediate(t.gameObject);
			}
			EngineHost.SceneBuilder = null;
			EngineHost.PrefabBuilder = null;
			DBG.bDebugEnable = true;
		}

		// frames of 0.1 s (the dialogue's slides run on the clock) until done, at most 60 s
		static bool RunUntil(Func<bool> done, Action eachFrame = null)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.Elapsed.TotalSeconds > 60)
					return false;
				if (eachFrame != null)
					eachFrame();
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
				if (step.activeSelf && step.GetComponent<T>() != null)
					return step.GetComponent<T>();
			}
			return null;
		}

		// a guest's sign-in (a guest signed in by an earlier start of this process goes on by itself), to the server list
		static ServerSelectManager SignIn()
		{
			Assert.True(RunUntil(() => (Step<LoginManager>() != null && Step<LoginManager>().mg_GuestLoginBtn.activeSelf) || Step<ServerSelectManager>() != null));
			if (Step<LoginManager>() != null)
				Run.Taps.Do("LoginManager.GuestLogin");
			Assert.True(RunUntil(() => Step<ServerSelectManager>() != null));
			return Step<ServerSelectManager>();
		}

		static DialogueData Line(eDialogueType type, int heroID, eInOutType inOut, int descID)
		{
			DialogueData line = new DialogueData();
			line.dialogueType = type;
			line.heroID = heroID;
			line.dialogueInOut = inOut;
			line.dialogueFrom = eFromType.eRight;
			line.dialogueDescID = descID;
			return line;
		}

		// a hero comes in with the first line and goes out after the second; each line waits for its tap
		[Fact]
		public void EveryLineOfADialogueIsShownAndTheSpeakerLeavesAtItsLastLine()
		{
			GameServer.WebServer web = new GameServer.WebServer(0, 0);
			web.Start();
			try
			{
				// the game's tables are read after the version check
				EndGame();
				Run.Host.Start();
				Assert.True(RunUntil(() => EpicTales.s_Instance != null && EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(1)));
				DialogueElement dialogue = new DialogueElement();
				dialogue.dialogueDataList.Add(Line(eDialogueType.eChar, 1, eInOutType.eIn, 100100));
				dialogue.dialogueDataList.Add(Line(eDialogueType.eChar, 1, eInOutType.eOut, 100110));
				EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic[9001] = dialogue;
				TutorialPanelMgr panel = EpicTales.s_Instance.tutorialMgr;

				panel.SetDialogueData(9001);
				List<string> shown = new List<string>();
				Transform place = panel.charTrans[0];
				bool speakerSeen = false;
				Assert.True(RunUntil(() => panel.dialogueEnd, () =>
				{
					if (panel.descObj.gameObject.activeSelf && panel.descObj.transform.localScale.y == 1f && !shown.Contains(panel.mt_Desc.text))
						shown.Add(panel.mt_Desc.text);
					speakerSeen |= place.childCount == 1 && place.GetChild(0).GetComponent<CharObj>().baseObj.m_iVnum == 1;
					panel.Click();
				}));

				Assert.Equal(new string[] { Translation.GetStr(100100), Translation.GetStr(100110) }, shown.ToArray());
				Assert.True(speakerSeen);
				EngineHost.RunFrame(0.1f);
				Assert.Equal(0, place.childCount);
				Assert.False(panel.gameObject.activeSelf);
			}
			finally
			{
				EndGame();
				web.Stop();
			}
		}
	
		// a guest signs out (the options' confirm) and in again, after the server list has stood for 300 s (the version
		// is read again): the same lord, on the one network manager that the game keeps over the logo scene's reload
		[Fact]
		public void AGuestWhoSignsOutAndInAgainFindsTheSameLord()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			GameServer.WebServer web = new GameServer.WebServer(server.GamePort, server.ChatPort);
			web.Start();
			try
			{
				EndGame();
				Run.Host.Start();
				ServerSelectManager serverSelect = SignIn();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(RunUntil(() => serverSelect.mg_CreateUserPopup.activeSelf));
				Run.Taps.Do("ServerSelectManager.CreateUser tester");
				Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<GameStory>() != null));
				NetworkMgr network = NetworkMgr.Instance;

				OptionChoosePopup signOut = ((GameObject)UnityEngine.Object.Instantiate(BundleResources.Load("Prefabs/UI/Popup/OptionChoosePopup"))).GetComponent<OptionChoosePopup>();
				signOut.SettingPopup(OptionChooseKind_E.LogOut);
				signOut.ClickOkBtn();
				Assert.True(RunUntil(() => Step<LoginManager>() != null && Step<LoginManager>().mg_GuestLoginBtn.activeSelf));
				serverSelect = SignIn();
				RootSingleTone.s_Instance.fVersionCheckTime = TimeManager.realtimeSinceStartup - 300f;
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));

				Assert.Equal("tester", EpicTales.s_Instance.m_playerName);
				Assert.Equal(new NetworkMgr[] { network }, UnityEngine.Object.FindObjectsOfType<NetworkMgr>());
			}
			finally
			{
				EndGame();
				web.Stop();
				server.Stop();
			}
		}
	}
}
