/*
 * Runs the town production screen, where a hero is dispatched to a slot to produce an item over
 * time and the reward is collected afterwards. ProductionItem draws one slot from the shared
 * townProductionDic and counts down its remaining time every frame. TownPopup switches between the
 * slot list and a hero picker and creates its child popups on first use. It also sends the start,
 * cancel and collect requests as coroutines. Each successful reply is applied through
 * SetProductionInfo and the slot list is then redrawn, which is how the slots pick up new state.
 * mi_SelectItemIndex carries the chosen slot from the tap handlers into the coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Locus.NetMessage;

public class ProductionItem : MonoBehaviour
{
	public int mi_Index;
	public Text mt_Name;
	public Text mt_CompleteTime;
	public Image mi_AddIcon;

	public Image	mi_HeroIcon;
	public Image	mi_Frame;
	public Image	mi_BattleType;
	public UIImageFont	mi_Level;
	public Text	mt_Grade;
	public GameObject mg_Seed;
	public Image	mi_ItemIcon;

	public Text mt_Time;

	public GameObject mg_Lock;
	public GameObject mg_CompleteBtn;
	public GameObject mg_ProductionBtn;
	public UIImageFont mt_LockOpenLevel;

	ItemElement m_ItemElement;
	BaseObj m_BaseObj;
	/// <summary>
	/// HeroSetting sets this flag and the countdown clears it once the time reaches zero; Update
	/// only recalculates the time while it is true.
	/// </summary>
	bool mb_NowProduce;

	/// <summary>
	/// Both tables are indexed by mi_Index, so a slot index must be 0, 1 or 2. mi_OpenLevel holds
	/// the lord level that unlocks each slot, and mi_CompleteTime holds the value put into the
	/// completion-time text.
	/// </summary>
	int[] mi_OpenLevel = new int[]{1, 28, 38};
	int[] mi_CompleteTime = new int[]{1, 4, 10};

	public void ItemSetting()
	{
		// The slot's item id comes from entry mi_Index of the production table stored under key
		// 2000. Its name is then looked up through itemElementDic.
		int Vnum = EpicTales.s_Instance.m_protoDataMgr.productionTownElementDic[2000].productionTownDataList[mi_Index].ItemID;

		mg_CompleteBtn.SetActive(false);
		mg_ProductionBtn.SetActive(false);

		m_ItemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum];
		mt_Name.text = Translation.GetStr (m_ItemElement.ItemNameID);
		// The translated text, wrapped in dashes, is used as a format string with
		// mi_CompleteTime[mi_Index] as its argument; slot 1, for example, passes 4.
		mt_CompleteTime.text = string.Format ("-"+ Translation.GetStr(104) +"-", mi_CompleteTime[mi_Index]);

		// 오픈 가능 체크 
		if ( EpicTales.s_Instance.m_iLordLevel < mi_OpenLevel[mi_Index] )
		{
			// Example: at lord level 27, slot 1 (which needs 28) shows the lock with 28; at level
			// 28 the lock is hidden.
			mg_Lock.SetActive(true);
			mt_LockOpenLevel.SetText (mi_OpenLevel[mi_Index].ToString ());
		}
		else
			mg_Lock.SetActive(false);

		// 현재 생산 상황 체크 
		mb_NowProduce = false;
		// A HeroID above zero means a hero is assigned to the slot. RemainTime is an end time on
		// the TimeManager.realtimeSinceStartup clock, so the difference is the time left, and a
		// value of zero or less means production has finished.
		if ( EpicTales.s_Instance.townProductionDic[mi_Index].HeroID > 0 )
		{
			// 시간 
			float time = EpicTales.s_Instance.townProductionDic[mi_Index].RemainTime - TimeManager.realtimeSinceStartup;
			mt_Time.text = EpicTales.s_Instance.RemainTimeToString3 ((int)time);

			// A finished slot shows the collect button when Reward is set and the production
			// button otherwise.
			if ( time <= 0 )
			{
				if ( EpicTales.s_Instance.townProductionDic[mi_Index].Reward )
					mg_CompleteBtn.SetActive(true);
				else
					mg_ProductionBtn.SetActive(true);
			}
			else
			{
				mg_ProductionBtn.SetActive(false);
			}

			mi_AddIcon.gameObject.SetActive(false);
			
			// 영웅 
			HeroSetting();
		}
		else
		{
			mg_ProductionBtn.SetActive(true);
			mi_AddIcon.gameObject.SetActive(true);
			mi_HeroIcon.gameObject.SetActive (false);
		}
	}

	public void HeroSetting()
	{
		mb_NowProduce = true;
		mi_HeroIcon.gameObject.SetActive (true);
		// The hero is looked up in baseObjDic by the slot's HeroID, so that id must be present
		// there.
		m_BaseObj = EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.townProductionDic[mi_Index].HeroID];

		mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon (m_BaseObj.heroElement.heroIcon);
		mi_Frame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG (m_BaseObj.m_iUpgrade);
		mi_BattleType.sprite = EpicTales.s_Instance.getHeroClassIcon (m_BaseObj.heroElement.heroClass);

		mi_Level.SetText (m_BaseObj.m_iHeroLevel.ToString ());
		
		// 등급 
		if (m_BaseObj.m_iGrade > 0) 
		{
			mg_Seed.SetActive(false);
			mt_Grade.transform.parent.gameObject.SetActive(true);
			mt_Grade.text = m_BaseObj.m_iGrade.ToString ();
		}
		else
		{
			mg_Seed.SetActive (true);	
			mt_Grade.transform.parent.gameObject.SetActive(false);
		}
	}

	void ItemProduceTimeCheck()
	{
		if ( mb_NowProduce == false )
			return;

		// Runs every frame from Update. When the time reaches zero the flag is cleared so the
		// check stops, and the collect button appears only if Reward is already set at that
		// moment.
		float time = EpicTales.s_Instance.townProductionDic[mi_Index].RemainTime - TimeManager.realtimeSinceStartup;
		mt_Time.text = EpicTales.s_Instance.RemainTimeToString3 ((int)time);
		
		if ( time <= 0 )
		{
			mb_NowProduce = false;
			if ( EpicTales.s_Instance.townProductionDic[mi_Index].Reward )
				mg_CompleteBtn.SetActive(true);
		}
	}

	void Update()
	{
		ItemProduceTimeCheck ();
	}

}

public class TownPopup : UIPopup
{	
	public Text mt_Title;
	public Text mt_Msg;
	public ProductionItem[] m_ProductionItem;
	public GameObject[] mg_SubMenu;

	HeroDispatchCancelPopup m_HeroDispatchCancelPopup;
	ItemGetPopup m_ItemGetPopup;

	[HideInInspector]
	public TownSelectHero m_HeroSelect;

	ProductionPopupSubMenu_E m_NowSubMenu;
	[HideInInspector]
	public int mi_SelectItemIndex;
	[HideInInspector]
	public int mi_SelectHeroIndex;
	int mi_OutSlotIndex;

	/// <summary>
	/// Touch locks. Each is set before its request coroutine starts and cleared at the coroutine's
	/// end, so repeated taps are dropped while a request is pending.
	/// </summary>
	bool mb_GetItem;
	bool mb_Production;

	// 팝업 닫기 
	public void HidePopup ()
	{
		// Back navigation closes the topmost layer first: the reward popup, then the cancel popup,
		// then the hero picker, which returns to the slot list. The whole popup is hidden only
		// when none of these is open.
		if ( m_ItemGetPopup != null && m_ItemGetPopup.gameObject.activeSelf )
		{
			m_ItemGetPopup.gameObject.SetActive (false);
			return;
		}

		if ( m_HeroDispatchCancelPopup != null && m_HeroDispatchCancelPopup.gameObject.activeSelf )
		{
			m_HeroDispatchCancelPopup.gameObject.SetActive (false);
			return;
		}

		if ( mg_SubMenu[1] != null && mg_SubMenu[1].activeSelf )
		{
			SubMenuSetting (ProductionPopupSubMenu_E.ItemChoice);
			return;
		}

		UIManager.s_Instance.HidePopup (POPUPNAME_E.TownPopup);
	}

	// 팝업 세팅  
	public void SettingPopup ()
	{
		// Always reopens on the slot list, which also redraws every slot, and hides any child
		// popups left open from the previous visit.
		m_NowSubMenu = ProductionPopupSubMenu_E.ItemChoice;
		SubMenuSetting (m_NowSubMenu);

		if ( m_ItemGetPopup != null )
			m_ItemGetPopup.gameObject.SetActive (false);

		if ( m_HeroDispatchCancelPopup != null )
			m_HeroDispatchCancelPopup.gameObject.SetActive (false);

		if ( EpicTales.IsTutorial(15) )
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(15));
	}

	// 서브 메뉴 보기 
	void ViewSubMenu ()
	{
		for (int i = 0; i < mg_SubMenu.Length; i++) 
		{
			if(mg_SubMenu[i] == null)
				continue;

			// Only the entry whose index equals the current submenu's enum value is shown. Null
			// entries are skipped, because entry 1 may be empty until the hero picker is created.
			if (i == (int)m_NowSubMenu)
				mg_SubMenu [i].SetActive (true);
			else
				mg_SubMenu [i].SetActive (false);
		}
	}

	// 서브메뉴 셋팅 
	public void SubMenuSetting(ProductionPopupSubMenu_E submenu)
	{
		m_NowSubMenu = submenu;
		ViewSubMenu ();

		switch ( m_NowSubMenu )
		{
		case ProductionPopupSubMenu_E.ItemChoice:		
			for (int i = 0; i < m_ProductionItem.Length; i++) 
				m_ProductionItem[i].ItemSetting();
			break;
		case ProductionPopupSubMenu_E.HeroSelect:
			// The picked hero is reset to -1 each time the picker opens, so mi_SelectHeroIndex
			// must be set by a new pick before SendProduction uses it to index
			// m_ReuseableScroller.
			mi_SelectHeroIndex = -1;

			if ( m_HeroSelect == null )
			{
				GameObject Prefab = BundleResources.Load ("Prefabs/UI/Popup/TownSelectHero") as GameObject;
				GameObject obj = ((GameObject)Instantiate (Prefab, Vector3.zero, Quaternion.identity));
				obj.transform.SetParent (transform);
				obj.transform.localScale = Vector3.one;
				m_HeroSelect = obj.GetComponent<TownSelectHero> ();

				// The created picker is stored as submenu 1, which HidePopup checks and
				// ViewSubMenu toggles from then on. On this first call ViewSubMenu has already
				// run, so it does not touch the new object.
				mg_SubMenu[1] = obj;
			}

			m_HeroSelect.CreaetHero ();
			break;
		}
	}

	public void CheckDispatch(int index)
	{
		mi_SelectItemIndex = index;
		// A slot with Reward set opens the cancel confirmation; any other slot goes to the hero
		// picker.
		if ( EpicTales.s_Instance.townProductionDic[index].Reward )
			ShowDispatchCancelPopup ();
		else
			SubMenuSetting (ProductionPopupSubMenu_E.HeroSelect);
	}

	// 아이템선택. 
	public void SelectItem(int index)
	{
		mi_SelectItemIndex = index;
		// A slot with Reward set is collected when its collect button is showing and is offered
		// for cancel otherwise. An empty slot (HeroID 0 or less) opens the picker. An assigned
		// slot starts production again with its current hero.
		if ( EpicTales.s_Instance.townProductionDic[index].Reward )
		{
			if(m_ProductionItem[mi_SelectItemIndex].mg_CompleteBtn.activeSelf)
				ClickGetItem(mi_SelectItemIndex);
			else
				ShowDispatchCancelPopup ();
		}
		else if ( EpicTales.s_Instance.townProductionDic[index].HeroID <= 0 )
			SubMenuSetting(ProductionPopupSubMenu_E.HeroSelect);
		else
			StartProduce ();
	}

	// 영웅 슬롯 클릭. 
	public void ClickHeroSlot(int index)
	{
		mi_SelectItemIndex = index;

		if ( EpicTales.s_Instance.townProductionDic[index].Reward )
		{
			if(m_ProductionItem[mi_SelectItemIndex].mg_CompleteBtn.activeSelf)
				ClickGetItem(mi_SelectItemIndex);
			else
				ShowDispatchCancelPopup ();
		}
		else if ( EpicTales.s_Instance.townProductionDic[index].HeroID >= 0 )
		{
			// Unlike SelectItem, here any HeroID of zero or more opens the picker, so StartProduce
			// is reached only for a negative HeroID.
			SubMenuSetting (ProductionPopupSubMenu_E.HeroSelect);
		}
		else
		{
			StartProduce ();
		}
	}

	// 파견 취소 팝업 
	void ShowDispatchCancelPopup ()
	{
		// Created once from the prefab on first use and linked back to this popup through
		// m_TownPopup; after that it is only reactivated.
		if ( m_HeroDispatchCancelPopup == null )
		{
			GameObject Prefab = BundleResources.Load ("Prefabs/UI/Popup/HeroDispatchCancelPopup") as GameObject;
			GameObject obj = ((GameObject)Instantiate (Prefab, Vector3.zero, Quaternion.identity));
			obj.transform.SetParent (transform);
			obj.transform.localScale = Vector3.one;
			m_HeroDispatchCancelPopup = obj.GetComponent<HeroDispatchCancelPopup> ();
			m_HeroDispatchCancelPopup.m_TownPopup = this;
		}
		
		m_HeroDispatchCancelPopup.gameObject.SetActive (true);
	}

	// 생산 시작
	public void StartProduce()
	{
		// 터치 가능 체크 변수 
		if (mb_Production)
			return;

		// 네트워크 상태 
		if ( NetworkMgr.IsConnected() == false )
		{
			// Without a connection a notice is shown and the lock is left unset, so the next tap
			// can try again.
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (99));
            return;
		}

		// 터치 막기 
		mb_Production = true;

		StartCoroutine ("SendProduction");
	}

	System.Collections.IEnumerator SendProduction ()
	{
	
		int Vnum = 0;
		// HeroID 0 means the slot has no hero yet, so the hero picked in the picker list is sent;
		// otherwise the slot's current hero is sent again.
		if(EpicTales.s_Instance.townProductionDic[mi_SelectItemIndex].HeroID == 0)
			Vnum =((ProductionHeroCellInfo)m_HeroSelect.m_ReuseableScroller[mi_SelectHeroIndex]).m_BaseObj.m_iVnum;
		else
			Vnum = EpicTales.s_Instance.townProductionDic[mi_SelectItemIndex].HeroID;

		Response<SvrProductionTown> response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionTown>("sendTownProductionOPR", mi_SelectItemIndex, Vnum);
		// The coroutine waits here while the loading bar is shown, and mb_Production stays set
		// until the reply has been handled.
		yield return response.WaitUntilDoneWithLoadingBar ();

		if ( response.IsSucceeded )
		{
			// Each slot schedules its own notification id (2, 3 or 4). The last argument, 3600,
			// 14400 or 36000, equals 3600 times that slot's mi_CompleteTime.
			if ( mi_SelectItemIndex == 0 )
			{
				LanberexService.SendNotification(2, Translation.GetStr(6123), Translation.GetStr(6123), Translation.GetStr(6125), 3600);
			}
			else if ( mi_SelectItemIndex == 1 )
			{
				LanberexService.SendNotification(3, Translation.GetStr(6123), Translation.GetStr(6123), Translation.GetStr(6126), 14400);
			}
			
			if ( mi_SelectItemIndex == 2 )
			{
				LanberexService.SendNotification(4, Translation.GetStr(6123), Translation.GetStr(6123), Translation.GetStr(6127), 36000);
			}
			
			// The server's production state replaces the local copy before the slot list is
			// redrawn, so ItemSetting reads the new RemainTime and HeroID.
			EpicTales.s_Instance.SetProductionInfo (response.Result);
			SubMenuSetting (ProductionPopupSubMenu_E.ItemChoice);
		}
		else
		{
			// Known codes show a message and then release the touch lock; the default case also
			// releases it after reporting the error.
			switch ( response.ReturnCode )
			{
			case 63:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (109)); // 생산할수있는 영웅이 부족합니다.
				break;
			case 64:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (110)); // 주민이 부족합니다
				break;
			case 101:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (314)); // 전투력 정보를 갱신할 수 없습니다
				break;
			default:
				NetworkMgr.Instance.ProcessError (response);
				DBG.Log(response.ReturnCode);
				// Continues on to release the lock.
				break;
			}
		}

		mb_Production = false;
	}

	// 영웅 생산 취소 

	public void HeroCancel ()
	{
		if ( NetworkMgr.IsConnected() == false )
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (99));
            return;
		}

		StartCoroutine ("SendHeroCancel");
	}

	System.Collections.IEnumerator SendHeroCancel ()
	{
		Locus.NetMessage.Response<SvrProductionTown> response = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionTown>("sendTownDispatchCancelOPR", mi_SelectItemIndex);
		yield return response.WaitUntilDoneWithLoadingBar ();

		if ( response.IsSucceeded )
		{
			// Clears the notification id that SendProduction scheduled for the same slot.
			if ( mi_SelectItemIndex == 0 )
			{
				LanberexService.SendClearNotification(2);
			}

			if ( mi_SelectItemIndex == 1 )
			{
				LanberexService.SendClearNotification(3);
			}
			
			if ( mi_SelectItemIndex == 2 )
			{
				LanberexService.SendClearNotification(4);
			}			

			EpicTales.s_Instance.SetProductionInfo (response.Result);
			// The picked hero is reset to -1, the same as when the picker opens.
			mi_SelectHeroIndex = -1;
			SubMenuSetting (ProductionPopupSubMenu_E.ItemChoice);
		}
		else
		{
			switch ( response.ReturnCode )
			{
			case 62:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (112)); // 이미 보상을 받은 영웅 입니다.
				break;
			case 64:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (113)); // 해당 슬롯에 제작등록된 영웅이 없습니다.
				break;

			case 101:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (314)); // 전투력 정보를 갱신할 수 없습니다
				break;

			default:
				NetworkMgr.Instance.ProcessError (response);
				DBG.Log(response.ReturnCode);
				yield break;
			}
		}
	}

	public void ClickGetItem(int Slot)
	{
		mi_SelectItemIndex = Slot;

		// 터치 가능 체크 변수 
		if (mb_GetItem)
			return;
		
		// 네트워크 상태 
		if ( NetworkMgr.IsConnected() == false )
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (99));
            return;
		}
		
		// 터치 막기 
		mb_GetItem = true;
		
		StartCoroutine ("SendGetItem");
	}

	System.Collections.IEnumerator SendGetItem ()
	{
		// The slot's hero must still be in baseObjDic. Its battle power is read before the request
		// and sent along with the slot index.
		int Power = EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.townProductionDic[mi_SelectItemIndex].HeroID].GetBattlePower ();

		Response<SvrRewardItem, SvrProductionTown> response = NetworkMgr.GameServer.SendOPREncrypted<SvrRewardItem, SvrProductionTown>("sendTownDispatchRewardOPR", mi_SelectItemIndex, Power);
		yield return response.WaitUntilDoneWithLoadingBar ();
		
		if (response.IsSucceeded) 
		{					
			// 정보 동기화 
			EpicTales.s_Instance.SetProductionInfo(response.Result2);
			
			// 아이템 적용 
			EpicTales.s_Instance.AddRewardItemToInven(response.Result1, false);

			EpicTales.s_Instance.m_InfoNotifyData.setNotify();
			
			// 아이템 쪽으로 변경 
			if ( m_ItemGetPopup == null )
			{
				// The reward popup is created once and reused, and HidePopup closes it before any
				// other layer.
				GameObject Prefab = BundleResources.Load ("Prefabs/UI/Popup/ItemGetPopup") as GameObject;
				GameObject obj = ((GameObject)Instantiate (Prefab, Vector3.zero, Quaternion.identity));
				obj.transform.SetParent (transform);
				obj.transform.localScale = Vector3.one;
				m_ItemGetPopup = obj.GetComponent<ItemGetPopup> ();
			}
			
			m_ItemGetPopup.gameObject.SetActive (true);
			
			// 팝업 오픈해서 클릭 할 시 이쪽으로 이동해와요
			eItemKind m_Kind = TYPE_COMMON.FindType(response.Result1.Vnum);
			m_ItemGetPopup.SettingPopup(m_Kind, response.Result1.Vnum, response.Result1.Cnt);

			SubMenuSetting (ProductionPopupSubMenu_E.ItemChoice);

			// Only collecting from slot 2 advances achievement 21, by one.
			if ( mi_SelectItemIndex == 2 )
				EpicTales.s_Instance.AchievementUpdate(21, 1);

			EpicTales.s_Instance.SetRetention("Count_Town");
		}
		else
		{
			switch ( response.ReturnCode )
			{
			case 3:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (114)); // 보상을 수령할 수 없습니다.
				break;
			case 62:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (115)); // 이미 보상을 받은 영웅 입니다.
				break;
			case 101:
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (314)); // 전투력 정보를 갱신할 수 없습니다
				break;
			default:
				NetworkMgr.Instance.ProcessError (response);
				DBG.Log(response.ReturnCode);
				break;
			}
		}

		// Reached on every path, including the default error path, so later collect taps are
		// accepted again.
		mb_GetItem = false;
	}
	
}
