/*
 * Sets up one stage button on the adventure act map and handles its click. SettingCell is the
 * entry point: it records the cell index, then picks the stage, flag, star and reward icon sprites
 * for the current act held by UIManager's adventure menu, and draws the stage number through
 * AutoMakeSpriteNumber. BJoinStage resolves the stage's status from the act key list, the proto
 * adventure data and the cell index. ClickStageCellBtn uses that status either to show a notice or
 * to record the stage on EpicTales' stageInfo and open the unit select popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AdventureStageCell : MonoBehaviour {

	public Image stageImage;
	public Image flagImage;
	public AutoMakeSpriteNumber stageNumTrans;
	public Image starImage;

	public Image soulStoneIcon;
	public Image amuletIcon;

	/// <summary>
	/// Position of this cell in the act's stage list. Every later lookup uses it, so SettingCell
	/// must run before a click is handled.
	/// </summary>
	private int myCellIdx = 0;
    
	public void SettingCell(int cellIdx, bool bClear, int starNum)
	{
		myCellIdx = cellIdx;
		
		if(bClear)
		{
			stageImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.normalStageSprite;
			flagImage.gameObject.SetActive(true);
			SetFlagImage();

			starImage.gameObject.SetActive(true);
			SetStarImage(starNum);
		}
		else
		{
			// A stage that isn't cleared shows no star. It gets the lock sprite when its status
			// converts to a nonzero value, and the plain stage sprite otherwise.
			starImage.gameObject.SetActive(false);
			if (BJoinStage() != 0)
				stageImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.normalLockSprite;
			else
				stageImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.normalStageSprite;
			flagImage.gameObject.SetActive(false);
		}

		// Draws the one-based stage number padded to two digits, so cell index 0 shows 01 and
		// index 11 shows 12.
		stageNumTrans.SetSpriteNumberEmptyInputZero(2, myCellIdx + 1, true);

		SetSoulStoneIcon();
	}

	/// <summary>
	/// Returns the stage's clear status, not a bool. It maps the current act number through
	/// adventureKeyList to an adventure key, takes this cell's StageElement from the proto data,
	/// and asks EpicTales for that stage's status.
	/// </summary>
	eAdventureClear BJoinStage()
	{
		IntAdventureElementDic adventureElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		int vNum = adventureKeyList[UIManager.s_Instance.m_AdventureMenu.currentActNum];
		StageElement stageElement = adventureElementDic[vNum].stageElement[myCellIdx];
		eAdventureClear eClear = EpicTales.s_Instance.GetAdventureClear(vNum, stageElement.StageNum);

		return eClear;
	}

	public void ClickStageCellBtn()
	{
		// Each check calls BJoinStage again. The first matching status shows its notice and
		// returns, so only a stage matching none of the three reaches the unit select popup.
		if(BJoinStage() == eAdventureClear.NotOpen)
		{
			int actNum = UIManager.s_Instance.m_AdventureMenu.currentActNum;
			int maxActCount = UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum;
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			// Acts at or past twice adventureMaxActNum get a different locked-stage notice text.
			if(actNum >= maxActCount * 2)
			{
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4238));
			}
			else
			{
				UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4237));
			}
			return;
		}
		if(BJoinStage() == eAdventureClear.NotClear)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(398));
			return;
		}
		if(BJoinStage() == eAdventureClear.NotReqLv)
		{
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6003));
			return;
		}

		// The stage is recorded on stageInfo before the popup is shown and set up.
		SetStageInfo();
		UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup);
		UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
	}
    
	public void SetStageInfo()
	{
		IntAdventureElementDic adventureElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		int vNum = adventureKeyList[UIManager.s_Instance.m_AdventureMenu.currentActNum];
		StageElement stageElement = adventureElementDic[vNum].stageElement[myCellIdx];
		EpicTales.s_Instance.stageInfo.SetStageInfo(vNum, stageElement.StageNum);
	}

	void SetStarImage(int starNum)
	{
		// Acts numbered 30 and up use crown sprites instead of stars. A starNum outside 1 to 3
		// matches no case and leaves the previous sprite on the still-active image.
		bool bHighStar = UIManager.s_Instance.m_AdventureMenu.currentActNum >= 30;
		switch(starNum)
		{
		case 1:
			if(bHighStar)
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.crownLowSprite;
			else
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.starLowSprite;
			break;
		case 2:
			if(bHighStar)
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.crownMiddleSprite;
			else
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.starMiddleSprite;
			break;
		case 3:
			if(bHighStar)
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.crownHighSprite;
			else
				starImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.starHighSprite;
			break;
		}
	}
    
	void SetFlagImage()
	{
		// Acts 30 and up always get the hero flag. Below that, the act's last stage gets the high
		// flag, stages at index 2, 5, 8 and so on get the middle flag, and the rest get the low
		// flag. The last-stage test comes first, so in a nine-stage act index 8 gets the high
		// flag.
		if(UIManager.s_Instance.m_AdventureMenu.currentActNum >= 30)
		{
			flagImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.heroFlagSprite;
			return;
		}

		int actNum = UIManager.s_Instance.m_AdventureMenu.currentActNum;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		if(myCellIdx == UIManager.s_Instance.m_AdventureMenu.adventureDic[adventureKeyList[actNum]].stageElement.Count - 1)
		{
			flagImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.highFlagSprite;
		}
		else
		{
			if(myCellIdx % 3 == 2)
			{
				flagImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.middleFlagSprite;
			}
			else
			{
				flagImage.sprite = UIManager.s_Instance.m_AdventureMenu.stageCellManager.lowFlagSprite;
			}
		}
	}

	void SetSoulStoneIcon()
	{
		// If either icon is unassigned, nothing changes.
		if(soulStoneIcon == null || amuletIcon == null)
			return;

		//최대 액트까지는 소울스톤 보여줌
		if(UIManager.s_Instance.m_AdventureMenu.currentActNum >= UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum * 2)
		{
			// From twice adventureMaxActNum onward, neither reward icon is shown.
			soulStoneIcon.gameObject.SetActive(false);
			amuletIcon.gameObject.SetActive(false);
			return;
		}

		soulStoneIcon.gameObject.SetActive(true);
		amuletIcon.gameObject.SetActive(false);

		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		int currentActNum = UIManager.s_Instance.m_AdventureMenu.currentActNum;
		int actNum = adventureKeyList[currentActNum];

		// The soul stone sprite comes from the affiliation of the act's SoulStoneItemVnum item.
		// That item is looked up before the index test, so cells that hide the icon still need a
		// valid entry.
		int itemVnum = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[actNum].SoulStoneItemVnum;
		ItemElement itemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[itemVnum];
		// Reward icons cycle every three cells. Index 1, 4, 7 and so on show the soul stone plus
		// amulet number idx/3+1 (index 4 gives amulet 2). Index 2, 5, 8 and so on show only the
		// soul stone, and index 0, 3, 6 and so on show neither.
		if(myCellIdx % 3 == 1)
		{
			amuletIcon.gameObject.SetActive(true);
			soulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneAffiliationIcon(itemElement.Affiliation);
			amuletIcon.sprite = EpicTales.s_Instance.getAmuletIcon(myCellIdx/3 +1);
		}
		else if(myCellIdx % 3 == 2)
		{
			soulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneAffiliationIcon(itemElement.Affiliation);
		}
		else
		{
			soulStoneIcon.gameObject.SetActive(false);
			return;
		}


	}
}
