/*
 * Draws one legend equipment inventory stack in the reinforce popup. A click forwards the stack's
 * Vnum and row index to that popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendEquipReinforceCell : MonoBehaviour
{
    public Image mi_EquipIcon;
    public Text mt_Grade;
    public Text mt_EquipCount;
    public GameObject mg_Select;

    int mi_Index;
    ProtoItem m_ProtoItem;
    EquipElement m_EquipElement;

    void OnVisible(LegendEquipReinforceCellInfo Info)
    {
        mi_Index = Info.mi_Index;
        m_ProtoItem = Info.m_ProtoItem;
        m_EquipElement = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[m_ProtoItem.itemElement.EquipId];

        mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);
        // Grade is shown as a plain number.
        mt_Grade.text = m_EquipElement.EquipGrade.ToString();

        // The count text appears only for stacks above 1: a stack of 3 shows x3 and a stack of 1
        // shows nothing.
        if (m_ProtoItem.Count <= 1)
        {
            mt_EquipCount.text = string.Empty;
        }
        else
        {
            mt_EquipCount.text = string.Format("x{0}", m_ProtoItem.Count);
        }

        mg_Select.SetActive(Info.mb_Select);
    }

    public void ClickSelect()
    {
        UIManager.s_Instance.m_LegendEquipReinforcePopup.SelectEquipReinforce(m_ProtoItem.Vnum, mi_Index);
    }
}
