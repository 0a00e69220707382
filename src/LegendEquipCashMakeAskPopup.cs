/*
 * Confirmation popup for buying legend equipment with gems. SettingPopup stores the quantity,
 * fills the two messages and computes the total gem cost. ClickBuy checks the connection, the
 * local gem balance and a busy flag, then starts a coroutine. The coroutine sends the purchase,
 * takes the server's gem balance, plays a summon effect and adds each reward to the inventory.
 */
using UnityEngine;
using System.Collections;
using Locus.NetMessage;
using System.Collections.Generic;
using UnityEngine.UI;

public class LegendEquipCashMakeAskPopup : UIPopup 
{
    public Text mt_Msg1;
    public Text mt_Msg2;
    public Text mt_CashCount;

    /// <summary>
    /// Set before the request starts and cleared at the end of the coroutine on every path, so a
    /// second tap cannot send a second request.
    /// </summary>
    bool mb_SendLegendEquipBuy;

    int mi_Count;
    int mi_CashCount;
    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.LegendEquipCashMakeAskPopup);
    }

    public void SettingPopup(int Count)
    {
        mi_Count = Count;

        mt_Msg1.text = string.Format( Translation.GetStr(490), mi_Count);
        mt_Msg2.text = string.Format( Translation.GetStr(491), mi_Count);

        // Example: a product Gem price of 300 with mi_Count 10 gives a cost of 3000.
        mi_CashCount = EpicTales.s_Instance.m_protoDataMgr.legendEquipProductGoodsElement.Gem * mi_Count;

        mt_CashCount.text = mi_CashCount.ToString();
    }

    public void ClickBuy()
    {
        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        // This is only a local check. The server can still answer with not-enough-gem, which the
        // coroutine handles in the same way.
        if (mi_CashCount > EpicTales.s_Instance.m_iGem)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
            return;
        }

        if (mb_SendLegendEquipBuy)
        {
            return;
        }
        mb_SendLegendEquipBuy = true;
        StartCoroutine("SendLegendEquipCashBuy");
    }

    IEnumerator SendLegendEquipCashBuy()
    {
        Response<int, List<SvrRewardItem>> response = NetworkMgr.GameServer.SendOPREncrypted<int, List<SvrRewardItem>>("sendLegendEquipCashBuy",
         mi_Count
         );
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            // The gem balance is replaced with the server's value rather than reduced locally.
            EpicTales.s_Instance.m_iGem = response.Result1;

            // Buying more than one item plays ShowShopSummonEff03; a single item plays
            // ShowShopSummonEff00.
            if (mi_Count > 1)
            {
                UIManager.s_Instance.ShowShopSummonEff03(response.Result2, 0);
            }
            else
            {
                UIManager.s_Instance.ShowShopSummonEff00(response.Result2, 0);
            }

            for (int i = 0; i < response.Result2.Count; i++)
            {
                EpicTales.s_Instance.AddRewardItemToInven(response.Result2[i], false);
            }

            HidePopup();
        }
        else if (response.ReturnCode == (short)ServerBase.RCode.RCODE_NOT_ENOUGH_GEM)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
        }
        else if (response.ReturnCode == (short)ServerBase.RCode.RCODE_SHOP_EQUIP_NOT_LEFT)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(488));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
        // Reached after every outcome, so the popup can send again after a failure.
        mb_SendLegendEquipBuy = false;
    }
}
