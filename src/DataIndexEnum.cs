public enum AchievementType_E
{
    /// <summary>
    /// 업적 : Mission
    /// </summary>
    Mission,

    /// <summary>
    /// 업적 : Daily Mission
    /// </summary>
    Daily,

    /// <summary>
    /// General and DailyMission are second names for Mission and Daily. LordLv and TotalCrystal
    /// are the achievement ids EpicTales raises through this type, the ACHIEVEMENTTYPE numbers for
    /// the lord level and for gems spent.
    /// </summary>
    General = Mission,
    DailyMission = Daily,
    LordLv = ACHIEVEMENTTYPE.LordLevel,
    TotalCrystal = ACHIEVEMENTTYPE.DailyUseGem100,
}

public enum AdventureShowKind_E
{
    // 모험 : 0
    Adventure,

    // 보상을 받지 않았고, 정상상태 일 때 0
    Ready,

    // 보상을 받지 않았고, 조건을 충족하지 않았을 때 0
    NextReady,

    // 일반 && 진행 중인 ID
    CurrentAdventureNormal,

    CurrentAdventureElite,

    CurrentAdventureHero
}

/// <summary>
/// Values are explicit 0..5, so reordering members keeps each menu's number.
/// </summary>
public enum AllianceMenuKind_E
{
    /// <summary>
    /// 연맹 리스트
    /// </summary>
    AllianceList            = 0,

    /// <summary>
    /// 연맹 생성
    /// </summary>
    CreateAlliance          = 1,

    /// <summary>
    /// 연맹 정보
    /// </summary>
    AllianceInfo            = 2,

    /// <summary>
    /// 마경 봉인
    /// </summary>
    DevilSeal               = 3,

    /// <summary>
    /// 게시판
    /// </summary>
    Board                   = 4,
    
    /// <summary>
    /// 관리
    /// </summary>
    Admin                   = 5,
}

public enum AlramGuide_E
{
    Day, 
    Evolution,
    WakeUp,
    EquipReinforce,
    SkillLevelUp,
    LevelUp,
    Training,
    SoulStone,
    /// <summary>
    /// Max = 8, one past SoulStone, so it can serve as the guide count or an array length.
    /// </summary>
    Max
};

/// <summary>
/// default(AnimState) is stand, not none; none sits at 16. Values are implicit, so inserting a
/// state renumbers every state after it.
/// </summary>
public enum AnimState
{
    stand,
    run,
    attack,
    skill_active,
    skill_auto1,
    skill_auto2,
    skill_auto3,
    skill_final,
    die,
    hit,
    victory,
    stun,
    attack_active,
    run_active,
    stand_active,
    summon,
    none,
    stand_pose,
    attack1,
    attack2,
    attack3,
    deathblow,
    habit1,
    habit2,
    habit3,
}

public enum ArenaResetPopupKind_E
{
    // 차원의 회랑
    Arena,
    // 시련의 탑
    HeroStory,
}

public enum BUBBLENAME_E
{
    NONE = 0,
    SKILLINFOBUBBLE = 1,
    /// <summary>
    /// MAX = 2 counts NONE as well as the one bubble.
    /// </summary>
    MAX = 2,
}

public enum BasicCCType
{
    /// <summary>
    /// None = 0, so the default value means no crowd control.
    /// </summary>
    None,
    Stun,
    Paralyze,
    Freeze,
    Captivate,
    Silence,
    Bleeding,
    Sleep,
    Deportation,
}

public enum BattleReadyState_E
{
	/// <summary>
	/// Max = 3, the count of ready states.
	/// </summary>
	MapSelect, HeroSelect, EnemySelect, Max
};

/// <summary>
/// Codes are explicit and gapped. Ok = 0 and None = 125 are separate values, so a check against one
/// does not match the other.
/// </summary>
public enum BoardErrorCode
{
    Ok = 0,                 // 정상
    AlreadyRecommand = 1,   // 이미 추천한 병사자
    CantRecommand = 2,      // 본인글은 추천 불가
    NotExist = 6,           // 없는 게시물
    CantDelete = 10,        // 해당 게시물 삭제 불가 (접속간 문제, 서버 관리자)
    Duplicate = 99,         // 10초안에 같은글 등록
    WWWError = 101,         // www 오류
    DBError = 102,          // db 오류
    ServerError = 103,      //서버 내부 오류
    None = 125,             // 오류 없음
    OK = Ok,                // 정상 (다른 이름)
    Success = Ok,           // 정상 (다른 이름)
}

