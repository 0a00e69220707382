/*
 * Plain data for one AutoBattleRewardCell row; bAdd chooses whether rewardItemList or
 * addRewardItemList is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoBattleRewardCellInfo
{
    public bool bAdd;
    public int myIdx;
    public int lordExp;
    public int gold;
    public List<RewardItem> rewardItemList;
    public List<RewardItem> addRewardItemList;

    public AutoBattleRewardCellInfo()
    {   
    }
}
