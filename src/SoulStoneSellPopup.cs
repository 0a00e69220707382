/*
 * Lets the player pick several soul stones from the inventory and sell them in one server request.
 * SettingPopup clears the selection and the gold total and rebuilds the scroller from the sorted
 * inventory. SelectCell and DetachCell keep two parallel lists of slot keys and qualities, plus a
 * running gold total. ClickSell sends the keys, but first asks for confirmation if any selected
 * quality is 3 or more. mb_SendSoulStoneSell blocks closing and resending until coSellSoulStone
 * ends, and on success the sold keys leave the inventory and the popup is rebuilt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Locus.NetMessage;

public class SoulStoneSellPopup : UIPopup 
{
	public ChoosePopup			m_ChoosePopup;		//확인 팝업
	public Text					mt_Gold;

	public SoulStoneInfoPopup	m_SoulStoneInfoPopup;	//소울스톤 정보 팝업

	public ReuseableScroller	m_ReuseableScroller;	//소울스톤 인벤토리

	/// <summary>
	/// Running sum of the Sell values of the selected stones, shown in mt_Gold.
	/// </summary>
	private int					mi_Gold;
	
	private List<ProtoSoulStone>		mlst_SoulStone = new List<ProtoSoulStone> ();	//소울스톤 리스트
	
	/// <summary>
	/// The slot key list and the quality list are parallel: the entry at index i of each list
	/// belongs to the same stone.
	/// </summary>
	private List<long>					mlst_SelectSlotKey = new List<long>();			//선택한 소울스톤 리스트	

	private List<int>					mlst_SelectQuality = new List<int>();			//선택된 퀄리티

	/// <summary>
	/// True while a sell request is in flight; HidePopup and ClickSell return early while it is
	/// set.
	/// </summary>
	private bool mb_SendSoulStoneSell = false;

	//팝업 닫기
	public void HidePopup()
	{
		if(mb_SendSoulStoneSell) return;
		m_ReuseableScroller.Clear ();
		m_ReuseableScroller.ForceUpdate ();

		UIManager.s_Instance.HidePopup(POPUPNAME_E.SoulStoneSellPopup);
	}



	//팝업 셋팅
	public void SettingPopup()
	{
		m_SoulStoneInfoPopup.gameObject.SetActive (false);

		mlst_SelectQuality.Clear ();
		mlst_SelectSlotKey.Clear ();

		m_ChoosePopup.gameObject.SetActive(false);

		mi_Gold = 0;
		mt_Gold.text = mi_Gold.ToString("n0");

		mlst_SelectSlotKey.Clear ();

		CreateSoulStone ();
	}



	//소울스톤 리스트 만들기
	private void CreateSoulStone()
	{
		m_ReuseableScroller.Clear ();

		//소울스톤 정렬
		EpicTales.s_Instance.setQualitySortSoulStoneInvenListLowSort();
		// The list is sorted before the cells are made, so each cell's mi_Index matches the order
		// of the inventory list at that moment.
		mlst_SoulStone = EpicTales.s_Instance.mlst_SoulStoneInven;

		for(int i=0; i<mlst_SoulStone.Count; i++)
		{
			SoulStoneCellInfo cellInfo = new SoulStoneCellInfo ();
			
			cellInfo.mi_Index = i;		//소울스톤 리스트 인덱스
			cellInfo.m_ProtoSoulStone = mlst_SoulStone[i];

			cellInfo.mb_Select = false;
			
			m_ReuseableScroller.Add (cellInfo);
		}
	}
	
	
	
	//소울스톤을 선택 리스트에 추가한다
	public void SelectCell(int index)
	{
		// For example, selecting stones worth 300 and 500 makes the total 800, and detaching the
		// 300 one leaves 500.
		SoulStoneCellInfo soulStoneCellInfo = (SoulStoneCellInfo)m_ReuseableScroller [index];
		
		//선택 리스트에 추가
		long 	key = soulStoneCellInfo.m_ProtoSoulStone.slotKey;
		mlst_SelectSlotKey.Add(key);		//선택 그냥 슬롯키
		mlst_SelectQuality.Add(soulStoneCellInfo.m_ProtoSoulStone.soulStoneElement.Quality);

		//셀에 선택여부 표시
		soulStoneCellInfo.mb_Select = true;
		m_ReuseableScroller.RefreshIndex(index);
		
		//포인트 표시
		mi_Gold += soulStoneCellInfo.m_ProtoSoulStone.soulStoneElement.Sell;
		
		mt_Gold.text = mi_Gold.ToString("n0");
	}
	
	
	
	//추가된 소울스톤을 선택 리스트에서 제외한다
	public void DetachCell(int index)
	{
		SoulStoneCellInfo soulStoneCellInfo = (SoulStoneCellInfo)m_ReuseableScroller [index];
		
		long	key = soulStoneCellInfo.m_ProtoSoulStone.slotKey;
		
		//현재 선택된 슬롯정보중 현재 소울스톤이 있으면 제외시킨다.
		for(int i=0; i<mlst_SelectSlotKey.Count; i++)
		{
			// Removes the first matching key and the quality at the same index, which keeps the
			// two lists aligned.
			if(key == mlst_SelectSlotKey[i])
			{
				mlst_SelectSlotKey.RemoveAt(i);
				mlst_SelectQuality.RemoveAt(i);
				break;
			}
		}
		
		soulStoneCellInfo.mb_Select = false;
		m_ReuseableScroller.RefreshIndex(index);
		
		//포인트 표시
		mi_Gold -= soulStoneCellInfo.m_ProtoSoulStone.soulStoneElement.Sell;

		mt_Gold.text = mi_Gold.ToString("n0");
	}


	private int GetPoint(ProtoSoulStone pss)
	{
		// Grade counts from 1, so grade 1 reads the first entry of the list for the stone's
		// quality.
		int point = EpicTales.s_Instance.m_protoDataMgr.fusionExtractionDataElement[pss.soulStoneElement.Quality].SoulStoneGradeDataList[pss.grade-1];

		return point;
	}



	//취소하기
	public void ClickCancel()
	{
		// Resets the popup only when at least one stone is selected.
		if(mlst_SelectSlotKey.Count <= 0) return;
		SettingPopup ();
	}



	//판매하기
	public void ClickSell()
	{
		if(mb_SendSoulStoneSell)
			return;

		if(!NetworkMgr.IsConnected())
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
			return;
		}

		//선택한 소울스톤이 없으면
		if(mlst_SelectSlotKey.Count <= 0)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(499));
			return;
		}

		//희귀도 체크
		for(int i=0; i<mlst_SelectQuality.Count; i++)
		{
			//에픽 이상이면
			if(mlst_SelectQuality[i] >= 3)
			{
				// A single selected stone of quality 3 or more is enough to send the player to the
				// confirmation instead of selling directly.
				AskCheckSell ();
				return;
			}
		}

		mb_SendSoulStoneSell = true;
		if(GoodsCanvas.s_Instance != null)
			GoodsCanvas.s_Instance.bNotClickEscape = true;

		// The coroutine is started by name, so the method must keep the name coSellSoulStone for
		// this call and the one in AskCheckSell to find it.
		StartCoroutine("coSellSoulStone");
	}


	//판매 희귀도 경고 팝업
	public void AskCheckSell()
	{
		m_ChoosePopup.gameObject.SetActive(true);
		
		m_ChoosePopup.SettingPopup (true
		                            , Translation.GetStr(504)//"경고"
		                            , string.Format("<color=#FFCC00>{0}</color>", Translation.GetStr(500))//"판매하시겠습니까?"
		                            , Translation.GetStr(176)//"판매"
		                            , delegate( bool bOk )
		{
			if(bOk)
			{
				//소울스톤 판매 보내기
				mb_SendSoulStoneSell = true;
				if(GoodsCanvas.s_Instance != null)
					GoodsCanvas.s_Instance.bNotClickEscape = true;

				StartCoroutine("coSellSoulStone");
			}
		});
	}
	
	
	
	//확인 팝업 숨기기
	public void ClickHideAskPopup()
	{
		m_ChoosePopup.gameObject.SetActive(false);
	}


	private IEnumerator coSellSoulStone()
	{
		// Sends the whole list of selected slot keys, and the single int result is used as the
		// player's new gold.
		var result = NetworkMgr.GameServer.SendOPREncrypted<int>("SendSoulStoneSell", mlst_SelectSlotKey);
		yield return result.WaitUntilDoneWithLoadingBar();

		//성공
		if(result.IsSucceeded)
		{
			// The result replaces m_iGold rather than being added to it.
			int addGold = result.Result;
			
			//성공 메시지
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(208));
			
			//보유 골드 갱신
			EpicTales.s_Instance.m_iGold = addGold;

			
			//소울스톤 판매 성공시 해당 데이터 인벤에서 제거
			for(int i=0; i<mlst_SelectSlotKey.Count; i++)
			{
				// Only keys still present are removed, so a key that is already gone is skipped.
				if(EpicTales.s_Instance.soulStoneInven.ContainsKey(mlst_SelectSlotKey[i]))
				{
					EpicTales.s_Instance.soulStoneInven.Remove(mlst_SelectSlotKey[i]);
				}
			}

			// The solidarity view is refreshed first, and then this popup rebuilds its own list
			// and clears the selection.
			UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceSolidarity().Resetting();
			
			//소울스톤 리스트 만들기
			SettingPopup ();
		}
		//인벤토리 부족
		else if(result.ReturnCode == 32)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(209));	
		}
		//실패&오류
		else
		{
			NetworkMgr.Instance.ProcessError(result);
			DBG.Log (result.ReturnCode);
		}

		// Cleared after every outcome, so a failed request leaves the selection as it was and
		// allows another try.
		mb_SendSoulStoneSell = false;
		if(GoodsCanvas.s_Instance != null)
			GoodsCanvas.s_Instance.bNotClickEscape = false;
	}

	public void ShowSoulStoneInfoPopup( Transform tf, ProtoSoulStone pss)
	{
		// Parenting the popup to the cell and setting a local position places it 10 units up in
		// the cell's local space. SetParent keeps world position by default, so moving the popup
		// back under this one keeps that spot.
		m_SoulStoneInfoPopup.transform.SetParent(tf);
		m_SoulStoneInfoPopup.transform.localPosition = new Vector3(0f, 10f, 0f);
		m_SoulStoneInfoPopup.transform.SetParent(this.transform);
		m_SoulStoneInfoPopup.gameObject.SetActive(true);
		m_SoulStoneInfoPopup.Setting(pss);
	}
	
	public void HideSoulStoneInfoPopup()
	{
		m_SoulStoneInfoPopup.gameObject.SetActive(false);
	}
}
