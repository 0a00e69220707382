using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class UIManager : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// Menu
	/////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Closes MenuKind and drops it from the history. The menu before it comes back through
	/// ShowMenu; with none left the main screen returns.
	/// </summary>
	public void HideMenu(MENUNAME_E MenuKind)
	{
		BeforeMenuHide(MenuKind);
		mlst_BeforeMenu.Remove(MenuKind);

		if (mlst_BeforeMenu.Count > 0)
		{
			// Cleared first, so ShowMenu sees a different menu and does the whole switch.
			m_isShowMenu = MENUNAME_E.NONE;
			ShowMenu(mlst_BeforeMenu[mlst_BeforeMenu.Count - 1]);
			return;
		}

		m_isShowMenu = MENUNAME_E.NONE;
		MenuBackBtnCanvas.s_Instance.Show(false);
		mg_MainMenuBtnCanvas.SetActive(true);
		mg_MainMenuLowBtnCanvas.SetActive(true);
		MainMenuCharManager.sInstance.ShowCharList(true);
		GoodsCanvas.s_Instance.SetRightMenu(true);
		GoodsCanvas.s_Instance.optionBtn.SetActive(true);
		currentShowingCanvas = mg_MainMenuCanvas;
	}

	/// <summary>
	/// The back button: the equipment view over the hero place menu closes first, then the menu
	/// shown.
	/// </summary>
	public void NowMenuHide()
	{
		if (m_HeroEquipMenu != null && m_HeroEquipMenu.gameObject.activeSelf)
		{
			m_HeroEquipMenu.HideMenu();
			return;
		}

		HideMenu(m_isShowMenu);
	}

	/// <summary>
	/// Takes one menu off the screen and leaves the history as it is. The hero place menu takes its
	/// background with it; both league entries are the golden island menu.
	/// </summary>
	void BeforeMenuHide(MENUNAME_E MenuKind)
	{
		if (MenuKind == MENUNAME_E.HeroPlaceMenu && mg_HeroPlaceBg != null)
		{
			mg_HeroPlaceBg.SetActive(false);
		}

		UIMenu menu = GetMenu(MenuKind);
		if (menu != null)
		{
			menu.Hide();
		}
	}

	UIMenu GetMenu(MENUNAME_E MenuKind)
	{
		switch (MenuKind)
		{
			case MENUNAME_E.SoulTowerMenu: return m_SoulTowerMenu;
			case MENUNAME_E.InventoryMenu: return m_InventoryMenu;
			case MENUNAME_E.HeroPlaceMenu: return m_HeroPlaceMenu;
			case MENUNAME_E.HeroSelectCanvas: return m_HeroSelectCanvas;
			case MENUNAME_E.HeroStoryMenu: return m_HeroStoryMenu;
			case MENUNAME_E.SummonerHouseMenu: return m_SummonerHouseMenu;
			case MENUNAME_E.DungeonMenu: return m_DungeonMenu;
			case MENUNAME_E.ProductionRequestMenu: return m_ProductionRequestMenu;
			case MENUNAME_E.ArenaMenu: return m_ArenaMenu;
			case MENUNAME_E.ForgeMenu: return m_ForgeMenu;
			case MENUNAME_E.WizardTowerMenu: return m_WizardTowerMenu;
			case MENUNAME_E.AllianceMenu: return m_AllianceMenu;
			case MENUNAME_E.MarchingMapMenu: return m_MarchMapMenu;
			case MENUNAME_E.CooperativeMenu: return m_CooperativeMenu;
			case MENUNAME_E.HeroEquipMenu: return m_HeroEquipMenu;
			case MENUNAME_E.AdventureMenu: return m_AdventureMenu;
			case MENUNAME_E.ShopMenu: return m_ShopMenu;
			case MENUNAME_E.AchievementMenu: return m_AchievementMenu;
			case MENUNAME_E.MailMenu: return m_MailMenu;
			case MENUNAME_E.CoinExchangeMenu: return m_CoinExchangeMenu;
			case MENUNAME_E.ProductionMenu: return m_ProductionMenuManager;
			case MENUNAME_E.AbyssMenu: return m_AbyssMenu;
			case MENUNAME_E.AbyssReadyMenu: return m_AbyssReadyMenu;
			case MENUNAME_E.WorldMapMenu: return m_WorldMapMenu;
			case MENUNAME_E.DungeonLobbyMenu: return m_DungeonLobbyMenu;
			case MENUNAME_E.FusionMenu: return m_FusionMenuManager;
			case MENUNAME_E.GoldenIslandMenu:
			case MENUNAME_E.GoldenIslandSoloLeagueMenu:
			case MENUNAME_E.GoldenIslandGuildLeagueMenu: return m_GoldenIslandMenu;
			case MENUNAME_E.LegendEquipMakeMenu: return m_LegendEquipMakeMenu;
			case MENUNAME_E.LegendEquipKeepMenu: return m_LegendEquipKeepMenu;
		}
		return null;
	}

	/// <summary>
	/// A popup closing hands the shared tooltip back to the menu under it.
	/// </summary>
	public void ShowMenuTooltip()
	{
		UIMenu menu = GetMenu(m_isShowMenu);
		if (menu != null && menu.gameObject.activeSelf)
		{
			menu.ShowTooltip();
		}
	}

	/// <summary>
	/// The back button is refused while a tutorial target waits for its own tap.
	/// </summary>
	public bool DontClickMenuBack()
	{
		return EpicTales.s_Instance.isTutorial;
	}

	/// <summary>
	/// After a jump from the achievement menu to the menu a mission points at, back skips the
	/// achievement menu.
	/// </summary>
	public void DelAchievementMenu()
	{
		mlst_BeforeMenu.Remove(MENUNAME_E.AchievementMenu);
	}

	/// <summary>
	/// A scene change leaves no menu or popup recorded.
	/// </summary>
	public void BeforeListClear()
	{
		mlst_BeforeMenu.Clear();
		mlst_BeforePopupInfo.Clear();
		m_isShowMenu = MENUNAME_E.NONE;
		m_isShowPopup = POPUPNAME_E.NONE;
	}

	public bool GetIsShowMenuORPopup()
	{
		return m_isShowMenu != MENUNAME_E.NONE || mlst_BeforePopupInfo.Count > 0;
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	// Popup
	/////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Closes the popup on top. The one opened before it becomes the popup shown, so a second call
	/// closes that one; the dim background stays while any is left.
	/// </summary>
	public void IsShowPopupHide()
	{
		if (m_isShowPopup == POPUPNAME_E.NONE)
			return;

		HidePopup(m_isShowPopup);

		if (mlst_BeforePopupInfo.Count > 0)
		{
			m_isShowPopup = mlst_BeforePopupInfo[mlst_BeforePopupInfo.Count - 1].m_PopupName;
			mg_PopupBackGround.SetActive(true);
		}
		else
		{
			m_isShowPopup = POPUPNAME_E.NONE;
		}
	}

	public void IsShowPopupHideForEscape()
	{
		IsShowPopupHide();
	}

	public bool GetActivePopup()
	{
		GameObject popup = BeforePopupGameObject(m_isShowPopup);
		return popup != null && popup.activeSelf;
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	// Goods
	/////////////////////////////////////////////////////////////////////////////////////////

	public void ViewGoodsCanvas(bool bView)
	{
		GoodsCanvas.s_Instance.gameObject.SetActive(bView);
	}

	public Color getRGB255ValueChange(Vector3 rgb)
	{
		return new Color(rgb.x / 255f, rgb.y / 255f, rgb.z / 255f);
	}

	/// <summary>
	/// Seconds left to buy the package, up to its EndTime; 0 or less once the sale is over.
	/// </summary>
	public float IsPackageBuyPeriod(ProtoPackageList data)
	{
		return (float)(Convert.ToDateTime(data.EndTime) - DateTime.Now).TotalSeconds;
	}

	/// <summary>
	/// Sells count of one item (or the equipment at SlotKey). The server gives the new gold total;
	/// the caller then takes the item off its list in CallBackMethod. A sale already on the way
	/// refuses a second one.
	/// </summary>
	public void SellItem(int Vnum, int Count, long SlotKey, GameObject CallBackObj, string CallBackMethod)
	{
		if (mb_SellState)
			return;

		mb_SellState = true;
		StartCoroutine(CoSellItem(Vnum, Count, SlotKey, CallBackObj, CallBackMethod));
	}

	IEnumerator CoSellItem(int Vnum, int Count, long SlotKey, GameObject CallBackObj, string CallBackMethod)
	{
		var response = NetworkMgr.GameServer.SendOPREncrypted<int>("SendItemSell", Vnum, Count, SlotKey);
		yield return response.WaitUntilDoneWithLoadingBar();

		if (response.IsSucceeded)
		{
			EpicTales.s_Instance.m_iGold = response.Result;
			CallBackObj.SendMessage(CallBackMethod, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
		}

		mb_SellState = false;
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	// Stage
	/////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Opens the unit select popup for an adventure stage. A stage that is not open yet gives false,
	/// except in the tutorial, which leads to its stage whatever the clear state.
	/// </summary>
	public bool CallStageByNumber(int MapNum, int StageNum, bool bTutorial = false)
	{
		eAdventureClear clear = EpicTales.s_Instance.GetAdventureClear(MapNum, StageNum);
		if (!bTutorial && (clear == eAdventureClear.NotClear || clear == eAdventureClear.NotOpen || clear == eAdventureClear.NotReqLv))
			return false;

		EpicTales.s_Instance.stageInfo.SetStageInfo(MapNum, StageNum);
		ShowPopup(POPUPNAME_E.NineUnitSelectPopup);
		m_NineUnitSelectPopup.SettingPopup();
		return true;
	}

	/// <summary>
	/// Opens the unit select popup for a dungeon stage when it can be played now: the lord level
	/// reaches it, entries are left and the dungeon is open today.
	/// </summary>
	public bool DoPlayDungeonCheck(int MapNum, int StageNum)
	{
		DungeonElement dungeonElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[MapNum];
		StageElement stageElement = dungeonElement.GetStageElement(StageNum);
		if (stageElement.RequireLv > EpicTales.s_Instance.m_iLordLevel ||
			dungeonElement.maxCount - dungeonElement.enterCount <= 0 ||
			!dungeonElement.OpenDay[(int)EpicTales.s_Instance.m_IntervalWeek])
			return false;

		EpicTales.s_Instance.stageInfo.SetStageInfo(MapNum, StageNum);
		ShowPopup(POPUPNAME_E.NineUnitSelectPopup);
		m_NineUnitSelectPopup.SettingPopup();
		return true;
	}

	/// <summary>
	/// Races beat the next one in eHeroRace order, and the last beats the first: Human over Spirit,
	/// Spirit over Beast, Beast over Devil, Devil over Human. The result is for heroRace against
	/// opponentRace.
	/// </summary>
	public eSuperiorityType GetSuperiorityType(eHeroRace opponentRace, eHeroRace heroRace)
	{
		if (opponentRace < eHeroRace.Human || opponentRace > eHeroRace.Devil || heroRace < eHeroRace.Human || heroRace > eHeroRace.Devil)
			return eSuperiorityType.None;

		if (opponentRace == NextRace(heroRace))
			return eSuperiorityType.Superiority;
		if (heroRace == NextRace(opponentRace))
			return eSuperiorityType.Inferiority;
		return eSuperiorityType.None;
	}

	eHeroRace NextRace(eHeroRace race)
	{
		return race == eHeroRace.Devil ? eHeroRace.Human : race + 1;
	}

	/// <summary>
	/// One line for each party skill of the hero that its upgrade has opened and that is learned:
	/// the skill's value text filled with its values at the skill's level.
	/// </summary>
	public List<string> GetCharPartySkillInfo(PartySkillinfo info)
	{
		if (!EpicTales.s_Instance.m_protoDataMgr.skillTableElementDic.ContainsKey(info.vNum))
			return null;

		List<string> infoList = new List<string>();
		List<SkillElement> skillElements = EpicTales.s_Instance.m_protoDataMgr.skillTableElementDic[info.vNum].skillElement;
		for (int i = 0; i < skillElements.Count && i < info.skillLevelList.Count; i++)
		{
			eSkillType skillType = (eSkillType)skillElements[i].skillType;
			if (skillType != eSkillType.PARTY && skillType != eSkillType.PARTY2)
				continue;
			if (info.upgrade <= i || info.skillLevelList[i] <= 0)
				continue;

			object[] values = new object[skillElements[i].skillData.Count];
			for (int j = 0; j < values.Length; j++)
			{
				SkillInitData data = skillElements[i].skillData[j];
				values[j] = (data.initData + data.growData * (info.skillLevelList[i] - 1)).ToString("0.#");
			}
			infoList.Add(string.Format(Translation.GetStr(skillElements[i].skillValueDescID), values));
		}
		return infoList;
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	// Notify
	/////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// A dungeon can be entered: the dungeons are open, and one is open today with entries left.
	/// </summary>
	public bool getDungeonNotify()
	{
		if (!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100201))
			return false;

		foreach (DungeonElement dungeon in EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic.Values)
		{
			if (dungeon.OpenDay[(int)EpicTales.s_Instance.m_IntervalWeek] && dungeon.maxCount - dungeon.enterCount > 0)
				return true;
		}
		return false;
	}

	public bool getAreanNotify()
	{
		return EpicTales.s_Instance.GetNormalAdventureClear(1002, 100206) && EpicTales.s_Instance.m_ArenaChallengeCount > 0;
	}

	/// <summary>
	/// m_iAbyssTicket counts the tickets used of 6.
	/// </summary>
	public bool getAbyssNotify()
	{
		return EpicTales.s_Instance.GetNormalAdventureClear(1005, 100506) && EpicTales.s_Instance.m_iAbyssTicket < 6;
	}

	public bool getGoldenIslandsNotify()
	{
		return EpicTales.s_Instance.GetNormalAdventureClear(1006, 100606) && EpicTales.s_Instance.m_GoldenIslandChallengeCount > 0;
	}

	/// <summary>
	/// A dispatch has ended with its reward still to collect.
	/// </summary>
	public bool getTownNotify()
	{
		if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_TOWN_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_TOWN_LIMIT_CHAPTER))
			return false;

		foreach (ProductionTown town in EpicTales.s_Instance.townProductionDic.Values)
		{
			if (town.HeroID > 0 && town.Reward && town.RemainTime - TimeManager.realtimeSinceStartup <= 0)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Rocks are left to open in the mine (5 a round).
	/// </summary>
	public bool getMineNotify()
	{
		return EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_MINE_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_MINE_LIMIT_CHAPTER)
			&& EpicTales.s_Instance.m_ProductionMine.mi_OpenCount < 5;
	}

	/// <summary>
	/// An item being made is finished and waits to be taken.
	/// </summary>
	public bool getMagicSocietyNotify()
	{
		return EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_MAGICSOCIETY_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_MAGICSOCIETY_LIMIT_CHAPTER)
			&& EpicTales.s_Instance.m_ProductionMagicSociety.mi_Vnum > 0
			&& EpicTales.s_Instance.m_ProductionMagicSociety.mf_ProductionTime - TimeManager.realtimeSinceStartup <= 0;
	}

	/// <summary>
	/// A hero's training is done, as TrainingSlotInfo.CurrentState tells it.
	/// </summary>
	public bool getTrainingNotify()
	{
		if (!EpicTales.s_Instance.GetNormalAdventureClear((int)STAGE_CHAPTER.OPEN_STAGE_TRAINING_CHAPTER, (int)STAGE_CHAPTER.OPEN_STAGE_TRAINING_LIMIT_CHAPTER))
			return false;

		foreach (ProductionTraining training in EpicTales.s_Instance.trainingProductionDic.Values)
		{
			if (training.HeroID != 0 && (training.Status == 0 || (training.Status == 1 && training.RemainTime - TimeManager.realtimeSinceStartup <= 0)))
				return true;
		}
		return false;
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	// Effect
	/////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The summon effect for one pull. Tapping its background (UIEffBgBtn) destroys it and undoes
	/// the flags set here.
	/// </summary>
	public void ShowShopSummonEff00(List<SvrRewardItem> rewardList, int idx)
	{
		if (mg_ShopSummonEffPrefab00 == null)
			mg_ShopSummonEffPrefab00 = BundleResources.Load("Prefabs/UI/UIEff/ShopSummonEff00") as GameObject;

		CreateSummonEff(mg_ShopSummonEffPrefab00, rewardList.Count);
	}

	/// <summary>
	/// The summon effect for ten pulls.
	/// </summary>
	public void ShowShopSummonEff01(List<SvrRewardItem> rewardList, int idx)
	{
		if (mg_ShopSummonEffPrefab01 == null)
			mg_ShopSummonEffPrefab01 = BundleResources.Load("Prefabs/UI/UIEff/ShopSummonEff01") as GameObject;

		CreateSummonEff(mg_ShopSummonEffPrefab01, rewardList.Count);
	}

	/// <summary>
	/// The summon effect for five pulls.
	/// </summary>
	public void ShowShopSummonEff03(List<SvrRewardItem> rewardList, int idx)
	{
		if (mg_ShopSummonEffPrefab03 == null)
			mg_ShopSummonEffPrefab03 = BundleResources.Load("Prefabs/UI/UIEff/ShopSummonEff03") as GameObject;

		CreateSummonEff(mg_ShopSummonEffPrefab03, rewardList.Count);
	}

	void CreateSummonEff(GameObject Prefab, int SummonCount)
	{
		EpicTales.s_Instance.bShopSummon = true;
		EpicTales.s_Instance.bAchievementNotice = false;
		GoodsCanvas.s_Instance.bNotClickEscape = true;

		GameObject EffObj = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);
		EffObj.GetComponent<AnimationSummonEffect>().summonCount = SummonCount;
	}

	/// <summary>
	/// Shows the hero a summon brought. Once it is closed, CallBackMethod of CallBackObj goes on
	/// with the summon effect.
	/// </summary>
	public void ShowShopSummonHeroEff(BaseObj bo, CharacterGetType_E GetType, GameObject CallBackObj, string CallBackMethod)
	{
		if (mg_ShopSummonEffPrefab02 == null)
			mg_ShopSummonEffPrefab02 = BundleResources.Load("Prefabs/UI/UIEff/ShopSummonEff02") as GameObject;

		GameObject EffObj = CreateHeroGetEff(mg_ShopSummonEffPrefab02, bo, GetType);
		EffObj.GetComponent<Animation_Play_Effect>().SetCallBack(CallBackObj, CallBackMethod);
	}

	public void ShowEvolutionEff(BaseObj bo, CharacterGetType_E GetType)
	{
		if (mg_GradeUpEffPrefab == null)
			mg_GradeUpEffPrefab = BundleResources.Load("Prefabs/UI/UIEff/GradeUpEff") as GameObject;

		CreateHeroGetEff(mg_GradeUpEffPrefab, bo, GetType);
	}

	public void ShowReincarnationEff(BaseObj bo)
	{
		if (mg_ReincarnationEffPrefab == null)
			mg_ReincarnationEffPrefab = BundleResources.Load("Prefabs/UI/UIEff/ReincarnationEff") as GameObject;

		CreateHeroGetEff(mg_ReincarnationEffPrefab, bo, CharacterGetType_E.Reincarnation);
	}

	/// <summary>
	/// The hero-get effect reads its character from Animation_Play_Effect (HeroGetEff does, when its
	/// banner is enabled).
	/// </summary>
	GameObject CreateHeroGetEff(GameObject Prefab, BaseObj bo, CharacterGetType_E GetType)
	{
		GameObject EffObj = (GameObject)Instantiate(Prefab, Vector3.zero, Quaternion.identity);
		Animation_Play_Effect playEff = EffObj.GetComponent<Animation_Play_Effect>();
		playEff.m_BaseObj = bo;
		playEff.m_GetType = GetType;
		playEff.mi_Vnum = bo.m_iVnum;
		return EffObj;
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	// Mail
	/////////////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Shows the heroes a mailed random hero box gave, one after another: each waits until the one
	/// before is closed.
	/// </summary>
	public void MailRandomHero(List<ShopReward> rewardList)
	{
		StartCoroutine(CoMailRandomHero(rewardList));
	}

	IEnumerator CoMailRandomHero(List<ShopReward> rewardList)
	{
		if (mg_ShopSummonEffPrefab02 == null)
			mg_ShopSummonEffPrefab02 = BundleResources.Load("Prefabs/UI/UIEff/ShopSummonEff02") as GameObject;

		for (int i = 0; i < rewardList.Count; i++)
		{
			// As in the shop summon, the element is the reward's entry 2000 above its Vnum.
			BaseObj bo = new BaseObj(rewardList[i].Vnum);
			bo.heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[rewardList[i].Vnum + 2000];
			bo.m_iSoulStone = rewardList[i].HeroPiece;
			bo.m_iTranscendenceStone = rewardList[i].TotalHeroPiece;

			GameObject EffObj = CreateHeroGetEff(mg_ShopSummonEffPrefab02, bo, rewardList[i].bHaveHero ? CharacterGetType_E.ShopSummon : CharacterGetType_E.FirstSummon);
			while (EffObj != null)
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// A mailed steel island box plays the summon effect for its items; once the effect is closed
	/// the items are listed in the reward popup.
	/// </summary>
	public void MailSteelIslandReward(List<SvrRewardItem> effectList, List<SvrRewardItem> rewardList)
	{
		StartCoroutine(CoMailSteelIslandReward(effectList, rewardList));
	}

	IEnumerator CoMailSteelIslandReward(List<SvrRewardItem> effectList, List<SvrRewardItem> rewardList)
	{
		EpicTales.s_Instance.bSteelIslandSummon = true;

		if (effectList.Count == 1)
			ShowShopSummonEff00(effectList, 0);
		else if (effectList.Count == 5)
			ShowShopSummonEff03(effectList, 0);
		else
			ShowShopSummonEff01(effectList, 0);

		// UIEffBgBtn clears bShopSummon when the effect is closed.
		while (EpicTales.s_Instance.bShopSummon)
		{
			yield return null;
		}

		// UIEffBgBtn leaves these to the steel island path, which ends here.
		EpicTales.s_Instance.bSteelIslandSummon = false;
		EpicTales.s_Instance.bAchievementNotice = true;
		GoodsCanvas.s_Instance.bNotClickEscape = false;

		ShowPopup(POPUPNAME_E.AchievementRewardPopup);
		m_AchievementRewardPopup.SettingPopup(rewardList, true);
	}
}
