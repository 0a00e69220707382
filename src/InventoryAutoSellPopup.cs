/*
 * Previews and performs a bulk sale of every inventory item of type BuyItem. SettingPopup lists
 * those items with their counts in the icon slots and sums their sell value into the gold label.
 * ClickSell then asks the server to sell them all. On success it takes the gold total from the
 * reply, removes the items locally and refreshes the inventory menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

public class InventoryAutoSellPopup : UIPopup
{
	public Text mt_GoldCount;
	public Image[] mi_ItemIcon;
	public Text[] mt_ItemCount;
	
	int mi_Gold = 0;
	/// <summary>
	/// Blocks a second request while one is in flight. It is cleared at the end of the coroutine
	/// after both success and failure.
	/// </summary>
	bool mb_SendAllSell = false;
	
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.InventoryAutoSellPopup);
	}
	
	public void SettingPopup()
	{
		SetItem();
	}
	void SetItem()
	{
		// Every slot is hidden first, so only slots filled below stay visible.
		for(int i =0 ; i < mi_ItemIcon.Length; i++)
		{
			mi_ItemIcon[i].gameObject.SetActive(false);
		}
		
		int tmpIdx = 0;
		mi_Gold = 0;
		foreach(KeyValuePair<int,ProtoItem> tmpItem in EpicTales.s_Instance.itemInven)
		{
			if(tmpItem.Value.itemElement.ItemType != eItemType.BuyItem)
			{
				continue;
			}
			
			mi_ItemIcon[tmpIdx].gameObject.SetActive(true);
			mi_ItemIcon[tmpIdx].sprite = EpicTales.s_Instance.getItemIcon(tmpItem.Value.itemElement.ItemIcon);
			if(tmpItem.Value.Count > 1)
			{
				mt_ItemCount[tmpIdx].text = string.Format("x{0}",tmpItem.Value.Count);
			}
			else
			{
				mt_ItemCount[tmpIdx].text = " ";
			}
				// Each item adds its sell price times its count, e.g. 3 items worth 50 add 150.
				mi_Gold += tmpItem.Value.itemElement.Sell * tmpItem.Value.Count;
			tmpIdx ++;
		}
		mt_GoldCount.text = mi_Gold.ToString("n0");
	}
	
	public void ClickCancel()
	{
		HidePopup();
	}
	public void ClickSell()
	{
		if(NetworkMgr.IsConnected() == false)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
		}
		else
		{
			if(mb_SendAllSell)
				return;
			
			mb_SendAllSell = true;
			
			StartCoroutine("SendAllBuyItemSell");
		}
	}
	IEnumerator SendAllBuyItemSell()
	{
		var result = NetworkMgr.GameServer.SendOPREncrypted<int> ("SendGoldItemAllSell");
		
		yield return result.WaitUntilDoneWithLoadingBar ();
		
		if (result.IsSucceeded) 
		{
			EpicTales.s_Instance.m_iGold = result.Result;
			
			// The keys are copied first so that removing items does not disturb the enumeration.
			List<int> keys = new List<int>(EpicTales.s_Instance.itemInven.Keys);
			for (int i = 0; i < keys.Count; ++i)
			{
				var item = EpicTales.s_Instance.itemInven[keys[i]];
				if(item.itemElement.ItemType == eItemType.BuyItem)
				{
					EpicTales.s_Instance.DelInvenItem(item.Vnum,item.Count);
				}
			}
			
			EpicTales.s_Instance.m_InfoNotifyData.setNotify();
			UIManager.s_Instance.m_InventoryMenu.SettingMenu(true);
			EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(16);
			HidePopup();
		} 
		else 
		{
			if(result.ReturnCode == 32)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup,false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(185));
			}
			else
			{
				NetworkMgr.Instance.ProcessError(result);
				DBG.Log(result.ReturnCode);
			}
		}
		mb_SendAllSell = false;
	}
	
}
