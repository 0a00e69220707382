/*
 * Holds one user's timestamps and purchase counters for separate features, in a record keyed by
 * Id. Each DateTime property wraps a public underscore-prefixed backing property, and both its
 * getter and setter pass the value through DateUtil.CheckDate. So an assignment stores the checked
 * value and a read checks it again. The id constructor stamps every time with the current UTC time
 * and sets every counter to zero. Hashing depends on Id alone.
 */
using System;
using Locus.NetMessage;
using Common.Util;
using Locus;

public class SvrUserTimer : BaseDBInfo
{
    /// <summary>
    /// Leaves Id at zero and every backing time at default(DateTime), so reads return whatever
    /// CheckDate makes of that value.
    /// </summary>
    public SvrUserTimer() { }

    public SvrUserTimer(long id)
    {
        this.Id = id;

        // Each property takes its own DateTime.UtcNow call, so the stamps can differ by a few
        // ticks rather than sharing one instant.
        LoginTime = DateTime.UtcNow;
        DungeonTime = DateTime.UtcNow;
        AchievementTime = DateTime.UtcNow;
        AdventureTime = DateTime.UtcNow;
        AbyssTime = DateTime.UtcNow;
        AdvanceTime = DateTime.UtcNow;
        HeroStoryTime = DateTime.UtcNow;
        SummonBuyTime1 = DateTime.UtcNow;
        SummonBuyTime5 = DateTime.UtcNow;
        // The byte counters hold 0 to 255; in an unchecked context an increment from 255 wraps
        // back to 0.
        SummonBuyCount5 = 0;
        GoldBuyTime = DateTime.UtcNow;
        ShoesBuyTime = DateTime.UtcNow;
        CoinExchangeTime = DateTime.UtcNow;

        MineInitTime = DateTime.UtcNow;
        PortInitTime = DateTime.UtcNow;
        MagicSocietyInitTime = DateTime.UtcNow;

        GoldBuyCount5 = 0;
        ShoesBuyCount5 = 0;
        GemBagTime = DateTime.UtcNow;
        GemFirstBuy = 0;

        TrophyShopItem1Count = 0;
        TrophyBuyTime3 = DateTime.UtcNow;
        TrophyBuyTime4 = DateTime.UtcNow;
        TrophyShoesBagTime = DateTime.UtcNow;
        TrophyShopFirstBuy = 0;
        TrophyBuyTime5 = DateTime.UtcNow;
    }

    #region retrieval

    [LidParam]
    public virtual long Id { get; set; }

    [LidParam]
    public virtual DateTime LoginTime
    {
        get { return DateUtil.CheckDate(this._LoginTime); }
        set { this._LoginTime = DateUtil.CheckDate(value); }
    }
    /// <summary>
    /// Raw storage that bypasses CheckDate; code that sets it directly skips the check the
    /// LoginTime setter applies.
    /// </summary>
    public virtual DateTime _LoginTime { get; set; }

