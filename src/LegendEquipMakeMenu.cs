/*
 * Lists the craftable grade 1 legend equipment entries, shows the gold cost and material counts of
 * the selected one, and sends the crafting request. CreateCell builds the list and selects a row
 * through ClickSelectLegendEquip, which stores the chosen EquipElement. SelectEquipSetting and
 * SettingMaterial read that entry, so they must run after it is set. ClickMake checks the
 * connection and gold, and mb_SendMake blocks a second request until SendLegendEquipMake finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LegendEquipMakeMenu : UIMenu
{
    public ReuseableScroller m_ReuseableScroller;

    public Image mi_Equip;
    public Text mt_MakeGold;

    public Image[] mi_MaterialIcon;
    public UIImageFont[] mt_HaveMT;
    public UIImageFont[] mt_NeedMT;

    EquipElement m_SelectEquipElement;
    int mi_MakeGold;
    LegendEquipProductMaterialElement m_MtElement;
    bool mb_SendMake;

    /// <summary>
    /// Filled once from equipElementDic and reused on later openings; it is reloaded only while
    /// empty.
    /// </summary>
    List<EquipElement> mlst_EquipElement = new List<EquipElement>();
    /// <summary>
    /// -1 means no row has been chosen yet, so CreateCell then picks row 0.
    /// </summary>
    int mi_SelectIndex = -1;

    /// <summary>
    /// Sized for four material slots, indexed like the material widgets.
    /// </summary>
    int[] mi_HaveCount = new int[4];
    int[] mi_NeedCount = new int[4];

    public void SettingMenu()
    {
        CreateCell();
    }

    private void CreateCell()
    {
        if (mlst_EquipElement.Count <= 0)
        {
            mlst_EquipElement = new List<EquipElement>(EpicTales.s_Instance.m_protoDataMgr.equipElementDic.Values);
        }

        m_ReuseableScroller.Clear();

        // index counts only accepted entries, so a cell's mi_Index equals its scroller position
        // even when skipped entries leave gaps in i.
        int index = 0;
        for (int i = 0; i < mlst_EquipElement.Count; i++)
        {
            if (mlst_EquipElement[i].ItemType != eItemType.LegendEquip)
                continue;

            if (mlst_EquipElement[i].EquipGrade != 1)
                continue;

            LegendEquipCellInfo Info = new LegendEquipCellInfo();
            Info.mi_Index = index;
            Info.m_EquipElement = mlst_EquipElement[i];
            Info.mb_Select = false;
            m_ReuseableScroller.Add(Info);
            index++;
        }

        if (m_ReuseableScroller.Count > 0)
        {
            // On the first build, row 0 is focused and selected. Later builds re-select the stored
            // row without moving the focus, so the detail panel matches the previous choice.
            if (mi_SelectIndex == -1)
            {
                mi_SelectIndex = 0;
                m_ReuseableScroller.FocusIndex(0);
                ClickSelectLegendEquip(0);
            }
            else
            {
                ClickSelectLegendEquip(mi_SelectIndex);
            }
        }
    }

    /// <summary>
    /// Marks the row at Index, stores its EquipElement, redraws visible cells and refreshes cost
    /// and materials. If Index has no row, the previous EquipElement stays in use.
    /// </summary>
    public void ClickSelectLegendEquip(int Index)
    {
        mi_SelectIndex = Index;

        for (int i = 0; i < m_ReuseableScroller.Count; i++)
        {
            LegendEquipCellInfo Info = (LegendEquipCellInfo)m_ReuseableScroller[i];
            if (i == mi_SelectIndex)
            {
                Info.mb_Select = true;
                m_SelectEquipElement = Info.m_EquipElement;
            }
            else
            {
                Info.mb_Select = false;
            }
        }
        m_ReuseableScroller.RefreshAll();
        SelectEquipSetting();
    }

    private void SelectEquipSetting()
    {
        // Crafting gold comes from one shared goods entry, so it is the same for every equipment
        // row.
        mi_MakeGold = EpicTales.s_Instance.m_protoDataMgr.legendEquipProductGoodsElement.Gold;       
        mi_Equip.sprite = EpicTales.s_Instance.getEquipIcon(m_SelectEquipElement.EquipIcon);
        mt_MakeGold.text = mi_MakeGold.ToString();

        SettingMaterial();
    }

    private void SettingMaterial()
    {
        // Materials are looked up by the equipment's EquipUseHero, so all entries for the same
        // hero share one material list.
        m_MtElement = EpicTales.s_Instance.m_protoDataMgr.legendEquipProductMaterialElementDic[m_SelectEquipElement.EquipUseHero];

        // All material widgets are hidden first and only as many as the list has entries are shown
        // again; two materials leave slots 2 and 3 hidden.
        for(int i = 0; i< mi_MaterialIcon.Length; i++)
        {
            mi_MaterialIcon[i].gameObject.SetActive(false);
            mt_HaveMT[i].gameObject.SetActive(false);
            mt_NeedMT[i].gameObject.SetActive(false);
        }

        for(int i = 0; i < m_MtElement.legendEquipProductMaterialDataList.Count; i++)
        {
            var result = m_MtElement.legendEquipProductMaterialDataList[i];
            mi_MaterialIcon[i].gameObject.SetActive(true);
            mt_HaveMT[i].gameObject.SetActive(true);
            mt_NeedMT[i].gameObject.SetActive(true);

            ItemElement ie = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[result.ItemId];

            mi_MaterialIcon[i].sprite = EpicTales.s_Instance.getItemIcon(ie.ItemIcon);

            mi_NeedCount[i] = result.ItemCnt;
            mt_NeedMT[i].SetText(mi_NeedCount[i].ToString());

            // An item missing from the inventory counts as 0 owned instead of failing the lookup.
            if (EpicTales.s_Instance.itemInven.ContainsKey(result.ItemId) == false)
            {
                mi_HaveCount[i] = 0;
                mt_HaveMT[i].SetText(mi_HaveCount[i].ToString());

            }
            else
            {
                mi_HaveCount[i] = EpicTales.s_Instance.itemInven[result.ItemId].Count;
                mt_HaveMT[i].SetText(mi_HaveCount[i].ToString());
            }
        }  
    }

    /// <summary>
    /// index is a material slot position and must be below the material list's count.
    /// </summary>
    public void ClickMaterialGetStage(int index)
    {
        LegendEquipProductMaterialData eq = m_MtElement.legendEquipProductMaterialDataList[index];
        ItemElement mtElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[eq.ItemId];

        UIManager.s_Instance.ShowPopup(POPUPNAME_E.CharacterGetStagePopup, false);
        UIManager.s_Instance.m_CharacterGetStagePopup.SettingPopup(mtElement);
    }

    public void ClickMake()
    {
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        // The local gold check runs before the in-flight guard, so a gold shortfall never sets
        // mb_SendMake.
        if (mi_MakeGold > EpicTales.s_Instance.m_iGold)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            return;
        }

        if(mb_SendMake == true)
            return;

        mb_SendMake = true;
        // The string must match SendLegendEquipMake, since StartCoroutine finds the method by
        // name.
        StartCoroutine("SendLegendEquipMake");
    }

    /// <summary>
    /// Sends only the hero number of the selected equipment. On success, Result1 replaces the local
    /// gold total and Result2 is the reward item added to the inventory. SelectEquipSetting then
    /// runs again so the material counts reflect the updated inventory, and the get popup shows the
    /// reward's item element.
    /// </summary>
    IEnumerator SendLegendEquipMake()
    {
        DBG.Log(m_SelectEquipElement.EquipUseHero.ToString());

        var request = NetworkMgr.GameServer.SendOPREncrypted<int, SvrRewardItem>("sendLegendEquipMake", m_SelectEquipElement.EquipUseHero);

        yield return request.WaitUntilDoneWithLoadingBar();

        if (request.IsSucceeded)
        {
            EpicTales.s_Instance.m_iGold = request.Result1;
            EpicTales.s_Instance.AddRewardItemToInven(request.Result2, false);
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
            SelectEquipSetting();
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.LegendEquipItemGetPopup, false);
            ItemElement ie = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[request.Result2.Vnum];
            DBG.Log(string.Format("{0} {1} ", request.Result2.Vnum, ie.EquipId));
            UIManager.s_Instance.m_LegendEquipItemGetPopup.SettingPopup(ie);
        }
        else
        {
            switch (request.ReturnCode)
            {
                // Return code 8 opens the same gold popup as the local check, 114 shows a
                // translated notice, and any other code goes to ProcessError.
                case 8:
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                    UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
                    break;
                case 114:
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(488));
                    break;
                default:
                    NetworkMgr.Instance.ProcessError(request);
                    DBG.Log(request.ReturnCode);
                    break;
            }
        }

        // Cleared after success and after every failure code so the next ClickMake can send.
        mb_SendMake = false;
    }
}
