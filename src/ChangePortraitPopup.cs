/*
 * Builds the portrait picker. SettingScroll walks the base objects in ascending key order, skips
 * those with neither a grade nor soul stones, and adds one icon entry for each remaining object.
 * Objects below grade 5 get their number offset by 2000, which UserPortraitCell reverses with a
 * modulo 2000 comparison. The scroller is then focused on the entry that matches the selected lord
 * icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserPortraitCellInfo
{
    public int vNum;
}

public class ChangePortraitPopup : UIPopup
{
    public ReuseableScroller iconScroller;

    public void SettingPopup()
    {
        SettingScroll();
    }

    /// <summary>
    /// Closing reopens the user info popup and re-runs its setup.
    /// </summary>
    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.ChangePortraitPopup);
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.UserInfoPopup, false);
        UIManager.s_Instance.m_UserInfoPopup.SettingPopup();
    }

    void SettingScroll()
    {
        iconScroller.Clear();

        List<int> keyList = new List<int>(EpicTales.s_Instance.baseObjDic.Keys);
        keyList.Sort();

        int idx = 0;

        for (int i = 0; i < EpicTales.s_Instance.baseObjDic.Count; ++i)
        {
            if (EpicTales.s_Instance.baseObjDic[keyList[i]].m_iGrade <= 0 &&
                EpicTales.s_Instance.baseObjDic[keyList[i]].m_iSoulStone <= 0)
                continue;

            UserPortraitCellInfo info = new UserPortraitCellInfo();

            // Example: grade 3 with m_iVnum 15 stores 2015, while grade 5 stores 15.
            if (EpicTales.s_Instance.baseObjDic[keyList[i]].m_iGrade < 5)
            {
                info.vNum = EpicTales.s_Instance.baseObjDic[keyList[i]].m_iVnum + 2000;
            }
            else
            {
                info.vNum = EpicTales.s_Instance.baseObjDic[keyList[i]].m_iVnum;
            }

            iconScroller.Add(info);

            // If no entry matches, idx stays 0 and the first entry is focused.
            if (info.vNum == MainUserInfo.sInstance.iSelectLordIcon)
            {
                idx = iconScroller.Count - 1;
            }
        }

        iconScroller.FocusIndex(idx);
    }
}
