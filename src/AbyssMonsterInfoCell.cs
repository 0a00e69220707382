/*
 * Fills one abyss step row from its step index: name, step number, race icon, enemy sprite, entry
 * state text and reward items. Every lookup goes through the ABYSS stage element at that index.
 * The index is compared with ClearStep, so a lower index counts as cleared, an equal one as
 * current and a higher one as locked. OnVisible stores the info and redraws every part, so a
 * reused cell keeps nothing from its previous index. The enter button opens AbyssReadyMenu for
 * steps up to ClearStep.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AbyssMonsterInfoCell : MonoBehaviour {
    public Image monsterImage;
    public Image raceIcon;
    public LocalizedText nameText;
    public LocalizedText gradeText;
    public LocalizedText joinInfoText;
    public ButtonSound joinBtn;
    public LocalizedText rewardGradeText;
    public RewardItemInfo[] rewardItemList;

    AbyssMonsterInfoCellInfo myInfo;

    public void OnVisible(AbyssMonsterInfoCellInfo info)
    {
        myInfo = info;

        SettingCell();
    }

    void SettingCell()
    {
        SetNameText();
        SetGradeText();
        SetRaceIcon();
        SetMonsterImage();
        SetOpen();
        SetRewardItemList();
    }

    void SetRewardItemList() {
        StageElement stageInfo = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx];
        List<int> itemList = null;
        List<int> countList = null;
        int iClearStep = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].ClearStep;

        // The 1-based step number is format argument 0. The first-clear or repeat label is
        // argument 1 and is appended after the translated text.
        rewardGradeText.text = string.Format(Translation.GetStr(10161) + " {1}", myInfo.idx + 1,
            (myInfo.idx >= iClearStep ? Translation.GetStr(4122) : Translation.GetStr(4123)));

        // Steps at or past ClearStep are not yet cleared and show first-clear rewards. With
        // ClearStep 3, indices 0 to 2 show repeat rewards and index 3 onward shows first-clear
        // rewards.
        if (myInfo.idx >= iClearStep)
        {
            itemList = stageInfo.abyssReward.FirstItemIDList;
            countList = stageInfo.abyssReward.FirstItemCntList;
        }
        else {
            itemList = stageInfo.abyssReward.RepeatItemIDList;
            countList = stageInfo.abyssReward.RepeatItemCntList;
        }

        // Each slot is switched on or off explicitly, and slots beyond the reward count are
        // hidden. The count list is read at the same index as the ID list, so it needs at least as
        // many entries.
        for (int i = 0; i < rewardItemList.Length; ++i) {
            if (i < itemList.Count) {
                rewardItemList[i].gameObject.SetActive(true);

                RewardItem reward = new RewardItem();
                reward.cnt = countList[i];
                reward.totalCnt = reward.cnt;
                reward.vnum = itemList[i];

                rewardItemList[i].setRewardItem(reward);
            }
            else {
                rewardItemList[i].gameObject.SetActive(false);
            }
        }
    }

    void SetNameText()
    {
        nameText.text = Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].StageNameID);
    }

    void SetMonsterImage()
    {
        // The sprite index is the first shown enemy's number modulo 4001, taken from the array on
        // AbyssMenu. For example, 4003 gives index 2.
        monsterImage.sprite = UIManager.s_Instance.m_AbyssMenu.abyssMonsterSpriteList[EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].ShowEnemyList[0] % 4001];
    }

    void SetGradeText()
    {
        gradeText.text = string.Format(Translation.GetStr(10161), myInfo.idx + 1);
    }

    void SetRaceIcon()
    {
        int heroVnum = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].ShowEnemyList[0];

        // Looks up the race of the first shown enemy and uses the frame-style race icon.
        raceIcon.sprite = EpicTales.s_Instance.getHeroFrameRaceIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[heroVnum].heroRace);
    }

    void SetOpen()
    {
        int abyssStep = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].ClearStep;
        // There are three states by index against ClearStep: equal is the current step, greater is
        // locked, and smaller is cleared. The current step uses the cleared text only when it
        // equals the stage count.
        if (myInfo.idx == abyssStep)
        {
            if (myInfo.idx == EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement.Count)
            {
                joinInfoText.text = Translation.GetStr(4131);
            }
            else
            {
                joinInfoText.text = Translation.GetStr(4041);
            }
        }
        else if (myInfo.idx > abyssStep)
        {
            joinInfoText.text = Translation.GetStr(6017);
        }
        else
        {
            joinInfoText.text = Translation.GetStr(4131);
        }
    }

    public void ClickEnterBtn()
    {
        // Steps above ClearStep only show a notice with string 4182. The current and cleared steps
        // open the ready menu with this cell's info.
        if (myInfo.idx > EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].ClearStep)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4182));
        }
        else
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.AbyssReadyMenu);
            UIManager.s_Instance.m_AbyssReadyMenu.SettingMenu(myInfo);
        }
    }
}
