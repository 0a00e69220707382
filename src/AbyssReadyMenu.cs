/*
 * Shows the preparation screen for one abyss step chosen in the step list: its title, race icon,
 * description and a background effect tied to the step's first shown enemy. Effect objects are
 * instantiated once per enemy number and cached. Showing another step hides all cached effects
 * before enabling the matching one. SettingMenu also ends tutorial condition 52 and starts a step
 * tutorial on every fifth step when dialogue data exists for it. The challenge button records the
 * stage and opens unit selection unless the ticket counter is 6 or more.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Holds a step index and whether the row shows first-clear (true) or repeat rewards.
/// </summary>
public class AbyssRewardCellInfo
{
    public int idx;
    public bool bFirst;
}

public class AbyssReadyMenu : UIMenu {
    public LocalizedText nameText;
    public Image raceIcon;
    public LocalizedText monsterExamText;
    public GameObject[] efftObjList;

    // 효과 오브젝트.
    Dictionary<int, GameObject> efftObjDic = new Dictionary<int, GameObject>();

    /// <summary>
    /// Kept from SettingMenu so the later buttons act on the same step.
    /// </summary>
    [HideInInspector]
    public AbyssMonsterInfoCellInfo myInfo;

    void OnEnable()
    {
        GoodsCanvas.s_Instance.ChangeGoods(GoodsKind_E.Abyss);
        GoodsCanvas.s_Instance.RefreshMain();
    }

    void OnDisable()
    {
        if (GoodsCanvas.s_Instance != null)
        {
            GoodsCanvas.s_Instance.ChangeGoods(GoodsKind_E.BlackStone);
        }
    }

    public void SettingMenu(AbyssMonsterInfoCellInfo info) {
        myInfo = info;

        // The step number is argument 0 and the translated stage name is argument 1.
        nameText.text = string.Format(Translation.GetStr(4179) + " {1}", myInfo.idx + 1,
            Translation.GetStr(EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].StageNameID));

        SetEffectBG();
        SetRaceIcon();

        // Description strings are numbered consecutively per step, so index 2 reads string 610003.
        monsterExamText.text = Translation.GetStr(610001 + myInfo.idx);

        // 튜토리얼 완료 처리
        if (EpicTales.IsTutorial((EventCondition)52)) //심연 보상 A51
        {
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(52));
        }

        // 5스테이지당 1회. 튜토리얼 완료 처리
        int _stageOrder = myInfo.idx + 1;
        int _stageType = _stageOrder / 5;
        if (_stageOrder % 5 == 0 && EpicTales.IsStepTutorial(_stageType, eStageType.Abyss) &&
            EpicTales.s_Instance.m_protoDialogueMgr.dialogueElementDic.ContainsKey(800 + _stageType)) { // 800번부터는 11단계까지 10스텝임. 12단계는 튜토리얼로 표현 안됨.
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coStepTutorial(_stageType, eStageType.Abyss));
        }
    }

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.AbyssReadyMenu);
    }

    void SetRaceIcon()
    {
        int heroVnum = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].ShowEnemyList[0];

        raceIcon.sprite = EpicTales.s_Instance.getHeroHexagonRaceIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[heroVnum].heroRace);
    }
    
    // 배경 효과 생성.
    void SetEffectBG() {
        // Every cached effect is hidden first so that only the current step's effect stays
        // visible.
        List<int> keys = new List<int>(efftObjDic.Keys);
        for (int i = 0; i < keys.Count; ++i) {
            efftObjDic[keys[i]].SetActive(false);
        }

        if (efftObjDic.ContainsKey(EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].ShowEnemyList[0])) {
            efftObjDic[EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].ShowEnemyList[0]].SetActive(true);
        }
        else {
            // Effects are cached by the full enemy number, but the prefab is picked by that number
            // modulo 4001, the same way as the sprite in the step list.
            GameObject efftObj = Instantiate(efftObjList[(EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].ShowEnemyList[0] % 4001)]);
            efftObj.transform.SetParent(gameObject.transform);
            efftObjDic.Add(EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].ShowEnemyList[0], efftObj);
        }
    }

    public void ClickAllRewardList()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.AbyssRewardListPopup);
        UIManager.s_Instance.m_AbyssRewardListPopup.SettingPopup();
    }

    public void ClickChallBtn()
    {
        // With the ticket counter at 6 or more, a notice is shown and no stage is recorded.
        if (EpicTales.s_Instance.m_iAbyssTicket >= 6)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(6020));
            return;
        }

        // Records the tower type and this step's StageNum as the stage to play, then opens unit
        // selection.
        EpicTales.s_Instance.stageInfo.SetStageInfo((int)TowerType.ABYSS, EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].StageNum);
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup);
        UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
    }

    public void ShowHeroPlaceRaceInfoPopup()
    {
        // The popup is loaded from the bundle and instantiated on first use, then kept on
        // UIManager for later calls.
        if (UIManager.s_Instance.m_HeroPlaceRaceInfoPopup == null)
        {
            GameObject popupObj = BundleResources.Load<GameObject>("Prefabs/UI/Menu/HeroPlaceRaceInfoPopup");
            GameObject popup = (GameObject)GameObject.Instantiate(popupObj, Vector3.zero, Quaternion.identity);

            UIManager.s_Instance.m_HeroPlaceRaceInfoPopup = popup.GetComponent<HeroPlaceRaceInfoPopup>();
        }

        UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.gameObject.SetActive(true);

        int enemyVnum = EpicTales.s_Instance.m_protoDataMgr.abyssElementDic[TowerType.ABYSS].stageElement[myInfo.idx].ShowEnemyList[0];
        // Shows the race of the step's first shown enemy.
        UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.SettingPopup(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[enemyVnum].heroRace, false);
    }
}
