using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// The dialogue panel and the account's sign-out, through the start of the program (run/).
	public class TutorialAndAccountTests
	{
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

		// a shown object's handler, tapped as the player would
		static void TapShown<T>(string line) where T : Component
		{
			T shown = UnityEngine.Object.FindObjectOfType<T>();
			if (shown != null && shown.gameObject.activeInHierarchy)
				Run.Taps.Do(line);
		}

		// a new lord's first start: the story, the tutorial scene's battle (two rounds, the Next button between them,
		// the prologue after the last), then the main scene's first tutorial dialogues, which end the tutorial, to the
		// main menu; the story, the battle's skill panel and a hero's line show their words
		[Fact]
		public void ANewLordsFirstStartPlaysTheStoryAndTheTutorialToTheMainMenu()
		{
			TestGame.WithServers(server =>
			{
				TestGame.MakeLord();
				bool battleCleared = false;
				HashSet<string> shown = new HashSet<string>();
				int frame = 0;
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && !EpicTales.IsTutorial(0)
					&& UIManager.s_Instance.mg_MainMenuBtnCanvas.activeSelf, () =>
				{
					battleCleared |= BattleMgr.s_Instance != null && BattleMgr.s_Instance.bTutorialEnd;
					if (++frame % 20 != 0)
						return;
					foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
						shown.Add(text.name + ": " + text.text);
					TapShown<GameStory>("GameStory.ClickStoryStepSkip");
					TapShown<TutorialPanelMgr>("TutorialPanelMgr.Click");
					TapShown<NextStageBtn>("NextStageBtn.OnClick");
					TapShown<DeSpawnTimer>("DeSpawnTimer.PrologueClick");
				}));
				Assert.True(battleCleared);
				Assert.Contains("mt_Story: " + Translation.GetStr(110001), shown);
				Assert.Contains("charName: Dason", shown);
				Assert.Contains("mt_Name: " + Translation.GetStr(200001), shown);
				Assert.Equal("tester", EpicTales.s_Instance.m_playerName);
			});
		}

		// a lord name the code refuses (too short, then a special character) shows its words
		[Fact]
		public void ARefusedLordNameShowsItsReason()
		{
			TestGame.WithServers(server =>
			{
				TestGame.Start();
				ServerSelectManager serverSelect = TestGame.SignInToServerList();
				Run.Taps.Do("ServerSelectManager.CreateUser ab");
				Assert.NotEqual("", serverSelect.mt_ErrorMsg.text);
				Assert.Equal(Translation.GetStr(6074), serverSelect.mt_ErrorMsg.text);
				Run.Taps.Do("ServerSelectManager.CreateUser te!st");
				Assert.Equal(Translation.GetStr(6075), serverSelect.mt_ErrorMsg.text);
				Assert.NotEqual(Translation.GetStr(6074), Translation.GetStr(6075));
			});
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
				TestGame.Start();
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance != null && EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(1)));
				DialogueElement dialogue = new DialogueElement();
				dialogue.dialogueDataList.Add(Line(eDialogueType.eChar, 1, eInOutType.eIn, 100100));
				dialogue.dialogueDataList.Add(Line(eDialogueType.eChar, 1, eInOutType.eOut, 100110));
				EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic[9001] = dialogue;
				TutorialPanelMgr panel = EpicTales.s_Instance.tutorialMgr;

				panel.SetDialogueData(9001);
				List<string> shown = new List<string>();
				Transform place = panel.charTrans[0];
				bool speakerSeen = false;
				Assert.True(TestGame.RunUntil(() => panel.dialogueEnd, () =>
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
				web.Stop();
			}
		}
	
		// a guest signs out (the options' confirm) and in again, after the server list has stood for 300 s (the version
		// is read again): the same lord, on the one network manager that the game keeps over the logo scene's reload
		[Fact]
		public void AGuestWhoSignsOutAndInAgainFindsTheSameLord()
		{
			TestGame.WithServers(server =>
			{
				TestGame.MakeLord();
				Assert.True(TestGame.RunUntil(() => UnityEngine.Object.FindObjectOfType<GameStory>() != null));
				NetworkMgr network = NetworkMgr.Instance;

				OptionChoosePopup signOut = ((GameObject)UnityEngine.Object.Instantiate(BundleResources.Load("Prefabs/UI/Popup/OptionChoosePopup"))).GetComponent<OptionChoosePopup>();
				signOut.SettingPopup(OptionChooseKind_E.LogOut);
				signOut.ClickOkBtn();
				Assert.True(TestGame.RunUntil(() => TestGame.Step<LoginManager>() != null && TestGame.Step<LoginManager>().mg_GuestLoginBtn.activeSelf));
				TestGame.SignInToServerList();
				RootSingleTone.s_Instance.fVersionCheckTime = TimeManager.realtimeSinceStartup - 300f;
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(TestGame.RunUntil(() => SceneDefine.IsScene(SceneDefine.MAINSCENE) && UIManager.s_Instance != null));

				Assert.Equal("tester", EpicTales.s_Instance.m_playerName);
				Assert.Equal(new NetworkMgr[] { network }, UnityEngine.Object.FindObjectsOfType<NetworkMgr>());
			});
		}

		// A first start shows the sign-in terms; both agreed to, they close and the agreement is kept
		[Fact]
		public void AFirstStartShowsTheTermsAndTakesTheAgreement()
		{
			TestGame.WithServers(server =>
			{
				TestGame.Start();
				Assert.True(TestGame.RunUntil(() => TestGame.Step<LoginManager>() != null));
				GameObject terms = TestGame.Step<LoginManager>().mg_TermsManager;
				Assert.True(terms.activeInHierarchy);
				Run.Taps.Do("TermsManager.ClickOk 0");
				Assert.True(terms.activeSelf);
				Run.Taps.Do("TermsManager.ClickOk 1");
				Assert.False(terms.activeSelf);
				Assert.Equal(1, PlayerPrefs.GetInt("TermsState"));
			});
		}
	}
}
