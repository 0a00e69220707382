/*
 * Holds one user's account record keyed by Id, with name, country, TpName and TpId, Dev strings,
 * flags and dates. Date properties route reads and writes through DateUtil.CheckDate over
 * underscore-prefixed backing properties, and BlockTime passes an extra true argument.
 */
using System;
using Locus.NetMessage;

public class UserInfo : BaseDBInfo
{
    /// <summary>
    /// Sets only JoinDate; the strings stay null and Push stays 0.
    /// </summary>
    public UserInfo()
    {
        JoinDate = System.DateTime.UtcNow;
    }

    public UserInfo(long id , string userName, string country, string tpName, byte userType, string dev)
    {
        this.Id = id;
        this.UserName = userName;
        this.Country = country;
        this.TpName = tpName;
        this.UserType = userType;
        JoinDate = System.DateTime.UtcNow;
        // New users get Push 1, and TpId starts as an empty string rather than null; MarketId and
        // UniqueDev are left at their defaults.
        Push = (byte)1;
        Dev = dev;
        TpId = string.Empty;
    }

    #region retrieval

    [LidParam]
    public virtual long Id{get;set;}

    [LidParam]
    public virtual string UserName{get;set;}

    [LidParam]
    public virtual string TpName { get; set; }

    [LidParam]
    public virtual byte UserType { get; set; }

    [LidParam]
    public virtual string Dev { get; set; }

    [LidParam]
    public virtual byte MarketId { get; set; }

    /// <summary>
    /// Carries no LidParam attribute, unlike the properties around it.
    /// </summary>
    public virtual string IPAddress { get; set; }

    [LidParam]
    public virtual System.DateTime JoinDate 
    {
        get { return Common.Util.DateUtil.CheckDate(this._JoinDate); }
        set { this._JoinDate = Common.Util.DateUtil.CheckDate(value); }
    }
    public virtual System.DateTime _JoinDate { get; set; }

    [LidParam]
    public virtual byte Push { get; set; } 

    [LidParam]
    public virtual string Country { get; set; }

    [LidParam]
    public virtual string UniqueDev { get; set; }

    [LidParam]
    public virtual string TpId { get; set; }

    public virtual bool bKicked { get; set; }

    public virtual bool DeletedUser { get; set; }
    public virtual System.DateTime DeletedTime
    {
        get { return Common.Util.DateUtil.CheckDate(this._DeletedTime); }
        set { this._DeletedTime = Common.Util.DateUtil.CheckDate(value); }
    }
    public virtual System.DateTime _DeletedTime { get; set; }
    #endregion

    public virtual System.DateTime BlockTime
    {
        // Calls CheckDate with a second true argument, unlike the other date properties in this
        // class.
        get { return Common.Util.DateUtil.CheckDate(this._BlockTime , true); }
        set { this._BlockTime = Common.Util.DateUtil.CheckDate(value, true); }
    }
    public virtual System.DateTime _BlockTime { get; set; }

    public virtual void printUserInfo()
    {
        // Logs only Id, UserName, Country, TpName, UserType, Dev and Push; the dates and other
        // fields are not printed.
        DBG.Log(" --- UserInfo ---");
        DBG.Log("ID : " + this.Id);
        DBG.Log("UserName : " + this.UserName);
        DBG.Log("Country : " + this.Country);
        DBG.Log("TpName : " + this.TpName);
        DBG.Log("UserType : " + this.UserType);
        DBG.Log("Dev : " + this.Dev);
        DBG.Log("Push : " + this.Push);
    }
}
