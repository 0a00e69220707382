// Stand-in for the game server's mail, guild, friend and arena services: the plain state the client's PostMgr,
// GuildMgr, FriendMgr and ArenaMgr work against, kept for each lord (the lord signed in on the link; its id is the
// player's id everywhere). A new lord's mailbox holds the mails of Grant.txt (the starting grant's); the player
// syncs, takes (once) and deletes them. A player creates a guild (and is its master), joins one (at once where it
// joins automatically, else as a request the master accepts or rejects), changes its notice and settings, hands it
// over, kicks a member, leaves it and deletes it; the last one out deletes it. The other lords are found by name,
// asked as friends, accepted or rejected, deleted (ten a day), and sent gifts that the friend takes (a gift sent adds
// a friend point to the sender, the next to that friend going after the daily reset, and a gift taken one to the taker;
// founding a guild takes Const.c_iCreateGuildGold in gold); the lords of Grant.txt have asked each new lord, and send
// one that accepts a gift. The lords are the arena's rankers, ranked in the order they were made, a win over a lord ranked
// above swapping the two; those ranked above a lord are its opponents, asked for with the arena team each one sent
// and its power; a match is kept in both lords' logs at its end. A guild's founding starts its mana spring's day; it
// keeps its mana spring's attendees of the day; the guilds rank on the Golden Island by their members' league scores
// summed. A lord of Grant.txt holds its guild line's guild (asking approval), another has asked to join each new guild,
// and a new guild starts with Grant.txt's guild points; its master opens a dinner with them (to the day's end), which
// each member joins once for the first reward of the client's guildMeetingRewardList. A request whose target is missing or in the wrong state gets the error code the client reads; every other
// request is left to the plain answer. Times are this machine's clock.
using System;
using System.Collections.Generic;
using System.Text.Json;
using ArenaSystem;
using FriendSystem;
using GuildSystem;
using LeagueSystem;
using PostSystem;

namespace GameServer
{
	public class Social
	{
		class Player
		{
			public readonly List<Post> Posts = new List<Post>();
			public Guild Guild;
			public readonly Dictionary<long, MyFriend> Friends = new Dictionary<long, MyFriend>();
			// the requests to this player, by the asking lord's id
			public readonly Dictionary<long, ReqFriend> Requests = new Dictionary<long, ReqFriend>();
			// the gifts to this player, by the giving lord's id
			public readonly Dictionary<long, FriendGift> Gifts = new Dictionary<long, FriendGift>();
		}

		// the gift a friend sends (CooperativeMemberMenu.SendSupportFriend: 10)
		const int c_Gift = 10;

		readonly Lords m_lords;
		readonly Dictionary<long, Player> m_players = new Dictionary<long, Player>();
		readonly Dictionary<int, Guild> m_guilds = new Dictionary<int, Guild>();
		long m_lastPostNo;
		int m_lastGuildId;

		public Social(Lords lords)
		{
			m_lords = lords;
			// the guilds that the other lords of Grant.txt hold, each asking approval of a join
			foreach (KeyValuePair<string, string> held in Grant.Guilds)
			{
				LordInfo master = m_lords.Named(held.Value);
				Guild guild = new Guild(held.Key, 1, false, 1, master.Id);
				guild.GId = ++m_lastGuildId;
				m_guilds[guild.GId] = guild;
				Join(master, Of(master), guild);
			}
		}

		Player Of(LordInfo lord)
		{
			Player player;
			if (!m_players.TryGetValue(lord.Id, out player))
			{
				player = new Player();
				m_players[lord.Id] = player;
				foreach (Post mail in Grant.Mails)
				{
					Post copy = new Post();
					copy.postNo = ++m_lastPostNo;
					copy.endTime = mail.endTime;
					copy.formNo = mail.formNo;
					copy.postAttachList = new List<PostAttach>(mail.postAttachList);
					player.Posts.Add(copy);
				}
				// the other lords of Grant.txt have asked it to be their friend
				foreach (Lords.Lord other in m_lords.Others)
				{
					if (other.Info.Id != lord.Id)
						player.Requests[other.Info.Id] = Friend<ReqFriend>(lord.Id, other.Info);
				}
			}
			return player;
		}

