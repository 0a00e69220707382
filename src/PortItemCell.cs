/*
 * Draws one port slot in one of two modes and routes clicks to PortPopup. The first SettingCell
 * overload shows an open slot's item, point cost and sold-out mark; the second shows a locked slot
 * with its gold or gem unlock cost. Click tells the modes apart by whether mg_Lock is active and
 * opens either the buy popup or the unlock popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortItemCell : MonoBehaviour
{
    /// <summary>
    /// Click uses this field, not the Index given to SettingCell, so it must match the cell's slot.
    /// </summary>
    public int mi_Index;

    public GameObject mg_Lock;

    public GameObject mg_LockOpenGold;

    public GameObject mg_LockOpenGem;

    public Text mt_LockOpenCost;

    public Text mt_Name;

    public Text mt_NeedPoint;

    public ItemKindSetting m_ItemKindSetting;
    public GameObject mg_SoldOut;
    ExchangeProbData m_ExchangeProbData;

    ItemElement m_ItemElement;

    int mi_GetCount;
    bool mb_SoldOut;

    ShopType m_NeedGoodsKind;
    int mi_LockOpenGoodsCount;


    public void SettingCell(int Index, int Vnum, int Count, bool SoldOutState)
    {
        // Slots from 3 up take their cost from production port element Index - 2, e.g. slot 3 uses
        // element 1, matching on both item id and count.
        if (Index >= 3)
        {
            for(int i = 0;i < EpicTales.s_Instance.m_protoDataMgr.productionPortElementDic[Index - 2].coinExchangeDataList[0].coinProbDataList.Count;i++)
            {
                if (EpicTales.s_Instance.m_protoDataMgr.productionPortElementDic[Index - 2].coinExchangeDataList[0].coinProbDataList[i].ItemID == Vnum
                        && EpicTales.s_Instance.m_protoDataMgr.productionPortElementDic[Index - 2].coinExchangeDataList[0].coinProbDataList[i].ItemCnt == Count)
                {
                    m_ExchangeProbData = EpicTales.s_Instance.m_protoDataMgr.productionPortElementDic[Index - 2].coinExchangeDataList[0].coinProbDataList[i];
                    break;
                }
            }

            mt_NeedPoint.text = m_ExchangeProbData.ItemCoin.ToString("n0");
        }
        else
        {
            // Lower slots cost 10 points per unit, e.g. a count of 4 shows 40.
            mt_NeedPoint.text = (10 * Count).ToString("n0");
        }

        mb_SoldOut = SoldOutState;

        mg_SoldOut.SetActive(mb_SoldOut);

        mg_Lock.SetActive(false);

        m_ItemKindSetting.gameObject.SetActive(true);
        m_ItemKindSetting.SetItem(Vnum, 1);
        // mi_GetCount is the quantity in the name text: the count for avatars and items, 1 for
        // heroes and soul stones, where the count instead picks the frame.
        switch (TYPE_COMMON.FindType(Vnum))
        {
            case eItemKind.Avatar:
            case eItemKind.Item:
                mi_GetCount = Count;
                break;
            case eItemKind.Hero:
                mi_GetCount = 1;
                break;
            case eItemKind.SoulStone:
                mi_GetCount = 1;
                m_ItemKindSetting.mi_SoulStoneFrame.sprite = EpicTales.s_Instance.getSoulStoneFrame(Count);
                break;
        }

        mt_Name.text = string.Format(Translation.GetStr(259), mi_GetCount);
    }

    public void SettingCell(ShopType GoodsKind, int Count)
    {
        mi_LockOpenGoodsCount = Count;
        m_NeedGoodsKind = GoodsKind;

        mg_Lock.SetActive(true);
        m_ItemKindSetting.gameObject.SetActive(false);

        mg_LockOpenGold.SetActive(false);
        mg_LockOpenGem.SetActive(false);

        // A kind other than gem or gold leaves both currency icons hidden.
        if (m_NeedGoodsKind == ShopType.Gem)
        {
            mg_LockOpenGem.SetActive(true);
        }
        else if (m_NeedGoodsKind == ShopType.Gold)
        {
            mg_LockOpenGold.SetActive(true);
        }

        mt_LockOpenCost.text = mi_LockOpenGoodsCount.ToString("n0");
    }

    public void Click()
    {
        if (mb_SoldOut)
        {
            return;
        }

        if (mg_Lock.activeSelf)
        {
            // Only the slot right after the open ones can be unlocked: with mi_OpenCount 3, slot 3
            // passes and slot 4 shows a notice.
            if (mi_Index > EpicTales.s_Instance.m_ProductionPort.mi_OpenCount)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(260));
                return;
            }
            UIManager.s_Instance.m_PortPopup.ClickLockOpen(mi_Index, m_NeedGoodsKind, mi_LockOpenGoodsCount);
            
        }
        else
        {
            UIManager.s_Instance.m_PortPopup.ClickBuyItem(mi_Index);
        }
    }
}