    [LidParam]
    public virtual DateTime AdventureTime
    {
        get { return DateUtil.CheckDate(this._AdventureTime); }
        set { this._AdventureTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _AdventureTime { get; set; }

    [LidParam]
    public virtual DateTime DungeonTime
    {
        get { return DateUtil.CheckDate(this._DungeonTime); }
        set { this._DungeonTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _DungeonTime { get; set; }

    [LidParam]
    public virtual DateTime AbyssTime
    {
        get { return DateUtil.CheckDate(this._AbyssTime); }
        set { this._AbyssTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _AbyssTime { get; set; }

    [LidParam]
    public virtual DateTime AchievementTime
    {
        get { return DateUtil.CheckDate(this._AchievementTime); }
        set { this._AchievementTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _AchievementTime { get; set; }

    [LidParam]
    public virtual DateTime AdvanceTime
    {
        get { return DateUtil.CheckDate(this._AdvanceTime); }
        set { this._AdvanceTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _AdvanceTime { get; set; }

    [LidParam]
    public virtual DateTime HeroStoryTime
    {
        get { return DateUtil.CheckDate(this._HeroStoryTime); }
        set { this._HeroStoryTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _HeroStoryTime { get; set; }

    // 소환
    [LidParam]
    public virtual DateTime SummonBuyTime1
    {
        get { return DateUtil.CheckDate(this._SummonBuyTime1); }
        set { this._SummonBuyTime1 = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _SummonBuyTime1 { get; set; }

    [LidParam]
    public virtual DateTime SummonBuyTime5
    {
        get { return DateUtil.CheckDate(this._SummonBuyTime5); }
        set { this._SummonBuyTime5 = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _SummonBuyTime5 { get; set; }

    [LidParam]
    public virtual byte SummonBuyCount5 { get; set; }

    // 골드상점
    [LidParam]
    public virtual DateTime GoldBuyTime
    {
        get { return DateUtil.CheckDate(this._GoldBuyTime); }
        set { this._GoldBuyTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _GoldBuyTime { get; set; }

    [LidParam]
    public virtual byte GoldBuyCount5 { get; set; }

    [LidParam]
    public virtual DateTime ShoesBuyTime
    {
        get { return DateUtil.CheckDate(this._ShoesBuyTime); }
        set { this._ShoesBuyTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _ShoesBuyTime { get; set; }

    [LidParam]
    public virtual byte ShoesBuyCount5 { get; set; }


    //코인 교환하기
    [LidParam]
    public virtual DateTime CoinExchangeTime
    {
        get { return DateUtil.CheckDate(this._CoinExchangeTime); }
        set { this._CoinExchangeTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _CoinExchangeTime { get; set; }
        


    [LidParam]
    public virtual DateTime MineInitTime
    {
        get { return DateUtil.CheckDate(this._MineInitTime); }
        set { this._MineInitTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _MineInitTime { get; set; }

    [LidParam]
    public virtual DateTime PortInitTime
    {
        get { return DateUtil.CheckDate(this._PortInitTime); }
        set { this._PortInitTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _PortInitTime { get; set; }

    [LidParam]
    public virtual DateTime MagicSocietyInitTime
    {
        get { return DateUtil.CheckDate(this._MagicSocietyInitTime); }
        set { this._MagicSocietyInitTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _MagicSocietyInitTime { get; set; }

    [LidParam]
    public virtual DateTime GemBagTime
    {
        get { return DateUtil.CheckDate(this._GemBagTime); }
        set { this._GemBagTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _GemBagTime { get; set; }

    /// <summary>
    /// Stored as int, unlike the byte counters, so its range is not limited to 255.
    /// </summary>
    [LidParam]
    public virtual int GemFirstBuy { get; set; }

    [LidParam]
    public virtual byte TrophyShopItem1Count { get; set; }

    [LidParam]
    public virtual DateTime TrophyBuyTime3
    {
        get { return DateUtil.CheckDate(this._TrophyBuyTime3); }
        set { this._TrophyBuyTime3 = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _TrophyBuyTime3 { get; set; }

    [LidParam]
    public virtual DateTime TrophyBuyTime4
    {
        get { return DateUtil.CheckDate(this._TrophyBuyTime4); }
        set { this._TrophyBuyTime4 = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _TrophyBuyTime4 { get; set; }

    [LidParam]
    public virtual DateTime TrophyShoesBagTime
    {
        get { return DateUtil.CheckDate(this._TrophyShoesBagTime); }
        set { this._TrophyShoesBagTime = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _TrophyShoesBagTime { get; set; }

    [LidParam]
    public virtual int TrophyShopFirstBuy { get; set; }

    [LidParam]
    public virtual DateTime TrophyBuyTime5
    {
        get { return DateUtil.CheckDate(this._TrophyBuyTime5); }
        set { this._TrophyBuyTime5 = DateUtil.CheckDate(value); }
    }
    public virtual DateTime _TrophyBuyTime5 { get; set; }

    #endregion





    /// <summary>
    /// Two instances with the same Id hash alike whatever their times and counters differ. Changing
    /// Id while the record sits in a hashed collection would break lookups for it.
    /// </summary>
    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }

}