		LordInfo LordOf(long id)
		{
			Lords.Lord lord = m_lords.ById(id);
			return lord == null ? null : lord.Info;
		}

		/// <summary>
		/// The results of a mail, guild, friend or arena request, null for any other request (and then returnCode is
		/// 0); on an error the results are null too.
		/// </summary>
		public object[] Answer(Lords.Lord signedIn, string methodName, object[] args, out sbyte returnCode)
		{
			returnCode = 0;
			LordInfo lord = signedIn.Info;
			Player player = Of(lord);
			DateTime now = DateTime.UtcNow;
			switch (methodName)
			{
				case "getSyncInfoPostOPR":
					return new object[] { player.Posts.Count > 0 ? eSyncFlagGlobal.Added : eSyncFlagGlobal.None, player.Posts.Count, now };
				case "postSyncOPR":
					return PostSync(player);
				case "takePostOPR":
					return TakePost(signedIn, player, (long)args[0], out returnCode);
				case "deletePostOPR":
					return DeletePost(player, (long)args[0], out returnCode);

				case "createGuildOPR":
					return CreateGuild(lord, player, (string)args[0], (short)args[1], (bool)args[2], (int)args[3], out returnCode);
				case "requestJoinGuildOPR":
					return RequestJoinGuild(lord, player, (int)args[0], out returnCode);
				case "getMyGuildOPR":
					if (player.Guild == null)
					{
						returnCode = (sbyte)GuildErrorCode.NOT_EXIST_GUILD;
						return null;
					}
					return new object[] { player.Guild, now };
				case "getMyGuildBasicInfoOPR":
					return new object[] { player.Guild != null ? player.Guild.GId : 0, player.Guild != null ? player.Guild.GName : string.Empty };
				case "getGuildOPR":
				case "getGuildMemberOPR":
				case "getReqGuildMemberOPR":
				case "updateGuildNoticeOPR":
				case "updateGuildInfoOPR":
				case "cancelJoinGuildOPR":
				case "acceptJoinGuildOPR":
				case "rejectJoinGuildOPR":
				case "kickGuildMemberOPR":
				case "handOverGuildMasterOPR":
				case "deleteGuildOPR":
				case "leaveGuildOPR":
				case "getAttendPlayerListOPR":
				case "attendGuildOPR":
				case "openGuildMeetingOPR":
				case "getMeetingPlayerListOPR":
				case "joinGuildMeetingOPR":
					return GuildRequest(lord, player, methodName, args, out returnCode);
				case "getRecommandGuildListOPR":
					return new object[] { new List<Guild>(m_guilds.Values).FindAll(x => x != player.Guild), now };
				case "getRequestGuildOPR":
					return new object[] { new List<Guild>(m_guilds.Values).FindAll(x => x.IsReqJoin(lord.Id)), now };
				case "sendSearchGuildInfoOPR":
				{
					Guild found = new List<Guild>(m_guilds.Values).Find(x => x.GName == (string)args[0]);
					if (found == null)
						returnCode = (sbyte)GuildErrorCode.NOT_EXIST_GUILD;
					return found == null ? null : new object[] { found };
				}

				// the Golden Island's guild ranking; last week's is the kept standing, as no past week is kept
				case "sendGetTopGuilRankListOPR":
					return new object[] { GuildRanking() };
				case "sendGetLastWeekGuildRankListOPR":
				{
					List<LeagueGuildRankWeek> week = new List<LeagueGuildRankWeek>();
					foreach (LeagueGuildRankNow record in GuildRanking())
					{
						LeagueGuildRankWeek entry = record.makeGRankWeekFromRankNow();
						entry.WeeklyRank = week.Count + 1;
						week.Add(entry);
					}
					return new object[] { week };
				}
				case "sendNearRankAndTopGuildRankOPR":
				{
					// the lord's league answer (the lords near it, its record and rank) with the guilds' ranking first
					object[] near = m_lords.Answer(signedIn, "sendNearRankAndTopRankOPR", args, out returnCode);
					near[0] = GuildRanking();
					return near;
				}

				case "getSyncInfoOPR":
					return new object[] { Flag(player.Friends.Count), Flag(player.Requests.Count), Flag(player.Gifts.Count), now };
				case "myFriendSyncOPR":
					// each entry brought up to date from its lord (its guild now); the deletions left today and their
					// reset, the stand-in's daily one
					foreach (MyFriend friend in player.Friends.Values)
						LordOf(friend.fId).SyncMyInfoToFriend(friend);
					return new object[] { new List<MyFriend>(player.Friends.Values), (short)(Const.c_iMaxDeleteFriendCount - signedIn.FriendDeletes),
						DailyReset(), now, eSyncReqType.AllSync };
				case "reqFriendSyncOPR":
					return new object[] { new List<ReqFriend>(player.Requests.Values), now, eSyncReqType.AllSync };
				case "friendGiftSyncOPR":
					return new object[] { new List<FriendGift>(player.Gifts.Values), now, eSyncReqType.AllSync };
				case "getRecommandListOPR":
				{
					List<ReqFriend> others = new List<ReqFriend>();
					foreach (Lords.Lord other in m_lords.All)
					{
						if (other.Info.Id != lord.Id && !player.Friends.ContainsKey(other.Info.Id))
							others.Add(Friend<ReqFriend>(lord.Id, other.Info));
					}
					return new object[] { others, now };
				}
				case "sendSearchFriendInfoOPR":
					foreach (Lords.Lord other in m_lords.All)
					{
						if (other.Info.PlayerName == (string)args[0])
							return new object[] { Friend<ReqFriend>(lord.Id, other.Info) };
					}
					returnCode = (sbyte)FriendErrorCode.NotExist;
					return null;
				case "requestFriendOPR":
				case "acceptFriendOPR":
				case "rejectFriendOPR":
				case "deleteFriendOPR":
				case "sendGiftOPR":
				case "takeGiftOPR":
					return FriendRequest(signedIn, player, methodName, args, out returnCode);

				case "sendMyArenaInfo":
					return new object[] { true, ArenaOf(signedIn) };
				case "updateMyArenaHeroOPR":
					// the arena team as sent
					signedIn.ArenaTeam.Clear();
					signedIn.ArenaTeam.AddRange((List<short>)args[1]);
					return new object[] { false, Rank(lord.Id) };
				case "getOtherArenaOPR":
					// the lord asked for, with its arena team
					return new object[] { ArenaOf(m_lords.ById((long)args[1])) };
				case "sendEndArenaBattleOPR":
				{
					// a win over a lord ranked above swaps the two ranks; the gems as they are
					Lords.Lord defender = m_lords.ById((long)args[0]);
					int before = Rank(lord.Id);
					if ((bool)args[1] && defender.ArenaOrder < signedIn.ArenaOrder)
					{
						long order = defender.ArenaOrder;
						defender.ArenaOrder = signedIn.ArenaOrder;
						signedIn.ArenaOrder = order;
					}
					ArenaResultInfo result = new ArenaResultInfo();
					result.resultMyRank = Rank(lord.Id);
					// the match kept in both lords' logs, with their ranks after it: type 1 the attacker's win, 2 its loss
					// (ArenaLogCell)
					ArenaLog log = new ArenaLog();
					log.LogType = (byte)((bool)args[1] ? 1 : 2);
					log.AttId = lord.Id;
					log.AttName = lord.PlayerName;
					log.AttLevel = lord.LordLevel;
					log.AttRank = Rank(lord.Id);
					log.DefName = defender.Info.PlayerName;
					log.DefLevel = defender.Info.LordLevel;
					log.DefRank = Rank(defender.Info.Id);
					log.LogTime = now;
					signedIn.ArenaLogs.Add(log);
					defender.ArenaLogs.Add(log);
					return new object[] { result, now.Ticks, before, lord.Gem };
				}
				case "getArenaLogOPR":
					return new object[] { new List<ArenaLog>(signedIn.ArenaLogs), now };
				case "getMyArenaRankOPR":
					return new object[] { false, Rank(lord.Id), now };
				case "getArenaRankerListOPR":
				{
					List<Arena> rankers = new List<Arena>();
					foreach (Lords.Lord other in m_lords.All)
						rankers.Add(ArenaOf(other));
					return new object[] { rankers, now };
				}
				case "getArenaTargetOPR":
				{
					// the lords ranked above it (the client turns away one that is not, ArenaPartnerCell.cs:57)
					List<ArenaDTO> targets = new List<ArenaDTO>();
					foreach (Lords.Lord other in m_lords.All)
					{
						if (Rank(other.Info.Id) >= Rank(lord.Id))
							continue;
						ArenaDTO target = new ArenaDTO();
						target.Id = other.Info.Id;
						target.PlayerName = other.Info.PlayerName;
						target.LordLevel = other.Info.LordLevel;
						target.LordIcon = other.Info.LordIcon;
						target.Rank = Rank(other.Info.Id);
						target.BattlePower = ArenaOf(other).BattlePower;
						targets.Add(target);
					}
					return new object[] { targets };
				}
			}
			return null;
		}

