/*
 * Coin exchange shop with tabs numbered by button, where tab n maps to key n + 1 in
 * coinExchangeDic and coinExchangeAmountElementDic. Awake creates ten item cells once. SettingMenu
 * redraws the tab images, items, balance, description and relocation cost for the current tab.
 * Relocation asks for confirmation and checks the balance locally. It then asks the server for a
 * new item list and, on success, deducts the relocation cost from the stored balance.
 */
using UnityEngine;
using Locus.NetMessage;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class CoinExchangeMenu : UIMenu
{
    /// <summary>
    /// Template that Awake clones ten times.
    /// </summary>
    public CoinExchangeMenuItemInfo coinExchangeItemCell;
    public GridLayoutGroup itemGrid;
    public List<CoinExchangeMenuItemInfo> itemList = new List<CoinExchangeMenuItemInfo>();
    public Text coinNumText;
    public Image[] btnCoinImageList;
    public Image[] btnImageList;
    public Image coinImage;
    public LocalizedText explainText;
    public Text relocationNumText;
    public Image relocationCoinImage;
    
    public Sprite enableBtnSprite;
    public Sprite disableBtnSprite;

    /// <summary>
    /// currentBtnNum starts at -1, so the first SettingMenu falls back to tab 0 and the first
    /// ChangeCoinExchangeList call redraws for any tab.
    /// </summary>
    [HideInInspector]
    public int currentItemIdx = 0;
    [HideInInspector]
    public int currentBtnNum = -1;

    private void Awake()
    {
        // The cell count is fixed at ten; SettingItemList reads one exchangeDataList entry per
        // cell, so each tab's list needs at least ten entries.
        for (int i = 0; i < 10; ++i)
        {
            CoinExchangeMenuItemInfo clone = Instantiate(coinExchangeItemCell);
            clone.transform.SetParent(itemGrid.transform);
            clone.transform.localPosition = Vector3.one;
            itemList.Add(clone);
            clone.myIdx = i;
        }
    }

    public void SettingMenu()
    {
        if(currentBtnNum < 0)
        {
            currentBtnNum = 0;
        }
        // SettingBtnImage must run before SettingRelocationInfo, which copies coinImage.sprite
        // into the relocation icon.
        SettingBtnImage();
        SettingItemList();
        SetCoinNumText();
        SetExplainText();
        SettingRelocationInfo();
    }

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.CoinExchangeMenu);
    }

    public void ChangeCoinExchangeList(int btnNum)
    {
        // Choosing the tab already shown returns here, and nothing is redrawn.
        if(currentBtnNum == btnNum)
            return;

        currentBtnNum = btnNum;
        SettingMenu();
    }
    /// <summary>
    /// Tab numbers outside 0 to 4 leave the previous description.
    /// </summary>
    private void SetExplainText()
    {
        switch (currentBtnNum)
        {
            case 0:
                explainText.text = Translation.GetStr(4028);
                break;
            case 1:
                explainText.text = Translation.GetStr(4029);
                break;
            case 2:
                explainText.text = Translation.GetStr(4030);
                break;
            case 3:
                explainText.text = Translation.GetStr(4031);
                break;
            case 4:
                explainText.text = Translation.GetStr(4032);
                break;
            default:
                break;
        }

    }

    private void SettingBtnImage()
    {
        // The selected tab gets the enabled sprite, and its coin icon becomes the header icon;
        // btnCoinImageList needs an entry at that index.
        for(int i = 0; i < btnImageList.Length; i++)
        {
            if(i == currentBtnNum)
            {
                coinImage.sprite = btnCoinImageList[i].sprite;
                btnImageList[i].sprite = enableBtnSprite;
            }
            else
            {
                btnImageList[i].sprite = disableBtnSprite;
            }
        }
    }

    private void SettingItemList()
    {
        for (int i = 0; i < itemList.Count; ++i)
        {
            itemList[i].SettingItem(currentBtnNum, EpicTales.s_Instance.coinExchangeDic[currentBtnNum + 1].exchangeDataList[i]);
        }
    }

    private void SettingRelocationInfo()
    {
        // The n0 format adds group separators and drops decimals; for example, 12000 shows as
        // 12,000 under an English culture.
        relocationNumText.text = EpicTales.s_Instance.m_protoDataMgr.coinExchangeAmountElementDic[currentBtnNum + 1].ToString("n0");
        relocationCoinImage.sprite = coinImage.sprite;
    }

    public void SetCoinNumText()
    {
        coinNumText.text = EpicTales.s_Instance.coinExchangeDic[currentBtnNum + 1].ExchangeCoin.ToString("n0");
    }

    /// <summary>
    /// Maps the tab to its name text, which fills both kind slots of string 4049 together with that
    /// tab's relocation cost.
    /// </summary>
    public void ClickRelocationBtn()
    {
        string kindTxt =  string.Empty;
        switch (currentBtnNum)
        {
            case 0:
                kindTxt = Translation.GetStr(10089);
                break;
            case 1:
                kindTxt = Translation.GetStr(10090);
                break;
            case 2:
                kindTxt = Translation.GetStr(10091);
                break;
            case 3:
                kindTxt = Translation.GetStr(10092);
                break;
            case 4:
                kindTxt = Translation.GetStr(10093);
                break;
            default:
                break;
        }
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.ChoosePopup, false);
        UIManager.s_Instance.m_ChoosePopup.SettingPopup(true, Translation.GetStr(4048), string.Format(Translation.GetStr(4049), kindTxt, EpicTales.s_Instance.m_protoDataMgr.coinExchangeAmountElementDic[currentBtnNum + 1], kindTxt), Translation.GetStr(10125),
                                                        (bool bOk) =>
                                                        {
                                                            // The callback reads currentBtnNum when OK is
                                                            // pressed, not when the popup opened. A missing key
                                                            // shows 4262 and too few coins show 4005. The
                                                            // request is sent only while connected; offline, OK
                                                            // does nothing further.
                                                            if(bOk)
                                                            {
                                                                if(!EpicTales.s_Instance.coinExchangeDic.ContainsKey(currentBtnNum + 1))
                                                                {
                                                                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                                                                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4262));
                                                                }
                                                                else if(EpicTales.s_Instance.coinExchangeDic[currentBtnNum + 1].ExchangeCoin < EpicTales.s_Instance.m_protoDataMgr.coinExchangeAmountElementDic[currentBtnNum + 1])
                                                                {
                                                                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                                                                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4005));
                                                                }
                                                                else
                                                                {
                                                                    if(NetworkMgr.IsConnected())
                                                                    {
                                                                        StartCoroutine(CoRelocationItemList());
                                                                    }
                                                                }
                                                            }
                                                        });
      
    }

    IEnumerator CoRelocationItemList()//코인교환 메뉴 가격/갯수 변경 함수
    {
        // Sends the tab key (button + 1) and waits behind the loading bar.
        var response = NetConnectionExtension.SendOPREncrypted<SvrCoinExchange>(NetworkMgr.GameServer, "sendCoinExchangeRefresh", currentBtnNum + 1);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {

            #region apply resp
            List<CoinExchangeData> cEDataList = EpicTales.s_Instance.coinExchangeDic[currentBtnNum + 1].exchangeDataList;
            // The response holds parallel lists. Only the first Vnum.Count entries and their cells
            // are overwritten; any later entries keep their old data.
            for (int i = 0; i < response.Result.Vnum.Count; ++i)
            {
                cEDataList[i].Vnum = response.Result.Vnum[i];
                cEDataList[i].Cnt = response.Result.Cnt[i];
                cEDataList[i].Coin = response.Result.Coin[i];
                cEDataList[i].Reward = response.Result.Reward[i];
                itemList[i].SettingItem(currentBtnNum, cEDataList[i]);
            }

            // The relocation cost is also taken from the stored balance; for example, 5000 with a
            // cost of 1200 leaves 3800, which SetCoinNumText then shows.
            EpicTales.s_Instance.coinExchangeDic[currentBtnNum + 1].ExchangeCoin -= EpicTales.s_Instance.m_protoDataMgr.coinExchangeAmountElementDic[currentBtnNum + 1];
            #endregion

            SetCoinNumText();
            DBG.Log("RelocationItem Succese!");
        }
        else if(response.ReturnCode == 17)
        {
            // Codes 17 and 59 show the same notices as the local balance and missing-key checks.
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4005));
        }
		else if(response.ReturnCode == 59)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4262));
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);

            DBG.LogError(response.ReturnCode);
        }
        // The confirmation popup is hidden after every outcome.
        UIManager.s_Instance.HidePopup(POPUPNAME_E.ChoosePopup);
    }
}
