/*
 * Shows a scrolling list of abyss tower reward cells, one per ABYSS stage element, in one of two
 * modes chosen by bFirst. SettingPopup and both tab clicks follow the same steps: highlight the
 * matching tab image, rebuild the whole scroller for the current mode, and focus its first cell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AbyssRewardListPopup : UIPopup
{
    public ReuseableScroller cellScroller;
    /// <summary>
    /// This value is kept between openings, so reopening the popup shows the tab that was chosen
    /// last.
    /// </summary>
    bool bFirst = true;

    public Image firstRewardBtn;
    public Image retryRewardBtn;

    public void SettingPopup()
    {
        SetBtnState();
        SettingScroll();
    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.AbyssRewardListPopup);
    }

    void SetBtnState()
    {
        if(bFirst)
        {
            firstRewardBtn.enabled = true;
            retryRewardBtn.enabled = false;
        }
        else
        {
            firstRewardBtn.enabled = false;
            retryRewardBtn.enabled = true;
        }
    }

    void SettingScroll()
    {
        cellScroller.Clear();

        // Each cell gets its own stage index and the current mode, so it can draw itself without
        // reading the popup.
        for(int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count; i++)
        {
            AbyssRewardCellInfo cell = new AbyssRewardCellInfo();
            cell.idx = i;
            cell.bFirst = bFirst;
            cellScroller.Add(cell);
        }

        cellScroller.FocusIndex(0);
    }

    // 버튼
    public void ClickFirstBtn()
    {
        // Clicking the tab that is already active returns early and skips a needless rebuild.
        if (bFirst == true)
            return;

        bFirst = true;
        SetBtnState();
        SettingScroll();
    }
    public void ClickRetryBtn()
    {
        if (bFirst == false)
            return;

        bFirst = false;
        SetBtnState();
        SettingScroll();
    }
}
