/*
 * Reward slot that draws an item through EpicTales.s_Instance.SetRewardSetting and shows a tooltip
 * on press; an itemVNum of 0 marks an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementRewardItem : ToolTipButton
{
    public Image icon;
	public Image frame;
	public Text count;
	public Image star;
	public Image mi_Amulet;
	public int itemVNum;
	public int itemCnt;
	
	public void SettingItem(int itemVNum, int iCnt)
	{
		this.itemVNum = itemVNum;
		this.itemCnt = iCnt;

		EpicTales.s_Instance.SetRewardSetting(icon, frame, null, star, count, itemVNum, iCnt ,mi_Amulet);
	}
	
	public void EmptyItem()
	{
		itemVNum = 0;
		EpicTales.s_Instance.SetRewardEmpty(icon, frame, null, star, count, mi_Amulet);
	}

	/// <summary>
	/// Before the press event, an empty slot turns the tooltip off. Otherwise the tooltip is turned
	/// on and filled with this slot's item and count.
	/// </summary>
	protected override void PrefareDownEvent()
	{
		if (itemVNum == 0)
		{
			isShowActive = false;
			return;
		}

		isShowActive = true;

		EpicTales.s_Instance.SetRewardToolTip(itemVNum, itemCnt);
	}
}