/// <summary>
/// Only GemCount100 is pinned to 1 and the rest count up to 6. A member's value is its rank, not
/// the gem amount in its name.
/// </summary>
public enum BuyGemType
{
    None = 0,
    GemCount100 = 1,
    GemCount250,
    GemCount500,
    GemCount1000,
    GemCount2000,
    GemCount4000,
}

public enum CharacterGetType_E
{
    // 환생
    Reincarnation,

    // 몬스터 조합
    MonsterCompos,

    // 소환
    SummonGet,

    // 진화
    Evolution,

    // 각성
    WakeUp,

    // 상점 소환
    ShopSummon,

    // 첫 소환
    FirstSummon,
}

public enum DirValue_E
{
    Plus,
    Minus,
}

public enum DungeonType
{
    None = 0,
    Gold = 1,
    /// <summary>
    /// Gold is pinned to 1, then Giant = 2 and Week = 3 follow, and 0 is None.
    /// </summary>
    Giant,
    Week,
}

public enum FadeInOutState_E
{
    InStart,
    ShowStart,
    OutStart,
    End
}

public enum FirstEquipCanvasSubMenu_E
{
    EquipInven = 0,
    EquipInfo,
}

public enum ForgeSubMenu_E
{
    Make,
    Synthesis,
    EquipDic,
}

public enum FriendListType_E
{
    None,               // 사용안함
    Recommend,          // 친구 추천
    ReceiveFriend,      // 친구 요청
    FriendList,         // 친구 목록
}

public enum FriendPopupBtnKind_E
{
    FriendList,             // 친구
    SupportStateList,       // 지원 현황
    AddFriendList,          // 요청중 없음
    KakaotalkList,          // 카톡으로 요청 하기
    InviteFriendList,       // 초대하기

}

public enum GameStoryStep
{
    Story,
    MagicBook,
    Movie,
    // 퀘스트나 중간에 모험같은거?
    OtherStory,
}

public enum GoodsKind_E
{
    BlackStone,
    FriendShip,
    Abyss,
}

public enum GuildNotiKind_E
{
    None,
    Show,       // 지금 방금 펌
    ModifiShow, // 수정 됨
}

public enum HeroDataViewMenuKind_E
{
    HeroSelect,
    HeroInfo,
    /// <summary>
    /// Max = 2, one past HeroInfo.
    /// </summary>
    Max,
}

public enum HeroDataViewSubMenu_E
{
    Equip,
    Skill,
    Hero,
}

public enum HeroHolyPlaceCellState_E
{
    Promotion,
    Equip,
}

public enum HeroHolyPlaceLeftSubMenu_E
{
    Cells,
    EquipInfo,
}

public enum HeroHolyPlaceRightSubMenu_E
{
    Info,
    Skill,
    EquipInven,
    EquipInvenItemInfo,
    Reinforcement,
}

public enum HeroPlaceHeroSelectCell_E
{
    Have,
    Avatar,
    NotHave,
    AvatarTab,
    NoHaveTab,
    NoWakeUpTab,
    WakeUpTab,
    Hide,
}

public enum HeroPlaceLeftMenu_E
{
    EquipInven          = 0,
    InvenItemInfoPopup  = 1,
}

public enum HeroPlaceRightEquipMenu_E
{
    EquipInfo   = 0,
    GetItem     = 1,
}

/// <summary>
/// Explicit values 0..4 keep each menu's number fixed whatever the member order.
/// </summary>
public enum HeroPlaceRightMenu_E
{
    HeroInfo        = 0,
    Skill           = 1,
    Solidarity      = 2,
    HeroUpgrade     = 3,
    Reincarnation   = 4,
}

