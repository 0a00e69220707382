/*
 * Lists every hero in baseObjDic as a keep cell. When a row is selected, shows that hero's slot 4
 * equipment in the attached HeroEquipLegendEquip view.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegendEquipKeepMenu : UIMenu
{

    public ReuseableScroller m_ReuseableScroller;
    public HeroEquipLegendEquip m_HeroEquipLegendEquip;
    int mi_SelectIndex;

    public void SettingMenu()
    {
        CreateCell();
    }

    public void CreateCell()
    {
        List<BaseObj> ListBaseObj = new List<BaseObj>(EpicTales.s_Instance.baseObjDic.Values);

        m_ReuseableScroller.Clear();

        for (int i = 0; i < ListBaseObj.Count; i++)
        {
            LegendEquipKeepCellInfo info = new LegendEquipKeepCellInfo();
            // mi_Index is the row's position, which SelectKeepEquip matches against each stored
            // index.
            info.mi_Index = i;
            info.mb_Select = false;
            info.m_BaseObj = ListBaseObj[i];
            m_ReuseableScroller.Add(info);
        }

        if (m_ReuseableScroller.Count > 0)
            m_ReuseableScroller.FocusIndex(0);
    }

    /// <summary>
    /// Marks the row whose mi_Index equals Index, activates the equipment view and passes it that
    /// hero's slot 4 entry even when the entry is empty. All other rows are unmarked and visible
    /// cells redrawn. An unmatched Index leaves the view as it was.
    /// </summary>
    public void SelectKeepEquip(int Index)
    {
        mi_SelectIndex = Index;

        for (int i = 0; i < m_ReuseableScroller.Count; i++)
        {
            LegendEquipKeepCellInfo Info = (LegendEquipKeepCellInfo)m_ReuseableScroller[i];
            if (Info.mi_Index == mi_SelectIndex)
            {
                Info.mb_Select = true;

                ProtoEquip KeepEquip = Info.m_BaseObj.equipSlot[4];

                m_HeroEquipLegendEquip.gameObject.SetActive(true);

                m_HeroEquipLegendEquip.Setting(KeepEquip);
            }
            else
            {
                Info.mb_Select = false;
            }
        }
        m_ReuseableScroller.RefreshAll();
    }
}
