/*
 * Runs the title bar shown above a menu. setName shows the bar, picks a translated title and
 * help-button visibility for the given menu kind, and stores that kind. ClickHelp later passes the
 * stored kind to the help popup. ClickBack hides the current menu through UIManager unless
 * UIManager refuses. Awake sets the static s_Instance and OnDestroy clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBackBtnCanvas : MonoBehaviour
{
    public static MenuBackBtnCanvas s_Instance = null;

    public GameObject mg_Obj;
    public Text mt_MenuName;
    public GameObject mi_HelpBtn;

    /// <summary>
    /// Set by setName and passed to the help popup, so ClickHelp depends on setName having run
    /// first; before that it holds the enum default.
    /// </summary>
    private MENUNAME_E menuKind;

    void Awake()
    {
        s_Instance = this;
    }
    // ----------------------------------------------------------------------------------------------------------------
    void OnDestroy()
    {
        s_Instance = null;
    }

    void Update ()
    {
	
	}
    // ----------------------------------------------------------------------------------------------------------------
    //뒤로가기
    public void ClickBack()
    {
        // UIManager can refuse the back action, and then the current menu stays open.
        if (UIManager.s_Instance.DontClickMenuBack() == true)
            return;

        UIManager.s_Instance.NowMenuHide();
    }
    public void ClickHelp()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.HelpPopup, false);
        UIManager.s_Instance.m_HelpPopup.SettingPopup(menuKind);
    }

    public void Show(bool state)
    {
        mg_Obj.SetActive(state);
    }

    public void setName(MENUNAME_E MenuKind)
    {
        Show(true);

        // The placeholder title stays for kinds with no case, and for SoulTowerMenu, DungeonMenu
        // and WizardTowerMenu, whose cases set no title.
        string strName = "입력해주세요.";
        // The help button is hidden at the start of every call, so it never carries over from the
        // previous menu; only the hero story, arena, dungeon, dungeon lobby, abyss and golden
        // island cases turn it back on.
        mi_HelpBtn.SetActive(false);
        menuKind = MenuKind;

        switch (MenuKind)
        {
            case MENUNAME_E.SoulTowerMenu:

                break;

            // Several kinds share one title string: hero place, hero select and hero equip use 13,
            // the two abyss kinds use 10, and the three golden island kinds use 2200.
            case MENUNAME_E.HeroPlaceMenu:
            case MENUNAME_E.HeroSelectCanvas:
                strName = Translation.GetStr(13);
                break;
            case MENUNAME_E.HeroEquipMenu:
                strName = Translation.GetStr(13);
                break;
            case MENUNAME_E.InventoryMenu:
                strName = Translation.GetStr(14);
                break;
            case MENUNAME_E.HeroStoryMenu:
                mi_HelpBtn.SetActive(true);
                strName = Translation.GetStr(58);
                break;
            case MENUNAME_E.ArenaMenu:
                mi_HelpBtn.SetActive(true);
                strName = Translation.GetStr(9);
                break;
            case MENUNAME_E.DungeonMenu:
                mi_HelpBtn.SetActive(true);
                break;
            case MENUNAME_E.DungeonLobbyMenu:
                mi_HelpBtn.SetActive(true);
                strName = Translation.GetStr(8);
                break;
            case MENUNAME_E.CoinExchangeMenu:
                strName = Translation.GetStr(2);
                break;
            case MENUNAME_E.ProductionRequestMenu:
                strName = Translation.GetStr(16);
                break;
            case MENUNAME_E.MarchingMapMenu:
                strName = Translation.GetStr(7);
                break;
            case MENUNAME_E.ForgeMenu:
				strName = Translation.GetStr (485);
                break;
            case MENUNAME_E.LegendEquipMakeMenu:
				strName = Translation.GetStr (484); 
                break;
            case MENUNAME_E.WizardTowerMenu:
                break;
            case MENUNAME_E.AllianceMenu:
                strName = Translation.GetStr(6);
                break;
            case MENUNAME_E.CooperativeMenu:
                strName = Translation.GetStr(5);
                break;
            case MENUNAME_E.AdventureMenu:
                strName = Translation.GetStr(1);
                break;
            case MENUNAME_E.ShopMenu:
                strName = Translation.GetStr(3);
                break;
            case MENUNAME_E.AchievementMenu:
                strName = Translation.GetStr(15);
                break;
            case MENUNAME_E.MailMenu:
                strName = Translation.GetStr(17);
                break;
            case MENUNAME_E.ProductionMenu:
                strName = Translation.GetStr(4);
                break;
            case MENUNAME_E.AbyssMenu:
            case MENUNAME_E.AbyssReadyMenu:
                mi_HelpBtn.SetActive(true);
                strName = Translation.GetStr(10);
                break;
            case MENUNAME_E.WorldMapMenu:
                strName = Translation.GetStr(72);
                break;
            case MENUNAME_E.FusionMenu:
                strName = Translation.GetStr(273);
                break;
            case MENUNAME_E.GoldenIslandMenu:
            case MENUNAME_E.GoldenIslandSoloLeagueMenu:
            case MENUNAME_E.GoldenIslandGuildLeagueMenu:
                mi_HelpBtn.SetActive(true);
                strName = Translation.GetStr(2200);
                break;
        }

        // The title is written once, after the switch, so the placeholder shows for any kind that
        // did not set one.
        mt_MenuName.text = strName;
    }
}
