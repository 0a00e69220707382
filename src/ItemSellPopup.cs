/*
 * Lets the player choose how many of one item to sell, shows the gold total, and sends the sale
 * through UIManager.SellItem. The count stays between 1 and the item's Count. The plus and minus
 * buttons step it once per click, or repeat at shrinking intervals while held, driven from Update.
 * When the sale completes, SellComplete removes the sold amount from the open inventory and closes
 * the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSellPopup :  UIPopup
{
	public Image mi_ItemIcon;
	public Text mt_ItemName;
	public Text mt_ItemCount;
	public GameObject mg_Grade;
	public Text mt_Grade;
	public Text mt_SelectCount;
	public Text mt_Gold;

	private float mf_MaxSpeed = 0.025f;
	private ProtoItem m_ProtoItem;
	private int mi_SelectCount;
	private int mi_MaxCount;
	private float mf_Frame;
	private float mf_NowSpeed;
	private bool mb_Start;
	private DirValue_E m_DirValue;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup (POPUPNAME_E.ItemSellPopup);
	}

	/// <summary>
	/// An item whose EquipId is in equipElementDic uses the equipment icon, name and grade. Other
	/// items use their own icon and name, with the grade hidden.
	/// </summary>
	public void SettingPopup(ProtoItem pi)
	{
		m_ProtoItem = pi;
		mi_SelectCount = 1;
		mg_Grade.SetActive (false);

		if (EpicTales.s_Instance.m_protoDataMgr.equipElementDic.ContainsKey (m_ProtoItem.itemElement.EquipId))
		{
			EquipElement ee = EpicTales.s_Instance.m_protoDataMgr.equipElementDic [m_ProtoItem.itemElement.EquipId];
			mi_ItemIcon.sprite = EpicTales.s_Instance.getEquipIcon (ee.EquipIcon);
			mt_ItemName.text = Translation.GetStr (ee.EquipNameID);
			mg_Grade.SetActive (true);
			mt_Grade.text = ee.EquipGrade.ToString ();
		} 
		else
		{
			mi_ItemIcon.sprite = EpicTales.s_Instance.getItemIcon (m_ProtoItem.itemElement.ItemIcon);
			mt_ItemName.text = Translation.GetStr (m_ProtoItem.itemElement.ItemNameID);
		}

		mi_MaxCount = m_ProtoItem.Count;
		mt_ItemCount.text = string.Format("x{0}", m_ProtoItem.Count);
		mt_SelectCount.text = mi_SelectCount.ToString ();

		GoldUpdate ();
	}

	void GoldUpdate()
	{
		// The total is count times the unit Sell price, formatted with group separators and no
		// decimals; 3 items at 1500 give 4,500.
		mt_Gold.text = (mi_SelectCount * m_ProtoItem.itemElement.Sell).ToString ("n0");
	}

	public void ClickMax()
	{
		mi_SelectCount = mi_MaxCount;
		mt_SelectCount.text = mi_SelectCount.ToString ();
		GoldUpdate ();
	}

	public void ClickPlus()
	{
		// Reaching the limit also stops any held repeat, as ClickMinus does at 1.
		if (mi_SelectCount + 1 > mi_MaxCount)
		{
			ClickEnd ();
			return;
		}

		mi_SelectCount++;
		mt_SelectCount.text = mi_SelectCount.ToString ();
		GoldUpdate ();
	}

	public void ClickMinus()
	{
		if (mi_SelectCount - 1 < 1)
		{
			ClickEnd ();
			return;
		}

		mi_SelectCount--;
		mt_SelectCount.text = mi_SelectCount.ToString ();
		GoldUpdate ();
	}

	public void ClickEnd()
	{
		mb_Start = false;
	}

	public void PressPlus()
	{
		m_DirValue = DirValue_E.Plus;
		mb_Start = true;
		// Setting mf_Frame equal to the interval makes the first repeat fire on the next Update.
		mf_Frame = mf_NowSpeed = 0.5f;
	}

	public void PressMinus()
	{
		m_DirValue = DirValue_E.Minus;
		mb_Start = true;
		mf_Frame = mf_NowSpeed = 0.5f;
	}

	void Update()
	{
		// Return sells the whole stack, because the count is set to the maximum before the sale
		// request.
		if (Input.GetKeyDown (KeyCode.Return))
		{
			ClickMax ();
			ClickSell ();
		}
		
		if (!mb_Start)
			return;

		if (Input.GetMouseButtonUp (0))
		{
			ClickEnd ();
		}

		mf_Frame += Time.deltaTime;
		if (mf_Frame >= mf_NowSpeed)
		{
			mf_Frame = 0f;

			// Each repeat shortens the interval by twice the frame time, with mf_MaxSpeed as the
			// floor. At 60 fps it drops about 0.033 s per repeat, going from 0.5 to 0.025 in about
			// 15 repeats.
			mf_NowSpeed -= Time.deltaTime * 2f;
			if (mf_NowSpeed < mf_MaxSpeed)
				mf_NowSpeed = mf_MaxSpeed;

			switch (m_DirValue)
			{
			case DirValue_E.Plus:
				ClickPlus ();
				break;
			case DirValue_E.Minus:
				ClickMinus ();
				break;
			}
		}

	}

	public void ClickCancel()
	{
		HidePopup ();
	}


	public void ClickSell()
	{
		// The GameObject and the string name this component's SellComplete method, which runs once
		// the sale is done.
		UIManager.s_Instance.SellItem (m_ProtoItem.Vnum, mi_SelectCount, 0, gameObject, "SellComplete");
	}

	public void SellComplete()
	{
		if (UIManager.s_Instance.m_InventoryMenu != null && UIManager.s_Instance.m_InventoryMenu.gameObject.activeSelf)
		{
			UIManager.s_Instance.m_InventoryMenu.DeleteNoweSelectItem (m_ProtoItem.Vnum, mi_SelectCount);
			EpicTales.s_Instance.m_audioBoxMgr.PlayUISound (16, -1, false);
		}

		HidePopup ();
	}

}
