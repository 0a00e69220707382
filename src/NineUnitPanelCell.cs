/*
 * Fills one hero cell of a selection panel from the global hero data in EpicTales and keeps it in
 * step with the panel's current pick. OnVisible stores the given info, then sets the icon, frame,
 * level, grade, star, class and race images, then shows HP/MP bars or a death mark according to
 * the stage type, and finally toggles the selection highlight. ClickCell then selects or deselects
 * this hero for the current user tab and asks the popup to refresh its totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class NineUnitPanelCell : MonoBehaviour
{
    public Image iconImage;
    public Image frameImage;
    public Image selectImage;
    public Image dieImage;
    public GameObject skullImage;
    public Image starImage;
    public Image classImage;
    public Image raceImage;

    public Text gradeText;
    public AutoMakeSpriteNumber spriteLevel;

    public Transform progressTrans;
    public Image hpProgress;
	public Image mpProgress;
	public Transform mpProgressTrans;

    public Image raceCheckImage;

    /// <summary>
    /// Set by SettingCell; every helper and ClickCell read its charVNum and idx from here, so
    /// OnVisible must run before a click or any helper call.
    /// </summary>
    NineUnitPanelCellInfo myInfo;

    /// <summary>
    /// Settings go first because CheckMySeleced compares against myInfo.idx, which SettingCell
    /// assigns.
    /// </summary>
    public void OnVisible(NineUnitPanelCellInfo info)
    {
        SettingCell(info);
        CheckMySeleced();
    }

    void SettingCell(NineUnitPanelCellInfo info)
    {
        myInfo = info;

        iconImage.gameObject.SetActive(true);
        frameImage.gameObject.SetActive(true);

        SetLevelSprite();
        SetRaceImage(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[info.charVNum].heroRace);
        SetStarImage();
        // Below grade 5 the icon comes from the heroElementDic entry at charVNum + 2000; for
        // example, charVNum 101 at grade 3 uses entry 2101, while grade 5 or higher uses entry 101
        // itself. Grade text is hidden only at grade 0.
        if (EpicTales.s_Instance.baseObjDic[info.charVNum].m_iGrade < 5) // 각성 전 등급
        {
            iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[info.charVNum + 2000].heroIcon);

            if (EpicTales.s_Instance.baseObjDic[info.charVNum].m_iGrade == 0)
            {
                gradeText.gameObject.SetActive(false);
            }
            else
            {
                gradeText.gameObject.SetActive(true);
                SetGradeText();
            }
        }
        else // 각성 후 등급
        {
            iconImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[info.charVNum].heroIcon);
            gradeText.gameObject.SetActive(true);
            SetGradeText();
        }

        SetFrameBG();
        SetClassImage();

        switch (EpicTales.s_Instance.stageInfo.stageType)
        {
            case eStageType.HeroStory:
                // A HeroStory HP of 0 or less counts as dead: the bars are hidden and the die and
                // skull images are shown. Otherwise the stored HP and MP are read as percentages,
                // so an HP of 75 becomes a fill of 0.75.
                if (EpicTales.s_Instance.baseObjDic[info.charVNum].m_HeroStoryHp <= 0)
                {
                    progressTrans.gameObject.SetActive(false);
                    dieImage.gameObject.SetActive(true);

                    skullImage.SetActive(true);
                }
                else
                {
                    dieImage.gameObject.SetActive(false);
                    progressTrans.gameObject.SetActive(true);
                    SetProgress(EpicTales.s_Instance.baseObjDic[info.charVNum].m_HeroStoryHp / 100.0f, EpicTales.s_Instance.baseObjDic[info.charVNum].m_HeroStoryMp / 100.0f);
                }
                break;

            case eStageType.GoldenIslands:
                progressTrans.gameObject.SetActive(false);
                // In GoldenIslands the bars are always hidden; a hero already used there gets the
                // die image but no skull.
                if (EpicTales.s_Instance.baseObjDic[info.charVNum].mb_useGoldenIsland)
                {
                    dieImage.gameObject.SetActive(true);
                    skullImage.SetActive(false);
                }
                else
                {
                    dieImage.gameObject.SetActive(false);
                }
                break;

            // Every other stage type hides both the bars and the die image.
            default:
                progressTrans.gameObject.SetActive(false);
                dieImage.gameObject.SetActive(false);
                break;
        }
    }

    void SetFrameBG()
    {
        frameImage.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iUpgrade);
    }

    void SetLevelSprite()
    {
        spriteLevel.SetSpriteNumber(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iHeroLevel, false);
    }

    void SetGradeText()
    {
        gradeText.text = EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade.ToString();
    }

    void SetStarImage()
    {
        starImage.sprite = EpicTales.s_Instance.getHeroGradeOneStarIcon(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade);
    }

    /// <summary>
    /// Returns before touching raceCheckImage if raceImage is unassigned.
    /// </summary>
    void SetRaceImage(eHeroRace heroRace)
    {
        if (raceImage == null)
            return;

        raceImage.sprite = EpicTales.s_Instance.getHeroFrameRaceIcon(heroRace);

        // The stageElement stays null for stage types not listed below, and that null later keeps
        // the check mark hidden.
        StageElement stageElement = null;
        eHeroRace opponentRace = eHeroRace.None;
        switch (EpicTales.s_Instance.stageInfo.stageType)
        {
            case eStageType.Adventure:
                stageElement = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageNum);
                // Adventure and Dungeon take the opponent race from the stage's mainRace.
                opponentRace = stageElement.mainRace;
                break;

            case eStageType.Dungeon:
                stageElement = EpicTales.s_Instance.m_protoDataMgr.dungeonElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageNum);
                opponentRace = stageElement.mainRace;
                break;

            case eStageType.Abyss:
                stageElement = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].GetStageElement(EpicTales.s_Instance.stageInfo.iStageNum);
                // Abyss takes the race of the first hero in ShowEnemyList instead.
                opponentRace = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[stageElement.ShowEnemyList[0]].heroRace;
                break;

            case eStageType.GoldenIslands:
                // A hero already used in GoldenIslands gets no check mark and leaves early.
                if (EpicTales.s_Instance.baseObjDic[myInfo.charVNum].mb_useGoldenIsland)
                {
                    if (raceCheckImage != null)
                        raceCheckImage.gameObject.SetActive(false);
                    return;
                }

                stageElement = EpicTales.s_Instance.m_protoDataMgr.goldenIslandElementDic[EpicTales.s_Instance.stageInfo.iMapIdx].stageElement;
                // For GoldenIslands the opponent race comes from a global value rather than from
                // the stage element.
                opponentRace = EpicTales.s_Instance.m_goldenIslandSoloRaceType;
                break;
        }

        if (raceCheckImage == null)
        {
            return;
        }

        // Hidden first so a reused cell does not keep an old mark; it is shown again only for
        // Superiority or Inferiority.
        raceCheckImage.gameObject.SetActive(false);

        if (stageElement != null)
        {
            // The opponent race is passed first and the hero's race second.
            eSuperiorityType result = UIManager.s_Instance.GetSuperiorityType(opponentRace, heroRace);
            if (result == eSuperiorityType.Superiority)
            {
                raceCheckImage.gameObject.SetActive(true);
                raceCheckImage.sprite = UIManager.s_Instance.m_NineUnitSelectPopup.superioritySprite;
            }
            else if (result == eSuperiorityType.Inferiority)
            {
                raceCheckImage.gameObject.SetActive(true);
                raceCheckImage.sprite = UIManager.s_Instance.m_NineUnitSelectPopup.inferioritySprite;

            }
        }
    }

    void SetClassImage()
    {
        classImage.sprite = EpicTales.s_Instance.getHeroClassIcon(EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_eHeroClass);
    }

    void CheckMySeleced()
    {
        if (UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.currentClickHeroIdx == myInfo.idx)
            selectImage.gameObject.SetActive(true);
        else
            selectImage.gameObject.SetActive(false);
    }

    void SetProgress(float ratioHp, float ratioMp)
    {
        // Grade 0 heroes show no MP bar.
        if (EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_iGrade == 0)
        {
            mpProgressTrans.gameObject.SetActive(false);
        }
        else
        {
            mpProgressTrans.gameObject.SetActive(true);
        }

        // Clamping keeps the fills within 0 to 1, so a stored HP of 150 shows a full bar and a
        // negative value shows an empty one.
        hpProgress.fillAmount = Mathf.Clamp01(ratioHp);
        mpProgress.fillAmount = Mathf.Clamp01(ratioMp);
    }

    /// <summary>
    /// Applies or removes this hero as the pick for the user tab currently chosen in the popup.
    /// </summary>
    public void ClickCell()
    {
        // Dead HeroStory heroes ignore clicks, matching the die image SettingCell shows for them.
        if(EpicTales.s_Instance.stageInfo.stageType == eStageType.HeroStory && EpicTales.s_Instance.baseObjDic[myInfo.charVNum].m_HeroStoryHp <= 0)
        {
            return;
        }

        // Heroes already used in GoldenIslands ignore clicks as well.
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.GoldenIslands && EpicTales.s_Instance.baseObjDic[myInfo.charVNum].mb_useGoldenIsland)
            return;

        // Clicking the hero that is already picked clears the pick: the panel index becomes -1,
        // the tab is undone, and 0 is stored in m_heroVnum at the current user tab index.
        if (UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.currentClickHeroIdx == myInfo.idx)
        {
            UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.SetCurrentClickTabIdx(-1);
            UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingUndoTab();
            EpicTales.s_Instance.m_heroVnum[UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx] = 0;
        }
        else
        {
            // Any other click makes this hero the pick and stores its charVNum in the same
            // m_heroVnum slot.
            UIManager.s_Instance.m_NineUnitSelectPopup.heroSelectPanel.SetCurrentClickTabIdx(myInfo.idx);
            UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingSelectTab(myInfo);
            EpicTales.s_Instance.m_heroVnum[UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.currentClickUserTabIdx] = myInfo.charVNum;
        }
        // These refreshes run after either branch, so battle power, alarm marks and the party
        // skill button reflect the new pick.
        UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.SettingBattlePowerText();
        UIManager.s_Instance.m_NineUnitSelectPopup.userTabManager.AllCheckCharAlarmImage();
        UIManager.s_Instance.m_NineUnitSelectPopup.SetPartySkillBtn();
    }
}
