/*
 * A reward slot that fills its images and count through EpicTales.SetRewardSetting or clears them
 * through SetRewardEmpty. It keeps the item id and count for the tooltip shown on press.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonRewardItem : ToolTipButton 
{
	public Image itemImage = null;
	public Image itemFrame = null;
	public Image emptyImage = null;
	public Image starImage = null;
	public Image mi_Amulet = null;
	public Image redIcon = null;
	
	public Text countText = null;

	public int itemVNum = 0;
	public int itemCnt = 0;

	public void SettingItem(int itemVNum, int iCnt, bool bHideCnt = true)
	{
		emptyImage.gameObject.SetActive(false);
		this.itemVNum = itemVNum;
		// The true count is stored before iCnt may be zeroed below, so the tooltip still gets the
		// real amount.
		this.itemCnt = iCnt;

		// By default the count is hidden for Item and Avatar kinds by passing 0; other kinds keep
		// their number.
		if (bHideCnt)
		{
			if (TYPE_COMMON.FindType(itemVNum) == eItemKind.Item)
			{
				iCnt = 0;
			}
			else if (TYPE_COMMON.FindType(itemVNum) == eItemKind.Avatar)
			{
				iCnt = 0;
			}
		}

		EpicTales.s_Instance.SetRewardSetting(itemImage, itemFrame, emptyImage, starImage, countText, itemVNum, iCnt, mi_Amulet);

		// redIcon is optional; the Unity null test skips it on prefabs that lack one.
		if (redIcon)
		{
			redIcon.gameObject.SetActive(EpicTales.s_Instance.CheckItemNeedHero(itemVNum));
		}
	}
	public void EmptyItem()
	{
		itemVNum = 0;
		EpicTales.s_Instance.SetRewardEmpty(itemImage, itemFrame, emptyImage, starImage, countText, mi_Amulet);

		if (redIcon)
		{
			redIcon.gameObject.SetActive(false);
		}
	}

	protected override void PrefareDownEvent()
	{
		// itemVNum 0 marks an empty slot, as set by EmptyItem, so no tooltip is shown.
		if (this.itemVNum == 0) {
			this.isShowActive = false;
			return;
		}
	
		this.isShowActive = true;
	
		EpicTales.s_Instance.SetRewardToolTip(this.itemVNum, this.itemCnt);
	}
}
