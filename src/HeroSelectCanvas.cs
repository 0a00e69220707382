/*
 * Builds and shows a scrollable hero picker. Each time the menu is enabled, SettingMenu restores
 * the tab and preset hero ID kept on UIManager, then a FilterBtn overload clears the
 * ReuseableScroller and refills it with SoulTowerCellInfo entries in three sections: owned heroes,
 * unowned heroes with soul stones, and unowned heroes without. Each section is led by a header
 * cell paired with a hidden cell. The selected ID travels through
 * UIManager.mi_SelectHeroCanvasVnum: FilterBtn reads it to choose the focused cell, and
 * SettingMenu clears it afterwards. Sort buttons call back into FilterBtn, which ends in
 * CheckSortBtn, and picking a hero hands off to HeroPlaceMenu or HeroEquipMenu.
 */
using UnityEngine;
using System;

using Locus.NetMessage;


using UnityEngine.UI;

/// <summary>
/// 소울 타워
/// 영웅 선택 UI
/// </summary>



public class HeroSelectCanvas : UIMenu
{
    public GameObject mg_Back;

    public Transform mt_CreateSoulTowerCellGrid; // <- Content, (Reuseable == Content.parent)

    public Text mt_SelectFilter;

    /// <summary>
    /// One object per tab, indexed by the integer value of HeroSelectTabKind_e; only the one at the
    /// current tab's index is left active.
    /// </summary>
    public GameObject[] mg_HeroBtnTab;

    /// <summary>
    /// Battle-position sort buttons; element 0 is the fallback, lit only when no other element's
    /// index equals m_HeroSort.
    /// </summary>
    public HeroSelectSortBtn[] m_SoulTowerSortBtn;
    /// <summary>
    /// Race sort buttons, handled the same way against m_HeroRaceSort.
    /// </summary>
    public HeroSelectSortBtn[] m_RaceSortBtn;

    IntHeroElementDic m_IntHeroElementDic;
    HeroElement m_SelectHeroElement;
    /// <summary>
    /// Hero ID used to pick the focused cell; copied from UIManager at the start of each FilterBtn
    /// and possibly reduced by 2000 there.
    /// </summary>
    int mi_SelectHeroVnum;

    /// <summary>
    /// Last filter passed to each FilterBtn overload; CheckSortBtn reads both, and SettingMenu
    /// reuses m_HeroSort on the next enable.
    /// </summary>
    eBattlePosition m_HeroSort;
    eHeroRace m_HeroRaceSort;
    ReuseableScroller m_reuseableScroller;

    int mi_SelectIndex;

    /// <summary>
    /// Current tab, mirrored on UIManager.m_SelectHeroCanvasTab so it survives the menu being
    /// hidden and shown again.
    /// </summary>
    HeroSelectTabKind_e m_SelectTab;

