/*
 * Drives the hero management screen: it builds a working list of heroes from the game's global
 * hero list, keeps one of them selected, and pushes that hero into every panel (3D model, star
 * row, soul-stone gauge, equipment buttons, right-hand sub-menus, training and ability readouts).
 * SettingMenu is the full entry point; ReSetting is the lighter refresh that follows every change
 * of selection, and the Left/Right/Choic handlers move the selection before calling it. Wake-up,
 * grade-up, reincarnation, promotion and training each check gold, soul stones and connectivity
 * locally, then run a coroutine that sends one encrypted request and waits behind a loading bar. A
 * per-action flag blocks a second request while one is pending. On success the coroutine writes
 * the server's values into the hero, re-sorts and rebuilds the list, finds the hero again by vnum
 * and refreshes the screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Locus.NetMessage;

public class HeroPlaceMenuManager : UIMenu {

    public HeroPlaceSubMenuInfo m_HeroPlaceSubMenuInfo;
    public HeroPlaceBaseInfo m_HeroPlaceBaseInfo;
    public GameObject mg_LevelUpBtnLock;
    public GameObject mg_TrainingBtnLock;
    public Text mt_HeroPower;


    /// <summary>
    /// Working list that every screen method indexes through mi_SelectBaseObjIndex;
    /// SettingHaveHeroDic rebuilds it from EpicTales' global list, so it holds either awakened
    /// heroes or unawakened ones, never both.
    /// </summary>
    [HideInInspector]
    public List<BaseObj> mlst_BaseObj = new List<BaseObj>();
    [HideInInspector]
    public List<BaseObj> mlst_HaveBaseObj = new List<BaseObj>();


    public HeroPlaceHeroAbilityInfo m_HeroPlaceHeroAbilityInfo;
    public GameObject mg_HeroStoryInfo;
    public HeroPlaceTrainingBtn m_HeroPlaceTrainingBtn;

    public GameObject mg_WakeUpBtn;
    public GameObject mg_ReincarnationBtn;
    public Text mt_ReincarnationName;

    public HeroPlaceEquipBtn[] m_EquipBtn;


    public GameObject mg_SoulStoneNotifyIcon;

    public Image mi_HeroGage;
    public Transform mt_HeroGageLight;
    public Text mt_SoulStone;

    public GameObject mg_HeroUpgradeBtn;
    
    public Image mi_HeroInfoBtn;
    public float mf_AbilityEffDelayTime = 0.05f;
    public Transform[] mt_AbilityTextEffGrid;
    
    public Sprite[] msp_InfoBtns;

    public ButtonSound[] m_RightBtns;
    public GameObject[] mg_RightBtnLock;
    public GameObject[] mg_RightEquipMenu;
    public GameObject[] mg_RightMenu;
    public GameObject[] mg_GradeStar;

    public GameObject[] mg_SelectSubMenuBtn;

    /// <summary>
    /// Vnum of the selected hero as passed around the screen; values above 2000 are reduced by 2000
    /// before matching m_iVnum or saving to m_SaveMenuInfo.
    /// </summary>
    public int mi_SelectHeroVnum = 0;
    /// <summary>
    /// Index into mlst_BaseObj, not into the global list; SettingMenu clamps it to 0 when out of
    /// range, and the Left/Right handlers wrap it around the list ends.
    /// </summary>
    private int mi_SelectBaseObjIndex = 0;


    /// <summary>
    /// Sub-menu shown on the right; its int value indexes both mg_RightMenu and
    /// mg_SelectSubMenuBtn, so the enum order must match those arrays.
    /// </summary>
    public HeroPlaceRightMenu_E m_NowRightSubMenu;


    /// <summary>
    /// Seconds a press must be held after Drag() before mouse movement starts rotating the hero
    /// model.
    /// </summary>
    float mf_Time = 0.15f;

    /// <summary>
    /// Mouse x from the previous frame; Update sends the difference to HeroMoving and then
    /// overwrites it.
    /// </summary>
    private float mf_OldControlValue = 0;
    /// <summary>
    /// True once the hold delay has passed; ClickHero ignores clicks while it is set so a drag does
    /// not also play a random animation.
    /// </summary>
    private bool mb_DrageState = false;
    /// <summary>
    /// Set by Drag() and cleared on mouse release; while set, Update counts the hold time in
    /// mf_Frame.
    /// </summary>
    private bool mb_StartDrageStayTime = false;
    private float mf_Frame = 0;


    bool mb_ViewEquipInven = false;
    [HideInInspector]
    public eInvenSlot m_SelectHeroEquip = eInvenSlot.None;

    [HideInInspector]
    public Int64 m_SelectEquipKey = 0;
    ProtoEquip m_SelectEquip;

    /// <summary>
    /// The next four flags each guard one server request: set before the coroutine starts and
    /// cleared at its end in both the success and failure branches, so a repeated tap is dropped.
    /// </summary>
    private bool mb_HeroUpgradeState = false;
    private bool mb_ClickGrade = false;

    bool mb_SendTraining = false;
    bool mb_SendAvatarReincarnation = false;


    /// <summary>
    /// Loaded once on first use by setAbilityTextEff and reused after that.
    /// </summary>
    GameObject mg_AbilityTextEffPrefab = null;
    /// <summary>
    /// Text effects spawned by coAbilityTextEff; DestroyAbilityEff destroys and clears them on hero
    /// change or disable.
    /// </summary>
    List<GameObject> mlst_AbilityEffObj = new List<GameObject>();
    public GameObject mg_GradeUpEffPrefab;
    /// <summary>
    /// Single instance of the grade-up effect, created the first time HeroGageSetting runs and
    /// shown whenever the soul-stone notify icon is shown.
    /// </summary>
    GameObject mg_GradeUpEff;

    /// <summary>
    /// Training bonuses per stat as display strings, filled by GetAbility and copied by
    /// coAbilityTextEff before use.
    /// </summary>
    Dictionary<eAbilityType, string> m_TrainingAbilityDic = new Dictionary<eAbilityType, string>(); 

    #region ### HeroPlace ###
    public void HideMenu()
    {

    }
    /// <summary>
    /// Shows or hides this menu together with its shared background object on UIManager.
    /// </summary>
    public void MenuConceal(bool st)
    {
        this.gameObject.SetActive(st);
        UIManager.s_Instance.mg_HeroPlaceBg.SetActive(st);
    }

    /// <summary>
    /// Each lock overlay is shown while its adventure stage is not yet cleared; ClickLevelUp and
    /// the level-up alarm test the same stage.
    /// </summary>
    void Start()
    {
        mg_LevelUpBtnLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100108));
        mg_TrainingBtnLock.SetActive(!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100103));

    }

    /// <summary>
    /// SettingMenu in refresh mode skips the sub-menu model setup, so it is called explicitly
    /// afterwards to rebuild the model for the current hero.
    /// </summary>
    public void ReViewSetting()
    {
        SettingMenu(true, 0);
        m_HeroPlaceSubMenuInfo.Setting(mi_SelectHeroVnum);
    }
    /// <summary>
    /// With refresh set to false, this re-sorts the global list and takes SelectIndex. With refresh
    /// set to true, it keeps the current index. An empty list is rebuilt around the first awakened
    /// hero, and an index past the list falls back to 0. It stops early when the player owns no
    /// heroes, or none that either list takes.
    /// </summary>
    public void SettingMenu(bool refresh = false, int SelectIndex = 0)
    {
        if (!refresh)
        {
            // Re-sorting happens only on a full setup; a refresh keeps the global order so the
            // kept index still points at the same hero.
            EpicTales.s_Instance.setGradeSortBaseObjList();
        }
        if(EpicTales.s_Instance.mlst_BaseObj.Count <= 0)
        {
            return;
        }
        if (!refresh)
        {
            mi_SelectBaseObjIndex = SelectIndex;
        }
        // A race info popup from an earlier visit is hidden so it does not stay over the freshly
        // set up screen.
        if (UIManager.s_Instance.m_HeroPlaceRaceInfoPopup != null)
        {            
            UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.gameObject.SetActive(false);
        }
        

        // Rebuilds mlst_BaseObj around the current mi_SelectHeroVnum, which picks whether the
        // awakened or unawakened heroes are listed.
        SettingHaveHeroDic();
  

        if (mlst_BaseObj.Count <= 0)
        {
            // Takes the first hero in global order with grade above 0 as the new anchor and
            // rebuilds once; the break stops after that one rebuild.
            for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
            {
                if (EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade > 0)
                {
                    mi_SelectHeroVnum = EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum;
                    SettingHaveHeroDic();
                    break;
                }
            }
            if (mlst_BaseObj.Count <= 0)
            {
                return;
            }
        }
        if (mi_SelectBaseObjIndex < 0 || mi_SelectBaseObjIndex >= mlst_BaseObj.Count)
        {
            mi_SelectBaseObjIndex = 0;
        }

        // The selection's vnum is reread from the list so later calls and saves use the hero
        // actually at the index.
        mi_SelectHeroVnum = mlst_BaseObj[mi_SelectBaseObjIndex].heroElement.heroID;

        if (!refresh)
        {
            m_HeroPlaceSubMenuInfo.Setting(mi_SelectHeroVnum);
        }

        // Reopens the equipment menu when the saved menu state says it was open, so a return to
        // this screen restores it.
        if (EpicTales.s_Instance.m_SaveMenuInfo.mb_ShowEquipMenu)
        {
            if(UIManager.s_Instance.m_HeroEquipMenu != null)
            {
                UIManager.s_Instance.m_HeroEquipMenu.gameObject.SetActive(true);
            }
        }
        // Order matters below: equipment buttons and stats must be set before RightSubMenu, which
        // reads grade and soul stones to lock buttons and fill the chosen panel.
        EquipSetting();

        //더미 파워 세팅
        mt_HeroPower.text = string.Format(Translation.GetStr(193), mlst_BaseObj[mi_SelectBaseObjIndex].GetBattlePower().ToString());
       
        // Restores the sub-menu last saved by RightSubMenu; RightSubMenu itself redirects
        // Solidarity to HeroInfo for heroes that cannot use it.
        int CheckRightMenu = PlayerPrefsMgr.LoadValueInt("HeroPlaceSubMenu");
        RightSubMenu((HeroPlaceRightMenu_E)CheckRightMenu);

        //별갯수에 따른 그리드바 세팅
        GradeStarUpdate();

        //영웅 레벨 게이지 세팅
        HeroGageSetting();

        //진화 체크
        UpgradeBtnViewCheck();

        m_HeroPlaceBaseInfo.SettingHeroInfo(mlst_BaseObj[mi_SelectBaseObjIndex]);

        // 훈련 설정
        m_HeroPlaceTrainingBtn.SettingTrainingBtn(mlst_BaseObj[mi_SelectBaseObjIndex]);

        // 환생 버튼 설정
        ReincarantionBtnSetting();

        //능력치 갱신
        ReSettingAbilityInfo();

        // The alarm is reset first and shown only when the level-up button is unlocked and the
        // hero's level is below the lord level, e.g. hero level 12 with lord level 15 shows it.
        mg_HeroLevelUpAlram.SetActive(false);

        if(!mg_LevelUpBtnLock.activeSelf)
        {
            if(mlst_BaseObj[mi_SelectBaseObjIndex].m_iHeroLevel < EpicTales.s_Instance.m_iLordLevel)
            {
                mg_HeroLevelUpAlram.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Loads and instantiates the popup prefab only the first time, caches it on UIManager, then
    /// shows it and sets it up for the given race on every call.
    /// </summary>
    public void ShowHeroPlaceRaceInfoPopup(eHeroRace race)
    {
        if(UIManager.s_Instance.m_HeroPlaceRaceInfoPopup == null)
        {
            GameObject go = BundleResources.Load<GameObject>("Prefabs/UI/Menu/HeroPlaceRaceInfoPopup");
            GameObject target = (GameObject)GameObject.Instantiate(go, Vector3.zero, Quaternion.identity);
            UIManager.s_Instance.m_HeroPlaceRaceInfoPopup = target.GetComponent<HeroPlaceRaceInfoPopup>();            
        }
        UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.gameObject.SetActive(true);
        UIManager.s_Instance.m_HeroPlaceRaceInfoPopup.SettingPopup(race, false);
    }


    private void NotifyCheck()
    {

    }

    /// <summary>
    /// Shows the upgrade button only when every equipment slot's EquipGrade is above the hero's
    /// m_iUpgrade; for example upgrade 2 with slot grades 3,3,4,3 shows it, while any slot at grade
    /// 2 or lower hides it.
    /// </summary>
    void UpgradeBtnViewCheck()
    {

        // On the Solidarity tab the button is left as RightSubMenu set it, which is hidden.
        if(m_NowRightSubMenu == HeroPlaceRightMenu_E.Solidarity)
        {
            return;
        }

        BaseObj _BaseObj = mlst_BaseObj[mi_SelectBaseObjIndex];
        mg_HeroUpgradeBtn.SetActive(false);

        for (int i = 0; i < (int)eInvenSlot.EquipMAX; i++)
        {
            // One slot not above the current upgrade is enough to keep the button hidden, matching
            // the check in ClickHeroUpGrade.
            if(_BaseObj.m_iUpgrade >= _BaseObj.equipSlot[i].equipElement.EquipGrade)
            {
                return;
            }
        }
        mg_HeroUpgradeBtn.SetActive(true);

    }

    /// <summary>
    /// Button i shows equipSlot[i] of the selected hero, so the slot array must have at least as
    /// many entries as m_EquipBtn.
    /// </summary>
    void EquipSetting()
    {
        for (int i = 0; i < m_EquipBtn.Length; i++)
        {
            m_EquipBtn[i].SettingEquip(mlst_BaseObj[mi_SelectBaseObjIndex].equipSlot[i], mlst_BaseObj[mi_SelectBaseObjIndex]);
        }

    }

    /// <summary>
    /// Rebuilds the working list from the global list in its current order; the selected hero's own
    /// grade decides which group is kept, and a vnum not found leaves that grade at 0.
    /// </summary>
    void SettingHaveHeroDic()
    {
        

        mlst_BaseObj.Clear();
        int SettingVnum = mi_SelectHeroVnum;
        // Vnums above 2000 are reduced by 2000 before matching, e.g. 2015 is matched as 1015.
        if (SettingVnum > 2000)
        {
            SettingVnum = mi_SelectHeroVnum - 2000;
        }


        int OrignalGrade = 0;
        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            if (SettingVnum == EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum)
            {
                OrignalGrade = EpicTales.s_Instance.mlst_BaseObj[i].m_iGrade;
                break;
            }


        }



        for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
        {
            BaseObj ReBaseObj = EpicTales.s_Instance.mlst_BaseObj[i];

            // Unawakened anchor: keeps heroes of grade 0 that have soul stones, plus any with a
            // negative grade; awakened heroes and empty grade-0 heroes are skipped.
            if(OrignalGrade <= 0)
            {
                if (ReBaseObj.m_iGrade == 0 && ReBaseObj.m_iSoulStone <= 0)
                {
                    continue;
                }

                if (ReBaseObj.m_iGrade > 0)
                {
                    continue;
                }


                mlst_BaseObj.Add(ReBaseObj);
            }
            else
            {
                // Awakened anchor: both checks drop every grade-0 hero whatever its soul stones,
                // so all other grades are kept.
                if (ReBaseObj.m_iGrade == 0 && ReBaseObj.m_iSoulStone > 0)
                {
                    continue;
                }

                if (ReBaseObj.m_iGrade == 0 && ReBaseObj.m_iSoulStone <= 0)
                {
                    continue;
                }
                mlst_BaseObj.Add(ReBaseObj);
            }

        }
    }

    /// <summary>
    /// Lighter refresh used after each change of selection or hero data: it recomputes stats and
    /// redraws every panel for the current index without rebuilding the list, re-sorting or
    /// clamping the index, so callers must leave mi_SelectBaseObjIndex valid.
    /// </summary>
    public void ReSetting(int vnum = -1)
    {
        if (-1 == vnum)
        {
            vnum = mi_SelectHeroVnum;
        }

        if (m_HeroPlaceHeroAbilityInfo.gameObject.activeSelf)
        {
            m_HeroPlaceHeroAbilityInfo.SettingAbility(mlst_BaseObj[mi_SelectBaseObjIndex]);
        }

        // The sub-menu model is set up with vnum as given, which may still carry the 2000 offset.
        m_HeroPlaceSubMenuInfo.Setting(vnum);

        // Stats are recomputed before the power text and panels read them.
        mlst_BaseObj[mi_SelectBaseObjIndex].SetUpdateCharStat();
        mt_HeroPower.text = string.Format(Translation.GetStr(193), mlst_BaseObj[mi_SelectBaseObjIndex].GetBattlePower().ToString());

        // Reapplies the current tab so its locks and contents follow the newly selected hero.
        RightSubMenu(m_NowRightSubMenu);
        //장비 및 그리드


        EquipSetting();

        GradeStarUpdate();

        m_HeroPlaceBaseInfo.SettingHeroInfo(mlst_BaseObj[mi_SelectBaseObjIndex]);
        // HeroGrade Update 
        HeroGageSetting();

        UpgradeBtnViewCheck();


        

        m_HeroPlaceTrainingBtn.SettingTrainingBtn(mlst_BaseObj[mi_SelectBaseObjIndex]);

        ReincarantionBtnSetting();
        // Only ReSetting updates the wake-up button; SettingMenu leaves it as it was.
        WakeUpBtnSetting();

        ReSettingAbilityInfo();

        // When the food popup is open, ClickLevelUp is reused to point it at the newly selected
        // hero.
        if (UIManager.s_Instance.m_HeroPlaceFoodPopup != null)
        {
            if (UIManager.s_Instance.m_HeroPlaceFoodPopup.gameObject.activeSelf)
            {
                ClickLevelUp();
            }
        }


        mg_HeroLevelUpAlram.SetActive(false);

        if (!mg_LevelUpBtnLock.activeSelf)
        {
            if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iHeroLevel < EpicTales.s_Instance.m_iLordLevel)
            {
                mg_HeroLevelUpAlram.SetActive(true);
            }
        }
    }
    /// <summary>
    /// The reincarnation button appears only at grade 4, labelled with the name from the hero's
    /// table entry.
    /// </summary>
    void ReincarantionBtnSetting()
    {
        if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade == 4)
        {
            mg_ReincarnationBtn.SetActive(true);
            HeroElement m_HeroElment = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum];
            mt_ReincarnationName.text = Translation.GetStr(m_HeroElment.heroNameID);
        }
        else
        {
            mg_ReincarnationBtn.SetActive(false);
        }
    }
    /// <summary>
    /// The wake-up button is shown for any grade of 0 or below.
    /// </summary>
    void WakeUpBtnSetting()
    {
        if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade <= 0)
        {
            mg_WakeUpBtn.SetActive(true);
        }
        else
        {
            mg_WakeUpBtn.SetActive(false);
        }

    }

    



    /// <summary>
    /// Fills the soul-stone gauge toward the next grade: for grade 0 or below the target is the sum
    /// of heroGradeMaterial[0..startGrade], otherwise heroGradeMaterial[grade + 1]. With startGrade
    /// 2 and materials 10, 20, 30 a grade-0 hero needs 60, so 30 stones gives a fill of 0.5.
    /// </summary>
    public void HeroGageSetting()
    {
        BaseObj _BaseObj = mlst_BaseObj[mi_SelectBaseObjIndex];
        int HaveHeroEsence = _BaseObj.m_iSoulStone;

        if(mg_GradeUpEff == null)
        {
            mg_GradeUpEff = (GameObject)GameObject.Instantiate(mg_GradeUpEffPrefab, Vector3.zero, Quaternion.identity);
            mg_GradeUpEff.transform.localScale = Vector3.one;
        }


        float gagePercent = 0;
        // When the table has no entry for grade + 1 the hero is at the top; the text shows stones
        // over MAX and the count is zeroed so the gauge stays empty and the light is not
        // positioned.
        if (EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial.Count > _BaseObj.m_iGrade + 1)
        {            
            HeroElement OrignalElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[_BaseObj.m_iVnum];
            int EsenceRequired = 0;
            if (_BaseObj.m_iGrade <= 0)
            {
                for (int i = 0; i <= OrignalElement.startGrade; i++)
                {
                    EsenceRequired += EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[i];
                }                
            }
            else
            {
                EsenceRequired = EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[_BaseObj.m_iGrade + 1];
            }           

            mt_SoulStone.gameObject.SetActive(true);
            mt_SoulStone.text = string.Format("{0}/{1}", HaveHeroEsence, EsenceRequired);
            // Ratio may exceed 1 when stones pass the target; it is clamped below, and the notify
            // icon shows from exactly the target upward.
            gagePercent = (float)HaveHeroEsence / (float)EsenceRequired;
            if (HaveHeroEsence < EsenceRequired)
            {
                mg_SoulStoneNotifyIcon.SetActive(false);
            }
            else
            {
                mg_SoulStoneNotifyIcon.SetActive(true);
            }
        }
        else
        {
            mg_SoulStoneNotifyIcon.SetActive(false);
            mt_SoulStone.text = string.Format("{0}/MAX", HaveHeroEsence);
            HaveHeroEsence = 0;
        }






        // The grade-up effect follows the notify icon, so it shows only when the next grade is
        // affordable in stones.
        mg_GradeUpEff.SetActive(mg_SoulStoneNotifyIcon.activeSelf);

        // The light is hidden at an empty or full gauge and shown only for fills strictly between
        // 0 and 1.
        if (gagePercent >= 1)
        {
            gagePercent = 1;
            mt_HeroGageLight.gameObject.SetActive(false);
        }
        else if (gagePercent <= 0)
        {
            gagePercent = 0;
            mt_HeroGageLight.gameObject.SetActive(false);
        }
        else
        {
            mt_HeroGageLight.gameObject.SetActive(true);
        }

        mi_HeroGage.fillAmount = gagePercent;


        // The colour and light position are set only when the hero has stones; with none they keep
        // their previous values.
        if (HaveHeroEsence > 0)
        {
            mi_HeroGage.color = Color.white;

            float Start_LeftTop_X = -102f;
            float Start_LeftTop_Y = -230f;

            float TotallLength_X = 160f;
            float TotallLength_Y = 50f;

            float LimitGagePercent = 0.62f;

            // The light moves along a slanted path: x gains 50 times the fill and y gains 160
            // times the fill. At fill 0.5 it sits at (-77, -150); past 0.62 x stops at -71 while y
            // keeps rising, e.g. fill 0.8 gives (-71, -102).
            if (mi_HeroGage.fillAmount < LimitGagePercent)
            {
                mt_HeroGageLight.localPosition = new Vector3(Start_LeftTop_X + TotallLength_Y * mi_HeroGage.fillAmount, Start_LeftTop_Y + TotallLength_X * mi_HeroGage.fillAmount, 0);
            }
            else
            {
                mt_HeroGageLight.localPosition = new Vector3(Start_LeftTop_X + TotallLength_Y * LimitGagePercent, Start_LeftTop_Y + TotallLength_X * mi_HeroGage.fillAmount, 0);
            }

        }
    }





    /// <summary>
    /// Recomputes the selected hero's stats and power text; the ability panel is filled only while
    /// it is open.
    /// </summary>
    public void ReSettingAbilityInfo()
    {

        mlst_BaseObj[mi_SelectBaseObjIndex].SetUpdateCharStat();
        mt_HeroPower.text = string.Format(Translation.GetStr(193), mlst_BaseObj[mi_SelectBaseObjIndex].GetBattlePower().ToString());

        if (m_HeroPlaceHeroAbilityInfo.gameObject.activeSelf)
        {
            m_HeroPlaceHeroAbilityInfo.SettingAbility(mlst_BaseObj[mi_SelectBaseObjIndex]);
        }
    }

    /// <summary>
    /// Star i is shown when grade is above i, so grade 3 lights stars 0 to 2; grades of 0 or below
    /// light none.
    /// </summary>
    public void GradeStarUpdate()
    {
        for (int i = 0; i < mg_GradeStar.Length; i++)
        {
            if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade > i)
            {
                mg_GradeStar[i].SetActive(true);
            }
            else
            {
                mg_GradeStar[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Switches the right-hand panel: it unlocks all buttons, relocks tabs from index 2 up for an
    /// unawakened hero that has soul stones, shows only the chosen panel and its highlight, fills
    /// it for the selected hero and, outside tutorial 12, saves the choice for SettingMenu.
    /// </summary>
    public void RightSubMenu(HeroPlaceRightMenu_E kind)
    {
        for (int i = 0; i < m_RightBtns.Length; i++)
        {
            m_RightBtns[i].interactable = true;
        }

            if(mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade <= 0 && mlst_BaseObj[mi_SelectBaseObjIndex].m_iSoulStone > 0)
            {
            for (int i = 2; i < m_RightBtns.Length; i++)
            {
                m_RightBtns[i].interactable = false;

                mg_RightBtnLock[i].SetActive(true);
            }

            // Such a hero cannot open Solidarity, so a saved or requested Solidarity tab falls
            // back to HeroInfo.
            if (HeroPlaceRightMenu_E.Solidarity == kind)
            {
                kind = HeroPlaceRightMenu_E.HeroInfo;
            }
        }
        else
        {
            // Any other hero has the locks cleared and the buttons enabled again.
            for (int i = 1; i < m_RightBtns.Length; i++)
            {
                m_RightBtns[i].interactable = true;

                mg_RightBtnLock[i].SetActive(false);

            }
        }


        m_NowRightSubMenu = kind;

        for (int i = 0; i < mg_RightMenu.Length; i++)
        {
            mg_RightMenu[i].SetActive(false);
            mg_SelectSubMenuBtn[i].SetActive(false);
        }

        mg_SelectSubMenuBtn[(int)m_NowRightSubMenu].SetActive(true);
        mg_RightMenu[(int)m_NowRightSubMenu].SetActive(true);
        switch (m_NowRightSubMenu)
        {
            case HeroPlaceRightMenu_E.HeroInfo:
                m_SelectHeroEquip = eInvenSlot.None;
                UpgradeBtnViewCheck();
                mg_RightMenu[(int)m_NowRightSubMenu].GetComponent<HeroPlaceHeroInfo>().SettingHeroInfo(mlst_BaseObj[mi_SelectBaseObjIndex]);
                break;
            case HeroPlaceRightMenu_E.Skill:
                UpgradeBtnViewCheck();
                mg_RightMenu[(int)m_NowRightSubMenu].GetComponent<HeroPlaceSkill>().SettingSkill(mlst_BaseObj[mi_SelectBaseObjIndex]);
                break;
            // Opening Solidarity clears the soul-stone notification both globally and on the base
            // info panel, and hides the upgrade button so UpgradeBtnViewCheck does not bring it
            // back on this tab.
            case HeroPlaceRightMenu_E.Solidarity:
                EpicTales.s_Instance.m_InfoNotifyData.setSoulStoneNotify(false);
                m_HeroPlaceBaseInfo.ResetSolidarityNotify();
                mg_HeroUpgradeBtn.SetActive(false);
                mg_RightMenu[(int)m_NowRightSubMenu].GetComponent<HeroPlaceSolidarity>().SettingSubMenu(mlst_BaseObj[mi_SelectBaseObjIndex], false);
                break;
        }

        // The tab choice is saved only outside tutorial 12; tutorial 47 ends on a Solidarity visit
        // once its stage is cleared.
        if (!EpicTales.IsTutorial(12))
        {
            PlayerPrefsMgr.SaveValue("HeroPlaceSubMenu", (int)m_NowRightSubMenu);

            if(HeroPlaceRightMenu_E.Solidarity == kind)
            {
                if (EpicTales.s_Instance.GetNormalAdventureClear(1001, 100105))
                {
                    if (EpicTales.IsTutorial(47))
                    {
                        EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(47));
                    }
                }

            }
        }


        else if(HeroPlaceRightMenu_E.Skill == kind)
        {
            if (!NetworkMgr.IsConnected())
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            }
            else
            {
                EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(12));

            }
        }

    }

    #region SubMenu
    /// <summary>
    /// The fixed indices here assume mg_RightMenu holds HeroInfo at 0, Skill at 1 and the equipment
    /// panel at 2.
    /// </summary>
    public HeroPlaceHeroInfo getHeroPlaceInfo()
    {
        return mg_RightMenu[0].GetComponent<HeroPlaceHeroInfo>();
    }

    public HeroPlaceEquip getHeroPlaceEquip()
    {
        return mg_RightMenu[2].GetComponent<HeroPlaceEquip>();
    }

    public HeroPlaceSkill getHeroPlaceSkill()
    {
        return mg_RightMenu[1].GetComponent<HeroPlaceSkill>();
    }

    /// <summary>
    /// Reads the component from the current tab, so GetComponent returns null unless Solidarity is
    /// the tab being shown.
    /// </summary>
    public HeroPlaceSolidarity getHeroPlaceSolidarity()
    {
        return mg_RightMenu[(int)m_NowRightSubMenu].GetComponent<HeroPlaceSolidarity>();
    }



    #endregion







    /// <summary>
    /// Selects a hero by vnum: rebuilds the list around it, finds its index by the vnum less any
    /// 2000 offset, saves that vnum to the menu state and refreshes. A vnum not in the rebuilt list
    /// leaves the previous index in place.
    /// </summary>
    public void ChoicHero(int vnum)
    {
        // During tutorial 0 at step 7, picking a hero advances the tutorial dialogue.
        if (EpicTales.IsTutorial(0))
        {
            if (EpicTales.m_tutoStep == 7)
            {
                EpicTales.s_Instance.TutoDialogue(17);
            }
        }

        mi_SelectHeroVnum = vnum;
        SettingHaveHeroDic();

        int calcVnum = vnum;

        //봉인체 버튼을 눌렀을때 2천을 넘겨서 등급 세팅에 문제가 있음
        if (calcVnum > 2000)
        {
            calcVnum -= 2000;            
        }

        // Matching uses m_iVnum, which holds the reduced number, so an offset vnum like 2015 finds
        // the hero with m_iVnum 1015.
        for (int i = 0; i < mlst_BaseObj.Count; i++)
        {
            if (mlst_BaseObj[i].m_iVnum == calcVnum)
            {
                mi_SelectBaseObjIndex = i;
                break;
            }
        }

        if (calcVnum > 2000)
        {
            EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum = calcVnum - 2000;
        }
        else
        {
            EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum = calcVnum;
        }

        mi_SelectHeroVnum = vnum;
        ReSetting(vnum);
        m_HeroPlaceSubMenuInfo.Setting(vnum);
    }

    /// <summary>
    /// Steps the selection one place back, wrapping from index 0 to the last entry; with 5 heroes,
    /// index 0 becomes 4. Spawned ability texts are cleared first so they do not stay over the next
    /// hero.
    /// </summary>
    public void LeftChange(bool EquipMode = false)
    {
        DestroyAbilityEff();


        if (EquipMode)
        {
            // In equip mode it keeps stepping until it reaches a hero with grade above 0, so the
            // list must hold such a hero for the loop to end.
            while(true)
            {
                if (mi_SelectBaseObjIndex - 1 < 0)
                {
                    mi_SelectBaseObjIndex = mlst_BaseObj.Count - 1;
                }
                else
                {
                    mi_SelectBaseObjIndex -= 1;
                }

                if(mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade > 0)
                {
                    break;
                }
            }
        }
        else
        {
            if (mi_SelectBaseObjIndex - 1 < 0)
            {
                mi_SelectBaseObjIndex = mlst_BaseObj.Count - 1;
            }
            else
            {
                mi_SelectBaseObjIndex -= 1;
            }
        }

        // The save step strips the 2000 offset the same way as ChoicHero so the stored vnum
        // matches m_iVnum.
        mi_SelectHeroVnum = mlst_BaseObj[mi_SelectBaseObjIndex].heroElement.heroID;
        if (mi_SelectHeroVnum > 2000)
        {
            EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum = mi_SelectHeroVnum - 2000;
        }
        else
        {
            EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum = mi_SelectHeroVnum;
        }


        ReSetting(mi_SelectHeroVnum);
        if (m_HeroPlaceHeroAbilityInfo.gameObject.activeSelf)
        {
            m_HeroPlaceHeroAbilityInfo.SettingAbility(mlst_BaseObj[mi_SelectBaseObjIndex]);
        }
        m_HeroPlaceBaseInfo.SettingHeroInfo(mlst_BaseObj[mi_SelectBaseObjIndex]);
        // An open equipment menu is pointed at the new hero too.
        if (UIManager.s_Instance.m_HeroEquipMenu != null)
        {
            if (UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf)
            {
                UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(mlst_BaseObj[mi_SelectBaseObjIndex], -1);
            }
        }


    }

    /// <summary>
    /// Mirror of LeftChange moving forward, wrapping from the last index back to 0; with 5 heroes,
    /// index 4 becomes 0.
    /// </summary>
    public void RightChange(bool EquipMode = false)
    {
        DestroyAbilityEff();

        if (EquipMode)
        {
            while (true)
            {
                if (mi_SelectBaseObjIndex + 1 >= mlst_BaseObj.Count)
                {
                    mi_SelectBaseObjIndex = 0;
                }
                else
                {
                    mi_SelectBaseObjIndex += 1;
                }

                if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade > 0)
                {
                    break;
                }
            }
        }
        else
        {
            if (mi_SelectBaseObjIndex + 1 >= mlst_BaseObj.Count)
            {
                mi_SelectBaseObjIndex = 0;
            }
            else
            {
                mi_SelectBaseObjIndex += 1;
            }
        }


        mi_SelectHeroVnum = mlst_BaseObj[mi_SelectBaseObjIndex].heroElement.heroID;
        if (mi_SelectHeroVnum > 2000)
        {
            EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum = mi_SelectHeroVnum - 2000;
        }
        else
        {
            EpicTales.s_Instance.m_SaveMenuInfo.mi_HeroVnum = mi_SelectHeroVnum;
        }
        ReSetting(mi_SelectHeroVnum);

        if (m_HeroPlaceHeroAbilityInfo.gameObject.activeSelf)
        {
            m_HeroPlaceHeroAbilityInfo.SettingAbility(mlst_BaseObj[mi_SelectBaseObjIndex]);
        }
        m_HeroPlaceBaseInfo.SettingHeroInfo(mlst_BaseObj[mi_SelectBaseObjIndex]);
        if (UIManager.s_Instance.m_HeroEquipMenu != null)
        {
            if (UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf)
            {
                UIManager.s_Instance.m_HeroEquipMenu.SettingMenu(mlst_BaseObj[mi_SelectBaseObjIndex], -1);
            }
        }


    }


    /// <summary>
    /// A press that turned into a drag is not also treated as a tap on the hero.
    /// </summary>
    public void ClickHero()
    {
        if (mb_DrageState)
        {
            return;
        }
        m_HeroPlaceSubMenuInfo.RandomAni();
    }

    #endregion

    /// <summary>
    /// Drag handling for the hero model: after Drag() starts a hold, it waits mf_Time seconds, then
    /// each frame passes the horizontal mouse movement since the previous frame to HeroMoving;
    /// releasing the button ends the drag.
    /// </summary>
    public void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (mb_StartDrageStayTime == true)
            {
                mb_DrageState = false;
                mb_StartDrageStayTime = false;
                mf_Frame = 0;
            }
        }
        if (mb_StartDrageStayTime == true)
        {
            // Hold time is counted in seconds; once it reaches mf_Time it is pinned there so the
            // drag branch runs every later frame.
            mf_Frame += Time.deltaTime;
            if (mf_Frame >= mf_Time)
            {
                if(mb_DrageState == false)
                {
                    // The first drag frame only records the start x, so the model does not jump by
                    // the distance moved during the hold.
                    mf_OldControlValue = Input.mousePosition.x;
                    mb_DrageState = true;
                }
                mf_Frame = mf_Time;
                m_HeroPlaceSubMenuInfo.HeroMoving((Input.mousePosition.x - mf_OldControlValue) * 1f);
                mf_OldControlValue = Input.mousePosition.x;
            }
        }
    }

    /// <summary>
    /// Called when a drag starts on the hero; Update does the rest.
    /// </summary>
    public void Drag()
    {
        mb_StartDrageStayTime = true;
    }

    /// <summary>
    /// Opens the level-up food popup for the selected hero once the level-up stage is cleared;
    /// otherwise it shows a notice with chapter 1, stage 8 filled into the text. An already visible
    /// popup is not shown again, only set up again.
    /// </summary>
    public void ClickLevelUp()
    {
        if (!EpicTales.s_Instance.GetNormalAdventureClear(1001, 100108))
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(string.Format(Translation.GetStr(6082), 1, 8));
            return;
        }


        if (UIManager.s_Instance.m_HeroPlaceFoodPopup != null)
        {
            if (!UIManager.s_Instance.m_HeroPlaceFoodPopup.gameObject.activeSelf)
            {

                UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroPlaceFoodPopup);
            }
        }
        else
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroPlaceFoodPopup);
        }
        UIManager.s_Instance.m_HeroPlaceFoodPopup.SettingPopup(mlst_BaseObj[mi_SelectBaseObjIndex]);

    }


    /// <summary>
    /// Shows the second equipment sub-panel and hides all others.
    /// </summary>
    public void ClickGetItem()
    {
        for (int i = 0; i < mg_RightEquipMenu.Length; i++)
        {
            if (i == 1)
            {
                mg_RightEquipMenu[i].SetActive(true);
            }
            else
            {
                mg_RightEquipMenu[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows the equipment of the selected hero in that slot; its key is what a sale names.
    /// </summary>
    public void SetEquipInfo(eInvenSlot kind)
    {
        // The selected slot, its equipment and that equipment's key are stored here and read by
        // DeleteNowSelectEquip and other equipment actions.
        m_SelectHeroEquip = kind;
        m_SelectEquip = mlst_BaseObj[mi_SelectBaseObjIndex].equipSlot[(int)kind];
        m_SelectEquipKey = m_SelectEquip.EquipSlotKey;
        getHeroPlaceEquip().Setting(m_SelectEquip);
        // The first equipment sub-panel, the detail view, is shown and the rest hidden.
        for (int i = 0; i < mg_RightEquipMenu.Length; i++)
        {
            if (i == 0)
            {
                mg_RightEquipMenu[i].SetActive(true);
            }
            else
            {
                mg_RightEquipMenu[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The sale of the selected equipment is done (HeroPlaceEquip.ClickSell): its slot is left empty.
    /// </summary>
    public void DeleteNowSelectEquip()
    {
        // A fresh ProtoEquip marks the slot empty; the detail view, equipment buttons and stats
        // are then redrawn in that order.
        mlst_BaseObj[mi_SelectBaseObjIndex].equipSlot[(int)m_SelectHeroEquip] = new ProtoEquip();
        SetEquipInfo(m_SelectHeroEquip);
        EquipSetting();
        ReSettingAbilityInfo();
    }

    public void ClickAddOption()
    {
    }

    public void ClickEquipUpgrade()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.EquipUpgradePopup);
    }

    /// <summary>
    /// Shows only mg_RightMenu[2], the equipment panel, without going through RightSubMenu, so
    /// m_NowRightSubMenu is left unchanged.
    /// </summary>
    public void ClickEquipMenu()
    {
        for (int i = 0; i < mg_RightMenu.Length; i++)
        {
            if (i == 2)
            {
                mg_RightMenu[i].SetActive(true);
            }
            else
            {
                mg_RightMenu[i].SetActive(false);
            }
        }

    }
    /// <summary>
    /// Shows only mg_RightMenu[1], the skill panel, without changing m_NowRightSubMenu.
    /// </summary>
    public void ClickSkillMenu()
    {
        for (int i = 0; i < mg_RightMenu.Length; i++)
        {
            if (i == 1)
            {
                mg_RightMenu[i].SetActive(true);
            }
            else
            {
                mg_RightMenu[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Prepares the confirm popup for the next grade step: it works out the stones needed the same
    /// way as HeroGageSetting, stops at grade 6 or above with a notice, sends the player to the
    /// stage popup when stones are short, and otherwise passes the gold cost to the popup.
    /// </summary>
    public void ShowAskWakeUpReincarnationPopup()
    {
        int EssenceStoneValue = mlst_BaseObj[mi_SelectBaseObjIndex].m_iSoulStone;
        int EssenceStoneNeed = 0;

        HeroElement _OrigainalElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum];

        if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade <= 0)
        {
            for (int i = 0; i <= _OrigainalElement.startGrade; i++)
            {
                EssenceStoneNeed += EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[i];
            }
        }
        else
        {
            if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade >= 6)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(29));
                return;
            }
            EssenceStoneNeed = EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade + 1];
        }



        // With too few stones the stage popup opens instead, so the confirm popup appears only
        // when the step is affordable in stones.
        if (EssenceStoneValue < EssenceStoneNeed)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.CharacterGetStagePopup);
            UIManager.s_Instance.m_CharacterGetStagePopup.SettingPopup(mlst_BaseObj[mi_SelectBaseObjIndex]);
            return;
        }

        // A grade-0 hero pays heroGradeGold[startGrade]; any other grade pays heroGradeGold[grade
        // + 1], e.g. grade 3 pays the entry at index 4.
        int costGold = 0;
        if(mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade == 0)
        {
            costGold = EpicTales.s_Instance.m_protoDataMgr.heroGradeGold[_OrigainalElement.startGrade];
        }
        else
        {
            costGold = EpicTales.s_Instance.m_protoDataMgr.heroGradeGold[mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade + 1];
        }
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.AskWakeUpReincarnationPopup);
        UIManager.s_Instance.m_AskWakeUpReincarnationPopup.SettingPopup(mlst_BaseObj[mi_SelectBaseObjIndex], costGold);

    }

    /// <summary>
    /// Runs the local checks for stones, gold, connection and a pending request in that order, each
    /// stopping with its own popup, then starts the reincarnation request.
    /// </summary>
    public void ClickReincarnation()
    {


        BaseObj _BaseObj = mlst_BaseObj[mi_SelectBaseObjIndex];
        int EssenceStoneValue = _BaseObj.m_iSoulStone;
        int EssenceStoneNeed = 0;

        HeroElement _OrigainalElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[_BaseObj.m_iVnum];

        if (_BaseObj.m_iGrade <= 0)
        {
            for (int i = 0; i <= _OrigainalElement.startGrade; i++)
            {
                EssenceStoneNeed += EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[i];
            }
        }
        else
        {
            EssenceStoneNeed = EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[_BaseObj.m_iGrade + 1];
        }
        if (EssenceStoneValue < EssenceStoneNeed)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.CharacterGetStagePopup);
            UIManager.s_Instance.m_CharacterGetStagePopup.SettingPopup(_BaseObj);
            return;
        }

        // The gold check uses heroGradeGold[grade + 1]; the button appears only at grade 4, so
        // that is normally the entry at index 5.
        if (EpicTales.s_Instance.m_iGold < EpicTales.s_Instance.m_protoDataMgr.heroGradeGold[_BaseObj.m_iGrade + 1])
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            return;
        }



        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;

        }

        if (mb_SendAvatarReincarnation)
        {
            return;
        }

        mb_SendAvatarReincarnation = true;

        // Started by name, so StopCoroutine with the same string could cancel it.
        StartCoroutine("coSendAvatarReincarnation");


    }

    /// <summary>
    /// Sends the selected hero's vnum; the reply gives new soul stones, gold and grade in that
    /// order. On success the hero is updated, the list rebuilt and re-sorted and the hero found
    /// again by vnum; failures map return codes to popups. The pending flag is cleared in either
    /// case.
    /// </summary>
    IEnumerator coSendAvatarReincarnation()
    {
        int Vnum = mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum;
        var req = NetworkMgr.GameServer.SendOPREncrypted<int, int, byte>("SendAvatarReincarnation", Vnum);
        yield return req.WaitUntilDoneWithLoadingBar();

        if (req.IsSucceeded)
        {
            UIManager.s_Instance.ShowReincarnationEff(mlst_BaseObj[mi_SelectBaseObjIndex]);
            mlst_BaseObj[mi_SelectBaseObjIndex].m_iSoulStone = req.Result1;
            EpicTales.s_Instance.m_iGold = req.Result2;
            mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade = req.Result3;
            // The hero's table entry is reloaded by vnum so fields such as heroID are read from
            // the table after the change.
            mlst_BaseObj[mi_SelectBaseObjIndex].heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[Vnum];
            mlst_BaseObj[mi_SelectBaseObjIndex].SetUpdateCharStat();

            // The main menu character is recreated so it shows the hero as it is after
            // reincarnation.
            MainMenuCharManager.sInstance.CreateChar();

            EpicTales.s_Instance.m_InfoNotifyData.setNotify(Vnum);
            GradeStarUpdate();

            // The global list is re-sorted before the rebuild, and the working list is sorted
            // again by grade so its order matches after the grade change.
            EpicTales.s_Instance.setGradeSortBaseObjList();
            SettingHaveHeroDic();
            mlst_BaseObj.Sort(new SortGradeBaseObj());

            // CalcIdx always equals i here; the last match wins, and if the vnum is absent the old
            // index is kept.
            int CalcIdx = 0;
            for(int i=0; i < mlst_BaseObj.Count; i++)
            {
                if(mlst_BaseObj[i].m_iVnum == Vnum)
                {
                    mi_SelectBaseObjIndex = CalcIdx;
                }
                CalcIdx++;
            }

            ReSetting(mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum);

            EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.HeroReincarnation, eSummonType.Special, true, mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade, mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum);
            // Achievement 13 advances when its current value is one below the new grade, e.g.
            // value 4 and new grade 5.
            if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey(13))
            {
                if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[13].iValue == (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade - 1))
                {
                    EpicTales.s_Instance.AchievementUpdate(13, 1);
                }
            }
            if (LanberexService.GooglePlayServiceAvailable)
            {
                LanberexService.Google_UnlockAchievement("YOUR_ACHIEVEMENT_ID_REINCARNATION");
            }
            EpicTales.s_Instance.SetRetention("Hero_Star5");
        }
        else
        {
            // Return code 8 shows the gold shortage popup; 12 and 48 show notices; any other code
            // goes to the shared error handler and the log.
            if (req.ReturnCode == 8)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            }
            else if (req.ReturnCode == 12)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(31));
                //현재 보유하신 영혼석 수량이 등급업 재료 영혼석 보다 적습니다
            }
            else if (req.ReturnCode == 48)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(194));
                //해당 조건을 충족하지 못했습니다.
            }
            else
            {                
                NetworkMgr.Instance.ProcessError(req);
                DBG.Log(req.ReturnCode);
            }
        }

        mb_SendAvatarReincarnation = false;
    }

    /// <summary>
    /// Uses the HeroInfo component of the current tab, so it expects HeroInfo to be the tab shown.
    /// </summary>
    public void HeroStoryView(bool st)
    {
        mg_RightMenu[(int)m_NowRightSubMenu].GetComponent<HeroPlaceHeroInfo>().mg_HeroStory.SetActive(st);

    }

    public void ClickHeroStoryInfo()
    {
        mg_HeroStoryInfo.SetActive(!mg_HeroStoryInfo.activeSelf);
    }

    /// <summary>
    /// Opening the ability panel closes the story panel first; the panel is filled when it opens
    /// and the button sprite shows index 1 while open, index 0 while closed.
    /// </summary>
    public void ClickHeroAbilityInfo()
    {
        if (mg_HeroStoryInfo.activeSelf)
        {
            mg_HeroStoryInfo.SetActive(false);
        }
        m_HeroPlaceHeroAbilityInfo.gameObject.SetActive(!m_HeroPlaceHeroAbilityInfo.gameObject.activeSelf);
        if (m_HeroPlaceHeroAbilityInfo.gameObject.activeSelf)
        {
            m_HeroPlaceHeroAbilityInfo.SettingAbility(mlst_BaseObj[mi_SelectBaseObjIndex]);
        }

        if (m_HeroPlaceHeroAbilityInfo.gameObject.activeSelf)
        {
            mi_HeroInfoBtn.sprite = msp_InfoBtns[1];
        }
        else
        {
            mi_HeroInfoBtn.sprite = msp_InfoBtns[0];
        }
    }

    public BaseObj GetSelectBaseObj()
    {
        return mlst_BaseObj[mi_SelectBaseObjIndex];
    }


    /// <summary>
    /// Runs the grade-up checks in order: grade cap of 6, stones, gold, connection and a pending
    /// request, each with its own popup, then starts the request. The stone and gold targets are
    /// the same ones ShowAskWakeUpReincarnationPopup shows.
    /// </summary>
    public void ClickHeroGradeUp()
    {

        BaseObj _BaseObj = mlst_BaseObj[mi_SelectBaseObjIndex];
        if (_BaseObj.m_iGrade >= 6)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(32));
            return;
        }
        int EssenceStoneValue = _BaseObj.m_iSoulStone;
        int EssenceStoneNeed = 0;

        HeroElement _OrigainalElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[_BaseObj.m_iVnum];

        if (_BaseObj.m_iGrade <= 0)
        {
            for (int i = 0; i <= _OrigainalElement.startGrade; i++)
            {
                EssenceStoneNeed += EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[i];
            }
        }
        else
        {
            EssenceStoneNeed = EpicTales.s_Instance.m_protoDataMgr.heroGradeMaterial[_BaseObj.m_iGrade + 1];
        }
        if (EssenceStoneValue < EssenceStoneNeed)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.CharacterGetStagePopup);
            UIManager.s_Instance.m_CharacterGetStagePopup.SettingPopup(_BaseObj);
            return;
        }

        int costGold = 0;
        if (_BaseObj.m_iGrade == 0)
        {
            costGold = EpicTales.s_Instance.m_protoDataMgr.heroGradeGold[_OrigainalElement.startGrade];
        }
        else
        {
            costGold = EpicTales.s_Instance.m_protoDataMgr.heroGradeGold[_BaseObj.m_iGrade + 1];
        }
        if (EpicTales.s_Instance.m_iGold < costGold)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            return;
        }



        if(!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }
        if (mb_ClickGrade)
        {
            return;
        }

        mb_ClickGrade = true;

        StartCoroutine("coHeroGradeUp");

    }

    /// <summary>
    /// Sends the grade-up request for the selected hero; the reply gives grade, gold and soul
    /// stones. The grade before the update decides between a wake-up (grade 0) and an evolution,
    /// which picks the effect, the achievement path and the chat notice.
    /// </summary>
    IEnumerator coHeroGradeUp()
    {
        int Vnum = mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum;
        var req = NetworkMgr.GameServer.SendOPREncrypted<byte, int, int>("SendHeroGradeUp", Vnum);
        yield return req.WaitUntilDoneWithLoadingBar();

        if (req.IsSucceeded)
        {
            CharacterGetType_E getType = CharacterGetType_E.WakeUp;
            if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade == 0)
            {
                getType = CharacterGetType_E.WakeUp;
                UIManager.s_Instance.ShowEvolutionEff(mlst_BaseObj[mi_SelectBaseObjIndex], CharacterGetType_E.WakeUp);
                // Each wake-up adds 1 to achievement 12; reaching set counts records retention
                // events and, for some counts, first-time events.
                EpicTales.s_Instance.AchievementUpdate(12, 1);
                if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 10)
                {
                    EpicTales.s_Instance.SetFirstTimeExperience("N_GetHero10");
                    EpicTales.s_Instance.SetRetention("GetHero_10");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 15)
                {
                    EpicTales.s_Instance.SetRetention("GetHero_15");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 20)
                {
                    EpicTales.s_Instance.SetFirstTimeExperience("N_GetHero20");
                    EpicTales.s_Instance.SetRetention("GetHero_20");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 25)
                {
                    EpicTales.s_Instance.SetRetention("GetHero_25");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 30)
                {
                    EpicTales.s_Instance.SetFirstTimeExperience("N_GetHero30");
                    EpicTales.s_Instance.SetRetention("GetHero_30");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 35)
                {
                    EpicTales.s_Instance.SetRetention("GetHero_35");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 40)
                {
                    EpicTales.s_Instance.SetRetention("GetHero_40");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 45)
                {
                    EpicTales.s_Instance.SetRetention("GetHero_45");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 50)
                {
                    EpicTales.s_Instance.SetRetention("GetHero_50");
                }
                else if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[12].iValue == 56)
                {
                    EpicTales.s_Instance.SetRetention("GetHero_56");
                }
            }
            else
            {
                getType = CharacterGetType_E.Evolution;
                UIManager.s_Instance.ShowEvolutionEff(mlst_BaseObj[mi_SelectBaseObjIndex], CharacterGetType_E.Evolution);
            }
            // The reply order differs from reincarnation: Result1 is the grade, Result2 the gold,
            // Result3 the stones.
            EpicTales.s_Instance.m_iGold = req.Result2;
            mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade = req.Result1;
            mlst_BaseObj[mi_SelectBaseObjIndex].m_iSoulStone = req.Result3;
            mlst_BaseObj[mi_SelectBaseObjIndex].SetUpdateCharStat();


            EpicTales.s_Instance.m_InfoNotifyData.setNotify(Vnum);

            EpicTales.s_Instance.setGradeSortBaseObjList();
            SettingHaveHeroDic();
            // Re-sorting by grade moves the hero to its new place, hence the vnum search that
            // follows.
            mlst_BaseObj.Sort(new SortGradeBaseObj());

            int CalcIdx = 0;
            for (int i = 0; i < mlst_BaseObj.Count; i++)
            {
                if (mlst_BaseObj[i].m_iVnum == Vnum)
                {
                    mi_SelectBaseObjIndex = CalcIdx;
                }
                CalcIdx++;
            }

            GradeStarUpdate();
            // ReSetting gets the heroID of the hero's table entry, which may carry the 2000
            // offset.
            ReSetting(mlst_BaseObj[mi_SelectBaseObjIndex].heroElement.heroID);

            // Chat notices are sent only for heroes now at grade 3 or above; an evolution also
            // records a retention event named by grade, e.g. Hero_Star5.
            if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade >= 3)
            {
                if (getType == CharacterGetType_E.WakeUp)
                {
                    EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.HeroWakeUp, eSummonType.Special, true, mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade, mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum);
                    EpicTales.s_Instance.SetRetention("Hero_Awake");
                }
                else
                {
                    EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.HeroEvolution, eSummonType.Special, true, mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade, mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum);
                    string name = string.Format("Hero_Star{0}", mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade);
                    EpicTales.s_Instance.SetRetention(name);
                }
            }

            if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey(13))
            {
                if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[13].iValue == (mlst_BaseObj[mi_SelectBaseObjIndex].m_iGrade - 1))
                {
                    EpicTales.s_Instance.AchievementUpdate(13, 1);
                }
            }

            // Platform achievements unlock only for new grades 4 and 6.
            if(LanberexService.GooglePlayServiceAvailable)
            {
                switch (req.Result1)
                {
                    case 4:
                        LanberexService.Google_UnlockAchievement("YOUR_ACHIEVEMENT_ID_GRADE4");
                        break;
                    case 6:
                        LanberexService.Google_UnlockAchievement("YOUR_ACHIEVEMENT_ID_GRADE6");
                        break;
                    default:
                        break;
                }

            }
        }
        else
        {


            // Code 8 shows the gold shortage popup; 12 and 14 show notices; anything else goes to
            // the shared error handler.
            if (req.ReturnCode == 8)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            }
            else if (req.ReturnCode == 12)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(31));
                //현재 보유하신 영혼석 수량이 등급업 재료 영혼석 보다 적습니다
            }
            else if (14 == req.ReturnCode)
            {
                //동료가 모자릅니다
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(195));
            }
            else
            {
                NetworkMgr.Instance.ProcessError(req);
                DBG.Log(req.ReturnCode);
            }
        }

        mb_ClickGrade = false;
    }


    /// <summary>
    /// Opens the promotion confirm popup with cost heroUpgradeGold[upgrade + 1], e.g. upgrade 2
    /// costs the entry at index 3; at upgrade 6 or above nothing happens.
    /// </summary>
    public void ShowHeroUpGradeAskPopup()
    {
        if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iUpgrade < 6)
        {
            int costGold = EpicTales.s_Instance.m_protoDataMgr.heroUpgradeGold[(mlst_BaseObj[mi_SelectBaseObjIndex].m_iUpgrade + 1)];
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroUpGradeAskPopup);
            UIManager.s_Instance.m_HeroUpGradeAskPopup.SettingPopup(mlst_BaseObj[mi_SelectBaseObjIndex], costGold);
        }
    }


    /// <summary>
    /// Checks the promotion cap of 6, the gold for heroUpgradeGold[upgrade + 1], that every
    /// equipment slot's grade is above the current upgrade, connection and a pending request, each
    /// stopping with its own popup, then starts the request.
    /// </summary>
    public void ClickHeroUpGrade()
    {
        BaseObj _BaseObj = mlst_BaseObj[mi_SelectBaseObjIndex];

        if (_BaseObj.m_iUpgrade >= 6)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(29));
            return;
        }

        if (EpicTales.s_Instance.m_iGold < EpicTales.s_Instance.m_protoDataMgr.heroUpgradeGold[(_BaseObj.m_iUpgrade + 1)])
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);

            return;
        }


        for (int i = 0; i < (int)eInvenSlot.EquipMAX; i++)
        {
            if (_BaseObj.equipSlot[i].equipElement.EquipGrade <= _BaseObj.m_iUpgrade)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(28));
                return;
            }
        }

        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }

        if(mb_HeroUpgradeState)
        {
            return;
        }

        mb_HeroUpgradeState = true;

        StartCoroutine("coHeroUpgrade");

    }

    /// <summary>
    /// Sends the promotion request; Result1 is the new upgrade level and Result2 the gold. On
    /// success it re-sorts, finds the hero again, shows the result popup and closes an open
    /// equipment menu.
    /// </summary>
    IEnumerator coHeroUpgrade()
    {
        int Vnum = mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum;
        var req = NetworkMgr.GameServer.SendOPREncrypted<short, int>("sendHeroUpgrade", Vnum);
        yield return req.WaitUntilDoneWithLoadingBar();

        if (req.IsSucceeded)
        {
            // When tutorial 11 is active, a successful promotion marks it done.
            if (EpicTales.IsTutorial(11))
            {
                EpicTales.SetTutorial(11);
            }
            EpicTales.s_Instance.m_iGold = req.Result2;
            mlst_BaseObj[mi_SelectBaseObjIndex].m_iUpgrade = req.Result1;
            mlst_BaseObj[mi_SelectBaseObjIndex].SetUpdateCharStat();


            EpicTales.s_Instance.m_InfoNotifyData.setNotify(Vnum);
            GradeStarUpdate();

            EpicTales.s_Instance.setGradeSortBaseObjList();
            SettingHaveHeroDic();
            mlst_BaseObj.Sort(new SortGradeBaseObj());

            int CalcIdx = 0;
            for (int i = 0; i < mlst_BaseObj.Count; i++)
            {
                if (mlst_BaseObj[i].m_iVnum == Vnum)
                {
                    mi_SelectBaseObjIndex = CalcIdx;
                }
                CalcIdx++;
            }

            ReSetting(mlst_BaseObj[mi_SelectBaseObjIndex].heroElement.heroID);


            UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroUpgradePopup);
            UIManager.s_Instance.m_HeroUpgradePopup.SettingPopup(mlst_BaseObj[mi_SelectBaseObjIndex]);

            if (UIManager.s_Instance.m_HeroEquipMenu != null)
            {
                if (UIManager.s_Instance.m_HeroEquipMenu.gameObject.activeSelf)
                {
                    UIManager.s_Instance.m_HeroEquipMenu.HideMenu();
                }
            }


            // Chat notices are sent only for promotion levels 5 and up.
            if (mlst_BaseObj[mi_SelectBaseObjIndex].m_iUpgrade >= 5)
            {
                EpicTales.s_Instance.chatCanvas.SendTagMsg(eChatType.Normal, eNoticeType.HeroPromotion, eSummonType.Special, true, mlst_BaseObj[mi_SelectBaseObjIndex].m_iUpgrade, mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum);
            }

            // Achievement 15 advances when its value is two below the new upgrade level, e.g.
            // value 3 at upgrade 5.
            if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic.ContainsKey(15))
            {
                if (EpicTales.s_Instance.m_protoDataMgr.achievementElementDic[15].iValue == (mlst_BaseObj[mi_SelectBaseObjIndex].m_iUpgrade - 2))
                {
                    EpicTales.s_Instance.AchievementUpdate(15, 1);
                }
            }

            string name = string.Format("Hero_Upgrade{0}", mlst_BaseObj[mi_SelectBaseObjIndex].m_iUpgrade);
            EpicTales.s_Instance.SetRetention(name);
        }
        else
        {


            // Code 8 shows the gold shortage popup and 28 a notice; other codes go to the shared
            // error handler.
            if (req.ReturnCode == 8)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gold);
            }
            else if (req.ReturnCode == 28)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(196));
                //진급 재료가 모자릅니다
            }
            else
            {
                NetworkMgr.Instance.ProcessError(req);
                DBG.Log(req.ReturnCode);
            }

        }

        mb_HeroUpgradeState = false;

    }

    /// <summary>
    /// Refresh mode keeps the current index, so the 0 passed here is not applied.
    /// </summary>
    public void RefreshHeroPlace()
    {
        SettingMenu(true, 0);

    }



    /// <summary>
    /// Fills m_TrainingAbilityDic with the training bonus of each stat: the hero's per-stat
    /// training value times the Level of row (m_iTraining - 1) / 5 of trainingDataList. Training 1
    /// to 5 uses row 0 and 7 uses row 1; training 0 also gives row 0 because integer division
    /// truncates -1/5 to 0.
    /// </summary>
    void GetAbility(BaseObj tempBaseObj)
    {
        m_TrainingAbilityDic.Clear();
        BaseObj _BaseObj = tempBaseObj;
        HeroElement _HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[_BaseObj.m_iVnum];
        
        StatData _Element = _HeroElement.heroTrainingData;

        float LevelValue = EpicTales.s_Instance.m_protoDataMgr.trainingDataList[(_BaseObj.m_iTraining - 1) / 5].Level;

        string Str = string.Empty;

        // Each stat is added only when its product is above 0 and is formatted with at most one
        // decimal, e.g. 12.34 becomes "12.3" and 5.0 becomes "5".
        var calc = _Element.AttackDamage * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.AttackDamage, calc.ToString("0.#"));
        }

        calc = _Element.AbilityPower * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.AbilityPower, calc.ToString("0.#"));
        }

        calc = _Element.HitPoint * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.HitPoint, calc.ToString("0.#"));
        }

        calc = _Element.Armor * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.Armor, calc.ToString("0.#"));
        }

        calc = _Element.Resistance * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.Resistance, calc.ToString("0.#"));
        }

        calc = _Element.CriticalChance * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.CriticalChance, calc.ToString("0.#"));
        }


        calc = _Element.CriticalDamage * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.CriticalDamage, calc.ToString("0.#"));
        }

        calc = _Element.ArmorPenetration * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.ArmorPenetration, calc.ToString("0.#"));
        }

        calc = _Element.ResistReduction * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.ResistReduction, calc.ToString("0.#"));
        }

        calc = _Element.Dodge * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.Dodge, calc.ToString("0.#"));
        }

        calc = _Element.HPRecovery * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.HPRecovery, calc.ToString("0.#"));
        }

        calc = _Element.MPRecovery * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.MPRecovery, calc.ToString("0.#"));
        }

        calc = _Element.HPSteal * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.HPSteal, calc.ToString("0.#"));
        }

        calc = _Element.HPGrow * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.HPGrow, calc.ToString("0.#"));
        }

        calc = _Element.Hit * LevelValue;
        if (calc > 0)
        {
            m_TrainingAbilityDic.Add(eAbilityType.Hit, calc.ToString("0.#"));
        }

    }


    /// <summary>
    /// Count and slot are kept in fields because the coroutine is started by name and takes no
    /// arguments; a slot of -1 means no production slot is involved.
    /// </summary>
    public void ClickHeroTrainning(int TrainingCount = 0, int Slot = -1)
    {
        BaseObj _BaseObj = mlst_BaseObj[mi_SelectBaseObjIndex];

        
        mi_TrainingCount = TrainingCount;
        mi_TrainingSlot = Slot;
        

        if (!NetworkMgr.IsConnected())
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(99));
            return;
        }


        if(mb_SendTraining)
        {
            return;
        }
        mb_SendTraining = true;

        StartCoroutine("coHeroTraining");


    }

    /// <summary>
    /// Sends vnum, count and slot; the reply gives the new training value, training points and
    /// production info. The production info is applied only when a slot was given, and the
    /// achievements advance by the number of trainings done.
    /// </summary>
    IEnumerator coHeroTraining()
    {
        BaseObj _BaseObj = mlst_BaseObj[mi_SelectBaseObjIndex];


        var req = NetworkMgr.GameServer.SendOPREncrypted<short, short, SvrProductionTraining>("SendHeroTraining", mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum, mi_TrainingCount, mi_TrainingSlot);
        yield return req.WaitUntilDoneWithLoadingBar();

        if (req.IsSucceeded)
        {
            _BaseObj.m_iTraining = req.Result1;
            _BaseObj.m_iTrainingPt = req.Result2;
            if (mi_TrainingSlot >= 0)
            {
                EpicTales.s_Instance.SetProductionTrainingInfo(req.Result3);
            }

            EpicTales.s_Instance.AchievementUpdate(23, mi_TrainingCount);
            EpicTales.s_Instance.AchievementUpdate(58, mi_TrainingCount); //캐릭터 훈련

            // Refresh mode redraws everything for the current hero without moving the selection.
            SettingMenu(true, 0);

            m_HeroPlaceSubMenuInfo.VictroyAni();

            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(1);

            UIManager.s_Instance.m_HeroPlaceMenu.TrainingEff();
            EpicTales.s_Instance.SetRetention("Count_Training");
        }
        else
        {
            // Code 17 and 69 show notices; other codes go to the shared error handler.
            if (req.ReturnCode == 17)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(197));
                //재화가 부족합니다
            }
            else if (req.ReturnCode == 69)
            {
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
                UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(198));
                //설정 가능한 능력치 보다 높은 개수입니다
            }
            else
            {
                NetworkMgr.Instance.ProcessError(req);
                DBG.Log(req.ReturnCode);
            }

        }

        mb_SendTraining = false;

    }

    bool mb_TrainingDelay = false;
    float mf_TrainingFrame = 0;
    /// <summary>
    /// Set by ClickHeroTrainning just before coHeroTraining starts and read by it once the request
    /// is built.
    /// </summary>
    int mi_TrainingCount = 0;
    int mi_TrainingSlot = 0;




    #region TrainingEff

    public GameObject mg_HeroLevelUpAlram;

    /// <summary>
    /// Shows floating text for each training bonus of the selected hero and plays a visual effect
    /// on its model.
    /// </summary>
    public void TrainingEff()
    {
        setAbilityTextEff(mlst_BaseObj[mi_SelectBaseObjIndex]);

        m_HeroPlaceSubMenuInfo.getNowHeroObj().CreateVFX("Skill/FX_Heal_01", 1, true);        

    }



    public void ClickHeroBoardPopup()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroBoardPopup);
        UIManager.s_Instance.m_HeroBoardPopup.SettingPopup(mi_SelectHeroVnum);
    }

    /// <summary>
    /// GetAbility must fill the dictionary before the coroutine starts, since the coroutine copies
    /// it at its first step.
    /// </summary>
    void setAbilityTextEff(BaseObj bo)
    {
        if (mg_AbilityTextEffPrefab == null)
        {
            mg_AbilityTextEffPrefab = BundleResources.Load<GameObject>("Prefabs/UI/UIEff/AbilityTextEff");
        }
        GetAbility(bo);
        StartCoroutine("coAbilityTextEff");
    }

    /// <summary>
    /// When the menu closes, the grade-up effect is hidden and every spawned ability text removed
    /// so none remains on screen.
    /// </summary>
    private void OnDisable()
    {
        if(mg_GradeUpEff != null)
        {
            mg_GradeUpEff.SetActive(false);
        }

        DestroyAbilityEff();

    }
    /// <summary>
    /// Stops a running text coroutine by the same name it was started with, then destroys the
    /// spawned objects, skipping any already destroyed.
    /// </summary>
    void DestroyAbilityEff()
    {
        StopCoroutine("coAbilityTextEff");
        for (int i = 0; i < mlst_AbilityEffObj.Count; i++)
        {
            if (mlst_AbilityEffObj[i] == null)
            {
                continue;
            }
            GameObject.DestroyObject(mlst_AbilityEffObj[i]);
        }
        mlst_AbilityEffObj.Clear();
    }



    /// <summary>
    /// Shows one floating text per bonus at distinct random grid cells: it draws one random cell
    /// per frame until it has as many distinct cells as bonuses, then spawns the texts one at a
    /// time, mf_AbilityEffDelayTime seconds apart.
    /// </summary>
    IEnumerator coAbilityTextEff()
    {
        List<int> mlst_Pos = new List<int>();
        // A copy is used so a later GetAbility call cannot change the dictionary while this
        // coroutine is still spawning texts.
        Dictionary<eAbilityType, string> AbilityDic = new Dictionary<eAbilityType, string>(m_TrainingAbilityDic);
        
        if (AbilityDic.Count <= 0)
            yield break;

        bool PosVoidState = true;
        // Each frame draws one random cell and keeps it only if new, so the grid needs at least as
        // many cells as there are bonuses for this loop to end.
        while (PosVoidState)
        {
            int randomIdx = UnityEngine.Random.Range(0, mt_AbilityTextEffGrid.Length);

            if (!mlst_Pos.Contains(randomIdx))
            {
                mlst_Pos.Add(randomIdx);
            }

            if (mlst_Pos.Count >= AbilityDic.Count)
            {
                PosVoidState = false;
            }
            yield return null;
        }


        List<eAbilityType> keys = new List<eAbilityType>(AbilityDic.Keys);

        for (int i = 0; i < keys.Count; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(mg_AbilityTextEffPrefab, Vector3.zero, Quaternion.identity);
            obj.transform.SetParent(mt_AbilityTextEffGrid[mlst_Pos[i]]);
            obj.transform.localPosition = Vector3.zero;
            // Each text starts at zero scale under its cell; AbilityTextEff.StartEff then runs its
            // effect with the stat and value.
            obj.transform.localScale = Vector3.zero;
            obj.GetComponent<AbilityTextEff>().StartEff(keys[i], AbilityDic[keys[i]]);
            mlst_AbilityEffObj.Add(obj);
            yield return new WaitForSeconds(mf_AbilityEffDelayTime);
        }
        yield return null;

    }
    #endregion
    public void ClickSoulStoneAdd()
    {
        StartCoroutine("coSendAllHeroSoulStoneAddTest");
    }

    /// <summary>
    /// Sends the selected hero's vnum and stores the returned soul-stone count, then refreshes in
    /// place; with refresh mode the index argument is not applied.
    /// </summary>
    IEnumerator coSendAllHeroSoulStoneAddTest()
    {
        var req = NetworkMgr.GameServer.SendOPREncrypted<int>("SendAllHeroSoulStoneAddTest", mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum);
        yield return req.WaitUntilDoneWithLoadingBar();

        if (req.IsSucceeded)
        {
            mlst_BaseObj[mi_SelectBaseObjIndex].m_iSoulStone = req.Result;

            SettingMenu(true, mi_SelectBaseObjIndex);
        }
        else
        {
            NetworkMgr.Instance.ProcessError(req);
            DBG.Log(req.ReturnCode);
        }
    }

    /// <summary>
    /// Opens the hero view popup for the selected hero's vnum.
    /// </summary>
    public void ClickHeroView()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.HeroViewPopup);
        UIManager.s_Instance.m_HeroViewPopup.SettingPopup(mlst_BaseObj[mi_SelectBaseObjIndex].m_iVnum, ViewType_e.Hero);
    }

}
