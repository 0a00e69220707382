/*
 * Buys a fixed bundle for gems. ClickBuyBtn checks the local gem balance and the current stock of
 * item 60700, then starts a coroutine that sends an encrypted request. On success it applies the
 * server's gem total, adds 100 of item 60700 to the inventory, and refreshes the nine-unit select
 * popup's ticket text and notice object. Known failure codes open matching popups, and the popup
 * hides itself after any server reply.
 */
using UnityEngine;
using System.Collections;


using Locus.NetMessage;

public class BuyAutoBattleTicketPopup : MonoBehaviour
{
	public void HidePopup()
	{
		gameObject.SetActive(false);
	}

	public void ClickBuyBtn()
	{
		// The 120 threshold is only a client-side precheck; the server reply still decides, and a
		// NotEnoughGem return opens the same popup.
		if (EpicTales.s_Instance.m_iGem < 120)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
			return;
		}
		// A purchase is refused while any of item 60700 is still held, so stock is only topped up
		// from zero.
		if (EpicTales.s_Instance.GetInvenItemCount(60700) > 0)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4261));
			return;
		}

		if (NetworkMgr.IsConnected())
			StartCoroutine(CoBuyAutoBattleTicket());
	}
	private IEnumerator CoBuyAutoBattleTicket()
	{
		var response = NetworkMgr.GameServer.SendOPREncrypted<int>("sendBuyAutoBattleTicketOPR");
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			// Result carries the gem balance after the purchase, so it replaces the local value
			// instead of being subtracted from it.
			EpicTales.s_Instance.m_iGem = response.Result;
			SvrRewardItem addItem = new SvrRewardItem();
			addItem.Vnum = 60700;
			addItem.Cnt = 100;
			
			EpicTales.s_Instance.AddRewardItemToInven(addItem);
			UIManager.s_Instance.m_NineUnitSelectPopup.RefreshAutoBattleTicketText();
			UIManager.s_Instance.m_NineUnitSelectPopup.fiveEnemyTabManager.SetNotiObj();
		}
		else if (response.ReturnCode == (int)ErrorCode.NotEnoughGem)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
		}
		else if (response.ReturnCode == (int)ErrorCode.NotEnoughCount)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4261));
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
		
		// Reached on every branch, so the popup closes after success and failure alike.
		HidePopup();
	}
}
