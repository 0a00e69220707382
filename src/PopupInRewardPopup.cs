/*
 * Shows a reward list with a title and a button label, showing one reward slot per item received.
 * Each call resets the item tooltip, creating it on first use.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupInRewardPopup : MonoBehaviour {

	public Text titleText;
	public Text btnText;
	public AchievementRewardItem[] rewardItemList;
	private SubInfoTooltip toolTip;
	
	public void SettingPopup(List<SvrRewardItem> itemList, string title, string btn)
	{
		titleText.text = title;
		btnText.text = btn;
		
		SetToolTip();
		
		// Slots beyond the list are hidden, and items beyond the slot count are not shown. For
		// example, 5 slots with 3 items show slots 0 to 2 and hide slots 3 and 4.
		for (int i = 0; i < rewardItemList.Length; i++)
		{
			if (i >= itemList.Count)
			{
				rewardItemList[i].gameObject.SetActive(false);
			}
			else
			{
				rewardItemList[i].gameObject.SetActive(true);
				rewardItemList[i].SettingItem(itemList[i].Vnum, itemList[i].Cnt);
			}
		}
	}
	
	void SetToolTip()
	{
		// The tooltip is created once from EpicTales.ItemInfo, parented here and rescaled, then
		// reset on every setup.
		if (toolTip == null)
		{
			GameObject ItemInfo = EpicTales.s_Instance.ItemInfo;
			GameObject ItemInfoObj = Instantiate(ItemInfo, Vector3.zero, Quaternion.identity) as GameObject;
			toolTip = ItemInfoObj.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(this.transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();
	}
	
	public void HidePopup()
	{
		this.gameObject.SetActive(false);
	}
}
