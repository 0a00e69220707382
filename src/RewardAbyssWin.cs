/*
 * Fills the reward slots in order from EpicTales' reward list and hides any slot past the list's
 * length.
 */
using UnityEngine;

public class RewardAbyssWin : MonoBehaviour{
	public RewardItemInfo[] rewardItems;

    System.Collections.Generic.List<RewardItem> rewardItemList = new System.Collections.Generic.List<RewardItem>();

	public RewardAbyssWin(){}

	public void SettingReward(){
        SettingRewardItems();
	}

    void SettingRewardItems()
	{
		for(int i = 0;i < rewardItems.Length; i++)
        {
			if (EpicTales.s_Instance.m_rewardItemInfo.Count <= i)
            {
                rewardItems[i].gameObject.SetActive(false);
            }
            else
            {
                // totalCnt is overwritten with cnt before display, so setRewardItem sees the two
                // equal.
                EpicTales.s_Instance.m_rewardItemInfo[i].totalCnt = EpicTales.s_Instance.m_rewardItemInfo[i].cnt;
                rewardItems[i].setRewardItem(EpicTales.s_Instance.m_rewardItemInfo[i]);
			}

           
        }
    }
}
