/*
 * Shows the party heroes on the hero story win screen. Each non-zero hero vnum from EpicTales is
 * copied into a NineUnitUserTab, and tabs for empty slots are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using SimpleJson;
using JsonObject = System.Collections.Generic.Dictionary<string, object>;

public class RewardHeroStoryWin : MonoBehaviour
{
    public NineUnitUserTab[] heroList;


    public void Setting()
    {
        SettingHeroList();
    }

    private void SettingHeroList()
    {
        // For i = 0..8, j walks the slots 8,5,2,7,4,1,6,3,0. It steps down by 3, and after
        // reaching 2, 1 or 0 it jumps to 7, 6 or 5 through (j % 3) + 5.
        int j = 8;
        for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
        {
            heroList[i].gameObject.SetActive(true);
            if (EpicTales.s_Instance.m_heroVnum[j] == 0)
            {
                heroList[i].gameObject.SetActive(false);
            }
            else
            {
                NineUnitPanelCellInfo cellInfo = new NineUnitPanelCellInfo();
                cellInfo.charVNum = EpicTales.s_Instance.m_heroVnum[j];
                heroList[i].SettingTabImage(cellInfo);
            }
            if (j <= 2)
            {
                j = (j % 3) + 5;
                continue;
            }
            j -= 3;
        }
    }
}
