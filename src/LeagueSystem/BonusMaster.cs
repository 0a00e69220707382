/*
 * Three serializable SyncInfo records for league rankings: a player's weekly entry, a guild's
 * current entry and a guild's weekly entry. Each one takes its identity from the pair (LeagueType,
 * id) through Equals and GetHashCode, so hashed collections treat two entries with the same league
 * and id as one, whatever their scores or names. A current guild entry turns into a weekly one
 * through makeGRankWeekFromRankNow, which carries GTopScore over as the weekly score. DailyReflesh
 * and ResetRankWeek zero scores in place and leave identity untouched.
 */
using System;

namespace LeagueSystem
{
    [Serializable]
    public class LeagueRankWeek : SyncInfo
    {
        /// <summary>
        /// Defaults: Id -1, both reward flags true, scores 0; WeeklyRank stays 0 and PlayerName
        /// stays null because no constructor sets them.
        /// </summary>
        public LeagueRankWeek()
        {
            this.LeagueType = 0;
            this.Id = -1;
            this.GId = 0;
            this.WeeklyScore = 0;
            this.bWeeklyReward = true;
            this.bGuildWeeklyReward = true;
        }

        /// <summary>
        /// Each wider constructor first runs the narrower one, so any field it doesn't take keeps
        /// the default. Example: new LeagueRankWeek(1, 5) gives LeagueType 1, Id 5, GId 0,
        /// WeeklyScore 0 and both reward flags true.
        /// </summary>
        public LeagueRankWeek(byte type, long id) : this()
        {
            this.LeagueType = type;
            this.Id = id;
        }

        public LeagueRankWeek(byte type, long id, int gid, String pName, int lv, int icon, int bP, long wScore)
            : this(type, id)
        {
            this.GId = gid;
            this.PlayerName = pName;
            this.LordLevel = lv;
            this.LordIcon = icon;
            this.BattlePower = bP;
            this.WeeklyScore = wScore;
        }

        #region [ Properties ]
        [Locus.NetMessage.LidParamAttribute]
        public virtual byte LeagueType
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual long Id
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int GId
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual String PlayerName
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int LordLevel
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int LordIcon
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int BattlePower
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int WeeklyRank
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual long WeeklyScore
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual bool bWeeklyReward
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual bool bGuildWeeklyReward
        {
            get;
            set;
        }
        #endregion


        /// <summary>
        /// Equality uses only Id and LeagueType; name, level, score and reward flags are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            LeagueRankWeek other = (LeagueRankWeek)obj;
            if (other == null)
                return false;

            if (this.Id == other.Id && this.LeagueType == other.LeagueType)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes a "type|id" string built from the same two fields Equals uses, which keeps
            // the two consistent. Example: LeagueType 2, Id 15 hashes "2|15", and the separator
            // keeps (1, 23) and (12, 3) apart as "1|23" and "12|3".
            return (this.LeagueType + "|" + this.Id).GetHashCode();
        }

        /// <summary>
        /// Logs WeeklyScore under the label TopScore; WeeklyRank and bGuildWeeklyReward are not
        /// printed.
        /// </summary>
        public virtual void printLog()
        {
            DBG.Log("== League [" + LeagueType + "] (ID : " + Id + ") ==");
            DBG.Log("== GID : " + GId);
            DBG.Log("== PlayerName : " + PlayerName);
            DBG.Log("== LordLevel : " + LordLevel);
            DBG.Log("== LordIcon : " + LordIcon);
            DBG.Log("== BattlePower : " + BattlePower);
            DBG.Log("== TopScore : " + WeeklyScore);
            DBG.Log("== Reward : " + bWeeklyReward);
        }

