/*
 * Keeps one persistent game manager that holds the player's account values, inventories, cached UI
 * sprites and saved settings for the whole session. Awake makes the first instance the shared
 * s_Instance and keeps it alive across scene loads, destroying any later copy. It then reads the
 * sound, vibration, display, push, camera-shake and damage-effect settings from PlayerPrefs,
 * writing defaults of 1 when a key is missing. After that it either sets up the vnum arrays and
 * starts the BGM in the logo scene, or starts patching and data loading elsewhere. Currency and
 * level properties feed AchievementUpdate and refresh the goods UI whenever they are assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using ArenaSystem;
using GuildSystem;

public partial class EpicTales : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the surviving instance. Other code, including AchievementUpdate, reaches the
    /// manager through this field.
    /// </summary>
    public static EpicTales s_Instance = null;

    public bool m_tutoIng = false;
    public int m_tutoGuideIdx = 0;
    /// <summary>
    /// Static tutorial progress values belong to the class rather than to an instance, so they are
    /// not lost when a duplicate manager is destroyed.
    /// </summary>
    public static long m_tutoClear = 0;
    public static long m_tutoStep = 0;
    public static int m_heroStoryTutoClear = 0;
    public static int m_abyssTutoClear = 0;

    public AudioListener audioListener;
    public GameObject mg_NetWorkCircleLoading;
    public SplashScreenMgr splashScreen;
    public ConnectWarningPopup warningPopup;

    //Achievement
    public AchievementDirectPopupManager achievementManager;

    public GameObject tutorialCanvas;
    public TutorialPanelMgr tutorialMgr;
    public TutorialTouchMgr tutorialTouchMgr;

    public ChatCanvas chatCanvas;

    public DisplayMgr displayMgr;

    public GameObject gameQuitPopup;

    public GameObject nineUnitSelectPopup;

    public GameObject HeroPlaceMenu;

    public GameObject HeroEquipMenu;

    public GameObject WorldMapMenu;

    public GameObject HeroStorySecondStepMenu;

    public GameObject ItemInfo;
    public AudioBoxMgr m_audioBoxMgr;
    public int[] m_heroVnum;
    public int[] m_monsterVnum;
    public int[] m_mainCharVnum;
    public int[] m_ArenaDefenceCharVnum;
    public int[] m_PointMonsterVnum;
    public int[] m_mercernaryHeroVnum;

    public long m_Id;
    public string m_playerName;
    public int m_iLordExp;

    private int mi_LordLevel;
    /// <summary>
    /// Assigning a level reports the difference from the stored level to the LordLv achievement
    /// before storing it. A drop or an unchanged value gives zero or less, which AchievementUpdate
    /// ignores.
    /// </summary>
    public int m_iLordLevel
    {
        set
        {
            // The difference must be taken before mi_LordLevel is overwritten. For example, going
            // from 4 to 6 reports +2.
            AchievementUpdate((int)AchievementType_E.LordLv, value - mi_LordLevel);
            mi_LordLevel = value;
        }
        get
        {
            return mi_LordLevel;
        }
    }

    private int mi_Gold;
    /// <summary>
    /// Every assignment refreshes the main goods display when a GoodsCanvas exists. The null check
    /// lets gold change before that UI is loaded.
    /// </summary>
    public int m_iGold
    {
        set
        {
            mi_Gold = value;

            if (GoodsCanvas.s_Instance != null)
                GoodsCanvas.s_Instance.RefreshMain();
        }
        get
        {
            return mi_Gold;
        }
    }

    private int mi_Gem;
    public int m_iGem
    {
        set
        {
            // Reports old minus new, so only spending counts toward TotalCrystal. For example,
            // going from 100 to 70 reports 30, while a gain gives a negative value that
            // AchievementUpdate ignores.
            AchievementUpdate((int)AchievementType_E.TotalCrystal, mi_Gem - value);

            mi_Gem = value;

            if (GoodsCanvas.s_Instance != null)
                GoodsCanvas.s_Instance.RefreshMain();
        }
        get
        {
            return mi_Gem;
        }
    }
    private int mi_BlackStone;
    public int m_iBlackStone
    {
        set
        {
            mi_BlackStone = value;

            if (GoodsCanvas.s_Instance != null)
                GoodsCanvas.s_Instance.RefreshMain();
        }
        get
        {
            return mi_BlackStone;
        }
    }

    private int mi_FriendShip;
    public int m_iFriendShip
    {
        set
        {
            mi_FriendShip = value;

            if (GoodsCanvas.s_Instance != null)
                GoodsCanvas.s_Instance.RefreshMain();
        }
        get
        {
            return mi_FriendShip;
        }
    }

    private int mi_SkillPoint;
    public int m_iSkillPoint
    {
        // Any change marks the info notification state through m_InfoNotifyData, whether the
        // points went up or down.
        set
        {
            mi_SkillPoint = value;
            m_InfoNotifyData.setNotify();
        }
        get
        {
            return mi_SkillPoint;
        }
    }

    public int m_iLordIcon;
    public int m_iCoinExchangeCnt;
    public int m_iBlackStoneExchangeCnt;
    public int m_iSkillGemExchangeCnt;
    public float m_fSummonBuyTime1;
    public float m_fSummonBuyTime5;
    public int m_iSummonBuyCount5;
    public int m_iGoldBuyCount5;
    public int m_iShoesBuyCount5;
    public int m_iGemFirstBuy;
    public int m_iTrophyShopItem1Count;
    public float m_fTrophyBuyTime3;
    public float m_fTrophyBuyTime4;
    public int m_iTrophyShopFirstBuy;
    public float m_fTrophyBuyTime5;

    public int m_iHeroStoryPage;
    public int m_iHeroStorySubPage;
    public int m_iHeroStoryResetCnt;

    public int m_iAbyssTicket;

    public int m_iAdventureHeroStep;
    public long m_iAdventureCrownRewardRecv1;
    public long m_iAdventureCrownRewardRecv2;
    public long m_iAdventureCrownRewardRecv3;

    public int m_iAdventureActCrownRewardRecv1;
    public int m_iAdventureActCrownRewardRecv2;
    public int m_iAdventureActCrownRewardRecv3;

    public int m_iGemBagCount;
    public int m_iTrophyShoesBagCount;

    /// <summary>
    /// These starting values and the 300f regen intervals below are field initialisers, so
    /// Inspector values on the component can override the public ones.
    /// </summary>
    public int m_iBasicBlackStone = 40;
    public float m_fBlackStoneTime;
    public int m_iBasicSkillPoint = 10;
    public float m_fSkillPointTime;

    private float m_fBlackStoneRegenTime = 300f;
    private float m_fSkillPointRegenTime = 300f;

    public int m_iHeroStoryTicket = 1;


    private float m_fBlackStoneTimeStamp = 0f;
    private float m_fSkillPointTimeStamp = 0f;

    public BaseElementDic baseObjDic = new BaseElementDic();

    public List<BaseObj> mlst_BaseObj = new List<BaseObj>();

    public List<BaseObj> adventureBaseObjList = new List<BaseObj>();

    public ItemElementDic itemInven = new ItemElementDic();

    public SoulStoneElementDic soulStoneInven = new SoulStoneElementDic();

    public List<ProtoSoulStone> mlst_SoulStoneInven = new List<ProtoSoulStone>();

    public EquipedSoulStoneElementDic equipedSoulStone = new EquipedSoulStoneElementDic();

    public EquipedMonsterElementDic equipedMonster = new EquipedMonsterElementDic();

    public SlangFilter slang = new SlangFilter();
    public SlangFilter slangName = new SlangFilter();

    public StageInfo stageInfo = new StageInfo();
    public List<RewardItem> m_rewardItemInfo = new List<RewardItem>();
    public List<RewardItem> m_addRewardItemInfo = new List<RewardItem>();

    public List<ArenaSystem.Arena> m_ArenaPartner = new List<ArenaSystem.Arena>();
    public List<ArenaSystem.ArenaStoryDTO> m_ArenaStoryPartner = new List<ArenaSystem.ArenaStoryDTO>();
    public ArenaStory m_ArenaHeroStory = new ArenaStory();
    public BannerPopupMgr m_BannerPopupMgr;

    public BaseObj[] m_battleHeroInfo;
    public BaseObj[] m_battleEnemyInfo;

    public ProtoDataMgr m_protoDataMgr;
    public ProtoSlangMgr m_protoSlangMgr;
    public ProtoDialogueMgr m_protoDialogueMgr;
    public ProtoLordMemoryMgr m_protoLordMemoryMgr;

    public int m_iRCnt;

    public bool m_bLordLevelUp = false;

    public eSystemOpenType m_eSystemOpen;
    public byte m_IntervalWeek;
    [HideInInspector]
    public bool m_ArenaLock = false;

    public int m_MyBeforeRank = 0;
    public bool m_ShowArenaReward = false;
    public int m_iArenaBattlePower;

    /// <summary>
    /// Sprite caches keyed by icon id or enum. Because Dictionary.Add throws on a duplicate key,
    /// loaders such as GetHeroIconSprite check ContainsKey first.
    /// </summary>
    private Dictionary<int, UnityEngine.Sprite> m_HeroIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_HeroPicDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<eBattleType, UnityEngine.Sprite> m_HeroBattleTypeIconDic = new Dictionary<eBattleType, UnityEngine.Sprite>();
    private Dictionary<eBattleType, UnityEngine.Sprite> m_HeroHexagonBattleTypeIconDic = new Dictionary<eBattleType, UnityEngine.Sprite>();
    private Dictionary<eHeroClass, UnityEngine.Sprite> m_HeroPlaceClassIconDic = new Dictionary<eHeroClass, UnityEngine.Sprite>();
    private Dictionary<eHeroClass, UnityEngine.Sprite> m_HeroPlaceHexagonClassIconDic = new Dictionary<eHeroClass, UnityEngine.Sprite>();
    private Dictionary<eHeroClass, UnityEngine.Sprite> m_HeroClassIconDic = new Dictionary<eHeroClass, UnityEngine.Sprite>();
    private Dictionary<eHeroClass, UnityEngine.Sprite> m_HeroClassFilterIconDic = new Dictionary<eHeroClass, UnityEngine.Sprite>();
    private Dictionary<eHeroRace, UnityEngine.Sprite> m_HeroRaceIconDic = new Dictionary<eHeroRace, UnityEngine.Sprite>();
    private Dictionary<eHeroRace, UnityEngine.Sprite> m_HeroHexagonRaceIconDic = new Dictionary<eHeroRace, UnityEngine.Sprite>();
    private Dictionary<eHeroRace, UnityEngine.Sprite> m_HeroFrameRaceIconDic = new Dictionary<eHeroRace, UnityEngine.Sprite>();
    private Dictionary<eHeroRace, UnityEngine.Sprite> m_HeroRaceSingleIconDic = new Dictionary<eHeroRace, UnityEngine.Sprite>();
    private Dictionary<eHeroRace, UnityEngine.Sprite> m_HeroRaceSmallIconDic = new Dictionary<eHeroRace, UnityEngine.Sprite>();
    private Dictionary<eHeroRace, UnityEngine.Sprite> m_HeroRaceSoulTowerBGDic = new Dictionary<eHeroRace, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_HeroStampFrameBGDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_HeroGradeIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_HeroGradeOneStarIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_BottomStampFrameBGDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_SkillGradeFrameBGDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_EquipItemIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_ItemIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<string, UnityEngine.Sprite> m_SkillIconDic = new Dictionary<string, UnityEngine.Sprite>();
    private Dictionary<string, UnityEngine.Sprite> m_BuffIconDic = new Dictionary<string, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_MissionIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_DungeonIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_MailIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<string, UnityEngine.Sprite> m_AdventureStageIconDic = new Dictionary<string, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_HeroBGDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_MonsterFrameDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_MonsterGradeDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_HeroUpgradeNameBGDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_ActIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_ItemFrameDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_SoulStoneIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_SoulStoneFrameDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<eBattlePosition, UnityEngine.Sprite> m_BattlePositionDic = new Dictionary<eBattlePosition, Sprite>();
    private Dictionary<eBattlePosition, UnityEngine.Sprite> m_HexagonBattlePositionDic = new Dictionary<eBattlePosition, Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_GradeRibbonDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_GradeNonFrameDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_ArenaRankerBadgeDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_SoulStoneAffiliationIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_ProductionSpeelLvBGDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_SlotAmuletIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_CrystalIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, UnityEngine.Sprite> m_AttributeCrystalIconDic = new Dictionary<int, UnityEngine.Sprite>();
    private Dictionary<int, Sprite> m_GuildMarkDic = new Dictionary<int, Sprite>();

    public Dictionary<int, ProtoAbility> heroStatDic = new Dictionary<int, ProtoAbility>();
    public Dictionary<int, List<ProtoAbility>> monsterStatDic = new Dictionary<int, List<ProtoAbility>>();

    public Dictionary<byte, DicParty> partyDic = new Dictionary<byte, DicParty>();

    public Dictionary<int, CoinExchangeElement> coinExchangeDic = new Dictionary<int, CoinExchangeElement>();

    public Dictionary<int, ProductionTown> townProductionDic = new Dictionary<int, ProductionTown>();
    public ProductionMine m_ProductionMine = new ProductionMine();
    public ProductionMagicSociety m_ProductionMagicSociety = new ProductionMagicSociety();
    public ProductionPort m_ProductionPort = new ProductionPort();
    public ProductionFusion m_ProductionFusion = new ProductionFusion();
    public Dictionary<int, ProductionTraining> trainingProductionDic = new Dictionary<int, ProductionTraining>();

    public PackageShopElement m_PackageShop = new PackageShopElement();
    /// <summary>
    /// Digit sprites are loaded by appending 0 to 9 to this prefix. For example, 3 gives
    /// "Texture/UI/CommonUI/NumOrg_3".
    /// </summary>
    string ms_SpritePath = "Texture/UI/CommonUI/NumOrg_";
    public List<Sprite> mlst_Font = new List<Sprite>();
    string ms_SpriteStagePath = "Texture/UI/AdventureUI/StageNum_";
    public List<Sprite> mlst_StageFont = new List<Sprite>();
    string ms_SpriteBigPath = "Texture/UI/CommonUI/Num_Big_";
    public List<Sprite> mlst_BigFont = new List<Sprite>();

    string ms_SpritePlusSignPath = "Texture/UI/CommonUI/NumOrg_P";
    /// <summary>
    /// GetFontSprite appends digits 1 to 9 here, so 1 gives "Texture/Battle/MulScore_01". No sprite
    /// is loaded for 0.
    /// </summary>
    string ms_SpriteMulPointFontPath = "Texture/Battle/MulScore_0";
    public List<Sprite> mlst_MulPointFont = new List<Sprite>();

    public SaveMenuInfo m_SaveMenuInfo = new SaveMenuInfo();

    public int m_GoldenIslandChallengeCount = 3;

    public PaidBuff PaidBuff;

    public List<int> m_ShopMainHero = new List<int>();

    public bool m_NewCreateLord = true;
    public bool m_FirstStart = true;
    public bool m_BannerFirstStart = true;
    public bool m_FirstNotiStart = true;

    public bool m_bBgmSoundPaly = true;
    public bool m_bEnvSoundPaly = true;
    public bool m_bVibrate = true;
    public bool m_bDisplay = true;
    public bool m_bLocalPush = true;
    public bool m_bCameraShake = true;
    public bool m_bDamageEff = true;
    public bool m_AttendReward = false;
    public int m_AttendCount = 0;
    public int m_AttendMonth = 0;

    public List<int> achievementNoticeList = new List<int>();
    public bool bAchievementNotice = true;
    int m_iAchievementScore;

    public List<string> notificationList = new List<string>();

    public bool m_BattleLose = false;

    public bool m_LordLevelUpPack = false;

    public bool bShopSummon = false;
    public bool bSteelIslandSummon = false;

    public float m_fDailyInitTime = 0f;
    public float testTime = 0f;

    public bool bMyFriend = false;
    public bool bReqFriend = false;
    public bool bFriendGift = false;

    public bool bPost = false;

    public string myGuildName = string.Empty;
    public int myGuildId = 0;

    public eHeroRace m_goldenIslandSoloRaceType = eHeroRace.Devil;
    public eHeroRace m_goldenIslandGuildRaceType = eHeroRace.Beast;

    public int mainMenuScrollIndex = 0;

    #region Arena

    public float m_ArenaExtraTime = 0f;
    public int m_ArenaChallengeCount = 0;
    public int m_ArenaResetCnt = 0;
    #endregion

    public long m_goldenIslandTodayPoint;
    public long m_goldenIslandTotalPoint;
    int totGoldenIslandPoint;
    public int m_goldenIslandSoloLeague;
    public int m_goldenIslandGuildLeague;
    public int m_goldenIslandLeagueRank;

    public bool onShowChatwindow = false;
    public bool isTutorial = false;
    public bool isBannerOpen = false;

    public InfoNotifyData m_InfoNotifyData = new InfoNotifyData();

    public int m_iRepeatCnt;
    public int m_iNowRepeatCnt;
    
    public bool m_bMaxSoulStoneInven;

    bool _blockLearnSkill = false;
    /// <summary>
    /// While NetworkMgr reports a connection, the getter always returns false and the setter stores
    /// false. The stored flag only takes effect while disconnected.
    /// </summary>
    public bool BlockLearnSkill
    {
        get
        {
            if (NetworkMgr.IsConnected())
                return false;

            return _blockLearnSkill;
        }
        set
        {
            if (NetworkMgr.IsConnected())
                _blockLearnSkill = false;
            else
                _blockLearnSkill = value;
        }
    }

    bool bLoadMgrDate = false;

    public UserInfo m_UserInfo = new UserInfo();
    
    /// <summary>
    /// Maps grades 1 to 6 to gem amounts of 10, 20, 40, 60, 80 and 100. Any other grade, including
    /// 0 or negatives, returns 0.
    /// </summary>
    public int GetNeedMonterOutGem(int Grade)
    {
        switch (Grade)
        {
            case 1:
                return 10;
            case 2:
                return 20;
            case 3:
                return 40;
            case 4:
                return 60;
            case 5:
                return 80;
            case 6:
                return 100;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Slots 1 to 4 map to 16, 22, 28 and 34, a step of 6 per slot. Any other slot returns 0.
    /// </summary>
    public int GetMonsterEquipSlotLevel(int Slot)
    {
        switch(Slot)
        {
            case 1:
                return 16;
            case 2:
                return 22;
            case 3:
                return 28;
            case 4:
                return 34;
            default:
                return 0;

        }

    }

    public ArenaSystem.Arena m_MyArena = null;
    /// <summary>
    /// Reads 0 and ignores writes while m_MyArena is null, so callers cannot tell "no arena data"
    /// apart from rank 0.
    /// </summary>
    public int m_MyArenaRank
    {
        get { return (m_MyArena != null) ? m_MyArena.Rank : 0; }
        set
        {
            if (m_MyArena != null)
            {
                m_MyArena.Rank = value;
            }
        }
    }

    public double m_MyArenaBattleCooltime
    {
        get
        {
            return 0.0;
        }
    }

    /// <summary>
    /// Fills the font lists in digit order, so mlst_Font, mlst_StageFont and mlst_BigFont are
    /// indexed by digit. mlst_MulPointFont skips 0, so its index 0 holds digit 1. Calling this
    /// again appends a second set instead of replacing the first.
    /// </summary>
    void GetFontSprite()
    {
        for(int i=0;i<10;i++)
        {
            Sprite temp = BundleResources.Load<Sprite>(ms_SpritePath+i.ToString());
            mlst_Font.Add(temp);
            Sprite stagetemp = BundleResources.Load<Sprite>(ms_SpriteStagePath+i.ToString());
            mlst_StageFont.Add(stagetemp);
            Sprite bigtemp = BundleResources.Load<Sprite>(ms_SpriteBigPath + i.ToString());
            mlst_BigFont.Add(bigtemp);
            if(i!=0)
            {
                Sprite mulpointTemp = BundleResources.Load<Sprite>(ms_SpriteMulPointFontPath + i.ToString());
                mlst_MulPointFont.Add(mulpointTemp);
            }
        }

        // The plus sign goes after the ten digits, so it sits at index 10 of mlst_BigFont.
        Sprite plusTemp = BundleResources.Load<Sprite>(ms_SpritePlusSignPath);
        mlst_BigFont.Add(plusTemp);
    }

    /// <summary>
    /// Walks every hero prototype and loads one sprite per distinct positive heroIcon. Several
    /// heroes that share an icon id share the cached sprite.
    /// </summary>
    void GetHeroIconSprite()
    {
        // Copies the keys first, so the loop works on a fixed snapshot of heroElementDic.
        List<int> keyList = new List<int>(m_protoDataMgr.heroElementDic.Keys);

        for (int i = 0; i < keyList.Count; i++)
        {
            int icon = m_protoDataMgr.heroElementDic[keyList[i]].heroIcon;

            // An icon of 0 or less means no icon, so nothing is loaded for it.
            if (icon <= 0)
                continue;

            if (m_HeroIconDic.ContainsKey(icon))
                continue;

            m_HeroIconDic.Add(icon, BundleResources.Load<Sprite>("Texture/HeroIcon/" + icon));
        }
    }

    /// <summary>
    /// Does the same as GetHeroIconSprite for equipment, keyed by EquipIcon and loaded from
    /// "Texture/EquipIcon/".
    /// </summary>
    void GetEquipIconSprite()
    {
        List<int> keyList = new List<int>(m_protoDataMgr.equipElementDic.Keys);

        for (int i = 0; i < keyList.Count; i++)
        {
            int icon = m_protoDataMgr.equipElementDic[keyList[i]].EquipIcon;

            if (icon <= 0)
                continue;

            if (m_EquipItemIconDic.ContainsKey(icon))
                continue;

            m_EquipItemIconDic.Add(icon, BundleResources.Load<Sprite>("Texture/EquipIcon/" + icon));
        }


    }


    /// <summary>
    /// Adds progress to one achievement type, clamps it to MaxValue, and raises at most one notice
    /// per call when a GiveValue multiple is crossed. Unknown types and values of zero or less do
    /// nothing.
    /// </summary>
    public void AchievementUpdate(int achievementType, int iValue)
    {
        if ((iValue > 0) && (m_protoDataMgr.achievementElementDic.ContainsKey(achievementType)))
        {
            // The value before the add is kept so the loop can find thresholds that lie strictly
            // between the old and new progress.
            int nBefore = m_protoDataMgr.achievementElementDic[achievementType].iValue;
            m_protoDataMgr.achievementElementDic[achievementType].iValue += iValue;
            // Clamping means progress past MaxValue is dropped, so thresholds above MaxValue can
            // never be crossed.
            if (m_protoDataMgr.achievementElementDic[achievementType].iValue > m_protoDataMgr.achievementElementDic[achievementType].MaxValue)
            {
                m_protoDataMgr.achievementElementDic[achievementType].iValue = m_protoDataMgr.achievementElementDic[achievementType].MaxValue;
            }

            // Thresholds are GiveValue times 1 up to Step. For example, with GiveValue 10, Step 5,
            // nBefore 8 and a new value of 13, i=1 gives 10, which is above 8 and at most 13, so
            // it matches.
            for (int i = 1; i <= m_protoDataMgr.achievementElementDic[achievementType].Step; i ++)
            {
                // When one large gain crosses several thresholds, only the lowest is handled,
                // because of the break below.
                if ((m_protoDataMgr.achievementElementDic[achievementType].GiveValue * i > nBefore) && (m_protoDataMgr.achievementElementDic[achievementType].GiveValue * i <= m_protoDataMgr.achievementElementDic[achievementType].iValue))
                {
                    // The score goes up by 2 for General missions and 1 for Daily ones, and the
                    // running total is posted to the leaderboard. This only happens when Google
                    // Play services are available, so otherwise the score does not move.
                    if(LanberexService.GooglePlayServiceAvailable)
                    {
                        if(m_protoDataMgr.achievementElementDic[achievementType].MissionType == AchievementType_E.General)
                        {
                            m_iAchievementScore += 2;
                        }    
                        else if(m_protoDataMgr.achievementElementDic[achievementType].MissionType == AchievementType_E.Daily)
                        {
                            m_iAchievementScore += 1;
                        }
                        LanberexService.Google_PostScore("LEADERBOARD_ID_PLACEHOLDER", m_iAchievementScore, null);
                    }
                    // The type is queued for display, and the notify flag is set through the
                    // shared instance rather than through this.
                    achievementNoticeList.Add(achievementType);
                    EpicTales.s_Instance.m_InfoNotifyData.setAchievementNotify();
                    break;
                }
            }


        }
    }


    /// <summary>
    /// Runs when the object is created. Everything after the duplicate check happens only for the
    /// instance that becomes s_Instance.
    /// </summary>
    private void Awake()
    {

        // This runs before the duplicate check, so a duplicate also sets the frame rate before it
        // is destroyed.
        Application.targetFrameRate = 30;

        // 중복생성실패= NG//
        if (s_Instance != null)
        {
            if (s_Instance != this)
            {
                // A second manager, for example one placed in another scene, destroys its whole
                // GameObject. The return stops it from re-reading settings or starting loads.
                Destroy(gameObject);
                return;
            }
        }

        s_Instance = this;
        // Keeps the manager's GameObject across scene changes, so the state above persists for the
        // session.
        DontDestroyOnLoad(this);

        #region sound

        if (Application.isEditor)
        {
            Application.runInBackground = true;
        }

        // Keeps the screen awake and accepts only single touches for the whole app.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Input.multiTouchEnabled = false;

        // The loading indicator and tutorial objects start hidden, and other code shows them when
        // needed.
        mg_NetWorkCircleLoading.SetActive(false);
        tutorialMgr.gameObject.SetActive(false);
        tutorialTouchMgr.gameObject.SetActive(false);

        // Each setting follows the same pattern: a stored int is read with Convert.ToBoolean,
        // where any nonzero value is true. A missing key is written as 1 and the flag is set to
        // true, so a first run saves every option as on.
        if (PlayerPrefs.HasKey("BgmSound"))
        {
            int iBgmSound = PlayerPrefs.GetInt("BgmSound");
            m_bBgmSoundPaly = System.Convert.ToBoolean(iBgmSound);
        }
        else
        {
            PlayerPrefs.SetInt("BgmSound", 1);
            m_bBgmSoundPaly = true;
        }

        if (PlayerPrefs.HasKey("EnvSound"))
        {
            int isnv = PlayerPrefs.GetInt("EnvSound");
            m_bEnvSoundPaly = System.Convert.ToBoolean(isnv);
        }
        else
        {
            PlayerPrefs.SetInt("EnvSound", 1);
            m_bEnvSoundPaly = true;
        }

        if (PlayerPrefs.HasKey("Vibrate"))
        {
            int istorate = PlayerPrefs.GetInt("Vibrate");
            m_bVibrate = System.Convert.ToBoolean(istorate);
        }
        else
        {
            PlayerPrefs.SetInt("Vibrate", 1);
            m_bVibrate = true;
        }

        if (PlayerPrefs.HasKey("Display"))
        {
            int sDisplaye = PlayerPrefs.GetInt("Display");
            m_bDisplay = System.Convert.ToBoolean(sDisplaye);
        }
        else
        {
            PlayerPrefs.SetInt("Display", 1);
            m_bDisplay = true;
        }

        if (PlayerPrefs.HasKey("LocalPush"))
        {
            int sLocalPush = PlayerPrefs.GetInt("LocalPush");
            m_bLocalPush = System.Convert.ToBoolean(sLocalPush);
        }
        else
        {
            PlayerPrefs.SetInt("LocalPush", 1);
            m_bLocalPush = true;
        }

        if (PlayerPrefs.HasKey("CameraShake"))
        {
            int sCameraShake = PlayerPrefs.GetInt("CameraShake");
            m_bCameraShake = System.Convert.ToBoolean(sCameraShake);
        }
        else
        {
            PlayerPrefs.SetInt("CameraShake", 1);
            m_bCameraShake = true;
        }

        if (PlayerPrefs.HasKey("DamageEff"))
        {
            int sDamageEff = PlayerPrefs.GetInt("DamageEff");
            m_bDamageEff = System.Convert.ToBoolean(sDamageEff);
        }
        else
        {
            PlayerPrefs.SetInt("DamageEff", 1);
            m_bDamageEff = true;
        }
        #endregion     

        // Only a normal start from the logo scene allocates the fixed-size vnum arrays (9, 9, 6, 9
        // and 20 entries) and starts the first BGM track.
        if (SceneDefine.IsScene("LogoScene"))
        {
            m_heroVnum = new int[9];
            m_monsterVnum = new int[9];
            m_mainCharVnum = new int[6];
            m_ArenaDefenceCharVnum = new int[9];
            m_PointMonsterVnum = new int[20];
            m_audioBoxMgr.PlayBgm(0, true);
        }

        // Starting in any other scene skips the logo setup and goes straight to loading. The vnum
        // arrays are then left at whatever the Inspector holds.
        if (!SceneDefine.IsScene("LogoScene"))
        {
            // 로고씬을 제외한 곳에서 시작했을 때도 부트스트랩핑 처리
            // 다만 캐릭터 로드씬은 부트스트랩이 진행중이므로 제외
            if (!SceneDefine.IsScene("CharLoadScene"))
                BundleResources.InitializePatch(string.Empty, false);

            // The patch step is skipped in CharLoadScene, but LoadMgrData still runs in every
            // non-logo scene.
            LoadMgrData();           

        }
    }

    int iLordLevelUpStep = 0;
}
