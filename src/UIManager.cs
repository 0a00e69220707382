/*
 * Builds the main lobby UI and decides which first-start popups and promotional banners to show.
 * Awake publishes the manager through the static s_Instance so other code can reach its menus and
 * popups. The Start coroutine waits out the first tutorial dialogue, then loads the canvases,
 * queues a tutorial dialogue for the current step, starts background music, syncs friend and post
 * data when online, and opens the day-reward and banner popups. The banner methods build
 * ProtoADSList entries and hand them to a BannerPopupMgr that is created on first need and stored
 * on EpicTales. Flags on EpicTales.s_Instance are cleared when used, so each popup fires once per
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

public partial class UIManager : MonoBehaviour {

    public Camera m_UIPopupEff;

    public GameObject mg_PopupBackGround;
    public Transform mt_PopupGrid;
    public Transform mt_MenuGrid;

    /////////////////////////////////////////////////////////////////////////////////////////
    // Menu
    /////////////////////////////////////////////////////////////////////////////////////////
    private POPUPNAME_E m_isShowPopup = POPUPNAME_E.NONE;//팝업 하나만이 떠있을때 조건을 달아주기 위함.
    private MENUNAME_E  m_isShowMenu = MENUNAME_E.NONE;

    [HideInInspector]public SoulTowerMenu m_SoulTowerMenu;
    [HideInInspector]public HeroPlaceMenuManager m_HeroPlaceMenu;
    [HideInInspector] public GameObject mg_HeroPlaceBg;
    [HideInInspector] public InventoryMenu m_InventoryMenu;
    [HideInInspector] public HeroStoryMenu m_HeroStoryMenu;
    [HideInInspector] public DungeonMenu m_DungeonMenu;
    [HideInInspector] public DungeonLobbyMenu m_DungeonLobbyMenu;
    [HideInInspector] public ProductionRequestMenu m_ProductionRequestMenu;
    [HideInInspector] public SummonerHouseMenu m_SummonerHouseMenu;
    [HideInInspector] public ArenaMenu m_ArenaMenu;
    [HideInInspector] public ForgeMenu m_ForgeMenu;
    [HideInInspector] public WizardTowerMenu m_WizardTowerMenu;
    [HideInInspector] public AllianceMenu m_AllianceMenu;
    [HideInInspector] public MarchingMapMenu m_MarchMapMenu;
    [HideInInspector] public HeroSelectCanvas m_HeroSelectCanvas;
    [HideInInspector] public CooperativeMenu m_CooperativeMenu;
    [HideInInspector] public HeroEquipMenu m_HeroEquipMenu;
    [HideInInspector] public AdventureMenu m_AdventureMenu;
    [HideInInspector] public ShopMenu m_ShopMenu;
    [HideInInspector] public AchievementMenu m_AchievementMenu;
    [HideInInspector] public MailMenu m_MailMenu;
    [HideInInspector] public CoinExchangeMenu m_CoinExchangeMenu;
    [HideInInspector] public ProductionMenuManager m_ProductionMenuManager;
    [HideInInspector] public AbyssMenu m_AbyssMenu;
    [HideInInspector] public AbyssReadyMenu m_AbyssReadyMenu;
    [HideInInspector] public WorldMapMenu m_WorldMapMenu;
    [HideInInspector] public FusionMenuManager m_FusionMenuManager;
    [HideInInspector] public GoldenIslandMenu m_GoldenIslandMenu;
    [HideInInspector] public LegendEquipMakeMenu m_LegendEquipMakeMenu;
    [HideInInspector] public LegendEquipKeepMenu m_LegendEquipKeepMenu;

    /////////////////////////////////////////////////////////////////////////////////////////
    // Popup
    /////////////////////////////////////////////////////////////////////////////////////////
    [HideInInspector] public NoticePopup m_NoticePopup;
    [HideInInspector] public UserInfoPopup m_UserInfoPopup;
    [HideInInspector] public EquipUpgradePopup m_EquipUpgradePopup;
    [HideInInspector] public DayRewardPopup m_DayRewardPopup;
    [HideInInspector] public OptionPopup m_OptionPopup;
    [HideInInspector] public HeroSummonPopup m_HeroSummonPopup;
    [HideInInspector] public HeroBoardPopup m_HeroBoardPopup;
    [HideInInspector] public InventoryUseFoodHeroPopup m_UseFoodHeroPopup;
    [HideInInspector] public RankingListPopup m_RankingListPoup;
    [HideInInspector] public NineUnitSelectPopup m_NineUnitSelectPopup;
    [HideInInspector] public HeroEquipReinforcePopup m_HeroEquipReinforcePopup;
    [HideInInspector] public HeroUpgradePopup m_HeroUpgradePopup;
    [HideInInspector] public HeroGradeUpPopup m_HeroGradeUpPopup;
    [HideInInspector] public LordLevelUpPopup m_LordLevelUpPopup;
    [HideInInspector] public ShopBuyResultPopup m_ShopBuyResultPopup;
    [HideInInspector] public TermsNotSatisfyPopup m_TermsNotSatisfyPopup;
    [HideInInspector] public AutoBattleRewardPopup m_AutoBattleRewardPopup;
    [HideInInspector] public MailDetailPopup m_MailDetailPopup;
    [HideInInspector] public AchievementRewardPopup m_AchievementRewardPopup;
    [HideInInspector] public ChangePortraitPopup m_ChangePortraitPopup;
    [HideInInspector] public SkillGemBuyPopup m_SkillGemBuyPopup;
    [HideInInspector] public HeroPlaceFoodPopup m_HeroPlaceFoodPopup;
    [HideInInspector] public HeroPlaceEquipGradeUpPopup m_HeroPlaceEquipGradeUpPopup;
    [HideInInspector] public CharacterGetStagePopup m_CharacterGetStagePopup;
    [HideInInspector] public HeroViewPopup m_HeroViewPopup;
    [HideInInspector] public ChoosePopup m_ChoosePopup;
    [HideInInspector] public ArenaLogListPopup m_ArenaLogListPopup;
    [HideInInspector] public CoinExchangeResultPopup m_CoinExchangeResultPopup;
    [HideInInspector] public SelectGuildMarkPopup m_SelectGuildMarkPopup;
    [HideInInspector] public GuildDinnerPopup m_GuildDinnerPopup;
    [HideInInspector] public GiveGuildReaderPopup m_GiveGuildReaderPopup;
    [HideInInspector] public GuildBreakPopup m_GuildBreakPopup;
    [HideInInspector] public SoulStoneEquipOutPopup m_SoulStoneEquipOutPopup;
    [HideInInspector] public SoulStoneReinforcePopup m_SoulStoneReinforcePopup;
    [HideInInspector] public SoulStoneChangePopup m_SoulStoneChangePopup;
    [HideInInspector] public GuildWithdrawalPopup m_GuildWithdrawalPopup;
    [HideInInspector] public MagicsocietyPopup m_MagicsocietyPopup;
    [HideInInspector] public MinePopup m_MinePopup;
    [HideInInspector] public PortPopup m_PortPopup;
    [HideInInspector] public TownPopup m_TownPopup;
    [HideInInspector] public InventoryAutoSellPopup m_InventoryAutoSellPopup;
    [HideInInspector] public AbyssRewardListPopup m_AbyssRewardListPopup;
    [HideInInspector] public ItemSellPopup m_ItemSellPopup;
    [HideInInspector] public HelpPopup m_HelpPopup;
    [HideInInspector] public HeroStoryLastRewardPopup m_HeroStoryLastRewardPopup;
    [HideInInspector] public HeroStoryGiveUpPopup m_HeroStoryGiveUpPopup;
    [HideInInspector] public HeroUpGradeAskPopup m_HeroUpGradeAskPopup;
    [HideInInspector] public HeroEquipGradeUpAskPopup m_HeroEquipGradeUpAskPopup;
    [HideInInspector] public AskWakeUpReincarnationPopup m_AskWakeUpReincarnationPopup;
    [HideInInspector] public TrainingSchoolPopup m_TrainingShcoolPopup;
    [HideInInspector] public TrainingAskPopup m_TrainingAskPopup;
    [HideInInspector] public ArenaResetPopup m_ArenaResetPopup;
    [HideInInspector] public CustomerCenterPopup m_CustomerCenterPopup;
    [HideInInspector] public GameTermsPopup m_GameTermsPopup;
    [HideInInspector] public HeroPlaceRaceInfoPopup m_HeroPlaceRaceInfoPopup;
    [HideInInspector] public FusionExtractionPopup m_FusionExtractionPopup;
    [HideInInspector] public FusionExchangePopup m_FusionExchangePopup;
    [HideInInspector] public FusionExtractionCompletePopup m_FusionExtractionCompletePopup;
    [HideInInspector] public FusionSoulStoneInvenPopup m_FusionSoulStoneInvenPopup;
    [HideInInspector] public GuildJoinStateChangePopup m_GuildJoinStateChangePopup;
    [HideInInspector] public GuildChangeLevelPopup m_GuildChangeLevelPopup;
    [HideInInspector] public ChangeUserNamePopup m_ChangeUserNamePopup;
    [HideInInspector] public NotificationPopup m_NotificationPopup;
    [HideInInspector] public LordMemoryPopup m_LordMemoryPopup;
    [HideInInspector] public EventPopup m_EventPopup;
    [HideInInspector] public GuildKickPopup m_GuildKickPopup;
    [HideInInspector] public GoldenIslandReadyPopup m_GoldenIslandReadyPopup;
    [HideInInspector] public LegendEquipCashMakeAskPopup m_LegendEquipCashMakeAskPopup;
    [HideInInspector] public LegendEquipItemGetPopup m_LegendEquipItemGetPopup;
    [HideInInspector] public LegendEquipInvenPopup m_LegendEquipInvenPopup;
    [HideInInspector] public LegendEquipChangePopup m_LegendEquipChangePopup;
    [HideInInspector] public GoldenIslandBeforeRankingPopup m_GoldenIslandBeforeRankingPopup;
    [HideInInspector] public GoldenIslandLeagueRewardInfoPopup m_GoldenIslandLeagueRewardInfoPopup;
    [HideInInspector] public LegendEquipReinforcePopup m_LegendEquipReinforcePopup;
    [HideInInspector] public SoulStoneSellPopup m_SoulStoneSellPopup;
    [HideInInspector] public TutorialEndPopup m_TutorialEndPopup;
    [HideInInspector] public SelectHeroSummonPopup m_SelectHeroSummonPopup;
    [HideInInspector] public AdventureCrownRewardPopup m_AdventureCrownRewardPopup;
    [HideInInspector] public ActCrownRewardPopup m_ActCrownRewardPopup;
    [HideInInspector] public TutorialRewardPopup m_TutorialRewardPopup;

    /////////////////////////////////////////////////////////////////////////////////////////
    // EtcObject
    /////////////////////////////////////////////////////////////////////////////////////////
    bool mb_Conceal = false;

    /// <summary>
    /// Resource folder paths for popup, menu and cell prefabs; each ends with a slash so a prefab
    /// name can be appended directly.
    /// </summary>
    string ms_PopupRoot = "Prefabs/UI/Popup/";
    string ms_MenuRoot = "Prefabs/UI/Menu/";
    string ms_CellRoot = "Prefabs/UI/Cell/";
    Vector3 mv3_UICreatePos = new Vector3(0.0F, 700.0F, 0.0F);

    List<PopupInfo> mlst_BeforePopupInfo = new List<PopupInfo>();

    [HideInInspector]public List<MENUNAME_E> mlst_BeforeMenu = new List<MENUNAME_E>();
    [HideInInspector] public List<UIPopup> mlst_Popup = new List<UIPopup>();

    GameObject mg_ComposeAndEquipReinforceEff;

    public GameObject mg_EquipComposeEffPrefab;//장비합성 이펙트 프리팹
    public GameObject mg_ComposeAndEquipReinforceEffPrefab;//장비합성 및 장비강화 이펙트 프리팹

    GameObject mg_ServerListCellPrefab;
    GameObject mg_StageCellPrefab;
    GameObject mg_UserHeroCellPrefab;
    GameObject mg_SoulTowerHeroCellPrefab;
    GameObject mg_HeroHolyPlacePrefab;
    GameObject mg_ItemCellPrefab;
    GameObject mg_ReinforcementItemCellPrefab;
    GameObject mg_ReincarnationEffPrefab;
    GameObject mg_GradeUpEffPrefab;
    GameObject mg_ShopSummonEffPrefab00;
    GameObject mg_ShopSummonEffPrefab01;
    GameObject mg_ShopSummonEffPrefab02;
    GameObject mg_ShopSummonEffPrefab03;
    GameObject LevelUp01EffPrefab;
    GameObject LevelUp02EffPrefab;
    GameObject mg_EffPrefab;
    GameObject mg_ItemGetEffPrefab;
    GameObject mg_HeroGetEffPrefab;

    EquipComposeEff m_EquipComposeEff = null;

    [HideInInspector]public GameObject mg_MainMenuCanvas;
    [HideInInspector] public MainMenuManager m_MainMenuManager;

    [HideInInspector] public GameObject mg_MainMenuBGCanvas;
    [HideInInspector] public GameObject mg_MainMenuBtnCanvas;
    [HideInInspector] public GameObject mg_MainMenuLowBtnCanvas;
    [HideInInspector] public GameObject mg_MenuBackBtnCanvas;

    /////////////////////////////////////////////////////////////////////////////////////////
    // public
    /////////////////////////////////////////////////////////////////////////////////////////
    [HideInInspector] public GameObject mg_Npc3DObject;

    bool mb_SellState = false;

    public bool m_bNotiPopup = false;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so only the most recently awakened UIManager is
    /// reachable through it.
    /// </summary>
    public static UIManager s_Instance = null;
    ProtoDataMgr m_ProtoDataMgr;

    [HideInInspector] public int mi_SelectHeroCanvasVnum;
    [HideInInspector] public HeroSelectTabKind_e m_SelectHeroCanvasTab;
    [HideInInspector] public float mf_SelectHeroCanvasGridYPos;

    public Texture2D Book_Hero00;
    public Texture2D Book_Hero01;
    public Texture2D Book_Monster00;
    public Texture2D Book_Monster01;
    public Texture2D Book_Item00;
    public Texture2D Book_Item01;

    public GameObject currentShowingCanvas;

    /// <summary>
    /// Plain pass-through to m_ProtoDataMgr with no null check; callers get whatever was last
    /// assigned.
    /// </summary>
    public ProtoDataMgr ProtoDataMgr { get { return m_ProtoDataMgr; } set { m_ProtoDataMgr = value; } }

    void Awake()
    {
        // Awake runs before any Start, so Start coroutines elsewhere in the scene can already use
        // s_Instance.
        s_Instance = this;
    }

    void OnDestroy()
    {
        // Callers then see null instead of a reference to a destroyed manager.
        s_Instance = null;
    }

	// Use this for initialization 
    IEnumerator Start () 
    {
        // 만약 게임종료 버튼이 나타나 있다면 닫는다
        if(EpicTales.s_Instance != null && EpicTales.s_Instance.gameQuitPopup != null && EpicTales.s_Instance.gameQuitPopup.activeSelf)
            EpicTales.s_Instance.gameQuitPopup.SetActive(false);

        // Tutorial step 0 records the first-time event, stops any playing background music, and
        // shows dialogue 10. It then holds the rest of Start until the tutorial object is
        // deactivated, so the splash screen and canvases are only set up after that dialogue
        // closes.
        if(EpicTales.IsTutorial(0))
        {
            EpicTales.s_Instance.SetFirstTimeExperience("Tuto_start");

            if(EpicTales.s_Instance.m_bBgmSoundPaly)
                EpicTales.s_Instance.m_audioBoxMgr.StopBgmSound(false);

            // 시작시 10번 세팅
            EpicTales.s_Instance.tutorialMgr.SetDialogueData(10, false);
            // Polls once per frame; if the tutorial object never deactivates, Start never
            // continues past this loop.
            while (EpicTales.s_Instance.tutorialMgr.gameObject.activeSelf)
            {
                yield return null;
            }
        }

        // The splash stays up until here, which is after the step-0 wait when that step applies.
        if(EpicTales.s_Instance != null)
            EpicTales.s_Instance.splashScreen.HideSplash();

        // Menu Back btn Canvas Load
		GameObject CanvasPrefab = BundleResources.Load("Prefabs/UICanvas/MenuBackBtnCanvas") as GameObject;
        // The prefab is loaded every time, but a new canvas is made only when none is assigned
        // yet, so calling Start again reuses the existing canvas.
        if (mg_MenuBackBtnCanvas == null)
        {
            mg_MenuBackBtnCanvas = (GameObject)Instantiate(CanvasPrefab, Vector3.zero, Quaternion.identity);
        }
        // The back-button canvas starts hidden. Unlike the canvases below, it is not parented
        // under this manager.
        MenuBackBtnCanvas.s_Instance.Show(false);

		// Main Menu Canvas Load
		CanvasPrefab = BundleResources.Load("Prefabs/UICanvas/MainMenuCanvas") as GameObject;
        if (mg_MainMenuCanvas == null)
        {
            mg_MainMenuCanvas = (GameObject)Instantiate(CanvasPrefab, Vector3.zero, Quaternion.identity);
        }
        // Parenting ties the main menu canvas to this manager's hierarchy, so it goes away with
        // the manager.
        mg_MainMenuCanvas.transform.SetParent(this.transform);
        
        // Cached so other code can reach the main menu logic without calling GetComponent again.
        m_MainMenuManager = mg_MainMenuCanvas.GetComponent<MainMenuManager>();
        
        // Chat Canvas
        if(EpicTales.s_Instance.chatCanvas == null)
        {
            // The chat canvas is created once and kept on EpicTales rather than on this manager,
            // so a later UIManager reuses it.
            GameObject chatObj = (GameObject)Instantiate(BundleResources.Load("Prefabs/UICanvas/ChattingCanvas"));
            chatObj.transform.SetParent(EpicTales.s_Instance.transform);
            EpicTales.s_Instance.chatCanvas = chatObj.GetComponent<ChatCanvas>();
        }

         //Main Menu Btn Canvas Load
		CanvasPrefab = BundleResources.Load("Prefabs/UICanvas/MainMenuBtnCanvas") as GameObject;
        if (mg_MainMenuBtnCanvas == null)
        {
            mg_MainMenuBtnCanvas = (GameObject)Instantiate(CanvasPrefab, Vector3.zero, Quaternion.identity);
        }
        mg_MainMenuBtnCanvas.transform.SetParent(this.transform);

		//Main Menu LowBtn Canvas Load
		CanvasPrefab = BundleResources.Load("Prefabs/UICanvas/MainMenuLowBtnCanvas") as GameObject;
        if (mg_MainMenuLowBtnCanvas == null)
        {
            mg_MainMenuLowBtnCanvas = (GameObject)Instantiate(CanvasPrefab, Vector3.zero, Quaternion.identity);
        }
        mg_MainMenuLowBtnCanvas.transform.SetParent(this.transform);


        // 상단 정보 Canvas Load
		CanvasPrefab = BundleResources.Load("Prefabs/UICanvas/GoodsCanvas") as GameObject;
		// A goods canvas is instantiated on every Start with no stored reference. RefreshMain is
		// reached through GoodsCanvas.s_Instance rather than through obj.
		GameObject obj = Instantiate(CanvasPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		GoodsCanvas.s_Instance.RefreshMain(true);
        
        // Refreshes the general and achievement notification markers once the canvases that show
        // them exist.
        EpicTales.s_Instance.m_InfoNotifyData.setNotify();
        EpicTales.s_Instance.m_InfoNotifyData.setAchievementNotify();
  
        
		//튜토리얼용...
        if(EpicTales.IsTutorial(0))
		{
			// Only the first matching branch of this chain runs. Step 0 reaches here after the
			// dialogue-10 wait above and continues with dialogue 11; steps 1, 2 and 7 always show
			// their dialogue.
			EpicTales.s_Instance.TutoDialogue(11);
		}
		else if(EpicTales.IsTutorial(1))
		{
            EpicTales.s_Instance.TutoDialogue(90);
		}
        else if(EpicTales.IsTutorial(2))
        {
            EpicTales.s_Instance.TutoDialogue(21);
        }
        else if(EpicTales.IsTutorial(3) && !EpicTales.s_Instance.m_tutoIng)
        {
            // Steps 3, 4, 5 and 8 to 12 all use dialogue 91, and step 6 uses 90. Each of these
            // runs only while m_tutoIng is false, so an active tutorial sequence is not restarted.
            EpicTales.s_Instance.TutoDialogue(91);
        }
        else if(EpicTales.IsTutorial(4) && !EpicTales.s_Instance.m_tutoIng)
        {
            EpicTales.s_Instance.TutoDialogue(91);
        }
        else if(EpicTales.IsTutorial(5) && !EpicTales.s_Instance.m_tutoIng)
        {
            EpicTales.s_Instance.TutoDialogue(91);
        }
        else if(EpicTales.IsTutorial(6) && !EpicTales.s_Instance.m_tutoIng)
        {
            EpicTales.s_Instance.TutoDialogue(90);
        }
        else if(EpicTales.IsTutorial(7))
        {
            EpicTales.s_Instance.TutoDialogue(27);
        }
        else if(EpicTales.IsTutorial(8) && !EpicTales.s_Instance.m_tutoIng)
        {
            EpicTales.s_Instance.TutoDialogue(91);
        }
        else if(EpicTales.IsTutorial(9) && !EpicTales.s_Instance.m_tutoIng)
        {
            EpicTales.s_Instance.TutoDialogue(91);
        }
        else if(EpicTales.IsTutorial(10) && !EpicTales.s_Instance.m_tutoIng)
        {
            EpicTales.s_Instance.TutoDialogue(91);
        }
        else if(EpicTales.IsTutorial(11) && !EpicTales.s_Instance.m_tutoIng)
        {
            EpicTales.s_Instance.TutoDialogue(91);
        }
        else if(EpicTales.IsTutorial(12) && !EpicTales.s_Instance.m_tutoIng)
        {
            EpicTales.s_Instance.TutoDialogue(91);
        }

        // Clears the auto-battle repeat counters whenever the lobby UI starts.
        EpicTales.s_Instance.m_iRepeatCnt = 0;//자동전투 재시작해서 처리
        EpicTales.s_Instance.m_iNowRepeatCnt = 0;//스텝을 종료 할 경우 해당 데이터 0

        // Runs on its own; Start does not wait for the music before continuing.
        StartCoroutine(BgmStart());

        // Friend sync finishes before post sync starts, and both finish before the popups below
        // open. Offline, both are skipped.
        if(NetworkMgr.IsConnected())
        {
            yield return StartCoroutine(FriendMgr.s_Instance.getSyncInfoOPR(getSyncInfoOPRDelegate));
            yield return StartCoroutine(PostMgr.s_Instance.getSyncInfoPostOPR(getSyncInfoPostOPRDelegate));
        }
        
        // Tutorial step 12 suppresses all start popups. Day reward opens first and may chain into
        // the notification popup.
        if (!EpicTales.IsTutorial(12))
        {
            OpenDayRewardPopup();
            OpenBannerPopup();
            OpenLoseBannerPopup();
        }
    }

    IEnumerator BgmStart()
    {
        // Waits one frame, then plays track 1 if EpicTales still exists.
        yield return null;
        if(EpicTales.s_Instance != null)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayBgm(1, true);
        }
    }

    IEnumerator CoNotiPopup()
    {
        // Raises the flag and waits until other code sets m_bNotiPopup back to false. Only then
        // does it open the notification popup, so that popup follows the day-reward popup instead
        // of opening alongside it.
        m_bNotiPopup = true;

        while(m_bNotiPopup)
        {
            yield return null;
        }

        OpenNotiPopup();
    }

    public void OpenDayRewardPopup()
    {
        // Needs all three conditions: first start, attendance reward not yet taken, and fewer than
        // 28 attendances. For example, a count of 27 shows the popup and 28 skips it. The else
        // branch goes straight to the notification popup.
        if (EpicTales.s_Instance.m_FirstStart && !EpicTales.s_Instance.m_AttendReward &&
            EpicTales.s_Instance.m_AttendCount < 28)
        {
            // Cleared before showing, so re-entering the lobby will not show the day-reward popup
            // again.
            EpicTales.s_Instance.m_FirstStart = false;
            s_Instance.ShowPopup(POPUPNAME_E.DayRewardPopup);
            s_Instance.m_DayRewardPopup.SettingPopup();

            // With no notifications, no wait is started and m_FirstNotiStart stays set for a later
            // call.
            if(EpicTales.s_Instance.notificationList.Count > 0)
            {
                StartCoroutine(CoNotiPopup());
            }
        }
        else
        {
            OpenNotiPopup();
        }
    }

    public void OpenNotiPopup()
    {
        // The flag is cleared even when the list is empty, so an empty list uses up the single
        // chance to show the popup.
        if(EpicTales.s_Instance.m_FirstNotiStart)
        {
            EpicTales.s_Instance.m_FirstNotiStart = false;

            if (EpicTales.s_Instance.notificationList.Count > 0)
            {
                s_Instance.ShowPopup(POPUPNAME_E.NotificationPopup);
                s_Instance.m_NotificationPopup.SettingPopup();
            }
        }
    }

    public void OpenBannerPopup()
    {
        // The flag is cleared before any entries are checked, so banners are attempted only once,
        // even if nothing qualifies.
        if (EpicTales.s_Instance.m_BannerFirstStart)
        {
            EpicTales.s_Instance.m_BannerFirstStart = false;

            List<ProtoADSList> adsList = new List<ProtoADSList>();
            
            // Entries are added in a fixed order: start pack, growth pack, then every qualifying
            // package. Null results are dropped.
            ProtoADSList StartProtoData = OpenStartBannerPopup();
            if(StartProtoData != null) adsList.Add(StartProtoData);
            ProtoADSList GrowProtoData = OpenGrowthBannerPopup();
            if(GrowProtoData != null) adsList.Add(GrowProtoData);
            List<ProtoADSList> basicList = OpenPackageBannerPopup();
            if(basicList.Count > 0)
            {
                for(int i = 0; i < basicList.Count; i++) adsList.Add(basicList[i]);
            }

            if(adsList.Count > 0)
            {
                // Created lazily and stored on EpicTales, so the three banner methods share one
                // BannerPopupMgr.
                if (EpicTales.s_Instance.m_BannerPopupMgr == null)
                {
                    GameObject bannerPopupPrefab = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
                    GameObject bannerPopupObj = GameObject.Instantiate(bannerPopupPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    EpicTales.s_Instance.m_BannerPopupMgr = bannerPopupObj.GetComponent<BannerPopupMgr>();
                }

                // Reached only when at least one entry qualified, so an empty list never creates
                // or feeds the banner manager.
                EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList);
            }
		}
    }
    
    public ProtoADSList OpenStartBannerPopup()
    {
        // Returns null once the start pack is bought or the BannerStartPack key exists. Otherwise
        // it returns a special entry with product "0"; the level and growth packs use "1" and "2".
        if (EpicTales.s_Instance.m_PackageShop.StartPackBuy) return null;
        if (PlayerPrefsMgr.HasKey("BannerStartPack")) return null;
        
        ProtoADSList StartProtoData = new ProtoADSList();
        StartProtoData.ADSNo = 0;
        StartProtoData.ADSUrl = "StartPack";
        StartProtoData.paramList = new ParamData();
        StartProtoData.paramList.special = true;
        StartProtoData.paramList.product = "0";

        return StartProtoData;
    }

    public void OpenLevelUpBannerPopup()
    {
        // Buy step 8 or higher ends level-pack offers. Below that, an offer needs lord level 20 or
        // more and a buy step under level / 10, using integer division. For example, level 35
        // gives 3, so step 2 shows the banner and step 3 does not.
        if (EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep >= 8)
            return;

        if (EpicTales.s_Instance.m_iLordLevel >= 20 &&
            EpicTales.s_Instance.m_PackageShop.LevelPackBuyStep < EpicTales.s_Instance.m_iLordLevel / 10)
        {
            ProtoADSList LevelProtoData = new ProtoADSList();
            LevelProtoData.ADSNo = 0;
            LevelProtoData.ADSUrl = "LevelPack";
            LevelProtoData.paramList = new ParamData();
            LevelProtoData.paramList.special = true;
            LevelProtoData.paramList.product = "1";
            List<ProtoADSList> levelAdsList = new List<ProtoADSList>();
            levelAdsList.Add(LevelProtoData);

            if (EpicTales.s_Instance.m_BannerPopupMgr == null)
            {
                GameObject bannerPopupPrefab = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
                GameObject bannerPopupObj = GameObject.Instantiate(bannerPopupPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                EpicTales.s_Instance.m_BannerPopupMgr = bannerPopupObj.GetComponent<BannerPopupMgr>();
            }

            // Uses the two-argument SetAdsList with false, unlike the other banner methods.
            EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(levelAdsList, false);
        }
    }

    public List<ProtoADSList> OpenPackageBannerPopup()
	{
        List<ProtoADSList> adsList = new List<ProtoADSList>();

        // Iterates over a copy, so changes to packageList during the loop do not affect this pass.
        List<ProtoPackageList> PackageList = new List<ProtoPackageList>(RootSingleTone.s_Instance.packageList);

        for (int i = 0, iLen = PackageList.Count; i < iLen; ++i)
		{
            // The dismissal key uses the loop index, not the package number, so it follows the
            // package's position in the list.
            if (PlayerPrefsMgr.HasKey("BannerPackage" + i)) continue;

            ProtoPackageList PackageData = PackageList[ i];

            // 기간내 점검
            if (s_Instance.IsPackageBuyPeriod(PackageData) <= 0) continue;
            
            // Packages with a non-positive buy period were skipped above. A BuyCount of 0 means no
            // purchase cap. The count list is indexed by No - 1, so package numbers are 1-based;
            // package 3 reads index 2.
            if(PackageData.BuyCount > 0 && EpicTales.s_Instance.m_PackageShop.PackBuyCountList[PackageData.No - 1] >= PackageData.BuyCount) continue;

            ProtoADSList BasicProtoData = new ProtoADSList();
            BasicProtoData.ADSNo = PackageData.No;
            BasicProtoData.ADSUrl = PackageData.Url;
			BasicProtoData.ImgName = PackageData.ImgName;
            BasicProtoData.Desc = PackageData.Desc;
            BasicProtoData.paramList = new ParamData();
            BasicProtoData.paramList.special = false;
            // Package entries are marked non-special, and the product is the zero-based index as
            // text; package 3 gives "2".
            BasicProtoData.paramList.product = (PackageData.No - 1).ToString();
            adsList.Add(BasicProtoData);
		}

		return adsList;
	}

    public void OpenLoseBannerPopup()
    {
        // The loss flag is cleared before the other checks, so each recorded loss offers the
        // growth pack at most once.
        if (EpicTales.s_Instance.m_BattleLose)
        {
            EpicTales.s_Instance.m_BattleLose = false;

            // Three or more growth-pack purchases stop the offer entirely.
            if (EpicTales.s_Instance.m_PackageShop.GrowthPackBuyCount >= 3) return;
            
            // An existing BannerGrowthPack key also suppresses the offer, matching how the start
            // pack uses BannerStartPack.
            if(!PlayerPrefsMgr.HasKey("BannerGrowthPack"))
            {
                List<ProtoADSList> adsList = new List<ProtoADSList>();

                ProtoADSList GrowProtoData = new ProtoADSList();
                GrowProtoData.ADSNo = 0;
                GrowProtoData.ADSUrl = "GrowthPack";
                GrowProtoData.paramList = new ParamData();
                GrowProtoData.paramList.special = true;
                GrowProtoData.paramList.product = "2";
                adsList.Add(GrowProtoData);
                
                if (EpicTales.s_Instance.m_BannerPopupMgr == null)
                {
                    GameObject bannerPopupPrefab = BundleResources.Load("Prefabs/UI/Popup/BannerPopup") as GameObject;
                    GameObject bannerPopupObj = GameObject.Instantiate(bannerPopupPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    EpicTales.s_Instance.m_BannerPopupMgr = bannerPopupObj.GetComponent<BannerPopupMgr>();
                }

                EpicTales.s_Instance.m_BannerPopupMgr.SetAdsList(adsList);
            }

        }
    }
}