/// <summary>
/// All = -1 puts Short at 0, so Short through Long index from zero and Max = 3 counts positions
/// without All.
/// </summary>
public enum HeroPositionFilter_E
{
    All = -1,
    Short,
    Middle,
    Long,
    Max,
}

public enum HeroSelectTabKind_e
{
    // 포지션
    Position,

    // 종족
    Race,

    // 등급: the name HeroSelectCanvas gives the first tab.
    Grade = Position,
}

public enum HeroSimulatorDoItBtn_E
{
    Summon,
    Grow,
    Evolution,

    Max,
}

public enum HeroStoryResetKind_E
{
    // 리셋 가능
    Reset,
    // 리셋 가능하지만 보상을 받지 않았을 때
    ResetNotYetReward,

    // 다음 층 이동 가능
    NextPage,
    // 다음 층 이동 가능하지만 보상을 받지 않았을 때
    NextPageNotYetReward,
}

public enum HeroStoryStageCellType_E
{
    Ready,    
    Reward, 
    Clear
}

public enum HeroSystemSubMenu_E
{
    Weapon,
    Hero,
    Skill,
    /// <summary>
    /// Max = 3, one past Skill.
    /// </summary>
    Max
}

/// <summary>
/// Backed by sbyte, so every code must stay within -128..127; the largest here is 102.
/// </summary>
public enum IAPErrorCode : sbyte
{
    Ok                      = 0,

    NotAvailableInEditor    = 1,
    NotRefresh              = 2,
    //실제 스토어에 존재하지 않은 product id 로 접근시
    NotExistProduct         = 3,

    UserCancel              = 10,
    PurchaseFail            = 11,

    CantConsumeWithError    = 20,
    ConsumeFail             = 21,

    PurchaseServerMismatch  = 95,
    PurchasePayloadInvalid  = 96,
    PurchaseValidationFail  = 97,
    PurchaseConnectionFail  = 98,
    PurchaseCancel          = 99,
    ServiceBusy             = 100,
    CantInitStore           = 101,
    CantRefresh             = 102,
}

/// <summary>
/// Implementations open pages of the external community. Member names are lowercase, and an
/// implementing class must match them exactly.
/// </summary>
public interface IGLink
{
    void executeHome();
    void executeNotice();
    void executeEvent();
    void executeMenu();
    void executeProfile();
    void executeArticle(int articleId);
    void executeArticlePost(int menuId, string subject, string content);
    void executeArticlePostWithImage(int menuId, string subject, string content, string filePath);
    void executeArticlePostWithVideo(int menuId, string subject, string content, string filePath);
    void setGameUserId(string gameUserId, string fieldName);
}

public enum ImageFontKind_E
{
    NormalNum,
    StageNum,
    BigNum,
    MulPointNum,
}

public enum InventoryMenu_E
{
    Weapon = 0,
    Defense,
    Jewellery,
    Artifact,
    Catalyst,
    Material,
    Function,

    /// <summary>
    /// Max = 7, the number of inventory menus before it.
    /// </summary>
    Max
}

public enum InventorySubMenu_E
{
    Equip = 0,
    UseItem,
}


/// <summary>
/// Byte-backed with values 0..3, so no member may be negative or exceed 255.
/// </summary>
public enum JoinRoomResult : byte
{
    Success,
    CantCreateRoom,
    CantJoin,
    MaxChannel
}

/// <summary>
/// Backed by short (-32768..32767). StatusOk = 200 is the only positive value; every other code is
/// negative.
/// </summary>
public enum KakaoErrorCode : short
{
    ///<summary>InternalErrorException</summary>
    InternalErrorException = -1,
    ///<summary>IllegalParamException</summary>
    IllegalParamException = -2,
    ///<summary>BlockedException</summary>
    BlockedException = -4,
    ///<summary>NotRegisteredUserException</summary>
    NotRegisteredUserException = -101,
    ///<summary>NotExistKakaoAccountException</summary>
    NotExistKakaoAccountException = -103,
    ///<summary>NotExistAppException</summary>
    NotExistAppException = -301,
    ///<summary>InvalidTokenException</summary>
    InvalidTokenException = -401,
    StatusOk = 200,
    BadRequestError = -4400,
    ForbiddenError = -4403,
    ApiNotFoundError = -4404,
    NotSupportedFormatError = -4406,
}

