/*
 * Holds one user's profile values and copies them onto FriendBase and FriendGift records. The
 * friend sync reports whether anything changed; the gift sync overwrites without reporting.
 */
using System;
using Common.Database.Vo;
using Locus.NetMessage;

namespace FriendSystem
{
	public class FriendUserSample : IUser, IFriendUser
	{
		public FriendUserSample(long id, int level, string playerName, DateTime conTime, int LordIcon, string guildName)
		{
			this.id = id;
			this.level = level;
			this.playerName = playerName;
			this.conTime = conTime;
			this.LordIcon = LordIcon;
			this.guildName = guildName;
		}

		public virtual long id { get; set; }
		public virtual int level { get; set; }
		public virtual string playerName { get; set; }
		public virtual DateTime conTime { get; set; }
		public virtual int armorVnum { get; set; }
		public virtual int LordIcon { get; set; }
		public virtual string guildName { get; set; }

		public virtual long GetUserIdForExternalSystem() { return id; }
		public virtual int GetLevelForExternalSystem() { return level; }
		public virtual eLanguage GetLanguageForExternalSystem() { return eLanguage.English; }
      
		/// <summary>
		/// Each field that differs is overwritten and sets modified. moreInfo is always replaced at
		/// the end, whether or not it differed.
		/// </summary>
		public virtual bool SyncMyInfoToFriend(FriendBase friend)
		{
			bool modified = false;
			if (friend.fId != id) { friend.fId = id;			modified = true; }
			if (friend.level != level) { friend.level = level;		modified = true; }
			if (friend.fName != playerName) { friend.fName = playerName;	modified = true; }
			if (friend.conTime != conTime) { friend.conTime = conTime;	modified = true; }
			if (friend.LordIcon != LordIcon) { friend.LordIcon = LordIcon;	modified = true; }
         
			object[] obj = new object[2]; //배열이든 뭐든 반드시 새로 만들어서 리턴하려고 노력한다. ref화는 실수&버그 여지다.
			// A missing array or one whose length is not 2 counts as a change. For example, a
			// friend holding a 1-element array returns true even if every other field matched.
			if (friend.moreInfo == null || friend.moreInfo.data == null || friend.moreInfo.data.Length != 2)
			{
				modified = true;
			}
			else
			{
				// The values are compared as strings, so a boxed int and a string with the same
				// digits count as equal.
				if (friend.moreInfo.data[0] != null && friend.moreInfo.data[0].ToString() != LordIcon.ToString())
				{ modified = true; }
			}

			// The new array holds LordIcon in slot 0 and leaves slot 1 null.
			obj[0] = LordIcon;
			friend.moreInfo = new ObjectArrayParam(obj);
			return modified;
		}

		/// <summary>
		/// Sets the gift's fId and fName and builds moreInfo as guildName, then armorVnum. Both are
		/// applied unconditionally and nothing is returned.
		/// </summary>
		public virtual void SyncMyInfoToFriendGift(FriendGift friend)
		{
			friend.fId = id;
			friend.fName = playerName;

			object[] obj = new object[2]; //배열이든 뭐든 반드시 새로 만들어서 리턴하려고 노력한다. ref화는 실수&버그 여지다.
			obj[0] = guildName;
			obj[1] = armorVnum;
			friend.moreInfo = new ObjectArrayParam(obj);
		}
	}
}
