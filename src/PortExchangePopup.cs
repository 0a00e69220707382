/*
 * Lets the player trade upgrade-material items from the inventory for port points. SettingPopup
 * reads the current point from the shared port state, resets both progress bars and rebuilds the
 * scroller cells. Each cell reports a chosen amount through SelectItem, which keeps
 * m_SelectItemDic and recomputes the pending gain shown by SettingProgressBar. ClickOk sends that
 * dictionary in the SendExchangePoint coroutine, and mb_ExchangeState blocks a second send until
 * the reply is handled. A successful reply removes the spent items locally and rebuilds both this
 * popup and the port popup, which also clears the selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class PortExchangePopup : MonoBehaviour
{
    public ItemCountPopup m_ItemCountPopup;
    public ReuseableScroller m_ReuseableScroller;

    public Text mt_Point;

    public UIProgressBar m_Bar;

    public UIProgressBar m_AddBar;

    /// <summary>
    /// mi_NowPoint is the point held when the popup was set up; mi_AddPoint is the total the
    /// current selection would add on top of it.
    /// </summary>
    int mi_NowPoint;
    int mi_AddPoint;
    
    ProductionPort m_ProductionPort;


    /// <summary>
    /// Maps item id to selected count and is sent to the server as is; only counts above zero are
    /// stored.
    /// </summary>
    Dictionary<int, int> m_SelectItemDic = new Dictionary<int, int>();

    bool mb_ExchangeState;

    public GameObject mg_Back;

    ScrollRect m_ScrollRect;

    List<ProtoItem> mlst_NowSlotItemList = new List<ProtoItem>();
    /// <summary>
    /// mg_Back is visible exactly while this popup is active.
    /// </summary>
    void OnEnable()
    {
        mg_Back.SetActive(true);
    }

    void OnDisable()
    {
        mg_Back.SetActive(false);
    }

    public void SettingPopup()
    {
        m_ItemCountPopup.gameObject.SetActive(false);

        m_ProductionPort = EpicTales.s_Instance.m_ProductionPort;

        mi_NowPoint = m_ProductionPort.mi_Point;
        mi_AddPoint = 0;
        
        mt_Point.text = string.Format("{0}/{1}", mi_NowPoint.ToString("n0"), Const.c_iMaxPortPoint.ToString("n0"));


        // A point at or above the maximum fills the bar instead of giving a ratio above 1.
        if (mi_NowPoint < Const.c_iMaxPortPoint)
        {
            m_Bar.Value = ((float)mi_NowPoint / Const.c_iMaxPortPoint);
        }
        else
        {
            m_Bar.Value = 1.0f;
        }
        m_AddBar.Value = 0.0f;
        
        CreateItemCell();
    }

    void CreateItemCell()
    {
        // Rebuilding the cells drops any earlier selection, so the dictionary is cleared with them
        // to keep the two in step.
        m_SelectItemDic.Clear();

        m_ReuseableScroller.Clear();

        int iIndex = 0;

        mlst_NowSlotItemList.Clear();
        // Keys are copied into a list so the inventory can be read by index; only upgrade
        // materials with a positive count are kept.
        List<int> lst_Keys = new List<int>(EpicTales.s_Instance.itemInven.Keys);
        for (int i = 0; i < lst_Keys.Count; i++)
        {
            if (EpicTales.s_Instance.itemInven[lst_Keys[i]].itemElement.ItemType != eItemType.EquipUpgradeMaterial)
            {
                continue;
            }

            if (EpicTales.s_Instance.itemInven[lst_Keys[i]].Count <= 0)
            {
                continue;
            }

            mlst_NowSlotItemList.Add(EpicTales.s_Instance.itemInven[lst_Keys[i]]);
        }

        mlst_NowSlotItemList.Sort(new SortGradeProtoItem());
        
        for (int i = 0; i < mlst_NowSlotItemList.Count; i++)
        {
            //재료 아이템인지 확인.
            if (mlst_NowSlotItemList[i].itemElement.ItemType != eItemType.EquipUpgradeMaterial)
            {
                continue;
            }

            PortExchangeItemCellInfo info = new PortExchangeItemCellInfo();

            info.m_ProtoItem = mlst_NowSlotItemList[i];
            // iIndex counts only the cells actually added, and SelectItem uses this index to find
            // the cell again in m_ReuseableScroller.
            info.mi_Index = iIndex;
            info.mb_Select = false;
            info.mi_SelectCount = 0;
            info.m_PortExchangePopup = this;

            m_ReuseableScroller.Add(info);

            iIndex++;
        }


    }

    /// <summary>
    /// A count larger than the inventory holds is ignored with no change, and a count of zero
    /// removes the item from the selection. The gain is then recomputed from the whole dictionary:
    /// e.g. 4 of an item worth 3 points and 1 of an item worth 10 give 4×3 + 1×10 = 22.
    /// </summary>
    public void SelectItem(int index, int vnum, int Count)
    {
        PortExchangeItemCellInfo info = (PortExchangeItemCellInfo)m_ReuseableScroller[index];

        if (Count > EpicTales.s_Instance.itemInven[vnum].Count)
        {
            return;
        }

        info.mi_SelectCount = Count;

        if (!m_SelectItemDic.ContainsKey(vnum))
        {
            if (Count > 0)
            {
                m_SelectItemDic.Add(vnum, Count);
            }
        }
        else
        {
            if (Count > 0)
            {
                m_SelectItemDic[vnum] = Count;
            }
            else
            {
                m_SelectItemDic.Remove(vnum);
            }
        }
        
        mi_AddPoint = 0;
        
        foreach (KeyValuePair<int, int> element in m_SelectItemDic)
        {
            ItemElement item = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[element.Key];
            mi_AddPoint += (item.GetPoint * element.Value);
        }

        m_ReuseableScroller.RefreshIndex(index);
        SettingProgressBar();
    }

    /// <summary>
    /// m_Bar keeps showing the current point while m_AddBar shows current plus pending, clamped to
    /// 1 at or above the maximum; e.g. with a maximum of 1000, 600 held and 250 pending, m_AddBar
    /// is 850/1000 = 0.85.
    /// </summary>
    void SettingProgressBar()
    {
        mt_Point.text = string.Format("{0}<color=white>(+{1})</color>/{2}", mi_NowPoint.ToString("n0"), mi_AddPoint.ToString("n0"), Const.c_iMaxPortPoint.ToString("n0"));

        if ((mi_NowPoint + mi_AddPoint) < Const.c_iMaxPortPoint)
        {
            m_AddBar.Value = ((float)(mi_NowPoint + mi_AddPoint) / Const.c_iMaxPortPoint);
        }
        else
        {
            m_AddBar.Value = 1.0f;
        }

    }

    public void ClickExit()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-running setup discards the selection and resets both bars.
    /// </summary>
    public void ClickCancel()
    {
        SettingPopup();
    }

    /// <summary>
    /// Checks run in order: a send already in flight, the connection, then an empty selection, each
    /// showing its own notice and returning.
    /// </summary>
    public void ClickOk()
    {
        if(mb_ExchangeState)
        {
            return;
        }

        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        if (m_SelectItemDic.Count <= 0)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(507));
            return;
        }

        mb_ExchangeState = true;

        // StartCoroutine with a string finds the method by name, so it must stay
        // SendExchangePoint.
        StartCoroutine("SendExchangePoint");
    }

    IEnumerator SendExchangePoint()
    {
        Response<SvrProductionPort> portExchange = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionPort>("SendPortExchangePoint",m_SelectItemDic);
        yield return portExchange.WaitUntilDoneWithLoadingBar();

        if (portExchange.IsSucceeded)
        {
            // The gain is taken against the local point before SetProductionInfo receives the
            // reply, and only a positive gain counts toward the achievement.
            int iPoint = portExchange.Result.Point - EpicTales.s_Instance.m_ProductionPort.mi_Point;

            if(iPoint > 0)
            {
                EpicTales.s_Instance.AchievementUpdate((int)eAchieveType.Port_Point, iPoint);
            }
            EpicTales.s_Instance.SetProductionInfo(portExchange.Result);

            List<int> lst_Keys = new List<int>(m_SelectItemDic.Keys);
            for (int i = 0; i < lst_Keys.Count; i++)
            {
                EpicTales.s_Instance.DelInvenItem(lst_Keys[i], m_SelectItemDic[lst_Keys[i]]);
            }

            // SettingPopup here rebuilds the cells from the updated inventory and clears
            // m_SelectItemDic.
            UIManager.s_Instance.m_PortPopup.SettingPopup();
            SettingPopup();

            EpicTales.s_Instance.SetRetention("Count_Trade");
        }
        else if (portExchange.ReturnCode == 65)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(256));
        }
        else if (portExchange.ReturnCode == 67)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(257));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(portExchange);
            DBG.Log(portExchange.ReturnCode);
            // On an unhandled error the in-flight flag is cleared so OK can be clicked again.
            mb_ExchangeState = false;
            yield break;
        }

        mb_ExchangeState = false;
    }
}
