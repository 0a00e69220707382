/*
 * Builds the scrolling list of heroes that can go into the selected lineup slot, and runs
 * automatic placement of the whole lineup. Both read the selected tab index from the popup's
 * userTabManager and the slot array EpicTales.s_Instance.m_heroVnum, where a slot value of 0 means
 * empty. A slot index maps to a battle position through (index % 3) + 1, so only heroes of that
 * position or Free are offered. ClickAutoBatchPositionBtn clears and refills m_heroVnum, refreshes
 * the user tabs, and then either clicks a filled tab or rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class NineUnitHeroSelectPanel : MonoBehaviour {

	public ReuseableScroller heroPanelScoller;

	public UnityEngine.UI.Image battleStartBtn;
	public UnityEngine.UI.Image changeBtn;

	public LocalizedText battleStartBtnText;

	/// <summary>
	/// A value of -1 means no cell is highlighted; it becomes 0 when the selected tab's own hero is
	/// listed first.
	/// </summary>
	public int currentClickHeroIdx = -1;

	public void SettingPanel() {
		SettingCharScoller();
		SettingBtn();
	}

	public void SettingCharScoller() {
		currentClickHeroIdx = -1;
		heroPanelScoller.Clear();
		heroPanelScoller.FocusIndex(0);
		// For example, tab 4 gives 4 % 3 = 1, plus 1 = 2, cast to eBattlePosition.
		eBattlePosition tempBattlePosition = (eBattlePosition)((UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx % 3) + 1);

		int idx = 0;
		int selectHeroTabIdx = UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx;
		if(selectHeroTabIdx < 0) {
			return;
		}

		// The hero already in the selected tab is added first at index 0; a vnum of 0, or of 1000
		// and above, is not listed here.
		if (UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.userTabs[selectHeroTabIdx].myInfo != null) {
			int selectTabVnum = UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.userTabs[selectHeroTabIdx].myInfo.charVNum;
			if (selectTabVnum != 0 && selectTabVnum < 1000) {
				currentClickHeroIdx = idx;

				BaseObj tempObj = EpicTales.s_Instance.baseObjDic[selectTabVnum];
					NineUnitPanelCellInfo tempCellInfo = new NineUnitPanelCellInfo();
					tempCellInfo.charVNum = tempObj.m_iVnum;
					tempCellInfo.idx = idx++;

					heroPanelScoller.Add(tempCellInfo);
			}
		}

		List<BaseObj> heroList = EpicTales.s_Instance.adventureBaseObjList;
		for (int i = 0; i < heroList.Count; i++) {
			// Skips heroes that have neither a grade nor soul stones, and heroes already placed in
			// any slot.
			if (heroList[i].m_iGrade <= 0 && heroList[i].m_iSoulStone <= 0)
				continue;

			bool isSkip = false;
			int[] selectHeros = EpicTales.s_Instance.m_heroVnum;
			for (int j = 0; j < selectHeros.Length; j++) {
				if (selectHeros[j] == heroList[i].m_iVnum) {
					isSkip = true;
					break;
				}
			}
			if (isSkip)
				continue;

			// Heroes that are usable but out of hero story HP, or already used on golden islands,
			// are left out here and appended by the second pass below.
			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory && (heroList[i].m_iHeroLevel < 1 || heroList[i].m_HeroStoryHp <= 0))
				continue;

			if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands && heroList[i].mb_useGoldenIsland)
				continue;

			if (heroList[i].m_eBattlePosition == tempBattlePosition || heroList[i].m_eBattlePosition == eBattlePosition.Free) {
					NineUnitPanelCellInfo tempInfo = new NineUnitPanelCellInfo();
				tempInfo.charVNum = heroList[i].m_iVnum;
				tempInfo.idx = idx++;

				heroPanelScoller.Add(tempInfo);
			}
        }

        // idx keeps counting from the first pass, so these heroes always sort after the usable
        // ones.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
        {
            for(int i=0; i<heroList.Count; i++)
            { 
                if ( heroList[i].m_iHeroLevel < 1 || heroList[i].m_HeroStoryHp > 0)
                    continue;

                if (heroList[i].m_eBattlePosition == tempBattlePosition || heroList[i].m_eBattlePosition == eBattlePosition.Free)
                {
                    NineUnitPanelCellInfo tempInfo = new NineUnitPanelCellInfo();
                    tempInfo.charVNum = heroList[i].m_iVnum;
                    tempInfo.idx = idx++;

                    heroPanelScoller.Add(tempInfo);
                }
            }
        }

		else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands) {
			for (int i = 0; i < heroList.Count; i++) {
				if (!heroList[i].mb_useGoldenIsland)
					continue;

				if (heroList[i].m_eBattlePosition == tempBattlePosition || heroList[i].m_eBattlePosition == eBattlePosition.Free) {
					NineUnitPanelCellInfo tempInfo = new NineUnitPanelCellInfo();
					tempInfo.charVNum = heroList[i].m_iVnum;
					tempInfo.idx = idx++;

					heroPanelScoller.Add(tempInfo);
				}
			}
		}
	}

	private void SettingBtn() {
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.Abyss) {
			battleStartBtn.gameObject.SetActive(true);
			// The label depends only on whether m_IntervalWeek is 6 or more.
			battleStartBtnText.text = EpicTales.s_Instance.m_IntervalWeek >= 6 ? "-1" : "-2";
			changeBtn.gameObject.SetActive(false);
		}
		else {
			changeBtn.gameObject.SetActive(true);
			battleStartBtn.gameObject.SetActive(false);
		}
	}

	public void SetCurrentClickTabIdx(int idx) {
		currentClickHeroIdx = idx;
		// RefreshAll redraws every cell so the highlight moves to the new index.
		heroPanelScoller.RefreshAll();
	}

	public void ClickAutoBatchPositionBtn() {
		for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++) {
			EpicTales.s_Instance.m_heroVnum[i] = 0;
		}

		UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingTabs();

		List<BaseObj> heroList = EpicTales.s_Instance.adventureBaseObjList;
		// Each of settingCharNum rounds places at most one hero, choosing the strongest eligible
		// hero that still has a free slot of its position.
		for (int j = 0; j < UIManager.s_Instance.m_NineUnitSelectPopup.settingCharNum; j++) {
			int battlePower = 0;
			int battlePowerCharIdx = -1;
			for (int k = 0; k < heroList.Count; k++) {
				// Unlike the list, auto placement requires a grade above 0, so heroes with only
				// soul stones are never placed.
				if (heroList[k].m_iGrade <= 0)
					continue;

				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory && (heroList[k].m_iHeroLevel < 1 || heroList[k].m_HeroStoryHp <= 0))
					continue;

				bool isSkip = false;
				int[] selectHeros = EpicTales.s_Instance.m_heroVnum;
				for (int t = 0; t < selectHeros.Length; t++) {
					if (selectHeros[t] == heroList[k].m_iVnum) {
						isSkip = true;
						break;
					}
				}
				if (isSkip)
					continue;

				if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands && heroList[k].mb_useGoldenIsland)
					continue;

				bool isSelectPlaceFull = false;
				// Free heroes probe slots in the order 3, 6, 0, 4, 7, 1, 5, 8, 2, which visits all
				// nine slots.
				if (heroList[k].m_eBattlePosition == eBattlePosition.Free) {
					int jdex = 3;
					for (int l = 0; l < 9; l++) {
						if (EpicTales.s_Instance.m_heroVnum[jdex] == 0) {
							isSelectPlaceFull = true;
							break;
						}
						else {
							if (jdex >= 6)
								jdex -= 6;
							else if (jdex <= 1)
								jdex += 4;
							else
								jdex += 3;
						}
					}
				}
				else {
					// Positioned heroes walk 3 through 8 and then 0 through 2, and accept a slot
					// only when (slot % 3) + 1 equals their position.
					int jdex = 3;
					for (int l = 0; l < 9; l++) {
						eBattlePosition tempB = (eBattlePosition)((jdex % 3) + 1);
						if (EpicTales.s_Instance.m_heroVnum[jdex] == 0 && heroList[k].m_eBattlePosition == tempB) {
							isSelectPlaceFull = true;
							break;
						}
						else
							jdex = jdex >= 8 ? 0 : jdex + 1;
					}
				}
				if (!isSelectPlaceFull) {
					continue;
				}

				// The strict comparison keeps the earlier hero on ties, and a hero with battle
				// power 0 is never chosen.
				if (heroList[k].GetBattlePower() > battlePower) {
					battlePower = heroList[k].GetBattlePower();
					battlePowerCharIdx = k;
				}
			}

			if (battlePowerCharIdx != -1) {
				NineUnitPanelCellInfo tempCellInfo = new NineUnitPanelCellInfo();
				tempCellInfo.charVNum = heroList[battlePowerCharIdx].m_iVnum;

				// Placement repeats the same walk as the eligibility check, so the hero lands in
				// the first slot that check found.
				if (heroList[battlePowerCharIdx].m_eBattlePosition == eBattlePosition.Free) {
					int jdex = 3;
					for (int l = 0; l < 9; l++) {
						if (EpicTales.s_Instance.m_heroVnum[jdex] == 0) {
							EpicTales.s_Instance.m_heroVnum[jdex] = heroList[battlePowerCharIdx].m_iVnum;
							UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingSelectTab(tempCellInfo, jdex);
							break;
						}
						else {
							if (jdex >= 6)
								jdex -= 6;
							else if (jdex <= 1)
								jdex += 4;
							else
								jdex += 3;
						}
					}
				}
				else {
					int jdex = 3;
					for (int l = 0; l < 9; l++) {
						eBattlePosition tempB = (eBattlePosition)((jdex % 3) + 1);
						if (EpicTales.s_Instance.m_heroVnum[jdex] == 0 && heroList[battlePowerCharIdx].m_eBattlePosition == tempB) {
							EpicTales.s_Instance.m_heroVnum[jdex] = heroList[battlePowerCharIdx].m_iVnum;
							UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingSelectTab(tempCellInfo, jdex);
							break;
						}
						else
							jdex = jdex >= 8 ? 0 : jdex + 1;
					}
				}
			}
		}

		UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingBattlePowerText();
		UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.AllCheckCharAlarmImage();
		UIManager.s_Instance.m_NineUnitSelectPopup.SetPartySkillBtn();
		// If the selected tab ended up empty, the first filled tab is clicked in the order 0, 3,
		// 6, 1, 4, 7, 2, 5, 8, and nothing is clicked if all slots are empty; otherwise the list
		// is rebuilt to drop the newly placed heroes.
		if (EpicTales.s_Instance.m_heroVnum[UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx] == 0) {
			int jdex = 0;
			for (int k = 0; k < EpicTales.s_Instance.m_heroVnum.Length; k++) {
				if (EpicTales.s_Instance.m_heroVnum[jdex] != 0) {
					UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.userTabs[jdex].ClickUserTab();
					break;
				}
				else {
					if (jdex >= 6)
						jdex = (jdex % 3) + 1;
					else
						jdex += 3;
				}
			}
		}
		else {
			SettingCharScoller();
		}
	}
}
