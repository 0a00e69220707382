/*
 * Shows golden island status: supporter tabs filled from m_mercernaryHeroVnum, today's score and
 * the challenge count against Const.c_iMaxLeaguePlayCount. Awake marks every tab as a supporter
 * with its index. The single-tab setters act on currentClickUserTabIdx, which callers must set to
 * a valid index first.
 */
using UnityEngine;

public class NineUnitGoldIslandInfo : MonoBehaviour {

	public NineUnitUserTab[] supporterList;
	public UnityEngine.UI.Text challCntText;
	public AutoMakeSpriteNumber scoreSprite;

	[HideInInspector]
	public int currentClickUserTabIdx = -1;

	private void Awake() {
		for (int i = 0; i < supporterList.Length; i++) {
			supporterList[i].panelIdx = i;
			supporterList[i].bSupporter = true;
		}
	}

	public void SettingInfo() {
		SettingSuppoterTabs();
		SettingScore();
		SettingRepeatCnt();
	}

	private void SettingScore() {
		scoreSprite.SetSpriteLong(EpicTales.s_Instance.m_goldenIslandTodayPoint, false);
	}

	private void SettingRepeatCnt() {
		challCntText.text = string.Format(Translation.GetStr(4291), EpicTales.s_Instance.m_GoldenIslandChallengeCount, Const.c_iMaxLeaguePlayCount);
	}

	/// <summary>
	/// 서포터 정보 세팅
	/// </summary>
	public void SettingSuppoterTabs() {
		for (int i = 0; i < supporterList.Length; i++) {
			// A vnum of 0 shows an empty tab; m_mercernaryHeroVnum must have at least
			// supporterList.Length entries.
			if (EpicTales.s_Instance.m_mercernaryHeroVnum[i] != 0) {
				NineUnitPanelCellInfo tempInfo = new NineUnitPanelCellInfo();
				tempInfo.charVNum = EpicTales.s_Instance.m_mercernaryHeroVnum[i];

				supporterList[i].SettingTabImage(tempInfo);
			}
			else {
				supporterList[i].SettingUserEmptyImage(true);
			}
		}

		AllCheckAlarmImage();
	}

	/// <summary>
	/// 서포터 알람이 있는 캐릭을 표시
	/// </summary>
	public void AllCheckAlarmImage() {
		for (int i = 0; i < supporterList.Length; i++) {
			supporterList[i].CheckCharAlarmImage();
		}
	}

	/// <summary>
	/// 한명만 세팅
	/// </summary>
	public void SettingSelectTab(NineUnitPanelCellInfo info) {
		supporterList[currentClickUserTabIdx].SettingTabImage(info);
	}

	public void SettingUndoTab() {
		supporterList[currentClickUserTabIdx].SettingUserEmptyImage(true);
	}
}

/// <summary>
/// Carries one cell's hero vnum and slot index; arenaHero is filled only for arena enemies.
/// </summary>
public class NineUnitPanelCellInfo {
	public int charVNum = 0;
	public int idx;
	public ArenaSystem.ArenaHero arenaHero;
}