        public virtual String getLog()
        {
            return string.Format("LeagueType[{0}][{1}] GID : {2} TopScore : {3} Reward : {4}"
                                               , LeagueType, Id, GId, WeeklyScore, bWeeklyReward);
        }
    }

    [Serializable]
    public class LeagueGuildRankNow : SyncInfo
    {
        /// <summary>
        /// Sets GTopRecordDate through its checking setter at construction time. LeagueType and GId
        /// stay 0 here, unlike the -1 default id in the two weekly classes.
        /// </summary>
        public LeagueGuildRankNow()
        {
            this.GName = string.Empty;
            this.GMark = 0;
            this.GTopScore = 0;
            this.GTodayScore = 0;
            this.GTopRecordDate = DateTime.UtcNow;
        }

        public LeagueGuildRankNow(byte type, int id) : this()
        {
            this.LeagueType = type;
            this.GId = id;
        }

        public LeagueGuildRankNow(byte type, int id, String gname, int gmark)
            : this(type, id)
        {
            this.GName = gname;
            this.GMark = gmark;
        }

        #region [ Properties ]

        [Locus.NetMessage.LidParamAttribute]
        public virtual byte LeagueType
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int GId
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual String GName
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int GMark
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual long GTopScore
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual long GTodayScore
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual DateTime GTopRecordDate
        {
            // Both the getter and the setter pass the date through DateUtil.CheckDate with false,
            // so the stored value and the value read back both go through that check.
            get
            {
                return Common.Util.DateUtil.CheckDate(_GTopRecordDate, false);
            }
            set
            {
                _GTopRecordDate = Common.Util.DateUtil.CheckDate(value, false);
            }
        }

        /// <summary>
        /// Public backing value for GTopRecordDate; writing it directly skips the setter's check,
        /// but reads through GTopRecordDate still apply it.
        /// </summary>
        public virtual DateTime _GTopRecordDate {get;set;}
        #endregion

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            LeagueGuildRankNow other = (LeagueGuildRankNow)obj;
            if (other == null)
                return false;

            if (this.GId == other.GId && this.LeagueType == other.LeagueType)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return (this.LeagueType + "|" + this.GId).GetHashCode();
        }

        public virtual void printLog()
        {
            DBG.Log("== League[" + LeagueType + "]( ID :" + GId + ")==");
            DBG.Log("== GName : " + GName);
            DBG.Log("== GMark : " + GMark);
            DBG.Log("== GTopScore : " + GTopScore);
            DBG.Log("== GTodayScore : " + GTodayScore);
        }

        public virtual String getLog()
        {
            return string.Format("[{0}) GName{1} GMark:{2}] [GTopScore:{3} , GTodayScore:{4}] "
                                                , GId, GName, GMark, GTopScore, GTodayScore);
        }

        // Daily Reset
        public virtual void DailyReflesh()
        {
            // Zeroes only today's score; GTopScore and its record date carry over between days.
            this.GTodayScore = 0;
        }

        public virtual LeagueGuildRankWeek makeGRankWeekFromRankNow()
        {
            // Example: LeagueType 1, GId 42, GName "g", GMark 3, GTopScore 900 gives a weekly
            // entry with WeeklyScore 900 and WeeklyRank 0.
            LeagueGuildRankWeek week = new LeagueGuildRankWeek(LeagueType, GId, GName, GMark, GTopScore);
            return week;
        }
    }

    [Serializable]
    public class LeagueGuildRankWeek : SyncInfo
    {
        public LeagueGuildRankWeek()
        {
            // GId defaults to -1 and GName to null unless a wider constructor supplies them.
            this.LeagueType = 0;
            this.GId = -1;

            this.WeeklyScore = 0;
        }

        public LeagueGuildRankWeek(byte type, int id) : this()
        {
            this.LeagueType = type;
            this.GId = id;
        }

        public LeagueGuildRankWeek(byte type, int id, String name, int icon,
            long wScore)
            : this(type, id)
        {
            this.GName = name;
            this.GMark = icon;
            this.WeeklyScore = wScore;
        }

        #region [ Properties ]

        [Locus.NetMessage.LidParamAttribute]
        public virtual byte LeagueType
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int GId
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual String GName
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int GMark
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual long WeeklyScore
        {
            get;
            set;
        }

        [Locus.NetMessage.LidParamAttribute]
        public virtual int WeeklyRank
        {
            get;
            set;
        }
        #endregion

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            LeagueGuildRankWeek other = (LeagueGuildRankWeek)obj;
            if (other == null)
                return false;
            
            // As with the other records, only the guild id and league type decide equality.
            if (this.GId == other.GId && this.LeagueType == other.LeagueType)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return (this.LeagueType + "|" + this.GId).GetHashCode();
        }

        public virtual void ResetRankWeek()
        {
            // Clears score and rank but keeps LeagueType, GId, name and mark, so the entry still
            // equals and hashes the same as before the reset.
            this.WeeklyScore = 0;
            this.WeeklyRank = 0;
        }

        public virtual void printLog()
        {
            DBG.Log("== League [" + LeagueType + "] (ID : " + GId + ") ==");
            DBG.Log("== GName : " + GName);
            DBG.Log("== GMark : " + GMark);
            DBG.Log("== WeeklyScore : " + WeeklyScore);
            DBG.Log("== WeeklyRank : " + WeeklyRank);
        }

        public virtual String getLog()
        {
            // WeeklyScore appears under the label TopScore; GMark and WeeklyRank are left out of
            // this line.
            return string.Format("LeagueType[ {0} ][ {1} ] GName : {2} TopScore : {3} ",
                                    LeagueType, GId, GName, WeeklyScore);
        }
    }
}