public enum LogoTimeState_E
{
    /// <summary>
    /// Max = 3, one past FadeOut.
    /// </summary>
    FadeIn, Stay, FadeOut, Max
};

public enum LordLevelUpKind_E
{
    // 레벨업
    LevelUp = 0,
    // 해금
    Func,
    // 레벨업, 해금
    All,
}

public enum MailType_E
{
    Mail,
    GM,
    Notice,
}

public enum MainMenuBtnKind_E
{
    Bless,              // 축복
    Herocollection,     // 영웅도감
    Hero,               // 영웅관리
    Inven,              // 인벤
    StageSelect,        // 지역선택
    StageReady,         // 전투준비
    Barracks,           // 장국
    Shop,               // 상점
    StoneMix,           // 소울스톤
    Castle,             // 성
    Abyss,              // 심연
    Dungeon,            // 특수 던전
    ChallengerFlag,     // 도전의 깃발
    Port,               // 부두(PVP)
    Arena,              // 아레나(PVP)
    Production,         // 생산
    FlyShip,            // 하늘 섬
    CanineMountain,     // 잊혀진 산맥
    Bar,                // 바
    DevilSeal,          // 마경
    Door,               // 던전

    GuildList,          // 연맹
    CommandPost,        // 지휘소
    SoulTower,          // 혼탑
}
public enum MainMenuState_E
{
    None,
    Base,
    Second,
    Third,
    /// <summary>
    /// Max = 4 counts None as well as the three states.
    /// </summary>
    Max
}

public enum NoticePopupBtnKind_E
{
    OnlyOk,
    OkCancel,
    Max
}

public enum NotifyType_e
{
	HeroUpgrade      = 0,
    HeroGradeUp      = 1,
    
	EquipUpgrade     = 2,
    EquipGradeUp     = 3,
    
    GetMaterialUpgrade = 4,
    
    SkillLevelUp        = 5,

    AutoLevelUp         = 6,
    AwakenCount         = 7,

	/// <summary>
	/// Max = 8, so the gap-free explicit values 0..7 keep it equal to the number of notify types.
	/// NOTIFY_MAX_COUNT is a second name for it.
	/// </summary>
	Max,
	NOTIFY_MAX_COUNT = Max
};

public enum OptionChooseKind_E
{
    LogOut,
    Withdrawal,
    ServerChange,
    LocalPush,
}

/// <summary>
/// Values follow declaration order from NONE = 0. Inserting a popup mid-list renumbers every later
/// popup and MAX, which stays one past the last popup.
/// </summary>
public enum POPUPNAME_E
{
    NONE = 0,
    NoticePopup,                // 게임 안내
    UserInfoPopup,              // 지휘관 정보
    EquipUpgradePopup,          // 장비 강화
    DayRewardPopup,             // 날짜 보상 팝업
    OptionPopup,                // 환경설정 팝업
    HeroSummonPopup,            // 소환 팝업
    HeroBoardPopup,             // 영웅 번호표 팝업

    AdvanceRewardPopup,         // 영웅(모험)
    AdvanceBattleSettingPopup,  // 영웅(모험) 자동 전환 설정

    UseFoodHeroPopup,           // 재료 영웅 선택 팝업

    ArenaHeroSelectPopup,       // 아레나에서 영웅 선택 
    RankingListPopup,           // 아레나에서 랭커  정보

    NineUnitSelectPopup,        // 포메이션

    HeroEquipReinforcePopup,    // 영웅장비 : 강화
    HeroUpgradePopup,           // 영웅 : 레벨업
    HeroGradeUpPopup,           // 영웅 : 진급

    LordLevelUpPopup,           // 군주 레벨 업
    ShopBuyResultPopup,         // 물품 구입 결과창

    TermsNotSatisfyPopup,       // 조건 만족 하지 않을 경우 뜨는 팝업