		static eSyncFlagGlobal Flag(int count)
		{
			return count > 0 ? eSyncFlagGlobal.Added : eSyncFlagGlobal.None;
		}

		// the lord's arena entry, with its arena team in its slots and their power summed
		Arena ArenaOf(Lords.Lord lord)
		{
			Arena arena = new Arena();
			lord.Info.SyncMyInfoToArena(arena);
			arena.Rank = Rank(lord.Info.Id);
			for (int slot = 0; slot < lord.ArenaTeam.Count; slot++)
			{
				HeroInfo hero = lord.Hero(lord.ArenaTeam[slot]);
				if (hero == null)
					continue;
				ArenaHero arenaHero = new ArenaHero();
				hero.SyncMyInfoToArenaHero(arenaHero);
				arenaHero.LocNo = (byte)slot;
				arenaHero.HitPoint = Lords.ArenaHeroHitPoint(hero.HeroId);
				arenaHero.AttackDamage = Lords.ArenaHeroAttack(hero.HeroId);
				arenaHero.BattlePower = Lords.ArenaHeroPower(hero);
				arena.BattlePower += arenaHero.BattlePower;
				arena.heroList.Add(arenaHero);
			}
			return arena;
		}

		// the guilds' Golden Island records, ranked by their score: the sum of their members' scores in all
		List<LeagueGuildRankNow> GuildRanking()
		{
			List<LeagueGuildRankNow> ranking = new List<LeagueGuildRankNow>();
			foreach (Guild guild in m_guilds.Values)
			{
				LeagueGuildRankNow record = new LeagueGuildRankNow(0, guild.GId, guild.GName, guild.GMark);
				foreach (long member in guild.MemberDic.Keys)
					record.GTopScore += m_lords.ById(member).League.TopScore;
				ranking.Add(record);
			}
			ranking.Sort((x, y) => y.GTopScore.CompareTo(x.GTopScore));
			return ranking;
		}

