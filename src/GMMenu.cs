/*
 * A debug panel of UI button handlers for changing the signed-in player's game state through the
 * game server. Most public methods check their input fields against the local proto tables and
 * then check NetworkMgr.IsConnected(). If both pass, they start a coroutine that sends a named
 * encrypted OPR request and waits on WaitUntilDoneWithLoadingBar(). Only after IsSucceeded does
 * the coroutine change the matching client-side data on EpicTales.s_Instance, so local state
 * follows the server. Failures either show a notice popup for a specific return code or go to
 * NetworkMgr.Instance.ProcessError. When there is no connection, most handlers do nothing
 * silently.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Locus.NetMessage;


public class GMMenu : MonoBehaviour
{
	/// <summary>
	/// Shows the lord level as "Lv N". It is filled in Start and updated again after each
	/// successful lord level change.
	/// </summary>
	public Text					lordLevelText;
	/// <summary>
	/// Input fields are parsed with Convert.ToInt32. Text that is not numeric, including an empty
	/// string, throws FormatException before any request is sent.
	/// </summary>
	public Text					inputItemVNumText;
	public Text					inputHeroVNumText;
	public Text					inputSummonVNumText;
	public Text					inputSoulStoneVNumText;
	public Text					inputSoulStoneGradeText;
	public Text					inputActNum;
	public Text					inputStageNum;
	public Text					inputHeroStarNum;
	public Text					inputAutoTicketText;
	public Text					inputAddFriendShipText;
	public Text					inputAbyssStep;

	void Start()
	{
		// Reads the level that EpicTales already holds, so the label is only correct once that
		// value has been loaded.
		lordLevelText.text = string.Format("Lv {0}", EpicTales.s_Instance.m_iLordLevel.ToString());
	}

	public void GMResetItemInvenData()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(StartResetItemInvenData());
	}

	IEnumerator StartResetItemInvenData()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMResetItemInvenDataOPR");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// The local item inventory is cleared only after the server reports success, so a
			// failed request leaves the client copy as it was.
			EpicTales.s_Instance.itemInven.Clear();

			DBG.Log("ResetItemInven " + response.Result);
		}
	}

	public void GMUpLordLevelButton()
	{
		// Blocks the request locally at Const.c_iMaxLordLevel. The server still decides the
		// resulting level.
		if (EpicTales.s_Instance.m_iLordLevel >= Const.c_iMaxLordLevel)
			return;

		if (NetworkMgr.IsConnected())
			StartCoroutine(StartChangeLordLevel(1));
	}

	public void GMDownLordLevelButton()
	{
		// Level 1 is the floor. Pressing the button at level 1 sends nothing.
		if (EpicTales.s_Instance.m_iLordLevel <= 1)
			return;

		if (NetworkMgr.IsConnected())
			StartCoroutine(StartChangeLordLevel(-1));
	}

	/// <summary>
	/// num is the signed step, +1 or -1. The server answers with the new absolute level, and that
	/// value replaces the local one instead of adding num to it.
	/// </summary>
	IEnumerator StartChangeLordLevel(int num)
	{
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMChangeLordLevelOPR", num);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			EpicTales.s_Instance.m_iLordLevel = response.Result;
			// Experience is reset to 0 on any level change. The two MainUserInfo refresh calls
			// then redraw level and experience from these new values.
			EpicTales.s_Instance.m_iLordExp = 0;

			lordLevelText.text = string.Format("Lv {0}", EpicTales.s_Instance.m_iLordLevel.ToString());

			MainUserInfo.sInstance.RefreshLordLevel();
			MainUserInfo.sInstance.RefreshLordExp();

			DBG.Log("Lord Level = " + response.Result);
		}
	}

	public void GMResetAllHeroLevel()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(StartResetAllHeroLevel());
	}

	IEnumerator StartResetAllHeroLevel()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMResetAllHeroLevelOPR");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			var baseObjDic = EpicTales.s_Instance.baseObjDic;
			// Walks a copy of the keys rather than the dictionary itself. Only entries with grade
			// 1 or more, the owned ones, are reset.
			var vNumList = new List<int>(baseObjDic.Keys);

			for (int i = 0; i < vNumList.Count; ++i)
			{
				var obj = baseObjDic[vNumList[i]];
				if (obj.m_iGrade >= 1)
				{
					obj.m_iHeroExp = 0;
					obj.m_iHeroLevel = 1;

					// Every skill slot of an owned hero goes back to level 1, whatever the length
					// of its skillSlot array.
					for (int j = 0; j < obj.skillSlot.Length; ++j)
						obj.skillSlot[j].m_iLevel = 1;
				}
			}

			DBG.Log("Reset AllHeroLevel");
		}
	}

	public void GMResetHeroGrade()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(StartResetHeroGrade());
	}

	IEnumerator StartResetHeroGrade()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMResetHeroGradeOPR");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			BaseElementDic heroDic = EpicTales.s_Instance.baseObjDic;
			List<int> keys = new List<int>(heroDic.Keys);

			for (int i = 0; i < keys.Count; ++i)
			{
				// Only owned heroes (grade above 0) change: grade becomes 1, transcendence 0, and
				// hero level is capped at 80. For example, a level 95 hero drops to 80 and a level
				// 60 hero stays at 60.
				if (heroDic[keys[i]].m_iGrade > 0)
				{
					heroDic[keys[i]].m_iGrade = 1;
					heroDic[keys[i]].m_iTranscendenceValue = 0;

					if (heroDic[keys[i]].m_iHeroLevel > 80)
						heroDic[keys[i]].m_iHeroLevel = 80;
				}
			}

			// Called only after every grade change above is applied.
			MainMenuCharManager.sInstance.CreateChar();

			DBG.Log("ResetHeroGrade Complate");
		}
		else
			DBG.Log("ResetHeroGrade Fail");
	}

	public void GMResetHeroUpgrade()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(StartResetHeroUpgrade());
	}

	IEnumerator StartResetHeroUpgrade()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMResetHeroUpgradeOPR");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			BaseElementDic heroDic = EpicTales.s_Instance.baseObjDic;
			List<int> keys = new List<int>(heroDic.Keys);

			for (int i = 0; i < keys.Count; ++i)
			{
				var heroId = keys[i];

				if (heroDic[keys[i]].m_iGrade > 0)
				{
					heroDic[heroId].m_iUpgrade = 1;

					// Looks up the hero's proto entry by the same key. The three equip slots are
					// reset from its equipSlot1..3 values.
					HeroElement he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[heroId];

					// For each slot, the vnum, experience, upgrade total and equipElement are set
					// before SetUpdateEquipStat runs, so the stat update sees the reset values. A
					// missing key in heroElementDic or equipElementDic throws here.
					heroDic[heroId].equipSlot[0].Vnum		= he.equipSlot1;
					heroDic[heroId].equipSlot[0].equipExp		= 0;
					heroDic[heroId].equipSlot[0].totalUpgrade	= 0;
					heroDic[heroId].equipSlot[0].equipElement	= EpicTales.s_Instance.m_protoDataMgr.equipElementDic[he.equipSlot1];
					heroDic[heroId].equipSlot[0].SetUpdateEquipStat();

					heroDic[heroId].equipSlot[1].Vnum		= he.equipSlot2;
					heroDic[heroId].equipSlot[1].equipExp		= 0;
					heroDic[heroId].equipSlot[1].totalUpgrade	= 0;
					heroDic[heroId].equipSlot[1].equipElement	= EpicTales.s_Instance.m_protoDataMgr.equipElementDic[he.equipSlot2];
					heroDic[heroId].equipSlot[1].SetUpdateEquipStat();

					heroDic[heroId].equipSlot[2].Vnum		= he.equipSlot3;
					heroDic[heroId].equipSlot[2].equipExp		= 0;
					heroDic[heroId].equipSlot[2].totalUpgrade	= 0;
					heroDic[heroId].equipSlot[2].equipElement	= EpicTales.s_Instance.m_protoDataMgr.equipElementDic[he.equipSlot3];
					heroDic[heroId].equipSlot[2].SetUpdateEquipStat();
				}
			}

			DBG.Log("ResetHeroUpgrade Complate");
		}
	}

	public void GMAddInvenItem()
	{
		// Checks locally that the vnum exists in itemElementDic. StartAddInvenItem parses the
		// field again on its own.
		int inputVNum = System.Convert.ToInt32(inputItemVNumText.text);

		if (EpicTales.s_Instance.m_protoDataMgr.itemElementDic.ContainsKey(inputVNum))
		{
			if (NetworkMgr.IsConnected())
				StartCoroutine(StartAddInvenItem());
		}
		else
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("아이템이 존재하지 않습니다.");
		}
	}

	IEnumerator StartAddInvenItem()
	{
		// Parses the field again when the coroutine starts, so the value sent is whatever the
		// field holds now.
		int inputVNum = System.Convert.ToInt32(inputItemVNumText.text);
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMAddInvenItemOPR", inputVNum);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// The server's int result is passed to SetInvenItem as the count for this vnum.
			EpicTales.s_Instance.SetInvenItem(inputVNum, response.Result);
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("아이템이 추가되었습니다.");
			DBG.Log("AddInvenItem Complate");
		}
		else if (response.ReturnCode == 40)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("아이템이 존재하지 않습니다.");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMAddHero()
	{
		int inputVNum = System.Convert.ToInt32(inputHeroVNumText.text);

		// Two local checks: the vnum must be a key in baseObjDic and its grade must be 0, meaning
		// not yet owned. Each failure shows its own popup.
		if (EpicTales.s_Instance.baseObjDic.ContainsKey(inputVNum))
		{
			if (EpicTales.s_Instance.baseObjDic[inputVNum].m_iGrade == 0)
			{
				if (NetworkMgr.IsConnected())
					StartCoroutine(StartAddHero());
			}
			else
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting("이미 있는 영웅입니다.");
			}
		}
		else
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("영웅이 존재하지 않습니다.");
		}
	}

	IEnumerator StartAddHero()
	{
		int inputVNum = System.Convert.ToInt32(inputHeroVNumText.text);
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMAddHeroOPR", inputVNum);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// The entry updated is the one keyed by the server's returned vnum. It becomes owned
			// with grade 1 and upgrade 1.
			EpicTales.s_Instance.baseObjDic[response.Result].m_iGrade = 1;
			EpicTales.s_Instance.baseObjDic[response.Result].m_iUpgrade = 1;
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("영웅이 추가되었습니다.");
			DBG.Log("AddHero Complate");
		}
		else if (response.ReturnCode == 14)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("영웅이 존재하지 않습니다.");
		}
		else if (response.ReturnCode == 16)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("이미 있는 영웅입니다.");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMAddAvatar()
	{
		int inputVNum = System.Convert.ToInt32(inputSummonVNumText.text);

		// Accepts only 2001 to 2999, bounds excluded, and the vnum must also be a key in
		// heroElementDic.
		if (inputVNum > 2000 && inputVNum < 3000)
		{
			if (EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(inputVNum))
			{
				if (NetworkMgr.IsConnected())
					StartCoroutine(StartAddAvatar());
			}
			else
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting("아바타가 존재하지 않습니다.");
			}
		}
		else
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("존재하지 않습니다.");
		}
	}

	public void GMAddSoulStone()
	{
		int inputVNum = System.Convert.ToInt32(inputSoulStoneVNumText.text);
		int inputGrade = System.Convert.ToInt32(inputSoulStoneGradeText.text);

		// The grade is checked first and must be 1 to 6 inclusive. The vnum range 70001 to 79999
		// is checked after, followed by lookup in soulStoneElementDic.
		if (inputGrade < 1 || inputGrade > 6)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("등급은 1~6");
			return;
		}

		if (inputVNum > 70000 && inputVNum < 80000)
		{
			if (EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic.ContainsKey(inputVNum))
			{
				if (NetworkMgr.IsConnected())
					StartCoroutine(StartAddSoulStone());
			}
			else
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting("영혼석이 존재하지 않습니다.");
			}
		}
		else
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("존재하지 않습니다.");
		}
	}

	IEnumerator StartAddAvatar()
	{
		int inputVNum = System.Convert.ToInt32(inputSummonVNumText.text);
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMAddAvatarOPR", inputVNum);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// Keyed by the server's result. A hero that is already owned or already has soul
			// stones only gains one soul stone. Otherwise, for example grade 0 and 0 stones, it is
			// set to grade 0 and upgrade 1 and gets its first stone.
			if (EpicTales.s_Instance.baseObjDic[response.Result].m_iGrade > 0 || EpicTales.s_Instance.baseObjDic[response.Result].m_iSoulStone > 0)
			{
				EpicTales.s_Instance.baseObjDic[response.Result].m_iSoulStone += 1;
			}
			else
			{
				EpicTales.s_Instance.baseObjDic[response.Result].m_iGrade = 0;
				EpicTales.s_Instance.baseObjDic[response.Result].m_iUpgrade = 1;
				EpicTales.s_Instance.baseObjDic[response.Result].m_iSoulStone += 1;
			}

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("아바타가 추가되었습니다.");
			DBG.Log("AddHero Complate");
		}
		else if (response.ReturnCode == 14)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("아바타가 존재하지 않습니다.");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	IEnumerator StartAddSoulStone()
	{
		int inputVNum = System.Convert.ToInt32(inputSoulStoneVNumText.text);
		int inputGrade = System.Convert.ToInt32(inputSoulStoneGradeText.text);
		Response<SvrSoulStone> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<SvrSoulStone>("sendGMAddSoulStoneOPR", inputVNum, inputGrade);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// Builds the client soul stone from the server record: vnum and main option go to the
			// constructor, then serial number, grade and reinforce total are set.
			ProtoSoulStone soulStone = new ProtoSoulStone(response.Result.Vnum, response.Result.MainOptionID);
			soulStone.slotKey				= response.Result.SerNum;
			soulStone.grade					= response.Result.Grade;
			soulStone.totalReinforce		= response.Result.Reinforce;

			// Sub-options are matched by index. A sub-option ID missing from
			// soulStoneSubOptionDataElementDic becomes abilityType None with value 0 rather than
			// failing.
			for (int j = 0; j < response.Result.SubOptionID.Count; ++j)
			{
				if (EpicTales.s_Instance.m_protoDataMgr.soulStoneSubOptionDataElementDic.ContainsKey(response.Result.SubOptionID[j]))
				{
					soulStone.subOption[j].abilityType	= EpicTales.s_Instance.m_protoDataMgr.soulStoneSubOptionDataElementDic[response.Result.SubOptionID[j]].AbilityType;
					soulStone.subOption[j].Value		= response.Result.SubValue[j];
				}
				else
				{
					soulStone.subOption[j].abilityType	= eAbilityType.None;
					soulStone.subOption[j].Value		= 0;
				}
			}

			// The stone is stored in the inventory under its server serial number.
			EpicTales.s_Instance.soulStoneInven.Add(response.Result.SerNum, soulStone);

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("영혼석이 추가되었습니다.");
			DBG.Log("AddSoulStone Complate");
		}
		else if (response.ReturnCode == 14)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("영혼석이 존재하지 않습니다.");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMResetAdventure()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(StartResetAdventrue());
	}

	IEnumerator StartResetAdventrue()
	{
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMResetAdventrueOPR");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// Goes through acts in ascending key order and zeroes the clear, star, challenge and
			// charge counters of every stage.
			var advDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
			List<int> actNumList = new List<int>(advDic.Keys);
			actNumList.Sort();

			for (int i = 0; i < advDic.Count; ++i)
			{
				List<StageElement> stageList = advDic[actNumList[i]].stageElement;
				for (int j = 0; j < stageList.Count; ++j)
				{
					stageList[j].ClearCount      = 0;
					stageList[j].ClearStar       = 0;
					stageList[j].ChallengeCount  = 0;
					stageList[j].ChargeCnt		 = 0;
				}
			}
			// The server result replaces m_iAdventureHeroStep.
			EpicTales.s_Instance.m_iAdventureHeroStep = response.Result;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("모험 초기화!");
			DBG.Log("Succese Reset Adventrue Data");
		}
		else
			DBG.Log("Fail Reset Adventrue Data");
	}

	public void GMResetAdventureChargeCount()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(CoGMResetAdventureChargeCount());
	}

	IEnumerator CoGMResetAdventureChargeCount()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMResetAdventrueChargeCountOPR");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// Same walk as the full reset, but only ChargeCnt is zeroed. Clears and stars are
			// kept.
			var advDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
			List<int> actNumList = new List<int>(advDic.Keys);
			actNumList.Sort();

			for (int i = 0; i < advDic.Count; ++i)
			{
				List<StageElement> stageList = advDic[actNumList[i]].stageElement;
				for (int j = 0; j < stageList.Count; ++j)
				{
					stageList[j].ChargeCnt = 0;
				}
			}

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("모험 초기화 횟수 초기화!");
			DBG.Log("Succese Reset Adventrue ChargeCount Data");
		}
		else
			DBG.Log("Fail Reset Adventrue ChargeCount Data");
	}

	public void GMOpenAdventureStage()
	{
		// The act and stage inputs are 1-based and are turned into 0-based indexes. Act input 2
		// and stage input 3 give the second-smallest act key and the third stage of that act.
		int actNum        = System.Convert.ToInt32(inputActNum.text)-1;
		int stageNum      = System.Convert.ToInt32(inputStageNum.text)-1;
		// An empty star field defaults to 1. Values over 255 make Convert.ToByte throw
		// OverflowException.
		byte starNum      = inputHeroStarNum.text == string.Empty ? (byte)1 : System.Convert.ToByte(inputHeroStarNum.text);

        var advDic                  = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
        List<int> actNumList        = new List<int>(advDic.Keys);
        actNumList.Sort();

        // The act index must fall within the sorted key list, and the stage index within that
        // act's stageElement list.
        if (actNum < 0 || actNum >= actNumList.Count || advDic.ContainsKey(actNumList[actNum]) == false)
        {
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("액트가 존재 하지 않습니다.");
            return;
        }

        if (stageNum < 0 || advDic[actNumList[actNum]].stageElement.Count <= stageNum)
        {
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("스테이지가 존재 하지 않습니다.");
            return;
        }

        // Rejects star counts above 3. Zero passes.
        if (starNum > 3 || starNum < 0)
        {
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("1~3 사이의 값을 입력하세요");
            return;
        }

        if (NetworkMgr.IsConnected())
			StartCoroutine(CoGMOpenAdventureStage());
	}

	IEnumerator CoGMOpenAdventureStage()
	{
		// Rebuilds the same indexes and sorted key list from the input fields. This relies on
		// GMOpenAdventureStage having already validated them.
		int actNum        = System.Convert.ToInt32(inputActNum.text)-1;
		int stageNum      = System.Convert.ToInt32(inputStageNum.text)-1;
		byte starNum      = inputHeroStarNum.text == string.Empty ? (byte)1 : System.Convert.ToByte(inputHeroStarNum.text);

		var advDic					= EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		List<int> actNumList		= new List<int>(advDic.Keys);
		actNumList.Sort();

		Response<int> response = null;
		// Sends the act key, the target stage's StageNum (not its index) and the star count.
		response= NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMOpenAdventrueStageOPR", actNumList[actNum], advDic[actNumList[actNum]].stageElement[stageNum].StageNum, starNum);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			bool bCheck = false;

			// Marks stages as cleared in ascending act order, up to and including the target
			// stage.
			for (int i = 0; i < advDic.Count; ++i)
			{
				// Skips an act whose key is 1201 or more when its sorted position i gives i % 15
				// == 14, for example the 15th and 30th acts in order. Its stages are left
				// unchanged.
				if (actNumList[i] >= 1201 && i % 15 == 14)
					continue;

				List<StageElement> stageList = advDic[actNumList[i]].stageElement;
				for (int j = 0; j < stageList.Count; ++j)
				{
					stageList[j].ClearCount = 1;
					// Acts with keys of 1201 or more get the requested star count. Lower acts
					// always get 3 stars.
					stageList[j].ClearStar = actNumList[i] >= 1201 ? starNum : 3;
					stageList[j].ChallengeCount = 1;

					// The check comes after the assignments, so the target stage is itself marked.
					// The walk stops at the first stage whose StageNum equals the target's.
					if (stageList[j].StageNum == advDic[actNumList[actNum]].stageElement[stageNum].StageNum)
					{
						bCheck = true;
						break;
					}
				}

				if (bCheck)
					break;
			}

			// The hero step returned by the server is stored, as in the full reset.
			EpicTales.s_Instance.m_iAdventureHeroStep = response.Result;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("모험 오픈!");
			DBG.Log("Succese Open Adventrue Stage Data");
		}
		else
			DBG.Log("Fail Open Adventrue Stage Data");
	}

	public void GMAddAutoBattleTicket()
	{
		int inputNum = System.Convert.ToInt32(inputAutoTicketText.text);

		// Counts below 1 are rejected locally.
		if (inputNum < 1)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("1이상의 숫자를 입력하세요");
			return;
		}

		if (NetworkMgr.IsConnected())
			StartCoroutine(CoAddAutoTicket());
	}

	IEnumerator CoAddAutoTicket()
	{
		int inputNum = System.Convert.ToInt32(inputAutoTicketText.text);
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMAddAutoBattleTicketOPR", inputNum);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// The local inventory is updated with fixed vnum 60700 and the requested count, not a
			// value taken from the response.
			EpicTales.s_Instance.SetInvenItem(60700, inputNum);

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("추가완료!");
			DBG.Log("Add AutoTicket Complate!");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMHaveHeroChangeUpgrade4()
	{
		// The one handler with an offline branch. Without a connection, the grade change and
		// redraw are applied locally only and never sent to the server.
		if (NetworkMgr.IsConnected())
			StartCoroutine(CoHaveHeroChangeUpgrade4());
		else
		{
			ChangeHaveHeroUpgrade4();

			MainMenuCharManager.sInstance.CreateChar();
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
	}

	void ChangeHaveHeroUpgrade4()
	{
		BaseElementDic baseDic = EpicTales.s_Instance.baseObjDic;
		List<int> keyList = new List<int>(baseDic.Keys);

		for (int i = 0; i < keyList.Count; ++i)
		{
			// Skips heroes with neither grade nor soul stones. Any other hero under grade 5 is
			// raised to 5, and grade 5 or above is left alone. Grade 0 with 2 stones becomes 5,
			// and grade 6 stays 6.
			if (baseDic[keyList[i]].m_iGrade <= 0 && baseDic[keyList[i]].m_iSoulStone <= 0)
				continue;

			if (baseDic[keyList[i]].m_iGrade < 5)
				baseDic[keyList[i]].m_iGrade = 5;
		}
	}

	IEnumerator CoHaveHeroChangeUpgrade4()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMHaveHeroChangeGrade4OPR");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			ChangeHaveHeroUpgrade4();

			MainMenuCharManager.sInstance.CreateChar();
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
	}

	public void GMAddCoins()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(CoAddCoins());
	}

	IEnumerator CoAddCoins()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMAddCoinExchangeCoins");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			var coinExchangeDic = EpicTales.s_Instance.coinExchangeDic;
			List<int> vNumList = new List<int>(coinExchangeDic.Keys);
			// Adds a fixed 10000 to every coinExchangeDic entry locally. The bool response carries
			// no amounts.
			for (int i = 0; i < vNumList.Count; ++i)
				coinExchangeDic[vNumList[i]].ExchangeCoin += 10000;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else
			DBG.Log(response.ReturnCode);
	}

	public void GMHSTicketAsOne()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(CoHSTicketAsOne());
	}

	IEnumerator CoHSTicketAsOne()
	{
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMHeroStoryTicketAsOne");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{		
			// Sets the ticket count to 1 locally. The int in the response is not read.
			EpicTales.s_Instance.m_iHeroStoryTicket = 1;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMAddFriendShip()
	{
		int inputNum = System.Convert.ToInt32(inputAddFriendShipText.text);

		// Rejects the request when the current value plus the input would go over 500. With 480,
		// adding 20 passes and adding 30 is blocked. The server's return code 15 shows the same
		// popup.
		if (EpicTales.s_Instance.m_iFriendShip + inputNum > 500)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("더 이상 추가 할 수 없습니다.");
			return;
		}

		if (NetworkMgr.IsConnected())
			StartCoroutine(CoAddFriendShip());
	}

	IEnumerator CoAddFriendShip()
	{
		int inputNum = System.Convert.ToInt32(inputAddFriendShipText.text);
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMAddFriendShip", inputNum);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{		
			// The server's total replaces the local friendship value instead of adding the input
			// to it.
			EpicTales.s_Instance.m_iFriendShip = response.Result;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else if (response.ReturnCode == 15)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("더 이상 추가 할 수 없습니다.");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMResetAbyssTicket()
	{
		// Proceeds only while m_iAbyssTicket is above 0. The new count comes from the server
		// result.
		if (EpicTales.s_Instance.m_iAbyssTicket <= 0)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("티켓이 가득합니다.");
			return;
		}

		if (NetworkMgr.IsConnected())
			StartCoroutine(CoGMResetAbyssTicket());
	}

	IEnumerator CoGMResetAbyssTicket()
	{
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMResetAbyssTicket");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{		
			EpicTales.s_Instance.m_iAbyssTicket = response.Result;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMChangeAbyssClearStep()
	{
		int inputStep = System.Convert.ToInt32(inputAbyssStep.text);

		// Valid steps run from 0 up to and including the ABYSS tower's stage count. With 50
		// stages, both 0 and 50 are accepted. The value is cast to short for the request.
		if (inputStep < 0 || EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count < inputStep)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(string.Format("Clear Step 0 ~ {0}숫자를 입력해 주세요.", EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count));
			return;
		}

		if (NetworkMgr.IsConnected())
			StartCoroutine(CoGMChangeAbyssClearStep((short)inputStep));
	}

	IEnumerator CoGMChangeAbyssClearStep(short clearStep)
	{
		Response<short> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<short>("sendGMChangeAbyssClearStep", clearStep);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{		
			// The clear step returned by the server is stored on the ABYSS tower element. Return
			// code 102 has its own popup.
			EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].ClearStep = response.Result;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else if (response.ReturnCode == 102)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("DBError.");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMResetArenaChallCntReset()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(CoGMResetArenaChallCntReset());
	}

	IEnumerator CoGMResetArenaChallCntReset()
	{
		Response<int> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendGMResetArenaChallCntReset");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{		
			// The server's count is stored as m_ArenaResetCnt.
			EpicTales.s_Instance.m_ArenaResetCnt = response.Result;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMPackageCntReset()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(CoGMPackageCntReset());
	}

	IEnumerator CoGMPackageCntReset()
	{
		Response<SvrPackageShop> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<SvrPackageShop>("sendGMPackageCntReset");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{		
			// The whole package shop state from the response is handed to SetPackageShop.
			EpicTales.s_Instance.SetPackageShop(response.Result);

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMResetAdventureCrownReward()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(CoGMResetAdventureCrownReward());
	}

	IEnumerator CoGMResetAdventureCrownReward()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMAdventureCrownRewardReset");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{			
			// All three crown reward received values are zeroed after server success.
			EpicTales.s_Instance.m_iAdventureCrownRewardRecv1 = 0;
			EpicTales.s_Instance.m_iAdventureCrownRewardRecv2 = 0;
			EpicTales.s_Instance.m_iAdventureCrownRewardRecv3 = 0;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public void GMResetAdventureActCrownReward()
	{
		if (NetworkMgr.IsConnected())
			StartCoroutine(CoGMResetAdventureActCrownReward());
	}

	IEnumerator CoGMResetAdventureActCrownReward()
	{
		Response<bool> response = null;

		response = NetworkMgr.GameServer.SendOPREncrypted<bool>("sendGMAdventureActCrownRewardReset");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// Same as the crown reward reset, but for the three act crown reward values.
			EpicTales.s_Instance.m_iAdventureActCrownRewardRecv1 = 0;
			EpicTales.s_Instance.m_iAdventureActCrownRewardRecv2 = 0;
			EpicTales.s_Instance.m_iAdventureActCrownRewardRecv3 = 0;

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting("적용 완료!");
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}
}