    AutoBattleRewardPopup,      // 자동전투 결과 팝업

    MailDetailPopup,            // 메일 상세보기 팝업

    AchievementRewardPopup,     // 업적 보상 받기 팝업

    ChangePortraitPopup,        // 초상화 변경 팝업

    SkillGemBuyPopup,           // 스킬젬 구매 팝업

    HeroPlaceFoodPopup,                 // 영웅 진형의 진수
    HeroPlaceEquipGradeUpPopup,         // 영웅 진형의 진수 등급업

    CharacterGetStagePopup,     // 캐릭터 획득 연출  팝업 (무한의 전장에 경우 공통 커스텀 팝업으로 대신함) -- 무한 or 소울타워에서만 사용

    HeroViewPopup,              // 우편함의 무한성 or 무한성으로 이동에서 영웅 보상 정보 표시 안될때, 다른 팝업에서 영웅에 대한 정보를 무한성으로 비정기적으로 보여줄 가능성이 있기에 공통으로 돌리지 않고 따로 만듬

    ArenaLogListPopup,          // 차원의 회랑 - 방어기록 팝업

    ChoosePopup,        // 공용 선택노티

    CoinExchangeResultPopup,          // 용변 결과창

    SelectGuildMarkPopup,       // 길드 엠블럼(? 이걸로 해석 맞는지)

    GuildDinnerPopup,   // 연맹 연회(식량 항아리) 팝업

    GiveGuildReaderPopup,    // 엘파 선물(연맹 길드 멤버 추가하기 확인 팝업)

    GuildBreakPopup,        // 연맹 해체

    SoulStoneEquipOutPopup,        // 소울스톤 제거

    SoulStoneReinforcePopup,    // 소울스톤 강화

    SoulStoneChangePopup,   // 소울스톤 교체

    GuildWithdrawalPopup,   // 길드 탈퇴

    MagicsocietyPopup,      // 마법아카데미

    MinePopup,          // 수정 광산

    PortPopup,      // 변방 마을

    TownPopup,       // 인류의 마을

    InventoryAutoSellPopup,     // 아이템 일괄판매 버튼 누르면 노출되는 팝업

    AbyssRewardListPopup,   // 심연 : 예정 보상 확인 팝업

    ItemSellPopup,      // 아이템 판매

    HelpPopup,      // 도움말 팝업 

    HeroStoryLastRewardPopup,       // 시련의 탑 전체 초기화시 

    HeroStoryGiveUpPopup,   // 시련의 탑 포기(종료)

    HeroEquipGardeUpAskPopup,       // 영웅장비 진화 여부 재확인 팝업

    HeroUpGradeAskPopup,       // 영웅 레벨업 여부 재확인 팝업

    AskWakeUpReincarnationPopup,    // 재료 영웅 선택 후 각성 or 환생하기전 한번더 물어보기 팝업

    TrainingSchoolPopup,        // 훈련소 팝업

    TrainingAskPopup,         // 훈련소 가이드 입장하기 팝업

    ArenaResetPopup,        // 차원의 회랑 or 시련의 탑 초기화 ( Reset 또는 ResetNotYetReward )

    CustomerCenterPopup,        // 고객센터 팝업

    GameTermsPopup,     // 이용약관 팝업

    FusionExchangePopup,        // 유니온 장비합성 팝업
    FusionExtractionPopup,        // 유니온 오브젝트 추출 팝업
    FusionExtractionCompletePopup,        // 유니온 오브젝트 추출 완료 팝업
    FusionSoulStoneInvenPopup,

    GuildJoinStateChangePopup,      // 길드 가입 형태 변경 팝업

    GuildChangeLevelPopup,      // 길드 직위 변경 팝업

    ChangeUserNamePopup,     // 닉네임 변경 팝업

    NotificationPopup,  // 알림 팝업

    LordMemoryPopup,    // 군주의 기억

    EventPopup,     // 이벤트 팝업

    GuildKickPopup,     // 길드 강퇴 팝업

    GoldenIslandReadyPopup,     // 황금도서 입장 이전 설명 팝업

