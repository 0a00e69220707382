using Locus.NetMessage;

namespace PostSystem
{
	/// <summary>
	/// 우편 첨부 아이템. data0 is the count (EpicTales.AddRewardItemToInven).
	/// </summary>
	public class PostAttach
	{
		[LidParam]
		public virtual int vnum { get; set; }

		[LidParam]
		public virtual int data0 { get; set; }
	}
}
