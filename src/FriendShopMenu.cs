/*
 * Shop tab that spends the friendship currency. BuyFriendItem checks the connection and the local
 * balance, then starts CoBuyFriend. CoBuyFriend sends the encrypted "sendShopBuySummon" request
 * and waits behind the loading bar. On success it adds the rewards to the inventory and takes the
 * gem and friendship balances from the server, then shows either the result popup or the summon
 * effect. Known error codes become notice popups, and any other failure goes to
 * NetworkMgr.ProcessError.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Locus.NetMessage;

public class FriendShopMenu : MonoBehaviour
{
    public LocalizedText friendCellText;

    void Awake()
    {
        // Caption built once from translation 6064 with 20 as its format argument.
        friendCellText.text = string.Format(Translation.GetStr(6064),20);
    }

    public void BuyConfirm(int iBoxId, byte idx)
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.ShopBuyResultPopup, false);
        UIManager.s_Instance.m_ShopBuyResultPopup.ConfirmPopup(ShopType.Friend, iBoxId, idx);
    }

    public void BuyFriendItem(int boxId, byte idx)
    {
        // When disconnected, nothing happens and no popup is shown.
        if(NetworkMgr.IsConnected())
        {
            // Items 6 and 7 need at least 50 friendship locally. For example, a balance of 49
            // shows notice 4117 and sends no request. Other indices are not checked here.
            if(idx == 6)
            {
                if(50 > EpicTales.s_Instance.m_iFriendShip)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4117));
                    return;
                }
            }
            else if(idx == 7)
            {
                if(50 > EpicTales.s_Instance.m_iFriendShip)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4117));
                    return;
                }
            }
            StartCoroutine(CoBuyFriend(boxId, idx));
        }
    }

    public IEnumerator CoBuyFriend(int boxId, byte idx)
    {
        // Result1 holds the reward items, Result2 replaces m_ShopMainHero, and Result3 is read as
        // gem at [0] and friendship at [1].
        Response<List<SvrRewardItem>, List<int>, List<int>, float, byte> response = NetworkMgr.GameServer.SendOPREncrypted<List<SvrRewardItem>, List<int>, List<int>, float, byte>("sendShopBuySummon", boxId, idx);

        yield return response.WaitUntilDoneWithLoadingBar();

        if(response.IsSucceeded)
        {
            DBG.Log("sendShopBuySummon Count : " + response.Result1.Count);

            for(int i = 0; i < response.Result1.Count; i++)
            {
                EpicTales.s_Instance.AddRewardItemToInven(response.Result1[i], false);
                DBG.Log("sendShopBuySummon Vnum : " + response.Result1[i].Vnum);
            }

            EpicTales.s_Instance.m_ShopMainHero = response.Result2;

            DBG.Log("Gem : " + response.Result3[0]);
            DBG.Log("FriendShip : " + response.Result3[1]);

            // Balances are replaced by the server values instead of being reduced locally.
            EpicTales.s_Instance.m_iGem = response.Result3[0];
            EpicTales.s_Instance.m_iFriendShip = response.Result3[1];
            EpicTales.s_Instance.m_InfoNotifyData.setNotify();

            // Item 6 refreshes the open result popup. Every other item hides popups and plays the
            // summon effect with the received items.
            if(idx == 6)
            {
                UIManager.s_Instance.m_ShopBuyResultPopup.SettingPopup(idx);
            }
            else
            {
                UIManager.s_Instance.IsShowPopupHide();
                UIManager.s_Instance.ShowShopSummonEff00(response.Result1, idx);
            }
        }
        else if(response.ReturnCode == (sbyte)ErrorCode.SRVE_NOT_ENOUGH_GOLD)
        {
            DBG.Log(((ErrorCode)response.ReturnCode).ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(314));
        }
        else if(response.ReturnCode == (sbyte)ErrorCode.PSO_NOT_ENOUGH_CASH)
        {
            DBG.Log(((ErrorCode)response.ReturnCode).ToString());
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4117));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }
}
