/*
 * Holds one arena opponent's summary for the wire; NetSerializers sends the [LidParam] properties
 * in declaration order, so sender and receiver must keep the same order.
 */
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// 아레나 대상 정보 (getArenaTargetOPR)
	/// </summary>
	public class ArenaDTO
	{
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

		[LidParam]
		public virtual int Rank { get; set; }
	}
}
