/*
 * One item in the port exchange list, drawn from PortExchangeItemCellInfo, with a badge showing
 * the selected count when more than zero are chosen. Clicking opens the popup's count picker with
 * this cell's item, index and current count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortExchangeItemCell : MonoBehaviour
{
    public Image mi_ItemIcon;
    public Text mt_ItemCount;
    public GameObject mg_SelectItem;
    public Text mt_SelectCount;

    int mi_SelectCount;

    ProtoItem m_ProtoItem;
    int mi_Index;    
    PortExchangePopup m_PortExchangePopup;

    public void OnVisible(PortExchangeItemCellInfo info)
    {
        SettingCell(info);
    }

    public void SettingCell(PortExchangeItemCellInfo info)
    {
        m_ProtoItem = info.m_ProtoItem;
        mi_Index = info.mi_Index;
        m_PortExchangePopup = info.m_PortExchangePopup;

        mt_ItemCount.text = string.Format("x{0}", m_ProtoItem.Count);
        mi_ItemIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ProtoItem.itemElement.ItemIcon);

        // The badge is hidden first so that a reused cell never keeps an old selection when the
        // count is 0.
        mg_SelectItem.SetActive(false);
        mi_SelectCount = info.mi_SelectCount;
        if (mi_SelectCount > 0)
        {
            mg_SelectItem.SetActive(true);
            mt_SelectCount.text = mi_SelectCount.ToString();
        }
    }

    public void Click()
    {
        m_PortExchangePopup.m_ItemCountPopup.gameObject.SetActive(true);
        m_PortExchangePopup.m_ItemCountPopup.SettingPopup(m_ProtoItem, mi_Index, mi_SelectCount);
    }

    public ProtoItem GetProtoItem()
    {
        return m_ProtoItem;
    }
}
