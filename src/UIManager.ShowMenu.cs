/*
 * Opens one sub-menu of the main menu screen and keeps the navigation state around it. Every call
 * first hides the main menu button canvases and the character list and stops the victory sound.
 * Asking again for the menu already recorded in m_isShowMenu only closes the newest popup and
 * returns. Any other request hides every recorded popup, stores the new kind, updates the back
 * button, and (except for HeroEquipMenu) hides the earlier menus and reorders the mlst_BeforeMenu
 * history. It then builds the menu's object on first use, caches it in a field, and activates it
 * and calls Show on every request.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
	/// <summary>
	/// MenuKind picks both the switch case and, for most kinds, the prefab path, so a kind's enum
	/// name has to match its prefab name under ms_MenuRoot.
	/// </summary>
	public void ShowMenu (MENUNAME_E MenuKind)
	{
		// These four steps run on every call, including a repeat request that returns early below.
		mg_MainMenuBtnCanvas.SetActive (false);
		mg_MainMenuLowBtnCanvas.SetActive (false);
		MainMenuCharManager.sInstance.stopVictorySound ();
		MainMenuCharManager.sInstance.ShowCharList (false);
		// A repeat request keeps the current menu and history as they are. For example,
		// ShowMenu(ShopMenu) while m_isShowMenu is ShopMenu and two popups are listed hides only
		// the second popup through HidePopup, then returns.
		if (m_isShowMenu != MenuKind) {
			// Each listed popup's object is deactivated, but the entries stay in
			// mlst_BeforePopupInfo. The shared popup background is switched off inside the loop,
			// so it is only touched when at least one popup is listed.
			for (int i = 0; i < mlst_BeforePopupInfo.Count; i++) {
				BeforePopupGameObject (mlst_BeforePopupInfo [i].m_PopupName).SetActive (false);
				mg_PopupBackGround.SetActive (false);
			}
		} else {
			if (mlst_BeforePopupInfo.Count > 0) {
				HidePopup (mlst_BeforePopupInfo [mlst_BeforePopupInfo.Count - 1].m_PopupName);
			}
			// Returning here skips the history update, the switch and the currentShowingCanvas
			// assignment at the end.
			return;
		}

		// This is set before the switch, and the HeroEquipMenu case later overwrites it with
		// HeroPlaceMenu.
		m_isShowMenu = MenuKind;
		// The back button canvas gets the new kind. For HeroEquipMenu it receives HeroEquipMenu,
		// even though m_isShowMenu ends up as HeroPlaceMenu.
		MenuBackBtnCanvas.s_Instance.setName (m_isShowMenu);
		// HeroEquipMenu opens on top of the hero place screen, so it skips hiding the earlier
		// menus, editing the history and hiding the GoodsCanvas controls.
		if (MenuKind != MENUNAME_E.HeroEquipMenu) {
			// Every menu in the history goes through BeforeMenuHide. The equip menu has no history
			// entry of its own, so it is switched off by hand when HeroPlaceMenu is in the
			// history.
			for (int i = 0; i < mlst_BeforeMenu.Count; i++) {
                BeforeMenuHide(mlst_BeforeMenu[i]);
                if (mlst_BeforeMenu [i] == MENUNAME_E.HeroPlaceMenu && m_HeroEquipMenu != null && m_HeroEquipMenu.gameObject.activeSelf) {
					m_HeroEquipMenu.gameObject.SetActive (false);
				}
			}
			// A kind that is not yet in the history is appended. When it is one of the four kinds
			// listed next, any of those kinds and HeroPlaceMenu are cleared from the history
			// first.
			if (!mlst_BeforeMenu.Contains (MenuKind)) {
				if (MenuKind == MENUNAME_E.HeroSelectCanvas || MenuKind == MENUNAME_E.InventoryMenu ||
					MenuKind == MENUNAME_E.AchievementMenu || MenuKind == MENUNAME_E.MailMenu) {
					// Each pass removes at most one matching entry and restarts the scan, so
					// RemoveAt never shifts an index the loop still has to visit. The loop ends
					// after a full pass that finds no match. For example, [DungeonMenu,
					// InventoryMenu, HeroPlaceMenu] opening MailMenu loses InventoryMenu, then
					// HeroPlaceMenu, then a third pass finds nothing, and the Add gives
					// [DungeonMenu, MailMenu].
					while (true) {
						bool b = false;
						for (int i = 0; i < mlst_BeforeMenu.Count; i++) {
							if (mlst_BeforeMenu [i] == MENUNAME_E.HeroSelectCanvas || mlst_BeforeMenu [i] == MENUNAME_E.InventoryMenu ||
							    mlst_BeforeMenu [i] == MENUNAME_E.AchievementMenu || mlst_BeforeMenu [i] == MENUNAME_E.MailMenu ||
							    mlst_BeforeMenu [i] == MENUNAME_E.HeroPlaceMenu) {
								b = true;
								mlst_BeforeMenu.RemoveAt (i);
								break;
							}
						}
						if (!b) {
							break;
						}
					}

				}
				mlst_BeforeMenu.Add (MenuKind);
			} else {
				// A kind already in the history loses its first occurrence and is appended again,
				// which moves it to the newest slot. For example, [ArenaMenu, ShopMenu, ForgeMenu]
				// reopening ShopMenu becomes [ArenaMenu, ForgeMenu, ShopMenu].
				for (int i = 0; i < mlst_BeforeMenu.Count; i++) {
					if (mlst_BeforeMenu [i] == MenuKind) {
						mlst_BeforeMenu.RemoveAt (i);
						break;
					}
				}
				// Going back to hero selection also drops the first HeroPlaceMenu entry, so that
				// screen is no longer part of the path behind it.
				if (MenuKind == MENUNAME_E.HeroSelectCanvas) {

					for (int i = 0; i < mlst_BeforeMenu.Count; i++) {
						if (mlst_BeforeMenu [i] == MENUNAME_E.HeroPlaceMenu) {
							mlst_BeforeMenu.RemoveAt (i);
							break;
						}
					}
				}
				mlst_BeforeMenu.Add (MenuKind);
			}
			// The GoodsCanvas right menu and option button are hidden for every kind except
			// HeroEquipMenu.
			GoodsCanvas.s_Instance.SetRightMenu (false);
			GoodsCanvas.s_Instance.optionBtn.SetActive (false);
		}
		// Most cases follow one pattern. The first request loads the prefab at ms_MenuRoot plus
		// the kind name, instantiates it at mv3_UICreatePos under mt_MenuGrid, caches its
		// component and calls Init once. Every request then activates the object and calls Show. A
		// kind with no case here still updates the history and the back button, but shows nothing.
		switch (MenuKind) {

		case MENUNAME_E.SoulTowerMenu:
			if (m_SoulTowerMenu == null) {
				// For example, SoulTowerMenu loads ms_MenuRoot + "SoulTowerMenu". The "as" cast
				// yields null if the loaded asset is not a GameObject.
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				// SetParent with one argument keeps the world position, so the object stays at
				// mv3_UICreatePos after it is parented.
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_SoulTowerMenu = menuGameObject.GetComponent<SoulTowerMenu> ();
				// Init runs only when the object is created. Later requests reuse the cached
				// component and only call Show again.
				m_SoulTowerMenu.Init ();
			}
			m_SoulTowerMenu.gameObject.SetActive (true);
			m_SoulTowerMenu.Show ();
			break;

		case MENUNAME_E.InventoryMenu:
			if (m_InventoryMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_InventoryMenu = menuGameObject.GetComponent<InventoryMenu> ();
				m_InventoryMenu.Init ();
			}
			m_InventoryMenu.gameObject.SetActive (true);
			m_InventoryMenu.Show ();
			break;

		  
		case MENUNAME_E.HeroSelectCanvas:
			if (m_HeroSelectCanvas == null)
			{
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_HeroSelectCanvas = menuGameObject.GetComponent<HeroSelectCanvas> ();
				m_HeroSelectCanvas.Init ();
			}
			m_HeroSelectCanvas.gameObject.SetActive (true);
			m_HeroSelectCanvas.Show ();
			break;

		// The hero place screen has two parts: a background loaded from the "HeroPlaceBack"
		// prefab, and the menu itself instantiated from a reference held by EpicTales.
		case MENUNAME_E.HeroPlaceMenu:
			if (mg_HeroPlaceBg == null) {
				GameObject objBg = BundleResources.Load (ms_MenuRoot + "HeroPlaceBack") as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (objBg, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				// After parenting, the background's local scale and position are reset, so it sits
				// at the grid's origin instead of keeping its creation position.
				menuGameObject.transform.localScale = Vector3.one;
				menuGameObject.transform.localPosition = Vector3.zero;
				mg_HeroPlaceBg = menuGameObject;
			}
			mg_HeroPlaceBg.SetActive (true);
			if (m_HeroPlaceMenu == null) {
				// The place menu is instantiated at the world origin with no parent, and it gets
				// no Init call, unlike the bundle-loaded menus.
				GameObject obj = (GameObject)Instantiate (EpicTales.s_Instance.HeroPlaceMenu, Vector3.zero, Quaternion.identity);
                m_HeroPlaceMenu = obj.GetComponent<HeroPlaceMenuManager>();
			}
			m_HeroPlaceMenu.gameObject.SetActive (true);
			m_HeroPlaceMenu.Show ();
			break;

		case MENUNAME_E.HeroStoryMenu:
			if (m_HeroStoryMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_HeroStoryMenu = menuGameObject.GetComponent<HeroStoryMenu> ();
				m_HeroStoryMenu.Init ();
			}
			m_HeroStoryMenu.gameObject.SetActive (true);
			m_HeroStoryMenu.Show ();
			break;

		case MENUNAME_E.ArenaMenu:
			if (m_ArenaMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_ArenaMenu = menuGameObject.GetComponent<ArenaMenu> ();
				m_ArenaMenu.Init ();
			}
			m_ArenaMenu.gameObject.SetActive (true);
			m_ArenaMenu.Show ();
			break;

		case MENUNAME_E.DungeonMenu:
			if (m_DungeonMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_DungeonMenu = menuGameObject.GetComponent<DungeonMenu> ();
				m_DungeonMenu.Init ();

			}
			m_DungeonMenu.gameObject.SetActive (true);
            // On every request the dungeon menu gets setName before Show.
            m_DungeonMenu.setName();
			m_DungeonMenu.Show ();
			break;
        case MENUNAME_E.DungeonLobbyMenu:
            if (m_DungeonLobbyMenu == null)
            {
                GameObject obj = BundleResources.Load(ms_MenuRoot + MenuKind.ToString()) as GameObject;
                GameObject menuGameObject = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
                menuGameObject.transform.SetParent(mt_MenuGrid);
                m_DungeonLobbyMenu = menuGameObject.GetComponent<DungeonLobbyMenu>();
                m_DungeonLobbyMenu.Init();
            }
            m_DungeonLobbyMenu.gameObject.SetActive(true);
            m_DungeonLobbyMenu.Show();
            break;
		case MENUNAME_E.SummonerHouseMenu:
			if (m_SummonerHouseMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_SummonerHouseMenu = menuGameObject.GetComponent<SummonerHouseMenu> ();
				m_SummonerHouseMenu.Init ();
			}
			m_SummonerHouseMenu.gameObject.SetActive (true);
			m_SummonerHouseMenu.Show ();
			break;

		case MENUNAME_E.ProductionRequestMenu:
			if (m_ProductionRequestMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_ProductionRequestMenu = menuGameObject.GetComponent<ProductionRequestMenu> ();
				m_ProductionRequestMenu.Init ();
			}
			m_ProductionRequestMenu.gameObject.SetActive (true);
			m_ProductionRequestMenu.Show ();
			break;

		case MENUNAME_E.MarchingMapMenu:
			if (m_MarchMapMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_MarchMapMenu = menuGameObject.GetComponent<MarchingMapMenu> ();
				m_MarchMapMenu.Init ();
			}
			m_MarchMapMenu.gameObject.SetActive (true);
			m_MarchMapMenu.Show ();
			break;

		case MENUNAME_E.ForgeMenu:
			if (m_ForgeMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_ForgeMenu = menuGameObject.GetComponent<ForgeMenu> ();
				m_ForgeMenu.Init ();
			}
			m_ForgeMenu.gameObject.SetActive (true);
			m_ForgeMenu.Show ();
			break;

		case MENUNAME_E.WizardTowerMenu:
			if (m_WizardTowerMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_WizardTowerMenu = menuGameObject.GetComponent<WizardTowerMenu> ();
				m_WizardTowerMenu.Init ();
			}
			m_WizardTowerMenu.gameObject.SetActive (true);
			m_WizardTowerMenu.Show ();
			break;

		case MENUNAME_E.AllianceMenu:
			if (m_AllianceMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_AllianceMenu = menuGameObject.GetComponent<AllianceMenu> ();
				m_AllianceMenu.Init ();
			}
			m_AllianceMenu.gameObject.SetActive (true);
			m_AllianceMenu.Show ();
			break;

		case MENUNAME_E.CooperativeMenu:
			if (m_CooperativeMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_CooperativeMenu = menuGameObject.GetComponent<CooperativeMenu> ();
				m_CooperativeMenu.Init ();
			}
			m_CooperativeMenu.gameObject.SetActive (true);
			m_CooperativeMenu.Show ();
			break;

		// The equip menu needs the hero place screen under it. This case makes sure that screen
		// exists and is visible, records HeroPlaceMenu in the history and in m_isShowMenu, and
		// then shows the equip menu on top.
		case MENUNAME_E.HeroEquipMenu:
			{
				// If the place menu has never been built, it is built here, together with its
				// background if needed, in the same way as the HeroPlaceMenu case.
				if (m_HeroPlaceMenu == null) {
					if (mg_HeroPlaceBg == null) {
						GameObject objBg = BundleResources.Load (ms_MenuRoot + "HeroPlaceBack") as GameObject;
						GameObject bgmenuGameObject = (GameObject)Instantiate (objBg, mv3_UICreatePos, Quaternion.identity);
						bgmenuGameObject.transform.SetParent (mt_MenuGrid);
						bgmenuGameObject.transform.localScale = Vector3.one;
						bgmenuGameObject.transform.localPosition = Vector3.zero;
						mg_HeroPlaceBg = bgmenuGameObject;
					}
					mg_HeroPlaceBg.SetActive (true);
					GameObject obj = (GameObject)Instantiate (EpicTales.s_Instance.HeroPlaceMenu, Vector3.zero, Quaternion.identity);
                    m_HeroPlaceMenu = obj.GetComponent<HeroPlaceMenuManager>();
					m_HeroPlaceMenu.gameObject.SetActive (true);
					m_HeroPlaceMenu.Show ();
				} else {
					// Both creation paths build mg_HeroPlaceBg before m_HeroPlaceMenu, so the
					// background exists here. An already active place menu is left alone, without
					// another Show call.
					if(!m_HeroPlaceMenu.gameObject.activeSelf){
						mg_HeroPlaceBg.SetActive (true);
						m_HeroPlaceMenu.gameObject.SetActive (true);
						m_HeroPlaceMenu.Show ();
					}
				}
				//影藏
				if (m_isShowMenu == MENUNAME_E.HeroEquipMenu && mlst_BeforeMenu [mlst_BeforeMenu.Count - 1] == MENUNAME_E.HeroSelectCanvas) {
					// m_isShowMenu still holds HeroEquipMenu at this point, so the test depends
					// only on whether the newest history entry is HeroSelectCanvas. Reading index
					// Count - 1 relies on the history having at least one entry.
					BeforeMenuHide (MENUNAME_E.HeroSelectCanvas);
				}
				// HeroPlaceMenu is added at most once, and HeroEquipMenu itself never enters the
				// history.
				bool b_isInBefore = false;
				for (int i = 0; i < mlst_BeforeMenu.Count; i++) {
					if (mlst_BeforeMenu [i] == MENUNAME_E.HeroPlaceMenu) {
						b_isInBefore = true;
						break;
					}
				}
				if (!b_isInBefore) {
					mlst_BeforeMenu.Add (MENUNAME_E.HeroPlaceMenu);
				}
				// Recording HeroPlaceMenu changes how the next call behaves. A later
				// ShowMenu(HeroPlaceMenu) counts as a repeat and only closes the newest popup,
				// while a second ShowMenu(HeroEquipMenu) runs this whole case again.
				m_isShowMenu = MENUNAME_E.HeroPlaceMenu;

				//显示
				if (m_HeroEquipMenu == null) {
					// The equip menu comes from the EpicTales reference. It is created at
					// mv3_UICreatePos without a parent and gets Init only on creation.
					GameObject obj = (GameObject)Instantiate (EpicTales.s_Instance.HeroEquipMenu, mv3_UICreatePos, Quaternion.identity);
					m_HeroEquipMenu = obj.GetComponent<HeroEquipMenu> ();
					m_HeroEquipMenu.Init ();
				}
				m_HeroEquipMenu.gameObject.SetActive (true);
				// The place background is activated again, so it is visible even when the place
				// menu was already active and its branch above was skipped.
				mg_HeroPlaceBg.SetActive (true);
				m_HeroEquipMenu.Show ();
			}
			break;

		case MENUNAME_E.AdventureMenu:
			if (m_AdventureMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_AdventureMenu = menuGameObject.GetComponent<AdventureMenu> ();
				m_AdventureMenu.Init ();
			}
			m_AdventureMenu.gameObject.SetActive (true);
			m_AdventureMenu.Show ();
			break;

		case MENUNAME_E.ShopMenu:
			if (m_ShopMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_ShopMenu = menuGameObject.GetComponent<ShopMenu> ();
				m_ShopMenu.Init ();
			}
			m_ShopMenu.gameObject.SetActive (true);
			m_ShopMenu.Show ();
			break;

		case MENUNAME_E.AchievementMenu:
			if (m_AchievementMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_AchievementMenu = menuGameObject.GetComponent<AchievementMenu> ();
				m_AchievementMenu.Init ();
			}
            m_AchievementMenu.gameObject.SetActive(true);
            m_AchievementMenu.Show();
            break;

        case MENUNAME_E.MailMenu:
            if (m_MailMenu == null)
            {
                GameObject obj = BundleResources.Load(ms_MenuRoot + MenuKind.ToString()) as GameObject;
                GameObject menuGameObject = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
                menuGameObject.transform.SetParent(mt_MenuGrid);
                m_MailMenu = menuGameObject.GetComponent<MailMenu>();
                m_MailMenu.Init();
            }
            m_MailMenu.gameObject.SetActive(true);
            m_MailMenu.Show();
            break;

        case MENUNAME_E.CoinExchangeMenu:
			if (m_CoinExchangeMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_CoinExchangeMenu = menuGameObject.GetComponent<CoinExchangeMenu> ();
				m_CoinExchangeMenu.Init ();
			}
			m_CoinExchangeMenu.gameObject.SetActive (true);
			m_CoinExchangeMenu.Show ();
			break;

		case MENUNAME_E.ProductionMenu:
			if (m_ProductionMenuManager == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_ProductionMenuManager = menuGameObject.GetComponent<ProductionMenuManager> ();
				m_ProductionMenuManager.Init ();
			}
			m_ProductionMenuManager.gameObject.SetActive (true);
			m_ProductionMenuManager.Show ();
			break;

		case MENUNAME_E.AbyssMenu:
			if(m_AbyssMenu == null)
			{
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_AbyssMenu = menuGameObject.GetComponent<AbyssMenu> ();
				m_AbyssMenu.Init ();
			}
            m_AbyssMenu.gameObject.SetActive(true);
            m_AbyssMenu.Show();
            break;

		case MENUNAME_E.AbyssReadyMenu:
			if (m_AbyssReadyMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_AbyssReadyMenu = menuGameObject.GetComponent<AbyssReadyMenu> ();
				m_AbyssReadyMenu.Init ();
			}
			m_AbyssReadyMenu.gameObject.SetActive (true);
			m_AbyssReadyMenu.Show ();
			break;

        case MENUNAME_E.WorldMapMenu:

            if (m_WorldMapMenu == null)
            {
                // The world map is instantiated from the EpicTales reference rather than loaded
                // from the bundle path, but it is still parented under mt_MenuGrid.
                GameObject obj = (GameObject)Instantiate(EpicTales.s_Instance.WorldMapMenu, mv3_UICreatePos, Quaternion.identity);
                obj.transform.SetParent(mt_MenuGrid);
                m_WorldMapMenu = obj.GetComponent<WorldMapMenu>();
                m_WorldMapMenu.Init();
            }

            m_WorldMapMenu.gameObject.SetActive(true);
            m_WorldMapMenu.Show();

            break;

        case MENUNAME_E.FusionMenu:
			if (m_FusionMenuManager == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_FusionMenuManager = menuGameObject.GetComponent<FusionMenuManager> ();
				m_FusionMenuManager.Init ();
			}
			m_FusionMenuManager.gameObject.SetActive (true);
			m_FusionMenuManager.Show ();
			break;

		case MENUNAME_E.GoldenIslandMenu:
			if(m_GoldenIslandMenu == null)
			{
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_GoldenIslandMenu = menuGameObject.GetComponent<GoldenIslandMenu> ();
				m_GoldenIslandMenu.Init ();
			}
			m_GoldenIslandMenu.gameObject.SetActive (true);
			m_GoldenIslandMenu.Show ();
			break;

		// The solo league kind has no prefab of its own. It loads the GoldenIslandMenu prefab into
		// the same m_GoldenIslandMenu field, then calls IntoSoloRank after Show.
		case MENUNAME_E.GoldenIslandSoloLeagueMenu:
			if(m_GoldenIslandMenu == null)
			{
				GameObject obj = BundleResources.Load (ms_MenuRoot + MENUNAME_E.GoldenIslandMenu.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_GoldenIslandMenu = menuGameObject.GetComponent<GoldenIslandMenu> ();
				m_GoldenIslandMenu.Init ();
			}
			m_GoldenIslandMenu.gameObject.SetActive (true);
			m_GoldenIslandMenu.Show ();
			m_GoldenIslandMenu.IntoSoloRank ();
			break;

		// The guild league kind shares the same GoldenIslandMenu instance, and IntoGuildRank runs
		// after Show. Whichever of the three golden island kinds comes first creates the object,
		// and the others reuse it.
		case MENUNAME_E.GoldenIslandGuildLeagueMenu:
			if(m_GoldenIslandMenu == null)
			{
				GameObject obj = BundleResources.Load (ms_MenuRoot + MENUNAME_E.GoldenIslandMenu.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_GoldenIslandMenu = menuGameObject.GetComponent<GoldenIslandMenu> ();
				m_GoldenIslandMenu.Init ();
			}
			m_GoldenIslandMenu.gameObject.SetActive (true);
			m_GoldenIslandMenu.Show ();
			m_GoldenIslandMenu.IntoGuildRank ();
			break;

		case MENUNAME_E.LegendEquipMakeMenu:
			if (m_LegendEquipMakeMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_LegendEquipMakeMenu = menuGameObject.GetComponent<LegendEquipMakeMenu> ();
				m_LegendEquipMakeMenu.Init ();
			}
			m_LegendEquipMakeMenu.gameObject.SetActive (true);
			m_LegendEquipMakeMenu.Show ();
			break;

		case MENUNAME_E.LegendEquipKeepMenu:
			if (m_LegendEquipKeepMenu == null) {
				GameObject obj = BundleResources.Load (ms_MenuRoot + MenuKind.ToString ()) as GameObject;
				GameObject menuGameObject = (GameObject)Instantiate (obj, mv3_UICreatePos, Quaternion.identity);
				menuGameObject.transform.SetParent (mt_MenuGrid);
				m_LegendEquipKeepMenu = menuGameObject.GetComponent<LegendEquipKeepMenu> ();
				m_LegendEquipKeepMenu.Init ();
			}
			m_LegendEquipKeepMenu.gameObject.SetActive (true);
			m_LegendEquipKeepMenu.Show ();
			break;
		}

		// This runs for every non-repeat request, including a kind that has no case, and records
		// the main menu canvas as the showing canvas.
		currentShowingCanvas = mg_MainMenuCanvas;
	}
}
