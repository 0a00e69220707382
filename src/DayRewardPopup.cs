/*
 * Shows a monthly attendance calendar of 28 reward cells and marks each one as claimed, claimable
 * today or still ahead. Awake builds the cells once. SettingPopup then fills them from the current
 * month's attend reward data and the player's attend count, and writes the month into the title.
 * HidePopup closes the popup and either clears the UI manager's notice flag or only resets bNoti
 * for the next opening.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class DayRewardPopup : UIPopup
{   
	public Sprite enableBG;
	public Sprite disableBG;
	public Sprite enableUpperBG;
	public Sprite disableUpperBG;
	public RectTransform grid;
	public LocalizedText titleText;

	public DayRewardItem dayRewardItemCell;
	public List<DayRewardItem> rewardItemList = new List<DayRewardItem>();

	/// <summary>
	/// When true, closing the popup clears UIManager.m_bNotiPopup; when false, HidePopup leaves
	/// that flag alone once and sets this back to true.
	/// </summary>
	public bool bNoti = true;

	private void Awake()
	{
		// Builds the fixed 28 cells under the grid one time. SetDayRewardList reads the reward
		// list at the same indices, so that list needs at least 28 entries.
		for (int i = 0; i < 28; ++i) 
		{
			var tempCell = Instantiate(dayRewardItemCell) as DayRewardItem;
			tempCell.transform.SetParent(grid);
			tempCell.transform.localScale = Vector3.one;
			rewardItemList.Add(tempCell);
		}
	}

	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup (POPUPNAME_E.DayRewardPopup);

		// Skipping the notice-flag reset also re-arms bNoti, so the skip applies to a single close
		// only.
		if(bNoti)
			UIManager.s_Instance.m_bNotiPopup = false;
		else
			bNoti = true;			
	}

	public void SettingPopup()
	{
		//Date 설정
		SetDayRewardList();
		titleText.text = string.Format(Translation.GetStr(4174), EpicTales.s_Instance.m_AttendMonth);
	}

	private void SetDayRewardList()
	{
		for (int i = 0; i < rewardItemList.Count; ++i)
		{
			AttendRewardData attendRewardItem = EpicTales.s_Instance.m_protoDataMgr.attendRewardElementDic[EpicTales.s_Instance.m_AttendMonth].attendRewardDataList[i];
			DayrewardItemInfo itemInfo = new DayrewardItemInfo();
			
			// Claim state per cell: with count 5 and m_AttendReward false, cells 1 to 5 are
			// claimed, cell 6 is current and cells 7 to 28 are pending. Any count of 28 or more
			// marks every cell claimed.
			if(EpicTales.s_Instance.m_AttendCount >= 28)
			{
                itemInfo.num = i + 1;
                itemInfo.rewardItem = attendRewardItem;
                itemInfo.bGetCheck = true;
                itemInfo.bCurrentCheck = false;
                rewardItemList[i].SettingItem(itemInfo);                
			}
			else if(i < EpicTales.s_Instance.m_AttendCount)
			{
                itemInfo.num = i+1;
                itemInfo.rewardItem = attendRewardItem;
                itemInfo.bGetCheck = true;
                itemInfo.bCurrentCheck = false;
                rewardItemList[i].SettingItem(itemInfo);
            }
			else if(i == EpicTales.s_Instance.m_AttendCount)
			{
                // A true m_AttendReward means today's reward at index m_AttendCount has been
                // taken, so that cell shows as claimed rather than current.
                if(EpicTales.s_Instance.m_AttendReward)
				{
                    itemInfo.num = i+1;
                    itemInfo.rewardItem = attendRewardItem;
                    itemInfo.bGetCheck = true;
                    itemInfo.bCurrentCheck = false;
                    rewardItemList[i].SettingItem(itemInfo);
                }
				else
				{
                    itemInfo.num = i+1;
                    itemInfo.rewardItem = attendRewardItem;
                    itemInfo.bGetCheck = false;
                    itemInfo.bCurrentCheck = true;
                    rewardItemList[i].SettingItem(itemInfo);
                }
			}
			else
			{
                itemInfo.num = i+1;
                itemInfo.rewardItem = attendRewardItem;
                itemInfo.bGetCheck = false;
                itemInfo.bCurrentCheck = false;
                rewardItemList[i].SettingItem(itemInfo);
            }						
		}
	}
}
