/*
 * Fills a portrait scroller with one cell for each base object, unlocking those upgraded to 5 or
 * more and locking the rest, then writes a count label.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroPortraitManager : MonoBehaviour {

    public ReuseableScroller cellScroller;
    public LocalizedText activeText;

    public void SettingCellList()
    {
        SettingScroller();
        SetActiveText();
    }

    void SettingScroller()
    {
        cellScroller.Clear();

        cellScroller.FocusIndex(0);

        // Keys are taken in dictionary enumeration order without sorting, so both cell order and
        // lock levels follow that order.
        List<int> keyList = new List<int>(EpicTales.s_Instance.baseObjDic.Keys);

        for (int i = 0; i < EpicTales.s_Instance.baseObjDic.Count; ++i)
        {
            ChangePortraitCellInfo info = new ChangePortraitCellInfo();
            info.charVNum = EpicTales.s_Instance.baseObjDic[keyList[i]].m_iVnum;
            info.bHero = true;
            if (EpicTales.s_Instance.baseObjDic[keyList[i]].m_iUpgrade >= 5)
            {
                info.bLock = false;
            }
            else
            {
                info.bLock = true;
                // The lock level grows with position, e.g. the third cell (i = 2) gets 10 + 2 * 5
                // = 20.
                info.lockLevel = 10 + i * 5;
            }

            cellScroller.Add(info);
        }
    }

    void SetActiveText()
    {
        activeText.text = string.Format("0/{0}", EpicTales.s_Instance.baseObjDic.Count);
    }
}
