/*
 * Draws one row of an auto-battle reward list from an AutoBattleRewardCellInfo. A row is either
 * numbered, with lord exp, gold and reward items, or an extra-reward row with items only. Item
 * slots come from the fixed itemList array: all are hidden first, then one slot per reward is
 * shown and filled. Animation progress lives in the shared AutoBattleRewardPopup.
 * bAnimEndList[myIdx] marks a row whose items have already played, so a redraw shows them at full
 * scale without animating. bMakingFlag stays true while a row's items are animating.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class AutoBattleRewardCell : MonoBehaviour
{
    public RewardItemInfo[] itemList;
    public GridLayoutGroup grid;
    public GameObject expObj;
    public Text expText;
    public GameObject lordGoldObj;
    public Text lordGoldText;
    public GameObject numObj;
    public LocalizedText numText;
    public GameObject addRewardObj;    

    AutoBattleRewardCellInfo myInfo;

    /// <summary>
    /// bAdd picks the layout. myInfo is kept because the coroutines read it across frames.
    /// </summary>
    public void OnVisible(AutoBattleRewardCellInfo info)
    {
        myInfo = info;
        if (info.bAdd == false)
        {
            SettingCell();
        }
        else
        {
            SettingAddRewardCell();
        }
    }

    void SettingCell()
    {
        addRewardObj.SetActive(false);
        numObj.SetActive(true);
        // The zero-based index is shown one-based, so myIdx 0 prints as 1 in string 412.
        numText.text = string.Format(Translation.GetStr(412), myInfo.myIdx + 1);
        ((Component)grid).transform.localPosition = new Vector3(((Component)grid).transform.localPosition.x, -17f, 0f);
        SetLordExpText();
        SetGoldText();
        AllOffItemList();
        SetItemList();
        if (UIManager.s_Instance.m_AutoBattleRewardPopup.bAnimEndList[myInfo.myIdx] == false)
        {
            StartCoroutine(StartRwardItemAnim());
        }
    }

    void SettingAddRewardCell()
    {
        addRewardObj.SetActive(true);
        numObj.SetActive(false);
        ((Component)grid).transform.localPosition = new Vector3(((Component)grid).transform.localPosition.x, 48f, 0f);
        expObj.SetActive(false);
        lordGoldObj.SetActive(false);
        AllOffItemList();
        SetAddItemList();
        if (UIManager.s_Instance.m_AutoBattleRewardPopup.bAnimEndList[myInfo.myIdx] == false)
        {
            StartCoroutine(StartRwardAddItemAnim());
        }
    }

    void SetLordExpText()
    {
        expObj.SetActive(true);
        expText.text = string.Format(Translation.GetStr(413), myInfo.lordExp);
    }

    void SetGoldText()
    {
        lordGoldObj.SetActive(true);
        // "n0" formats with group separators and no decimals; for example, 12345 becomes "12,345"
        // under an English culture.
        lordGoldText.text = string.Format(Translation.GetStr(414), myInfo.gold.ToString("n0"));
    }

    void AllOffItemList()
    {
        for (int i = 0; i < itemList.Length; i++)
        {
            ((Component)itemList[i]).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// itemList needs at least as many slots as there are rewards, or the indexing throws. Items in
    /// rows not yet played start at zero scale, and rows already marked played use full scale.
    /// </summary>
    void SetItemList()
    {
        for (int i = 0; i < myInfo.rewardItemList.Count; i++)
        {
            if (UIManager.s_Instance.m_AutoBattleRewardPopup.bAnimEndList[myInfo.myIdx])
            {
                ((Component)itemList[i]).gameObject.transform.localScale = Vector3.one;
            }
            else
            {
                ((Component)itemList[i]).gameObject.transform.localScale = Vector3.zero;
            }
            ((Component)itemList[i]).gameObject.SetActive(true);
            itemList[i].setRewardItem(myInfo.rewardItemList[i]);
        }
    }

    IEnumerator StartRwardItemAnim()
    {
        UIManager.s_Instance.m_AutoBattleRewardPopup.bMakingFlag = true;

        int idx = 0;
        while (idx < myInfo.rewardItemList.Count)
        {
            // Items already animating are skipped. Otherwise the loop starts one item and waits
            // frame by frame until its bAnimFlag clears, so the items play one after another.
            if (itemList[idx].bAnimFlag == false)
            {
                itemList[idx].StartAnimation();
                while (itemList[idx].bAnimFlag != false)
                {
                    yield return null;
                }
                
            }
            idx++;
        }

        // One more frame passes before the row is marked played and bMakingFlag is cleared.
        yield return null;
        UIManager.s_Instance.m_AutoBattleRewardPopup.bAnimEndList[myInfo.myIdx] = true;
        UIManager.s_Instance.m_AutoBattleRewardPopup.bMakingFlag = false;
    }

    /// <summary>
    /// Same as SetItemList but fed from addRewardItemList, which is used when bAdd is true.
    /// </summary>
    void SetAddItemList()
    {
        for (int i = 0; i < myInfo.addRewardItemList.Count; i++)
        {
            if (UIManager.s_Instance.m_AutoBattleRewardPopup.bAnimEndList[myInfo.myIdx])
            {
                ((Component)itemList[i]).gameObject.transform.localScale = Vector3.one;
            }
            else
            {
                ((Component)itemList[i]).gameObject.transform.localScale = Vector3.zero;
            }
            ((Component)itemList[i]).gameObject.SetActive(true);
            itemList[i].setRewardItem(myInfo.addRewardItemList[i]);
        }
    }

    IEnumerator StartRwardAddItemAnim()
    {
        UIManager.s_Instance.m_AutoBattleRewardPopup.bMakingFlag = true;

        int idx = 0;
        while (idx < myInfo.addRewardItemList.Count)
        {
            if (itemList[idx].bAnimFlag == false)
            {
                itemList[idx].StartAnimation();
                while (itemList[idx].bAnimFlag != false)
                {
                    yield return null;
                }

            }
            idx++;
        }

        yield return null;
        UIManager.s_Instance.m_AutoBattleRewardPopup.bAnimEndList[myInfo.myIdx] = true;
        UIManager.s_Instance.m_AutoBattleRewardPopup.bMakingFlag = false;
    }

}
