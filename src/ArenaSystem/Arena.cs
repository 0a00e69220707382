using System;
using System.Collections.Generic;
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// 아레나 정보 (내 아레나, 대상, 랭커)
	/// </summary>
	[Serializable]
	public class Arena : SyncInfo
	{
		public Arena()
		{
			heroList = new List<ArenaHero>();
		}

		/// <summary>
		/// Heroes are not in the DTO, so the list starts empty (getOtherArenaOPR brings them).
		/// </summary>
		public Arena(ArenaDTO arena)
			: this()
		{
			Id = arena.Id;
			PlayerName = arena.PlayerName;
			LordLevel = arena.LordLevel;
			LordIcon = arena.LordIcon;
			BattlePower = arena.BattlePower;
			Rank = arena.Rank;
		}

		[LidParam]
		public virtual long Id { get; set; }

		[LidParam]
		public virtual string PlayerName { get; set; }

		[LidParam]
		public virtual int LordLevel { get; set; }

		[LidParam]
		public virtual int LordIcon { get; set; }

		[LidParam]
		public virtual int BattlePower { get; set; }

		/// <summary>
		/// 0 : 순위 없음
		/// </summary>
		[LidParam]
		public virtual int Rank { get; set; }

		[LidParam]
		public virtual bool bNotRanked { get; set; }

		/// <summary>
		/// 오늘 참여한 횟수
		/// </summary>
		[LidParam]
		public virtual byte PlayCount { get; set; }

		/// <summary>
		/// 다음 충전까지 남은 시간(초)
		/// </summary>
		[LidParam]
		public virtual float RemainTime { get; set; }

		/// <summary>
		/// 다음 전투가 가능한 시간 (서버 시간)
		/// </summary>
		[LidParam]
		public virtual DateTime CoolTime
		{
			get
			{
				return Common.Util.DateUtil.CheckDate(_CoolTime, true);
			}
			set
			{
				_CoolTime = Common.Util.DateUtil.CheckDate(value, true);
			}
		}
		public virtual DateTime _CoolTime { get; set; }

		/// <summary>
		/// 공격 잠금 (다른 사람이 공격중)
		/// </summary>
		[LidParam]
		public virtual bool bLock { get; set; }

		[LidParam]
		public virtual List<ArenaHero> heroList { get; set; }

		public virtual bool IsLocked()
		{
			return bLock;
		}
	}
}
