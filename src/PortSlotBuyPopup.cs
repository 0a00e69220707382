/*
 * Confirms unlocking a port slot with gold or gems. SettingPopup stores the slot index, currency
 * and cost and shows the matching icon. ClickBuy checks the local balance and the connection, then
 * the SendPortItemBuy coroutine sends the slot index. On success the reply's port state and new
 * balance are applied, the port popup is rebuilt and this popup closes; mb_BuyState blocks repeat
 * sends meanwhile.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Locus.NetMessage;

public class PortSlotBuyPopup : MonoBehaviour
{
    public GameObject mg_Gold;
    public GameObject mg_Gem;

    public Text mt_Cost;
    bool mb_BuyState;

    int mi_Index;
    ShopType m_GoodsKind;
    int mi_Count;

    public GameObject mg_Back;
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

    public void SettingPopup(int index,ShopType GoodsKind, int Count)
    {
        mi_Index = index;
        m_GoodsKind = GoodsKind;
        mi_Count = Count;
        mg_Gold.SetActive(false);
        mg_Gem.SetActive(false);

        if (m_GoodsKind == ShopType.Gold)
        {
            mg_Gold.SetActive(true);
        }
        else if (m_GoodsKind == ShopType.Gem)
        {
            mg_Gem.SetActive(true);
        }

        mt_Cost.text = mi_Count.ToString("n0");
    }

    public void ClickCancel()
    {
        gameObject.SetActive(false);
    }

    public void ClickBuy()
    {
        if(mb_BuyState)
        {
            return;
        }

        // The local balance for the chosen currency is checked first; any other currency kind
        // skips the check.
        switch (m_GoodsKind)
        {
            case ShopType.Gem:
                if (mi_Count > EpicTales.s_Instance.m_iGem)
                {

                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                    UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                    return;
                }
                break;
            case ShopType.Gold:
                if (mi_Count > EpicTales.s_Instance.m_iGold)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                    UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
                    return;
                }
                break;
        }


        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        mb_BuyState = true;

        // The name string must match the coroutine method for StartCoroutine to find it.
        StartCoroutine("SendPortItemBuy");
    }

    IEnumerator SendPortItemBuy()
    {
        // Result2 is the remaining balance of the currency paid, written back to gold or gem
        // below.
        Response<SvrProductionPort, int> portSlotBuy = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionPort, int>("SendPortSlotBuy", mi_Index);
        yield return portSlotBuy.WaitUntilDoneWithLoadingBar();

        if (portSlotBuy.IsSucceeded)
        {
            EpicTales.s_Instance.SetProductionInfo(portSlotBuy.Result1);

            // Which balance to overwrite comes from m_GoodsKind stored at setup, not from the
            // reply.
            switch (m_GoodsKind)
            {
                case ShopType.Gem:
                    EpicTales.s_Instance.m_iGem = portSlotBuy.Result2;
                    break;
                case ShopType.Gold:
                    EpicTales.s_Instance.m_iGold = portSlotBuy.Result2;
                    break;
            }

            UIManager.s_Instance.m_PortPopup.SettingPopup();
            gameObject.SetActive(false);
        }
        else if (portSlotBuy.ReturnCode == 9)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else if (portSlotBuy.ReturnCode == 8)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
        }
        else if(portSlotBuy.ReturnCode == 68)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(261));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(portSlotBuy);
            DBG.Log(portSlotBuy.ReturnCode);
            // On an unhandled error mb_BuyState is cleared so Buy can be clicked again.
            mb_BuyState = false;
            yield break;
        }

        mb_BuyState = false;
    }
}
