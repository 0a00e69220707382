// Stand-in for the game server's mail and guild services: the plain state the client's PostMgr and GuildMgr work
// against. Each link is one player (ids from 1 in the order the links first ask). A mail reaches the mailboxes by
// SendPost (the server's own mail, such as a reward); the player syncs, takes (once) and deletes it. A player
// creates a guild, joins one (at once where it joins automatically, else as a request) and leaves it; the last one
// out deletes it. A request whose target is missing or in the wrong state gets the error code the client reads;
// every other request is left to the plain answer.
using System;
using System.Collections.Generic;
using GuildSystem;
using Lidgren.Network;
using PostSystem;

namespace GameServer
{
	public class Social
	{
		class Player
		{
			public long Id;
			public readonly List<Post> Posts = new List<Post>();
			public Guild Guild;
		}

		readonly Dictionary<NetConnection, Player> m_players = new Dictionary<NetConnection, Player>();
		readonly Dictionary<int, Guild> m_guilds = new Dictionary<int, Guild>();
		long m_lastPlayerId;
		long m_lastPostNo;
		int m_lastGuildId;

		/// <summary>
		/// Puts a copy of the mail, with a new number, in the mailbox of every player that has asked so far.
		/// </summary>
		public void SendPost(Post post)
		{
			lock (m_players)
			{
				foreach (Player player in m_players.Values)
				{
					Post copy = new Post();
					copy.postNo = ++m_lastPostNo;
					copy.formNo = post.formNo;
					copy.formParam1 = post.formParam1;
					copy.sName = post.sName;
					copy.title = post.title;
					copy.body = post.body;
					copy.endTime = post.endTime;
					copy.postAttachList = new List<PostAttach>(post.postAttachList);
					player.Posts.Add(copy);
				}
			}
		}

		/// <summary>
		/// The results of a mail or guild request, null for any other request (and then returnCode is 0); on an
		/// error the results are null too.
		/// </summary>
		public object[] Answer(NetConnection connection, string methodName, object[] args, out sbyte returnCode)
		{
			returnCode = 0;
			lock (m_players)
			{
				Player player;
				if (!m_players.TryGetValue(connection, out player))
				{
					player = new Player();
					player.Id = ++m_lastPlayerId;
					m_players[connection] = player;
				}

				switch (methodName)
				{
					case "getSyncInfoPostOPR":
						return new object[] { player.Posts.Count > 0 ? eSyncFlagGlobal.Added : eSyncFlagGlobal.None, player.Posts.Count, DateTime.UtcNow };
					case "postSyncOPR":
						return PostSync(player);
					case "takePostOPR":
						return TakePost(player, (long)args[0], out returnCode);
					case "deletePostOPR":
						return DeletePost(player, (long)args[0], out returnCode);
					case "createGuildOPR":
						return CreateGuild(player, (string)args[0], (short)args[1], (bool)args[2], (int)args[3], out returnCode);
					case "requestJoinGuildOPR":
						return RequestJoinGuild(player, (int)args[0], out returnCode);
					case "getMyGuildOPR":
						if (player.Guild == null)
						{
							returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_MEMBER;
							return null;
						}
						return new object[] { player.Guild, DateTime.UtcNow };
					case "leaveGuildOPR":
						return LeaveGuild(player, (int)args[0], out returnCode);
				}
				returnCode = 0;
				return null;
			}
		}

		// no change is kept for each client, so every sync is the whole list; mails past their time go, as deleted
		object[] PostSync(Player player)
		{
			List<long> deleted = new List<long>();
			for (int i = player.Posts.Count - 1; i >= 0; i--)
			{
				if (player.Posts[i].endTime < DateTime.UtcNow)
				{
					deleted.Add(player.Posts[i].postNo);
					player.Posts.RemoveAt(i);
				}
			}
			return new object[] { new List<Post>(player.Posts), deleted, DateTime.UtcNow, eSyncReqType.AllSync };
		}

		object[] TakePost(Player player, long postNo, out sbyte returnCode)
		{
			Post post = player.Posts.Find(x => x.postNo == postNo);
			returnCode = (sbyte)(post == null ? PostErrorCode.NotExist : post.bTakeAttach ? PostErrorCode.AlreadyTaken : PostErrorCode.Ok);
			if (returnCode != 0)
				return null;

			post.bTakeAttach = true;
			List<SvrRewardItem> items = new List<SvrRewardItem>();
			foreach (PostAttach attach in post.postAttachList)
			{
				SvrRewardItem item = new SvrRewardItem();
				item.Vnum = attach.vnum;
				item.Cnt = attach.data0;
				items.Add(item);
			}
			return new object[] { post, items, DateTime.UtcNow };
		}

		object[] DeletePost(Player player, long postNo, out sbyte returnCode)
		{
			Post post = player.Posts.Find(x => x.postNo == postNo);
			returnCode = (sbyte)(post == null ? PostErrorCode.NotExist : PostErrorCode.Ok);
			if (returnCode != 0)
				return null;

			player.Posts.Remove(post);
			return new object[] { post, DateTime.UtcNow };
		}

		object[] CreateGuild(Player player, string name, short mark, bool autoJoin, int joinLevel, out sbyte returnCode)
		{
			returnCode = 0;
			if (player.Guild != null)
				returnCode = (sbyte)GUILD_ERROR_CODE_E.ALREADY_JOINED;
			foreach (Guild other in m_guilds.Values)
			{
				if (other.GName == name)
					returnCode = (sbyte)GUILD_ERROR_CODE_E.DUPLICATED_NAME;
			}
			if (returnCode != 0)
				return null;

			Guild guild = new Guild(name, mark, autoJoin, joinLevel, player.Id);
			guild.GId = ++m_lastGuildId;
			m_guilds[guild.GId] = guild;
			Join(player, guild);
			return new object[] { guild, DateTime.UtcNow, 0 };
		}

		object[] RequestJoinGuild(Player player, int gId, out sbyte returnCode)
		{
			Guild guild;
			m_guilds.TryGetValue(gId, out guild);
			returnCode = 0;
			if (guild == null)
				returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_EXISTED;
			else if (player.Guild != null)
				returnCode = (sbyte)GUILD_ERROR_CODE_E.ALREADY_JOINED;
			else if (guild.IsReqJoin(player.Id))
				returnCode = (sbyte)GUILD_ERROR_CODE_E.ALREADY_REQUESTER;
			if (returnCode != 0)
				return null;

			if (guild.AutoJoin)
			{
				Join(player, guild);
			}
			else
			{
				GuildUserInfo requester = new GuildUserInfo();
				requester.Id = player.Id;
				requester.GId = gId;
				guild.ReqMemberDic[player.Id] = requester;
			}
			return new object[] { guild.AutoJoin, DateTime.UtcNow };
		}

		object[] LeaveGuild(Player player, int gId, out sbyte returnCode)
		{
			returnCode = 0;
			if (player.Guild == null || player.Guild.GId != gId)
			{
				returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_MEMBER;
				return null;
			}

			player.Guild.MemberDic.Remove(player.Id);
			if (player.Guild.MemberDic.Count == 0)
				m_guilds.Remove(gId);
			player.Guild = null;
			return new object[] { true };
		}

		static void Join(Player player, Guild guild)
		{
			GuildUserInfo member = new GuildUserInfo();
			member.Id = player.Id;
			member.GId = guild.GId;
			guild.MemberDic[player.Id] = member;
			player.Guild = guild;
		}
	}
}
