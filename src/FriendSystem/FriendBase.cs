namespace FriendSystem
{
	using System;
	using Common.Util;
	using Locus.NetMessage;

	/// <summary>
	/// 친구 - 목록이나 보낸/받은 요청 리스트등 여러 곳에서 사용될 수 있다
	/// 항상 시간이 같더라도 밀리세컨 단위까지 다른것을 유의한다
	/// </summary>
	public class FriendBase : SyncInfo
	{
		/// <summary>
		/// moreInfo is created here, and GetParam returns 0 for any slot it does not hold yet.
		/// </summary>
		public FriendBase()
		{
			conTime = DateTime.UtcNow;
			moreInfo = new ObjectArrayParam();
		}

		public FriendBase(long Id, long fId) : this()
		{
			this.Id = Id;
			this.fId = fId;
		}

		/// <summary>
		/// 전체 복사 생성자
		/// </summary>
		public FriendBase(FriendBase theFriend)
		{
			// This constructor does not chain to the default one, so a null argument leaves
			// conTime at its default value and moreInfo null.
			copy(theFriend);
		}
      
		[LidParam]
		public virtual long Id { get; set; } //기본 ID

		[LidParam]
		public virtual long fId { get; set; }

		[LidParam]
		public virtual string GName { get; set; }

		[LidParam]
		public virtual string fName { get; set; }


		[LidParam]
		public virtual int level { get; set; }
		[LidParam]
		public virtual DateTime conTime
		{
			get { return DateUtil.CheckDate(_conTime); }
			set { _conTime = DateUtil.CheckDate(value); }
		}
		public virtual DateTime _conTime { get; set; }

		/// <summary>
		/// 친구의 기타 정보들. ObjectArrayParam 형식으로 가진다
		/// data[0] : LordIcon [int]
		/// </summary>
		[LidParam]
		public virtual ObjectArrayParam moreInfo { get; set; }

		/// <summary>
		/// This is slot 0 of moreInfo. Reading it before it is set gives a boxed int 0.
		/// </summary>
		public virtual int LordIcon { get { return (int)GetParam(0); } set { SetParam(0, value); } }

		public virtual object GetParam(int idx)
		{
			// A missing array or an index past the end returns 0 instead of throwing.
			if (moreInfo == null || moreInfo.data == null || moreInfo.data.Length <= idx) { return 0; }
			else { return moreInfo.data[idx]; }
		}
		public virtual void SetParam(int idx, object val)
		{
			if (moreInfo == null || moreInfo.data == null)
			{
				// The array is sized to exactly idx + 1, so idx 0 gives one slot.
				moreInfo = new ObjectArrayParam(new object[idx + 1]);
			}

			if (moreInfo.data.Length <= idx)
			{
				//메모리 할당 같은 비효율은 무시
				object[] resized = moreInfo.data;
				// The array grows to idx + 1 and keeps the existing values. For example, length 1
				// with idx 3 gives length 4, with slots 1 and 2 null. count moves with it, so
				// printLog walks every slot.
				Array.Resize(ref resized, idx + 1);
				moreInfo.data = resized;
				moreInfo.count = idx + 1;
			}

			moreInfo.data[idx] = val;
		}
      
		/// <summary>
		/// 값복사 카피
		/// </summary>
		/// <param name="theFriend"></param>
		public virtual void copy(FriendBase theFriend)
		{
			if (theFriend == null)
				return;

			Id = theFriend.Id;
			fId = theFriend.fId;
			GName = theFriend.GName;
			fName = theFriend.fName;
			level = theFriend.level;
			LordIcon = theFriend.LordIcon;
			conTime = theFriend.conTime;
			moreInfo = theFriend.moreInfo;
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			FriendBase objAsPart = (FriendBase)obj;
			if (objAsPart == null) return false;

			// 데이터 베이스 상 ID 가 있고, 친구 ID 도 일치하는 경우에만 같은 객체로 본다
			if (Id == objAsPart.Id && fId == objAsPart.fId)
				return true;

			return false;
		}

		public override int GetHashCode()
		{
			// The hash uses the same Id/fId pair as Equals. The separator keeps Id 1 with fId 23
			// apart from Id 12 with fId 3.
			return (Id +"|"+ fId).GetHashCode();
		}

		public virtual void printLog()
		{
			DBG.Log(" --- Friend (" + fId + ") ---");
			// An Id of 0 is treated as unset and is not printed.
			if (Id != 0)
				DBG.Log("Id : " + Id);
			DBG.Log("fId : " + fId);
			DBG.Log("gName : " + GName);
			DBG.Log("fName : " + fName);
			DBG.Log("level : " + level);

			if (moreInfo == null)
			{
				DBG.Log("friendRunTimeObj is NULL");
				return;
			}
			for (int i = 0; i < moreInfo.count; i++)
			{
				DBG.Log("objType[" + moreInfo.data[i].GetType().ToString() + "], objVal[" + i + "] : " + moreInfo.data[i].ToString());
			}
		}

		public virtual bool SetFriendSyncDelegate(Func<FriendBase, bool> syncFunc)
		{ return syncFunc(this); }
	}
}
