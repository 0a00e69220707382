/// <summary>
/// 튜토리얼에서 누를 수 있는 버튼 
/// </summary>
public enum eTutorialBtn
{
    /// <summary>
    /// None is 0 and means no button; every other value is implicit, so inserting a member
    /// renumbers all the buttons after it.
    /// </summary>
    None,
    Summon,                         //소환버튼
    Back,                           //뒤로가기버튼
    ShopMenu,                       
    HeroMenu,
    DohaHeroSelect,
    DohaHeroWakeUp,
    AdventureMenu,
    WorldMap,
    Stage1Click,
    RolandHeroSlotClick,
    RolandBattleHeroSelect,
    AutoMatchClick,                 //자동 맞추기
    ChangeClick,
    BattleStart,                    //전투 시작
    Main,
    AchievementMenu,
    AchievementTake,               
    AchievementPopupCloseBtn,
    SideMenuBtn,
    RolandHeroSelect,

    //장비 강화 관련
    Equip1Select,
    /// <summary>
    /// Declaration order is the only grouping here: equipment, stage and skill buttons are mixed,
    /// so there is no fixed range per screen.
    /// </summary>
    EquipReinforcementBtn,
    EquipReinforcementPopupClose,
    EquipPopupUpgradeBtn,
    HeroListEquip1Select,
    Equip2Select,
    ReinforcementMaterial1Select,
    StageRight1Select,
    CamiHeroSlotClick,
    CamiBattleHeroSelect,
    Stage2Click,
    EquipUpgradePopupClose,
    Equip3Select,
    RolandPopupUpgradeBtn,
    SkillTabClick,
    HeroListEquip2Select,
    HeroListEquip3Select,
    RolandUpgradePopupClose,
    ChangeNetworkClick,
    RolandUpgradeBtn,
    EquipUpgradeBtn,
    /// <summary>
    /// RolandHeroSelect2 (42) is a separate value from RolandHeroSelect (20).
    /// </summary>
    RolandHeroSelect2,
    TrainingClick,              // 수련 메뉴 버튼
    TrainingSlotClick,          // 수련 슬롯 클릭
    TrainingHeroClick,          // 수련 영웅 클릭
    TrainingHeroPopupClose,     // 수련 영웅 팝업 닫기
    TutoRewardPopupClose,       // 튜토리얼 보상 팝업 닫기
    FoodClick,                  // 식사 메뉴로
    FriendRecruitmentClick,     // 우정 모집
    TrainingPlusBtnClick,       // 수련 늘리기 버튼
    TrainingStartClick,         // 수련 시작 버튼
    TownSlotClick,              // 마을 첫번째 슬롯
    TownHeroClick,              // 영웅 리스트 첫번째 영웅 클릭
    TownDispatchClick,          // 첫번째 영웅 파견 팝업 창에서 보내기
    PortExchangeClick,          // 교역로 교역 메뉴 클릭
    PortItemClick,              // 팔 아이템 클릭
    PortPlusClick,              // 수량 플러스 버튼 클릭
    PortPlusPopupCloseClick,    // 파는 수량 확인 팝업 닫기
    PortExchangeEndClick,       // 확인 버튼 클릭
    PortExchangePopupClose,     // 파는 곳 팝업 창 닫기
    PortSlotClick,              // 교역 슬롯 클릭
    PortBuyPopupCloseClick,     // 사는 수량 확인 팝업 닫기
    PortBuyResultCloseClick,    // 확인 버튼 팝업 닫기
    MagicSlotClick,             // 마법 학원 슬롯 클릭
    MagicProductClick,          // 마법 결정체 1번 클릭 팝업 창
    MineStartClick,             // 광산 시작 버튼 클릭
    /// <summary>
    /// MineSlot1Click to MineSlot5Click are 67 to 71, so slot n is MineSlot1Click + (n - 1).
    /// </summary>
    MineSlot1Click,             // 광산 슬롯 1 클릭 -> 세팅 팝업
    MineSlot2Click,             // 광산 슬롯 2 클릭 -> 세팅 팝업
    MineSlot3Click,             // 광산 슬롯 3 클릭 -> 세팅 팝업
    MineSlot4Click,             // 광산 슬롯 4 클릭 -> 세팅 팝업
    MineSlot5Click,             // 광산 슬롯 5 클릭 -> 세팅 팝업
    FusionAddClick,             // 융합 부스트 첨가 클릭 버튼
    FusionAddPopupSlot1Click,   // 융합 슬롯 (재료)
    FusionAddPopupSlot2Click,   // 융합 슬롯 (사용 아이템)
    FusionAddPopupSlot3Click,   // 융합 슬롯 (소모 골드)
    FusionPopupAddClick,        // 융합 확인 버튼 클릭
    FusionExchangeClick,        // 영웅 배출하기 버튼 클릭
    FusionExchangePopupClick,   // 영웅 배출 세팅 팝업의 확인
    FusionExtractionClick,      // 힘 추출하기 버튼 클릭
    /// <summary>
    /// FusionExtractionPopupClick is last at 80; add new buttons after it.
    /// </summary>
    FusionExtractionPopupClick, // 힘 추출하기 세팅 팝업의 확인
}