    void Start()
    {
    }

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.HeroSelectCanvas);
    }

    void SortBaseObjGrade()
    {
        EpicTales.s_Instance.setGradeSortBaseObjList();
    }

    /// <summary>
    /// Runs on every enable, so the list is rebuilt from current hero data each time the menu
    /// appears.
    /// </summary>
    public void OnEnable()
    {
        SettingMenu();
    }

    void OnDisable()
    {
        EpicTales.s_Instance.m_SaveMenuInfo.Init();
    }

    public void SettingMenu()
    {
        // In the hero tutorial the preset ID 2001 is written before the list is built, so if an
        // owned hero with ID 1 passes the filter, FilterBtn strips the 2000 and focuses that hero.
        if( EpicTales.IsTutorial(eTutoLear.hero) ) {
            UIManager.s_Instance.mi_SelectHeroCanvasVnum = 2001;
        }

        if( EpicTales.IsTutorial(eTutoLear.hero) && EpicTales.m_tutoStep == 6 ) {
            EpicTales.s_Instance.TutoDialogue(16);
        }

        if (m_IntHeroElementDic == null)
            m_IntHeroElementDic = EpicTales.s_Instance.m_protoDataMgr.heroElementDic;

        // Fetched once from the grid's parent and reused on later enables.
        if(m_reuseableScroller == null)
        {
            m_reuseableScroller = mt_CreateSoulTowerCellGrid.parent.GetComponent<ReuseableScroller>();
        }

        // Called before FilterBtn, which walks mlst_BaseObj in its stored order, so cells within
        // each section follow that order.
        SortBaseObjGrade();

        // Restores the tab chosen last time, since ClickBtnTabSelect writes it to UIManager.
        m_SelectTab = UIManager.s_Instance.m_SelectHeroCanvasTab;


        if (m_SelectTab == HeroSelectTabKind_e.Grade)
        {
            mt_SelectFilter.text = Translation.GetStr(503);
        }
        else if (m_SelectTab == HeroSelectTabKind_e.Race)
        {
            mt_SelectFilter.text = Translation.GetStr(502);
        }


        // Only the tab object whose index equals the tab's enum value stays active.
        for (int i = 0; i < mg_HeroBtnTab.Length; i++)
        {
            if (i == (int)m_SelectTab)
            {
                mg_HeroBtnTab[i].SetActive(true);
            }
            else
            {
                mg_HeroBtnTab[i].SetActive(false);
            }
        }

        // Rebuilds with the battle-position overload and the stored m_HeroSort, whichever tab is
        // current.
        FilterBtn(m_HeroSort);

        // Cleared only after FilterBtn has read it, so a preset ID affects just this one rebuild.
        UIManager.s_Instance.mi_SelectHeroCanvasVnum = 0;
    }

    /// <summary>
    /// The index is passed straight to the scroller and counts the header and hidden filler cells,
    /// not only hero cells.
    /// </summary>
    public void FocusSetting(int FocusIndex)
    {
        m_reuseableScroller.FocusIndex(FocusIndex);
    }


    public void SelectHero( bool ishave, HeroElement he )
    {
        // Recorded both here and on UIManager so the next rebuild of this list focuses the same
        // hero.
        UIManager.s_Instance.mi_SelectHeroCanvasVnum = mi_SelectHeroVnum = he.heroID;
        m_SelectHeroElement = he;

        UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroPlaceMenu);
        UIManager.s_Instance.m_HeroPlaceMenu.mi_SelectHeroVnum = m_SelectHeroElement.heroID;
        UIManager.s_Instance.m_HeroPlaceMenu.ChoicHero(m_SelectHeroElement.heroID);


        // 영혼의 탑에 있다가 장착 할 수 도 잇으니까 장착 메뉴가 올라와 있다면
        // 사라짐.
        if(UIManager.s_Instance.m_HeroEquipMenu != null && UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf == true )
        {
            UIManager.s_Instance.m_HeroEquipMenu.HideMenu();
        }

        // Hides this menu last, after HeroPlaceMenu has been opened on the chosen hero.
        Hide();
    }

    public void SelectEquip( bool ishave, HeroElement he, int EquipSlot )
    {
        UIManager.s_Instance.mi_SelectHeroCanvasVnum = mi_SelectHeroVnum = he.heroID;
        m_SelectHeroElement = he;

        // Hidden before the equip menu is opened, unlike SelectHero, which hides at the end.
        Hide();

        BaseObj baseObj = null;

        // IDs above 2000 are looked up with 2000 subtracted, so 2005 uses key 5; IDs of 2000 or
        // less are used as they are.
        if (m_SelectHeroElement.heroID > 2000)
            baseObj = EpicTales.s_Instance.baseObjDic[m_SelectHeroElement.heroID - 2000];
        else
            baseObj = EpicTales.s_Instance.baseObjDic[m_SelectHeroElement.heroID];

        UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroEquipMenu);
        // HeroPlaceMenu is set up and given the hero before HeroEquipMenu receives the BaseObj and
        // slot, and the right panel is switched to hero info last.
        UIManager.s_Instance.m_HeroPlaceMenu.mi_SelectHeroVnum = m_SelectHeroElement.heroID;
        UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu(false, 0);
        UIManager.s_Instance.m_HeroPlaceMenu.ChoicHero(m_SelectHeroElement.heroID);

        UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(baseObj, EquipSlot);
        UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(HeroPlaceRightMenu_E.HeroInfo);
    }

    // 버튼 클릭
    public void ClickBtnTabSelect()
    {
        // Race switches to Grade and Grade to Race; any other tab value also becomes Grade.
        m_SelectTab = (m_SelectTab == HeroSelectTabKind_e.Grade) ? HeroSelectTabKind_e.Race : HeroSelectTabKind_e.Grade;

        // Stored so SettingMenu reopens on this tab next time.
        UIManager.s_Instance.m_SelectHeroCanvasTab = m_SelectTab;

        if (m_SelectTab == HeroSelectTabKind_e.Grade)
        {
            mt_SelectFilter.text = Translation.GetStr(503);
            // Switching tabs resets the new tab's filter to None rather than keeping an earlier
            // choice.
            FilterBtn( eBattlePosition.None );
        }
        else if (m_SelectTab == HeroSelectTabKind_e.Race)
        {
            mt_SelectFilter.text = Translation.GetStr(502);
            FilterBtn(eHeroRace.None);
        }


        for (int i = 0; i < mg_HeroBtnTab.Length; i++)
        {
            if (i == (int)m_SelectTab)
            {
                mg_HeroBtnTab[i].SetActive(true);
            }
            else
            {
                mg_HeroBtnTab[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Clears the scroller and refills it with only heroes whose race equals hs, or all heroes when
    /// hs is None, then focuses the preset hero and updates the sort buttons.
    /// </summary>
    public void FilterBtn(eHeroRace hs)
    {
        m_HeroRaceSort = hs;

        int Index = 0;
        int FocusIndex = 0;

        // Reads the shared preset ID that SettingMenu or a selection left on UIManager.
        mi_SelectHeroVnum = UIManager.s_Instance.mi_SelectHeroCanvasVnum;

        // Cleared first so cell indexes restart at 0 and match the scroller's positions.
        m_reuseableScroller.Clear();

        // 더미가 0과 1번 데이터로 들어간다.
        SoulTowerCellInfo nullCell = new SoulTowerCellInfo();
        // The owned section's header and its hidden partner occupy 0 and 1, so the first hero
        // always lands at index 2.
        nullCell.mi_Index = Index;
        nullCell.m_CellStyle = HeroPlaceHeroSelectCell_E.WakeUpTab;
        nullCell.mb_isSelect = false;
        nullCell.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell);
        Index++;

        SoulTowerCellInfo nullCell2 = new SoulTowerCellInfo();
        nullCell2.mi_Index = Index;
        nullCell2.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
        nullCell2.mb_isSelect = false;
        nullCell2.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell2);
        Index++;

        // The pre-scan decides whether the preset ID minus 2000 names an owned hero that passes
        // this filter; only then does the owned section match on the reduced ID. For example,
        // preset 2001 with a visible owned hero 1 sets the flag, while preset 5 does not.
        bool b_IsFirstSelect = false;

        // 먼저 초기화를 자신이 선택한 등급인 몬스터로 맞춰준다.
        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade <= 0) continue; // 보유 중인 것만

            // Race is looked up in heroElementDic by the object's m_iVnum, while focus matching
            // below uses heroElement.heroID.
            if (hs != eHeroRace.None && EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].heroRace != hs)
                continue; //정렬이 None이 아니고, 몬스터 그레이들이 None이 다를 경우는 패스

            if (mi_SelectHeroVnum - 2000 == EpicTales.s_Instance.mlst_BaseObj[i].heroElement.heroID) b_IsFirstSelect = true;
        }

        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade <= 0) continue; // 보유 중인 것만

            if (hs != eHeroRace.None && EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].heroRace != hs)
                continue; //정렬이 None이 아니고, 몬스터 그레이들이 None이 다를 경우는 패스

            SoulTowerCellInfo stci_Info = new SoulTowerCellInfo();
            stci_Info.mi_Index = Index;
            stci_Info.m_BaseObj = EpicTales.s_Instance.mlst_BaseObj[i];

            // Without the flag, the owned section matches on the ID as stored.
            if (!b_IsFirstSelect)
            {
                if (stci_Info.m_BaseObj.heroElement.heroID == mi_SelectHeroVnum)
                {
                    FocusIndex = Index;
                }
            }
            else
            {
                if (stci_Info.m_BaseObj.heroElement.heroID == mi_SelectHeroVnum - 2000)
                {
                    FocusIndex = Index;

                    // The reduced ID is written back here and to UIManager, so the later sections
                    // compare against it too.
                    mi_SelectHeroVnum -= 2000;
                    UIManager.s_Instance.mi_SelectHeroCanvasVnum = mi_SelectHeroVnum;
                }
            }


            if (stci_Info.m_BaseObj.m_iGrade > 0)
            {
                stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.Have;
            }
            else
            {
                stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.Avatar;
            }

            stci_Info.mb_FirstSelect = false;

            m_reuseableScroller.Add(stci_Info);
            Index++;
        }

        // 끝에 후킹
        if (Index % 2 != 0)
        {
            // Pads the owned section to an even count so the next header lands on an even index.
            // With three owned heroes at 2 to 4, Index is 5, a Hide cell takes 5, NoWakeUpTab goes
            // to 6, its Hide partner to 7, and the next section starts at 8.
            SoulTowerCellInfo nullCell3 = new SoulTowerCellInfo();
            nullCell3.mi_Index = Index;
            nullCell3.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
            nullCell3.mb_isSelect = false;
            nullCell3.mb_FirstSelect = false;

            m_reuseableScroller.Add(nullCell3);
            Index++;
        }

        // Header of the second section, followed by its hidden partner.
        SoulTowerCellInfo nullCell4 = new SoulTowerCellInfo();
        nullCell4.mi_Index = Index;
        nullCell4.m_CellStyle = HeroPlaceHeroSelectCell_E.NoWakeUpTab;
        nullCell4.mb_isSelect = false;
        nullCell4.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell4);
        Index++;



        SoulTowerCellInfo nullCell5 = new SoulTowerCellInfo();
        nullCell5.mi_Index = Index;
        nullCell5.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
        nullCell5.mb_isSelect = false;
        nullCell5.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell5);
        Index++;

        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            // Together with the next check, this keeps only heroes with grade 0 or less and a soul
            // stone count above 0.
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade <= 0
                && EpicTales.s_Instance.mlst_BaseObj[i].m_iSoulStone <= 0) continue;
            // 0보다 크면 보유중인것
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade > 0) continue;

            if (hs != eHeroRace.None && EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].heroRace != hs)
                continue; //정렬이 None이 아니고, 몬스터 그레이들이 None이 다를 경우는 패스

            SoulTowerCellInfo stci_Info = new SoulTowerCellInfo();
            stci_Info.mi_Index = Index;
            stci_Info.m_BaseObj = EpicTales.s_Instance.mlst_BaseObj[i];

            // Matches the possibly reduced ID; if several cells match, the last one wins.
            if (stci_Info.m_BaseObj.heroElement.heroID == mi_SelectHeroVnum)
            {
                FocusIndex = Index;
            }

            if (stci_Info.m_BaseObj.m_iGrade > 0)
            {
                stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.Have;
            }
            else
            {
                stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.Avatar;
            }

            stci_Info.mb_FirstSelect = false;

            m_reuseableScroller.Add(stci_Info);
            Index++;
        }

        // 끝에 후킹
        if (Index % 2 != 0)
        {
            // Same even-count padding before the last section's header.
            SoulTowerCellInfo nullCell3 = new SoulTowerCellInfo();
            nullCell3.mi_Index = Index;
            nullCell3.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
            nullCell3.mb_isSelect = false;
            nullCell3.mb_FirstSelect = false;

            m_reuseableScroller.Add(nullCell3);
            Index++;
        }



        SoulTowerCellInfo nullCell6 = new SoulTowerCellInfo();
        nullCell6.mi_Index = Index;
        // Header of the last section; nothing follows that section, so it gets no padding.
        nullCell6.m_CellStyle = HeroPlaceHeroSelectCell_E.NoHaveTab;
        nullCell6.mb_isSelect = false;
        nullCell6.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell6);
        Index++;



        SoulTowerCellInfo nullCell7 = new SoulTowerCellInfo();
        nullCell7.mi_Index = Index;
        nullCell7.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
        nullCell7.mb_isSelect = false;
        nullCell7.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell7);
        Index++;

        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            // Keeps only heroes with grade 0 or less and no soul stones; these always get the
            // NotHave style.
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade > 0) continue;
            // 보유하고 있는 몬스터는 패스
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iSoulStone > 0) continue;
            // 미보유 중이지만 조각이 없음

            if (hs != eHeroRace.None && EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].heroRace != hs)
                continue; //정렬이 None이 아니고, 몬스터 그레이들이 None이 다를 경우는 패스


            SoulTowerCellInfo stci_Info = new SoulTowerCellInfo();
            stci_Info.mi_Index = Index;

            stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.NotHave;

            stci_Info.m_BaseObj = EpicTales.s_Instance.mlst_BaseObj[i];
            stci_Info.mb_FirstSelect = false;
            stci_Info.mb_isSelect = false;

            if (stci_Info.m_BaseObj.heroElement.heroID == mi_SelectHeroVnum)
            {
                FocusIndex = Index;
            }

            m_reuseableScroller.Add(stci_Info);
            Index++;
        }

        // Focuses the last matching cell, or index 0 (the first header) when nothing matched, then
        // refreshes the sort buttons for this filter.
        m_reuseableScroller.FocusIndex(FocusIndex);
        CheckSortBtn();
    }

    /// <summary>
    /// Same build as the race overload, but it filters on heroElement.battlePosition and stores hs
    /// in m_HeroSort, leaving m_HeroRaceSort unchanged.
    /// </summary>
    public void FilterBtn(eBattlePosition hs)
    {
        m_HeroSort = hs;

        int Index = 0;
        int FocusIndex = 0;

        // Same shared preset ID as in the race overload.
        mi_SelectHeroVnum = UIManager.s_Instance.mi_SelectHeroCanvasVnum;

        m_reuseableScroller.Clear();

        // 더미가 0과 1번 데이터로 들어간다.
        SoulTowerCellInfo nullCell = new SoulTowerCellInfo();
        // Header at 0 and hidden cell at 1, so hero cells start at 2.
        nullCell.mi_Index = Index;
        nullCell.m_CellStyle = HeroPlaceHeroSelectCell_E.WakeUpTab;
        nullCell.mb_isSelect = false;
        nullCell.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell);
        Index++;

        SoulTowerCellInfo nullCell2 = new SoulTowerCellInfo();
        nullCell2.mi_Index = Index;
        nullCell2.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
        nullCell2.mb_isSelect = false;
        nullCell2.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell2);
        Index++;
        bool b_IsFirstSelect = false;

        // 먼저 초기화를 자신이 선택한 등급인 몬스터로 맞춰준다.
        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            // The pre-scan sets the flag only when an owned, visible hero's ID equals the preset
            // minus 2000.
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade <= 0) continue; // 보유 중인 것만

            if (hs != eBattlePosition.None && EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].battlePosition != hs)
                continue; //정렬이 None이 아니고, 몬스터 그레이들이 None이 다를 경우는 패스

            if (mi_SelectHeroVnum - 2000 == EpicTales.s_Instance.mlst_BaseObj[i].heroElement.heroID) b_IsFirstSelect = true;
        }

        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade <= 0) continue; // 보유 중인 것만

            if (hs != eBattlePosition.None && EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].battlePosition != hs)
                continue; //정렬이 None이 아니고, 몬스터 그레이들이 None이 다를 경우는 패스

            SoulTowerCellInfo stci_Info = new SoulTowerCellInfo();
            stci_Info.mi_Index = Index;
            stci_Info.m_BaseObj = EpicTales.s_Instance.mlst_BaseObj[i];

            if (!b_IsFirstSelect)
            {
                if (stci_Info.m_BaseObj.heroElement.heroID == mi_SelectHeroVnum)
                {
                    FocusIndex = Index;
                }
            }
            else
            {
                if (stci_Info.m_BaseObj.heroElement.heroID == mi_SelectHeroVnum - 2000)
                {
                    FocusIndex = Index;

                    // Writing the reduced ID back makes it persist for the rest of this build and
                    // for later rebuilds.
                    mi_SelectHeroVnum -= 2000;
                    UIManager.s_Instance.mi_SelectHeroCanvasVnum = mi_SelectHeroVnum;
                }
            }


            if (stci_Info.m_BaseObj.m_iGrade > 0)
            {
                stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.Have;
            }
            else
            {
                stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.Avatar;
            }

            stci_Info.mb_FirstSelect = false;

            m_reuseableScroller.Add(stci_Info);
            Index++;
        }

        // 끝에 후킹
        if (Index % 2 != 0)
        {
            // Keeps the NoWakeUpTab header on an even index.
            SoulTowerCellInfo nullCell3 = new SoulTowerCellInfo();
            nullCell3.mi_Index = Index;
            nullCell3.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
            nullCell3.mb_isSelect = false;
            nullCell3.mb_FirstSelect = false;

            m_reuseableScroller.Add(nullCell3);
            Index++;
        }

        SoulTowerCellInfo nullCell4 = new SoulTowerCellInfo();
        nullCell4.mi_Index = Index;
        nullCell4.m_CellStyle = HeroPlaceHeroSelectCell_E.NoWakeUpTab;
        nullCell4.mb_isSelect = false;
        nullCell4.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell4);
        Index++;



        SoulTowerCellInfo nullCell5 = new SoulTowerCellInfo();
        nullCell5.mi_Index = Index;
        nullCell5.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
        nullCell5.mb_isSelect = false;
        nullCell5.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell5);
        Index++;

        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            // Keeps unowned heroes that have soul stones.
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade <= 0
                && EpicTales.s_Instance.mlst_BaseObj[i].m_iSoulStone <= 0) continue;
            // 0보다 크면 보유중인것
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade > 0) continue;

            if (hs != eBattlePosition.None && EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].battlePosition != hs)
                continue; //정렬이 None이 아니고, 몬스터 그레이들이 None이 다를 경우는 패스

            SoulTowerCellInfo stci_Info = new SoulTowerCellInfo();
            stci_Info.mi_Index = Index;
            stci_Info.m_BaseObj = EpicTales.s_Instance.mlst_BaseObj[i];

            // Last match wins, as in the owned section.
            if (stci_Info.m_BaseObj.heroElement.heroID == mi_SelectHeroVnum)
            {
                FocusIndex = Index;
            }

            if (stci_Info.m_BaseObj.m_iGrade > 0)
            {
                stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.Have;
            }
            else
            {
                stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.Avatar;
            }

            stci_Info.mb_FirstSelect = false;

            m_reuseableScroller.Add(stci_Info);
            Index++;
        }

        // 끝에 후킹
        if (Index % 2 != 0)
        {
            // Keeps the NoHaveTab header on an even index.
            SoulTowerCellInfo nullCell3 = new SoulTowerCellInfo();
            nullCell3.mi_Index = Index;
            nullCell3.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
            nullCell3.mb_isSelect = false;
            nullCell3.mb_FirstSelect = false;

            m_reuseableScroller.Add(nullCell3);
            Index++;
        }



        SoulTowerCellInfo nullCell6 = new SoulTowerCellInfo();
        nullCell6.mi_Index = Index;
        nullCell6.m_CellStyle = HeroPlaceHeroSelectCell_E.NoHaveTab;
        nullCell6.mb_isSelect = false;
        nullCell6.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell6);
        Index++;



        SoulTowerCellInfo nullCell7 = new SoulTowerCellInfo();
        nullCell7.mi_Index = Index;
        nullCell7.m_CellStyle = HeroPlaceHeroSelectCell_E.Hide;
        nullCell7.mb_isSelect = false;
        nullCell7.mb_FirstSelect = false;

        m_reuseableScroller.Add(nullCell7);
        Index++;

        // Last section: heroes with grade 0 or less and no soul stones.
        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            // 보유하고 있는 몬스터는 패스
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade > 0) continue;

            // 미보유 중이면서 조각이 없는 것만
            if (EpicTales.s_Instance.mlst_BaseObj[i].m_iSoulStone > 0) continue;

            if (hs != eBattlePosition.None && EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].battlePosition != hs)
                continue; //정렬이 None이 아니고, 몬스터 그레이들이 None이 다를 경우는 패스

            SoulTowerCellInfo stci_Info = new SoulTowerCellInfo();
            stci_Info.mi_Index = Index;

            stci_Info.m_CellStyle = HeroPlaceHeroSelectCell_E.NotHave;

            stci_Info.m_BaseObj = EpicTales.s_Instance.mlst_BaseObj[i];
            stci_Info.mb_FirstSelect = false;
            stci_Info.mb_isSelect = false;

            if(stci_Info.m_BaseObj.heroElement.heroID == mi_SelectHeroVnum )
            {
                FocusIndex = Index;
            }

            m_reuseableScroller.Add(stci_Info);
            Index++;
        }

        // Falls back to index 0 when no cell matched.
        m_reuseableScroller.FocusIndex(FocusIndex);
        CheckSortBtn();
    }

   
    

    /// <summary>
    /// Lights the button whose array index equals the current tab's stored filter value and
    /// unlights the rest. Index 0 is skipped by the loop and lit only when nothing else matched,
    /// for example when the value is 0 or at least the array length.
    /// </summary>
    private void CheckSortBtn()
    {
        bool IsSelect = false;

        // The Grade tab shows battle-position buttons against m_HeroSort; for a tab that is
        // neither Grade nor Race, nothing changes.
        if (m_SelectTab == HeroSelectTabKind_e.Grade)
        {

            for (int i = 1; i < m_SoulTowerSortBtn.Length; i++)
            {
                if (i == (int)m_HeroSort)
                {
                    IsSelect = true;

                    m_SoulTowerSortBtn[i].setSelect(true);
                }
                else
                {
                    m_SoulTowerSortBtn[i].setSelect(false);
                }
            }

            if (!IsSelect)
            {
                m_SoulTowerSortBtn[0].setSelect(true);
            }
            else
            {
                m_SoulTowerSortBtn[0].setSelect(false);
            }

        }
        else if (m_SelectTab == HeroSelectTabKind_e.Race)
        {
            // The Race tab does the same with the race buttons and m_HeroRaceSort.
            for (int i = 1; i < m_RaceSortBtn.Length; i++)
            {
                if (i == (int)m_HeroRaceSort)
                {
                    IsSelect = true;

                    m_RaceSortBtn[i].setSelect(true);
                }
                else
                {
                    m_RaceSortBtn[i].setSelect(false);
                }
            }

            if (!IsSelect)
            {
                m_RaceSortBtn[0].setSelect(true);
            }
            else
            {
                m_RaceSortBtn[0].setSelect(false);
            }
        }
    }
}
