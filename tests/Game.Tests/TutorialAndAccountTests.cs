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

		// frames of 0.1 s (the dialogue's slides run on the clock) until done, at most 60 s; the store's setup is
		// answered as unavailable, which ends the game's waiting refresh
		static bool RunUntil(Func<bool> done, Action eachFrame = null)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.Elapsed.TotalSeconds > 60)
					return false;
				GameObject store = GameObject.Find("BILLINGRECEIVER");
				if (store != null)
					store.SendMessage("OnBillingSetupFinishedCallback", "3|Billing unavailable");
				if (eachFrame != null)
					eachFrame();
				EngineHost.RunFrame(0.1f);
				Thread.Sleep(10);
			}
			return true;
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
	}
}
