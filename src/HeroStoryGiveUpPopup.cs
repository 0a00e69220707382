/*
 * A confirm popup shows the hero story ticket count. On confirm it sends a give-up request to the
 * game server, stores the returned byte as the hero story sub page and refreshes the hero story
 * menu. The popup closes after the reply, whether it succeeded or failed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using Locus.NetMessage;
using SimpleJson;

public class HeroStoryGiveUpPopup : UIPopup 
{
	public Text challCntText;

	public void SettingPopup()
	{
		this.challCntText.text = EpicTales.s_Instance.m_iHeroStoryTicket.ToString();
	}

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroStoryGiveUpPopup);
	}

	public void ClickGiveUpBtn()
	{
		// When there is no connection, nothing is sent and the popup stays open.
		if (NetworkMgr.IsConnected() == true)
		{
			StartCoroutine(CoSendHeroStoryRewardItem());
		}
	}

	IEnumerator CoSendHeroStoryRewardItem()
	{
		var response = NetworkMgr.GameServer.SendOPREncrypted<byte>("sendGiveUpHeroStoryOPR");
		yield return response.WaitUntilDoneWithLoadingBar();
		
		if (response.IsSucceeded == true)
		{
			EpicTales.s_Instance.m_iHeroStorySubPage = response.Result;
			UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();
			DBG.Log("send GiveUpHeroStory End");
		}
		else
		{
			// A failed response goes to the shared error handling; the popup still closes
			// afterwards.
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}

		this.HidePopup();
	}
}
