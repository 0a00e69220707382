/*
 * Displays one inventory item in a scroller cell, with count text, icon, an optional equip grade
 * and a selection highlight, and reports clicks to the inventory menu by the cell's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCell : MonoBehaviour
{
    public Image mi_ItemIcon;
    public Image mi_ItemSelectBG;
    public Image mi_ItemFrame;
    public Text mt_ItemCount;
    public GameObject mg_EquipGrade;
    public Text mt_EquipGrade;

    private ProtoItem m_ProtoItem;
    private int mi_Index;

    public void OnVisible(ItemCellInfo info)
    {
        SettingCell(info);
    }

    public void SettingCell(ItemCellInfo ici)
    {
        m_ProtoItem = ici.m_ProtoItem;
        mi_Index = ici.mi_Index;

        // For example, a count of 3 shows as x3.
        mt_ItemCount.text = string.Format("x{0}", m_ProtoItem.Count);

        // The grade badge is hidden first, so a reused cell shows it only for an equip item found
        // in equipElementDic.
        mg_EquipGrade.SetActive(false);

        if (m_ProtoItem.itemElement.InvenSlot == eInvenSlot.EquipItem)
        {
            // An equip-slot item with no entry in equipElementDic falls back to its plain item
            // icon and shows no grade.
            if( EpicTales.s_Instance.m_protoDataMgr.equipElementDic.ContainsKey(m_ProtoItem.itemElement.EquipId) )
            {
                EquipElement equipElement = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[m_ProtoItem.itemElement.EquipId];
                mi_ItemIcon.sprite = EpicTales.s_Instance.getEquipIcon(equipElement.EquipIcon);

                mg_EquipGrade.SetActive(true);
                mt_EquipGrade.text = equipElement.EquipGrade.ToString();
            }
            else
            {
                mi_ItemIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ProtoItem.itemElement.ItemIcon);
            }
        }
        else
        {
            mi_ItemIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ProtoItem.itemElement.ItemIcon);
        }

        mi_ItemSelectBG.gameObject.SetActive(ici.mb_IsSelect);
    }

    public void Click()
    {
        // Passes the index stored by SettingCell, so the cell must have been set up before a
        // click.
        UIManager.s_Instance.m_InventoryMenu.SelectCell(mi_Index);
    }
}
