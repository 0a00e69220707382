/*
 * Fills one row of the abyss reward list for a step. It shows either the first-clear or the repeat
 * rewards, chosen by the info's flag rather than by ClearStep. Item slots beyond the reward count
 * are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AbyssRewardCell : MonoBehaviour {
    public LocalizedText rewardTitle;
    public RewardItemInfo[] itemList;

    public void OnVisible(AbyssRewardCellInfo info) {
        SettingCell(info);
    }

    public void SettingCell(AbyssRewardCellInfo info) {
        rewardTitle.text = string.Format(Translation.GetStr(10161) + " {1}", info.idx + 1, (info.bFirst ? Translation.GetStr(4122) : Translation.GetStr(4123)));

        StageElement stageInfo = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[info.idx];
        // These locals shadow the itemList field, so the UI slots are reached through
        // this.itemList below.
        List<int> itemList = null;
        List<int> countList = null;

        if (info.bFirst) {
            itemList = stageInfo.abyssReward.FirstItemIDList;
            countList = stageInfo.abyssReward.FirstItemCntList;
        }
        else {
            itemList = stageInfo.abyssReward.RepeatItemIDList;
            countList = stageInfo.abyssReward.RepeatItemCntList;
        }

        // The slot count bounds the loop, and the count list is read at the same index as the ID
        // list.
        for (int i = 0; i < this.itemList.Length; ++i) {
            if (i < itemList.Count) {
                this.itemList[i].gameObject.SetActive(true);

                RewardItem reward = new RewardItem();
                reward.cnt = countList[i];
                reward.totalCnt = reward.cnt;
                reward.vnum = itemList[i];

                this.itemList[i].setRewardItem(reward);
            }
            else {
                this.itemList[i].gameObject.SetActive(false);
            }
        }
    }
}
