/// <summary>
/// Each result code is stored in one signed byte, so every value must lie between -128 and 127, and
/// the compiler rejects anything outside that range. Numbers are set explicitly and leave gaps (84
/// to 88, 90 to 92, 106 to 108; eFAILED, eResultCode and e_Mine_Error use some of them), so a
/// code cannot be found by counting members or by looping over a range. Casting an unlisted byte
/// still gives an ErrorCode, just one with no name. The purchase codes are grouped together at 93
/// to 99. NotEnoughStone and SoulStoneInvenFull are second names for NotEnoughBlackStone and
/// SoulStoneInventoryIsFull.
/// </summary>
public enum ErrorCode : sbyte
{
    /// <summary>
    /// Ok must stay 0 because it is default(ErrorCode), so a result field that was never set
    /// already reads as success.
    /// </summary>
    Ok = 0 // 통신 성공
    , NotAuthorized = 1 // Kakao 인증 실패 
    , IdisEmpty = 2 // Action 수행 결과 Empty . 

    , NotEnoughReward = 3 // 보상재화 부족.
    , NotEnoughRune = 4 // Not Enough Rune.
    , MaxHeroStamp = 5 // Max Hero Stamp
    , MaxHeroUpgrade = 6 // Max Hero Upgrade.
    , NotHeroUpgrade = 7 // 영웅이 보유하고 있는 특전재화를 다 사용함. 
    , NotEnoughGold = 8 // 골드 부족.
    , NotEnoughGem = 9 // 보석 부족.
    , NotEnoughBlackStone = 10 // 흑요석 부족.
    , NotEnoughSkillGem = 11 // 스킬 Cost 부족.
    , NotEnoughSoulStone = 12 // 소울스톤 부족.
    , NoStageInfo = 13 // Stage Info 정보 없음.
    , NoHeroInfo = 14 // Hero Info 정보 없음.
    , MaxHeroGrade = 15 // 영웅 최대 각성에 도달함.
    , HaveHeroInfo = 16 // 소유하고 있는 영웅
    , NotEnoughCount = 17 // 던젼 입장 기회 부족.
    , NotEnoughTime = 18 // 능력치 상승 기본 시간 부족.
    , NotEnoughFood = 19 // 식량 부족.
    , NotEnoughRepeatCount = 20 // 무한던전 남은 회차 부족.
    , NotEnoughAbyssInitTicket = 21 // 어비스 진입 가능횟수 부족.
    , NotEnoughWork = 22 // 능력치 상승 기본 시간 부족.
    , AlreadyExistName = 23 // 닉네임이 이미 존재함
    , PlayerNameLength = 24 // 닉네임의 길이가 짧거나 김.
    , PlayerNameInvalid = 25 // 유효직지 않은 닉네임.
    , PlayerNameSlang = 26 // 비속어가 포함된 닉네임.
    , NoTargetEquipItem = 27 // Equip 대상 없음.
    , NoMaterial = 28 // 합성해야 할 재료가 없음.
    , NoGradeUp = 29 // 재료를 사용한 Grade Up 할 수 없음.
    , NoStageEnter = 30 // 스테이지 진입 불가.
    , IsLowGrade = 31 // 대상 아이템의 등급 초가 잘못되었음.
    , SellFail = 32 // 장비 판매 실패.
    , NoAdvanceMapInfo = 33 // 특수 미션 정보 없음.
    , ExceedHaveGem = 34 // 보석 재화의 보유한도 초과.
    , ExceedHaveGold = 35 // 골드 재화의 보유한도 초과.
    , ExceedHaveBlackStone = 36 // 흑요석 재화의 보유한도 초과.
    , NotEnoughHeroGrade = 37 // 보유영웅 각성치가 낮음.
    , SkillLevelUpFail = 38 // 스킬 레벨업 실패.
    , NotMatchStageInfo = 39 // 스테이지 정보가 서로 일치하지 않음.
    , ItemComposeFail = 40 // 합성할 재료가 없음.
    , NoMaxUpgrade = 41 // 최대 강화 단계에 도달할 수 없음.
    , UpgradeFail = 42 // 강화 실패.
    , GradeUpFail = 43 // 각성 실패.
    , NoTarget = 44 // 대상 없음.
    , IsLowLevel = 45 // 소비 아이템의 Level이 Target의 Slevel 보다 낮음.
    , MaterialError = 46 // 지정한 소비대상이 올바르지 않음.
    , TargetError = 47 // 지정한 Target이 올바르지 않음.
    , ReincarnationFail = 48 // 성혼하기 실패..
    , NowMaxSoulstone = 49 // SoulstoneContainter에 1개의 Soulstone만이 장착 되고, Id가 NowMaxSoulstoneSID 일 경우.
    , MaxGem = 50 // 최대 보석재화 보유.
    , MaxGold = 51 // 최대 골드재화 보유.
    , MaxBlackStone = 52 // 최대 흑요석 재화 보유.
    , TrainingFail = 53 // 영웅 수련실패.
    , MaxSoldierInven = 54 // 최대 SoldierInven 보유.
    , EquipFail = 55 // 장비 착용 실패.
    , AchievementFail = 56 // 업적 달성 실패.
    , AchievementFinish = 57 // 업적 달성 완료.
    , NullParty = 58 // 파티 구성이 잘못되었음.
    , CoinExchangeFail = 59 // 코인 교환 실패.
    , NotEnoughLordLevel = 60 // Lord레벨 부족.
    , NotEnoughFriendShip = 61 // 친밀도가 부족함.
    , NotProduction = 62 // 의뢰나 조사가 없음.
    , PlayProduction = 63 // 의뢰나 조사가 아직 진행중임.
    , RewardProduction = 64 // 진행하지 않은 의뢰나 조사임.
    , NoHaveInvenItem = 65 // 보유하지 않은 장비 아이템임.
    , NoEnoughPoint = 66 // 아레나 포인트가 0임(PvP 종료 패킷에서 받아옴).
    , NoEnoughItemCount = 67 // 개수가 0인 장비아이템임.
    , LockOpenFail = 68 // 아이템 잠금을 여는데 실패함.
    , OverCount = 69 // 아이템 로테이션 10개 초과
    , SoulStoneInventoryIsFull = 70 // 소울스톤 인벤토리 가득 참.
    , OverChallengeCount = 71 // 도전 횟수 초과.
    , NotEnoughLevel = 72 // 레벨 부족.
    , AddScheduledCondition = 73 // 시즌 입장 조건 불충분.
    , HasMaxHero = 74 // 영웅 보유 한도.
    , NotEnoughTreasureCnt = 75 // 보물 횟수 부족.
    , NotEnoughChallengeCnt = 76 // 도전 기회 부족.
    , GoldenIslandRefresh = 77 // 황금섬 일일 갱신.
    , TutorialData = 78 // 튜토리얼 정보 오류.
    , InvalidPlayState = 79 // 잘못된 플레이 상태.
    , erroe_busyAchithemt = 80 // 업적 처리 중.
    , erroe_lackachithemt = 81 // 업적 조건 부족.
    , SRVE_NOT_ENOUGH_GOLD = 82 // 골드 부족 (우정 상점).
    , PSO_NOT_ENOUGH_CASH = 83 // 우정 포인트 부족.
    , NotEnoughStone = NotEnoughBlackStone
    , SoulStoneInvenFull = SoulStoneInventoryIsFull

    , NoChanged = 89

    , PurchaseFail = 93
    , PurchaseDuplicate = 94
    , PurchaseServerMismatch = 95
    , PurchasePayloadInvalid = 96
    , PurchaseValidationFail = 97
    , PurchaseConnectionFail = 98
    , PurchaseCancel = 99

    , NeedRestart = 100 // 결과 오류. 애플리케잇션 종료후 다시 실행해야 함. 
    , NotExist = 101 // 값이 업슴 
    , DBError = 102 // 작업중 DB오류 발생. 
    , AlreadyExist = 103 // 이미 정보가 존재함.
    , InitRestart = 104 // ## 클라이언트는 이값을 받으면 처음화면으로 돌아가야 함.
    , NotExistFirst = 105 // ## 로그인 이후 기본 행동 인데, 결과가 없을 때.

    , KickedAll = 109 // 해당서버의 모든 유저 강제 퇴장
    , Kicked = 110 // 강제 퇴장
    , SwitchAccountFail = 111 // 계정 전환 실패
    , SwitchAccountAlreadyExist = 112 // 연동하려는 계정 및 게스트 계정 해당 서버에 이미 캐릭터가 있을 경우.
    , Blocked = 113
    , CantCreate = 114
};
