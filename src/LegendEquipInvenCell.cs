/*
 * Draws one legend equipment item in a scroll list. OnVisible takes the row's info, resolves the
 * item's EquipElement through its EquipId, and sets the icon, the grade and the selection marker.
 * Click reports the stored row index to the legend equipment inventory popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendEquipInvenCellInfo
{
    public int mi_Index;
    public ItemElement m_ItemElement;
    public bool mb_Select;
}

public class LegendEquipInvenCell : MonoBehaviour 
{
    public Image mi_EquipIcon;
    public Image mi_Grade;
    public GameObject mg_Select;

    /// <summary>
    /// Updated on every OnVisible, so Click reports the row that is currently shown.
    /// </summary>
    int mi_Index;

    ItemElement m_ItemElement;
    EquipElement m_EquipElement;
    void OnVisible(LegendEquipInvenCellInfo Info)
    {
        mi_Index = Info.mi_Index;

        m_ItemElement = Info.m_ItemElement;
        m_EquipElement = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[m_ItemElement.EquipId];

        mi_EquipIcon.sprite = EpicTales.s_Instance.getEquipIcon(m_EquipElement.EquipIcon);
        mi_Grade.sprite = EpicTales.s_Instance.getHeroGradeIcon(m_EquipElement.EquipGrade);
        mg_Select.SetActive(Info.mb_Select);
    }

    public void Click()
    {
        UIManager.s_Instance.m_LegendEquipInvenPopup.SelectLegendEquip(mi_Index);
    }
}
