/*
 * Fills the pre-battle enemy preview from EpicTales.s_Instance.stageInfo, with a branch for each
 * stage type (Adventure, Dungeon, Arena, HeroStory, GoldenIslands). SettingEnemyTabs is the entry
 * point and runs seven steps in a fixed order: enemy portraits, battle buttons, battle power and
 * race icon, reward list, shoe cost, party skill button and notification markers. Adventure and
 * Dungeon read a StageElement from the proto data dictionaries keyed by iMapIdx. Arena and
 * HeroStory read enemy IDs from the last entry of roundInfo. GoldenIslands swaps the fixed grid
 * for a scrolling list of island cells.
 */
using UnityEngine;
using System.Collections.Generic;

public class NineUnitEnemyTabManager : MonoBehaviour {

	/// <summary>
	/// Reward slots filled by SettingRewardItemList; slots past the stage's reward count are
	/// emptied rather than hidden.
	/// </summary>
	public DungeonRewardItem[] itemList;
	public GameObject itemListObj;

	public GameObject battleStartBtn;

	/// <summary>
	/// Fixed grid tabs, where tab i shows enemy list entry i; Awake stamps each tab with its array
	/// index.
	/// </summary>
	public NineUnitEnemyTab[] enemyTabs;

	/// <summary>
	/// Used only for GoldenIslands, which can list more enemies than the fixed grid and scrolls
	/// instead.
	/// </summary>
	public GoldIslandEnemyCell[] islandEnemyCellList;

	public LocalizedText battlePowerText;
	public UnityEngine.UI.Text needShoesNumText;
	public UnityEngine.UI.Image mainRaceImage;

	public GameObject partySkillInfoBtn;
	public UnityEngine.UI.Text itemListTitleText;

	public GameObject autoBattleBtnNoti;
	public GameObject battleStartBtnNoti;

	public GameObject retryBattleBtn;

	public GameObject commonGrid;
	public UnityEngine.UI.ScrollRect islandScroll;
	public GameObject islandGrid;
	/// <summary>
	/// Local x position the island grid is reset to each time golden island enemies are shown, so
	/// the list always starts from the same place.
	/// </summary>
	private float islandGridStartPos = 320;

	/// <summary>
	/// 황관전장 보상창 띄우는 버튼
	/// </summary>
	public GameObject crownRewardExam;
	public GameObject heroComplateBtn;

	/// <summary>
	/// Gives each tab its slot index before any setting call reads panelIdx.
	/// </summary>
	private void Awake() {
		for(int i = 0; i < enemyTabs.Length; i++) {
			enemyTabs[i].panelIdx = i;
		}
	}

	/// <summary>
	/// Every step reads the same stageInfo, so stageInfo must already describe the stage about to
	/// be shown.
	/// </summary>
	public void SettingEnemyTabs() {
		SettingEnemyTabImage();
		SetBattleStartBtn();
		SettingBattlePowerTextAndRace();
		SettingRewardItemList();
		SetShoesText();
		SetPartySkillInfoBtn();
		SetNotiObj();
	}

	/// <summary>
	/// Clears only the fixed grid tabs; island cells keep their state.
	/// </summary>
	public void SettingAllEmpty() {
		for(int i = 0; i < enemyTabs.Length; i++) {
			enemyTabs[i].SettingEnemyEmptyImage(true);
		}
	}

