/*
 * Quantity picker for handing items to the production port. SettingPopup takes a snapshot of the
 * port's points and the held stack. The plus, minus and max controls keep the chosen count between
 * zero and the stack size, with the point total under Const.c_iMaxPortPoint. ClickOk passes index,
 * vnum and count to PortExchangePopup.SelectItem. Holding a button starts an auto-repeat that
 * Update drives and speeds up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ItemCountPopup : MonoBehaviour {
	public PortExchangePopup m_PortExchangePopup ;
	public Image mi_ItemIcon ;
	public Text mt_ItemName ;
	public Text mt_ItemCount ;

	public GameObject mg_Grade ;
	public Text mt_Grade ;

	public Text mt_SelectCount ;
	public Text mt_Point ;
	private ProtoItem m_ProtoItem ;
	private int mi_SelectCount ;
	private int mi_MaxCount ;

	/// <summary>
	/// Shortest auto-repeat interval in seconds; mf_NowSpeed shrinks toward it.
	/// </summary>
	private float mf_MaxSpeed = 0.025f;
	private float mf_Frame ;
	private float mf_NowSpeed ;
	private bool mb_Start ;
	private DirValue_E m_DirValue ;
	private ProductionPort m_ProductionPort ;
	/// <summary>
	/// Port points at setup time; only SettingPopup sets it, so it is not refreshed while the popup
	/// is open.
	/// </summary>
	private int mi_NowPoint ;
	private int mi_AddPoint ;
	private int mi_Index ;

	public void SettingPopup(ProtoItem pi, int index, int Count)
	{
		mi_Index = index ;
		m_ProductionPort = EpicTales.s_Instance.m_ProductionPort ;
		mi_NowPoint = m_ProductionPort.mi_Point ;
		m_ProtoItem = pi ;
		mi_SelectCount = Count ;
		// Starting total, e.g. 3 items worth 40 points each give 120.
		mi_AddPoint = m_ProtoItem.itemElement.GetPoint * Count ;
		mg_Grade.SetActive(false) ;

		if(EpicTales.s_Instance.m_protoDataMgr.equipElementDic.ContainsKey(m_ProtoItem.itemElement.EquipId) == true)
		{
			EquipElement ee = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[m_ProtoItem.itemElement.EquipId] ;
			mi_ItemIcon.sprite = EpicTales.s_Instance.getEquipIcon(ee.EquipIcon);
			mt_ItemName.text = Translation.GetStr(ee.EquipNameID) ;
			mg_Grade.SetActive(true) ;
			mt_Grade.text = ee.EquipGrade.ToString() ;

		}
		else
		{
			mi_ItemIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ProtoItem.itemElement.ItemIcon) ;
			mt_ItemName.text = Translation.GetStr(m_ProtoItem.itemElement.ItemNameID) ;
		}
		// The held stack size is the upper limit for the selection.
		mi_MaxCount = m_ProtoItem.Count ;
		mt_ItemCount.text = string.Format("x{0}", m_ProtoItem.Count) ;	
		mt_SelectCount.text = mi_SelectCount.ToString() ;
		PointUpdate() ;
	}

	private void PointUpdate()
	{
		mt_Point.text = mi_AddPoint.ToString("n0") ;
	}

	public void ClickMax()
	{
		// Integer division rounds down: with a cap of 1000, 850 already held and 40 per item, 150
		// / 40 = 3, then limited to the stack size.
		int point = Const.c_iMaxPortPoint - mi_NowPoint ;	
		int MaxCount = point / m_ProtoItem.itemElement.GetPoint ;
		int cnt = (MaxCount > mi_MaxCount)?mi_MaxCount:MaxCount ;
		mi_SelectCount = cnt ;
		mi_AddPoint = m_ProtoItem.itemElement.GetPoint * mi_SelectCount ;
		mt_SelectCount.text = mi_SelectCount.ToString() ;
		PointUpdate() ;
	}

	public void ClickPlus()
	{
		// Refuses a step that would push the port over the cap, showing a notice and stopping any
		// auto-repeat.
		if((mi_NowPoint + mi_AddPoint + m_ProtoItem.itemElement.GetPoint) > Const.c_iMaxPortPoint)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false) ;
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(255)) ;
			ClickEnd() ;
			return ;
		}
		if(mi_SelectCount + 1 > mi_MaxCount)
		{
			ClickEnd() ;
			return ;
		}
		mi_AddPoint += m_ProtoItem.itemElement.GetPoint ;
		mi_SelectCount++;
		mt_SelectCount.text = mi_SelectCount.ToString() ;
		PointUpdate() ;
	}

	public void ClickMinus()
	{
		// Zero is the floor; reaching it also stops auto-repeat.
		if(mi_SelectCount - 1 < 0)
		{
			ClickEnd() ;
			return ;
		}
		mi_SelectCount--;
		mt_SelectCount.text = mi_SelectCount.ToString() ;
		mi_AddPoint -= m_ProtoItem.itemElement.GetPoint ;
		PointUpdate() ;
	}

	public void ClickEnd()
	{
		mb_Start = false ;
		mf_Frame = 0.0f ;
	}

	public void PressPlus()
	{
		// Starts auto-repeat with a half-second first interval; Update performs the steps.
		m_DirValue = DirValue_E.Plus ;
		mb_Start = true ;
		mf_Frame = 0.0f ;
		mf_NowSpeed = 0.5f ;
	}

	public void PressMinus()
	{
		m_DirValue = DirValue_E.Minus ;
		mb_Start = true ;
		mf_Frame = 0.0f ;
		mf_NowSpeed = 0.5f ;
	}
		
	void Update()
	{
		if(!mb_Start)
		{
			return ;
		}
		if(Input.GetMouseButtonUp(0))
		{
			ClickEnd() ;
		}
		mf_Frame += Time.deltaTime ;
		// Each step resets the timer and cuts the interval by twice the frame time, so repeats
		// speed up until they reach the 0.025 s floor.
		if(mf_Frame >= mf_NowSpeed)
		{ 
			mf_Frame = 0.0f ;
			mf_NowSpeed -= Time.deltaTime * 2 ;
			if(mf_NowSpeed < mf_MaxSpeed)
			{
				mf_NowSpeed = mf_MaxSpeed ;
			}
			switch(m_DirValue)
			{
			case DirValue_E.Plus: 
				{
					ClickPlus() ;
					break ;
				}
			case DirValue_E.Minus:
				{
					ClickMinus() ;
					break ;
				}
			}
		}
	}

	public void ClickCancel()
	{
		this.gameObject.SetActive(false);
	}

	public void ClickOk()
	{
		// Checks the cap again before committing, because the count passed to SettingPopup may
		// already exceed it.
		if(mi_NowPoint + mi_AddPoint > Const.c_iMaxPortPoint)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false) ;
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(255)) ;
			return ;
		}

		m_PortExchangePopup.SelectItem(mi_Index, m_ProtoItem.Vnum, mi_SelectCount) ;
		this.gameObject.SetActive(false);
	}
}
