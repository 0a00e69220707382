/*
 * Drives reward slots, tooltips, adventure unlock checks, the start-up banner popup, a top-N
 * battle power sum and the tutorial's closing popups, all reading shared state through s_Instance:
 * its proto data tables, lord level and cached banner popup. GetAdventureClear walks map keys in
 * blocks of one hundred (1001.., 1101.., 1201..) and returns the first blocking status it meets,
 * or None. After dialogue 30, TutoDialogue starts CoTutoEndDayReward, which waits for the tutorial
 * object to go inactive and then opens the banner, the end popup and the day reward popup, in that
 * order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public partial class EpicTales : MonoBehaviour
{
	/// <summary>
	/// The empty placeholder and Amulet are optional and null-checked; icon, frame, count and star
	/// must be non-null or this throws.
	/// </summary>
	public void SetRewardEmpty(Image icon, Image frame, Image empty, Image star, Text count, Image Amulet = null)
	{
		if (empty)
		{
			empty.gameObject.SetActive(true);
		}
		icon.gameObject.SetActive(false);
		frame.gameObject.SetActive(false);
		count.gameObject.SetActive(false);
		star.gameObject.SetActive(false);
		if (Amulet)
		{
			Amulet.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Picks the tooltip from the kind resolved from vnum; a kind with no case here shows no
	/// tooltip, and a vnum missing from the chosen table throws KeyNotFoundException.
	/// </summary>
	public void SetRewardToolTip(int vnum, int cnt)
	{
		eItemKind l_kind2 = TYPE_COMMON.FindType(vnum);
		switch (l_kind2)
		{
		case eItemKind.Hero:
			// A hero with startGrade below 5 shows the entry keyed 2000 higher, so vnum 1234 with
			// startGrade 3 shows entry 3234.
			if (s_Instance.m_protoDataMgr.heroElementDic[vnum].startGrade >= 5)
			{
				ToolTipWindowMgr.getToolTip.CommonHeroInfo(s_Instance.m_protoDataMgr.heroElementDic[vnum]);
			}
			else
			{
				ToolTipWindowMgr.getToolTip.CommonHeroInfo(s_Instance.m_protoDataMgr.heroElementDic[vnum + 2000]);
			}
			break;
		case eItemKind.Avatar:
			ToolTipWindowMgr.getToolTip.CommonHeroInfo(s_Instance.m_protoDataMgr.heroElementDic[vnum]);
			break;
		case eItemKind.SoulStone:
			ToolTipWindowMgr.getToolTip.RewardSoulStoneInfo(s_Instance.m_protoDataMgr.soulStoneElementDic[vnum], cnt);
			break;
		case eItemKind.Item:
			// The three random item types share the random tooltip; any other item type gets the
			// plain item tooltip.
			if (s_Instance.m_protoDataMgr.itemElementDic[vnum].ItemType == eItemType.RandomSoulStone)
			{
				ToolTipWindowMgr.getToolTip.RewardRandomSoulStoneInfo(s_Instance.m_protoDataMgr.itemElementDic[vnum]);
			}
			else if (s_Instance.m_protoDataMgr.itemElementDic[vnum].ItemType == eItemType.RandomHero)
			{
				ToolTipWindowMgr.getToolTip.RewardRandomSoulStoneInfo(s_Instance.m_protoDataMgr.itemElementDic[vnum]);
			}
			else if (s_Instance.m_protoDataMgr.itemElementDic[vnum].ItemType == eItemType.RandomItem)
			{
				ToolTipWindowMgr.getToolTip.RewardRandomSoulStoneInfo(s_Instance.m_protoDataMgr.itemElementDic[vnum]);
			}
			else
			{
				ToolTipWindowMgr.getToolTip.RewardItemInfo(s_Instance.m_protoDataMgr.itemElementDic[vnum]);
			}
			break;
		// These kinds need no table entry, only the kind and the count.
		case eItemKind.Gold:
		case eItemKind.Gem:
		case eItemKind.Shoes:
		case eItemKind.LordExp:
		case eItemKind.SkillGem:
		case eItemKind.Coin1:
		case eItemKind.Coin2:
		case eItemKind.Coin3:
		case eItemKind.Coin4:
		case eItemKind.Coin5:
			ToolTipWindowMgr.getToolTip.NormalItemInfo(l_kind2, cnt);
			break;
		}
	}

	/// <summary>
	/// Returns false for an unknown map; a known map relies on GetStageElement returning a stage
	/// for stageIdx.
	/// </summary>
	public bool GetNormalAdventureClear(int mapIdx, int stageIdx)
	{
		if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(mapIdx))
		{
			return s_Instance.m_protoDataMgr.adventureElementDic[mapIdx].GetStageElement(stageIdx).ClearCount > 0;
		}
		return false;
	}

	public eAdventureClear GetAdventureClear(int mapIdx, int stageIdx)
	{
		// From 1301 up, a three-star stage is AlreadyClear; otherwise every map from 1201 + 100 *
		// m_iAdventureHeroStep through mapIdx must exist and have all stages numbered below
		// stageIdx cleared. With step 1 and mapIdx 1303, maps 1301, 1302 and 1303 are checked; if
		// the start passes mapIdx, the loop is skipped and None is returned.
		if (mapIdx >= 1301)
		{
			if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(mapIdx) && s_Instance.m_protoDataMgr.adventureElementDic[mapIdx].GetStageElement(stageIdx).ClearStar == 3)
			{
				return eAdventureClear.AlreadyClear;
			}
			int heroStartMap = 1201 + 100 * m_iAdventureHeroStep;
			int heroMap = heroStartMap;
			while (heroMap <= mapIdx)
			{
				if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(heroMap))
				{
					for (int s = 0; s < s_Instance.m_protoDataMgr.adventureElementDic[heroMap].stageElement.Count; s++)
					{
						if (s_Instance.m_protoDataMgr.adventureElementDic[heroMap].stageElement[s].StageNum < stageIdx && s_Instance.m_protoDataMgr.adventureElementDic[heroMap].stageElement[s].ClearCount < 1)
						{
							return eAdventureClear.NotClear;
						}
					}
				}
				else
				{
					return eAdventureClear.NotClear;
				}
				heroMap++;
			}
		}
		else if (mapIdx > 1001)
		{
			bool boolMap2 = false;
			bool boolMap1 = false;
			// A map two blocks back exists, so every map from 1001 up to it must meet the lord
			// level (else NotReqLv) and have every stage cleared (else NotOpen); a gap in keys
			// gives NotClear. For mapIdx 1203 this checks 1001 to 1003.
			if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(mapIdx - 200))
			{
				boolMap2 = true;
				int lastMap2 = mapIdx - 200;
				int map2 = 1001;
				while (map2 <= lastMap2)
				{
					if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(map2))
					{
						if (s_Instance.m_protoDataMgr.adventureElementDic[map2].RequireLv > s_Instance.m_iLordLevel)
						{
							return eAdventureClear.NotReqLv;
						}
						for (int i = 0; i < s_Instance.m_protoDataMgr.adventureElementDic[map2].stageElement.Count; i++)
						{
							if (s_Instance.m_protoDataMgr.adventureElementDic[map2].stageElement[i].ClearCount < 1)
							{
								return eAdventureClear.NotOpen;
							}
						}
					}
					else
					{
						return eAdventureClear.NotClear;
					}
					map2++;
				}
			}
			// The one-block-back check starts at 1101 when the first check ran, so the 1001 block
			// is not walked twice; for mapIdx 1203 it covers 1101 to 1103.
			int beginStep = 1001;
			if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(mapIdx - 100))
			{
				boolMap1 = true;
				int lastMap1 = mapIdx - 100;
				if (boolMap2)
				{
					beginStep = 1101;
				}
				int map1 = beginStep;
				while (map1 <= lastMap1)
				{
					if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(map1))
					{
						if (s_Instance.m_protoDataMgr.adventureElementDic[map1].RequireLv > s_Instance.m_iLordLevel)
						{
							return eAdventureClear.NotReqLv;
						}
						for (int j = 0; j < s_Instance.m_protoDataMgr.adventureElementDic[map1].stageElement.Count; j++)
						{
							if (s_Instance.m_protoDataMgr.adventureElementDic[map1].stageElement[j].ClearCount < 1)
							{
								return eAdventureClear.NotOpen;
							}
						}
					}
					else
					{
						return eAdventureClear.NotClear;
					}
					map1++;
				}
			}
			// The last walk starts at the block holding mapIdx: 1201 when both earlier blocks
			// exist, 1101 for one, 1001 for none. Here only stages below stageIdx must be cleared,
			// and AlreadyClear is returned only when both earlier blocks exist.
			if (boolMap2 && boolMap1)
			{
				if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(mapIdx) && s_Instance.m_protoDataMgr.adventureElementDic[mapIdx].GetStageElement(stageIdx).ClearStar == 3)
				{
					return eAdventureClear.AlreadyClear;
				}
				beginStep = 1201;
			}
			else if (boolMap1)
			{
				beginStep = 1101;
			}
			else
			{
				beginStep = 1001;
			}
			int map = beginStep;
			while (map <= mapIdx)
			{
				if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(map))
				{
					if (s_Instance.m_protoDataMgr.adventureElementDic[map].RequireLv > s_Instance.m_iLordLevel)
					{
						return eAdventureClear.NotReqLv;
					}
					for (int i = 0; i < s_Instance.m_protoDataMgr.adventureElementDic[map].stageElement.Count; i++)
					{
						if (s_Instance.m_protoDataMgr.adventureElementDic[map].stageElement[i].StageNum < stageIdx && s_Instance.m_protoDataMgr.adventureElementDic[map].stageElement[i].ClearCount < 1)
						{
							return eAdventureClear.NotClear;
						}
					}
				}
				else
				{
					return eAdventureClear.NotClear;
				}
				map++;
			}
		}
		else if (s_Instance.m_protoDataMgr.adventureElementDic.ContainsKey(1001))
		{
			for (int j = 0; j < s_Instance.m_protoDataMgr.adventureElementDic[1001].stageElement.Count; j++)
			{
				if (s_Instance.m_protoDataMgr.adventureElementDic[1001].stageElement[j].StageNum < stageIdx && s_Instance.m_protoDataMgr.adventureElementDic[1001].stageElement[j].ClearCount < 1)
				{
					return eAdventureClear.NotClear;
				}
			}
		}
		else
		{
			return eAdventureClear.NotClear;
		}
		// None means no check found a blocking condition.
		return eAdventureClear.None;
	}

	public void OpenFirstBannerPopup()
	{
		List<ProtoADSList> adsList = new List<ProtoADSList>(RootSingleTone.s_Instance.adsList);
		int l_iAdsCnt = adsList.Count;
		int l_iDeleteCnt = 0;
		for (int i = 0; i < l_iAdsCnt; i++)
		{
			// Each key holds an expiry time parsed with Convert.ToDateTime, which throws on an
			// unparsable string; an expired key is deleted and its banner stays listed.
			if (PlayerPrefs.HasKey("Banner" + i))
			{
				string s = PlayerPrefs.GetString("Banner" + i);
				DateTime expireTime = Convert.ToDateTime(s);
				if (DateTime.Now > expireTime)
				{
					PlayerPrefs.DeleteKey("Banner" + i);
					l_iDeleteCnt++;
				}
				else
				{
					// l_iDeleteCnt counts entries kept so far, which is exactly where original
					// entry i now sits after earlier removals. With key 0 unexpired and no key 1,
					// i=0 removes index 0 and i=1 keeps the former entry 1 at index 0.
					adsList.RemoveAt(l_iDeleteCnt);
				}
			}
			else
			{
				l_iDeleteCnt++;
			}
		}
		if (0 < adsList.Count)
		{
			// The popup is created from the bundle only once and then reused for later calls.
			if (s_Instance.m_BannerPopupMgr == null)
			{
				GameObject parefab = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
				GameObject popup = (GameObject)UnityEngine.Object.Instantiate(parefab, Vector3.zero, Quaternion.identity);
				s_Instance.m_BannerPopupMgr = popup.GetComponent<BannerPopupMgr>();
			}
			s_Instance.m_BannerPopupMgr.SetAdsList(adsList, true);
		}
	}

	/// <summary>
	/// Sums the iTopCnt highest powers among objects with a nonzero grade or soul stone; the
	/// ascending sort is read from its end. Powers 5, 9, 7 with iTopCnt 2 give 16; iTopCnt of zero
	/// or less gives 0, and fewer entries than iTopCnt are all summed.
	/// </summary>
	public int GetTopBattlePower(int iTopCnt)
	{
		List<int> powerList = new List<int>();
		List<int> baseKeys = new List<int>(baseObjDic.Keys);
		for (int i = 0; i < baseKeys.Count; i++)
		{
			BaseObj baseObj = baseObjDic[baseKeys[i]];
			if (baseObj.m_iGrade != 0 || baseObj.m_iSoulStone != 0)
			{
				powerList.Add(baseObj.GetBattlePower());
			}
		}
		powerList.Sort();
		int resultPower = 0;
		for (int j = 0; j < powerList.Count; j++)
		{
			if (j >= iTopCnt)
			{
				break;
			}
			resultPower += powerList[powerList.Count - j - 1];
		}
		return resultPower;
	}

	public void TutoDialogue(int iDialogue)
	{
		tutorialMgr.SetDialogueData(iDialogue, false);
		// Only dialogue 30 adds the day reward chain; CoTutoEnd starts in every case.
		if (iDialogue == 30)
		{
			StartCoroutine(CoTutoEndDayReward());
		}
		StartCoroutine(CoTutoEnd());
	}

	public IEnumerator CoTutoEndDayReward()
	{
		// Waits a frame at a time so the banner and end popup open only after the tutorial object
		// is hidden.
		while (tutorialMgr.gameObject.activeSelf)
		{
			yield return null;
		}
		UIManager.s_Instance.OpenBannerPopup();
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.TutorialEndPopup, false);
		// The day reward popup opens only after the end popup is closed.
		while (UIManager.s_Instance.m_TutorialEndPopup.gameObject.activeSelf)
		{
			yield return null;
		}
		UIManager.s_Instance.OpenDayRewardPopup();
	}
}
