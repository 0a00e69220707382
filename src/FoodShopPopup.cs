/*
 * Lists every ExpMaterial item as a food shop row and buys one for gems through the game server.
 * CreateFood builds the item list on the first call only, then rebuilds the scroller rows each
 * time. A purchase runs from FoodItemBuy to coSendFoodItemBuy. mb_SendFoodItemBuy blocks a second
 * request until the response has been handled. On success it updates the gem count and inventory,
 * then refreshes this list and the hero food popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using Locus.NetMessage;

public class FoodShopPopup : UnityEngine.MonoBehaviour 
{
	public FoodShopBuyAskPopup m_FoodShopBuyAskPopup;

	private List<ItemElement> FoodItemList = new List<ItemElement>();

	public ReuseableScroller m_ReuseableScroller;

	public void ClickClose()
	{
		gameObject.SetActive ( false);
	}

	public void SettingPopup()
	{
		//초반엔 false
		m_FoodShopBuyAskPopup.gameObject.SetActive (false );

		//리스트 세팅 및 출력
		CreateFood();
	}

	private void CreateFood()
	{
		// The item list is cached; a later call reuses it and skips scanning the item table again.
		if ( FoodItemList.Count <= 0)
		{
			//아이템 엘리먼트에서 타입 Exp인 아이템을 싹다 찾아서 
			foreach ( var iter in EpicTales.s_Instance.m_protoDataMgr.itemElementDic )
			{
				if ( iter.Value.ItemType == eItemType.ExpMaterial )
				{
					FoodItemList.Add ( iter.Value);
				}
			}
		}

		//셀 새로 생성
		m_ReuseableScroller.Clear();

		for ( int i = 0; i < FoodItemList.Count; ++i )
		{
			FoodShopCellInfo info = new FoodShopCellInfo();
			info.mi_Index = i;
			info.m_ItemElement = FoodItemList[i];
			info.m_FoodShopPopup = this;
			m_ReuseableScroller.Add ( info );
		}

		// 첫번째 인덱스로 이동
		m_ReuseableScroller.FocusIndex (0);
		
	}


	//////////////////////////////////// 이 아래로 아이템 구매 쿼리 받아서 처리하는 Flag
	//이중 클릭 방지
	private bool mb_SendFoodItemBuy = false;

	// 구매시 해당 아이템 vnum 저장
	private int mi_BuyItemVnum;
	private ItemElement m_BuyItemElement;

	//구매요청
	public void FoodItemBuy ( int ItemVnum )
	{
		if ( mb_SendFoodItemBuy )
			return;
			
		mi_BuyItemVnum = ItemVnum;
		// Keeps the element so the success message can name the item after the response arrives.
		m_BuyItemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[mi_BuyItemVnum];

		if ( ! NetworkMgr.IsConnected() )
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup , false );
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (99));
			return;
		}
		
		// Checks Grade against the local gem count, so a shortfall is caught before any request is
		// sent.
		if ( m_BuyItemElement.Grade > EpicTales.s_Instance.m_iGem )
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup , false );
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
			return;
		}

		mb_SendFoodItemBuy = true;      		

		// Starts the coroutine by name, which ties it to this MonoBehaviour's string-based
		// coroutine handling.
		StartCoroutine(  "coSendFoodItemBuy" );		
	}

	private System.Collections.IEnumerator coSendFoodItemBuy()
	{
		// Sends the item vnum. Result1 is stored as the item's inventory count and Result2 as the
		// gem total.
		Response<int, int> Responce = NetworkMgr.GameServer.SendOPREncrypted<int, int>( "sendFoodShopBuy" , new object[] { mi_BuyItemVnum });        
		yield return ResponseExtention.WaitUntilDoneWithLoadingBar(Responce);

		if ( Responce.IsSucceeded )
		{
			// 결과 출력
			//결과 셋팅
			EpicTales.s_Instance.m_iGem = Responce.Result2;

            EpicTales.s_Instance.SetInvenItem ( mi_BuyItemVnum, Responce.Result1);
			
			// 리스트 리프레쉬
			m_ReuseableScroller.RefreshAll();

			// 용병 화면 갱신
			UIManager.s_Instance.m_HeroPlaceFoodPopup.RefreshPopup();

			//구매창 꺼주기
			m_FoodShopBuyAskPopup.gameObject.SetActive(false);

			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup , false );
			UIManager.s_Instance.m_NoticePopup.Setting (string.Format ( Translation.GetStr (513), Translation.GetStr(m_BuyItemElement.ItemNameID) , m_BuyItemElement.Quality));
			
		}
		else if( Responce.ReturnCode == 45 )		// 구매 불가
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup , false );
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr ( 6003));
		}
		else if( Responce.ReturnCode == 44 )	// 인벤토리 가득 참
		{			
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup , false );
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr ( 34));			
		}
		else if( Responce.ReturnCode == 9 )		// 재화 부족
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup , false );
			UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
		}		
		else
		{
			NetworkMgr.Instance.ProcessError(Responce);
			DBG.Log ( Responce.ReturnCode);
		}

		// Reached after every branch, so any response re-enables buying.
		mb_SendFoodItemBuy = false;      		
	}

}
