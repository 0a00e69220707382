/*
 * Confirms buying one item from an open port slot with points. SettingPopup reads the slot's item
 * id and count from the shared port state, works out the point cost and shows the item. ClickBuy
 * checks the point and the connection, then the SendPortItemBuy coroutine asks the server to buy
 * the slot by index. On success the reply updates the port state and inventory, the owning
 * PortPopup is rebuilt and its item-get popup shows what was received; mb_BuyState blocks repeat
 * sends while a request is pending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class PortItemBuyPopup : MonoBehaviour
{
    /// <summary>
    /// Set by PortPopup when it creates this popup; used to refresh it and to reach its item-get
    /// popup.
    /// </summary>
    public PortPopup m_PortPopup;

    public ItemKindSetting m_ItemKindSetting;

    public Text mt_Count;

    public Text mt_Point;

    ProductionPort m_ProductionPort;

    ItemElement m_ItemElement;
    int mi_Index;
    bool mb_BuyState;
    int mi_Vnum;
    int mi_Point;
    ExchangeProbData m_ExchangeProbData;

    public GameObject mg_Back;
    void OnEnable()
    {
        mg_Back.SetActive(true);
    }

    void OnDisable()
    {
        mg_Back.SetActive(false);
    }

    public void SettingPopup(int Index)
    {
        mi_Index = Index;
        m_ProductionPort = EpicTales.s_Instance.m_ProductionPort;
        mi_Vnum = m_ProductionPort.mlst_ItemVnum[mi_Index];

        // Slots from index 3 up are priced from the exchange table: production port elements 1 to
        // 7 are searched for an entry with the same item id and count, and its ItemCoin is the
        // cost.
        if (mi_Index >= 3)
        {
            for (int i = 1; i <= 7; i++)
            {
                for (int j = 0; j < EpicTales.s_Instance.m_protoDataMgr.productionPortElementDic[i].coinExchangeDataList[0].coinProbDataList.Count; j++)
                {
                    if (EpicTales.s_Instance.m_protoDataMgr.productionPortElementDic[i].coinExchangeDataList[0].coinProbDataList[j].ItemID == mi_Vnum
                        && EpicTales.s_Instance.m_protoDataMgr.productionPortElementDic[i].coinExchangeDataList[0].coinProbDataList[j].ItemCnt == m_ProductionPort.mlst_ItemCount[mi_Index])
                    {
                        m_ExchangeProbData = EpicTales.s_Instance.m_protoDataMgr.productionPortElementDic[i].coinExchangeDataList[0].coinProbDataList[j];
                        mi_Point = m_ExchangeProbData.ItemCoin;
                        break;
                    }
                }
            }
        }
        else
        {
            // Slots 0 to 2 cost 10 points per unit, e.g. a count of 5 costs 50.
            mi_Point = 10 * m_ProductionPort.mlst_ItemCount[mi_Index];
        }

        m_ItemKindSetting.SetItem(mi_Vnum, 1);
        mt_Count.gameObject.SetActive(false);

        // The count label is shown only for avatars and items; heroes show no count, and for soul
        // stones the count picks the frame sprite instead.
        switch (TYPE_COMMON.FindType(mi_Vnum))
        {
            case eItemKind.Avatar:
            case eItemKind.Item:
                mt_Count.gameObject.SetActive(true);
                mt_Count.text = string.Format("x{0}", m_ProductionPort.mlst_ItemCount[mi_Index]);
                break;
            case eItemKind.Hero:

                break;
            case eItemKind.SoulStone:
                m_ItemKindSetting.mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame(m_ProductionPort.mlst_ItemCount[mi_Index]);
                break;
        }

        mt_Point.text = mi_Point.ToString();
    }

    public void ClickCancel()
    {
        gameObject.SetActive(false);
    }

    public void ClickBuy()
    {
        if (mb_BuyState)
        {
            return;
        }

        // The point is checked before the connection, so a shortfall is reported without sending a
        // request.
        if (mi_Point > EpicTales.s_Instance.m_ProductionPort.mi_Point)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(258));
            return;
        }

        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        mb_BuyState = true;

        // The string must match the coroutine's method name for StartCoroutine to find it.
        StartCoroutine("SendPortItemBuy");
    }

    IEnumerator SendPortItemBuy()
    {
        // Only the slot index is sent; Result2 is the reward the server returns, used for the
        // inventory and the item-get popup.
        Response<SvrProductionPort, SvrRewardItem> portItemBye = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionPort, SvrRewardItem>("SendPortBuyItem", mi_Index);
        yield return portItemBye.WaitUntilDoneWithLoadingBar();

        if (portItemBye.IsSucceeded)
        {
            EpicTales.s_Instance.SetProductionInfo(portItemBye.Result1);
            EpicTales.s_Instance.AddRewardItemToInven(portItemBye.Result2, false);
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
            m_PortPopup.SettingPopup();

            m_PortPopup.m_ItemGetPopup.gameObject.SetActive(true);


            eItemKind m_Kind = TYPE_COMMON.FindType(portItemBye.Result2.Vnum);
            
            // The kind comes from the reward's id, and the reward's own count is shown rather than
            // the slot's values.
            m_PortPopup.m_ItemGetPopup.SettingPopup(m_Kind, portItemBye.Result2.Vnum, portItemBye.Result2.Cnt);


            gameObject.SetActive(false);
        }
        else if (portItemBye.ReturnCode == 65)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(256));
        }
        else if (portItemBye.ReturnCode == 67)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(257));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(portItemBye);
            DBG.Log(portItemBye.ReturnCode);
            // On an unhandled error mb_BuyState is cleared so Buy can be clicked again.
            mb_BuyState = false;
            yield break;
        }

        mb_BuyState = false;
    }
}
