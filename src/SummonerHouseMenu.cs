/*
 * Drives the summoner house screen. Four buttons request a summon box by id through CoSummon,
 * which adds the rewards to the inventory and switches from the summon buttons to the result view.
 * HideSummonComplete and SettingMenu restore the buttons and speech bubble, and HideSummonComplete
 * also shows the goods canvas again. The item tooltip is built once from a template and reused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

public class SummonerHouseMenu : UIMenu
{
	public GameObject summonBtns;
	public GameObject speechBubble;
	public GameObject summonComplete;
	public SummonResultItemMgr summonItemMgr;

	SubInfoTooltip toolTip;
	
	public void HideMenu()
	{
		UIManager.s_Instance.HideMenu(MENUNAME_E.SummonerHouseMenu);
	}

	public void HideSummonComplete()
	{
		this.summonBtns.SetActive(true);
		this.speechBubble.SetActive(true);
		this.summonComplete.SetActive(false);
		
		UIManager.s_Instance.ViewGoodsCanvas(true);
	}
	
	public void SettingMenu()
	{
		this.summonBtns.SetActive(true);
		this.speechBubble.SetActive(true);
		this.summonComplete.SetActive(false);
	}

	public override void ShowTooltip()
	{
		// On first use the tooltip is cloned from EpicTales.s_Instance.ItemInfo and parented to
		// this menu with unit scale; later calls reuse it.
		if(toolTip == null)
		{
			GameObject OriginToolTip = EpicTales.s_Instance.ItemInfo;
			GameObject tempToolTip = Instantiate( OriginToolTip, Vector3.zero, Quaternion.identity ) as GameObject;
			toolTip = tempToolTip.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(transform);
			toolTip.transform.localScale = Vector3.one;
		}
		
		toolTip.InitTooltip();
	}

	// 골드 소환(1개)
	public void GoldSummon1()
	{
		if(NetworkMgr.IsConnected())
		{
			// Box ids 1 to 4 match the four summon buttons in the order they appear here; nothing
			// is sent while disconnected.
			StartCoroutine(CoSummon(1));
		}
	}

	// 골드 소환(10개)
	public void GoldSummon10()
	{
		if(NetworkMgr.IsConnected())
		{
			StartCoroutine(CoSummon(2));
		}
	}
	
	// 다이아 소환(1개)
	public void GemSummon1()
	{
		if(NetworkMgr.IsConnected())
		{
			StartCoroutine(CoSummon(3));
		}
	}

	// 다이아 소환(10개)
	public void GemSummon10()
	{
		if(NetworkMgr.IsConnected())
		{
			StartCoroutine(CoSummon(4));
		}
	}

	public IEnumerator CoSummon(int boxId)
	{
		Response<List<SvrRewardItem>> response = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>>("sendSummonerHouse", boxId);
		
		yield return response.WaitUntilDoneWithLoadingBar();
		
		if (response.IsSucceeded)
		{
			DBG.Log("sendSummonerHouse Count : " + response.Result.Count);
			for (int i = 0; i < response.Result.Count; i++)
			{
				EpicTales.s_Instance.AddRewardItemToInven(response.Result[i], false);
				DBG.Log("sendSummonerHouse Vnum : " + response.Result[i].Vnum);
			}

			// Notify data is recalculated after all rewards are added, so badges reflect the new
			// items.
			EpicTales.s_Instance.m_InfoNotifyData.setNotify();

			// 소환 결과 셋팅
			if(this.summonItemMgr != null)
			{
				summonItemMgr.ResultSetting(response.Result);
			}

			this.summonBtns.SetActive(false);
			this.speechBubble.SetActive(false);
			this.summonComplete.SetActive(true);

			UIManager.s_Instance.ViewGoodsCanvas(false);
		}
		else
		{
			// Return code 101 is only logged by its ErrorCode name; other failures go to the
			// shared error handler.
			if (response.ReturnCode == 101)
			{
				DBG.Log( ( (ErrorCode)response.ReturnCode ).ToString() );
			}
			else
			{
				NetworkMgr.Instance.ProcessError( response );
				DBG.Log( response.ReturnCode );
			}
		}
	}
}