		// the arena rank: the lords' arena order (the order they were made in, a won match swapping two)
		int Rank(long id)
		{
			long order = m_lords.ById(id).ArenaOrder;
			int rank = 1;
			foreach (Lords.Lord other in m_lords.All)
			{
				if (other.ArenaOrder < order)
					rank++;
			}
			return rank;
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

		object[] TakePost(Lords.Lord lord, Player player, long postNo, out sbyte returnCode)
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
				items.Add(m_lords.Give(lord, item));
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

		object[] CreateGuild(LordInfo lord, Player player, string name, short mark, bool autoJoin, int joinLevel, out sbyte returnCode)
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

			Guild guild = new Guild(name, mark, autoJoin, joinLevel, lord.Id);
			guild.GId = ++m_lastGuildId;
			m_guilds[guild.GId] = guild;
			Join(lord, player, guild);
			// the lords of Grant.txt's guildasker lines have asked to join it; it starts with Grant.txt's guild points
			foreach (string asker in Grant.GuildAskers)
				Ask(m_lords.Named(asker), guild);
			guild.GPoint = Grant.GuildPoint;
			// the mana spring's day, which ends at the next midnight of this machine's clock (as getAttendPlayerListOPR)
			guild.AttendTime = DailyReset();
			// the founding fee the client checks (Const.c_iCreateGuildGold)
			lord.Gold -= Const.c_iCreateGuildGold;
			return new object[] { guild, DateTime.UtcNow, lord.Gold };
		}