    LegendEquipCashMakeAskPopup,     // 전설의 장비 : 젬으로 만들기 여부 팝업

    LegendEquipItemGetPopup,     // 전설의 장비 획득 팝업

    LegendEquipInvenPopup,      // 전설의 장비 인벤토리

    LegendEquipChangePopup,     // 전설의 장비 교체 팝업

    GoldenIslandBeforeRankingPopup,     // 명예 순위 보상

    GoldenIslandLeagueRewardInfoPopup,      // 리그별 확정 보상 정보

    LegendEquipReinforcePopup,      // 전설의 장비 강화

    SoulStoneSellPopup,     // 소울스톤 판매 확인

    TutorialEndPopup,     // 튜트리얼 마지막 다이얼로그가 나온후 나오는 팝업

    SelectHeroSummonPopup,      // 축복 선택소환 팝업

    AdventureCrownRewardPopup,      // 모험 : 결정체 보상 수령 팝업

    ActCrownRewardPopup,        // 미궁 : 결정체 보상 수령 팝업

    TutorialRewardPopup,        // 튜토리얼 보상 (간이 레벨업, 캐스팅장, 항구, 마법부리기, 소울스톤 보상)

    MAX
}

public enum PackageType
{
    // ShopX : Gold  Is Content 타입
    Special,

    // ShopX : Package Is Content 타입
    Package,

    Normal,

    BossHeroPackage,
}

/// <summary>
/// Byte-backed with values 0..4; Normal is the default.
/// </summary>
public enum PreSetSetting : byte
{
    Normal,
    PreOne,
    PreTwo,
    PreAll,
    PreTest,
}

public enum PrefabKind_E
{
    StageCell,
    UserHeroCell,
    SoulTowerHeroCell,
    HeroHolyPlaceCell,
    ItemCell,
    ReinforcementItemCell,

    /// <summary>
    /// Max = 6, the number of prefab kinds.
    /// </summary>
    Max
}

public enum ProductionItemKind_E
{
    // 아이템 획득
    Item,
    // 영웅 획득
    Hero,
    // 골드 획득
    Gold,
}

// 생산품 즉시완료 시, 필요한 설정이 조금씩 달라
public enum ProductionPopupSubMenu_E
{
    // 뽑기 or 생산(만들기 시작 하기 전)
    ItemChoice,
    // 만들고 나서
    HeroSelect
}

// 존에 따라 서브메뉴 keyData가 달라짐(원래 따로 keyData 사용 안 하고  이렇게 타입을 따로 만들 예정이었는데 플레닛에서 이미 만들어서 넣어버림)
public enum ProductionSubMenuKind_E
{
    // 마을
    Town,

    // 광산
    Mine,

    // 마법사 학원
    MagicSociety,

    // 항구
    Port,

    // 훈련소
    TrainingSchool,

    // 유니온 합성
    Fusion,

}

/// <summary>
/// Handler signature taking the sender and the name of the property that changed.
/// </summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);

public enum ScrollDir_E
{ 
    Horizontal,
    Vertical, 
};

public enum ScrollTarget_E
{
    Mid, 
    Bot,
};

public enum ServerOtherState_E
{
    None,
    // New
    New,
    // Recommend
    Recommend,
    // EventRecommend
    EventOnly,
    // 접속 불가
    JoinBan,
    // 지난 서버
    End,
}

/// <summary>
/// Numbering starts at 1, so default(ServerState_E) is 0 and matches no member. End = 6 lies above
/// Max = 5, so Max is not an upper bound here.
/// </summary>
public enum ServerState_E
{
    Check = 1,  // Old 9부터 사용하지만, 확인 중 이라는 명목으로 제일 상위에 씀
    Cool = 2, // Old Busy
    Normal = 3, // Old Open
    Busy = 4,   // Old Crowd
    Max = 5,
    End = 6,
}

public enum ShopType
{
    Summon,
    Gold,
    Shoes,
    Gem,
    Package,
    Trophy,
    Friend,
}

public enum SoulStonePopup_E
{
    SoulStoneInvenPopup,
    EquipSoulStonePopup,
}

