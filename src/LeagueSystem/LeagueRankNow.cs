namespace LeagueSystem
{
	using System;
	using System.Collections.Generic;
	using Common.Util;
	using Locus.NetMessage;

	/// <summary>
	/// 리그 랭킹 RankWeek 정보.
	/// </summary>
	[Serializable]
	public class LeagueRankNow : SyncInfo
	{
		public LeagueRankNow()
		{
			// 기본 데이터
			GId = 0;
			PlayerName = string.Empty;
			PlayCount = 0;
			LordLevel = 0;
			LordIcon = 0;
			TodayScore = 0;
			TopScore = 0;
			// A fresh entry's record time is its creation time, and that decides its place among
			// equal TopScores.
			TopRecordDate = DateTime.UtcNow;
			bTodayReward = false;
		}

		/// <summary>
		/// 기본생성자. 정보가 LeagueType,Id가 없으면 데이터가 의미없다.
		/// LeagueType,Id 정보가 없이 기본생성자를 상속받아 호출할 수는 있다.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="id"></param>
		public LeagueRankNow(byte type, long id) : this()
		{
			LeagueType = type;
			Id = id;
		}

		// Id 정보. 값설정 필수
		[LidParam]
		public virtual byte LeagueType { get; set; }
		[LidParam]
		public virtual long Id { get; set; } //길드의 경우 -1을 거꾸로 표시한다

		[LidParam]
		public virtual int GId { get; set; }
		[LidParam]
		public virtual string PlayerName { get; set; }
		[LidParam]
		public virtual int LordLevel { get; set; }
		[LidParam]
		public virtual int LordIcon { get; set; }
		[LidParam]
		public virtual int BattlePower { get; set; }

		[LidParam]
		public virtual byte PlayCount { get; set; }
		[LidParam]
		public virtual long TodayScore { get; set; }
		[LidParam]
		public virtual long TopScore { get; set; }
		[LidParam]
		public virtual bool bTodayReward { get; set; }

		/// <summary>
		/// 내부 데이트 변수 UTC 강제
		/// </summary>
		[LidParam]
		public virtual DateTime TopRecordDate
		{
			get { return Common.Util.DateUtil.CheckDate(_TopRecordDate); }
			set { _TopRecordDate = Common.Util.DateUtil.CheckDate(value); }
		}
		public virtual DateTime _TopRecordDate { get; set; }

		/// <summary>
		/// 같은 객체 여부
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			LeagueRankNow objAsPart = (LeagueRankNow)obj;
			if (objAsPart == null) return false;

			// Identity is the Id within one LeagueType, so the same Id in another league is a
			// different entry.
			if (Id == objAsPart.Id && LeagueType == objAsPart.LeagueType)
				return true;

			return false;
		}

		public override int GetHashCode()
		{
			// The key text is type then Id. For example, type 2 with Id 100 hashes "2|100".
			return (LeagueType +"|"+ Id).GetHashCode();
		}

		/// <summary>
		/// 로그 출력
		/// </summary>
		public virtual void printLog()
		{
			DBG.Log("== League["+LeagueType+"]( ID :"+Id+")==");
			DBG.Log("== GID:" + GId);
			DBG.Log("== PlayerName : " + PlayerName);
			DBG.Log("== LordLevel : " + LordLevel);
			DBG.Log("== LordIcon : " + LordIcon);
			DBG.Log("== BattlePower : " + BattlePower);
			DBG.Log("== TodayScore : " + TodayScore);
			DBG.Log("== TopScore : " + TopScore);
		}

		public virtual string getLog()
		{
			return String.Format("({0}{1}) gID : {2} TopScore:{3}) Level:{4} Icon:{5}", PlayerName, Id, GId, TopScore, LordLevel, LordIcon);
		}

		/// <summary>
		/// 랭킹보드에서 하루마다 리프레쉬돌려 놓아야 값들을 초기화 
		/// </summary>
		public virtual void DailyReflesh()
		{
			// Only the per-day fields are cleared. TopScore and TopRecordDate carry over to the
			// next day.
			TodayScore = 0;
			PlayCount = 0;
			bTodayReward = false;
		}

		/// <summary>
		/// 우리쪽 리그별 랭킹 데이터인 LeagueRankWeek객체로 변환
		/// </summary>
		/// <returns></returns>
		public virtual LeagueRankWeek makeRankWeekFromRankNow()
		{
			// The weekly entry is built from TopScore. TodayScore, PlayCount, bTodayReward and
			// TopRecordDate are not passed on.
			LeagueRankWeek obj = new LeagueRankWeek(LeagueType, Id, GId, PlayerName, LordLevel, LordIcon, BattlePower, TopScore);

			return obj;
		}
	}

	public class RankNowComparer : Comparer<LeagueRankNow>
	{
		/// <summary>
		/// A higher TopScore comes first. On equal scores the earlier TopRecordDate ranks higher,
		/// so of two 500s the one recorded first leads. It returns 0 only when both score and time
		/// match.
		/// </summary>
		public override int Compare(LeagueRankNow x, LeagueRankNow y)
		{
			if (x.TopScore > y.TopScore)
			{ return -1; }
			else if (x.TopScore == y.TopScore)
			{
				if (x.TopRecordDate > y.TopRecordDate)
				{ return 1; }
				else if (x.TopRecordDate == y.TopRecordDate)
				{ return 0; }
				return -1;
			}
			return 1;
		}
	}
}
