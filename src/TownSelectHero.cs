/*
 * Fills a reusable scroller with the heroes that can be sent to a town production item, tracks
 * which row is selected, and sends the dispatch request. CreaetHero builds one row per eligible
 * hero, and HeroSelect records the chosen row in the town popup's mi_SelectHeroIndex.
 * ClickDispatch checks that index and the connection before starting the SendDisPatchHero
 * coroutine. The coroutine reads the hero from the selected row and the target item from
 * mi_SelectItemIndex, both shared with the town popup, so rows must be built and one selected
 * before a dispatch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
using UnityEngine.UI;

public class TownSelectHero : MonoBehaviour 
{
	public ReuseableScroller m_ReuseableScroller;

	public void CreaetHero()
	{
		// Refreshes mlst_BaseObj before it is read below, so the rows follow the list as it stands
		// after that call.
		EpicTales.s_Instance.setGradeSortBaseObjList();
		
		List<BaseObj> lstObj = EpicTales.s_Instance.mlst_BaseObj;

		m_ReuseableScroller.Clear ();

		for ( int i = 0 ; i < lstObj.Count ; i++ )
		{
			// A hero is skipped only when it has neither soul stones nor a grade above zero;
			// either one being positive keeps it.
			if ( lstObj[i].m_iSoulStone <= 0 && lstObj[i].m_iGrade <= 0 )
				continue;
			
			ProductionHeroCellInfo info = new ProductionHeroCellInfo();
			
			// mi_Index is the row in the scroller, which SendDisPatchHero and the town popup read back.
			info.mi_Index = m_ReuseableScroller.Count;
			
			info.m_BaseObj = lstObj[i];
			
			info.mb_Select = false;
			
			m_ReuseableScroller.Add(info);
		}
		
		// Focusing is skipped on an empty list so FocusIndex is never called with no rows.
		if (m_ReuseableScroller.Count > 0)
			m_ReuseableScroller.FocusIndex(0);
	}

	public void HeroSelect( int index )
	{
		// The index is stored on the town popup first because this loop and SendDisPatchHero both
		// read it from there; the row whose mi_Index matches is marked and every other row is
		// cleared, so at most one row is selected.
		UIManager.s_Instance.m_TownPopup.mi_SelectHeroIndex = index;

		for ( int i = 0 ; i < m_ReuseableScroller.Count; i++ )
		{
			ProductionHeroCellInfo info = (ProductionHeroCellInfo)m_ReuseableScroller[i];

			if ( info.mi_Index == UIManager.s_Instance.m_TownPopup.mi_SelectHeroIndex )
			{
				info.mb_Select = true;
			}
			else
			{
				info.mb_Select = false;
			}
		}

		m_ReuseableScroller.RefreshAll();
	}

	public void ClickDispatch()
	{
		// -1 means no row has been chosen yet.
		if ( UIManager.s_Instance.m_TownPopup.mi_SelectHeroIndex == -1 )
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(111));
			
			return ;
		}

		if (NetworkMgr.IsConnected() == false)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (99));
			return;
		}

		// Started by name, so it can also be stopped by name through StopCoroutine.
		StartCoroutine("SendDisPatchHero");
	}

	IEnumerator SendDisPatchHero()
	{
		// The selected index is used directly as a scroller position, which matches because
		// CreaetHero sets each mi_Index from the row count at the time it is added.
		int Vnum = ((ProductionHeroCellInfo)m_ReuseableScroller[UIManager.s_Instance.m_TownPopup.mi_SelectHeroIndex]).m_BaseObj.m_iVnum;

		Response<SvrProductionTown> response 
			= NetworkMgr.GameServer.SendOPREncrypted<SvrProductionTown>(
				"sendTownDispatchOPR", UIManager.s_Instance.m_TownPopup.mi_SelectItemIndex, Vnum );
		
		yield return response.WaitUntilDoneWithLoadingBar();
		
		if ( response.IsSucceeded )
		{
			if(UIManager.s_Instance.m_TownPopup.mi_SelectItemIndex == 0)
			{
				LanberexService.SendNotification(2, Translation.GetStr(6123), Translation.GetStr(6123), Translation.GetStr(6125), 3600);
			}
			else if(UIManager.s_Instance.m_TownPopup.mi_SelectItemIndex == 1)
			{
				LanberexService.SendNotification(3, Translation.GetStr(6123), Translation.GetStr(6123), Translation.GetStr(6126), 14400);
			}
			
			if(UIManager.s_Instance.m_TownPopup.mi_SelectItemIndex == 2)
			{
				LanberexService.SendNotification(4, Translation.GetStr(6123), Translation.GetStr(6123), Translation.GetStr(6127), 36000);
			}
			
			EpicTales.s_Instance.SetProductionInfo ( response.Result );
			
			// Waits one frame after the server result is stored before the production dictionary
			// is scanned.
			yield return null;
			
			// Keys are copied to a list so entries can be walked by position. A hero may hold only
			// one item: any entry at a key-list position other than the selected item index that
			// still names this hero has its HeroID cleared.
			List<int> keys = new List<int>( EpicTales.s_Instance.townProductionDic.Keys );
			
			for (int i = 0; i < keys.Count; i++)
			{
				if (  EpicTales.s_Instance.townProductionDic[keys[i]].HeroID == Vnum && i != UIManager.s_Instance.m_TownPopup.mi_SelectItemIndex )
				{
					EpicTales.s_Instance.townProductionDic[keys[i]].HeroID = 0;
				}
			}
			
			UIManager.s_Instance.m_TownPopup.SubMenuSetting ( ProductionPopupSubMenu_E.ItemChoice );
		}
		else if ( response.ReturnCode == 63 )
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(109));
		}
		else if ( response.ReturnCode == 64) 
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(110));
		}
		else if ( response.ReturnCode == 101) 
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
		}
		else
		{
			// Return codes not listed above go to the shared error handler, and the coroutine ends
			// without switching the submenu.
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
			yield break;
		}
	}

	public void ClickSelectCancel()
	{
		UIManager.s_Instance.m_TownPopup.SubMenuSetting(ProductionPopupSubMenu_E.ItemChoice);
	}
}