		object[] RequestJoinGuild(LordInfo lord, Player player, int gId, out sbyte returnCode)
		{
			Guild guild;
			m_guilds.TryGetValue(gId, out guild);
			returnCode = 0;
			if (guild == null)
				returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_EXISTED;
			else if (player.Guild != null)
				returnCode = (sbyte)GUILD_ERROR_CODE_E.ALREADY_JOINED;
			else if (guild.IsReqJoin(lord.Id))
				returnCode = (sbyte)GUILD_ERROR_CODE_E.ALREADY_REQUESTER;
			if (returnCode != 0)
				return null;

			if (guild.AutoJoin)
			{
				Join(lord, player, guild);
			}
			else
			{
				Ask(lord, guild);
			}
			return new object[] { guild.AutoJoin, DateTime.UtcNow };
		}

		void Ask(LordInfo lord, Guild guild)
		{
			GuildUserInfo requester = new GuildUserInfo();
			lord.SyncMyInfoToGuild(requester);
			requester.GId = guild.GId;
			guild.ReqMemberDic[lord.Id] = requester;
		}

		// the requests on one guild (args[0]): the guild must be there; changing it is its master's, a target
		// (args[1]) a member or requester of it
		object[] GuildRequest(LordInfo lord, Player player, string methodName, object[] args, out sbyte returnCode)
		{
			returnCode = 0;
			Guild guild;
			m_guilds.TryGetValue(Convert.ToInt32(args[0]), out guild);
			if (guild == null)
			{
				returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_EXISTED;
				return null;
			}
			bool master = guild.MasterId == lord.Id;
			long targetId = args.Length > 1 && args[1] is long ? (long)args[1] : 0;
			DateTime now = DateTime.UtcNow;
			switch (methodName)
			{
				case "getGuildOPR":
					return new object[] { guild, now };
				case "getGuildMemberOPR":
					foreach (GuildUserInfo member in guild.MemberDic.Values)
						LordOf(member.Id).SyncMyInfoToGuild(member);
					return new object[] { new List<GuildUserInfo>(guild.MemberDic.Values), now, guild.serialUpdateGuildMember };
				case "getReqGuildMemberOPR":
					return new object[] { new List<GuildUserInfo>(guild.ReqMemberDic.Values), now, guild.serialUpdateReqGuildMember };
				case "cancelJoinGuildOPR":
					if (!guild.ReqMemberDic.Remove(lord.Id))
						returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_REQUESTER;
					return returnCode != 0 ? null : new object[] { now };
				case "leaveGuildOPR":
					if (player.Guild != guild)
					{
						returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_MEMBER;
						return null;
					}
					Leave(lord.Id, guild);
					return new object[] { true };
				case "getAttendPlayerListOPR":
				case "attendGuildOPR":
				{
					// the mana spring's attendees of the day, which ends at the next midnight of this machine's clock
					DateTime end = DailyReset();
					if (guild.AttendTime != end)
					{
						guild.ClearAttendPlayer();
						guild.AttendTime = end;
					}
					if (methodName == "attendGuildOPR")
					{
						guild.MemberDic[lord.Id].AttendTime = end;
						guild.AddAttendPlayer(guild.MemberDic[lord.Id]);
					}
					guild.AttendCount = (byte)guild.AttendPlayer.Count;
					return new object[] { end, now, new List<GuildUserInfoDTO>(guild.AttendPlayer) };
				}
				case "getMeetingPlayerListOPR":
					return new object[] { guild.MeetingTime, now, new List<GuildUserInfoDTO>(guild.MeetingPlayer) };
				case "joinGuildMeetingOPR":
				{
					// a member joins the open dinner once, given the first entry of the client's guildMeetingRewardList
					// (its Min)
					if (guild.MeetingTime <= now)
						returnCode = (sbyte)GUILD_ERROR_CODE_E.CANNNT_JOIN_EVENT;
					else if (!guild.IsGuildMember(lord.Id))
						returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_MEMBER;
					else if (guild.GetStateJoinMeeting(lord.Id) == 1)
						returnCode = (sbyte)GUILD_ERROR_CODE_E.ALREADY_EVENT_JOIN;
					if (returnCode != 0)
						return null;
					guild.MemberDic[lord.Id].MeetingTime = guild.MeetingTime;
					guild.AddMeetingPlayer(guild.MemberDic[lord.Id]);
					JsonElement first = PlanData.Table("guildMeetingRewardList")[0];
					SvrRewardItem item = new SvrRewardItem();
					item.Vnum = first.GetProperty("ItemId").GetInt32();
					item.Cnt = first.GetProperty("Min").GetInt32();
					m_lords.Give(m_lords.ById(lord.Id), item);
					GuildReward reward = new GuildReward();
					reward.itemVnum = item.Vnum;
					reward.itemCnt = item.Cnt;
					return new object[] { guild.MeetingTime, now, reward, new List<GuildUserInfoDTO>(guild.MeetingPlayer) };
				}
			}

