/*
 * A mail attachment slot that fills or clears its images through the shared EpicTales reward
 * helpers. It remembers the item id and count so a press can open the reward tooltip.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailRewardItem : ToolTipButton 
{
	public Image itemImage = null;
	public Image frame = null;
	public Image emptyImage = null;
	public Image star = null;
	public Text count = null;
	public Image  mi_Amulet = null;

	public int itemVNum = 0;
	public int itemCnt = 0;

	public void SettingItem(int itemVNum, int iCnt)
	{
		emptyImage.gameObject.SetActive(false);
		this.itemVNum = itemVNum;
		this.itemCnt = iCnt;

		// Unlike DungeonRewardItem, the count is always passed through unchanged.
		EpicTales.s_Instance.SetRewardSetting(itemImage, frame, emptyImage, star, count, itemVNum, iCnt, mi_Amulet);
	}
	public void EmptyItem()
	{
		itemVNum = 0;
		EpicTales.s_Instance.SetRewardEmpty(itemImage, frame, emptyImage, star, count, mi_Amulet);
	}

	protected override void PrefareDownEvent()
	{
		// An id of 0, set by EmptyItem, means there is nothing to show.
		if (this.itemVNum == 0) {
			this.isShowActive = false;
			return;
		}
		
		this.isShowActive = true;
		
		EpicTales.s_Instance.SetRewardToolTip(this.itemVNum, this.itemCnt);
	}
}
