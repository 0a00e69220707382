/*
 * Confirms and performs a coin exchange purchase for the item chosen in the coin exchange menu.
 * SettingPopup copies the button number and item index from that menu and shows the confirm view,
 * and ClickBuyBtn starts CoBuyItem when connected. On success the reward goes into the inventory
 * and the entry is marked bought. The menu cell shows sold out, the coin balance is replaced with
 * the server's value, and the view switches to the result panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CoinExchangeResultPopup : UIPopup
{
    public Transform confirmItemTrans;
    public Transform otherResultItemTrans;

    public CoinExchangeMenuItemInfo confirmItemInfo;
    public CoinExchangeMenuItemInfo otherResultItemInfo;


    int itemIdx;
    int btnNum;

    public void SettingPopup()
    {
        btnNum = UIManager.s_Instance.m_CoinExchangeMenu.currentBtnNum;
        itemIdx = UIManager.s_Instance.m_CoinExchangeMenu.currentItemIdx;

        otherResultItemTrans.gameObject.SetActive(false);
        confirmItemTrans.gameObject.SetActive(true);

        // The exchange dictionary is keyed by button number plus one, e.g. button 0 reads entry 1.
        // Both views are filled up front, so the swap after buying needs no further setup.
        confirmItemInfo.SettingItem(btnNum, EpicTales.s_Instance.coinExchangeDic[btnNum + 1].exchangeDataList[itemIdx]);
        otherResultItemInfo.SettingItem(btnNum, EpicTales.s_Instance.coinExchangeDic[btnNum + 1].exchangeDataList[itemIdx]);
    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.CoinExchangeResultPopup);
    }

    public void ClickBuyBtn()
    {
        if (NetworkMgr.IsConnected())
        {
        StartCoroutine(CoBuyItem());
        }
	}

    IEnumerator CoBuyItem()
    {
        // Sends the one-based key and the item index read in SettingPopup, so SettingPopup must
        // run before a purchase.
        var res = NetworkMgr.GameServer.SendOPREncrypted<SvrRewardItem, int>("sendBuyCoinExchange", btnNum + 1, itemIdx);

        yield return res.WaitUntilDoneWithLoadingBar();
        if (res.IsSucceeded)
        {
            EpicTales.s_Instance.AddRewardItemToInven(res.Result1, false);

            EpicTales.s_Instance.coinExchangeDic[btnNum + 1].exchangeDataList[itemIdx].Reward = true;

            UIManager.s_Instance.m_CoinExchangeMenu.itemList[itemIdx].SoldOutTransOnOff(true);

            EpicTales.s_Instance.coinExchangeDic[btnNum + 1].ExchangeCoin = res.Result2;

            UIManager.s_Instance.m_CoinExchangeMenu.SetCoinNumText();

            confirmItemTrans.gameObject.SetActive(false);
            otherResultItemTrans.gameObject.SetActive(true);

            EpicTales.s_Instance.m_InfoNotifyData.setNotify();
        }
        else
        {
            // Codes 59 and 17 show their own notices; any other code goes to the shared error
            // handler.
            if (res.ReturnCode == 59)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4004));
            }
            else if (res.ReturnCode == 17)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4005));
            }
            else
            {
                NetworkMgr.Instance.ProcessError(res);
                DBG.Log(res.ReturnCode);
            }
        }
    }
}