			if (!master)
			{
				returnCode = (sbyte)GUILD_ERROR_CODE_E.NO_AUTHORIZED;
				return null;
			}
			switch (methodName)
			{
				case "openGuildMeetingOPR":
					// the dinner takes its points (Const.c_iGuildMeetingPt) and lasts to the day's end, as the mana spring's day
					if (guild.GPoint < Const.c_iGuildMeetingPt)
					{
						returnCode = (sbyte)GUILD_ERROR_CODE_E.INSUFFICIENT_FUNDS;
						return null;
					}
					guild.GPoint -= Const.c_iGuildMeetingPt;
					guild.MeetingTime = DailyReset();
					guild.ClearMeetingPlayer();
					return new object[] { guild.MeetingTime, now, guild.GPoint };
				case "updateGuildNoticeOPR":
					guild.Notice = (string)args[1];
					return new object[] { now };
				case "updateGuildInfoOPR":
					guild.GMark = (short)args[1];
					guild.AutoJoin = (bool)args[2];
					guild.JoinLevel = (int)args[3];
					return new object[] { now };
				case "acceptJoinGuildOPR":
				case "rejectJoinGuildOPR":
				{
					LordInfo target = LordOf(targetId);
					if (!guild.ReqMemberDic.Remove(targetId) || target == null)
					{
						returnCode = (sbyte)GUILD_ERROR_CODE_E.REQUESTER_NOT_EXIST;
						return null;
					}
					if (methodName == "acceptJoinGuildOPR")
					{
						if (Of(target).Guild != null)
						{
							returnCode = (sbyte)GUILD_ERROR_CODE_E.ALREADY_JOINED_DIFFERENT_GUILD;
							return null;
						}
						Join(target, Of(target), guild);
					}
					return new object[] { true };
				}
				case "kickGuildMemberOPR":
				case "handOverGuildMasterOPR":
					if (targetId == lord.Id || !guild.IsGuildMember(targetId))
					{
						returnCode = (sbyte)GUILD_ERROR_CODE_E.NOT_MATCHED_MEMBER;
						return null;
					}
					if (methodName == "kickGuildMemberOPR")
						Leave(targetId, guild);
					else
						guild.MasterId = targetId;
					return new object[] { true };
				case "deleteGuildOPR":
					foreach (long member in new List<long>(guild.MemberDic.Keys))
						Leave(member, guild);
					return new object[] { true };
			}
			return null;
		}

		void Join(LordInfo lord, Player player, Guild guild)
		{
			GuildUserInfo member = new GuildUserInfo();
			lord.SyncMyInfoToGuild(member);
			member.GId = guild.GId;
			member.GName = guild.GName;
			guild.MemberDic[lord.Id] = member;
			guild.serialUpdateGuildMember++;
			player.Guild = guild;
			lord.GName = guild.GName;
		}

		void Leave(long id, Guild guild)
		{
			guild.MemberDic.Remove(id);
			guild.serialUpdateGuildMember++;
			LordInfo lord = LordOf(id);
			Of(lord).Guild = null;
			lord.GName = string.Empty;
			if (guild.MemberDic.Count == 0)
				m_guilds.Remove(guild.GId);
		}

