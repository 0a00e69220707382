/*
 * Runs the hero feeding popup, showing one selected hero beside a cell for each experience
 * material item. SettingPopup or RefreshPopup rebuilds both sides. Food cells report how many
 * units remain through setHeroEatFood, which converts that into added exp and redraws the hero
 * cell as a preview. SendExpUp sends the used amount, and on success the reply's level, exp and
 * item count are written back to the hero and inventory before everything is redrawn.
 * mb_SelectHeroMaxLevel and m_NowExpType are shared with the hero cell and food cells, which set
 * and read them during a feeding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Locus.NetMessage;

/// <summary>
/// Data handed to HeroPlaceFoodHero.SettingCell. mi_AddExp and mi_UseItemCount carry the pending
/// preview and are zeroed after a successful send.
/// </summary>
public class HeroPlaceHeroCellInfo
{
	public int mi_Index;
	public BaseObj m_BaseObj;
	public bool mb_Select;
	public HeroPlaceFoodPopup m_HeroPlaceFoodPopup;
	public int mi_AddExp;
	public int mi_UseItemCount;
	public bool mb_LevelUp;
}


/// <summary>
/// Data handed to one food cell. m_ProtoItem is null when the item is not in the inventory.
/// </summary>
public class HeroPlaceFoodItemCellInfo
{
	public int mi_Index;
	public ProtoItem m_ProtoItem;
	public ItemElement m_ItemElement;
	public bool mb_Select;
	public HeroPlaceFoodPopup m_HeroPlaceFoodPopup;
}


public class HeroPlaceFoodPopup : UIPopup
{
	public HeroPlaceFoodHero m_HeroPlaceFoodHero;		//경험치 올릴때 오른쪽 영웅
	public Text mt_Title;
	
	public HeroPlaceFoodItemCell[] m_HeroPlaceFoodItemCell;

	private HeroPlaceHeroCellInfo m_HeroPlaceHeroCellInfo;

	/// <summary>
	/// Set by the hero cell when the hero can take no more exp. Food cells read it before giving an
	/// extra unit or sending.
	/// </summary>
	public bool mb_SelectHeroMaxLevel = false;
	
	/// <summary>
	/// Last preview result from the hero cell. It is reset to None when the popup is set up or
	/// refreshed.
	/// </summary>
	public eExpType m_NowExpType;
	
	public BaseObj m_SelectHeroBaseObj;
	public ProtoItem m_SelectProtoItem;
	private int mi_EatCount;
	
	private GameObject mg_FoodShopPopupPrefab;
	private FoodShopPopup m_FoodShopPopup;
	
	/// <summary>
	/// Clearing the selected hero makes later hero cell refreshes skip the preview.
	/// </summary>
	public void HidePopup()
	{
		m_SelectHeroBaseObj = null;
		m_SelectProtoItem = null;
		
		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroPlaceFoodPopup);
	}


	public void SettingPopup(BaseObj bo)
	{
		
		mt_Title.text = string.Format(string.Concat(Translation.GetStr(248), " (",Translation.GetStr(290), ")"), EpicTales.s_Instance.m_iLordLevel);
		
		m_SelectHeroBaseObj = bo;
		
		m_NowExpType = eExpType.None;
		
		setHero();
		CreateUseItem();

		// 경험치 튜토리얼
		if(EpicTales.IsTutorial(14))
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(14));
		}
	}

	/// <summary>
	/// Same as SettingPopup but keeps the current hero.
	/// </summary>
	public void RefreshPopup()
	{
		mt_Title.text = string.Format(string.Concat(Translation.GetStr(248), " (",Translation.GetStr(290), ")"), EpicTales.s_Instance.m_iLordLevel);
		
		m_NowExpType = eExpType.None;
		
		setHero();
		CreateUseItem();

		// 경험치 튜토리얼
		if(EpicTales.IsTutorial(14))
		{
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(14));
		}
	}
	
	/// <summary>
	/// Builds a fresh info object, so any pending exp and use count are dropped. The hero cell's
	/// old level is seeded with the stored level before drawing.
	/// </summary>
	public void setHero()
	{
		int cnt = 0;
		
		m_HeroPlaceHeroCellInfo = new HeroPlaceHeroCellInfo();
		
		m_HeroPlaceHeroCellInfo.m_BaseObj = m_SelectHeroBaseObj;
		m_HeroPlaceHeroCellInfo.mi_Index = cnt;

		m_HeroPlaceHeroCellInfo.mb_Select = false;
		m_HeroPlaceHeroCellInfo.m_HeroPlaceFoodPopup = this;	
		
		m_HeroPlaceFoodHero.SetLevel(m_SelectHeroBaseObj.m_iHeroLevel);
		m_HeroPlaceFoodHero.SettingCell(m_HeroPlaceHeroCellInfo);
	}
	
	public void CreateUseItem()
	{
		// 음식 초기화
		for(int i = 0; i < m_HeroPlaceFoodItemCell.Length; i++)
		{
			m_HeroPlaceFoodItemCell[i].gameObject.SetActive(false);
		}
		
		
		// All cells are hidden first so unused ones stay hidden. Items are placed in the key order
		// of itemElementDic, skipping all but ExpMaterial types, so the cell array must be at
		// least as long as the number of such items.
		List<int> itemKeys = new List<int>(EpicTales.s_Instance.m_protoDataMgr.itemElementDic.Keys);
		
		HeroPlaceFoodItemCellInfo itemInfo;
		int cellIdx = 0;
		
		for(int i = 0; i < itemKeys.Count; i++)
		{
			if(EpicTales.s_Instance.m_protoDataMgr.itemElementDic[itemKeys[i]].ItemType != eItemType.ExpMaterial)
			{
				continue;
			}
			itemInfo = new HeroPlaceFoodItemCellInfo();
			
			
			// Unowned items still get a cell, with a null ProtoItem.
			if(EpicTales.s_Instance.itemInven.ContainsKey(itemKeys[i]))
			{
				itemInfo.m_ProtoItem = EpicTales.s_Instance.itemInven[itemKeys[i]];
			}
			else
			{
				itemInfo.m_ProtoItem = null;
			}
			
			itemInfo.m_ItemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[itemKeys[i]];
			
			// The cell is picked by the count of food items placed so far.
			itemInfo.mi_Index = cellIdx;
			
			itemInfo.mb_Select = false;
			itemInfo.m_HeroPlaceFoodPopup = this;
			
			m_HeroPlaceFoodItemCell[cellIdx].gameObject.SetActive(true);
			m_HeroPlaceFoodItemCell[cellIdx].SettingCell(itemInfo);
			cellIdx++;
		}
	}



	
	
	public bool getSelectHeroNow()
	{
		if(m_SelectHeroBaseObj == null)
		{
			return false;
		}
		
		return true;
	}


	public void setHeroEatFood(ProtoItem pi, int EatCount)
	{
		m_SelectProtoItem = pi;
		mi_EatCount = EatCount;
		
		// Remaining equal to owned means nothing is used yet, so the preview is left unchanged.
		if(mi_EatCount == m_SelectProtoItem.Count)
		{
			return;
		}
		
		// Used units times exp per unit: 10 owned, 7 remaining and 100 exp each give 300 exp and a
		// use count of 3.
		int addExp = (m_SelectProtoItem.Count - mi_EatCount) * m_SelectProtoItem.itemElement.Exp;
		
		m_HeroPlaceHeroCellInfo.mi_AddExp = addExp;
		
		// The use count badge stays hidden once the hero is flagged at max.
		if(!mb_SelectHeroMaxLevel)
		{
			m_HeroPlaceHeroCellInfo.mi_UseItemCount = m_SelectProtoItem.Count - mi_EatCount;
		}
		else
		{
			m_HeroPlaceHeroCellInfo.mi_UseItemCount = 0;
		}
		
		m_HeroPlaceFoodHero.SettingCell(m_HeroPlaceHeroCellInfo);
	}


	public bool FoodEatState()
	{
		return m_HeroPlaceFoodHero.GetNowHeroEatState();
	}
	
	public void SendExpUp(int UseCount)
	{
		// Takes the remaining count and sends the used count: 10 owned with 7 remaining sends 3.
		StartCoroutine(SendHeroExpUp(m_SelectProtoItem.Count - UseCount));
	}

	private IEnumerator SendHeroExpUp(int UseCount)
	{
		// Sends the item, the used amount and the hero. The reply carries the hero's new level,
		// new exp and the item's remaining count.
		Response<short, int, int> res = NetworkMgr.GameServer.SendOPREncrypted<short, int, int>(
			"SendHeroExpUp", m_SelectProtoItem.Vnum, UseCount, m_SelectHeroBaseObj.m_iVnum);
		
		yield return res.WaitUntilDoneWithLoadingBar();
		
		if(res.IsSucceeded)
		{
			bool isLevelUp = false; 
			
			// Compared before the stored level is overwritten.
			if(m_SelectHeroBaseObj.m_iHeroLevel != res.Result1)
			{
				isLevelUp = true;
			}
			
			m_SelectHeroBaseObj.m_iHeroLevel = res.Result1;
			m_SelectHeroBaseObj.m_iHeroExp = res.Result2;
			
			m_SelectProtoItem.Count = res.Result3;
			
			// A used-up item is dropped from the inventory, so CreateUseItem below gives its cell
			// a null ProtoItem.
			if(m_SelectProtoItem.Count <= 0)
			{
				EpicTales.s_Instance.itemInven.Remove(m_SelectProtoItem.Vnum);
			}
			else
			{
				EpicTales.s_Instance.itemInven[m_SelectProtoItem.Vnum].Count = m_SelectProtoItem.Count;
			}
			
			// Zeroing the preview fields makes the hero cell draw the server values.
			m_HeroPlaceHeroCellInfo.mi_AddExp = 0;
			m_HeroPlaceHeroCellInfo.mi_UseItemCount = 0;
			m_HeroPlaceHeroCellInfo.mb_LevelUp = isLevelUp;
			m_HeroPlaceFoodHero.SettingCell(m_HeroPlaceHeroCellInfo);
			
			// m_NowExpType still holds the last preview result here.
			if(m_NowExpType == eExpType.MaxLevel)
			{
				UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));
				mb_SelectHeroMaxLevel = true;
			}
		
			EpicTales.s_Instance.m_InfoNotifyData.setNotify(m_SelectHeroBaseObj.m_iVnum);
			
			// Rebuilds the food cells so their counts and locks match the new inventory.
			CreateUseItem();
			
			UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu(true);
		}
		else if(res.ReturnCode == 44)		// 레벨이 주인공 레벨 이상이라면
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(34));
		}
		else if(res.ReturnCode == 19)		// 경험치가임계치를 넘었다면
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(251));
		}
		else
		{
			NetworkMgr.Instance.ProcessError(res);
			DBG.Log(res.ReturnCode);
		}
	}


	
	public void ClickClose()
	{
		HidePopup();
	}



	
	public void ClickLeft()
	{
		UIManager.s_Instance.m_HeroPlaceMenu.LeftChange(false);
	}
	
	public void ClickRight()
	{
		UIManager.s_Instance.m_HeroPlaceMenu.RightChange(false);
	}
	
	public void ClickFoodShop()
	{
		// The shop popup is created under this popup on first use and reused afterward.
		if(m_FoodShopPopup == null)
		{
			GameObject prefab = BundleResources.Load<GameObject>("Prefabs/UI/Popup/FoodShopPopup");
			
			GameObject newObject = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			newObject.transform.SetParent(this.transform);
			newObject.transform.localPosition = Vector3.zero;
			
			newObject.transform.localScale = Vector3.one;
			
			m_FoodShopPopup = newObject.GetComponent<FoodShopPopup>();
		}
		
		m_FoodShopPopup.gameObject.SetActive(true);
		m_FoodShopPopup.SettingPopup();
	}
}
