/*
 * Lets the player feed ExpMaterial items to a hero. SettingPopup fills two scrollers, one for
 * heroes and one for exp items; every cell info object holds a reference back to this popup. The
 * player picks a hero with setSelectHero, which stores the scroller row. setHeroEatFood then
 * writes a preview of the exp and item count into that hero's cell. SendExpUp starts a server
 * request. On success the hero's level and exp and the item count are updated, the preview is
 * reset and the item list is rebuilt. A row index of -1 means no hero is selected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;
using UnityEngine.UI;

/// <summary>
/// Per-row state for the hero list; mi_Index is the row in the scroller.
/// </summary>
public class InventoryHeroCellInfo
{
    public int mi_Index;
    public BaseObj m_BaseObj;
    public bool mb_Select;
    public InventoryUseFoodHeroPopup m_InventoryUseFoodHeroPopup;
    /// <summary>
    /// These preview values are written by setHeroEatFood and reset to 0 after a successful send.
    /// mb_LevelUp is set from that send's result.
    /// </summary>
    public int mi_AddExp;
    public int mi_UseItemCount;
    public bool mb_LevelUp;
}

public class InvenToryFoodItemCellInfo
{
    /// <summary>
    /// Counts only the ExpMaterial items that were added, so it matches the item's position in the
    /// scroller.
    /// </summary>
    public int mi_Index;
    public ProtoItem m_ProtoItem;
    public bool mb_Select;
    public InventoryUseFoodHeroPopup m_InventoryUseFoodHeroPopup;
}

public class InventoryUseFoodHeroPopup : UIPopup
{
    public ReuseableScroller m_HeroReuseableScroller;
    public ReuseableScroller m_ItemReuseableScroller;

    public Text mt_LordLevel;

    /// <summary>
    /// Cleared in setSelectHero. Set after a successful send when m_NowExpType is MaxLevel; while
    /// it is set, setHeroEatFood previews 0 items used.
    /// </summary>
    public bool mb_SelectHeroMaxLevel;

    /// <summary>
    /// Reset to None whenever a hero is selected, and checked for MaxLevel after a successful send.
    /// </summary>
    public eExpType m_NowExpType;
    public BaseObj m_SelectHeroBaseObj;
    public ProtoItem m_SelectProtoItem;
    /// <summary>
    /// The hero scroller row, used to index m_HeroReuseableScroller directly. -1 blocks
    /// setHeroEatFood and SendExpUp.
    /// </summary>
    public int mi_SelectHeroIndex;

    /// <summary>
    /// The count the caller passes to setHeroEatFood. The number of items used is the stack count
    /// minus this value.
    /// </summary>
    private int mi_EatCount;
    private List<BaseObj> mlst_BaseObj;

    public void HidePopup()
    {
        // The selection is cleared so that the next opening starts with no hero or item chosen.
        m_SelectHeroBaseObj = null;
        m_SelectProtoItem = null;
        mi_SelectHeroIndex = -1;
        UIManager.s_Instance.HidePopup(POPUPNAME_E.UseFoodHeroPopup);
    }

    public void SettingPopup()
    {
        mi_SelectHeroIndex = -1;
        m_SelectHeroBaseObj = null;

        CreateHero();
        CreateUseItem();

        // String 290 is formatted with the lord level.
        mt_LordLevel.text = string.Format(Translation.GetStr(290), EpicTales.s_Instance.m_iLordLevel);

        if (EpicTales.IsTutorial(14))
        {
            // The coroutine runs on the EpicTales instance, so deactivating this popup's object
            // does not stop it.
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(14));
        }
    }

    public void CreateHero()
    {
        m_HeroReuseableScroller.Clear();

        // Sort first so that the rows follow the grade order.
        EpicTales.s_Instance.setGradeSortBaseObjList();
        mlst_BaseObj = EpicTales.s_Instance.mlst_BaseObj;
        for (int i = 0; i < mlst_BaseObj.Count; i++)
        {
            // Heroes with neither a grade nor soul stones are skipped.
            if (mlst_BaseObj[i].m_iGrade <= 0 && mlst_BaseObj[i].m_iSoulStone <= 0)
            {
                continue;
            }

            InventoryHeroCellInfo lo_CellInfo = new InventoryHeroCellInfo();
            lo_CellInfo.m_BaseObj = mlst_BaseObj[i];
            // The row index comes from the scroller count, not from i, so indices stay contiguous
            // when heroes are skipped. Later lookups by row depend on this.
            lo_CellInfo.mi_Index = m_HeroReuseableScroller.Count;
            lo_CellInfo.mb_Select = false;
            lo_CellInfo.m_InventoryUseFoodHeroPopup = this;
            m_HeroReuseableScroller.Add(lo_CellInfo);
        }
    }

    public void CreateUseItem()
    {
        m_ItemReuseableScroller.Clear();

        int Index = 0;
        // Only ExpMaterial items are listed, in the enumeration order of the inventory dictionary.
        foreach (KeyValuePair<int, ProtoItem> pair in EpicTales.s_Instance.itemInven)
        {
            if (pair.Value.itemElement.ItemType != eItemType.ExpMaterial)
            {
                continue;
            }
            
            InvenToryFoodItemCellInfo lo_InvenToryFoodItemCellInfo = new InvenToryFoodItemCellInfo();
            lo_InvenToryFoodItemCellInfo.m_ProtoItem = pair.Value;
            lo_InvenToryFoodItemCellInfo.mi_Index = Index;
            lo_InvenToryFoodItemCellInfo.mb_Select = false;
            lo_InvenToryFoodItemCellInfo.m_InventoryUseFoodHeroPopup = this;
            m_ItemReuseableScroller.Add(lo_InvenToryFoodItemCellInfo);

            Index++;
        }
    }

    public void setSelectHero(int CellIndex, BaseObj bo)
    {
        m_SelectHeroBaseObj = bo;
        mi_SelectHeroIndex = CellIndex;
        mb_SelectHeroMaxLevel = false;

        m_NowExpType = eExpType.None;
        // Only the cell whose row matches CellIndex is marked as selected. Both scrollers are then
        // redrawn.
        for (int i = 0; i < m_HeroReuseableScroller.Count; i++)
        {
            InventoryHeroCellInfo lo_CellInfo = (InventoryHeroCellInfo)m_HeroReuseableScroller[i];
            if (lo_CellInfo.mi_Index == CellIndex)
            {
                lo_CellInfo.mb_Select = true;
            }
            else
            {
                lo_CellInfo.mb_Select = false;
            }
        }
        m_HeroReuseableScroller.RefreshAll();
        m_ItemReuseableScroller.RefreshAll();
    }

    public bool getSelectHeroNow()
    {
        if (m_SelectHeroBaseObj == null)
        {
            return false;
        }

        return true;
    }

    public void setHeroEatFood(ProtoItem pi, int EatCount)
    {
        // Without a selected hero, notice 252 is shown and nothing is stored.
        if (mi_SelectHeroIndex < 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(252));
            return;
        }

        m_SelectProtoItem = pi;
        mi_EatCount = EatCount;

        // Equal values mean zero items would be used. The method returns without touching the hero
        // cell, so any earlier preview stays.
        if (mi_EatCount == m_SelectProtoItem.Count)
        {
            return;
        }

        InventoryHeroCellInfo lo_CellInfo = (InventoryHeroCellInfo)m_HeroReuseableScroller[mi_SelectHeroIndex];
        // Example: a stack of 10, EatCount 7 and Exp 100 give 3 items and an AddExp of 300.
        int AddExp = ((int)m_SelectProtoItem.Count - mi_EatCount) * m_SelectProtoItem.itemElement.Exp;
        lo_CellInfo.mi_AddExp = AddExp;
        // When the hero is flagged as max level, the exp is still previewed but the item count is
        // set to 0.
        if (!mb_SelectHeroMaxLevel)
        {
            lo_CellInfo.mi_UseItemCount = ((int)m_SelectProtoItem.Count - mi_EatCount);
        }
        else
        {
            lo_CellInfo.mi_UseItemCount = 0;
        }
        m_HeroReuseableScroller.RefreshIndex(mi_SelectHeroIndex);
    }

    public void SendExpUp(int UseCount)
    {
        if (mi_SelectHeroIndex < 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(252));
            return;
        }

        // Uses the same convention as setHeroEatFood: the stack count minus the argument is the
        // number of items sent. m_SelectProtoItem must already be set by setHeroEatFood.
        StartCoroutine(SendHeroExpUp((int)m_SelectProtoItem.Count - UseCount));
    }

    IEnumerator SendHeroExpUp(int UseCount)
    {
        // Sends the item vnum, the use count and the hero vnum. The response carries the new
        // level, the new exp and the remaining item count.
        Locus.NetMessage.Response<short, int, int> response = NetworkMgr.GameServer.SendOPREncrypted<short, int, int>("SendHeroExpUp",
            m_SelectProtoItem.Vnum, UseCount, m_SelectHeroBaseObj.m_iVnum
            );
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            bool isLevelUp = false;
            // The level is compared before it is overwritten, so a level-up can be detected.
            if (m_SelectHeroBaseObj.m_iHeroLevel != response.Result1)
            {
                isLevelUp = true;
            }

            m_SelectHeroBaseObj.m_iHeroLevel = response.Result1;
            m_SelectHeroBaseObj.m_iHeroExp = response.Result2;

            m_SelectProtoItem.Count = response.Result3;
            // At zero the item is removed from the inventory dictionary. Otherwise the new count
            // is copied into the dictionary entry.
            if (m_SelectProtoItem.Count <= 0)
            {
                EpicTales.s_Instance.itemInven.Remove(m_SelectProtoItem.Vnum);
            }
            else
            {
                EpicTales.s_Instance.itemInven[m_SelectProtoItem.Vnum].Count = m_SelectProtoItem.Count;
            }


            // Clears the preview on the hero row and records whether this send raised the level.
            InventoryHeroCellInfo CellInfo = (InventoryHeroCellInfo)m_HeroReuseableScroller[mi_SelectHeroIndex];
            CellInfo.mi_AddExp = 0;
            CellInfo.mi_UseItemCount = 0;
            CellInfo.mb_LevelUp = isLevelUp;
            m_HeroReuseableScroller.RefreshIndex(mi_SelectHeroIndex);

            if (m_NowExpType == eExpType.MaxLevel)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(250));
                mb_SelectHeroMaxLevel = true;
            }

            EpicTales.s_Instance.m_InfoNotifyData.setNotify(m_SelectHeroBaseObj.m_iVnum);

            // The item list is rebuilt so that used-up items disappear, and the inventory menu is
            // refreshed.
            CreateUseItem();
            UIManager.s_Instance.m_InventoryMenu.SettingMenu(false);
        }
        else if (response.ReturnCode == 44)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(34));
        }
        else if (response.ReturnCode == (short)ServerBase.RCode.RCODE_NOT_ENOUGH_ITEM)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(251));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }
}
