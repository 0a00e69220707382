/*
 * Lists the legend equipment items in the inventory that one hero can use, and sends the chosen
 * item to the game server. In normal mode the item goes into that hero's slot 3; in keep mode it
 * goes into slot 4. SettingPopup must run first: it stores the hero and its BaseObj, sets the keep
 * flag and builds the cells. SelectLegendEquip then records the chosen ItemElement, which
 * ClickEquip sends. In normal mode, an occupied slot 3 hands off to the change popup instead of
 * sending. mb_SendEquip is raised before a request coroutine starts and lowered when it ends, so
 * repeated clicks during a request are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LegendEquipInvenPopup : UIPopup
{

    public ReuseableScroller	m_ReuseableScroller;
    public Image mi_KeepEquipImage;
    public Image mi_KeepEquipGrade;
    public UIImageFont mt_KeepEquipReinforce;
    public GameObject mg_KeepEquipBtn;
    public GameObject mg_KeepMsg;

    /// <summary>
    /// Scroller position of the last selected cell; CreateCell does not reset it.
    /// </summary>
    int mi_SelectIndex;
    /// <summary>
    /// Item chosen by SelectLegendEquip; both request coroutines send its ItemId.
    /// </summary>
    ItemElement m_SelectItemElement;
    int mi_HeroVnum;
    /// <summary>
    /// Set while a request coroutine runs; both coroutines clear it on their early exit and at
    /// their normal end.
    /// </summary>
    bool mb_SendEquip;
    BaseObj m_BaseObj;
    /// <summary>
    /// Set by SettingPopup; decides which widget shows and which request ClickEquip sends.
    /// </summary>
    bool mb_isKeepMenu;

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.LegendEquipInvenPopup);
    }

    public void SettingPopup(int HeroVnum, bool isKeepMenu)
    {
        // Both keep-mode widgets are hidden first and then exactly one is shown, so nothing from a
        // previous opening stays visible.
        mg_KeepEquipBtn.gameObject.SetActive(false);
        mg_KeepMsg.gameObject.SetActive(false);
        mb_isKeepMenu = isKeepMenu;
        if(mb_isKeepMenu)
        {
            mg_KeepMsg.gameObject.SetActive(true);
        }
        else
        {
            mg_KeepEquipBtn.gameObject.SetActive(true);
        }
        mi_HeroVnum = HeroVnum;
        // The hero's live object; the request coroutines later write the server's result into its
        // equipSlot entries.
        m_BaseObj = EpicTales.s_Instance.baseObjDic[mi_HeroVnum];
        CreateCell();
    }

    /// <summary>
    /// Keeps only inventory items of type LegendEquipItem whose EquipId has an equipElementDic
    /// entry with EquipUseHero equal to this hero. The ContainsKey check skips items with no entry
    /// instead of failing on the indexer.
    /// </summary>
    private void CreateCell()
    {
        m_ReuseableScroller.Clear();

        List<ProtoItem> list = new List<ProtoItem>(EpicTales.s_Instance.itemInven.Values);
        List<ItemElement> ListItemElement = new List<ItemElement>();
      
        for (int i = 0; i < list.Count; i++)
        {
            if(list[i].itemElement.ItemType != eItemType.LegendEquipItem)
                continue;

            if (EpicTales.s_Instance.m_protoDataMgr.equipElementDic.ContainsKey(list[i].itemElement.EquipId) == false)
                continue;

            var result = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[list[i].itemElement.EquipId];

            if (result.EquipUseHero != mi_HeroVnum)
                continue;

            ListItemElement.Add(list[i].itemElement);
        }

        // The filtered list is ordered with SortGradeItemElement before cells are made, so cell
        // indices follow that order.
        if (ListItemElement.Count > 0)
            ListItemElement.Sort(new SortGradeItemElement());

        for (int i = 0; i < ListItemElement.Count; i++)
        {
            LegendEquipInvenCellInfo info = new LegendEquipInvenCellInfo();
            // mi_Index equals the cell's scroller position, which SelectLegendEquip compares with
            // its loop counter.
            info.mi_Index = i;
            info.m_ItemElement = ListItemElement[i];
            info.mb_Select = false;
            m_ReuseableScroller.Add(info);
        }

        // Focus happens only when at least one cell exists; an empty list leaves the scroller
        // cleared.
        if (m_ReuseableScroller.Count > 0)
            m_ReuseableScroller.FocusIndex(0);
    }

    /// <summary>
    /// Marks only the cell at Index, unmarks all others and redraws the visible cells. An Index
    /// outside the list unmarks everything and leaves m_SelectItemElement as it was.
    /// </summary>
    public void SelectLegendEquip(int Index)
    {
        mi_SelectIndex = Index;

        for (int i = 0; i < m_ReuseableScroller.Count; i++)
        {
            LegendEquipInvenCellInfo Info = (LegendEquipInvenCellInfo)m_ReuseableScroller[i];
            if (i == mi_SelectIndex)
            {
                Info.mb_Select = true;
                m_SelectItemElement = Info.m_ItemElement;
            }
            else
            {
                Info.mb_Select = false;
            }
        }
        m_ReuseableScroller.RefreshAll();
    }

    public void ClickKeepEquip()
    {
    }

    /// <summary>
    /// If nothing has been selected, m_SelectItemElement stays null and the request coroutines do
    /// nothing.
    /// </summary>
    public void ClickEquip()
    {
        // The connection check comes first, so an offline click shows the notice without touching
        // mb_SendEquip.
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }
        if (!mb_isKeepMenu)
        {
            // A nonzero Vnum means slot 3 already holds equipment. The popup closes and the change
            // popup receives the selection and the current slot entry; no request is sent from
            // here.
            if (m_BaseObj.equipSlot[3].Vnum != 0)
            {
                HidePopup();
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.LegendEquipChangePopup, false);
                UIManager.s_Instance.m_LegendEquipChangePopup.SettingPopup(m_SelectItemElement, m_BaseObj.equipSlot[3]);
                return;
            }
            else
            {
                // Ignores the click while a request is already in flight.
                if (mb_SendEquip == true)
                    return;
                mb_SendEquip = true;
                // StartCoroutine with a string finds the method by name, so renaming
                // SendHeroLegendEquip breaks this call without a compile error.
                StartCoroutine("SendHeroLegendEquip");
            }
        }
        else
        {
            if (mb_SendEquip == true)
                return;
            mb_SendEquip = true;
            // The keep path skips the slot check and always sends; the string must match
            // SendHeroLegendEquipKeep.
            StartCoroutine("SendHeroLegendEquipKeep");
        }
    }

    /// <summary>
    /// Sends the hero number as a short together with the item id, and waits behind the loading
    /// bar. On success, one unit of the item in Result1 is removed from the inventory. The
    /// equipment id in Result2 is written into slot 3, with experience and upgrade reset to 0. The
    /// hero place and equip menus are then reopened on slot 3 and the popup closes.
    /// </summary>
    IEnumerator SendHeroLegendEquip()
    {
        if (m_SelectItemElement == null)
        {
            mb_SendEquip = false;
            yield break;
        }

        var request = NetworkMgr.GameServer.SendOPREncrypted<int, int>("sendHeroLegendEquip", (short)mi_HeroVnum, m_SelectItemElement.ItemId);

        yield return request.WaitUntilDoneWithLoadingBar();

        if (request.IsSucceeded)
        {
            EpicTales.s_Instance.DelInvenItem(request.Result1, 1);

            EquipElement equip = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[request.Result2];
            ProtoEquip item = m_BaseObj.equipSlot[3];
            item.equipElement = equip;
            item.Vnum = equip.EquipId;
            item.equipExp = 0;
            item.totalUpgrade = 0;
            UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu(true, 0);
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroEquipMenu);
            UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(m_BaseObj, 3);
            HidePopup();
        }
        else
        {
            // Return codes 55 and 65 each show fixed notice text; any other code goes to
            // ProcessError and is logged.
            switch (request.ReturnCode)
            {
                case 55:
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting("장비 장착에 실패 하였습니다.");
                    break;
                case 65:
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting("존재 하지 않는 장비 입니다.");
                    break;
                default:
                    NetworkMgr.Instance.ProcessError(request);
                    DBG.Log(request.ReturnCode);
                    break;
            }
        }

        // Reached after success and after every failure code, so ClickEquip can send again.
        mb_SendEquip = false;
    }

    /// <summary>
    /// Same request flow as SendHeroLegendEquip, under another operation name. The result goes into
    /// slot 4, and the menus are refreshed only when they exist and are active.
    /// </summary>
    IEnumerator SendHeroLegendEquipKeep()
    {
        if (m_SelectItemElement == null)
        {
            mb_SendEquip = false;
            yield break;
        }

        var request = NetworkMgr.GameServer.SendOPREncrypted<int, int>("sendHeroLegendEquipKeep", (short)mi_HeroVnum, m_SelectItemElement.ItemId);

        yield return request.WaitUntilDoneWithLoadingBar();

        if (request.IsSucceeded)
        {
            EpicTales.s_Instance.DelInvenItem(request.Result1, 1);

            EquipElement equip = EpicTales.s_Instance.m_protoDataMgr.equipElementDic[request.Result2];
            ProtoEquip item = m_BaseObj.equipSlot[4];
            item.equipElement = equip;
            item.Vnum = equip.EquipId;
            item.equipExp = 0;
            item.totalUpgrade = 0;
            
            // Hero place and equip menus are reopened only when the place menu is currently
            // active.
            if(UIManager.s_Instance.m_HeroPlaceMenu != null)
            {
                if(UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf == true)
                {
                    UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu(true, 0);
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroEquipMenu);
                    UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(m_BaseObj, 3);
                }
            }
            
            // The keep menu is rebuilt only when it is active, so its rows show the new slot 4
            // entry.
            if(UIManager.s_Instance.m_LegendEquipKeepMenu != null)
            {
                if(UIManager.s_Instance.m_LegendEquipKeepMenu.gameObject.activeSelf == true)
                {
                    UIManager.s_Instance.m_LegendEquipKeepMenu.SettingMenu();
                }
            }
    
            HidePopup();
        }
        else
        {
            switch (request.ReturnCode)
            {
                case 55:
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting("장비 장착에 실패 하였습니다.");
                    break;
                case 65:
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting("존재 하지 않는 장비 입니다.");
                    break;
                default:
                    NetworkMgr.Instance.ProcessError(request);
                    DBG.Log(request.ReturnCode);
                    break;
            }
        }

        mb_SendEquip = false;
    }
}
