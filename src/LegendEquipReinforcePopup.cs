/*
 * Lets the player pick legend equipment items as material for upgrading one equipment, and
 * previews the experience they would add. SettingPopup stores the target ProtoEquip, clears the
 * picks and gold, builds one cell per legend equipment inventory stack and draws the bar.
 * SelectEquipReinforce then adds one unit per click and redraws the preview.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LegendEquipReinforcePopup : UIPopup
{
    public ReuseableScroller m_ReuseableScroller;

    public Image mi_EquipIcon;
    public Image mi_EquipGrade;
    public Text mt_EquipName;
    public Text mt_Reinforce;
    public UIProgressBar m_EquipExpBar;
    public Text mt_Exp;
    public Text mt_ReinforceGold;

    ProtoEquip m_ProtoEquip;
    
    int mi_ReinforceGold;
    int mi_AddExp;
    /// <summary>
    /// Picked unit count per item Vnum.
    /// </summary>
    Dictionary<int, int> m_SelectEquipMaterial = new Dictionary<int, int>();

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.LegendEquipReinforcePopup);
    }

    /// <summary>
    /// Gold, added experience and the picked materials start at 0.
    /// </summary>
    public void SettingPopup(ProtoEquip pe)
    {
        m_ProtoEquip = pe;
        m_SelectEquipMaterial.Clear();

        mi_ReinforceGold = 0;
        SetGold();

        CreateCell();

        mi_AddExp = 0;
        ProgressBarSetting();
    }

    /// <summary>
    /// mi_Index counts only listed stacks, so it matches the scroller position; mb_Select keeps its
    /// default false.
    /// </summary>
    private void CreateCell()
    {
        List<ProtoItem> list = new List<ProtoItem>(EpicTales.s_Instance.itemInven.Values);
       
        m_ReuseableScroller.Clear();

        int index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].itemElement.ItemType != eItemType.LegendEquipItem)
                continue;

            LegendEquipReinforceCellInfo info = new LegendEquipReinforceCellInfo();
            info.mi_Index = index;
            info.m_ProtoItem = list[i];
            m_ReuseableScroller.Add(info);
            index++;
        }
    }

    void SetGold()
    {
        mt_ReinforceGold.text = mi_ReinforceGold.ToString();
    }

    private void ProgressBarSetting()
    {
        mt_Reinforce.text = string.Format("강화 {0}/{1}", m_ProtoEquip.totalUpgrade, 15);
        // The experience limit is the upgrade list entry at the current totalUpgrade, from the
        // table for the equipment's grade.
        float maxExp = EpicTales.s_Instance.m_protoDataMgr.legendEquipUpgradeExpElementDic[m_ProtoEquip.equipElement.EquipGrade].legendEquipUpgradeExpList[m_ProtoEquip.totalUpgrade];
        // AddValue shows current plus picked experience and Value the current part alone. With
        // equipExp 30, mi_AddExp 20 and maxExp 100, they are 0.5 and 0.3 and the text reads
        // 30(+20)/100.
        m_EquipExpBar.AddValue = (m_ProtoEquip.equipExp + mi_AddExp) / maxExp;
        m_EquipExpBar.Value = m_ProtoEquip.equipExp / maxExp;

        if (mi_AddExp <= 0)
        {
            mt_Exp.text = string.Format("{0}/{1}", m_ProtoEquip.equipExp, maxExp);
        }
        else
        {
            mt_Exp.text = string.Format("{0}(+{1})/{2}", m_ProtoEquip.equipExp, mi_AddExp, maxExp); ;
        }
    }

    public void SelectEquipReinforce(int ItemVnum, int index)
    {
        if (m_SelectEquipMaterial.ContainsKey(ItemVnum))
        {
            // No more units are picked than the stack holds.
            if (m_SelectEquipMaterial[ItemVnum] >= EpicTales.s_Instance.itemInven[ItemVnum].Count)
                return;

            m_SelectEquipMaterial[ItemVnum]++;
        }
        else
        {
            m_SelectEquipMaterial.Add(ItemVnum, 1);
        }

        // Each accepted pick adds the item's GetPoint; a stack of 2 accepts two clicks and ignores
        // the third.
        mi_AddExp += EpicTales.s_Instance.m_protoDataMgr.itemElementDic[ItemVnum].GetPoint;
        ProgressBarSetting();

        LegendEquipReinforceCellInfo Info = (LegendEquipReinforceCellInfo)m_ReuseableScroller[index];

        // The row stays marked once picked; only the rebuild in SettingPopup clears the marks.
        Info.mb_Select = true;
    
        m_ReuseableScroller.RefreshAll();
    }

    public void ClickReinforce()
    {
    }
}
