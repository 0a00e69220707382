/*
 * Draws one elite stage slot of the adventure map and handles taps on it. SettingCell stores the
 * slot index. Every other method pairs that index with the menu's currentActNum and sorted
 * adventureKeyList to find the act key and its StageElement, so SettingCell must run before any
 * click. The slot's look follows the clear flag passed in and the status GetAdventureClear
 * returns. A tap either shows a notice for a closed status or writes the stage into stageInfo and
 * opens the unit selection popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AdventureEliteStageCell : MonoBehaviour
{
	public Image stageImage;
	public Image charIconImage;
	public Image lockImage;

	public GameObject challCntImg;
	public LocalizedText challCntText;

	public AutoMakeSpriteNumber stageNumTrans;
	public Image starImage;

	/// <summary>
	/// Position of this slot in the act's stageElement list. SettingCell sets it, and every lookup
	/// below reads it.
	/// </summary>
	int myCellIdx;

	public void SettingCell (int cellIdx, bool bClear, int starNum)
	{
		myCellIdx = cellIdx;

		// There are three looks: cleared, unreachable (lock sprite, no challenge count), and open
		// but uncleared (unlocked and resized).
		if (bClear)
		{
			stageImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.eliteStageSprite;

			lockImage.gameObject.SetActive (false);
			SetChallCnt (true);
			charIconImage.gameObject.SetActive (true);
			starImage.gameObject.SetActive (true);

			SetStarImage (starNum);
		}
		else
		{
			starImage.gameObject.SetActive (false);

			if (BJoinStage () != eAdventureClear.Clear)
			{
				stageImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.eliteLockSprite;
				lockImage.gameObject.SetActive (true);
				charIconImage.gameObject.SetActive (true);
				SetChallCnt (false);

			}
			else
			{
				// Open but uncleared slots are drawn at 1.2 scale in the normal and elite tiers.
				// From index adventureMaxActNum*2 on, the hero tiers, they stay at scale 1.
				if (UIManager.s_Instance.m_AdventureMenu.currentActNum >= UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum*2)
				{
					gameObject.transform.localScale = Vector3.one;
				}
				else
				{
					gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				}
				lockImage.gameObject.SetActive (false);

				stageImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.eliteStageSprite;
				charIconImage.gameObject.SetActive (true);

				SetChallCnt (true);
			}
		}

		SetCharIcon ();
		// The label is the 1-based slot number, so slot 0 shows 1.
		stageNumTrans.SetSpriteNumberEmptyInputZero (2, myCellIdx + 1, true);
	}

	/// <summary>
	/// Returns a play status, not a bool. The act key comes from adventureKeyList at currentActNum,
	/// and the stage comes from stageElement at myCellIdx.
	/// </summary>
	eAdventureClear BJoinStage ()
	{
		IntAdventureElementDic adventureElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;

		int actNum = adventureKeyList[UIManager.s_Instance.m_AdventureMenu.currentActNum];
		StageElement stageElement = adventureElementDic[actNum].stageElement[myCellIdx];

		return EpicTales.s_Instance.GetAdventureClear (actNum, stageElement.StageNum);
	}

	void SetChallCnt (bool flag)
	{
		challCntImg.SetActive (flag);

		if (flag)
		{
			IntAdventureElementDic adventureElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
			List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;

			int actNum = adventureKeyList[UIManager.s_Instance.m_AdventureMenu.currentActNum];
			StageElement stageElement = adventureElementDic[actNum].stageElement[myCellIdx];

			// Shows the tries left: RepeatCnt 3 with ChallengeCount 1 gives 2.
			challCntText.text = string.Format (Translation.GetStr (10162), stageElement.RepeatCnt - stageElement.ChallengeCount);
		}
	}

	/// <summary>
	/// Each branch calls BJoinStage again. Only NotOpen, NotClear and NotReqLv are refused with a
	/// notice; every other status opens the unit selection popup.
	/// </summary>
	public void ClickStageCellBtn ()
	{
		if (BJoinStage () == eAdventureClear.NotOpen)
		{
			int currentActNum = UIManager.s_Instance.m_AdventureMenu.currentActNum;
			int adventureMaxActNum = UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum;

			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			// Hero tiers (index adventureMaxActNum*2 and up) use text 4238, and the normal and
			// elite tiers use 4237.
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (currentActNum >= adventureMaxActNum*2 ? 4238 : 4237));
		}
		else if (BJoinStage () == eAdventureClear.NotClear)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (398));
		}
		else if (BJoinStage () == eAdventureClear.NotReqLv)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (6003));
		}
		else
		{
			// The act key and stage number go into stageInfo before the popup is shown and set up.
			SetStageInfo ();

			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NineUnitSelectPopup, false);
			UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup ();
		}
	}

	public void SetStageInfo ()
	{
		IntAdventureElementDic adventureElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;

		int actNum = adventureKeyList[UIManager.s_Instance.m_AdventureMenu.currentActNum];
		StageElement stageElement = adventureElementDic[actNum].stageElement[myCellIdx];

		EpicTales.s_Instance.stageInfo.SetStageInfo (actNum, stageElement.StageNum);
	}

	void SetStarImage (int starNum)
	{
		// Star counts other than 1 to 3 leave the sprite as it was.
		switch (starNum)
		{
			case 1:
			{
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.starLowSprite;
				break;
			}
			case 2:
			{
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.starMiddleSprite;
				break;
			}
			case 3:
			{
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.starHighSprite;
				break;
			}
		}
	}

	void SetCharIcon ()
	{
		int currentActNum = UIManager.s_Instance.m_AdventureMenu.currentActNum;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;

		int heroVnum = UIManager.s_Instance.m_AdventureMenu.adventureDic[adventureKeyList[currentActNum]].stageElement[myCellIdx].mainHero;

		// A mainHero of 0 leaves the previous icon in place.
		if (heroVnum != 0)
			charIconImage.sprite = EpicTales.s_Instance.getHeroIcon (heroVnum);
	}
}