	/// <summary>
	/// Hides the crown reward and hero complete buttons first, so only the branch that applies
	/// turns them back on; HeroStory and Arena leave the start and retry buttons as they were.
	/// </summary>
	private void SetBattleStartBtn() {
		if(crownRewardExam != null)
			crownRewardExam.SetActive(false);

		if (heroComplateBtn != null)
			heroComplateBtn.SetActive(false);

		switch (EpicTales.s_Instance.stageInfo.stageType) {
			case eStageType.Adventure: {
					if (battleStartBtn != null)
						battleStartBtn.SetActive(true);

					// Adventure with iBattleType 2 or higher hides retry, shows the crown reward
					// button, and lets the stage's ClearStar choose the main button: ClearStar 3
					// shows hero complete, while ClearStar 2 shows battle start; lower battle
					// types show retry instead.
					if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure &&
						EpicTales.s_Instance.stageInfo.iBattleType >= 2)
					{
						if (retryBattleBtn != null)
							retryBattleBtn.SetActive(false);

						if (crownRewardExam != null)
							crownRewardExam.SetActive(true);

						StageElement tempStageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
						if (tempStageElement.ClearStar >= 3)
						{
							if (heroComplateBtn != null)
								heroComplateBtn.SetActive(true);

							if (battleStartBtn != null)
								battleStartBtn.SetActive(false);
						}
						else
						{
							if (heroComplateBtn != null)
								heroComplateBtn.SetActive(false);

							if (battleStartBtn != null)
								battleStartBtn.SetActive(true);
						}
					}
					else
					{
						if (retryBattleBtn != null)
							retryBattleBtn.SetActive(true);
					}
				}
				break;
			case eStageType.GoldenIslands: {
					if (battleStartBtn != null)
						battleStartBtn.SetActive(false);

					if (retryBattleBtn != null)
						retryBattleBtn.SetActive(false);
				}
				break;
			case eStageType.Dungeon: {
					if (retryBattleBtn != null)
						retryBattleBtn.SetActive(true);

					if (battleStartBtn != null)
						battleStartBtn.SetActive(true);
				}
				break;
		}
	}

	/// <summary>
	/// Other stage types leave the previous text in place; iReqStone 5 displays as "x5".
	/// </summary>
	private void SetShoesText() {
		if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure || 
			EpicTales.s_Instance.stageInfo.stageType == eStageType.Dungeon) {
			needShoesNumText.text = string.Format("x{0}", EpicTales.s_Instance.stageInfo.iReqStone);
		}
	}

	/// <summary>
	/// Only Adventure and Dungeon resolve a stage element, so only they refill the slots;
	/// GoldenIslands just hides the list, and other types change nothing.
	/// </summary>
	private void SettingRewardItemList() {
		StageElement tempStageElement = null;
		switch(EpicTales.s_Instance.stageInfo.stageType) {
			case eStageType.Dungeon: {
					if (itemListObj != null)
						itemListObj.SetActive(true);

					itemListTitleText.text = Translation.GetStr(10111);
					tempStageElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
				}	
				break;
			case eStageType.Adventure: {
					if (itemListObj != null)
						itemListObj.SetActive(true);

					// The title text ID depends on the battle type, using the same iBattleType 2
					// threshold as SetBattleStartBtn.
					itemListTitleText.text = Translation.GetStr(EpicTales.s_Instance.stageInfo.iBattleType >= 2 ? 4288 : 10111);
					tempStageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
				}
				break;
			case eStageType.GoldenIslands: {
					if (itemListObj != null)
						itemListObj.SetActive(false);
				} break;
		}

		if (tempStageElement != null)
		{
			for (int i = 0; i < itemList.Length; i++)
			{
				// ItemIDList and ItemCntList are read in parallel by index, so the count list must
				// be at least as long as the ID list; with 3 rewards and 5 slots, slots 0 to 2 are
				// filled and slots 3 and 4 emptied.
				if (tempStageElement.Reward.ItemIDList.Count <= i)
				{
					itemList[i].EmptyItem();
				}
				else
				{
					// The last argument is true only for battle types below 2.
					itemList[i].SettingItem(tempStageElement.Reward.ItemIDList[i], tempStageElement.Reward.ItemCntList[i], EpicTales.s_Instance.stageInfo.iBattleType < 2);
				}
			}
		}
	}

	/// <summary>
	/// The text is shown up front, and the GoldenIslands branch hides it again; Arena and HeroStory
	/// leave the race icon unchanged.
	/// </summary>
	private void SettingBattlePowerTextAndRace() {
		battlePowerText.gameObject.SetActive(true);
		switch (EpicTales.s_Instance.stageInfo.stageType) {
			case eStageType.Adventure: {
					StageElement tempStageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageNum);
					mainRaceImage.sprite = EpicTales.s_Instance.getHeroHexagonRaceIcon(tempStageElement.mainRace);
					battlePowerText.text = string.Format("{0} {1}", Translation.GetStr(4035), tempStageElement.BattlePower);
				}
				break;
			case eStageType.HeroStory: {
					// The cell index is (iStageNum % 400101) % 4; for example, 400106 gives 5 and
					// then 1, so the result must be a valid index into stageCellList.
					battlePowerText.text = string.Format("{0} {1}", Translation.GetStr(4033), UIManager.s_Instance.m_HeroStoryMenu.secondStep.stageCellList[(EpicTales.s_Instance.stageInfo.iStageNum % 400101) % 4].GetHeroStoryBattlePower());
				}
				break;
			case eStageType.Dungeon: {
					StageElement tempStageElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageNum);
					battlePowerText.text = string.Format("{0} {1}", Translation.GetStr(4035), tempStageElement.BattlePower);
					mainRaceImage.sprite = EpicTales.s_Instance.getHeroHexagonRaceIcon(tempStageElement.mainRace);
				}
				break;
			case eStageType.Arena: {
					// Arena shows the BattlePower of the partner clicked in the arena menu.
					battlePowerText.text = string.Format("{0} {1}", Translation.GetStr(4033), EpicTales.s_Instance.m_ArenaPartner[UIManager.s_Instance.m_ArenaMenu.clickPartnerIdx].BattlePower);
				}
				break;
			case eStageType.GoldenIslands: {
					StageElement tempStageElement = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].stageElement;
					battlePowerText.gameObject.SetActive(false);
					// The race icon comes from m_goldenIslandSoloRaceType, not from the stage
					// element.
					mainRaceImage.sprite = EpicTales.s_Instance.getHeroHexagonRaceIcon(EpicTales.s_Instance.m_goldenIslandSoloRaceType);
				} break;
		}
	}
		
	private void SettingEnemyTabImage() {
		// An empty stage name returns early, so the tabs keep whatever they showed before.
		if(EpicTales.s_Instance.stageInfo.stageName == string.Empty) {
			return;
		}

		switch(EpicTales.s_Instance.stageInfo.stageType) {
			case eStageType.Adventure: {
					commonGrid.SetActive(true);
					islandScroll.gameObject.SetActive(false);

					StageElement tempStageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
					// Entry i of ShowEnemyList goes to tab i; tabs past the list's end, and IDs
					// missing from heroElementDic, are shown empty.
					List<int> tempEnemyList = tempStageElement.ShowEnemyList;
					for(int i = 0; i < enemyTabs.Length; i++) {
						if(tempEnemyList.Count <= i) {
							enemyTabs[i].SettingEnemyEmptyImage(true);
							continue;
						}

						if(EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(tempEnemyList[i])) {
							NineUnitPanelCellInfo tempInfo = new NineUnitPanelCellInfo();
							tempInfo.charVNum = tempEnemyList[i];
							tempInfo.idx = i;

							enemyTabs[i].SettingTabImage(tempInfo);
						}
						else {
							enemyTabs[i].SettingEnemyEmptyImage(true);
						}
					}
				}
				break;
			case eStageType.Dungeon: {
					commonGrid.SetActive(true);
					islandScroll.gameObject.SetActive(false);

					StageElement tempStageElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
					List<int> tempEnemyList = tempStageElement.ShowEnemyList;
					for (int i = 0; i < enemyTabs.Length; i++)
					{
						if (tempEnemyList.Count <= i)
						{
							enemyTabs[i].SettingEnemyEmptyImage(true);
							continue;
						}

						if (EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(tempEnemyList[i]))
						{
							NineUnitPanelCellInfo tempInfo = new NineUnitPanelCellInfo();
							tempInfo.charVNum = tempEnemyList[i];
							tempInfo.idx = i;

							enemyTabs[i].SettingTabImage(tempInfo);
						}
						else
						{
							enemyTabs[i].SettingEnemyEmptyImage(true);
						}
					}
				}
				break;
			case eStageType.Arena: {
					// Enemy IDs come from the last round; the list is indexed for every tab, so it
					// must hold at least enemyTabs.Length entries, and an ID of 0 marks an empty
					// slot.
					int tempRoundIdx = EpicTales.s_Instance.stageInfo.roundInfo.Count - 1;
					List<int> tempEnemyList = EpicTales.s_Instance.stageInfo.roundInfo[tempRoundIdx].enemyID;
					List<ArenaSystem.ArenaHero> arenaHero = EpicTales.s_Instance.m_ArenaPartner[UIManager.s_Instance.m_ArenaMenu.clickPartnerIdx].heroList;
					for (int i = 0; i < enemyTabs.Length; i++) {
						if (tempEnemyList[i] != 0) {
							NineUnitPanelCellInfo tempInfo = new NineUnitPanelCellInfo();
							tempInfo.charVNum = tempEnemyList[i];
							tempInfo.idx = i;

							// Attaches the partner hero whose LocNo equals the slot index; if no
							// hero matches, arenaHero stays null.
							for (int j = 0; j < arenaHero.Count; j++) {
								if (i == arenaHero[j].LocNo) {
									tempInfo.arenaHero = arenaHero[j];
									break;
								}
							}

							enemyTabs[i].SettingTabImage(tempInfo);
						}
						else {
							enemyTabs[i].SettingEnemyEmptyImage(true);
						}
					}
				}
				break;
			case eStageType.HeroStory: {
					int tempRoundIdx = EpicTales.s_Instance.stageInfo.roundInfo.Count - 1;
					List<int> tempEnemyList = EpicTales.s_Instance.stageInfo.roundInfo[tempRoundIdx].enemyID;
					for (int i = 0; i < enemyTabs.Length; i++) {
						if (tempEnemyList[i] != 0) {
							NineUnitPanelCellInfo tempInfo = new NineUnitPanelCellInfo();
							tempInfo.charVNum = tempEnemyList[i];
							tempInfo.idx = i;
							enemyTabs[i].SettingTabImage(tempInfo);
						}
						else {
							enemyTabs[i].SettingEnemyEmptyImage(true);
						}
					}
				}
				break;
			case eStageType.GoldenIslands: {
					commonGrid.SetActive(false);
					islandScroll.gameObject.SetActive(true);
					// Resets the grid position so a previous scroll offset does not carry over.
					islandGrid.transform.localPosition = new Vector3(islandGridStartPos,0,0);
					List<int> tempEnemyList = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].stageElement.ShowEnemyList;
					// Cells past the enemy count are deactivated rather than emptied.
					for (int i = 0; i < islandEnemyCellList.Length; i++) {
						if (tempEnemyList.Count <= i) {
							islandEnemyCellList[i].gameObject.SetActive(false);
						}
						else {
							islandEnemyCellList[i].gameObject.SetActive(true);
							islandEnemyCellList[i].SettingCell(tempEnemyList[i]);
						}
					}
					// Scrolling is turned on only when there are more than five enemies: 5 enemies
					// stay fixed, and 6 can scroll.
					islandScroll.enabled = tempEnemyList.Count > 5;
				} break;
		}
	}

	/// <summary>
	/// The button shows only when some non-empty hero in the relevant lineup has an upgrade or
	/// grade of 4 or more; Adventure, Dungeon and GoldenIslands always hide it.
	/// </summary>
	private void SetPartySkillInfoBtn() {
		bool isShow = false;
		switch (EpicTales.s_Instance.stageInfo.stageType) {
			case eStageType.Arena:
				List<ArenaSystem.ArenaHero> arenaHero = EpicTales.s_Instance.m_ArenaPartner[UIManager.s_Instance.m_ArenaMenu.clickPartnerIdx].heroList;
				for(int i = 0; i < arenaHero.Count;i++) {
					if (arenaHero[i].HeroId == 0)
						continue;

					if(arenaHero[i].HeroUpGrade >= 4) {
						isShow = true;
						break;
					}
				}
				break;
			case eStageType.HeroStory:
				StageElement tempStage = EpicTales.s_Instance.m_protoDataMgr.heroStoryElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx);
				// A positive GroupNo checks the story partner whose Id matches; the inner break
				// stops at the first qualifying hero and the outer break at the first matching
				// partner.
				if(tempStage.GroupNo > 0) {
					for(int i = 0; i < EpicTales.s_Instance.m_ArenaStoryPartner.Count; i++) {
						if(EpicTales.s_Instance.m_ArenaStoryPartner[i].Id == tempStage.GroupNo) {
							List<ArenaSystem.ArenaStoryHeroDTO> tempArenaHero = EpicTales.s_Instance.m_ArenaStoryPartner[i].heroList;
							for(int j = 0; j < tempArenaHero.Count; j++) {
								if (tempArenaHero[j].HeroId == 0)
									continue;

								if (tempArenaHero[j].HeroUpGrade >= 4) {
									isShow = true;
									break;
								}
							}
							break;
						}
					}
				}
				else if(tempStage.GroupNo < 0) {
					int tempRoundIdx = EpicTales.s_Instance.stageInfo.roundInfo.Count - 1;
					List<int> tempEnemyList = EpicTales.s_Instance.stageInfo.roundInfo[tempRoundIdx].enemyID;
					List<int> tempEnemyGrade = EpicTales.s_Instance.stageInfo.roundInfo[tempRoundIdx].enemyGrade;
					for (int i = 0; i < tempEnemyList.Count; i++) {
						if (tempEnemyList[i] == 0)
							continue;

						if(tempEnemyGrade[i] >= 4) {
							isShow = true;
							break;
						}
					}
				}
				break;
		}
		if (partySkillInfoBtn != null)
			partySkillInfoBtn.SetActive(isShow);
	}

	public void SetNotiObj() {
		// Returns without changes if either marker is unassigned; otherwise both are hidden before
		// any is shown.
		if(autoBattleBtnNoti == null || battleStartBtnNoti == null) {
			return;
		}

		autoBattleBtnNoti.SetActive(false);
		battleStartBtnNoti.SetActive(false);

		if(EpicTales.s_Instance.stageInfo.stageType != eStageType.Adventure) {
			return;
		}

		// The markers appear only while the hero placement, inventory or hero select UI is open.
		if((UIManager.s_Instance.m_HeroPlaceMenu != null && UIManager.s_Instance.m_HeroPlaceMenu.gameObject.activeSelf) ||
			(UIManager.s_Instance.m_InventoryMenu != null && UIManager.s_Instance.m_InventoryMenu.gameObject.activeSelf) ||
			(UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf)) {
			
			int clearStarCnt = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageIdx).ClearStar;
			// Exactly 3 clear stars plus at least one item 60700 marks auto battle; any other case
			// marks battle start.
			if(EpicTales.s_Instance.GetInvenItemCount(60700) > 0 && clearStarCnt == 3) {
				autoBattleBtnNoti.SetActive(true);
			}
			else {
				battleStartBtnNoti.SetActive(true);
			}
		}
	}
}
