using System;
using System.Collections.Generic;
using Locus.NetMessage;

namespace PostSystem
{
	/// <summary>
	/// 우편 한 통. A mail with formNo above 0 takes its sender, title and body from the form table
	/// (MailMenu); bTakeAttach is set once its attachments are taken, and then it can be deleted.
	/// </summary>
	public class Post : SyncInfo
	{
		public Post()
		{
			postAttachList = new List<PostAttach>();
		}

		[LidParam]
		public virtual long postNo { get; set; }

		[LidParam]
		public virtual int formNo { get; set; }

		[LidParam]
		public virtual int formParam1 { get; set; }

		[LidParam]
		public virtual string sName { get; set; }

		[LidParam]
		public virtual string title { get; set; }

		[LidParam]
		public virtual string body { get; set; }

		[LidParam]
		public virtual bool bTakeAttach { get; set; }

		/// <summary>
		/// 우편 만료 시간 (서버 시간)
		/// </summary>
		[LidParam]
		public virtual DateTime endTime
		{
			get
			{
				return Common.Util.DateUtil.CheckDate(_endTime, false);
			}
			set
			{
				_endTime = Common.Util.DateUtil.CheckDate(value, false);
			}
		}

		public virtual DateTime _endTime { get; set; }

		[LidParam]
		public virtual List<PostAttach> postAttachList { get; set; }
	}
}
