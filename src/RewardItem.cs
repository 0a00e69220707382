/*
 * Holds one reward entry built from a server reward item: vnum, count and soul stone info are
 * copied, the item kind is derived from the vnum, and totalCnt starts at zero.
 */
using System;
using SimpleJson;
using UnityEngine;

[Serializable]
public class RewardItem
{
    public int				vnum;
    public int				cnt;
	public SvrSoulStone		soulStoneInfo;

    public eItemKind        itemKind;
    public int              totalCnt;

    public RewardItem()
    {
    }

    public RewardItem(SvrRewardItem rewardItem)
    {
        vnum = rewardItem.Vnum;
        DBG.Log(string.Format("InitRewardItem() > _vnum={0}", vnum));
        cnt = rewardItem.Cnt;
		soulStoneInfo = rewardItem.soulStoneInfo;
        itemKind = TYPE_COMMON.FindType(vnum);
        totalCnt = 0;
    }


}
