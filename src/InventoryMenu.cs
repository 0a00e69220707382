/*
 * Runs the inventory screen: items of the chosen slot with a positive count are listed in a
 * reusable scroller, one row is selected, and a left-hand detail panel matching the slot shows
 * that row's item. The chosen slot and the selected item Vnum for each slot are kept in
 * PlayerPrefs, so the screen reopens where it was left. SettingMenu and ClickKindBtn pick the slot
 * and its saved selection, CreateCell rebuilds the rows and resolves the selection, SelectCell
 * moves it, and LeftMenuSetting and SetSelectBtn redraw the panel and tab buttons.
 * DeleteNoweSelectItem removes items and rebuilds the view in place.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJSON;

/// <summary>
/// Data for one scroller row: the item, whether it is selected, and its position.
/// </summary>
public class ItemCellInfo
{
    public ProtoItem m_ProtoItem;
    public bool mb_IsSelect;
    public int mi_Index;
}

public class InventoryMenu : UIMenu
{
    public GameObject mg_BeforeTabBtns;
    public GameObject mg_UpdateTabBtns;

    public ReuseableScroller m_ReuseableScroller;
    public MaterialInfo m_MaterialInfo;

    public GameObject mg_NotHaveBG;
    public GameObject[] mg_LeftMenu;

    public Image[] mi_Btns;
    public LocalizedText[] mt_BtnTexts;

    List<ProtoItem> mlst_NowSlotItemList = new List<ProtoItem>();
    ProtoItem m_SelectProtoItem;
    eInvenSlot m_NowSlot;

    int mi_SelectItemVnum;
    /// <summary>
    /// Row index of the selected item within the scroller.
    /// </summary>
    int mi_SelectCellIndex;

    void Start()
    {
        mg_BeforeTabBtns.SetActive(true);
        mg_UpdateTabBtns.SetActive(false);

    }

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.InventoryMenu);
    }

    public void SettingMenu(bool bHaveBuyItem = true)
    {
        m_NowSlot = (eInvenSlot)PlayerPrefsMgr.LoadValueInt("SelectInvenSlot", 0);

        // A stored value of 0 falls back to EquipMaterials.
        if (m_NowSlot == 0)
        {
            m_NowSlot = eInvenSlot.EquipMaterials;
        }

        // Each slot keeps its own saved selection, under a key built from the slot name.
        mi_SelectItemVnum = PlayerPrefsMgr.LoadValueInt("SelectVnum" + m_NowSlot.ToString(), 0);

        // A saved Vnum no longer in the inventory is reset to 0 and written back.
        if (!EpicTales.s_Instance.itemInven.ContainsKey(mi_SelectItemVnum))
        {
            mi_SelectItemVnum = 0;
            PlayerPrefsMgr.SaveValue("SelectVnum" + m_NowSlot.ToString(), mi_SelectItemVnum);
        }

        // Newly bought items switch the screen to the function-item slot with no selection and
        // open the auto-sell popup.
        if(bHaveBuyItem && EpicTales.s_Instance.m_InfoNotifyData.getHaveBuyItem())
        {
            m_NowSlot = eInvenSlot.FunctionItem;
            mi_SelectItemVnum = 0;
            PlayerPrefsMgr.SaveValue("SelectVnum" + m_NowSlot.ToString(), mi_SelectItemVnum);
            PlayerPrefsMgr.SaveValue("SelectInvenSlot", (int)m_NowSlot);
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.InventoryAutoSellPopup, false);
            UIManager.s_Instance.m_InventoryAutoSellPopup.SettingPopup();  
        }

        // CreateCell runs first because it sets m_SelectProtoItem, which LeftMenuSetting passes to
        // the detail panel.
        CreateCell();
        LeftMenuSetting();
        SetSelectBtn();
    }


    public void ComposeRefreshInven()
    {
        CreateCell();
        SetSelectBtn();
    }

    void SetSelectBtn()
    {
        for(int i = 0; i < mi_Btns.Length; i++)
        {
            // Tab button i belongs to slot value i + 1, so the first button maps to slot 1.
            if(i == (int)m_NowSlot - 1)
            {
                mi_Btns[i].enabled = true;
                mt_BtnTexts[i].color = new Color(1f, 0.77f, 0f);
            }
            else
            {
                mi_Btns[i].enabled = false;
                mt_BtnTexts[i].color = new Color(0.97f, 0.88f, 0.69f);
            }
        }
    }

    void CreateCell()
    {
        m_ReuseableScroller.Clear();
        mlst_NowSlotItemList.Clear();

        foreach (KeyValuePair<int, ProtoItem> pi in EpicTales.s_Instance.itemInven)
        {                 
            // Only items of the current slot with a positive count become rows.
            if (pi.Value.itemElement.InvenSlot != m_NowSlot)
                continue;

            if (pi.Value.Count <= 0)
                continue;

            mlst_NowSlotItemList.Add(pi.Value);
        }

        mlst_NowSlotItemList.Sort(new SortGradeProtoItem());

        // A selection whose item is gone or has 0 left is cleared to 0, which makes the first row
        // the selection below.
        if(!EpicTales.s_Instance.itemInven.ContainsKey(mi_SelectItemVnum))
        {
            mi_SelectItemVnum = 0;

        }
        else
        {
            if(EpicTales.s_Instance.itemInven[mi_SelectItemVnum].Count <= 0)
            {
                mi_SelectItemVnum = 0;

            }
        }

        // Kept to know afterwards whether the loop had to pick a default row.
        int SelectOldItemVnum = mi_SelectItemVnum;

        int CellIndex = 0;
        bool focused = false;

        for (int i = 0; i < mlst_NowSlotItemList.Count; i++)
        {
            ItemCellInfo info = new ItemCellInfo();

            info.m_ProtoItem = mlst_NowSlotItemList[i];
            info.mi_Index = CellIndex;
            info.mb_IsSelect = false;

            // With no selection the first row matches; its Vnum is then stored, so later rows no
            // longer match and only one row is selected. Rows A (101) and B (205) with selection 0
            // select A at index 0.
            if (mi_SelectItemVnum == 0 || mi_SelectItemVnum == mlst_NowSlotItemList[i].Vnum)
            {
                mi_SelectItemVnum = mlst_NowSlotItemList[i].Vnum;
                focused = info.mb_IsSelect = true;
                mi_SelectCellIndex = CellIndex;
                m_SelectProtoItem = mlst_NowSlotItemList[i];
            }

            m_ReuseableScroller.Add(info);

            CellIndex++;
        }


        if(m_ReuseableScroller.Count > 0)
        {
            if(focused)
            {
                m_ReuseableScroller.FocusIndex(mi_SelectCellIndex);
            }
            else
            {
                // The saved Vnum matched no row, so the first row's item becomes the detail item
                // and is saved for this slot.
                m_SelectProtoItem = ((ItemCellInfo)m_ReuseableScroller[0]).m_ProtoItem;
                PlayerPrefsMgr.SaveValue("SelectVnum" + m_NowSlot.ToString(), m_SelectProtoItem.Vnum);

                m_ReuseableScroller.FocusIndex(0);
            }
        }


    

        // A default choice is completed through SelectCell, which saves the Vnum and redraws the
        // detail panel; with no rows it returns at once.
        if(SelectOldItemVnum == 0)
        {
            SelectCell(mi_SelectCellIndex);
        }

    }

    public void ClickKindBtn(int SlotIndex)
    {
        // Clicking the active tab does nothing.
        if (m_NowSlot == (eInvenSlot)SlotIndex)
        {
            return;
        }

        m_NowSlot = (eInvenSlot)SlotIndex;
        PlayerPrefsMgr.SaveValue("SelectInvenSlot", (int)m_NowSlot);

        mi_SelectItemVnum = PlayerPrefsMgr.LoadValueInt("SelectVnum" + m_NowSlot.ToString(), 0);

        // A missing saved item is cleared here without being written back.
        if (!EpicTales.s_Instance.itemInven.ContainsKey(mi_SelectItemVnum))
        {
            mi_SelectItemVnum = 0;
        }

        CreateCell();
        LeftMenuSetting();
        SetSelectBtn();
    }

    public void LeftMenuSetting()
    {
        for (int i = 0; i < mg_LeftMenu.Length; i++)
        {
            mg_LeftMenu[i].SetActive(false);
        }


        // With no rows, only the empty-list background is shown.
        if (m_ReuseableScroller.Count <= 0)
        {
            mg_NotHaveBG.SetActive(true);
            return;
        }
        else
        {
            mg_NotHaveBG.SetActive(false);
        }

        // Panel 0 serves both material slots, panel 1 function items and panel 2 equipment.
        switch (m_NowSlot)
        {
            case eInvenSlot.EquipMaterials:
            case eInvenSlot.SpellMaterials:
                mg_LeftMenu[0].SetActive(true);
                mg_LeftMenu[0].GetComponent<InventoryMaterialItem>().Setting(m_SelectProtoItem);
                break;
            case eInvenSlot.FunctionItem:
                mg_LeftMenu[1].SetActive(true);
                mg_LeftMenu[1].GetComponent<InventorySubMenuUseItem>().Setting(m_SelectProtoItem);
                break;
            case eInvenSlot.EquipItem:
                mg_LeftMenu[2].SetActive(true);
                mg_LeftMenu[2].GetComponent<InventoryEquipItem>().Setting(m_SelectProtoItem);
                break;
        }
    }

    public void SaveMaterialSet()
    {
        // Saved material selections are replayed only when there are some.
        if(EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex.Count > 0)
        {
            InventoryMaterialItem inventoryMaterialItem = mg_LeftMenu[0].GetComponent<InventoryMaterialItem>();
            inventoryMaterialItem.SaveMaterialInfo(EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex);
        }
    }


    #region Item selection
    public void SelectCell(int Index)
    {
        // Both the previous and the new index must be valid scroller positions; the old row is
        // unmarked and redrawn before the new one is marked.
        if (m_ReuseableScroller.Count <= 0)
        {
            return;
        }
        ((ItemCellInfo)m_ReuseableScroller[mi_SelectCellIndex]).mb_IsSelect = false;
        m_ReuseableScroller.RefreshIndex(mi_SelectCellIndex);

        mi_SelectCellIndex = Index;
        ItemCellInfo info = (ItemCellInfo)m_ReuseableScroller[Index];
        m_SelectProtoItem = info.m_ProtoItem;
        mi_SelectItemVnum = m_SelectProtoItem.Vnum;
        PlayerPrefsMgr.SaveValue("SelectVnum" + m_NowSlot.ToString(), mi_SelectItemVnum);

        info.mb_IsSelect = true;
        m_ReuseableScroller.RefreshIndex(mi_SelectCellIndex);
        LeftMenuSetting();
    }

    public void DeleteNoweSelectItem(int TargetVnum, int Count)
    {
        // An item not in the inventory is not deleted, and the selected row index goes back to 0.
        if (EpicTales.s_Instance.itemInven.ContainsKey(TargetVnum))
        {
            EpicTales.s_Instance.DelInvenItem(TargetVnum, Count);
        }
        else
        {
            mi_SelectCellIndex = 0;
        }


        // The rebuild drops rows whose count reached 0 and falls back to the first row if the
        // selected item is gone.
        ComposeRefreshInven();

        if (m_ReuseableScroller.Count <= 0)
        {
            LeftMenuSetting();
            return;
        }

        // Material panels only refresh MaterialInfo, while the other panels are filled again with
        // the selected item.
        switch (m_NowSlot)
        {
            case eInvenSlot.EquipMaterials:
            case eInvenSlot.SpellMaterials:
                mg_LeftMenu[0].SetActive(true);
                mg_LeftMenu[0].GetComponent<InventoryMaterialItem>().MaterialInfoRefresh();
                break;
            case eInvenSlot.FunctionItem:
                mg_LeftMenu[1].SetActive(true);
                mg_LeftMenu[1].GetComponent<InventorySubMenuUseItem>().Setting(m_SelectProtoItem);
                break;
            case eInvenSlot.EquipItem:
                mg_LeftMenu[2].SetActive(true);
                mg_LeftMenu[2].GetComponent<InventoryEquipItem>().Setting(m_SelectProtoItem);
                break;
        }
      
    }

    #endregion
}