		// the stand-in's daily reset: the next midnight of this machine's clock
		static DateTime DailyReset()
		{
			return DateTime.Today.AddDays(1).ToUniversalTime();
		}

		// the other lord as one of this lord's friend entries
		static T Friend<T>(long id, LordInfo other) where T : FriendBase, new()
		{
			T friend = new T();
			other.SyncMyInfoToFriend(friend);
			friend.Id = id;
			return friend;
		}

		// the requests on another lord (args[0])
		object[] FriendRequest(Lords.Lord signedIn, Player player, string methodName, object[] args, out sbyte returnCode)
		{
			returnCode = 0;
			LordInfo lord = signedIn.Info;
			LordInfo other = LordOf((long)args[0]);
			if (other == null || other.Id == lord.Id)
			{
				returnCode = (sbyte)(other == null ? FriendErrorCode.NotExist : FriendErrorCode.CantDoItForMe);
				return null;
			}
			Player otherPlayer = Of(other);
			DateTime now = DateTime.UtcNow;
			switch (methodName)
			{
				case "requestFriendOPR":
					if (player.Friends.ContainsKey(other.Id))
					{
						returnCode = (sbyte)FriendErrorCode.AlreadyFriend;
						return null;
					}
					otherPlayer.Requests[lord.Id] = Friend<ReqFriend>(other.Id, lord);
					return new object[] { now };
				case "acceptFriendOPR":
				case "rejectFriendOPR":
					if (!player.Requests.Remove(other.Id))
					{
						returnCode = (sbyte)FriendErrorCode.NotReqFriend;
						return null;
					}
					if (methodName == "rejectFriendOPR")
						return new object[] { Friend<ReqFriend>(lord.Id, other) };
					otherPlayer.Requests.Remove(lord.Id);
					otherPlayer.Friends[lord.Id] = Friend<MyFriend>(other.Id, lord);
					player.Friends[other.Id] = Friend<MyFriend>(lord.Id, other);
					// a lord of Grant.txt sends its new friend a gift, the client's own
					foreach (Lords.Lord grant in m_lords.Others)
					{
						if (grant.Info.Id == other.Id)
						{
							FriendGift gift = new FriendGift(lord.Id, other.Id, c_Gift);
							other.SyncMyInfoToFriendGift(gift);
							gift.Id = lord.Id;
							player.Gifts[other.Id] = gift;
						}
					}
					return new object[] { player.Friends[other.Id] };
				case "deleteFriendOPR":
				{
					MyFriend friend;
					if (!player.Friends.TryGetValue(other.Id, out friend))
					{
						returnCode = (sbyte)FriendErrorCode.NotFriend;
						return null;
					}
					player.Friends.Remove(other.Id);
					otherPlayer.Friends.Remove(lord.Id);
					// the deletions left today (the client refuses one at none left)
					signedIn.FriendDeletes++;
					return new object[] { friend, (short)(Const.c_iMaxDeleteFriendCount - signedIn.FriendDeletes), DailyReset(), now };
				}
				case "sendGiftOPR":
				{
					MyFriend friend;
					if (!player.Friends.TryGetValue(other.Id, out friend))
					{
						returnCode = (sbyte)FriendErrorCode.NotFriend;
						return null;
					}
					FriendGift gift = new FriendGift(other.Id, lord.Id, (int)args[1]);
					lord.SyncMyInfoToFriendGift(gift);
					gift.Id = other.Id;
					otherPlayer.Gifts[lord.Id] = gift;
					// the next gift to that friend goes after the daily reset
					friend.sendTime = DailyReset();
					// a gift sent adds a friend point, as the client counts it (CooperativeMemberMenu)
					lord.FriendShip++;
					return new object[] { friend, now };
				}
				case "takeGiftOPR":
				{
					FriendGift gift;
					if (!player.Gifts.TryGetValue(other.Id, out gift))
					{
						returnCode = (sbyte)FriendErrorCode.NotExistGift;
						return null;
					}
					player.Gifts.Remove(other.Id);
					// a gift taken adds a friend point, as the client counts it (CooperativeMemberMenu.takeGiftOPRDelegate)
					lord.FriendShip++;
					return new object[] { gift };
				}
			}
			return null;
		}
	}
}
