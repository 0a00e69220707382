/*
 * Holds one player's lord profile and balances: currencies, regenerating resources, ticket and
 * shop counters, inventories, tutorial flags and attendance state. BlackStone and SkillGem are not
 * advanced by a timer. Each Has, Use and Add path, and level-up, first calls a Refresh method that
 * converts the UTC ticks elapsed since the stored regen tick into whole 300-second units, so
 * balances are brought up to date only when they are read through those methods. Gem is a view
 * over GemCash plus GemFree, and spending draws from cash first. The Sync methods copy identity
 * fields into friend, gift, arena and guild records and report whether anything differed, using
 * ObjectArrayParam to carry the extra moreInfo values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Util;
using ArenaSystem;
using FriendSystem;
using GuildSystem;
using Common.Database.Vo;

#region SelectiveCompile

using Locus.NetMessage;

#endregion


/// <summary>
/// Implements the arena, friend and guild user interfaces, so those systems can read the id, level
/// and language and receive synced copies of the lord's public fields.
/// </summary>
public class LordInfo : BaseDBInfo, IArenaUser, IUser, IFriendUser, IGuildUser
{
    #region Member Property

    [LidParam]
    public virtual Int64        Id                      { set; get; }               // DB와 연관

    public virtual String       GName                   { set; get; }

    /// <summary>
    /// Both the write and the read go through CheckDate on the public _CreateDate property. Code
    /// that assigns _CreateDate directly skips the check on write but still gets it on read.
    /// </summary>
    [LidParam]
    public virtual DateTime     CreateDate              { set { _CreateDate = value.CheckDate(); } get { return _CreateDate.CheckDate(); } }        // DB와 연관

    public virtual DateTime     _CreateDate             { set; get; }

    /// <summary>
    /// Same CheckDate wrapping as CreateDate. The value is compared and copied by the friend and
    /// guild sync methods.
    /// </summary>
    [LidParam]
    public virtual DateTime     ConTime                 { set { _ConTime = value.CheckDate(); } get { return _ConTime.CheckDate(); } }

    public virtual DateTime     _ConTime                { set; get; }

    [LidParam]
    public virtual String       PlayerName              { set; get; }               // DB와 연관

    [LidParam]
    public virtual Int32        LordLevel               { set; get; }               // DB와 연관

    [LidParam]
    public virtual Int32        LordExp                 { set; get; }               // DB와 연관

    [LidParam]
    public virtual Int32        LordFame                { set; get; }               // DB와 연관

    [LidParam]
    public virtual Int32        Gold                    { set; get; }               // DB와 연관

    [LidParam]
    public virtual Int32        BlackStone              { set; get; }               // DB와 연관;

    /// <summary>
    /// Defaults to 40 in the parameterless constructor. The full constructor and every level-up
    /// replace it with the entry for LordLevel from the level table at key 3. Regeneration stops
    /// adding once BlackStone reaches it.
    /// </summary>
    [LidParam]
    public virtual Int32        MaxBlackStone           { set; get; }               // DB와 연관;   레벨에 따른 것

    /// <summary>
    /// Setting Gem puts the whole difference from the current total into GemFree and leaves GemCash
    /// untouched. Example: with cash 10 and free 5, setting Gem to 20 gives a difference of 5, so
    /// free becomes 10 and the total reads 20.
    /// </summary>
    [LidParam]
    public virtual Int32        Gem                     { set { Int32 beforeDiff = value - (GemCash + GemFree); GemFree += beforeDiff; } get { return GemCash + GemFree; } }               

    /// <summary>
    /// Paid gems. Only AddGemCash raises this value, and AddGem spends from it before GemFree.
    /// </summary>
    public virtual Int32        GemCash                 { set; get; }

    public virtual Int32        GemFree                 { set; get; }

    [LidParam]
    public virtual Int32        SkillGem                { set; get; }               // DB와 연관

    /// <summary>
    /// Set to 20 in the constructor and never changed by this class. SkillGem regeneration stops at
    /// this value.
    /// </summary>
    [LidParam]
    public virtual Int32        MaxSkillGem             { set; get; }               // DB와 연관;   레벨에 따른 것

    [LidParam]
    public virtual Int32        FriendShip              { set; get; }               // DB와 연관
    
    [LidParam]
    public virtual Int32        LordIcon                { set; get; }               // 로드 아이콘

    [LidParam]
    public virtual Int32        CoinExchangeCnt         { set; get; }               // 골드 교환 횟수

    [LidParam]
    public virtual Int32        BlackStoneExchangeCnt   { set; get; }               // 소울 교환 횟수

    [LidParam]
    public virtual Int32        SkillGemExchangeCnt     { set; get; }               // 소울블럭 교환 횟수

    [LidParam]
    public virtual Int32        AutoBattleTicket        { set; get; }               // 자동전투권

    [LidParam]
    public virtual Int32        HeroStoryTicket         { set; get; }               // 영웅스토리 입장권

    [LidParam]
    public virtual Int32        HeroStoryPage           { set; get; }               // 영웅스토리 진행 페이지

    [LidParam]
    public virtual Byte         HeroStorySubPage        { set; get; }               // 영웅스토리 진행 서브페이지

    [LidParam]
    public virtual Byte         AbyssTicket             { set; get; }               // 어비스 입장권                        // 자동 전투는 소모하는 값들이 동일하여 하나로 두고 차감하는 값만 다름

    [LidParam]
    public virtual Byte         AdventureHeroStep       { set; get; }               // 어드벤쳐 영웅돌기 단계
    [LidParam]
    public virtual Int64        AdventureCrownRewardRecv1 { set; get; }             // 어드벤쳐 왕관보상 수령 비트값
    [LidParam]
    public virtual Int64        AdventureCrownRewardRecv2 { set; get; }             // 어드벤쳐 왕관보상 수령 비트값
    [LidParam]
    public virtual Int64        AdventureCrownRewardRecv3 { set; get; }             // 어드벤쳐 왕관보상 수령 비트값
    [LidParam]
    public virtual Int32        AdventureActCrownRewardRecv1 { set; get; }          // 어드벤쳐 막별 왕관보상 수령 비트값
    [LidParam]
    public virtual Int32        AdventureActCrownRewardRecv2 { set; get; }          // 어드벤쳐 막별 왕관보상 수령 비트값
    [LidParam]
    public virtual Int32        AdventureActCrownRewardRecv3 { set; get; }          // 어드벤쳐 막별 왕관보상 수령 비트값

    [LidParam]
    public virtual Byte         ArenaResetCnt           { set; get; }               // 아레나 초기화 카운트

    [LidParam]
    public virtual Byte         HeroStoryResetCnt       { set; get; }               // 영웅스토리 초기화 카운트

    /// <summary>
    /// Seconds already used up inside the current 300-second interval, as left by the last refresh.
    /// It is reset to 0 whenever the regen clock restarts.
    /// </summary>
    [LidParam]
    public virtual Single       BlackStoneTimePassed         { set; get; }               // 소울 가산에 사용되는 레이

    [LidParam]
    public virtual Single       SkillGemTimePassed      { set; get; }               // 소울블럭 가산에 사용되는 레이

    /// <summary>
    /// UTC tick from which the next unit is counted. Refresh moves it forward only by whole
    /// intervals, so partial progress survives between calls.
    /// </summary>
    public virtual Int64        BlackStoneRegenTick     { set; get; }               // 소울 가산에 사용되는 틱값

    public virtual Int64        SkillGemRegenTick       { set; get; }               // 소울블럭 가산에 사용되는 틱값

    [LidParam]
    public virtual Int32        RewardCnt               { set; get; }               // 우편 Reward 수
    [LidParam]
    public virtual List<SvrRewardItem> RewardItem       { set; get; }               // 우편 Reward

    [LidParam]
    public virtual List<SvrRewardItem> AddRewardItem    { set; get; }               // 클라로 결과를 보내야하는 인벤토리 추가이벤트

    [LidParam]
    public virtual Dictionary<Byte, DicParty>       partyInven          { set; get; }               // 파티 인벤토리
    [LidParam]
    public virtual Dictionary<Int32, SvrItemInven>  itemInven           { set; get; }               // 아이템 인덱스, 아이템 정보(박스)
    [LidParam]
    public virtual Dictionary<Int16, DicEquiped>    equipedInven        { set; get; }               // 장착 정보 (장비)
    [LidParam]
    public virtual Dictionary<Int16, DicEquiped>    equipedMonster      { set; get; }               // 장착 정보 (허수아비 몬스터)

    [LidParam]
    public virtual Single       SummonBuyTime1          { set; get; }               // 영웅 뽑기 다이아로 구매한 시간
    [LidParam]
    public virtual Single       SummonBuyTime5          { set; get; }               // 영웅 뽑기 다이아로 구매한 시간
    [LidParam]
    public virtual Byte         SummonBuyCount5         { set; get; }               // 5박스 구매가능 갯수

    [LidParam]
    public virtual Byte         GoldBuyCount5           { set; get; }               // 골드 5박스 구매가능 갯수
    [LidParam]
    public virtual Byte         ShoesBuyCount5          { set; get; }               // 소울 5박스 구매가능 갯수

    [LidParam]
    public virtual Single       GoldBuyTime             { set; get; }               // 골드 1박스(하루 무료 3회) 구매한 시간
    [LidParam]
    public virtual Single       ShoesBuyTime            { set; get; }               // 소울 1박스(하루 무료 1회) 구매한 시간

    [LidParam]
    public virtual Int32        GemBagCount             { set; get; }               // 젬 1박스(2x) 구매한 횟수

    [LidParam]
    public virtual Int64        Tuto                    { set; get; }               // 튜토리얼 진행여부

    [LidParam]
    public virtual Int32        AbyssTuto               { set; get; }               // 심연 스텝 튜토리얼 진행여부

    [LidParam]
    public virtual Int32        HeroStoryTuto           { set; get; }               // 영웅스토리 스텝 튜토리얼 진행여부

    [LidParam]
    public virtual Boolean      AttendReward            { set; get; }               // 출석체크 보상 획득여부
                                                                      
    [LidParam]                                                        
    public virtual Byte         AttendCount             { set; get; }               // 출석체크 횟수
                                                                        // 출석체크 보상 테이블을 찾을때 필요한 값
    [LidParam]                                                        
    public virtual Byte         AttendMonth             { set; get; }               // 출석체크 월
                                                                
    [LidParam]                                                        
    public virtual bool         Cumulative             { set; get; }               // 누적 출석인가?
                                                                
    [LidParam]                                                        
    public virtual Int32        CumulativeCount         { set; get; }               // 누적 출석 체크 횟수
                                                                

    [LidParam]
    public virtual Int32        AchievementScore        { set; get; }               // 업적 점수

    [LidParam]
    public virtual Boolean      NewLord                 { set; get; }               // 신규 로드인가?

    // Shop
    [LidParam]
    public virtual List<Int32>  ShopMainHero { set; get; }                        // 상점 3번 슬롯 영웅
                        
    [LidParam]          
    public virtual SvrPackageShop PackageShop { set; get; }                       // 패키지 

    [LidParam]
    public virtual Int32        GemFirstBuy             { set; get; }               // 첫구매상품 잠금 해제

    [LidParam]
    public virtual Byte         TrophyShopItem1Count    { set; get; }               // 480트로피 우정포인트 

    [LidParam]
    public virtual Single       TrophyBuyTime3          { set; get; }               // 750트로피 보석상자

    [LidParam]
    public virtual Single       TrophyBuyTime4          { set; get; }               // 480트로피 소울

    [LidParam]
    public virtual Int32        TrophyShoesBagCount     { set; get; }               // 480트로피 소울 4회 제한

    [LidParam]
    public virtual Int32        TrophyShopFirstBuy      { set; get; }               // 트로피 첫구매상품 잠금 해제

    [LidParam]
    public virtual Single       TrophyBuyTime5          { set; get; }               // 480 트로피 소울블록


    public virtual bool bNotifyGive {
        get;
        set;
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Creates empty collections so callers can add entries without null checks. It sets the
    /// default caps to 40 and 20 and the exchange counters to 10, 10 and 0, and gives one HeroStory
    /// ticket.
    /// </summary>
    public LordInfo() : base()
    {
        this.RewardItem		= new List<SvrRewardItem>();
        AddRewardItem       = new List<SvrRewardItem>();

        itemInven           = new Dictionary<Int32, SvrItemInven>();
        equipedInven        = new Dictionary<Int16, DicEquiped>();
        equipedMonster      = new Dictionary<Int16, DicEquiped>();
        partyInven          = new Dictionary<Byte, DicParty>();

        // 최대치
        MaxBlackStone = 40;
        MaxSkillGem = 20;


        // Zero elapsed time, together with regen ticks taken from the current UTC time, means the
        // first refresh counts only time after construction.
        BlackStoneTimePassed = 0.0f;
        SkillGemTimePassed = 0.0f;

        // 시간
        BlackStoneRegenTick = DateTime.UtcNow.Ticks;
        SkillGemRegenTick = DateTime.UtcNow.Ticks;

        CreateDate = DateTime.UtcNow;
        ConTime = DateTime.UtcNow;

        CoinExchangeCnt = 10;
        BlackStoneExchangeCnt = 10;
        SkillGemExchangeCnt = 0;

        AutoBattleTicket = 0;

        AbyssTicket = 0;

        ArenaResetCnt = 0;
        HeroStoryResetCnt = 0;

        SummonBuyTime1 = 0.0f;
        SummonBuyTime5 = 0.0f;
        SummonBuyCount5 = 0;

        GoldBuyTime = 0.0f;
        GoldBuyCount5 = 0;
        ShoesBuyTime = 0.0f;
        ShoesBuyCount5 = 0;

        HeroStoryTicket = 1;
        HeroStoryPage = 0;
        HeroStorySubPage = 0;

        GemBagCount = 0;
        Tuto = 0L;
        AbyssTuto = 0;
        HeroStoryTuto = 0;

        // 출첵
        AttendReward = false;
        AttendCount = 0;
        AttendMonth = 0;

        // A new lord starts on cumulative attendance with the first day already counted.
        Cumulative = true;
        CumulativeCount = 1;

        AchievementScore = 0;

        NewLord = true;

        GName = String.Empty;

        ShopMainHero = new List<Int32>();

        PackageShop = new SvrPackageShop();
        GemFirstBuy = 0;

        TrophyShopItem1Count = 0;
        TrophyBuyTime3 = 0.0f;
        TrophyBuyTime4 = 0.0f;
        TrophyShoesBagCount = 0;
        TrophyShopFirstBuy = 0;
        TrophyBuyTime5 = 0.0f;

        AdventureHeroStep = 0;
        AdventureCrownRewardRecv1 = 0;
        AdventureCrownRewardRecv2 = 0;
        AdventureCrownRewardRecv3 = 0;
        AdventureActCrownRewardRecv1 = 0;
        AdventureActCrownRewardRecv2 = 0;
        AdventureActCrownRewardRecv3 = 0;

        bNotifyGive = true;
    }

    /// <summary>
    /// Chains to the parameterless constructor for defaults, then overwrites the given fields. The
    /// parameters shadow the property names, which is why each assignment uses this. MaxSkillGem
    /// stays at its default of 20.
    /// </summary>
    public LordInfo(Int64 id, String newPlayerName, Int32 LordLevel, Int32 LordExp, Int32 LordFame, Int32 Gold, Int32 BlackStone, Int32 Gem, Int32 FriendShip, Int32 SkillGem, Int32 LordIcon, Int64 Tuto) : this()
    {
        this.Id                 = id;
        this.PlayerName         = newPlayerName;
        this.LordLevel          = LordLevel;
        this.LordExp            = LordExp;
        this.LordFame           = LordFame;
        this.Gold               = Gold;
        this.BlackStone         = BlackStone;
        // Indexes the key-3 level table by the supplied level, so LordLevel must be a valid index
        // into that table or the lookup throws.
        this.MaxBlackStone      = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[3].level[LordLevel];
        // Goes through the Gem setter. Since GemCash is still 0 here, the whole amount lands in
        // GemFree.
        this.Gem                = Gem;
        this.FriendShip         = FriendShip;
        this.SkillGem           = SkillGem;
        this.LordIcon           = LordIcon;
        this.Tuto               = Tuto;

        bNotifyGive = true;
    }

    #endregion


    #region Interface

    public virtual Int64 GetUserIdForExternalSystem()
    {
        return Id;
    }

    public virtual Int32 GetLevelForExternalSystem()
    {
        return LordLevel;
    }

    /// <summary>
    /// Returns English regardless of anything stored; the class has no language field.
    /// </summary>
    public virtual eLanguage GetLanguageForExternalSystem()
    {
        return eLanguage.English;
    }

    /// <summary>
    /// Copies id, level, guild name, name, connect time and icon into the friend record. It returns
    /// true if any of them differed or if moreInfo had to be rebuilt. Fields are compared one by
    /// one, so the flag is true as soon as any single one differs.
    /// </summary>
    public virtual Boolean SyncMyInfoToFriend(FriendBase friend)
    {
        Boolean isChanged = false;

        if (friend.fId != this.Id)
        {
            friend.fId = this.Id;
            isChanged = true;
        }
        if (friend.level != this.LordLevel)
        {
            friend.level = this.LordLevel;
            isChanged = true;
        }
        // Normalises this lord's own null guild name to empty before comparing. This changes the
        // lord itself, and the friend record never receives null.
        if (this.GName == null)
        {
            this.GName = String.Empty;
        }
        if (friend.GName != this.GName)
        {
            friend.GName = this.GName;
            isChanged = true;
        }
        if (friend.fName != this.PlayerName)
        {
            friend.fName = this.PlayerName;
            isChanged = true;
        }
        if (friend.conTime != this.ConTime)
        {
            friend.conTime = this.ConTime;
            isChanged = true;
        }
        if (friend.LordIcon != this.LordIcon)
        {
            friend.LordIcon = this.LordIcon;
            isChanged = true;
        }

        // moreInfo is replaced on every call with a one-element array holding LordIcon. A change
        // is reported when the old value is missing or of the wrong length, or when its text
        // differs from the icon. The comparison uses ToString because the stored value is a boxed
        // object. A null first element is not reported as a change.
        Object[] obj = new Object[1];
        if (friend.moreInfo == null || friend.moreInfo.data == null || friend.moreInfo.data.Length != 1)
        {
            isChanged = true;
        }
        else if (friend.moreInfo.data[0] != null)
        {
            if (friend.moreInfo.data[0].ToString() != this.LordIcon.ToString())
            {
                isChanged = true;
            }

        }
        obj[0] = this.LordIcon;
        friend.moreInfo = new ObjectArrayParam(obj);


        return isChanged;
    }

    /// <summary>
    /// Overwrites id, name and moreInfo unconditionally and reports nothing. Here moreInfo carries
    /// LordFame rather than the icon.
    /// </summary>
    public virtual void SyncMyInfoToFriendGift(FriendGift friend)
    {
        friend.fId = this.Id;
        friend.fName = this.PlayerName;
        Object[] obj = new Object[1];
        obj[0] = this.LordFame;
        friend.moreInfo = new ObjectArrayParam(obj);
    }

    /// <summary>
    /// Pushes id, name, level and icon to the arena record. It returns true when at least one of
    /// them was different.
    /// </summary>
    public virtual Boolean SyncMyInfoToArena(ArenaSystem.Arena user)
    {
        Boolean isChanged = false;

        if (user.Id != this.Id)
        {
            user.Id = this.Id;
            isChanged = true;
        }
        if (user.PlayerName != this.PlayerName)
        {
            user.PlayerName = this.PlayerName;
            isChanged = true;
        }
        if (user.LordLevel != this.LordLevel)
        {
            user.LordLevel = this.LordLevel;
            isChanged = true;
        }
        if (user.LordIcon != this.LordIcon)
        {
            user.LordIcon = this.LordIcon;
            isChanged = true;
        }

        return isChanged;
    }

    /// <summary>
    /// Pulls the guild name one way, from the guild record into this lord. A null guild name counts
    /// as empty for the comparison. Example: a local empty name and a guild null name give no
    /// change and return false.
    /// </summary>
    public virtual Boolean SyncGuildInfoToMyInfo(GuildUserInfo user)
    {
        // 강제 싱크 단방향!!!
        String guildName = user.GName;
        if (guildName == null)
        {
            guildName = String.Empty;
        }
        if (this.GName != guildName)
        {
            this.GName = user.GName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Pulls the guild name first. That call's result is not counted in the returned flag. It then
    /// pushes id, name, level, icon and ConTime to the guild record and reports whether any of
    /// those five differed.
    /// </summary>
    public virtual Boolean SyncMyInfoToGuild(GuildUserInfo user)
    {
        Boolean isChanged = false;

        SyncGuildInfoToMyInfo(user);

        if (user.Id != this.Id)
        {
            user.Id = this.Id;
            isChanged = true;
        }
        if (user.PlayerName != this.PlayerName)
        {
            user.PlayerName = this.PlayerName;
            isChanged = true;
        }
        if (user.LordLevel != this.LordLevel)
        {
            user.LordLevel = this.LordLevel;
            isChanged = true;
        }
        if (user.LordIcon != this.LordIcon)
        {
            user.LordIcon = this.LordIcon;
            isChanged = true;
        }
        if (user.ConTime != this.ConTime)
        {
            user.ConTime = this.ConTime;
            isChanged = true;
        }

        return isChanged;
    }

    #endregion

    #region Method

    /// <summary>
    /// Logs the main balances. Gem prints the cash plus free sum.
    /// </summary>
    public virtual void printLordInfo()
    {
        DBG.Log(" --- LordInfo --- ");
        DBG.Log("ID : " + this.Id);
        DBG.Log("LordLevel : " + this.LordLevel);
        DBG.Log("LordExp : " + this.LordExp);
        DBG.Log("LordFame : " + this.LordFame);
        DBG.Log("Gold : " + this.Gold);
        DBG.Log("BlackStone : " + this.BlackStone);
        DBG.Log("Gem : " + this.Gem);
        DBG.Log("FriendShip : " + this.FriendShip);
        DBG.Log("SkillGem : " + this.SkillGem);
        DBG.Log("LordIcon : " + this.LordIcon);
    }

    /// <summary>
    /// Payload is the decimal text of Id.
    /// </summary>
    public virtual String GetPayload()
    {
        return String.Format("{0}", Id.ToString());
    }

    /// <summary>
    /// Adds experience and levels up repeatedly while the carried experience covers the next
    /// level's requirement. Each level-up subtracts that requirement, banks BlackStone
    /// regeneration, raises the cap and grants a BlackStone amount. Zero or negative input returns
    /// false without change. Example: level 5 with 90 exp, add 30 for 120; if entry 6 is 100 the
    /// lord becomes level 6 with 20, and if entry 7 is 150 the loop stops.
    /// </summary>
    public virtual Boolean AddLordExp(Int32 AddExp, out Int32 levelStep)
    {
        levelStep = 0;
        Boolean isLevelUp = false;

        Int32 iAddExp = AddExp;
        if (iAddExp <= 0)
        {
            return isLevelUp;
        }

        Int32 nextLevelExp = 0;

        this.LordExp += iAddExp;
        // The key-0 table is copied to a list on each call. Entry n is the experience needed to go
        // from level n-1 to level n, hence the LordLevel + 1 index.
        List<Int32> tableLordExp = new List<Int32>(EpicTales.s_Instance.m_protoDataMgr.levelElementDic[0].level.ToList());
        while (true)
        {
            // At the maximum level any remaining experience is discarded. This also applies when
            // the lord was already at the maximum before this call.
            if (this.LordLevel == Const.c_iMaxLordLevel)
            {
                LordExp = 0;
                return isLevelUp;
            }

            nextLevelExp = tableLordExp[this.LordLevel + 1];

            if (this.LordExp >= nextLevelExp)
            {
                this.LordLevel += 1;
                // levelStep is set only when the new level is a multiple of ten from 10 to 80. If
                // several are crossed in one call, the last one wins; other levels leave it as it
                // was.
                switch(LordLevel)
                {
                    case 10:
                        levelStep = 1;
                        break;
                    case 20:
                        levelStep = 2;
                        break;
                    case 30:
                        levelStep = 3;
                        break;
                    case 40:
                        levelStep = 4;
                        break;
                    case 50:
                        levelStep = 5;
                        break;
                    case 60:
                        levelStep = 6;
                        break;
                    case 70:
                        levelStep = 7;
                        break;
                    case 80:
                        levelStep = 8;
                        break;
                }

                // The leftover experience carries into the next loop pass, so one large grant can
                // raise several levels.
                this.LordExp -= nextLevelExp;
                isLevelUp = true;
                // Refreshing before the cap changes banks regeneration earned under the old cap.
                // If the balance was already at or above the old cap, Refresh returned early
                // without moving the tick, so the clock restarts here. Otherwise time spent full
                // would turn into units under the new, higher cap.
                RefreshBlackStoneCount();
                if (BlackStone >= MaxBlackStone)
                {
                    BlackStoneRegenTick = DateTime.UtcNow.Ticks;
                    BlackStoneTimePassed = 0.0f;
                }
                this.MaxBlackStone = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[3].level[LordLevel];

                // The key-4 entry for the new level is added on top of the current BlackStone
                // through AddShoes. It is not capped, so the balance can end above MaxBlackStone.
                int maxShoes = EpicTales.s_Instance.m_protoDataMgr.levelElementDic[4].level[LordLevel];        // 4는 Shoes
                AddShoes(maxShoes);
            }
            else
            {
                break;
            }
        }

        return isLevelUp;
    }

    /// <summary>
    /// Credits one BlackStone per full 300 seconds since BlackStoneRegenTick, up to MaxBlackStone.
    /// Example: balance 10, cap 40, 750 s elapsed gives 2 units. The balance becomes 12, TimePassed
    /// becomes 150, and the tick moves forward 600 s, so the 150 s of partial progress still counts
    /// next time.
    /// </summary>
    public virtual void RefreshBlackStoneCount()
    {
        if( BlackStone >= MaxBlackStone )
            return;

        Int32 addValue = 300;
        Int32 result = this.BlackStone;        // 소울
        // DateTime ticks are 100 ns, so dividing by ten million gives seconds.
        Single timeTmp = (DateTime.UtcNow.Ticks - this.BlackStoneRegenTick) / 10000000.0f;	// 타임 체크
        Int32 tmp = (Int32)(timeTmp / addValue);     // 몇번이나 가산했는가?
        // Limits the credit to the cap itself; a larger value could not matter anyway because the
        // result is clamped below.
        if (tmp > this.MaxBlackStone)       // 한번에 그런 큰값을 넣었을 리는 없겠지만 혹시 몰라 체크
            tmp = this.MaxBlackStone;

        Int16 count = (Int16)tmp;
        result = (Int16)(this.BlackStone + count);
        // On reaching the cap, the clock restarts and any partial interval is dropped, since
        // nothing regenerates while the stock is full.
        if (result >= this.MaxBlackStone)      // 다찬경우
        {
            result = this.MaxBlackStone;		// 최대 정지	// 갱신
            this.BlackStoneRegenTick = DateTime.UtcNow.Ticks;
            BlackStoneTimePassed = 0.0f;
        }
        else
        {
            // Only whole intervals advance the tick. The remainder stays measurable from the new
            // tick and is mirrored in TimePassed.
            this.BlackStoneTimePassed = (timeTmp - count * addValue);
            this.BlackStoneRegenTick += count * addValue * 10000000L;
        }
        this.BlackStone = result;
    }

    /// <summary>
    /// Refreshes first so the check includes regeneration earned up to now. Apart from that
    /// refresh, nothing changes.
    /// </summary>
    public virtual ErrorCode HasBlackStone(Int32 useCount)
    {
        RefreshBlackStoneCount();

        if (BlackStone < useCount)
            return ErrorCode.NotEnoughBlackStone;

        return ErrorCode.Ok;
    }

    /// <summary>
    /// isMax is recorded before the refresh. If the stock was full, regeneration was paused, so
    /// dropping below the cap restarts the clock at now. If it was already below the cap, the
    /// running interval continues. A failed check returns NotEnoughBlackStone and spends nothing.
    /// </summary>
    public virtual ErrorCode UseBlackStone(Int32 useCount)
    {
        Boolean isMax = false;
        if (BlackStone >= MaxBlackStone)
        {
            isMax = true;
        }

        if (ErrorCode.Ok != HasBlackStone(useCount))
            return ErrorCode.NotEnoughBlackStone;

        BlackStone -= useCount;

        if (BlackStone < MaxBlackStone && isMax)
        {
            BlackStoneRegenTick = DateTime.UtcNow.Ticks;    // 사용하고 칸이 껴있을 때 틱 갱신
            BlackStoneTimePassed = 0.0f;
        }

        return ErrorCode.Ok;
    }

    /// <summary>
    /// Mirrors RefreshBlackStoneCount for SkillGem, using the same 300-second interval, MaxSkillGem
    /// as the cap, and the SkillGem tick and TimePassed.
    /// </summary>
    public virtual void RefreshSkillGemCount()
    {
        if (SkillGem >= MaxSkillGem)
            return;

        Int32 addValue = 300;
        Int32 result = SkillGem;
        Single timeTmp = (DateTime.UtcNow.Ticks - SkillGemRegenTick) / 10000000.0f;		// 타임 체크
        Int32 tmp = (int)(timeTmp / addValue);        // 몇번이나 가산했는가?
        if (tmp > this.MaxSkillGem)								// 한번에 그런 큰값을 넣었을 리는 없겠지만 혹시 몰라 체크
            tmp = this.MaxSkillGem;

        Int16 count = (Int16)tmp;
        result = (Int16)(this.SkillGem + count);
        
        if (result >= this.MaxSkillGem)      // 다찬경우
        {
            result = this.MaxSkillGem;		// 최대 정지	// 갱신
            this.SkillGemRegenTick = DateTime.UtcNow.Ticks;
            this.SkillGemTimePassed = 0.0f;
        }
        else
        {
            this.SkillGemTimePassed = (timeTmp - count * addValue);
            this.SkillGemRegenTick += (count * addValue) * 10000000L;
        }
        SkillGem = result;
    }

    /// <summary>
    /// Refreshes SkillGem, then compares it with the requested amount.
    /// </summary>
    public virtual ErrorCode HasSkillGem(Int32 useCount)
    {
        RefreshSkillGemCount();

        if (SkillGem < useCount)
            return ErrorCode.NotEnoughSkillGem;

        return ErrorCode.Ok;
    }

    /// <summary>
    /// Same flow as UseBlackStone: capture the full state, check with refresh, subtract, and
    /// restart the clock if the stock just left full.
    /// </summary>
    public virtual ErrorCode UseSkillGem(Int32 useCount)
    {

        Boolean isMax = false;
        if (SkillGem >= MaxSkillGem)
        {
            isMax = true;
        }

        if (ErrorCode.Ok != HasSkillGem(useCount))
            return ErrorCode.NotEnoughSkillGem;

        SkillGem -= useCount;

        if (SkillGem < MaxSkillGem && isMax)
        {
            SkillGemRegenTick = DateTime.UtcNow.Ticks;    // 사용하고 칸이 껴있을 때 틱 갱신
            SkillGemTimePassed = 0.0f;
        }

        return ErrorCode.Ok;
    }

    /// <summary>
    /// Negative amounts spend. A result below zero is rejected and Gold is unchanged. Example: 100
    /// plus -150 returns false.
    /// </summary>
    public virtual Boolean AddGold(Int32 iGold)
    {
        Int32 TotalGold = Gold + iGold;
        if (TotalGold < 0)
        {
            return false;
        }
        Gold = TotalGold;   
        return true;
    }

    /// <summary>
    /// Changes only the paid balance and rejects a result below zero.
    /// </summary>
    public virtual Boolean AddGemCash(Int32 iGem)
    {
        Int32 totalGem = GemCash + iGem;
        if (totalGem < 0)
        {
            return false;
        }

        GemCash = totalGem;
        return true;
    }

    /// <summary>
    /// Positive amounts go to GemFree. Negative amounts are checked against the combined total,
    /// taken from GemCash first, and any shortfall is charged to GemFree. Example: cash 5, free 10,
    /// AddGem(-8) leaves cash at -3, so free becomes 7 and cash 0.
    /// </summary>
    public virtual Boolean AddGem(Int32 iGem)
    {
        Int32 TotalGemCount = 0;
        if (iGem < 0)
        {
            TotalGemCount = Gem + iGem;
            if (TotalGemCount < 0)
            {
                return false;
            }

            GemCash += iGem;
            if (GemCash < 0)
            {
                // 캐시 다차감 되었을 때 무료 다이아만 차감
                GemFree += GemCash;
                GemCash = 0;
            }

        }
        else
        {
            Int32 totalGem = GemFree + iGem;

            GemFree = totalGem;
        }

        return true;
    }

    /// <summary>
    /// Refreshes first so the addition applies to an up-to-date balance. A result below zero is
    /// rejected. The sum is not clamped, so the balance can exceed the cap. If it leaves the full
    /// state, the regen clock restarts.
    /// </summary>
    public virtual Boolean AddShoes(Int32 iShoes)
    {
        RefreshBlackStoneCount();
        Boolean isMax = BlackStone >= MaxBlackStone;
        Int32 TotalShoes = BlackStone + iShoes;
        if (TotalShoes < 0)
        {
            return false;
        }

        BlackStone = TotalShoes;
        if (BlackStone < MaxBlackStone && isMax)
        {
            BlackStoneRegenTick = DateTime.UtcNow.Ticks;
            BlackStoneTimePassed = 0.0f;
        }
        return true;
    }

    /// <summary>
    /// Same rules as AddShoes, applied to SkillGem and MaxSkillGem.
    /// </summary>
    public virtual Boolean AddSkillGem(Int32 iSkillGem)
    {
        RefreshSkillGemCount();
        Boolean isMax = SkillGem >= MaxSkillGem;
        Int32 TotalSkillGem = SkillGem + iSkillGem;
        if (TotalSkillGem < 0)
        {
            return false;
        }

        SkillGem = TotalSkillGem;
        if (SkillGem < MaxSkillGem && isMax)
        {
            SkillGemRegenTick = DateTime.UtcNow.Ticks;
            SkillGemTimePassed = 0.0f;
        }
        return true;
    }

    /// <summary>
    /// Positive amounts are accepted only while the balance is below 500, and they can push it past
    /// 500; for example 490 plus 30 gives 520. At 500 or more a positive amount returns false. Zero
    /// and negative amounts take the spending branch, which rejects only a result below zero.
    /// </summary>
    public virtual Boolean AddFriendShip(Int32 iFriendShip)
    {
        if (iFriendShip > 0)
        {
            if (FriendShip < 500)
            {
                Int32 iTotalFriendShip = FriendShip + iFriendShip;
                if (iTotalFriendShip < 0)
                {
                    return false;
                }
                FriendShip = iTotalFriendShip;
                return true;
            }
        }
        else
        {
            Int32 iTotalFriendShip = FriendShip + iFriendShip;
            if (iTotalFriendShip < 0)
            {
                return false;
            }
            FriendShip = iTotalFriendShip;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same 500 threshold that AddFriendShip checks before accepting a gain.
    /// </summary>
    public virtual Boolean IsMaxFriendShip()
    {
        if (FriendShip < 500)
            return false;
        return true;

    }

    #region 튜토리얼
    /// <summary>
    /// Tuto is a bitmask of completed tutorials, and this returns true while the flag's bit is
    /// still clear. A long shift uses only the low six bits of flag, so flag 64 tests bit 0.
    /// </summary>
    public virtual bool IsTutorial(int flag)
    {
        if ((Tuto & (1L << flag)) == (1L << flag))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Marks a tutorial done. The explicit mask matches the shift rule used in IsTutorial. Example:
    /// flag 3 ORs in the value 8.
    /// </summary>
    public virtual void SetTutorial(int flag)
    {
        Tuto |= (1L << (flag & 63));
    }

    /// <summary>
    /// Step tutorials store only the last step reached per stage type. A step is pending while the
    /// stored value is below flag, and stage types other than Abyss and HeroStory always give
    /// false.
    /// </summary>
    public virtual bool IsStepTutorial(int flag, eStageType stageType)
    {
        switch (stageType)
        {
            case eStageType.Abyss:
                if (AbyssTuto < flag)
                {
                    return true;
                }
                break;
            case eStageType.HeroStory:
                if (HeroStoryTuto < flag)
                {
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Overwrites the stored step, so a lower flag moves progress back. Other stage types are
    /// ignored.
    /// </summary>
    public virtual void SetStepTutorial(int flag, eStageType stageType)
    {
        switch (stageType)
        {
            case eStageType.Abyss:
                AbyssTuto = flag;
                break;
            case eStageType.HeroStory:
                HeroStoryTuto = flag;
                break;
        }

    }
    #endregion

    #endregion
}
/// <summary>
/// Wraps an object array together with its length. The sync methods use it to attach extra values
/// to friend records.
/// </summary>
public class ObjectArrayParam
{
    public ObjectArrayParam()
    {
    }

    /// <summary>
    /// Keeps the caller's array reference and replaces null entries in place with a boxed Int32 0,
    /// so the caller's array is changed too. A null array leaves count at 0.
    /// </summary>
    public ObjectArrayParam(Object[] _data)
    {
        data = _data;

        if (data != null)
        {
            count = data.Length;
            for (Int32 i = 0; i < count; i++)
            {
                if (data[i] == null)
                {
                    data[i] = (Int32)0;
                }
            }
        }
    }
    
    public virtual Int32 count { get; set; }
    public virtual Object[] data { get; set; }
}
