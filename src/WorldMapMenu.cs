/*
 * Prepares the world map menu. SettingMenu resets the saved menu info and may start a tutorial
 * dialogue. When asked, it also moves the background to the act the adventure menu last used. It
 * then refreshes all buttons through btnManager and finally shows a pending soul stone inventory
 * notice once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

public class WorldMapMenu : UIMenu
{
    public Transform mapTrans;

    // 배경 이미지가 순차적으로 Focus 될 List
    public float[ ] focusXList;

    public WorldMapBtnManager btnManager;

    int maxActCnt;

    void Awake()
    {
        // This must equal the maxActCnt in WorldMapBtnManager so that page positions line up.
        // Fewer than 5 entries give 0, and SetBGPos would then divide by zero.
        maxActCnt = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Count / 5;
    }

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.WorldMapMenu);
    }

    public void SettingMenu(bool bAdventure = false)
    {
        if(EpicTales.s_Instance != null)
        {
            EpicTales.s_Instance.m_SaveMenuInfo.Init();
        }


        if (EpicTales.IsTutorial((int)eTutorialStep.N모험))
        {
            // The dialogue starts only when the tutorial check passes and the current step is
            // exactly GoToAdventureMenu.
            if (EpicTales.m_tutoStep == (long)eTutorialStep.GoToAdventureMenu)
            {
                EpicTales.s_Instance.TutoDialogue(19);
            }
        }


        // With the default of false, the map keeps its current position.
        if (bAdventure)
        {
            SetBGPos();
        }

        btnManager.SettingBtns();

        // 영혼석 체크
        if (EpicTales.s_Instance != null)
        {
            if (EpicTales.s_Instance.m_bMaxSoulStoneInven)
            {
                // The flag is cleared before the popup opens, so each time the flag is set the
                // notice appears only once.
                EpicTales.s_Instance.m_bMaxSoulStoneInven = false;
                // 팝업 띄워줘야 함
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.SoulStoneInven);
            }
        }
    }

    // 막 위치 수정
    void SetBGPos()
    {
        // For example, a currentActNum of 17 with a maxActCnt of 15 gives 2, which selects
        // focusXList[0]. Results 0 to 14 fall into six groups, so focusXList needs six entries.
        // Any other result leaves the map where it was.
        switch (UIManager.s_Instance.m_AdventureMenu.currentActNum % maxActCnt)
        {
            case 0:
            case 1:
            case 2:
                mapTrans.localPosition = new Vector3(focusXList[0], 0f, 0f);
                break;

            case 3:
            case 4:
            case 5:
                mapTrans.localPosition = new Vector3(focusXList[1], 0f, 0f);
                break;

            case 6:
            case 7:
                mapTrans.localPosition = new Vector3(focusXList[2], 0f, 0f);
                break;

            case 8:
            case 9:
            case 10:
                mapTrans.localPosition = new Vector3(focusXList[3], 0f, 0f);
                break;

            case 11:
            case 12:
                mapTrans.localPosition = new Vector3(focusXList[4], 0f, 0f);
                break;

            case 13:
            case 14:
                mapTrans.localPosition = new Vector3(focusXList[5], 0f, 0f);
                break;
        }
    }
}
