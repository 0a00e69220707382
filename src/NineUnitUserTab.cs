/*
 * Shows one slot of the party selection screen, either for a main party hero or, when bSupporter
 * is set, for a gold-island supporter. A filled slot stores its NineUnitPanelCellInfo in myInfo
 * and draws level, class, race, star, frame, grade, icon and hero-story bars from the hero's entry
 * in baseObjDic. An empty slot clears myInfo and shows an alarm image when some owned hero could
 * still be placed there. Clicks store panelIdx as the clicked index and open the matching
 * selection panel or popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NineUnitUserTab : MonoBehaviour
{
	public ButtonSound myBtn;
	public Image iconImage;
	public Image frameImage;
	public Text gradeText;

	public Image charAlramImage;
	public Image classImage;
	public Image starImage;

	public Image raceImage;

	public Image raceCheckImage;

	public Image myEmptyImage;

	public AutoMakeSpriteNumber spriteLevelNum;

	public Transform progressTrans;
	public Image hpProgress;
	public Image mpProgress;
	public Transform mpProgressTrans;

	public Image dieImage;

	/// <summary>
	/// Position of this tab in the manager's array; assigned in NineUnitUserTabManager.Awake and
	/// used for click routing and the battle position check.
	/// </summary>
	[HideInInspector]
	public int panelIdx = 0;

	/// <summary>
	/// Hero shown in this slot, or null when the slot is empty; several checks below behave
	/// differently once it is set.
	/// </summary>
	[HideInInspector]
	public NineUnitPanelCellInfo myInfo = null;

	/// <summary>
	/// Switches the alarm check and the click handling to the supporter rules.
	/// </summary>
	[HideInInspector]
	public bool bSupporter = false;

	public void SettingTabImage(NineUnitPanelCellInfo info)
	{
		// myInfo must be set before the Set calls below, since each one looks the hero up by
		// myInfo.charVNum.
		myInfo = info;

		if (raceCheckImage != null)
			raceCheckImage.gameObject.SetActive(true);

		myEmptyImage.gameObject.SetActive(false);
		if (charAlramImage)
			charAlramImage.gameObject.SetActive(false);

		iconImage.gameObject.SetActive(true);
		frameImage.gameObject.SetActive(true);

		SetSpriteLevel();
		SetClassImage();
		SetRaceImage();
		SetStarImage();
		SetFrameImage();
		SetGradeText();
		SetIconImage();
		ActiveProgress();

		// A negative x scale mirrors the icon horizontally.
		iconImage.transform.localScale = new Vector3(-1,1,1);
	}	

	public void SettingUserEmptyImage(bool flag)
	{
		// Clearing myInfo first lets CheckCharAlarmImage run its check instead of returning early.
		myInfo = null;

		myEmptyImage.gameObject.SetActive(flag);
		if (progressTrans)
			progressTrans.gameObject.SetActive(false);

		if (raceCheckImage != null)
			raceCheckImage.gameObject.SetActive(false);
		
		CheckCharAlarmImage();
	}

	/// <summary>
	/// Filled slots keep the alarm as it is; an empty slot shows it only when the matching check
	/// finds a hero that could fill it.
	/// </summary>
	public void CheckCharAlarmImage()
	{
		if (myInfo != null)
			return;
		
		if (charAlramImage)
		{
			if (bSupporter)
				charAlramImage.gameObject.SetActive(CheckSupporterSlot());
			else
				charAlramImage.gameObject.SetActive(CheckCharSlot());
		}
	}
	
	bool CheckCharSlot()
    {
        // Maps the tab to a battle position by its column: panelIdx 4 gives 4 % 3 + 1 = 2, the
        // same as panelIdx 1 and 7.
        eBattlePosition currentPos = (eBattlePosition)((panelIdx % 3) + 1);
        
        // Returns true at the first owned hero that has a grade or soul stones, meets the
        // hero-story level and HP rule, is not already in m_heroVnum, is not marked as used on
        // golden islands in that stage type, and whose position matches or is Free.
        List<BaseObj> charList = EpicTales.s_Instance.adventureBaseObjList;
        for (int i = 0; i < charList.Count; i++)
        {
            if (charList[i].m_iGrade <= 0 && charList[i].m_iSoulStone <= 0)
                continue;

            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory && (charList[i].m_iHeroLevel < 1 || charList[i].m_HeroStoryHp <= 0))
                continue;
            
            int[] heroIdxs = EpicTales.s_Instance.m_heroVnum;
            bool equleFlag = false;
            for (int j = 0; j < heroIdxs.Length; j++)
            {
                if (heroIdxs[j] == charList[i].m_iVnum)
                {
                    equleFlag = true;
                    break;
                }
            }

            if (equleFlag)
                continue;

            if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands &&
                charList[i].mb_useGoldenIsland)                
                continue;

            if (charList[i].m_eBattlePosition == currentPos || charList[i].m_eBattlePosition == eBattlePosition.Free)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first hero with a nonzero grade or with soul stones that is in neither
    /// m_heroVnum nor m_mercernaryHeroVnum.
    /// </summary>
    public bool CheckSupporterSlot()
    {        
        List<BaseObj> charList = EpicTales.s_Instance.adventureBaseObjList;
        for (int i = 0; i < charList.Count; i++)
        {
            if (charList[i].m_iGrade == 0 && charList[i].m_iSoulStone <= 0)
                continue;

            int[] heroIdxs = EpicTales.s_Instance.m_heroVnum;
            bool equleFlag = false;
            for (int j = 0; j < heroIdxs.Length; j++)
            {
                if (heroIdxs[j] == charList[i].m_iVnum)
                {
                    equleFlag = true;
                    break;
                }
            }

            if (equleFlag)
                continue;
            
            for (int j = 0; j < EpicTales.s_Instance.m_mercernaryHeroVnum.Length; j++)
            {
                if (EpicTales.s_Instance.m_mercernaryHeroVnum[j] == charList[i].m_iVnum)
                {
                    equleFlag = true;
                    break;
                }
            }

            if (equleFlag)
                continue;
            
            return true;
        }

        return false;
    }

	public void SwitchAlarmImage(bool flag)
	{		
		// Called by the manager to force the alarm on or off, for example off on empty tabs once
		// the party is full.
		charAlramImage.gameObject.SetActive(flag);
	}

	public void ClickUserTab()
    {
        if (bSupporter)
        {
            // An empty supporter slot with no candidate ignores the click; a filled one still
            // opens the popup so the supporter can be changed.
            if (!CheckSupporterSlot() && myInfo == null)
                return;
            
            UIManager.s_Instance.m_NineUnitSelectPopup.goldIslandInfo.currentClickUserTabIdx = panelIdx;
            UIManager.s_Instance.m_NineUnitSelectPopup.ShowSupporterSelectPopup();
        }
        else
        {
            // Same rule for party slots, followed by a count of filled m_heroVnum entries: an
            // empty slot also ignores the click once that count equals settingCharNum.
            if (!CheckCharSlot() && myInfo == null)
                return;            

            int myCharNum = 0;
            for (int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++)
            {
                if (EpicTales.s_Instance.m_heroVnum[i] != 0)
                    myCharNum++;
            }

            if (UIManager.s_Instance.m_NineUnitSelectPopup.settingCharNum == myCharNum && myInfo == null)
                return;

            // Clicking the tab that is already selected does nothing; otherwise the frame is
            // switched off while the old index is still current, the new index is stored, the hero
            // panel is shown, and the frame is moved onto this tab.
            if (UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx != panelIdx)
            {
                if (UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx != -1)
                    UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SwitchSelectFrame(false);
                
                UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx = panelIdx;
                UIManager.s_Instance.m_NineUnitSelectPopup.ShowHeroSelectPanel();
                
                UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SwitchSelectFrame(true);
            }
        }
	}

	/// <summary>
	/// Both branches read the grade from the hero's baseObjDic entry; the other Set methods below
	/// follow the same pattern.
	/// </summary>
	void SetStarImage()
	{
		if (bSupporter)
			starImage.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade);
		else
			starImage.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade);
	}

	void SetSpriteLevel()
	{
		if (bSupporter)
			spriteLevelNum.SetSpriteNumber(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iHeroLevel, false);
		else
			spriteLevelNum.SetSpriteNumber(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iHeroLevel, false);
	}

	void SetClassImage()
	{
		if (bSupporter)
			classImage.sprite = EpicTales.s_Instance.getHeroClassIcon(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_eHeroClass);
		else
			classImage.sprite = EpicTales.s_Instance.getHeroClassIcon(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_eHeroClass);
	}

	void SetFrameImage()
	{
		if (bSupporter)
			frameImage.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iUpgrade);
		else
			frameImage.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iUpgrade);
	}

	/// <summary>
	/// Heroes below grade 5 take their icon from the heroElementDic entry at charVNum + 2000, so
	/// vnum 105 at grade 3 uses entry 2105; grade 5 and above use the vnum's own entry.
	/// </summary>
	void SetIconImage()
	{
		if (bSupporter)
		{
			if (EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade < 5)
				iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum + 2000].heroIcon);
			else
				iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum].heroIcon);
		}
		else
		{
			if (EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade < 5)
				iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum + 2000].heroIcon);
			else
				iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum].heroIcon);
		}
	}

	/// <summary>
	/// Grade 0 hides the text; any other grade is shown as its number.
	/// </summary>
	void SetGradeText()
	{
		if (bSupporter)
		{
			if (EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade == 0)
				gradeText.gameObject.SetActive(false);
			else
			{
				gradeText.gameObject.SetActive(true);
				gradeText.text = EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade.ToString();
			}
		}
		else
		{
			if (EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade == 0)
				gradeText.gameObject.SetActive(false);
			else
			{
				gradeText.gameObject.SetActive(true);
				gradeText.text = EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade.ToString();
			}
		}
	}	

	/// <summary>
	/// Sets the race icon, then compares the stage's race with the hero's race to show a
	/// superiority or inferiority mark.
	/// </summary>
	void SetRaceImage()
	{
		if (raceImage == null)
			return;

		eHeroRace heroRace = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.charVNum].heroRace;
		raceImage.sprite = EpicTales.s_Instance.getHeroFrameRaceIcon(heroRace);

		StageElement currentStageElement = null;
		eHeroRace raceType = eHeroRace.None;        

		// Adventure and Dungeon use the stage's mainRace, Abyss uses the race of the first listed
		// enemy, and GoldenIslands uses m_goldenIslandSoloRaceType; any other stage type leaves
		// currentStageElement null, so no mark is shown.
		switch (EpicTales.s_Instance.stageInfo.stageType)
        {
            case eStageType.Adventure:
                currentStageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageNum);
                raceType = currentStageElement.mainRace;                
                break;
            case eStageType.Dungeon:
                currentStageElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageNum); 
                raceType = currentStageElement.mainRace;                
                break;
            case eStageType.Abyss:                
                currentStageElement = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageNum);
                raceType = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[currentStageElement.ShowEnemyList[0]].heroRace;
                break;
            case eStageType.GoldenIslands:
                currentStageElement = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].stageElement;
                raceType = EpicTales.s_Instance.m_goldenIslandSoloRaceType;
                break;
        }

        if (raceCheckImage == null)
            return;

        // Hidden first, so a neutral matchup or an unhandled stage type leaves no mark behind from
        // a hero shown earlier.
        raceCheckImage.gameObject.SetActive(false);

        if (currentStageElement != null)
        {
            eSuperiorityType superType = UIManager.s_Instance.GetSuperiorityType(raceType, heroRace);
            if (superType == eSuperiorityType.Superiority)
            {
                raceCheckImage.gameObject.SetActive(true);                
                raceCheckImage.sprite = UIManager.s_Instance.m_NineUnitSelectPopup.superioritySprite;
            }
            else if (superType == eSuperiorityType.Inferiority)
            {
                raceCheckImage.gameObject.SetActive(true);                
                raceCheckImage.sprite = UIManager.s_Instance.m_NineUnitSelectPopup.inferioritySprite;
            }
        }
    }

    /// <summary>
    /// HP and MP bars, or the die image, appear only in HeroStory stages; in every other stage type
    /// the bars are hidden.
    /// </summary>
    void ActiveProgress()
    {
		if (EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory)
        {
			if (! progressTrans)
            {
                return;
            }

			if (dieImage)
			{
				if (EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_HeroStoryHp <= 0)
				{
					progressTrans.gameObject.SetActive(false);
					dieImage.gameObject.SetActive(true);
				}
				else
				{
					progressTrans.gameObject.SetActive(true);
					// HP and MP are divided by 100, so a stored 75 fills three quarters of the
					// bar.
					SetProgress(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_HeroStoryHp / 100f, EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_HeroStoryMp / 100f, EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade);
					dieImage.gameObject.SetActive(false);
				}
			}
			else
			{
				progressTrans.gameObject.SetActive(true);
				SetProgress(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_HeroStoryHp / 100f, EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_HeroStoryMp / 100f, EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade);
			}
        }
        else
        {
			if (progressTrans)
				progressTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Grade 0 heroes have the MP bar hidden; Clamp01 keeps each fill within 0 to 1, so 150 fills
    /// the bar fully and a negative value empties it.
    /// </summary>
    void SetProgress(float ratioHp, float ratioMp, int grade)
    {
        if (grade == 0)
            mpProgressTrans.gameObject.SetActive(false);
        else
            mpProgressTrans.gameObject.SetActive(true);

        hpProgress.fillAmount = Mathf.Clamp01(ratioHp);
        mpProgress.fillAmount = Mathf.Clamp01(ratioMp);
    }
}
