/*
 * Moves the game to the main scene and then rebuilds a particular menu stack there, such as the
 * world map plus an adventure, dungeon or abyss menu, a hero screen, the shop or the production
 * menu. One instance survives scene loads as a singleton. Each public entry starts a coroutine
 * that calls ChangeScene("MainScene"), waits one frame, then opens menus through
 * UIManager.s_Instance and reads player data from EpicTales.s_Instance. The adventure retry and
 * dungeon paths can instead replay a menu chain saved in EpicTales.s_Instance.m_SaveMenuInfo when
 * its mb_setSaveData flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first instance; later instances destroy themselves, so after Awake this
    /// points at the surviving object.
    /// </summary>
    public static SceneManager s_Instance;
    /// <summary>
    /// Last scene name passed to ChangeScene(string), recorded just before the load is requested.
    /// </summary>
    public string ms_NowScene;

    void Awake()
    {
        // A second SceneManager, for example one placed in a newly loaded scene, destroys its own
        // GameObject and returns before touching s_Instance, so the first one keeps the role.
        if (s_Instance != null && s_Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        s_Instance = this;
        // Keeping this object alive matters because the coroutines below run on it, request the
        // load, and must still be running afterwards to open the menus.
        DontDestroyOnLoad(this);
    }

    public void ChangeScene(string SceneName)
	{
        // Clears UIManager's list before the load so it does not keep entries from the scene being
        // left; skipped when no UIManager exists yet.
        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.BeforeListClear();
        }

		ms_NowScene = SceneName;
		SceneDefine.LoadScene(SceneName);
	}

    #region 전투화면이동관련

    // -- 마법의 별 부스터로 인한 바로 진행 (진행 메뉴 열어놓는다)
    public void ChangeSceneAndShowMenu()
    {
        StartCoroutine(SceneChangeAndAdvanceMenu());
    }

    // -- 던전씬으로옮기기
    public void ChangeSceneAndGoToDungeon()
    {
        StartCoroutine(SceneChageAndDungeon());
    }

    public void ChangeSceneAndGoToArena()
    {
        StartCoroutine(SceneChageAndArena());
    }

    /// <summary>
    /// Only Adventure, Dungeon, HeroStory and Abyss are handled; any other stage type, Arena
    /// included, matches no case and no scene change happens.
    /// </summary>
    public void ChangeScene(eStageType stageType)
    {
        switch (stageType)
        {
            case eStageType.Adventure:
                ChangeSceneAndGoToAdventure();
                break;

            case eStageType.Dungeon:
                ChangeSceneAndGoToDungeon();
                break;

            case eStageType.HeroStory:
                ChangeSceneAndGoToHeroStory();
                break;

            case eStageType.Abyss:
                ChangeSceneAndGoToAbyss();
                break;
        }
    }

    /// <summary>
    /// 어 비 스 레벨 팩 으 로 가 기
    /// </summary>
    public void ChangeSceneAndGoToAbyss()
    {
        StartCoroutine(SceneChageAndAbyss());
    }

    /// <summary>
    /// 히 어 로 스 토 리 로 가 기
    /// </summary>
    public void ChangeSceneAndGoToHeroStory()
    {
        StartCoroutine(SceneChageAndHeroStory());
    }

    /// <summary>
    /// 어드벤쳐로 가기
    /// </summary>
    public void ChangeSceneAndGoToAdventure()
    {
        StartCoroutine(SceneChageAndAdventure());
    }

    /// <summary>
    /// 어드벤쳐 리트라이로 가기
    /// </summary>
    public void ChangeSceneAndGoToAdventureRetry()
    {
        StartCoroutine(SceneChageAndAdventureRetry());
    }


    /// <summary>
    /// 어드벤쳐 다음 스테이지로 가기
    /// </summary>
    public void ChangeSceneAndGotoAdventureNextStage()
    {
        StartCoroutine(SceneChangeAndAdventrueNextStage());
    }


    /// <summary>
    /// 영웅 보기
    /// </summary>
    public void ChangeSceneAndGoToHeroCheck()
    {
        StartCoroutine(SceneChageAndHeroCheck());
    }

    /// <summary>
    /// 상점가기
    /// </summary>
    public void ChangeSceneAndGoToShop()
    {
        StartCoroutine(SceneChageAndShop());
    }

    /// <summary>
    /// 보관함가기
    /// </summary>
    public void ChangeSceneAndGoToPackage()
    {
        StartCoroutine(SceneChageAndPackage());
    }

    /// <summary>
    /// 소환하기로가기
    /// </summary>
    public void ChangeSceneAndGoToSummon()
    {
        StartCoroutine(SceneChageAndSummon());
    }

    /// <summary>
    /// 장착가기
    /// </summary>
    public void ChangeSceneAndGoToEquip()
    {
        StartCoroutine(SceneChageAndEquip());
    }

    /// <summary>
    /// 스킬장착가기
    /// </summary>
    public void ChangeSceneAndGoToSkill()
    {
        StartCoroutine(SceneChageAndSkill());
    }

    /// <summary>
    /// 훈련소 가기
    /// </summary>
    public void ChangeSceneAndGoToTraining()
    {
        StartCoroutine(SceneChageAndTraining());
    }

    /// <summary>
    /// 연대가 보기
    /// </summary>
    public void ChangeSceneAndGoToUnity()
    {
        StartCoroutine(SceneChageAndUnity());
    }

	/// <summary>
	/// 황금섬 바로 입장.
	/// </summary>
	public void ChangeSceneAndGoToGoldenIsland()
	{
		StartCoroutine(SceneChageAndGoldenIsland());
	}

    #endregion


    #region 코루틴

    IEnumerator SceneChangeAndAdvanceMenu()
    {
        ChangeScene("MainScene");
        // yield return null resumes on the next frame, giving the load requested in ChangeScene a
        // frame before any menu is opened; every coroutine below follows this pattern.
        yield return null;

        // Needs UIManager.s_Instance to exist once the frame has passed, since it is used here
        // without a null check.
        UIManager.s_Instance.ShowMenu(MENUNAME_E.MarchingMapMenu);
    }


    IEnumerator SceneChageAndAbyss()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            // World map is opened and set up with false first, then the target menu is opened and
            // set up; HeroStory, Adventure and the other stage paths repeat these first two steps.
            UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
            UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false);
            UIManager.s_Instance.ShowMenu(MENUNAME_E.AbyssMenu);
            UIManager.s_Instance.m_AbyssMenu.SettingMenu();
        }

    }


    IEnumerator SceneChageAndHeroStory()
    {
        ChangeScene("MainScene");
        yield return null;


        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
            UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false);
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroStoryMenu);

            UIManager.s_Instance.m_HeroStoryMenu.SettingMenu();
        }

    }



    IEnumerator SceneChageAndAdventure()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
            UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false);
            UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);

            // Clears the saved-menu flag so a later retry or dungeon entry takes its plain path
            // instead of replaying an older saved chain.
            EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData = false;
            UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.Adventure;
            // Finds the act index as the position of the current map id among the sorted keys of
            // adventureElementDic. For keys {30, 10, 20}, sorted to {10, 20, 30}, and iMapIdx 20,
            // currentActNum becomes 1; if iMapIdx is not a key, currentActNum keeps its earlier
            // value.
            List<int> keys = new List<int>(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic.Keys);
            keys.Sort();
            for (int i = 0; i < keys.Count; ++i)
            {
                if (keys[i] == EpicTales.s_Instance.stageInfo.iMapIdx)
                {
                    UIManager.s_Instance.m_AdventureMenu.currentActNum = i;
                    break;
                }
            }
            // Called after currentKind and currentActNum are set, so the menu is built with both.
            UIManager.s_Instance.m_AdventureMenu.SettingMenu();
        }

    }
    IEnumerator SceneChageAndAdventureRetry()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            // bo is assigned only in the saved-data branch; the other branch ends with yield
            // break, so bo always has a value where it is read below.
            BaseObj bo;
            // With saved data, rebuild the screen the player left, chosen by m_BeforeMenu;
            // mi_HeroVnum must be a key in baseObjDic or the indexer throws KeyNotFoundException.
            if (EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData)
            {
                bo = EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum];
                if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.InventoryMenu)
                {
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.InventoryMenu);
                    UIManager.s_Instance.m_InventoryMenu.SettingMenu( true );
                    UIManager.s_Instance.m_InventoryMenu.SaveMaterialSet();
                }
                else if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroEquipMenu)
                {
                    // Rebuilds the chain hero select, then hero place with the saved hero chosen,
                    // then hero equip with the saved slot, base material and material list, in
                    // that order.
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
                    UIManager.s_Instance.m_HeroSelectCanvas.SettingMenu();

                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroPlaceMenu);
                    UIManager.s_Instance.m_HeroPlaceMenu.mi_SelectHeroVnum = bo.heroElement.heroID;
                    UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu( false, 0 );
                    UIManager.s_Instance.m_HeroPlaceMenu.ChoicHero(bo.heroElement.heroID);

                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroEquipMenu);
                    UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(bo, EpicTales.s_Instance.m_SaveMenuInfo.mi_SelectEquipSlot);
                    UIManager.s_Instance.m_HeroEquipMenu.ClickMaterial(EpicTales.s_Instance.m_SaveMenuInfo.mi_BaseMaterialNum);
                    UIManager.s_Instance.m_HeroEquipMenu.SetSaveClickMaterial(EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex);
                }
                else if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroSelectCanvas)
                {
                    UIManager.s_Instance.mi_SelectHeroCanvasVnum = bo.heroElement.heroID;
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
                    UIManager.s_Instance.m_HeroSelectCanvas.SettingMenu();
                    // A hero with no soul stones also gets the summon popup over the hero select
                    // canvas.
                    if (bo.m_iSoulStone <= 0)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroSummonPopup, false);
                        UIManager.s_Instance.m_HeroSummonPopup.SettingPopup(bo);
                    }
                }
                else if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroPlaceMenu)
                {
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
                    UIManager.s_Instance.m_HeroSelectCanvas.SettingMenu();

                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroPlaceMenu);
                    UIManager.s_Instance.m_HeroPlaceMenu.mi_SelectHeroVnum = bo.heroElement.heroID;
                    UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu(false, 0);
                    UIManager.s_Instance.m_HeroPlaceMenu.ChoicHero(bo.heroElement.heroID);
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.CharacterGetStagePopup, false);
                    UIManager.s_Instance.m_CharacterGetStagePopup.SettingPopup(bo);
                }
            }
            else
            {
                // Without saved data, open the adventure menu in Ready mode and end the coroutine
                // here.
                UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
                UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false);
                UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);

                UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.Ready;
                UIManager.s_Instance.m_AdventureMenu.SettingMenu();
                yield break;
            }

            //퀘스트 세팅
            EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData = false;
            // For HeroSelectCanvas, a hero with soul stones stops here with only the hero select
            // canvas shown; a hero with none has the summon popup hidden again before unit
            // selection opens.
            if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroSelectCanvas)
            {
                if (bo.m_iSoulStone <= 0)
                {
                    if (UIManager.s_Instance.m_HeroSummonPopup != null)
                    {
                        UIManager.s_Instance.HidePopup(POPUPNAME_E.HeroSummonPopup);
                        EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.HeroSelectCanvas;

                    }
                }
                else
                {
                    yield break;
                }
            }
            else if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroPlaceMenu)
            {
                // For HeroPlaceMenu, the stage popup opened above is hidden again before unit
                // selection.
                if (UIManager.s_Instance.m_CharacterGetStagePopup != null)
                {
                    UIManager.s_Instance.HidePopup(POPUPNAME_E.CharacterGetStagePopup);
                    EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu = MENUNAME_E.HeroPlaceMenu;
                }
            }



            // Reached for InventoryMenu, HeroEquipMenu, HeroPlaceMenu, any other saved
            // m_BeforeMenu value, and HeroSelectCanvas with no soul stones.
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup, false);
            UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
        }

    }

    IEnumerator SceneChangeAndAdventrueNextStage()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
            UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false);
            UIManager.s_Instance.ShowMenu(MENUNAME_E.AdventureMenu);

            // NextReady mode; currentActNum is not recomputed here, so it keeps the value from the
            // earlier adventure entry.
            EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData = false;
            UIManager.s_Instance.m_AdventureMenu.currentKind = AdventureShowKind_E.NextReady;
            UIManager.s_Instance.m_AdventureMenu.SettingMenu();
        }

    }
    IEnumerator SceneChageAndDungeon()
    {
        ChangeScene("MainScene");
        yield return null;
        if (UIManager.s_Instance != null)
        {
            // Same saved-chain replay as the adventure retry, except the flag is not cleared here
            // and unit selection opens in every saved case without hiding the summon or stage
            // popup first.
            if (EpicTales.s_Instance.m_SaveMenuInfo.mb_setSaveData)
            {
                BaseObj bo = EpicTales.s_Instance.baseObjDic[EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum];
                if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.InventoryMenu)
                {
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.InventoryMenu);
                    UIManager.s_Instance.m_InventoryMenu.SettingMenu( true );
                    UIManager.s_Instance.m_InventoryMenu.SaveMaterialSet();
                }
                else if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroEquipMenu)
                {
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
                    UIManager.s_Instance.m_HeroSelectCanvas.SettingMenu();

                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroPlaceMenu);
                    UIManager.s_Instance.m_HeroPlaceMenu.mi_SelectHeroVnum = bo.heroElement.heroID;
                    UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu( false, 0);
                    UIManager.s_Instance.m_HeroPlaceMenu.ChoicHero(bo.heroElement.heroID);

                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroEquipMenu);
                    UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(bo, EpicTales.s_Instance.m_SaveMenuInfo.mi_SelectEquipSlot);
                    UIManager.s_Instance.m_HeroEquipMenu.ClickMaterial(EpicTales.s_Instance.m_SaveMenuInfo.mi_BaseMaterialNum);
                    UIManager.s_Instance.m_HeroEquipMenu.SetSaveClickMaterial(EpicTales.s_Instance.m_SaveMenuInfo.mlst_SelectMaterialIndex);
                }
                else if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroSelectCanvas)
                {
                    UIManager.s_Instance.mi_SelectHeroCanvasVnum = bo.heroElement.heroID;
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
                    UIManager.s_Instance.m_HeroSelectCanvas.SettingMenu();
                    if (bo.m_iSoulStone <= 0)
                    {
                        UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroSummonPopup, false);
                        UIManager.s_Instance.m_HeroSummonPopup.SettingPopup(bo);
                    }
                }
                else if (EpicTales.s_Instance.m_SaveMenuInfo.m_BeforeMenu == MENUNAME_E.HeroPlaceMenu)
                {
                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
                    UIManager.s_Instance.m_HeroSelectCanvas.SettingMenu();

                    UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroPlaceMenu);
                    UIManager.s_Instance.m_HeroPlaceMenu.mi_SelectHeroVnum = bo.heroElement.heroID;
                    UIManager.s_Instance.m_HeroPlaceMenu.SettingMenu(false, 0);
                    UIManager.s_Instance.m_HeroPlaceMenu.ChoicHero(bo.heroElement.heroID);
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.CharacterGetStagePopup, false);
                    UIManager.s_Instance.m_CharacterGetStagePopup.SettingPopup(bo);
                }
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NineUnitSelectPopup, false);
                UIManager.s_Instance.m_NineUnitSelectPopup.SettingPopup();
            }
            else
            {
                // Without saved data: world map, then dungeon lobby, then the dungeon menu set up
                // with DungeonType.None.
                UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
                UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false); 
                UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonLobbyMenu);
                UIManager.s_Instance.m_DungeonLobbyMenu.SettingMenu();

                UIManager.s_Instance.ShowMenu(MENUNAME_E.DungeonMenu);
                UIManager.s_Instance.m_DungeonMenu.SettingMenu( DungeonType.None );
            }
        }

    }

    IEnumerator SceneChageAndHeroCheck()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
            UIManager.s_Instance.m_HeroSelectCanvas.SettingMenu();
        }
    }
    IEnumerator SceneChageAndShop()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
            UIManager.s_Instance.m_ShopMenu.SettingMenu();
        }
    }

    IEnumerator SceneChageAndPackage()
    {
        // Only switches to the main scene; no menu is opened after the frame wait.
        ChangeScene("MainScene");
        yield return null;
    }

    IEnumerator SceneChageAndSummon()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            // Opens the same ShopMenu as the shop path.
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ShopMenu);
            UIManager.s_Instance.m_ShopMenu.SettingMenu();
        }
    }

    IEnumerator SceneChageAndEquip()
    {
        ChangeScene("MainScene");
        yield return null;
        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
            // Continues only if the hero select canvas exists and is active after ShowMenu.
            if(UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf == true)
            {
                // Hero comes from the party data for the current stage type and the Equip tab; if
                // that id is not in baseObjDic, the first entry of mlst_BaseObj is used, which
                // requires that list to be non-empty.
                int HeroVnum = EpicTales.s_Instance.m_InfoNotifyData.getHeroPartyEquipAndSkillVnum(EpicTales.s_Instance.stageInfo.stageType, HeroDataViewSubMenu_E.Equip);
                HeroElement he;
                if (!EpicTales.s_Instance.baseObjDic.ContainsKey(HeroVnum))
                {
                    he = EpicTales.s_Instance.mlst_BaseObj[0].heroElement;
                }
                else
                {
                    he = EpicTales.s_Instance.baseObjDic[HeroVnum].heroElement;
                }
                UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(ishave: true, he: he);
                // Opens the HeroInfo tab of the hero place menu for the hero just selected.
                UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(kind: HeroPlaceRightMenu_E.HeroInfo);
            }
        }

    }

    IEnumerator SceneChageAndSkill()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
            if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf == true)
            {
                // Same selection as the equip path, but asks for the Skill tab's hero and opens
                // the Skill sub menu.
                int HeroVnum = EpicTales.s_Instance.m_InfoNotifyData.getHeroPartyEquipAndSkillVnum(EpicTales.s_Instance.stageInfo.stageType, HeroDataViewSubMenu_E.Skill);
                HeroElement he;
                if (!EpicTales.s_Instance.baseObjDic.ContainsKey(HeroVnum))
                {
                    he = EpicTales.s_Instance.mlst_BaseObj[0].heroElement;
                }
                else
                {
                    he = EpicTales.s_Instance.baseObjDic[HeroVnum].heroElement;
                }
                UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(ishave: true, he: he);
                UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(kind: HeroPlaceRightMenu_E.Skill);
            }
        }
    }


    /// <summary>
    /// 훈련소로 가기
    /// </summary>
    IEnumerator SceneChageAndTraining()
    {
        ChangeScene("MainScene");
        yield return null;
        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ProductionMenu);
            UIManager.s_Instance.m_ProductionMenuManager.SettingMenu();
            // SettingMenu runs before CllickTrainingSchool so the production menu is prepared
            // before its training school entry is chosen.
            UIManager.s_Instance.m_ProductionMenuManager.CllickTrainingSchool();
        }
    }

    IEnumerator SceneChageAndUnity()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);

            if(UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf == true)
            {
                // Always selects the first hero in mlst_BaseObj, so the list must be non-empty,
                // then opens the Solidarity sub menu.
                HeroElement he = EpicTales.s_Instance.mlst_BaseObj[0].heroElement;
                UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(ishave: true, he: he);
                UIManager.s_Instance.m_HeroPlaceMenu.RightSubMenu(kind: HeroPlaceRightMenu_E.Solidarity);
            }
        }
    }

    IEnumerator SceneChageAndArena()
    {
        ChangeScene("MainScene");
        yield return null;

        if (UIManager.s_Instance != null)
        {
            UIManager.s_Instance.ShowMenu(MENUNAME_E.WorldMapMenu);
            UIManager.s_Instance.m_WorldMapMenu.SettingMenu(false);
            // The arena menu is only shown; no SettingMenu call is made on it here.
            UIManager.s_Instance.ShowMenu(MENUNAME_E.ArenaMenu);
        }
    }

	IEnumerator SceneChageAndGoldenIsland()
	{
		ChangeScene("MainScene");
		
		yield return null;


		if( UIManager.s_Instance != null )
		{
			UIManager.s_Instance.ShowMenu( MENUNAME_E.WorldMapMenu );
			UIManager.s_Instance.m_WorldMapMenu.SettingMenu( false );
			// As with the arena, the golden island menu is shown over the world map without a
			// SettingMenu call.
			UIManager.s_Instance.ShowMenu( MENUNAME_E.GoldenIslandMenu );
		}
	}
        #endregion
}
