/*
 * Shows the gem cost of the next skill-gem exchange, then checks connection, the exchange limit
 * and the gem balance on the client before sending a single purchase request. On success, the
 * server's returned skill points, gems and exchange count overwrite the shared game state.
 * SettingPopup must run before ClickOk, because ClickOk reads the cost it stores. mb_sendBuy
 * blocks a second request while the coroutine is still running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SkillGemBuyPopup : UIPopup {

	public Text mt_Msg;

	int mi_NeedGem = 0;

	bool mb_sendBuy = false;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.SkillGemBuyPopup);
	}

	public void SettingPopup()
	{
		// The current exchange count is the array index, so it must stay below the array length.
		// The message gets the cost, the exchanges left and the limit: with a limit of 5 and 2
		// used, it shows 3 left.
		mi_NeedGem = EpicTales.s_Instance.m_protoDataMgr.skillGemBuyGem[EpicTales.s_Instance.m_iSkillGemExchangeCnt];

		mt_Msg.text = string.Format(Translation.GetStr(262), mi_NeedGem, (Const.c_iMaxSkillGemExchangeCnt-EpicTales.s_Instance.m_iSkillGemExchangeCnt), Const.c_iMaxSkillGemExchangeCnt);
	}

	public void ClickOk()
	{
		if(!NetworkMgr.IsConnected())
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
			return;
		}
		
		if(EpicTales.s_Instance.m_iSkillGemExchangeCnt >= Const.c_iMaxSkillGemExchangeCnt)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
			return;
		}
		
		if(mi_NeedGem > EpicTales.s_Instance.m_iGem)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
			return;
		}
		
		// This check comes after the others, so a repeated tap while a request is pending does
		// nothing. coBuySkillGem clears the flag at its end whatever the outcome.
		if(mb_sendBuy) return;

		mb_sendBuy = true;
		StartCoroutine("coBuySkillGem");

	}

	public void ClickCancel()
	{
		HidePopup();
	}

	IEnumerator coBuySkillGem()
	{
		var response = NetworkMgr.GameServer.SendOPREncrypted<int, int, int>("SendBuySkillGem");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			EpicTales.s_Instance.m_iSkillPoint		= response.Result1;
			EpicTales.s_Instance.m_iGem			= response.Result2;
			EpicTales.s_Instance.m_iSkillGemExchangeCnt = response.Result3;

			UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu(true);
			EpicTales.s_Instance.SetRetention("Buy_Skill");
			
			HidePopup();
		}
		else
		{
			// Server codes 9 and 17 open the same popups as the local gem check and the
			// exchange-limit check.
			if(response.ReturnCode == 9)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
				UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
			}
			else if(response.ReturnCode == 17)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(205));
			}
			else
			{
				NetworkMgr.Instance.ProcessError(response);
				DBG.Log(response.ReturnCode);
			}
		}

		mb_sendBuy = false;
	}

}
