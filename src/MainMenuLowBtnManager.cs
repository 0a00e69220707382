/*
 * Runs the main menu's bottom button bar. Start hides the forge button and shows a lock overlay on
 * each feature whose required adventure stage is not cleared. Update polls timers and UIManager
 * notify flags every frame to show or hide the shop, adventure and production badges. Each click
 * handler opens a menu and then has it set itself up; gated handlers first re-check their stage
 * requirement and show a notice popup instead when it fails.
 */
using UnityEngine;

public class MainMenuLowBtnManager : MonoBehaviour 
{
	public static MainMenuLowBtnManager sInstance;
	
	public GameObject mg_ForgeBtn;
	public GameObject mg_UneForgeActLock;
	public GameObject mg_CoinExchangeActLock;
	public GameObject mg_AllianceActLock;
	public GameObject mg_CooperativeActLock;
	
	public GameObject mg_ShopNotifyIcon;
	public GameObject mg_AdventureNotifyIcon;
	public GameObject mg_ProductionNotifyIcon;
	public GameObject mg_CooperativeNotifyIcon;

	void Awake()
	{
		sInstance = this;
	}
	// Use this for initialization
	void Start () 
	{
		// The lock overlays are set only here, once, while the click handlers check the same
		// conditions again on every click.
		mg_ForgeBtn.SetActive(false);
		mg_UneForgeActLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100103));
		mg_CoinExchangeActLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206));
		mg_AllianceActLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1003, 100306));
		mg_CooperativeActLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100104));
	}

	// Update is called once per frame
	void Update () 
	{
		//상점버튼
		if ( mg_ShopNotifyIcon != null )
		{
			// The time left is the stored summon time minus the current time; for example, 100 −
			// 120 = −20, which counts as available.
			float time1 = EpicTales.s_Instance.m_fSummonBuyTime1 - TimeManager.realtimeSinceStartup;
			float time5 = EpicTales.s_Instance.m_fSummonBuyTime5 - TimeManager.realtimeSinceStartup;
			
			if (time1 <= 0 || time5 <= 0)
			{
				// SetActive is called only when the state actually changes.
				if ( mg_ShopNotifyIcon.activeSelf == false )
					mg_ShopNotifyIcon.SetActive(true);
			}
			else
			{
				if ( mg_ShopNotifyIcon.activeSelf == true )
					mg_ShopNotifyIcon.SetActive(false);
			}
		}

		//모험버튼
		if( mg_AdventureNotifyIcon != null )
		{
			// The badge shows if any one of the four notify flags is set.
			if ( UIManager.s_Instance.getDungeonNotify() == true || UIManager.s_Instance.getAreanNotify() == true || UIManager.s_Instance.getAbyssNotify() == true || UIManager.s_Instance.getGoldenIslandsNotify() == true )
			{
				if ( mg_AdventureNotifyIcon.activeSelf == false )
					mg_AdventureNotifyIcon.SetActive(true);
			}
			else
			{
				if ( mg_AdventureNotifyIcon.activeSelf == true )
					mg_AdventureNotifyIcon.SetActive(false);
			}
		}

		//생산버튼
		if ( mg_ProductionNotifyIcon != null )
		{
			if ( UIManager.s_Instance.getTownNotify() == true || UIManager.s_Instance.getMineNotify() == true || UIManager.s_Instance.getMagicSocietyNotify() == true || UIManager.s_Instance.getTrainingNotify() == true )
			{
				if ( mg_ProductionNotifyIcon.activeSelf == false )
				{
					mg_ProductionNotifyIcon.SetActive(true);
				}
			}
			else
			{
				if ( mg_ProductionNotifyIcon.activeSelf == true )
				{
					mg_ProductionNotifyIcon.SetActive(false);
				}
			}
		}
	}

	public void ClickHeroStory()
	{
		// Gated pattern: if the stage is not cleared, a notice built from string 6082 and two
		// numbers is shown and the menu stays closed.
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1004, 100406))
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
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 6));
			return;
		}

		UIManager.s_Instance.ShowMenu(MENUNAME_E.ArenaMenu);
	}

	/// <summary>
	/// Opens without any stage requirement.
	/// </summary>
	public void ClickMissionPopup()
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.AchievementMenu);
		UIManager.s_Instance.m_AchievementMenu.SettingMenu();
	}

	public void ClickDungeon()
	{
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100201))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 1));
			return;
		}

		UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonLobbyMenu);
		UIManager.s_Instance.m_DungeonLobbyMenu.SettingMenu();
	}

	public void ClickAllianceMenu()
	{
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1003, 100306))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 3, 6));
			return;
		}

		UIManager.s_Instance.ShowMenu(MENUNAME_E.AllianceMenu);
		UIManager.s_Instance.m_AllianceMenu.SettingMenu();
	}

	public void ClickCooperativeMenu()
	{
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100104))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 1, 4));
			return;
		}

		UIManager.s_Instance.ShowMenu(MENUNAME_E.CooperativeMenu);
		UIManager.s_Instance.m_CooperativeMenu.SettingMenu();
	}

	public void ClickAdventureMenu()
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
		// Opens with no stage check and passes false to its setup.
		UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false);
	}

	public void ClickShopMenu()
	{
		UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
		UIManager.s_Instance.m_ShopMenu.SettingMenu();
	}

	public void ClickCoinExchangeMenu()
	{
		// Uses the same condition as ClickHeroMatch and mg_CoinExchangeActLock.
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 2, 6));
			return;
		}

		UIManager.s_Instance.ShowMenu(MENUNAME_E.CoinExchangeMenu);
		UIManager.s_Instance.m_CoinExchangeMenu.SettingMenu();
	}

	public void ClickAbyssMenu()
	{
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1005, 100506))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 5, 6));
			return;
		}
		UIManager.s_Instance.ShowMenu(MENUNAME_E.AbyssMenu);
		UIManager.s_Instance.m_AbyssMenu.SettingMenu();
	}

	public void ClickProduction()
	{
		// Uses the same condition as mg_UneForgeActLock in Start.
		if(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100103))
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 1, 3));
			return;
		}

		UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
		UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
	}

	public void ClickForge()
	{
		// Opens without a stage check, even though Start hides the forge button.
		UIManager.s_Instance.ShowMenu(MENUNAME_E.ForgeMenu);
		UIManager.s_Instance.m_ForgeMenu.SettingMenu();
	}
}
