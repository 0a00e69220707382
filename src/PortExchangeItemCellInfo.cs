/*
 * Data that PortExchangeItemCell.SettingCell copies when the cell is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortExchangeItemCellInfo
{
    public int mi_Index;
    public ProtoItem m_ProtoItem;
    public bool mb_Select;
    public int mi_SelectCount;

    public PortExchangePopup m_PortExchangePopup;
}
