/*
 * Fills one achievement row for the element passed to OnVisible: icon, title, description,
 * progress count, reward button state and the reward slots.
 */
using Locus.NetMessage;
using UnityEngine;
using UnityEngine.UI;

public class MissionCell : MonoBehaviour
{
	public Image mi_Icon;
	public Text mt_Title1;
    public Text mt_Title2;
    public Text mt_Count;
    public MissionRewardBtn mg_RewardBtn;
	public AchievementRewardItem[] rewardItem;
	AchievementElement m_AchievementElement;
	
	public void OnVisible(AchievementElement info)
	{
		SettingCell(info);
	}
	
	
	public void SettingCell(AchievementElement mi)
	{
		m_AchievementElement = mi;
		
		mi_Icon.sprite = EpicTales.s_Instance.getMissionIcon(m_AchievementElement.IconType);
		mt_Title1.text = Translation.GetStr(m_AchievementElement.MissionNameID);
		
		
		// The next target is GiveValue times (iRewardStep+1), capped at MaxValue, and addValue is
		// capped at that target. With GiveValue 10, iRewardStep 2 and MaxValue 25, the target 30
		// is capped to 25.
		int addValue = m_AchievementElement.iValue;
		int addNeedValue = m_AchievementElement.GiveValue * (m_AchievementElement.iRewardStep + 1);

		if (addNeedValue > m_AchievementElement.MaxValue) //최대 달성
			addNeedValue = m_AchievementElement.MaxValue;

		if (m_AchievementElement.iValue > addNeedValue) // 현재 값이 초과
			addValue = addNeedValue;
				
		if(mi.MissionType == AchievementType_E.Mission)
		{
			// For Vnum 6 and 7 the target is split into two 1-based numbers by groups of 12 and 6.
			// A target of 13 with 12 gives (2, 1); a target of 12 gives (1, 12).
			if(mi.Vnum == 6)
			{
				int inum = (addNeedValue-1)/12 + 1;
				int inum2 = (addNeedValue-1) % 12 + 1;
				mt_Title2.text = string.Format(Translation.GetStr(m_AchievementElement.MissionDescID), inum, inum2);
			}
			else if(mi.Vnum == 7)
			{
				int inum = (addNeedValue-1)/6 + 1;
				int inum2 = (addNeedValue-1) % 6 + 1;
				mt_Title2.text = string.Format(Translation.GetStr(m_AchievementElement.MissionDescID), inum, inum2);
			}
			else
			{
				mt_Title2.text = string.Format(Translation.GetStr(m_AchievementElement.MissionDescID), addNeedValue);
			}
		}
		else
		{
			mt_Title2.text = Translation.GetStr(m_AchievementElement.MissionDescID);
		}
		
		mg_RewardBtn.SetButton(m_AchievementElement);
		
		int iCnt = 0;
		// Daily rows with a claimed step hide the count and list rewards from rewardList[0]. All
		// other rows show iValue over the target and list rewards from rewardList[iRewardStep]. In
		// both cases, slots past the reward count are hidden.
		if (mi.MissionType == AchievementType_E.Daily && m_AchievementElement.iRewardStep > 0)
		{
			mt_Count.gameObject.SetActive(false);

			iCnt = m_AchievementElement.rewardList[0].rewardDataList.Count;
			for (int i = 0; i < rewardItem.Length; i++)
			{
				if (i >= iCnt)
				{
					rewardItem[i].gameObject.SetActive(false);
				}
				else
				{
					rewardItem[i].gameObject.SetActive(true);
					rewardItem[i].SettingItem(m_AchievementElement.rewardList[0].rewardDataList[i].RewardType, m_AchievementElement.rewardList[0].rewardDataList[i].RewardValue);
				}
			}
		}
		else
		{
			mt_Count.gameObject.SetActive(true);

			mt_Count.text = string.Format("{0}/{1}", m_AchievementElement.iValue, addNeedValue);

			iCnt = m_AchievementElement.rewardList[m_AchievementElement.iRewardStep].rewardDataList.Count;
			for (int i = 0; i < rewardItem.Length; i++)
			{
				if (i >= iCnt)
				{
					rewardItem[i].gameObject.SetActive(false);
				}
				else
				{
					rewardItem[i].gameObject.SetActive(true);
					rewardItem[i].SettingItem(m_AchievementElement.rewardList[m_AchievementElement.iRewardStep].rewardDataList[i].RewardType, m_AchievementElement.rewardList[m_AchievementElement.iRewardStep].rewardDataList[i].RewardValue);
				}
			}
		}

		// When fewer than three slots are used and LordExp is above zero, the next free slot shows
		// LordExp through SettingItem with item id -4.
		if (iCnt < 3 && m_AchievementElement.LordExp > 0)
		{
			rewardItem[iCnt].gameObject.SetActive(true);
            rewardItem[iCnt].SettingItem(-4, m_AchievementElement.LordExp);
		}
	}
}
