/*
 * Shows the cells for newly opened functions in the lord level-up popup and, on a button press,
 * closes that popup and jumps to the menu that matches its openKind. LordLevelUpPopup calls
 * SettingTab after storing openKind, and each visible cell reads that same openKind through
 * UIManager.s_Instance.m_LordLevelUpPopup to pick its name and image. ClickDirectMove reads
 * openKind from the same shared popup, so both paths depend on SettingPopup having stored it
 * first. HidePopup closes only this panel when the popup was opened as LevelUp, and the whole
 * popup otherwise.
 */
using UnityEngine;

public class FuncOpenInfo : MonoBehaviour 
{
    /// <summary>
    /// Cells in display order, and SettingTab shows the first openNum of them. When openKind is
    /// Act1Stage8, two cells are used and each cell's iIdx picks which of the two functions it
    /// shows.
    /// </summary>
    public LordLevelUpRewardCell[] rewardCellList;


	/// <summary>
	/// Activates cells 0 to openNum-1 and hides the rest. With three cells and openNum 2, cells 0
	/// and 1 show and cell 2 is hidden. Shown cells get SettingCell(false), the function branch
	/// rather than the level numbers.
	/// </summary>
	public void SettingTab(int openNum)
	{
		// An openNum above the cell count only logs and returns, so every cell keeps whatever
		// state it had. An openNum of 0 passes this check and hides all cells.
		if (openNum > this.rewardCellList.Length)
		{
            DBG.Log("LordLevelUp Popup Func Index Oever");
			return;
		}

		for (int i = 0; i < this.rewardCellList.Length; i++)
		{
			if (openNum > i)
			{
				this.rewardCellList[i].gameObject.SetActive(true);
				this.rewardCellList[i].SettingCell(false);
			}
			else
				this.rewardCellList[i].gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// Hides only this panel. The whole popup is also closed unless it was opened as LevelUp, which
    /// covers both Func and the second stage of All.
    /// </summary>
    public void HidePopup()
    {
        this.gameObject.SetActive(false);

        if(UIManager.s_Instance.m_LordLevelUpPopup.myKind != LordLevelUpKind_E.LevelUp)
            UIManager.s_Instance.m_LordLevelUpPopup.HidePopup();
    }

    /// <summary>
    /// Closes the popup first, then opens the menu for the stored openKind. An openKind with no
    /// branch below, such as None, only closes the popup.
    /// </summary>
    public void ClickDirectMove()
    {
        // Goes through the popup's funcInfo reference and may close the whole LordLevelUpPopup.
        // Because openKind is read after this call, it must still hold its value once the popup is
        // hidden.
        UIManager.s_Instance.m_LordLevelUpPopup.funcInfo.HidePopup();

        if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage3)       // 팩토리
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
            UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
        }
        else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage4)  // 동료
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.CooperativeMenu);
            UIManager.s_Instance.m_CooperativeMenu.currentBtnNum = 0;
            UIManager.s_Instance.m_CooperativeMenu.SettingMenu();
        }
        else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage5)  // 사령관 보옥 (영입)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
            // The hero is selected only when the canvas exists and is active after ShowMenu.
            // Otherwise the menu stays open with no hero selected.
            if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf)
            {
                // Uses the first entry of mlst_BaseObj; the Act1Stage9 branch repeats this same
                // selection and submenu.
                HeroElement heroElement = EpicTales.s_Instance.mlst_BaseObj[0].heroElement;
                UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, heroElement);
                UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(HeroPlaceRightMenu_E.Solidarity);
            }
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage8)    // 식량
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
            if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf)
            {
                // Unlike the other hero branches, this looks up key 1 in baseObjDic and opens the
                // level-up view instead of a submenu.
                HeroElement heroElement = EpicTales.s_Instance.baseObjDic[1].heroElement;
                UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, heroElement);
                UIManager.s_Instance.m_HeroPlaceMenu.ClickLevelUp();
            }
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage9)    // 사령관 보옥 (특성)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
            if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf)
            {
                HeroElement heroElement = EpicTales.s_Instance.mlst_BaseObj[0].heroElement;
                UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, heroElement);
                UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(HeroPlaceRightMenu_E.Solidarity);
            }
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act1Stage12)    // 정예 스테이지
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);
            // currentKind is set before SettingMenu so the menu is built with the elite view. The
            // Act10Stage12 branch does the same with the hero view.
            UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.CurrentAdventureElite;
            UIManager.s_Instance.m_AdventureMenu.SettingMenu();
        }
        else if (UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage1)    // 골드 던전
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonLobbyMenu);
            UIManager.s_Instance.m_DungeonLobbyMenu.SettingMenu();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage3)    // 정예 던전
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonLobbyMenu);
            UIManager.s_Instance.m_DungeonLobbyMenu.SettingMenu();
            // SelectDungeon runs after SettingMenu so the lobby is built before index 1 is chosen.
            // Act3Stage12 selects index 2 the same way.
            UIManager.s_Instance.m_DungeonLobbyMenu.SelectDungeon(1);
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage6)    // 결투장
        {
            // Only opens the menu; no setup call follows.
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ArenaMenu);
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage10)   // 해양 도시
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
            UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
            // Each production branch that opens a section calls SettingMenu first, so the menu is
            // built before the section's Click method runs.
            UIManager.s_Instance.m_ProductionMenuManager.ClickTown();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act2Stage12)   // 항구 발전
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
            UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
            UIManager.s_Instance.m_ProductionMenuManager.ClickPort();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act3Stage6)    // 기사단
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.AllianceMenu);
            UIManager.s_Instance.m_AllianceMenu.SettingMenu();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act3Stage10)   // 마술 시설
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
            UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
            UIManager.s_Instance.m_ProductionMenuManager.ClickMagicSociety();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act3Stage12)   // 낮의 회랑?
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonLobbyMenu);
            UIManager.s_Instance.m_DungeonLobbyMenu.SettingMenu();
            UIManager.s_Instance.m_DungeonLobbyMenu.SelectDungeon(2);
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act4Stage3)   // 보옥 합성
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
            UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
            UIManager.s_Instance.m_ProductionMenuManager.ClickFusion();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act4Stage6)   // 사령관 기록
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroStoryMenu);
            UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act4Stage12)   // 채굴장
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
            UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
            UIManager.s_Instance.m_ProductionMenuManager.ClickMine();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act5Stage6)   // 심연
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.AbyssMenu);
            UIManager.s_Instance.m_AbyssMenu.SettingMenu();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act6Stage6)   // 강철 섬
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.GoldenIslandMenu);
            UIManager.s_Instance.m_GoldenIslandMenu.SettingMenu();
        }
        else if(UIManager.s_Instance.m_LordLevelUpPopup.openKind == eSystemOpenType.Act10Stage12)   // 영웅 스테이지
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);
            UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.CurrentAdventureHero;
            UIManager.s_Instance.m_AdventureMenu.SettingMenu();
        }
    }
}
