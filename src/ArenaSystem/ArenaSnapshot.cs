using System;
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// 보상 시점의 아레나 순위 기록
	/// </summary>
	public class ArenaSnapshot
	{
		[LidParam]
		public virtual long Id { get; set; }

		[LidParam]
		public virtual int Rank { get; set; }

		[LidParam]
		public virtual bool bRewarded { get; set; }

		[LidParam]
		public virtual DateTime SnapshotTime { get; set; }

		/// <summary>
		/// 실행 결과 로그에 대한 관리
		/// </summary>
		public virtual string getLog()
		{
			return string.Format("Id:{0} Rank:{1} Rewarded:{2} Time:{3}", Id, Rank, bRewarded, SnapshotTime);
		}
	}
}
