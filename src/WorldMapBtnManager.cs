/*
 * Refreshes the world map's buttons. SettingBtns first loads the saved page offset into actLevel.
 * It then scans the fifteen acts from that offset for the first one that still has an unplayed
 * stage and moves the selection frame, plus the notice badge when allowed, onto that act's cell.
 * Next it fills every act cell, and finally each main cell updates its lock. WorldMapActCell reads
 * actLevel back, so GetActLevel must run before the cells are filled.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

public class WorldMapBtnManager : MonoBehaviour
{
    public WorldMapMainCell[] mainCellList;

    public WorldMapActCell[] actCellList;
    public GameObject actNotiObj;
    public GameObject selectFrameObj;
    [HideInInspector]
    public int actLevel = 0;

    int maxActCnt;

    void Awake()
    {
        // Integer division: 17 entries give 3. The table needs at least 5 entries, or the later
        // modulo by maxActCnt divides by zero.
        maxActCnt = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Count / 5;
    }

    public void SettingBtns()
    {
        // 현재 레벨 설정
        GetActLevel();

        // 사냥터 설정
        SetActCells();

        // 메인 버튼
        SetMainCellList();
    }

    // 메인 버튼
    void SetMainCellList()
    {
        for (int i = 0; i < mainCellList.Length; i++)
        {
            mainCellList[i].SettingCell();
        }
    }

    void GetActLevel()
    {
        // Without the RootSingleTone instance the offset goes back to 0. With it but no saved key,
        // actLevel keeps its current value.
        if(RootSingleTone.s_Instance != null)
        {
            if(PlayerPrefsMgr.HasKey("ActLevel"))
            {
                actLevel = PlayerPrefsMgr.LoadValueInt("ActLevel", 0);
            }
        }
        else
        {
            actLevel = 0;
        }
    }

    // 막 설정
    void SetActCells()
    {
        if(EpicTales.s_Instance == null)
        {
            return;
        }
        // 소팅하고 그것 중에서 진행 중인 최대치의 인덱스를 찾는다.
        List<int> keys = new List<int>(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Keys);
        keys.Sort();

        // 진행 중인 최고 막의 인덱스를 찾는다.
        int ingIdx = -1;



        // Needs at least actLevel + 15 keys, or the indexer throws. For example, an actLevel of 0
        // checks keys[0] through keys[14].
        for (int i = actLevel; i < actLevel + 15; i++)
        {
            List<StageElement> datas = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[keys[i]].stageElement;

            // 막의 각 스테이지에 들어가서 클리어한 값을 갖는다.
            // 만약 0(미클리어)면 ingIdx 값을 i로 하고 종료
            bool bIngVal = false;
            int stageIdx = 0;
            for (int j = 0; j < datas.Count; j++)
            {
                // A stage counts as in progress only if it reports NotClear and its ClearCount is
                // 0.
                if (EpicTales.s_Instance.GetAdventureClear(keys[i], datas[j].StageNum) == eAdventureClear.NotClear && datas[j].ClearCount == 0)
                {
                    bIngVal = true;
                    stageIdx = j;
                    break;
                }
            }

            // ingIdx stays -1 when none of the fifteen acts has such a stage. In C#, -1 %
            // maxActCnt is -1, so no cell matches and both markers stay hidden.
            if (bIngVal)
            {
                ingIdx = i;
                break;
            }
        }

        // Both markers are hidden first and only reparented onto the matching cell below, so a
        // position left over from the last refresh never shows.
        selectFrameObj.SetActive(false);
        actNotiObj.SetActive(false);

        for (int i = 0; i < actCellList.Length; i++)
        {
            // ingIdx가 현재 보이는 페이지의 막 번호이면 ing = true
            if (ingIdx % maxActCnt == i)
            {
                selectFrameObj.SetActive(true);
                selectFrameObj.transform.SetParent(actCellList[i].transform);
                selectFrameObj.transform.localScale = Vector3.one;
                selectFrameObj.transform.localPosition = new Vector3(-194f, 1f, 0f);

                // 앞, 끝 막은 빼줌
                if (ingIdx > 0 && ingIdx < maxActCnt - 1 && EpicTales.IsTutorial(ingIdx % maxActCnt + 24))
                {
                    actNotiObj.SetActive(true);
                    actNotiObj.transform.SetParent(actCellList[i].transform);
                    actNotiObj.transform.localScale = Vector3.one;
                    actNotiObj.transform.localPosition = new Vector3(122f, 22f, 0f);
                }

                // The frame stays parented but is hidden from cell 14 onward, where act cells are
                // drawn locked anyway.
                if (i >= 14) // 14
                {
                    selectFrameObj.SetActive(false);
                }
                
                actCellList[i].SettingCell(i, true);
            }
            else
            {
                actCellList[i].SettingCell(i, false);
            }
        }
    }

    public void ClickHeroStory()
    {
        // Each feature button checks one normal adventure stage. If that stage is not cleared, it
        // shows the notice formatted with two fixed numbers and stops.
        // WorldMapMainCell.SettingCell uses the same pairs to draw the locks, so change both
        // places together.
        if(!EpicTales.s_Instance.GetNormalAdventureClear(1004, 100400 + 6))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 4, 6));
            return;
        }

        UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroStoryMenu);
        UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();
    }

    public void ClickHeroMatch()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100200 + 6))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 6));
            return;
        }

        UIManager.s_Instance.ShowMenu(MENUNAME_E.ArenaMenu);
    }

    public void ClickDungeon()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100200 + 1))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 1));
            return;
        }

        UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonLobbyMenu);
        UIManager.s_Instance.m_DungeonLobbyMenu.SettingMenu();
    }

    public void ClickAbyssMenu()
    {
        if(!EpicTales.s_Instance.GetNormalAdventureClear(1005, 100500 + 6))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 5, 6));
            return;
        }

        UIManager.s_Instance.ShowMenu(MENUNAME_E.AbyssMenu);
        UIManager.s_Instance.m_AbyssMenu.SettingMenu();
    }

    public void ClickSealBtn()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
        UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(119));
    }

    public void ClickGoldenIslandBtn()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear(1006, 100600 + 6))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 6, 6));
            return;
        }

        UIManager.s_Instance.ShowMenu(MENUNAME_E.GoldenIslandMenu);
        UIManager.s_Instance.m_GoldenIslandMenu.SettingMenu();
    }
}
