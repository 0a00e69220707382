/*
 * Shows the items returned by an extraction in a fixed set of slots, with a shared tooltip.
 */
using System.Collections.Generic;

using UnityEngine;

using Locus.NetMessage;

public class FusionExtractionCompletePopup : UIPopup
{
	List<SvrRewardItem> mlst_Item = new List<SvrRewardItem>();
	public ItemKindSetting[] m_ItemKindSetting;
	SubInfoTooltip toolTip;

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.FusionExtractionCompletePopup);
	}
	public void SettingPopup(List<SvrRewardItem> Item)
	{
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(35, -1, false);

		this.mlst_Item = Item;
		// The tooltip object is created once, parented under this popup and reused on later
		// openings.
		if (toolTip == null)
		{
			var ItemInfo = EpicTales.s_Instance.ItemInfo;
			GameObject go = Instantiate(ItemInfo, Vector3.zero, Quaternion.identity) as GameObject;
			toolTip = go.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(this.transform);
			toolTip.transform.localScale = Vector3.one;
		}

		toolTip.InitTooltip();

		// Each slot shows the item at the same position. Slots beyond the list are hidden, and
		// items beyond the slot count are not shown.
		for (int i=0;i<m_ItemKindSetting.Length;i++)
		{
			if(i < Item.Count)
			{
				m_ItemKindSetting[i].gameObject.SetActive(true);
				m_ItemKindSetting[i].SetItem(Item[i].Vnum, Item[i].Cnt);
			}
			else
			{
				m_ItemKindSetting[i].gameObject.SetActive(false);
			}
		}
	}

	public void ClickHide()
	{
		HidePopup();
	}
}
