/*
 * Lets the player pick one supporter hero for the gold-island tab whose index is held in
 * goldIslandInfo.currentClickUserTabIdx. SettingPopup reads that tab's current entry in
 * m_mercernaryHeroVnum and builds the scroller. Cell clicks go through SetCurrentClickTabIdx,
 * which keeps selectHeroVNum and the cells' selected flags in step. HidePopup then writes the
 * choice back to the tab and to the array. The tab index must stay set from SettingPopup until
 * HidePopup, since every step indexes with it and HidePopup resets it to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class NineUnitSupporterSelectPopup : MonoBehaviour
{
	public ReuseableScroller supporterScroller;

    /// <summary>
    /// Hero vnum chosen so far; 0 means no supporter, which HidePopup turns into an emptied tab.
    /// </summary>
    int selectHeroVNum;
    [HideInInspector]
    public int currentClickHeroIdx = -1;
    
    public void SettingPopup()
    {
        selectHeroVNum = EpicTales.s_Instance.m_mercernaryHeroVnum[UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.currentClickUserTabIdx];
        // When a supporter is already set, SettingScroller places it at position 0, so the
        // selection starts there.
        currentClickHeroIdx = selectHeroVNum == 0 ? -1 : 0;

        SettingScroller();
    }

    public void HidePopup(bool bSelect)
    {
        if (bSelect)
        {
            if (selectHeroVNum == 0)
                UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.SettingUndoTab();
            else
            {
                NineUnitPanelCellInfo info = new NineUnitPanelCellInfo();
                info.charVNum = selectHeroVNum;
                UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.SettingSelectTab(info);
            }

            // Written before the tab index is reset below, because that index picks the array
            // slot.
            EpicTales.s_Instance.m_mercernaryHeroVnum[UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.currentClickUserTabIdx] = selectHeroVNum;
        }

        UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.AllCheckAlarmImage();

        UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.currentClickUserTabIdx = -1;

        gameObject.SetActive(false);
    }

    void SettingScroller()
    {
        supporterScroller.Clear();
        supporterScroller.FocusIndex(0);

        int idx = 0;

        int tabIdx = UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.currentClickUserTabIdx;
        
        // With no clicked tab there is nothing to list, so the scroller stays empty.
        if (tabIdx < 0)
            return;

        if (UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.supporterList[tabIdx].myInfo != null)
        {
            int vNum = UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.supporterList[tabIdx].myInfo.charVNum;
            
            // The current supporter is listed first and preselected; it has to be added here
            // because the loop below skips every vnum already in m_mercernaryHeroVnum, this one
            // included.
            if (vNum != 0 && vNum < 1000)
            {
                currentClickHeroIdx = idx;

                BaseObj charObj = EpicTales.s_Instance.baseObjDic[vNum];

                ProductionHeroCellInfo cellInfo = new ProductionHeroCellInfo();
                cellInfo.m_BaseObj = charObj;
                cellInfo.mi_Index = idx++;
                cellInfo.mb_Select = true;

                supporterScroller.Add(cellInfo);
            }
        }

        List<BaseObj> charList = EpicTales.s_Instance.adventureBaseObjList;
        for (int i = 0; i < charList.Count; i++)
        {
            // Heroes with no grade and no soul stones are skipped, as are heroes already in the
            // main party or serving as supporter on any tab.
            if (charList[i].m_iGrade <= 0 && charList[i].m_iSoulStone <= 0)
                continue;
            
            bool equleFlag = false;
            int[] heroIdxs = EpicTales.s_Instance.m_heroVnum;
            for (int j = 0; j < heroIdxs.Length; j++)
            {
                if (heroIdxs[j] == charList[i].m_iVnum)
                {
                    equleFlag = true;
                    break;
                }
            }
            
            if (equleFlag)
                continue;

            for (int j = 0; j < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; j++)
            {
                if (EpicTales.s_Instance.m_mercernaryHeroVnum[j] == charList[i].m_iVnum)
                {
                    equleFlag = true;
                    break;
                }
            }

            if (equleFlag)
                continue;            

            ProductionHeroCellInfo cellInfo = new ProductionHeroCellInfo();
            cellInfo.m_BaseObj = charList[i];
            // idx keeps mi_Index equal to the cell's position in the scroller, which
            // SetCurrentClickTabIdx relies on when it indexes the scroller.
            cellInfo.mi_Index = idx++;
            cellInfo.mb_Select = false;

            supporterScroller.Add(cellInfo);
        }
    }

    public void SetCurrentClickTabIdx(int idx)
    {
        currentClickHeroIdx = idx;
        // -1 clears the choice to vnum 0; otherwise the vnum comes from the cell at that position,
        // so idx 2 reads the third cell's hero.
        selectHeroVNum = currentClickHeroIdx == -1 ? 0 : ((ProductionHeroCellInfo)supporterScroller[currentClickHeroIdx]).m_BaseObj.m_iVnum;

        for (int i = 0; i < supporterScroller.Count; i++)
        {
            ProductionHeroCellInfo cellInfo = (ProductionHeroCellInfo)supporterScroller[i];
            // Only the clicked cell stays flagged; RefreshAll then redraws the cells with the new
            // flags.
            cellInfo.mb_Select = i == currentClickHeroIdx ? true : false;
        }

        supporterScroller.RefreshAll();
    }
}
