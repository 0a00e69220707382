/*
 * A group post record whose properties are all virtual, with an end time routed through
 * DateUtil.CheckDate, a debug dump and an immediate sync callback.
 */
using Locus.NetMessage;
using System;

namespace PostSystem
{
	public class GroupPost : SyncInfo
	{
		[LidParam]
		public virtual int groupNo { get; set; }

		[LidParam]
		public virtual int condNo { get; set; }

		/// <summary>
		/// Both get and set pass through CheckDate with false, whereas writing _endEventTime
		/// directly skips that call.
		/// </summary>
		[LidParam]
		public virtual DateTime endEventTime
		{
			get
			{
				return Common.Util.DateUtil.CheckDate(_endEventTime, false);
			}
			set
			{
				_endEventTime = Common.Util.DateUtil.CheckDate(value, false);
			}
		}

		public virtual DateTime _endEventTime { get; set; }

		[LidParam]
		public virtual int period { get; set; }

		[LidParam]
		public virtual string sName { get; set; }

		[LidParam]
		public virtual int formNo { get; set; }

		[LidParam]
		public virtual int iconNo { get; set; }

		[LidParam]
		public virtual bool bAutoDel { get; set; }

		[LidParam]
		public virtual string titleEn { get; set; }

		[LidParam]
		public virtual string bodyEn { get; set; }

		[LidParam]
		public virtual string titleKo { get; set; }

		[LidParam]
		public virtual string bodyKo { get; set; }

		public virtual void printLog()
		{
			DBG.Log(" --- GroupPost ---");
			DBG.Log("groupNo : " + groupNo);
			DBG.Log("condNo : " + condNo);
			DBG.Log("sName : " + sName);
			DBG.Log("formNo : " + formNo);
			DBG.Log("iconNo : " + iconNo);
			DBG.Log("groupNo : " + groupNo);
			DBG.Log("endTime : " + endEventTime);
			DBG.Log("bAutoDel : " + bAutoDel);
		}

		/// <summary>
		/// Calls syncFunc with this at once and keeps no reference to it. A null syncFunc throws
		/// NullReferenceException.
		/// </summary>
		public virtual void SetGroupPostSyncDelegate(Action<GroupPost> syncFunc)
		{
			syncFunc(this);
		}
	}
}
