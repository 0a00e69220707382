/*
 * Records one arena battle entry between an attacker and a defender for network transfer.
 */
using System;
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// 아레나 로그 (공격자 Att, 수호자 Def). LogType holds an ArenaLogType.
	/// </summary>
	public class ArenaLog
	{
		[LidParam]
		public virtual byte LogType { get; set; }

		[LidParam]
		public virtual long AttId { get; set; }

		[LidParam]
		public virtual string AttName { get; set; }

		[LidParam]
		public virtual int AttLevel { get; set; }

		[LidParam]
		public virtual int AttRank { get; set; }

		[LidParam]
		public virtual string DefName { get; set; }

		[LidParam]
		public virtual int DefLevel { get; set; }

		[LidParam]
		public virtual int DefRank { get; set; }

		/// <summary>
		/// Both the getter and the setter pass through DateUtil.CheckDate, and reading from the
		/// wire goes through the setter; _LogTime has no [LidParam], so only this property is
		/// serialized.
		/// </summary>
		[LidParam]
		public virtual DateTime LogTime
		{
			get
			{
				return Common.Util.DateUtil.CheckDate(_LogTime, false);
			}
			set
			{
				_LogTime = Common.Util.DateUtil.CheckDate(value, false);
			}
		}
		public virtual DateTime _LogTime { get; set; }
	}
}
