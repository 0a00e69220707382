/// <summary>
/// Turns a tap on a tutorial touch target into the game action that step asks for. Click has three
/// phases. First it clears EpicTales.isTutorial and runs the one branch selected by btn, driving
/// UIManager menus, popups and EpicTales state as if the player had tapped the real control. Then
/// it hides this object and the shared TutorialTouchMgr. Last, it advances the tutorial: it starts
/// CoTutoEnd or calls TutoDialogue, depending on btn and on the first tutorial stage that
/// EpicTales.IsTutorial reports. TutorialTouchMgr.SetTouchBtn sets isTutorial back to true and
/// shows the next target, so the two classes alternate.
/// </summary>
public class TutorialTouchInfo : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set per touch object. It selects both the action branch in Click and the progression case
	/// afterwards, so a single value drives both halves of Click.
	/// </summary>
	public eTutorialBtn btn;

	public TutorialTouchInfo()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Both if/else chains stop at the first match. A btn value with no action case still reaches
	/// the hide-and-progress code at the end.
	/// </summary>
	public void Click()
	{
		// Cleared before any action runs, so every menu call below sees the flag as false.
		// TutorialTouchMgr.SetTouchBtn sets it to true again.
		EpicTales.s_Instance.isTutorial = false;
		if (btn == eTutorialBtn.Summon)
		{
			UIManager.s_Instance.m_ShopMenu.BuyTutoShop();
		}
		else if (btn == eTutorialBtn.Back)
		{
			UIManager.s_Instance.NowMenuHide();
		}
		else if (btn == eTutorialBtn.ShopMenu)
		{
			// The menu is shown first and then populated by SettingMenu. The WorldMap,
			// AdventureMenu and AchievementMenu cases use the same order.
			UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
			UIManager.s_Instance.m_ShopMenu.SettingMenu();
		}
		else if (btn == eTutorialBtn.HeroMenu)
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
		}
		else if (btn == eTutorialBtn.DohaHeroSelect)
		{
			// If the hero select canvas is missing or inactive, no hero is selected. The touch
			// object is still hidden and the tutorial still progresses below.
			if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf)
			{
				// Looked up by the fixed key 2002 in heroElementDic. The Roland branch below uses
				// 2001 the same way.
				HeroElement dohaHero = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[2002];
				UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, dohaHero);
			}
		}
		else if (btn == eTutorialBtn.DohaHeroWakeUp)
		{
			// The effect is shown for baseObjDic[2] before its values change. The object's grade
			// is then set to 1 and its soul stones to 0 directly in client state. The stat
			// recompute, notify refresh and hero place menu refresh that follow bring derived
			// values and UI in line with the new grade.
			UIManager.s_Instance.ShowEvolutionEff(EpicTales.s_Instance.baseObjDic[2], CharacterGetType_E.WakeUp);
			EpicTales.s_Instance.baseObjDic[2].m_iGrade = 1;
			EpicTales.s_Instance.baseObjDic[2].m_iSoulStone = 0;
			EpicTales.s_Instance.baseObjDic[2].SetUpdateCharStat();
			EpicTales.s_Instance.m_InfoNotifyData.setNotify();
			UIManager.s_Instance.m_HeroPlaceMenu.GradeStarUpdate();
			UIManager.s_Instance.m_HeroPlaceMenu.ReSetting(EpicTales.s_Instance.baseObjDic[2].heroElement.heroID);
		}
		else if (btn == eTutorialBtn.WorldMap)
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
			UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false);
			// Cleared after the world map menu is set up, so the saved last material item is 0 for
			// whatever reads it next.
			EpicTales.s_Instance.m_SaveMenuInfo.mi_LastMaterialItemVnum = 0;
		}
		else if (btn == eTutorialBtn.AdventureMenu)
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);
			// currentKind and currentActNum are assigned before SettingMenu is called, so
			// SettingMenu sees the Adventure kind and act 0.
			UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.Adventure;
			UIManager.s_Instance.m_AdventureMenu.currentActNum = 0;
			UIManager.s_Instance.m_AdventureMenu.SettingMenu();
		}
		else if (btn == eTutorialBtn.Stage1Click)
		{
			// Takes the first stage (index 0) of adventure 1001. Its stage info is stored before
			// the popup is shown and set up, so SettingPopup reads it. Stage2Click does the same
			// with index 1.
			StageElement firstStage = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[1001].stageElement[0];
			EpicTales.s_Instance.stageInfo.SetStageInfo(1001, firstStage.StageNum);
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup, false);
			UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
		}
		else if (btn == eTutorialBtn.RolandHeroSlotClick)
		{
			// Opens user tab 6. CamiHeroSlotClick uses tab 4 in the same way.
			UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.userTabs[6].ClickUserTab();
		}
		else if (btn == eTutorialBtn.RolandBattleHeroSelect)
		{
			// Repeats a manual pick of the cell at scroller index 1 (Cami uses index 0). The
			// panel's click index is set, the tab shows the cell, and the cell's charVNum is
			// written into m_heroVnum at the slot held in currentClickUserTabIdx at that moment.
			// Finally the battle power text and alarm images are recomputed from the new party.
			NineUnitPanelCellInfo rolandCell = (NineUnitPanelCellInfo)UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.heroPanelScoller[1];
			UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.SetCurrentClickTabIdx(rolandCell.idx);
			UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingSelectTab(rolandCell);
			// The slot index comes from whatever currentClickUserTabIdx holds now, so the
			// slot-click step must already have set it.
			EpicTales.s_Instance.m_heroVnum[UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx] = rolandCell.charVNum;
			UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingBattlePowerText();
			UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.AllCheckCharAlarmImage();
		}
		else if (btn == eTutorialBtn.AutoMatchClick)
		{
			UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.ClickAutoBatchPositionBtn();
		}
		else if (btn == eTutorialBtn.ChangeClick)
		{
			UIManager.s_Instance.m_NineUnitSelectPopup.DisconnectChangeParty(true);
		}
		else if (btn == eTutorialBtn.ChangeNetworkClick)
		{
			UIManager.s_Instance.m_NineUnitSelectPopup.SetStageParty(true);
		}
		else if (btn == eTutorialBtn.BattleStart)
		{
			UIManager.s_Instance.m_NineUnitSelectPopup.fiveBattleStartBtn.StartBattle();
		}
		else if (btn == eTutorialBtn.Main)
		{
			// The scene load is requested first, then the splash is hidden.
			SceneDefine.LoadScene("MainScene");
			EpicTales.s_Instance.splashScreen.ShowSplash(false);
		}
		else if (btn == eTutorialBtn.AchievementMenu)
		{
			UIManager.s_Instance.ShowMenu(MENUNAME_E.AchievementMenu);
			UIManager.s_Instance.m_AchievementMenu.SettingMenu();
		}
		else if (btn == eTutorialBtn.AchievementTake)
		{
			// Always claims the achievement at the fixed index 6.
			UIManager.s_Instance.m_AchievementMenu.GetAchievementItem(6);
		}
		else if (btn == eTutorialBtn.AchievementPopupCloseBtn)
		{
			UIManager.s_Instance.HidePopup(POPUPNAME_E.AchievementRewardPopup);
		}
		else if (btn == eTutorialBtn.SideMenuBtn)
		{
			GoodsCanvas.s_Instance.ClickRightMenuBtn();
		}
		else if (btn == eTutorialBtn.RolandHeroSelect || btn == eTutorialBtn.RolandHeroSelect2)
		{
			if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf)
			{
				HeroElement rolandHero = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[2001];
				UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, rolandHero);
			}
		}
		else if (btn == eTutorialBtn.Equip1Select)
		{
			// Equip1 to Equip3 map to m_EquipBtn indices 0 to 2.
			UIManager.s_Instance.m_HeroPlaceMenu.m_EquipBtn[0].Click();
		}
		else if (btn == eTutorialBtn.Equip2Select)
		{
			UIManager.s_Instance.m_HeroPlaceMenu.m_EquipBtn[1].Click();
		}
		else if (btn == eTutorialBtn.Equip3Select)
		{
			UIManager.s_Instance.m_HeroPlaceMenu.m_EquipBtn[2].Click();
		}
		else if (btn == eTutorialBtn.EquipReinforcementBtn)
		{
			// EquipReinforcementBtn and EquipUpgradeBtn both call ClickReinforce. They differ only
			// in which tutorial stage reacts to them.
			UIManager.s_Instance.m_HeroEquipMenu.ClickReinforce();
		}
		else if (btn == eTutorialBtn.EquipReinforcementPopupClose)
		{
			UIManager.s_Instance.m_HeroEquipReinforcePopup.ClickClose();
		}
		else if (btn == eTutorialBtn.EquipPopupUpgradeBtn)
		{
			UIManager.s_Instance.m_HeroEquipGradeUpAskPopup.ClickOk();
		}
		else if (btn == eTutorialBtn.EquipUpgradeBtn)
		{
			UIManager.s_Instance.m_HeroEquipMenu.ClickReinforce();
		}
		else if (btn == eTutorialBtn.EquipUpgradePopupClose)
		{
			UIManager.s_Instance.m_HeroPlaceEquipGradeUpPopup.ClickClose();
		}
		else if (btn == eTutorialBtn.HeroListEquip1Select)
		{
			// Selects equip slot 0 of the hero in baseObjDic[1]. The Equip2 and Equip3 list cases
			// use slots 1 and 2.
			UIManager.s_Instance.m_HeroSelectCanvas.SelectEquip(true, EpicTales.s_Instance.baseObjDic[1].heroElement, 0);
		}
		else if (btn == eTutorialBtn.HeroListEquip2Select)
		{
			UIManager.s_Instance.m_HeroSelectCanvas.SelectEquip(true, EpicTales.s_Instance.baseObjDic[1].heroElement, 1);
		}
		else if (btn == eTutorialBtn.HeroListEquip3Select)
		{
			UIManager.s_Instance.m_HeroSelectCanvas.SelectEquip(true, EpicTales.s_Instance.baseObjDic[1].heroElement, 2);
		}
		else if (btn == eTutorialBtn.ReinforcementMaterial1Select)
		{
			UIManager.s_Instance.m_HeroEquipMenu.ClickMaterial(0);
		}
		else if (btn == eTutorialBtn.StageRight1Select)
		{
			// Opens stage 100102 of adventure 1001 directly by number instead of through the stage
			// list.
			UIManager.s_Instance.CallStageByNumber(1001, 100102, true);
		}
		else if (btn == eTutorialBtn.CamiHeroSlotClick)
		{
			UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.userTabs[4].ClickUserTab();
		}
		else if (btn == eTutorialBtn.CamiBattleHeroSelect)
		{
			NineUnitPanelCellInfo camiCell = (NineUnitPanelCellInfo)UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.heroPanelScoller[0];
			UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.SetCurrentClickTabIdx(camiCell.idx);
			UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingSelectTab(camiCell);
			EpicTales.s_Instance.m_heroVnum[UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx] = camiCell.charVNum;
			UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingBattlePowerText();
			UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.AllCheckCharAlarmImage();
		}
		else if (btn == eTutorialBtn.Stage2Click)
		{
			StageElement secondStage = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[1001].stageElement[1];
			EpicTales.s_Instance.stageInfo.SetStageInfo(1001, secondStage.StageNum);
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup, false);
			UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
		}
		else if (btn == eTutorialBtn.RolandPopupUpgradeBtn)
		{
			UIManager.s_Instance.m_HeroUpGradeAskPopup.ClickOk();
		}
		else if (btn == eTutorialBtn.RolandUpgradeBtn)
		{
			UIManager.s_Instance.m_HeroPlaceMenu.ShowHeroUpGradeAskPopup();
		}
		else if (btn == eTutorialBtn.RolandUpgradePopupClose)
		{
			UIManager.s_Instance.m_HeroUpgradePopup.HidePopup();
		}
		else if (btn == eTutorialBtn.SkillTabClick)
		{
			UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(HeroPlaceRightMenu_E.Skill);
		}
		else if (btn == eTutorialBtn.TutoRewardPopupClose)
		{
			UIManager.s_Instance.m_TutorialRewardPopup.HidePopup();
		}
		else if (btn == eTutorialBtn.TrainingClick)
		{
			UIManager.s_Instance.m_ProductionMenuManager.CllickTrainingSchool();
		}
		else if (btn == eTutorialBtn.TrainingSlotClick)
		{
			UIManager.s_Instance.m_TrainingShcoolPopup.ShowHeroSelectPopup(0);
		}
		else if (btn == eTutorialBtn.TrainingHeroClick)
		{
			UIManager.s_Instance.m_TrainingShcoolPopup.detailPopup.OnSelectTrainingHero(0);
		}
		else if (btn == eTutorialBtn.TrainingHeroPopupClose)
		{
			UIManager.s_Instance.m_TrainingShcoolPopup.detailPopup.CompleteSelect();
		}
		else if (btn == eTutorialBtn.TrainingPlusBtnClick)
		{
			UIManager.s_Instance.m_TrainingShcoolPopup.detailPopup.IncTrainingStep();
		}
		else if (btn == eTutorialBtn.TrainingStartClick)
		{
			UIManager.s_Instance.m_TrainingShcoolPopup.detailPopup.DoTraining();
		}
		else if (btn == eTutorialBtn.FriendRecruitmentClick)
		{
			UIManager.s_Instance.m_CooperativeMenu.ClickMenuBtn(1);
		}
		else if (btn == eTutorialBtn.FoodClick)
		{
			// Triggers the guided eat on the first food cell only.
			UIManager.s_Instance.m_HeroPlaceFoodPopup.m_HeroPlaceFoodItemCell[0].ClickGuideEat();
		}
		else if (btn == eTutorialBtn.TownSlotClick)
		{
			UIManager.s_Instance.m_TownPopup.ClickHeroSlot(0);
		}
		else if (btn == eTutorialBtn.TownHeroClick)
		{
			UIManager.s_Instance.m_TownPopup.m_HeroSelect.HeroSelect(0);
		}
		else if (btn == eTutorialBtn.TownDispatchClick)
		{
			UIManager.s_Instance.m_TownPopup.m_HeroSelect.ClickDispatch();
		}
		else if (btn == eTutorialBtn.PortExchangeClick)
		{
			// ClickExchange runs first so the exchange popup's scroller is filled before it is
			// searched. The loop scans cells in order for item Vnum 60360 and stops at the first
			// hit. For example, with 5 cells and the match at position 3, exchangeInfo is that
			// cell and FocusIndex scrolls to its mi_Index. With no match, exchangeInfo is the last
			// cell. With no cells at all, it stays the newly constructed instance.
			UIManager.s_Instance.m_PortPopup.ClickExchange();
			PortExchangeItemCellInfo exchangeInfo = new PortExchangeItemCellInfo();
			for (int i = 0; i < UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ReuseableScroller.Count; i++)
			{
				exchangeInfo = (PortExchangeItemCellInfo)UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ReuseableScroller[i];
				if (exchangeInfo.m_ProtoItem.Vnum == 60360)
				{
					break;
				}
			}
			UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ReuseableScroller.FocusIndex(exchangeInfo.mi_Index);
		}
		else if (btn == eTutorialBtn.PortItemClick)
		{
			// Uses the same search as PortExchangeClick, but the exchange popup must already be
			// open because nothing here opens it. The count popup is activated before SettingPopup
			// fills it with the found item, its index and its current selected count.
			PortExchangeItemCellInfo itemInfo = new PortExchangeItemCellInfo();
			for (int j = 0; j < UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ReuseableScroller.Count; j++)
			{
				itemInfo = (PortExchangeItemCellInfo)UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ReuseableScroller[j];
				if (itemInfo.m_ProtoItem.Vnum == 60360)
				{
					break;
				}
			}
			UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ItemCountPopup.gameObject.SetActive(true);
			UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ItemCountPopup.SettingPopup(itemInfo.m_ProtoItem, itemInfo.mi_Index, itemInfo.mi_SelectCount);
		}
		else if (btn == eTutorialBtn.PortPlusClick)
		{
			// Plus, then OK on the count popup, match the two guided taps that follow
			// PortItemClick.
			UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ItemCountPopup.ClickPlus();
		}
		else if (btn == eTutorialBtn.PortPlusPopupCloseClick)
		{
			UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ItemCountPopup.ClickOk();
		}
		else if (btn == eTutorialBtn.PortExchangeEndClick)
		{
			UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().ClickOk();
		}
		else if (btn == eTutorialBtn.PortExchangePopupClose)
		{
			UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().ClickExit();
		}
		else if (btn == eTutorialBtn.PortSlotClick)
		{
			// Always taps the first port item cell.
			UIManager.s_Instance.m_PortPopup.m_PortItemCell[0].Click();
		}
		else if (btn == eTutorialBtn.PortBuyPopupCloseClick)
		{
			UIManager.s_Instance.m_PortPopup.PortItemBuy();
		}
		else if (btn == eTutorialBtn.PortBuyResultCloseClick)
		{
			UIManager.s_Instance.m_PortPopup.PortItemGet();
		}
		else if (btn == eTutorialBtn.MagicSlotClick)
		{
			// The cells are collected from the scroller's Grid child in hierarchy order, which
			// need not match their cell indices. The loop therefore matches on mi_CellIndex == 0
			// rather than array position. If no cell has index 0, nothing is clicked.
			MakeItemCell[] makeItemCells = UIManager.s_Instance.m_MagicsocietyPopup.m_ReuseableScroller.transform.FindChild("Grid").GetComponentsInChildren<MakeItemCell>();
			for (int k = 0; k < makeItemCells.Length; k++)
			{
				if (makeItemCells[k].mi_CellIndex == 0)
				{
					makeItemCells[k].ClickItem(0);
					break;
				}
			}
		}
		else if (btn == eTutorialBtn.MagicProductClick)
		{
			UIManager.s_Instance.m_MagicsocietyPopup.ClickMake();
		}
		else if (btn == eTutorialBtn.FusionAddClick)
		{
			UIManager.s_Instance.m_FusionMenuManager.ClickPointAdd();
		}
		else if (btn == eTutorialBtn.FusionAddPopupSlot1Click)
		{
			// Fusion slots 1 to 3 select soul stone cells 0 to 2.
			UIManager.s_Instance.m_FusionSoulStoneInvenPopup.SelectCell(0);
		}
		else if (btn == eTutorialBtn.FusionAddPopupSlot2Click)
		{
			UIManager.s_Instance.m_FusionSoulStoneInvenPopup.SelectCell(1);
		}
		else if (btn == eTutorialBtn.FusionAddPopupSlot3Click)
		{
			UIManager.s_Instance.m_FusionSoulStoneInvenPopup.SelectCell(2);
		}
		else if (btn == eTutorialBtn.FusionPopupAddClick)
		{
			UIManager.s_Instance.m_FusionSoulStoneInvenPopup.ClickComplete();
		}
		else if (btn == eTutorialBtn.FusionExchangeClick)
		{
			UIManager.s_Instance.m_FusionMenuManager.ClickUpgrade(0);
		}
		else if (btn == eTutorialBtn.FusionExchangePopupClick)
		{
			UIManager.s_Instance.m_FusionExchangePopup.ClickExchange();
		}
		else if (btn == eTutorialBtn.FusionExtractionClick)
		{
			UIManager.s_Instance.m_FusionMenuManager.ClickExtraction(0);
		}
		else if (btn == eTutorialBtn.FusionExtractionPopupClick)
		{
			// The popup is called with 1, while the menu's ClickExtraction above is called with 0.
			UIManager.s_Instance.m_FusionExtractionPopup.ClickExtraction(1);
		}
		else if (btn == eTutorialBtn.MineStartClick)
		{
			UIManager.s_Instance.m_MinePopup.ClickResetMine();
		}
		else if (btn == eTutorialBtn.MineSlot1Click)
		{
			// The five mine steps tap rock cells 7, 12, 14, 11 and 16 in that order.
			UIManager.s_Instance.m_MinePopup.m_RockCells[7].Click();
		}
		else if (btn == eTutorialBtn.MineSlot2Click)
		{
			UIManager.s_Instance.m_MinePopup.m_RockCells[12].Click();
		}
		else if (btn == eTutorialBtn.MineSlot3Click)
		{
			UIManager.s_Instance.m_MinePopup.m_RockCells[14].Click();
		}
		else if (btn == eTutorialBtn.MineSlot4Click)
		{
			UIManager.s_Instance.m_MinePopup.m_RockCells[11].Click();
		}
		else if (btn == eTutorialBtn.MineSlot5Click)
		{
			UIManager.s_Instance.m_MinePopup.m_RockCells[16].Click();
		}
		// Reached for every btn value. It hides this target and the whole touch manager until
		// SetTouchBtn shows the next one.
		base.gameObject.SetActive(false);
		EpicTales.s_Instance.tutorialTouchMgr.gameObject.SetActive(false);
		// Any positive m_tutoGuideIdx starts CoTutoEnd, whatever the stage or button.
		if (EpicTales.s_Instance.m_tutoGuideIdx > 0)
		{
			// The coroutine runs on EpicTales.s_Instance because this object was just deactivated.
			// Unity does not run coroutines on a behaviour whose object is inactive.
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
		// Stages are tested from 0 upward, and only the first stage that IsTutorial reports is
		// handled. Inside that stage, a listed button either ends the step through CoTutoEnd or
		// opens a numbered dialogue through TutoDialogue. Buttons not listed for that stage do
		// neither.
		if (EpicTales.IsTutorial(0))
		{
			// Back advances only when m_tutoStep is 5, 9 or 10. In any other step it just hides
			// the target.
			if (btn == eTutorialBtn.Back && (EpicTales.m_tutoStep == 5L || EpicTales.m_tutoStep == 9L || EpicTales.m_tutoStep == 10L))
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.AdventureMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.Stage1Click)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.RolandHeroSlotClick)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.RolandBattleHeroSelect)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.AutoMatchClick)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.ChangeClick)
			{
				// ChangeClick moves on through dialogue 20 instead of ending the step.
				EpicTales.s_Instance.TutoDialogue(20);
			}
		}
		else if (EpicTales.IsTutorial(1))
		{
			if (btn == eTutorialBtn.WorldMap)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.AdventureMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.Stage1Click)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(2))
		{
			if (btn == eTutorialBtn.AchievementMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(3))
		{
			if (btn == eTutorialBtn.AchievementPopupCloseBtn)
			{
				// In stage 3, closing the achievement popup opens dialogue 22 and the Roland pick
				// opens dialogue 23. The other listed buttons end the step.
				EpicTales.s_Instance.TutoDialogue(22);
			}
			else if (btn == eTutorialBtn.SideMenuBtn)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.RolandHeroSelect)
			{
				EpicTales.s_Instance.TutoDialogue(23);
			}
			else if (btn == eTutorialBtn.Equip1Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(4))
		{
			if (btn == eTutorialBtn.EquipReinforcementPopupClose)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroListEquip1Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(5))
		{
			// Stage 5 covers the longest run. Closing the upgrade popup opens dialogue 24. Both
			// StageRight1Select and Stage2Click open dialogue 25. Every other listed button ends
			// the step.
			if (btn == eTutorialBtn.EquipUpgradePopupClose)
			{
				EpicTales.s_Instance.TutoDialogue(24);
			}
			else if (btn == eTutorialBtn.Equip2Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.ReinforcementMaterial1Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.StageRight1Select)
			{
				EpicTales.s_Instance.TutoDialogue(25);
			}
			else if (btn == eTutorialBtn.CamiHeroSlotClick)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.CamiBattleHeroSelect)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.WorldMap)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.AdventureMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.Stage2Click)
			{
				EpicTales.s_Instance.TutoDialogue(25);
			}
		}
		else if (EpicTales.IsTutorial(6))
		{
			if (btn == eTutorialBtn.WorldMap)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.AdventureMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.Stage2Click)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(7))
		{
			if (btn == eTutorialBtn.HeroMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.RolandHeroSelect2)
			{
				// In stage 7, selecting RolandHeroSelect2 opens dialogue 28 instead of ending the
				// step.
				EpicTales.s_Instance.TutoDialogue(28);
			}
			else if (btn == eTutorialBtn.Equip2Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(8))
		{
			if (btn == eTutorialBtn.EquipReinforcementPopupClose)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroListEquip2Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(9))
		{
			if (btn == eTutorialBtn.EquipUpgradePopupClose)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.Equip3Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroListEquip3Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(10))
		{
			if (btn == eTutorialBtn.EquipReinforcementPopupClose)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroListEquip3Select)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(11))
		{
			if (btn == eTutorialBtn.EquipUpgradePopupClose)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.HeroMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.RolandHeroSelect2)
			{
				// In stage 11, RolandHeroSelect2 ends the step. Stage 12 handles the same button
				// the same way, but closing the upgrade popup there opens dialogue 29.
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.RolandUpgradeBtn)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
		else if (EpicTales.IsTutorial(12))
		{
			if (btn == eTutorialBtn.RolandUpgradePopupClose)
			{
				EpicTales.s_Instance.TutoDialogue(29);
			}
			else if (btn == eTutorialBtn.HeroMenu)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
			else if (btn == eTutorialBtn.RolandHeroSelect2)
			{
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
			}
		}
	}
}
