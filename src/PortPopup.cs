/*
 * Main port screen: shows the held point, a daily reset countdown and one cell per slot, and owns
 * the child popups for exchanging, buying items, unlocking slots and showing received items. Each
 * child is loaded from a bundle prefab on first use, parented under this popup and reused
 * afterwards. SettingPopup rebuilds the unlock costs and every cell from the shared port state,
 * and the child popups call it after a successful server reply. HidePopup closes the topmost child
 * first and hides the port popup only when none is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortPopup : UIPopup
{
    public Text mt_InitTime;

    public Text mt_HavePoint;

    public PortItemCell[] m_PortItemCell;

    ShopType[] m_LockOpenGoodsKinds;

    int[] m_LockOpenGoodsCount;

    ProductionPortElement m_ProductionPortElement;

    ProductionPort m_ProductionPort;

    PortSlotBuyPopup m_PortSlotBuyPopup;
    PortItemBuyPopup m_PortItemBuyPopup;


    ItemGetPopup itemGetPopup;

    /// <summary>
    /// Created on first access; HidePopup and PortItemGet read the backing field itemGetPopup
    /// directly, so there it stays null until this getter has run once.
    /// </summary>
    [HideInInspector]
    public ItemGetPopup m_ItemGetPopup
    {
        get
        {
            if (itemGetPopup == null)
            {
                GameObject goItemGetPopup = BundleResources.Load("Prefabs/UI/Popup/ItemGetPopup") as GameObject;
                var objItemGetPopup = (GameObject)Instantiate(goItemGetPopup, Vector3.zero, Quaternion.identity);
                objItemGetPopup.transform.SetParent(transform);
                objItemGetPopup.transform.localScale = Vector3.one;
                itemGetPopup = objItemGetPopup.GetComponent<ItemGetPopup>();
            }
            return itemGetPopup;
        }
    }



    PortExchangePopup m_ExchangePopup;

    /// <summary>
    /// Each call closes one layer in a fixed order: the exchange popup's count popup, the exchange
    /// popup, the item buy popup, the slot buy popup, the item-get popup, and only then the port
    /// popup through UIManager.
    /// </summary>
    public void HidePopup()
    {
        if(m_ExchangePopup != null && m_ExchangePopup.gameObject.activeSelf && m_ExchangePopup.m_ItemCountPopup.gameObject.activeSelf)
        {
            m_ExchangePopup.m_ItemCountPopup.gameObject.SetActive(false);
            return;
        }


        if (m_ExchangePopup != null && m_ExchangePopup.gameObject.activeSelf)
        {
            m_ExchangePopup.gameObject.SetActive(false);
            return;
        }

        if(m_PortItemBuyPopup != null && m_PortItemBuyPopup.gameObject.activeSelf)
        {
            m_PortItemBuyPopup.gameObject.SetActive(false);
            return;
        }


        if (m_PortSlotBuyPopup != null && m_PortSlotBuyPopup.gameObject.activeSelf)
        {
            m_PortSlotBuyPopup.gameObject.SetActive(false);
            return;
        }

        if (itemGetPopup != null && itemGetPopup.gameObject.activeSelf)
        {
            itemGetPopup.gameObject.SetActive(false);
            return;
        }

        UIManager.s_Instance.HidePopup(POPUPNAME_E.PortPopup);
    }

    /// <summary>
    /// Unlock costs are indexed by slot in portDataList order; gem wins when both gem and gold are
    /// set, and a slot with neither keeps the array defaults.
    /// </summary>
    void SettingLockValue()
    {
        int port_Count = EpicTales.s_Instance.m_protoDataMgr.portDataElement.portDataList.Count;
        m_LockOpenGoodsKinds = new ShopType[port_Count];
        m_LockOpenGoodsCount = new int[port_Count];

        for (int i = 0; i < port_Count; i++)
        {
            PortData port_Data = EpicTales.s_Instance.m_protoDataMgr.portDataElement.portDataList[i];

            if (port_Data.Gem > 0)
            {
                m_LockOpenGoodsKinds[i] = ShopType.Gem;                
                m_LockOpenGoodsCount[i] = port_Data.Gem;
            }
            else if (port_Data.Gold > 0)
            {
                m_LockOpenGoodsKinds[i] = ShopType.Gold;
                m_LockOpenGoodsCount[i] = port_Data.Gold;
            }
        }
    }



    void InitProduceTimeCheck()
    {
        // Remaining seconds are the daily init time minus real time since startup; zero or less
        // shows 0 rather than a negative time.
        float iRemainTime = EpicTales.s_Instance.m_fDailyInitTime - (TimeManager.realtimeSinceStartup);
        if (iRemainTime <= 0)
        {
            mt_InitTime.text = string.Format(Translation.GetStr(144), EpicTales.s_Instance.RemainTimeToString3(0));
            return;
        }

        mt_InitTime.text = string.Format(Translation.GetStr(144), EpicTales.s_Instance.RemainTimeToString3((int)iRemainTime));
    }

    /// <summary>
    /// Refreshes the countdown text every frame while active.
    /// </summary>
    void Update()
    {
        InitProduceTimeCheck();
    }

    public void SettingPopup()
    {
        // Unlock values are rebuilt first because SettingItemCell reads them for locked slots.
        SettingLockValue();

        m_ProductionPort = EpicTales.s_Instance.m_ProductionPort;

        mt_HavePoint.text = m_ProductionPort.mi_Point.ToString("n0");

        SettingItemCell();

        if (EpicTales.IsTutorial(TutorialKind.Shop))
        {
            // The coroutine runs on the EpicTales instance, not on this popup.
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial((int)TutorialKind.Shop));
        }
    }

    /// <summary>
    /// Slots below mi_OpenCount are shown as items and the rest as locked; m_PortItemCell and the
    /// unlock arrays must each be at least as long as mlst_ItemVnum.
    /// </summary>
    public void SettingItemCell()
    {
        for (int i = 0; i < m_ProductionPort.mlst_ItemVnum.Count; i++)
        {
            if(i < m_ProductionPort.mi_OpenCount)
            {
                //SlotBuyUIOff
                m_PortItemCell[i].SettingCell(i, m_ProductionPort.mlst_ItemVnum[i], m_ProductionPort.mlst_ItemCount[i], m_ProductionPort.mlst_SoldOut[i]);
                continue;
            }
            m_PortItemCell[i].SettingCell(m_LockOpenGoodsKinds[i], m_LockOpenGoodsCount[i]);
        }
    }

    public void ClickExchange()
    {
        if(m_ExchangePopup == null)
        {           
            GameObject goExchangePopup = BundleResources.Load("Prefabs/UI/Popup/PortExChangePopup") as GameObject;
            var objExchangePopup = (GameObject)Instantiate(goExchangePopup, Vector3.zero, Quaternion.identity);
            objExchangePopup.transform.SetParent(transform);
            objExchangePopup.transform.localScale = Vector3.one;
            m_ExchangePopup = objExchangePopup.GetComponent<PortExchangePopup>();
        }

        m_ExchangePopup.gameObject.SetActive(true);

        m_ExchangePopup.SettingPopup();
    }

    public PortExchangePopup GetPortExchangePopup()
    {
        return m_ExchangePopup;
    }

    /// <summary>
    /// PortItemBuy and PortItemGet forward to child popups and expect them to have been created
    /// already.
    /// </summary>
    public void PortItemBuy()
    {
        m_PortItemBuyPopup.ClickBuy();
    }

    public void PortItemGet()
    {
        itemGetPopup.ClickHide();
    }

    public void ClickBuyItem(int Index)
    {
        if(m_PortItemBuyPopup == null)
        {
            GameObject goPortItemBuyPopup = BundleResources.Load("Prefabs/UI/Popup/PortItemBuyAskPopup") as GameObject;
            var objPortItemBuyPopup = (GameObject)Instantiate(goPortItemBuyPopup, Vector3.zero, Quaternion.identity);
            objPortItemBuyPopup.transform.SetParent(transform);
            objPortItemBuyPopup.transform.localScale = Vector3.one;
            m_PortItemBuyPopup = objPortItemBuyPopup.GetComponent<PortItemBuyPopup>();
            // The back-reference lets the buy popup refresh this popup and open the item-get
            // popup.
            m_PortItemBuyPopup.m_PortPopup = this;
        }

        m_PortItemBuyPopup.gameObject.SetActive(true);

        m_PortItemBuyPopup.SettingPopup(Index);
    }

    public void ClickLockOpen(int index,ShopType GoodsKind,int Count)
    {
        if(m_PortSlotBuyPopup == null)
        {
            GameObject goPortSlotBuyPopup = BundleResources.Load("Prefabs/UI/Popup/PortSlotBuyPopup") as GameObject;
            var objPortSlotBuyPopup = (GameObject)Instantiate(goPortSlotBuyPopup, Vector3.zero, Quaternion.identity);
            objPortSlotBuyPopup.transform.SetParent(transform);
            objPortSlotBuyPopup.transform.localScale = Vector3.one;
            m_PortSlotBuyPopup = objPortSlotBuyPopup.GetComponent<PortSlotBuyPopup>();
        }

        m_PortSlotBuyPopup.gameObject.SetActive(true);

        m_PortSlotBuyPopup.SettingPopup(index,GoodsKind, Count);
    }
}
