/*
 * Shows the details of one inventory item and handles its use and sell buttons. Setting caches the
 * ProtoItem and fills the icon, name, count, formatted sell price, description and grade. The use
 * button is enabled only for ExpMaterial items. Use opens the hero-feeding popup once an
 * adventure-clear check passes, and sell opens the item sell popup for the cached item.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySubMenuUseItem : MonoBehaviour 
{
    public Image mi_Icon;
    public ButtonSound m_UseBtn;
    public Text mt_ItemName;
    public Text mt_ItemCount;
    public Text mt_ItemSellCount;
    public Text mt_ItemInfoText;
    public Text mt_ItemUseType;
    public Text mt_ItemGrade;

    private ProtoItem m_ProtoItem;
    public void Setting(ProtoItem pi)
    {
        m_ProtoItem = pi;
        mi_Icon.sprite = EpicTales.s_Instance.getItemIcon(m_ProtoItem.itemElement.ItemIcon);
        mt_ItemName.text = Translation.GetStr(m_ProtoItem.itemElement.ItemNameID);
        // Example: Count 5 is shown as "x5".
        mt_ItemCount.text = string.Format("x{0}",m_ProtoItem.Count);
        // The "n0" format adds group separators and no decimals, so 12000 shows as "12,000" in a
        // culture that groups with commas.
        mt_ItemSellCount.text = m_ProtoItem.itemElement.Sell.ToString("n0");
        mt_ItemInfoText.text = Translation.GetStr(m_ProtoItem.itemElement.ItemDescID);
        // This field may be left unassigned, so it is null-checked before being cleared.
        if (mt_ItemUseType != null)
        {
            mt_ItemUseType.text = string.Empty;
        }
        mt_ItemGrade.text = EpicTales.s_Instance.getGradeText(m_ProtoItem.itemElement.ItemGrade);

        if (m_ProtoItem.itemElement.ItemType == eItemType.ExpMaterial)
        {
            m_UseBtn.interactable = true;
        }
        else
        {
            m_UseBtn.interactable = false;
        }
    }

    public void ClickUse()
    {
        // Use is allowed only after GetNormalAdventureClear(1001, 100108) passes. Otherwise notice
        // string 6082 is shown, formatted with the arguments 1 and 8.
        if (!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100108))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 1, 8));
            return;
        }       

        UIManager.s_Instance.ShowPopup(POPUPNAME_E.UseFoodHeroPopup);
        UIManager.s_Instance.m_UseFoodHeroPopup.SettingPopup();

    }

    public void ClickSell()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.ItemSellPopup);
        UIManager.s_Instance.m_ItemSellPopup.SettingPopup(m_ProtoItem);
    }
}