public enum SoulStoneSet_E
{
	Spirit,        
    Ice,
    Fire,			
    Lightning,	    
    Soil,		    
    Metal,	 	    
    Wind,		  	
    Dark,
    Light,          
    /// <summary>
    /// Max = 9, the number of soul stone sets before it.
    /// </summary>
    Max			        
};

public enum StageCellState_E
{
    Flag,
    Special,
    Lock,
}

/// <summary>
/// Starts at 1, so a zero value, including the default, matches neither type.
/// </summary>
public enum StageCellType_E
{
    // 플래그 타입
    Normal = 1,

    // 특수 타입
    Special,
}

public enum StageClearType_E
{
    None = 0,
    Normal = 1,
    Perfect = 2,
}

public enum StageLevel_E
{
    Normal,
    Hard,
    Hell,

}

public enum Stage_E
{
    Beach_1,
    Beach_2,
    CurseForest_1,
    CurseForest_2,
    Desert_1,
    Forest_1,
    Volcano_1,
    Volcano_2,
    Wilderness_1,
    Jungle_1,
    Jungle_2,
    Jungle_3,
    Jungle_4,
    /// <summary>
    /// Max = 13, the number of stages before it.
    /// </summary>
    Max,
}

/// <summary>
/// On = 0, so an unset SwitchState_E reads as On.
/// </summary>
public enum SwitchState_E : int
{
    On,
    Off,
}

public enum TermsNotSatisfyKind_E
{
    None,

    // 뽑기 : 젬
    Gem,

    // 소모품 : 제니
    Shoes,

    // 골드
    Gold,

    // 소울스톤의 그릇 부족
    SoulStoneInven,

}

public enum TrainingState_E
{
    // 수련 기회가 남았을 때
    HavePoint,
    // 수련 기회가 없을 떄
    NoPoint,
    // 모험 힘내기 하기(가능한 상태, 아직 누르지 않은 상태)
    DoTraining,
    // 모험 힘내기 중(버프 받는 중)
    NowTraining,
    // 생산 완료
    ProductionComplete,
}

public enum TutorialRewardKind_E
{
    LevelUp = 0,
    Tranning,
    Port,
    MagicSociey,
    SoulStone,
}

public enum UIAnimationState_E
{
    None,
    Loop,
    PingPong,
    OneShot,
    /// <summary>
    /// Max = 4 counts None among the states.
    /// </summary>
    Max,
}

public enum UniWebViewOrientation
{
    Portrait,
    LandScape
}

public enum UniWebViewTransitionEdge
{
    None = 0,
    Top,
    Left,
    Bottom,
    Right
}

/// <summary>
/// registered = 1 and unregistered = 2, so the default 0 names neither state.
/// </summary>
public enum UserInfoState
{
	registered   = 1,
	unregistered = 2,
};

public enum UserInfoSubMenuState_E
{
    None,
    Icon,
    Protrait,
    Frame,
    Title,
}

public enum ViewType_e
{
	Avatar = 0,
    Hero,
    /// <summary>
    /// Max = 2, the number of view types.
    /// </summary>
    Max,
};

public enum WizardTowerSubMenu_E
{
    // 소울스톤 그릇
    Absorption,
    // 소울스톤 옵션석
    OptionStoneUpgrade,
}

public enum eAbilityType
{
    None,
    HitPoint,
    AttackDamage,
    AbilityPower,
    Armor,
    Resistance,
    CriticalChance,
    CriticalDamage,
    ArmorPenetration,
    ResistReduction,
    HPRecovery,
    MPRecovery,
    HPSteal,
    HPGrow,
    Dodge,
    Hit,

    Null = None,
    NONE = None,
}

public enum eAdventureClear
{
    None,
    NotClear,
    NotOpen,
    NotReqLv,
    AlreadyClear,

    /// <summary>
    /// Second names for None, the result GetAdventureClear gives when nothing blocks the stage:
    /// the callers compare with these to see that a stage can be entered.
    /// </summary>
    Clear = None,
    Perfect = None,
    Lock = None,
}

public enum eBattlePosition
{
    None,
    Front,
    Center,
    Rear,
    Free,
}

