namespace FriendSystem
{
	using System;
	using Common.Util;
	using Locus.NetMessage;

	/// <summary>
	/// 보낸/받은 선물.
	/// 받는쪽은 fId에 내 ID가 들어간다.
	/// </summary>
	public class FriendGift : SyncInfo
	{
		/// <summary>
		/// sentDate defaults to the creation time in UTC.
		/// </summary>
		public FriendGift()
		{
			moreInfo = new ObjectArrayParam();
			sentDate = DateTime.UtcNow;
		}

		public FriendGift(long Id, long fId, int vnum) : this()
		{
			this.Id = Id;
			this.fId = fId;
			giftVnum = vnum;
		}

		[LidParam]
		public virtual long Id { get; set; } //보낸 ID

		[LidParam]
		public virtual long fId { get; set; }

		[LidParam]
		public virtual string fName { get; set; }

		[LidParam]
		public virtual int giftVnum { get; set; }

		[LidParam]
		public virtual DateTime sentDate
		{
			get { return DateUtil.CheckDate(_sentDate); }
			set { _sentDate = DateUtil.CheckDate(value); }
		}
		protected virtual DateTime _sentDate { get; set; }

		/// <summary>
		/// 친구의 기타 정보들. ObjectArrayParam 형식으로 가진다
		///  data[0] : guild name
		///  data[1] : Armor Vnum
		/// </summary>
		[LidParam]
		public virtual ObjectArrayParam moreInfo { get; set; }

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			FriendGift objAsPart = (FriendGift)obj;
			if (objAsPart == null) return false;

			// 데이터 베이스 상 ID 가 있고, 친구 ID 도 일치하는 경우에만 같은 객체로 본다
			if (Id == objAsPart.Id && fId == objAsPart.fId)
				return true;

			return false;
		}

		public override int GetHashCode()
		{
			// This uses the same key as Equals. For example, Id 5 and fId 7 hash the text "5|7".
			return (Id +"|"+ fId).GetHashCode();
		}


		public virtual void printLog()
		{
			DBG.Log(" --- FriendGift ---");
			DBG.Log("Id : " + Id);
			DBG.Log("fId : " + fId);
			DBG.Log("giftVnum : " + giftVnum);

			if (moreInfo == null)
			{
				DBG.Log("moreInfo is NULL");
				return;
			}
			for (int i = 0; i < moreInfo.count; i++)
			{
				DBG.Log("objType[" + (moreInfo.data[i] == null ? "null" : moreInfo.data[i].GetType().ToString()) + "], objVal[" + i + "] : " + (moreInfo.data[i] == null ? "null" : moreInfo.data[i].ToString()));
			}
		}

		/// <summary>
		/// The callback runs once on this gift, so a null syncFunc throws.
		/// </summary>
		public virtual void SetFriendGiftSyncDelegate(Action<FriendGift> syncFunc)
		{ syncFunc(this); }
	}
}
