/*
 * A popup lists the final reward items in fixed slots and shares one tooltip. The tooltip is
 * created on first use from the ItemInfo prefab and reset each time the popup is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HeroStoryLastRewardPopup : UIPopup
{
	public AchievementRewardItem[] rewardItem;
	
	private SubInfoTooltip toolTip;

	public void SettingPopup(List<SvrRewardItem> rewardItemList)
	{
		this.SetToolTip();

		for (int i = 0; i < this.rewardItem.Length; i++)
		{
			// Slots past the list's end are hidden; list entries beyond the slot count are not
			// shown.
			if (i >= rewardItemList.Count)
			{
				this.rewardItem[i].gameObject.SetActive(false);
				continue;
			}
			this.rewardItem[i].gameObject.SetActive(true);
			this.rewardItem[i].SettingItem(rewardItemList[i].Vnum, rewardItemList[i].Cnt);
		}
	}

	private void SetToolTip()
	{
		// Created only once, then parented under the popup and kept for later calls, so only
		// InitTooltip runs on reuse.
		if (this.toolTip == null)
		{
			GameObject itemInfoPrefab = EpicTales.s_Instance.ItemInfo;
			GameObject newToolTip = (GameObject)(Instantiate(itemInfoPrefab, Vector3.zero, Quaternion.identity));
			this.toolTip = newToolTip.GetComponent<SubInfoTooltip>();
			this.toolTip.transform.SetParent(this.transform);
			this.toolTip.transform.localScale = Vector3.one;
		}
		
		this.toolTip.InitTooltip();
	}
	
	public void HidePopup()
	{		
		UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroStoryLastRewardPopup);
	}
}