public enum eBattleType
{
    None,
    Short,
    Long,
}

/// <summary>
/// No None member, so default(eBuffKindType) and any zero value read as ATTACKSPEED. Values are
/// implicit from 0, so inserting or reordering a kind shifts every later value.
/// </summary>
public enum eBuffKindType
{
    ATTACKSPEED,
    ATTACK,
    ARMOR,
    DEVILARMOR,
    ONLYCRITICALATTACK,
    RESISTANCE,
    HEAL,
    SILENCE,
    DAMAGE,
    SHIELD,
    WEAKCRITICAL,
    SOULGET,
    CHANGE,
    ABILITY,
    ARMORRESIST,
    ATTACKABILITYATTACKSPEED,
    PERIELSHIELD,
    REVIVAL,
    ARMORPENETRATION,
    HIT,
    HEAVENLYPROECT,
    ATTACKATTACKSPEED,
    PHYSICALDAMAGEACC,
    ABILITYDAMAGEACC,
    SPIRITDAMAGE,
    DAMAGESHIELD,
    BEASTRESISTANCE,
    LONGARMOR,
    CONTROLRESIST,
    ALLDAMAGE,
    CONTINUEDAMAGEDEC,
    CONTINUEDAMAGEINC,
    HEALDISTURB,
    STANDPOSITION,
    ADVMANA_RESSILENCE_RESDEFEASANCE,
    WARDRUMBUFF,
    BOUNCINGHEART,
    PHYSICALDAMAGE,
    ABILITYDAMAGE,
    ATTACKABILITY,
    HIDE,
    ADVMANA,
    ATTACKARMOR,
    RESISTANCERESISTLEVEL,
    CAPTIVATE,
    DAMAGEREFLECTION,
    CURSE,
    STIGMA,
    GHOSTCAPE,
    ATTACKSPEEDFIX,
    SHIELDROB,
    GHOSTSWORD,
    PHYSICALBLOCK,
    CRITICALCHANCE,
    EVADEDOTDAMAGE,
    SHORTDAMAGEPER,
    LONGDAMAGEPER,
}

public enum eBuffLevelType
{
    None,
    Extinction,
    Stun,
    ArmorDec,
    AttackDec,
    Paralysis,
    Restriction,
    Silence,
    ManaDec,
    Defeasance,
    Sleep,
    Weak,
    NowKill,
    ShieldBreak,
    Tornado,
    HealDisturb,
    Wind,
    Freezing,
    Bleeding,
    Push,
    Shock,
    DispellBuff,
    Mark,
    Trap,
    ManaSteal,
    VineRestriction,
    Deportation,
    Captivate,
    Curse,
    Stigma,
    GoodClear,
    Snatch,
}

public enum eBuffType
{
    None,
    Party,
    Control,
    ManaControl,
    Good,
    Bad,
    Survival,
    Continue,
    Region,
    Summon,
    Clear,
    Shield,
    Change,
    Move,
    Mark,
    HpSteal,
    Energy,
    Heal,
    Silence,
    Defeasance,
    Deportation,
    Captivate,
    Dedication,
}

/// <summary>
/// TestPC, TestMobile and QA are negative. Publish = 0 is the default and Live = 1.
/// </summary>
public enum eBuildType
{
    TestPC = -99,
    TestMobile = -88,
    QA = -1,
    Publish = 0,
    Live = 1,
    Review = 2,

    /// <summary>
    /// Bounds the builds are compared with: builds below STAFF (Publish) are the test builds,
    /// those below Real (Live) have not gone live, and every build is below Zone.
    /// </summary>
    STAFF = Publish,
    Real = Live,
    Zone = 3,
}

public enum eBulletBoundType
{
    // 원
    BoundCircle,
    // 사각
    BoundRect,
}

public enum eBulletInitPositionType
{
    //CharacterBase 캐릭터 기본 위치
    //WorldBase 월드 기본위치
    //NOT  널(대상이 사라짐)
    ChracterBase,
    WorldBase,
    NOT,
    CharBase = ChracterBase,
}
