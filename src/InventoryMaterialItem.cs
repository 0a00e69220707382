/*
 * Fills the inventory's material detail panel for one item, with icon, name, owned count and sell
 * price, and opens the sell popup for it. Setting is the full refresh: it also clears saved
 * material selections unless saved data is being restored, and updates the linked material list
 * and MaterialInfo. InfoSetting refreshes only the panel fields, and SaveMaterialInfo replays
 * saved selections onto MaterialInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System.Collections.Generic;

public class InventoryMaterialItem : MonoBehaviour
{
    public HeroEquipMenuMaterialList m_HeroEquipMenuMaterialList;
    public MaterialInfo m_MaterialInfo;

    public Image mi_ItemIcon;
    public Text mt_ItemName;
    public Text mt_ItemCount;
    public Text mt_ItemSellCount;

    public ButtonSound m_SellBtn;


    ProtoItem m_ProtoItem;
    ItemElement m_ItemElement;

    public void Setting(ProtoItem pi)
    {
        m_ProtoItem = pi;

        // Item data is looked up by the item's Vnum.
        m_ItemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[m_ProtoItem.Vnum];

        // Saved material selections are kept only while saved menu data is being restored;
        // otherwise they are cleared.
        if (!EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData)
        {
            EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Clear();
        }

        mi_ItemIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ItemElement.ItemIcon);
        mt_ItemName.text = Translation.GetStr(m_ItemElement.ItemNameID);
        mt_ItemCount.text = string.Format("x{0}", m_ProtoItem.Count);
        
        // A stack of 0 or less disables selling and turns the count red.
        if (m_ProtoItem.Count <= 0)
        {
            m_SellBtn.interactable = false;
            mt_ItemCount.color = Color.red;
        }
        else
        {
            m_SellBtn.interactable = true;
            mt_ItemCount.color = UIManager.s_Instance.getRGB255ValueChange(new Vector3(0, 255, 255));
        }

        // The "n0" format adds group separators and no decimals, so 12345 becomes 12,345 under an
        // English culture.
        mt_ItemSellCount.text = m_ItemElement.Sell.ToString("n0");

        m_HeroEquipMenuMaterialList.ItemSetting(m_ProtoItem);

        m_MaterialInfo.Setting(m_ItemElement, -1);

    }

    public void SaveMaterialInfo(List<int> SaveList)
    {
        // Each saved index is replayed as a click, in list order.
        for(int i = 0; i < SaveList.Count; i++)
        {
            m_MaterialInfo.ClickMaterial(SaveList[i]);
        }
    }

    public void InfoSetting(ProtoItem pi)
    {
        m_ProtoItem = pi;

        m_ItemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[m_ProtoItem.Vnum];

        mi_ItemIcon.sprite = EpicTales.s_Instance.getItemIcon(m_ItemElement.ItemIcon);
        mt_ItemName.text = Translation.GetStr(m_ItemElement.ItemNameID);
        mt_ItemCount.text = string.Format("x{0}", m_ProtoItem.Count);

        if (m_ProtoItem.Count <= 0)
        {
            m_SellBtn.interactable = false;
            mt_ItemCount.color = Color.red;
        }
        else
        {
            m_SellBtn.interactable = true;
            mt_ItemCount.color = new Color(0f, 255f, 252f);
        }

        mt_ItemSellCount.text = m_ItemElement.Sell.ToString("n0");

    }

    /// <summary>
    /// Redraws MaterialInfo from the element stored by the last Setting or InfoSetting.
    /// </summary>
    public void MaterialInfoRefresh()
    {
        m_MaterialInfo.Setting(m_ItemElement, -1);
    }
    public void ClickSell()
    {
        OkSell();
    }

    /// <summary>
    /// Opens the sell popup for the stored item.
    /// </summary>
    public void OkSell()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.ItemSellPopup, false);
        UIManager.s_Instance.m_ItemSellPopup.SettingPopup(m_ProtoItem);
    }
}
