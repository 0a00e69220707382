/*
 * Lists the abyss tower steps in a reusable scroller, with one AbyssMonsterInfoCellInfo per listed
 * step, and shows an egg count read from coin exchange entry 4. SettingMenu is the entry point. It
 * rebuilds the list from the ABYSS element's ClearStep. When ClearStep is above the stage count,
 * it first asks the server to set ClearStep to the count and rebuilds after the reply. While the
 * menu is enabled the goods bar shows the Abyss kind, and it is switched back to BlackStone on
 * disable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Locus.NetMessage;

/// <summary>
/// Carries only the zero-based step index. Cells use it to look up the stage element and to compare
/// it with ClearStep.
/// </summary>
public class AbyssMonsterInfoCellInfo
{
    public int idx;
}

public class AbyssMenu : UIMenu
{
    public ReuseableScroller cellScroller;
    public Text abyssEggCnt;
    public Sprite[] abyssMonsterSpriteList;
    SubInfoTooltip toolTip;

    void OnEnable() {
        abyssEggCnt.text = EpicTales.s_Instance.coinExchangeDic[4].ExchangeCoin.ToString();

        GoodsCanvas.s_Instance.ChangeGoods(GoodsKind_E.Abyss);
        GoodsCanvas.s_Instance.RefreshMain();
    }

    void OnDisable()
    {
        // The canvas singleton can already be null when this menu is disabled, so it is checked
        // before the BlackStone goods are restored.
        if (GoodsCanvas.s_Instance != null)
        {
            GoodsCanvas.s_Instance.ChangeGoods(GoodsKind_E.BlackStone);
        }
    }

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.AbyssMenu);
    }

    /// <summary>
    /// The tooltip of the steps' reward items (and of the reward list over the menu), made once under this menu.
    /// </summary>
    public override void ShowTooltip()
    {
        // The tooltip is created on the first call only, and later calls reuse it.
        if (toolTip == null)
        {
            var prefab = EpicTales.s_Instance.ItemInfo;
            var go = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            toolTip = go.GetComponent<SubInfoTooltip>();
            // SetParent keeps the world transform, so the scale is reset to one afterwards to fit
            // this menu's space.
            toolTip.transform.SetParent(transform);
            toolTip.transform.localScale = Vector3.one;
        }

        toolTip.InitTooltip();
    }

    public void SettingMenu()
    {
        // A ClearStep above the stage count is sent to the server to be set to the count. When
        // offline in this case, the scroller is not rebuilt.
        if (EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].ClearStep
            > EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count) {

            if (NetworkMgr.IsConnected())
            {
                StartCoroutine(CoGMChangeAbyssClearStep());
            }
        }
        else {
            SettingAbyssScroll();
        }

        // Tutorial condition 46 is ended here if it is still active, whichever branch ran above.
        if (EpicTales.IsTutorial((EventCondition)46)) // 출동 A50
        {
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(46));
        }
    }

    IEnumerator CoGMChangeAbyssClearStep()
    {
        // The server answers with the new clear step as a 16-bit value, which is stored into
        // ClearStep before the list is rebuilt.
        Locus.NetMessage.Response<System.Int16> response =
            NetworkMgr.GameServer.SendOPREncrypted<System.Int16>("sendGMChangeAbyssClearStep",
            EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].ClearStep = response.Result;

            SettingAbyssScroll();
            // The egg count label is refreshed from the same exchange entry that OnEnable used.
            abyssEggCnt.text = EpicTales.s_Instance.coinExchangeDic[4].ExchangeCoin.ToString();
        }
        else if (response.ReturnCode == 102)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting("DBError.");
        }
        else
        {
            NetworkMgr.Instance.ProcessError(response);
            DBG.Log(response.ReturnCode);
        }
    }

    void SettingAbyssScroll()
    {
        // Clears the old cells so a rebuild never appends to the previous list.
        cellScroller.Clear();

        int abyssStep = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].ClearStep;

        // Once ClearStep reaches the last index, every stage is listed. Otherwise steps 0 through
        // ClearStep+1 are listed: the cleared steps, the current one and one locked step after it.
        // For example, with 30 stages and ClearStep 5 there are seven cells, indices 0 to 6.
        if (abyssStep >= EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count - 1) // 클리어 현황이 최대 스테이지 개수에 도달한 경우. 전체 리스트 출력.
        {
            for (int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count; ++i)
            {
                AbyssMonsterInfoCellInfo info = new AbyssMonsterInfoCellInfo();
                info.idx = i;
                cellScroller.Add(info);
            }
        }
        else
        {
            for (int i = 0; i <= abyssStep + 1; ++i)
            {
                AbyssMonsterInfoCellInfo info = new AbyssMonsterInfoCellInfo();
                info.idx = i;
                cellScroller.Add(info);
            }
        }

        // Focus goes one before ClearStep unless ClearStep is at least the stage count. With
        // ClearStep 5 the scroller focuses index 4.
        cellScroller.FocusIndex(abyssStep >= EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count ? abyssStep : abyssStep - 1);
    }

    public void ClickExchangeBtn()
    {
        UIManager.s_Instance.ShowMenu(MENUNAME_E.CoinExchangeMenu);
        // The exchange list is switched to PUZZLE_EGG_GOD after the menu is shown.
        UIManager.s_Instance.m_CoinExchangeMenu.ChangeCoinExchangeList(CoinExchange.PUZZLE_EGG_GOD);
    }

    public void ClickAllRewardList()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.AbyssRewardListPopup);
        UIManager.s_Instance.m_AbyssRewardListPopup.SettingPopup();
    }
}
