/*
 * Shows and pays for another round of challenges on the current adventure stage. SettingPopup must
 * run first: it caches the stage's StageElement from the adventure table, shows the remaining
 * charges out of 3, and picks the gem price from how many charges were already used. ClickResetBtn
 * rechecks the charge limit and the gem balance, then a coroutine asks the server to reset. On
 * success the cached StageElement itself is changed, the adventure menu cells are redrawn if
 * visible, and the gem balance comes from the server result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Locus.NetMessage;

public class ChargeEnterCntPopup : MonoBehaviour 
{
	public LocalizedText stageText;
	public LocalizedText resetCntText;
	public Text gemNumText;

	/// <summary>
	/// Set in SettingPopup and read by every other method without a null check.
	/// </summary>
	StageElement stageInfo;
	/// <summary>
	/// Price chosen by SetGemNum; ClickResetBtn compares the gem balance against it.
	/// </summary>
	int currentGemNum;

	public void SettingPopup()
	{
		stageText.text = string.Format("{0}\n<color=#FFF1BA>{1}</color>", EpicTales.s_Instance.stageInfo.stageName, Translation.GetStr(4042));
		stageInfo = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
		// Remaining charges are shown as 3 minus used, e.g. ChargeCnt 1 gives "2 / 3".
		resetCntText.text = string.Format("{0} / {1}", 3 - stageInfo.ChargeCnt, 3); 
		SetGemNum();
	}

	public void HidePopup()
	{
		gameObject.SetActive(false);
	}

	void SetGemNum()
	{
		// Each used-charge count maps to its own price constant: 0 uses the first, 1 the second, 2
		// the third.
		switch (stageInfo.ChargeCnt)
		{
		case 0: 
			currentGemNum = Const.c_iAdventureEliteResetGemCnt1;
			break;
		case 1:
			currentGemNum = Const.c_iAdventureEliteResetGemCnt2;
			break;
		case 2:
			currentGemNum = Const.c_iAdventureEliteResetGemCnt3;
			break;
		}

		gemNumText.text = currentGemNum.ToString();
	}

	public void ClickResetBtn()
	{
		// Local guard against the constant limit; the server's NotEnoughCount reply for the same
		// case shows the same string 10116.
		if (stageInfo.ChargeCnt >= Const.c_iMaxAdventureResetCnt)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10116));
			return;
		}

		if (EpicTales.s_Instance.m_iGem < currentGemNum)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
			return;
		}

		if (NetworkMgr.IsConnected())
			StartCoroutine(StartResetChallengeCnt());
	}

	IEnumerator StartResetChallengeCnt()
	{
		var response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendResetChallengeCntOPR", EpicTales.s_Instance.stageInfo.iMapIdx, EpicTales.s_Instance.stageInfo.iStageIdx);
		yield return response.WaitUntilDoneWithLoadingBar();
		
		if (response.IsSucceeded)
		{
			DBG.Log("ResetChallengeCntComplate!");

			// Writing to the shared StageElement lets the stage menu and the select popup see the
			// reset without reloading data.
			stageInfo.ChallengeCount = 0;
			stageInfo.ChargeCnt = stageInfo.ChargeCnt + 1;
			UIManager.s_Instance.m_NineUnitSelectPopup.HSPHideSelectStageStateText();

			// Stage cells are redrawn only when the adventure menu exists and is active, since
			// SettingCell rebuilds them from the stage data just changed.
			if (UIManager.s_Instance.m_AdventureMenu != null && UIManager.s_Instance.m_AdventureMenu.gameObject.activeSelf)
			{
				UIManager.s_Instance.m_AdventureMenu.stageCellManager.SettingCell(UIManager.s_Instance.m_AdventureMenu.currentActNum);
			}
			
			// The server returns the remaining gem balance, which is assigned as is.
			EpicTales.s_Instance.m_iGem = response.Result;
			EpicTales.s_Instance.SetRetention("Buy_EliteAdvanture");
			// Only success closes this popup; the error branches leave it open behind the notice.
			HidePopup();

		}
		else if (response.ReturnCode == (int)ErrorCode.NoStageInfo)
		{
			DBG.Log(ErrorCode.NoStageInfo);
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10114));
		}
		else if (response.ReturnCode == (int)ErrorCode.NotEnoughRepeatCount)
		{
			DBG.Log(ErrorCode.NotEnoughRepeatCount);
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10115));
		}
		else if (response.ReturnCode == (int)ErrorCode.NotEnoughCount)
		{
			DBG.Log(ErrorCode.NotEnoughCount);
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(10116));
		}
		else if (response.ReturnCode == (int)ErrorCode.NotEnoughGem)
		{
			DBG.Log(ErrorCode.NotEnoughGem);
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
		}
		else
		{
			// Codes not handled above go to the shared network error handler.
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}
}
