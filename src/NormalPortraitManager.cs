/*
 * Fills a scroller with 40 locked, non-hero cells that have no character number.
 */
using UnityEngine;

public class NormalPortraitManager : MonoBehaviour {

    public ReuseableScroller cellScroller;
    public LocalizedText activeText;

    public void SettingCellList()
    {
        SettingScroller();
    }

    void SettingScroller()
    {
        cellScroller.Clear();

        cellScroller.FocusIndex(0);
        
        for (int i = 0; i < 40; ++i)
        {
            ChangePortraitCellInfo info = new ChangePortraitCellInfo();
            info.bLock = true;
            info.charVNum = 0;
            // Levels run from 10 for the first cell to 10 + 39 * 5 = 205 for the last.
            info.lockLevel = 10 + i * 5;
            info.bHero = false;
            cellScroller.Add(info);
        }
    }
}
