// Stand-in for the game server's lord (account) service and the requests that act on a lord: the lords it makes, kept
// while it runs, one for each user (the sign-in service's id that the client sends as UserInfo.UserName), and what the
// client reads back of each (the lord with its items, equipment and parties, heroes, soul stones, adventure clears,
// coin-exchange entries, production). A user with no lord gets NotExist, which sends the client to make one; a lord is
// made with the name the player gives (a name in use gets AlreadyExistName) and the entries of Grant.txt. The link a
// lord signs in on is that lord's. A value that the client sets from an answer is the kept one, changed only by what
// the request names; no price, chance, reward or timer is the stand-in's own: where the client's own table or code
// names one, the answer applies it, else a gold or gem count stays as it is where the real server would charge or pay.
// So applied: a day's attendance entry (attendRewardElementDic); a coin-exchange reshuffle's cost
// (coinExchangeAmountElementDic), which puts the entries on sale again, and an entry's coins (the first of its type's
// row of coinExchangeDropElementDic); a gold offer's gems and gold, a summon's gems or gold (the timed ones free, the
// normal one for the day's first five), ten drawn for a ten summon, a friend-shop purchase's 50 friend points (the
// friend shop told by its box id), a trophy shop offer's trophies, a food's gems and count (its row's); a hero
// story stage's reward (kept as taken) and a new story's ticket; food's experience and the levels it reaches, a
// grade-up's soul stones and gold, a skill level's gold; the port's points (exchanged and spent), the fusion tokens of
// soul stones exchanged; a legend equipment make's gold or gems and materials; the training school's gems, gold, points
// and times; a hero step's and an act's crown rewards (the table's rows, each taken once); a won adventure or dungeon
// stage's lord and hero experience (to the lord and the heroes of the party played), gold and items (its row's Reward);
// an item's, equipment's and soul stone's sell price (their rows'); a fusion extraction's gold, a port slot's gold or
// gems, a magic society make's gold, or gems made now (its grade's row); a name change's 100 gems
// (ChangeUserNamePopup); a Golden Island battle's score as gold; the friend shop's offer of 20 shoes; the attendance's
// month (this machine's), moved on from a day taken on a new day; an abyss step won, kept as cleared, with its
// first-clear items, or its repeat items once cleared (its row's abyssReward). Last week's league ranking is the kept
// standing. Where the real server draws something, the first entry of that kind in Grant.txt is given (and kept). The
// other lords of Grant.txt are held from the start. The day's dungeon entries, abyss tickets, mine resets, trophy shop
// first offer, normal summon's free pulls and Golden Island plays and heroes used are counted, anew on each day of this
// machine's clock; the hero story keeps its page (moved on by a reward taken), its party's hit points and mana left,
// and stages, each against another lord's arena team, whose heroes' hit points and attack are their first level's in
// the client's table, and their power the client's formula's. Times are this machine's clock.
using System;
using System.Collections.Generic;
using System.Text.Json;
using ArenaSystem;
using LeagueSystem;
using Lidgren.Network;

namespace GameServer
{
	public class Lords
	{
		public class Lord
		{
			public LordInfo Info;
			public byte Push = 1;
			public readonly List<HeroInfo> Heroes = new List<HeroInfo>();
			public readonly List<SvrSoulStone> SoulStones = new List<SvrSoulStone>();
			// adventure clears by map
			public readonly Dictionary<int, DicAdventure> Adventure = new Dictionary<int, DicAdventure>();
			public readonly List<SvrCoinExchange> CoinExchange = new List<SvrCoinExchange>();
			public SvrAbyss Abyss = new SvrAbyss();
			public readonly List<SvrDungeon> Dungeons = new List<SvrDungeon>();
			public SvrProductionTown Town = new SvrProductionTown();
			public SvrProductionMine Mine = (SvrProductionMine)Server.PlainValue(typeof(SvrProductionMine));
			public SvrProductionMagicSociety MagicSociety = new SvrProductionMagicSociety();
			// when the magic society's make is done (its grade's time from the make)
			public DateTime MagicSocietyEnd;
			public SvrProductionPort Port = (SvrProductionPort)Server.PlainValue(typeof(SvrProductionPort));
			public readonly List<SvrProductionTraining> Training = new List<SvrProductionTraining>();
			public SvrProductionFusion Fusion = new SvrProductionFusion();
			// achievement progress by its number
			public readonly Dictionary<int, SvrAchievement> Achievements = new Dictionary<int, SvrAchievement>();
			// the arena team: the hero in each slot, from the first
			public readonly List<short> ArenaTeam = new List<short>();
			// the arena's order, the least first: the order the lords were made in, a win over a lord ranked above
			// swapping the two
			public long ArenaOrder;
			// the arena matches it fought or was fought in, kept at each match's end
			public readonly List<ArenaLog> ArenaLogs = new List<ArenaLog>();
			// the Golden Island league's record: the day's plays and score, and the score in all
			public readonly LeagueRankNow League = new LeagueRankNow();
			// the hero story's stages, from the first
			public readonly List<SvrHeroStory> HeroStory = new List<SvrHeroStory>();
			// the friends deleted in the day (counted anew each day)
			public short FriendDeletes;
			// the day (this machine's clock) of the day's counts
			public DateTime Day = DateTime.Today;

			public HeroInfo Hero(int vnum)
			{
				return Heroes.Find(x => x.HeroId == vnum);
			}
		}

		// the coin kinds of the exchange lists (the client reads types 1 to 5), each with ten entries
		const int c_CoinExchangeTypes = 5;
		const int c_CoinExchangeEntries = 10;
		// the fusion points: the token, then one for each of the five attribute crystals
		const int c_FusionPoints = 6;
		// the shop's featured heroes; the last is the seed package's
		const int c_ShopMainHeroes = 6;
		// the dungeon (gold, 2001) and its entries a day
		const int c_DungeonMap = 2001;
		const int c_DungeonEntries = 3;
		// the week index the sign-in answers (the abyss entry's tickets: two, one from week 6 on)
		const byte c_IntervalWeek = 0;
		// the mine's rocks (MinePopup: five opens a day), and the magic society's makes a day (MagicsocietyPopup: of 5)
		const int c_MineRocks = 5;
		const int c_MagicSocietyMakes = 5;
		// the port's six slots, the first three open (the port's lock costs: none for those)
		const int c_PortSlots = 6;
		const int c_PortOpenSlots = 3;
		// the trophy shop's prices in trophies for each offer, a first purchase's and a later one's (ShopMenu.BuyConfirm)
		static readonly int[] s_TrophyFirstPrices = { 5, 10, 100, 100, 500 };
		static readonly int[] s_TrophyPrices = { 0, 10, 20, 20, 100 };
		// the mine's resets a day (MinePopup: of 3)
		const int c_MineResets = 3;
		// a name change's gems (ChangeUserNamePopup checks 100), and the shoes of the friend shop's offer 6
		// (FriendShopMenu shows 20)
		const int c_NameChangeGems = 100;
		const int c_FriendShopShoes = 20;
		// the training school's six slots (TrainingSlotInfo's open levels), the first open, and the gems that open each
		// (TrainingSlotInfo.needSlotOpenGemFee)
		const int c_TrainingSlots = 6;
		static readonly int[] s_TrainingOpenGems = { 1, 0, 100, 300, 500, 1000 };
		// the hero story's stages (three pages of four), and the slots of a stage's opponents
		const int c_HeroStoryStages = 12;
		const int c_HeroStorySlots = 9;
		// an arena or hero story opponent's hero: its hit points (half a battle's, as the client reads them) and attack,
		// from the hero's row of the client's table (its first level's)
		public static float ArenaHeroHitPoint(int heroId)
		{
			return HeroInitData(heroId, "HitPoint") / 2f;
		}

		public static float ArenaHeroAttack(int heroId)
		{
			return HeroInitData(heroId, "AttackDamage");
		}

		static float HeroInitData(int heroId, string ability)
		{
			return PlanData.Row("heroElementDic", heroId).GetProperty("heroInitData").GetProperty(ability).GetSingle();
		}

		// an arena or hero story opponent's hero's power: the client's formula (BaseObj.GetBattlePower) on its stats at its
		// level and grade (BaseObj.SetUpdateCharStat: the row's first level's, and its grade's growth for each level past
		// the first), the row's stats read as the client's StatData
		static readonly JsonSerializerOptions s_StatFields = new JsonSerializerOptions { IncludeFields = true };

		public static int ArenaHeroPower(HeroInfo hero)
		{
			JsonElement row = PlanData.Row("heroElementDic", hero.HeroId);
			JsonElement grow = row.GetProperty("heroGrowData");
			JsonElement growth = grow[Math.Clamp((int)hero.HeroGrade, 0, grow.GetArrayLength() - 1)];
			BaseObj stats = new BaseObj();
			stats.heroStatus = JsonSerializer.Deserialize<StatData>(row.GetProperty("heroInitData"), s_StatFields)
				+ JsonSerializer.Deserialize<StatData>(growth, s_StatFields) * (hero.HeroLevel - 1);
			return stats.GetBattlePower();
		}

		readonly Dictionary<string, Lord> m_lords = new Dictionary<string, Lord>();
		readonly Dictionary<NetConnection, Lord> m_links = new Dictionary<NetConnection, Lord>();
		long m_lastId;
		long m_lastSerial;
		readonly List<Lord> m_others = new List<Lord>();

		// the other lords of Grant.txt, made first, each with its heroes as its party and arena team
		public Lords()
		{
			foreach (KeyValuePair<string, List<short>> other in Grant.Lords)
			{
				Lord lord = NewLord(other.Key);
				foreach (short vnum in other.Value)
				{
					if (lord.Hero(vnum) == null)
						lord.Heroes.Add(NewHero(vnum, 1, 0));
				}
				SetParty(lord, (byte)eStageType.None, 0, new List<short>(other.Value));
				SetParty(lord, (byte)eStageType.Adventure, 0, new List<short>(other.Value));
				lord.ArenaTeam.AddRange(other.Value);
				m_lords["lord " + other.Key] = lord;
				m_others.Add(lord);
			}
		}

		/// <summary>
		/// The lord signed in on the link, null before one is.
		/// </summary>
		public Lord Of(NetConnection connection)
		{
			Lord lord;
			m_links.TryGetValue(connection, out lord);
			return lord;
		}

		public IEnumerable<Lord> All
		{
			get { return m_lords.Values; }
		}

		/// <summary>
		/// The lord with the id, null where none has it.
		/// </summary>
		public Lord ById(long id)
		{
			foreach (Lord lord in m_lords.Values)
			{
				if (lord.Info.Id == id)
					return lord;
			}
			return null;
		}

		public IEnumerable<Lord> Others
		{
			get { return m_others; }
		}

		// the other lord of Grant.txt of that name
		public LordInfo Named(string name)
		{
			foreach (Lord other in m_others)
			{
				if (other.Info.PlayerName == name)
					return other.Info;
			}
			return null;
		}

		/// <summary>
		/// False for a request that is not a lord's; the results are null on an error.
		/// </summary>
		public bool Answer(NetConnection connection, string methodName, object[] args, out object[] results, out sbyte returnCode)
		{
			results = null;
			returnCode = 0;
			if (methodName == "sendLordInfoOPR" || methodName == "createLordInfoOPR")
			{
				results = SignIn(connection, methodName, args, out returnCode);
				return true;
			}
			Lord lord = Of(connection);
			if (lord == null)
				return false;
			NewDay(lord);
			results = Answer(lord, methodName, args, out returnCode);
			return results != null || returnCode != 0;
		}

		object[] SignIn(NetConnection connection, string methodName, object[] args, out sbyte returnCode)
		{
			returnCode = 0;
			string user = ((UserInfo)args[0]).UserName;
			Lord lord;
			if (methodName == "createLordInfoOPR")
			{
				string name = (string)args[1];
				if (NameInUse(name))
				{
					returnCode = (sbyte)ErrorCode.AlreadyExistName;
					return null;
				}
				lord = NewLord(name);
				m_lords[user] = lord;
			}
			else if (!m_lords.TryGetValue(user, out lord))
			{
				returnCode = (sbyte)ErrorCode.NotExist;
				return null;
			}
			m_links[connection] = lord;
			NewDay(lord);
			lord.Info.ConTime = DateTime.Now;
			return new object[] { lord.Info, string.Empty, SecondsToDailyReset(), c_IntervalWeek, lord.Push };
		}

		bool NameInUse(string name)
		{
			foreach (Lord other in m_lords.Values)
			{
				if (other.Info.PlayerName == name)
					return true;
			}
			return false;
		}

		// a lord at level 1 with the entries of Grant.txt, its heroes as its main and adventure party
		Lord NewLord(string name)
		{
			Lord lord = new Lord();
			lord.Info = new LordInfo();
			lord.Info.Id = ++m_lastId;
			lord.Info.PlayerName = name;
			lord.Info.LordLevel = 1;
			lord.ArenaOrder = lord.Info.Id;
			lord.Info.LordIcon = 1;
			lord.Info.CreateDate = DateTime.Now;
			lord.Info.AttendMonth = (byte)DateTime.Today.Month;
			List<short> party = new List<short>();
			foreach (SvrRewardItem entry in Grant.Entries)
			{
				Give(lord, entry);
				if (TYPE_COMMON.FindType(entry.Vnum) == eItemKind.Hero)
					party.Add((short)entry.Vnum);
			}
			SetParty(lord, (byte)eStageType.None, 0, party);
			SetParty(lord, (byte)eStageType.Adventure, 0, new List<short>(party));

			SvrRewardItem featured = Grant.First(eItemKind.Hero);
			for (int i = 0; i < c_ShopMainHeroes; i++)
				lord.Info.ShopMainHero.Add(featured != null ? featured.Vnum : 0);
			for (int type = 1; type <= c_CoinExchangeTypes; type++)
				lord.CoinExchange.Add(NewCoinExchange(type));
			lord.Abyss.Map = 6001;
			SvrDungeon dungeon = new SvrDungeon();
			dungeon.Map = c_DungeonMap;
			dungeon.MaxCount = c_DungeonEntries;
			lord.Dungeons.Add(dungeon);
			lord.Fusion.Point = new List<int>(new int[c_FusionPoints]);
			lord.Mine.SlotOpen.AddRange(new int[c_MineRocks]);
			lord.Mine.ItemVnum.AddRange(new int[c_MineRocks]);
			lord.Mine.ItemCount.AddRange(new int[c_MineRocks]);
			lord.MagicSociety.UseMakeCount = c_MagicSocietyMakes;
			lord.Port.OpenCount = c_PortOpenSlots;
			SvrRewardItem stock = Grant.First(eItemKind.Item);
			for (int i = 0; i < c_PortSlots; i++)
			{
				// a slot past the open ones sells the first entry of its port table (PortItemCell reads table i - 2)
				if (i >= c_PortOpenSlots)
				{
					JsonElement entry = FirstDrop("productionPortElementDic", i - 2);
					stock = new SvrRewardItem();
					stock.Vnum = entry.GetProperty("ItemID").GetInt32();
					stock.Cnt = entry.GetProperty("ItemCnt").GetInt32();
				}
				lord.Port.ItemVnum.Add(stock.Vnum);
				lord.Port.ItemCount.Add(stock.Cnt);
				lord.Port.SoldOut.Add(false);
			}
			for (int i = 0; i < c_TrainingSlots; i++)
			{
				SvrProductionTraining slot = new SvrProductionTraining();
				slot.Slot = i;
				slot.Grade = 1;
				slot.LockOpen = i == 0;
				lord.Training.Add(slot);
			}
			// the level it starts at, counted as the client counts a level gained
			Count(lord, ACHIEVEMENTTYPE.LordLevel, lord.Info.LordLevel);
			return lord;
		}

		// the item of a legend equipment of grade 1 in the client's tables (equipElementDic, itemElementDic): the hero's,
		// or the first one for hero 0
		static int LegendEquipItem(int heroId)
		{
			foreach (JsonElement equip in PlanData.Table("equipElementDic").GetProperty("values").EnumerateArray())
			{
				if (equip.GetProperty("ItemType").GetString() != "LegendEquip" || equip.GetProperty("EquipGrade").GetInt32() != 1
					|| (heroId != 0 && equip.GetProperty("EquipUseHero").GetInt32() != heroId))
					continue;
				foreach (JsonElement item in PlanData.Table("itemElementDic").GetProperty("values").EnumerateArray())
				{
					if (item.GetProperty("EquipId").GetInt32() == equip.GetProperty("EquipId").GetInt32())
						return item.GetProperty("ItemId").GetInt32();
				}
			}
			return 0;
		}

		// the magic society's grade of an item made, as the client counts it (MagicsocietyPopup.GoodsSetting)
		static int SpellAcademyGrade(int vnum)
		{
			switch (TYPE_COMMON.FindType(vnum))
			{
				case eItemKind.Gem:
					return 1;
				case eItemKind.SoulStone:
					return PlanData.Row("soulStoneElementDic", vnum).GetProperty("Quality").GetInt32();
				case eItemKind.Hero:
					return PlanData.Row("heroElementDic", vnum).GetProperty("startGrade").GetInt32();
				case eItemKind.Avatar:
					return PlanData.Row("heroElementDic", vnum).GetProperty("startGrade").GetInt32() + 6;
			}
			return PlanData.Row("itemElementDic", vnum).GetProperty("ItemGrade").GetInt32();
		}

		// the first entry of a drop table's row (a port table, an exchange type's), where the real server draws one
		static JsonElement FirstDrop(string table, int key)
		{
			return PlanData.Row(table, key).GetProperty("coinExchangeDataList")[0].GetProperty("coinProbDataList")[0];
		}

		static SvrCoinExchange NewCoinExchange(int type)
		{
			SvrCoinExchange exchange = (SvrCoinExchange)Server.PlainValue(typeof(SvrCoinExchange));
			exchange.ExchangeType = type;
			// each entry the first of its type's row (coinExchangeDropElementDic), as a port table is drawn
			JsonElement entry = FirstDrop("coinExchangeDropElementDic", type);
			for (int i = 0; i < c_CoinExchangeEntries; i++)
			{
				exchange.Vnum.Add(entry.GetProperty("ItemID").GetInt32());
				exchange.Cnt.Add(entry.GetProperty("ItemCnt").GetInt32());
				exchange.Coin.Add(entry.GetProperty("ItemCoin").GetInt32());
				exchange.Reward.Add(false);
			}
			return exchange;
		}

		static void SetParty(Lord lord, byte stageType, byte slot, List<short> heroes)
		{
			SvrParty party = new SvrParty();
			party.StageType = stageType;
			party.Slot = slot;
			party.HeroId = heroes;
			DicParty parties;
			if (!lord.Info.partyInven.TryGetValue(stageType, out parties))
			{
				parties = new DicParty();
				lord.Info.partyInven[stageType] = parties;
			}
			parties.partyInfo[slot] = party;
		}

		// the day's counts start anew on each day of this machine's clock: the dungeons' entries, the abyss tickets used,
		// the trophy shop's first offer bought, the normal summon's free pulls, the mine's resets and the Golden Island's
		// plays, score and heroes used; the attendance moves on from a day taken to the next (DayRewardItem), in this
		// machine's month
		static void NewDay(Lord lord)
		{
			if (lord.Day == DateTime.Today)
				return;
			lord.Day = DateTime.Today;
			if (lord.Info.AttendReward)
			{
				lord.Info.AttendCount++;
				lord.Info.AttendReward = false;
			}
			lord.Info.AttendMonth = (byte)DateTime.Today.Month;
			foreach (SvrDungeon dungeon in lord.Dungeons)
				dungeon.Count = 0;
			lord.Info.AbyssTicket = 0;
			lord.Info.TrophyShopItem1Count = 0;
			lord.Info.SummonBuyCount5 = 0;
			lord.Mine.UseMineCount = 0;
			lord.FriendDeletes = 0;
			lord.League.DailyReflesh();
			foreach (HeroInfo hero in lord.Heroes)
				hero.UseGoldenIsland = false;
		}

		// the lords' Golden Island records, ranked as the client ranks them
		List<LeagueRankNow> LeagueRanking()
		{
			List<LeagueRankNow> ranking = new List<LeagueRankNow>();
			foreach (Lord lord in m_lords.Values)
			{
				NewDay(lord);
				lord.League.Id = lord.Info.Id;
				lord.League.PlayerName = lord.Info.PlayerName;
				lord.League.LordLevel = lord.Info.LordLevel;
				lord.League.LordIcon = lord.Info.LordIcon;
				ranking.Add(lord.League);
			}
			ranking.Sort(new RankNowComparer());
			return ranking;
		}

		// another lord as the lord's hero story opponent: its arena team
		static ArenaStory StoryOpponent(Lord lord, Lord other)
		{
			ArenaStory story = new ArenaStory();
			story.OwnerId = lord.Info.Id;
			story.Id = other.Info.Id;
			story.PlayerName = other.Info.PlayerName;
			story.LordLevel = other.Info.LordLevel;
			story.LordIcon = other.Info.LordIcon;
			for (int i = 0; i < other.ArenaTeam.Count; i++)
			{
				HeroInfo hero = other.Hero(other.ArenaTeam[i]);
				if (hero == null)
					continue;
				ArenaStoryHero storyHero = new ArenaStoryHero();
				storyHero.OwnerId = lord.Info.Id;
				storyHero.Id = story.Id;
				storyHero.Slot = (byte)i;
				storyHero.LocNo = (byte)i;
				storyHero.HeroId = hero.HeroId;
				storyHero.HeroGrade = hero.HeroGrade;
				storyHero.HeroUpGrade = hero.HeroUpGrade;
				storyHero.HeroLevel = hero.HeroLevel;
				storyHero.HitPoint = ArenaHeroHitPoint(hero.HeroId);
				storyHero.AttackDamage = ArenaHeroAttack(hero.HeroId);
				storyHero.BattlePower = ArenaHeroPower(hero);
				story.BattlePower += storyHero.BattlePower;
				story.heroListTarget.Add(storyHero);
			}
			return story;
		}

		List<ArenaStoryDTO> StoryOpponents(Lord lord)
		{
			List<ArenaStoryDTO> opponents = new List<ArenaStoryDTO>();
			foreach (Lord other in m_lords.Values)
			{
				if (other != lord)
					opponents.Add(new ArenaStoryDTO(StoryOpponent(lord, other)));
			}
			return opponents;
		}

		// a new hero story: the lord's heroes at full hit points (100) and no mana, as the client sets them; its stages
		// against the other lords in turn, each opponent's slots at full hit points (100)
		void NewHeroStory(Lord lord)
		{
			List<ArenaStoryDTO> opponents = StoryOpponents(lord);
			foreach (HeroInfo hero in lord.Heroes)
			{
				hero.HeroHp = 100;
				hero.HeroMp = 0;
			}
			lord.HeroStory.Clear();
			for (int i = 0; i < c_HeroStoryStages; i++)
			{
				SvrHeroStory stage = new SvrHeroStory();
				stage.Stage = i + 1;
				stage.GroupNo = (int)opponents[i % opponents.Count].Id;
				stage.LordLevel = lord.Info.LordLevel;
				stage.MonHp = new List<short>();
				for (int slot = 0; slot < c_HeroStorySlots; slot++)
					stage.MonHp.Add(100);
				lord.HeroStory.Add(stage);
			}
		}

		// seconds from now to the next midnight of this machine's clock, the daily reset
		static float SecondsToDailyReset()
		{
			return (float)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
		}

		/// <summary>
		/// Adds what an entry gives to the lord, as the client adds it (a hero not yet owned at grade 1, a soul stone
		/// as a new stone), and returns the entry as the client reads it.
		/// </summary>
		public SvrRewardItem Give(Lord lord, SvrRewardItem entry)
		{
			switch (TYPE_COMMON.FindType(entry.Vnum))
			{
				case eItemKind.Gold:
					lord.Info.Gold += entry.Cnt;
					break;
				case eItemKind.Gem:
					lord.Info.Gem += entry.Cnt;
					break;
				case eItemKind.SkillGem:
					lord.Info.SkillGem += entry.Cnt;
					break;
				case eItemKind.Shoes:
					lord.Info.BlackStone += entry.Cnt;
					break;
				case eItemKind.Hero:
					if (lord.Hero(entry.Vnum) == null)
						lord.Heroes.Add(NewHero(entry.Vnum, 1, 0));
					break;
				case eItemKind.Avatar:
					AddAvatar(lord, entry.Vnum - 2000, entry.Cnt);
					break;
				case eItemKind.SoulStone:
					for (int i = 0; i < entry.Cnt; i++)
						entry.soulStoneInfo = NewSoulStone(lord, entry.Vnum, 1);
					break;
				case eItemKind.Equip:
					// the client keeps equipment only on heroes: the first hero's first slot
					if (lord.Heroes.Count > 0)
						Equip(lord, lord.Heroes[0].HeroId, 0, entry.Vnum);
					break;
				case eItemKind.Item:
					AddItem(lord, entry.Vnum, entry.Cnt);
					break;
			}
			return entry;
		}

		// the items that a row's two lists name (their ids and counts, as a stage's Reward names them), each given to the
		// lord
		List<SvrRewardItem> GiveAll(Lord lord, JsonElement ids, JsonElement counts)
		{
			List<SvrRewardItem> given = new List<SvrRewardItem>();
			for (int i = 0; i < ids.GetArrayLength(); i++)
			{
				SvrRewardItem entry = new SvrRewardItem();
				entry.Vnum = ids[i].GetInt32();
				entry.Cnt = counts[i].GetInt32();
				given.Add(Give(lord, entry));
			}
			return given;
		}

		// a map's stage row in a table of maps (its stageElement of that StageNum)
		static JsonElement StageRow(string table, int map, int stageNum)
		{
			foreach (JsonElement stage in PlanData.Row(table, map).GetProperty("stageElement").EnumerateArray())
			{
				if (stage.GetProperty("StageNum").GetInt32() == stageNum)
					return stage;
			}
			throw new ArgumentException(table + " " + map + " has no stage " + stageNum);
		}

		// a won stage's reward row: its gold, lord experience, hero experience (to each hero of the party of the stage type
		// in the slot played) and items
		List<SvrRewardItem> GiveReward(Lord lord, JsonElement reward, eStageType stageType, byte slot)
		{
			lord.Info.Gold += reward.GetProperty("RewardGold").GetInt32();
			AddLordExp(lord, reward.GetProperty("RewardLordExp").GetInt32());
			foreach (short heroId in lord.Info.partyInven[(byte)stageType].partyInfo[slot].HeroId)
			{
				HeroInfo hero = lord.Hero(heroId);
				if (hero != null)
					AddHeroExp(lord, hero, reward.GetProperty("RewardHeroExp").GetInt32());
			}
			return GiveAll(lord, reward.GetProperty("ItemIDList"), reward.GetProperty("ItemCntList"));
		}

		void Equip(Lord lord, short heroId, byte slot, int vnum)
		{
			DicEquiped equiped;
			if (!lord.Info.equipedInven.TryGetValue(heroId, out equiped))
			{
				equiped = new DicEquiped();
				lord.Info.equipedInven[heroId] = equiped;
			}
			SvrEquipInven equip = (SvrEquipInven)Server.PlainValue(typeof(SvrEquipInven));
			equip.EqSer = ++m_lastSerial;
			equip.Vnum = vnum;
			equiped.equipInfo[slot] = equip;
		}

		HeroInfo NewHero(int vnum, byte grade, int soulStone)
		{
			return new HeroInfo(++m_lastSerial, (short)vnum, grade, 1, 1, 0, 0, 0, soulStone, 0);
		}

		// an owned hero (or one with soul stones) gains the stones; another comes as an avatar, at grade 0
		void AddAvatar(Lord lord, int heroVnum, int count)
		{
			HeroInfo hero = lord.Hero(heroVnum);
			if (hero == null)
				lord.Heroes.Add(NewHero(heroVnum, 0, count));
			else
				hero.SoulStone += count;
		}

		SvrSoulStone NewSoulStone(Lord lord, int vnum, int grade)
		{
			SvrSoulStone stone = (SvrSoulStone)Server.PlainValue(typeof(SvrSoulStone));
			stone.Vnum = vnum;
			stone.SerNum = ++m_lastSerial;
			stone.Grade = grade;
			lord.SoulStones.Add(stone);
			return stone;
		}

		// a soul stone's slot (its row's SoulStoneSlot)
		static int SoulStoneSlot(int vnum)
		{
			return PlanData.Row("soulStoneElementDic", vnum).GetProperty("SoulStoneSlot").GetInt32();
		}

		// the stone that the hero holds in the slot, if any
		static SvrSoulStone EquipedSoulStone(Lord lord, short heroId, int slot)
		{
			return lord.SoulStones.Find(x => x.HeroId == heroId && SoulStoneSlot(x.Vnum) == slot);
		}

		// a count of the item added (taken, for a negative count; none left, it goes), returning what is left
		static int AddItem(Lord lord, int vnum, int count)
		{
			SvrItemInven item;
			if (!lord.Info.itemInven.TryGetValue(vnum, out item))
			{
				item = new SvrItemInven();
				lord.Info.itemInven[vnum] = item;
			}
			item.Cnt += count;
			if (item.Cnt <= 0)
				lord.Info.itemInven.Remove(vnum);
			return Math.Max(item.Cnt, 0);
		}

		// experience added to a hero as the client adds it (BaseObj.AddHeroExp): a level for each entry of the level
		// table reached, up to the hero's real max level, where the experience stays at one level's worth
		static void AddHeroExp(Lord lord, HeroInfo hero, int gain)
		{
			JsonElement levels = PlanData.Row("levelElementDic", 1).GetProperty("level");
			int maxLevel = Math.Min(hero.GetRealMaxLevel(lord.Info.LordLevel), hero.GetTranscendencMaxLevel());
			hero.HeroExp += gain;
			while (hero.HeroLevel + 1 < levels.GetArrayLength() && hero.HeroExp >= levels[hero.HeroLevel + 1].GetInt32())
			{
				if (hero.HeroLevel >= maxLevel)
				{
					hero.HeroExp = levels[hero.HeroLevel + 1].GetInt32();
					break;
				}
				hero.HeroExp -= levels[hero.HeroLevel + 1].GetInt32();
				hero.HeroLevel++;
			}
		}

		// experience added to the lord as the client adds it (EpicTales.AddLordExp): a level for each entry of the lord's
		// level table reached, up to the max level, where the experience is 0; the levels gained counted as the client
		// counts them
		static void AddLordExp(Lord lord, int gain)
		{
			JsonElement levels = PlanData.Row("levelElementDic", 0).GetProperty("level");
			int level = lord.Info.LordLevel;
			lord.Info.LordExp += gain;
			while (lord.Info.LordLevel < Const.c_iMaxLordLevel && lord.Info.LordExp >= levels[lord.Info.LordLevel + 1].GetInt32())
			{
				lord.Info.LordExp -= levels[lord.Info.LordLevel + 1].GetInt32();
				lord.Info.LordLevel++;
			}
			if (lord.Info.LordLevel == Const.c_iMaxLordLevel)
				lord.Info.LordExp = 0;
			Count(lord, ACHIEVEMENTTYPE.LordLevel, lord.Info.LordLevel - level);
		}

		// achievement progress counted as the client counts it (EpicTales.AchievementUpdate): a gain, on an achievement
		// of the client's table, up to its MaxValue
		static void Count(Lord lord, int vnum, int gain)
		{
			JsonElement row;
			if (gain <= 0 || !PlanData.TryRow("achievementElementDic", vnum, out row))
				return;
			SvrAchievement kept = Achievement(lord, vnum);
			kept.Count = Math.Min(kept.Count + gain, row.GetProperty("MaxValue").GetInt32());
		}

		static SvrAchievement Achievement(Lord lord, int vnum)
		{
			SvrAchievement kept;
			if (!lord.Achievements.TryGetValue(vnum, out kept))
			{
				kept = new SvrAchievement();
				kept.Vnum = vnum;
				lord.Achievements[vnum] = kept;
			}
			return kept;
		}

		// the training table's row of a point (five points a row)
		static JsonElement TrainingRow(int point)
		{
			return PlanData.Table("trainingDataList")[point / 5];
		}

		static List<T> ListOf<T>(params T[] items)
		{
			return new List<T>(items);
		}

		public object[] Answer(Lord lord, string methodName, object[] args, out sbyte returnCode)
		{
			returnCode = 0;
			LordInfo info = lord.Info;
			HeroInfo hero;
			switch (methodName)
			{
				// the lord's data, read at the start
				case "sendHeroInfoOPR":
					return new object[] { new List<HeroInfo>(lord.Heroes) };
				case "sendSoulStoneInfoOPR":
					return new object[] { new List<SvrSoulStone>(lord.SoulStones) };
				case "sendAdventureInfoOPR":
					return new object[] { new List<DicAdventure>(lord.Adventure.Values) };
				case "sendCoinExchangeInfoOPR":
					return new object[] { new List<SvrCoinExchange>(lord.CoinExchange) };
				case "sendDungeonInfoOPR":
					return new object[] { new List<SvrDungeon>(lord.Dungeons) };
				case "sendAbyssInfoOPR":
					return new object[] { ListOf(lord.Abyss) };
				case "sendProductionInfoOPR":
					lord.MagicSociety.ProductTime = (float)Math.Max(0, (lord.MagicSocietyEnd - DateTime.Now).TotalSeconds);
					return new object[] { lord.Town, lord.Mine, lord.MagicSociety, lord.Port, new List<SvrProductionTraining>(lord.Training) };
				case "sendProductionFusionInfoOPR":
					return new object[] { lord.Fusion };
				case "sendAchievementInfoOPR":
					return new object[] { new List<SvrAchievement>(lord.Achievements.Values) };
				case "sendGetCurrentMyInfo":
					// the week's race: the first of the four
					return new object[] { lord.League, LeagueRanking().IndexOf(lord.League) + 1, 1 };

				// the lord's own values
				case "sendChangePlayerNameOPR":
					if (NameInUse((string)args[0]))
					{
						returnCode = (sbyte)ErrorCode.AlreadyExistName;
						return null;
					}
					info.PlayerName = (string)args[0];
					info.Gem -= c_NameChangeGems;
					return new object[] { info.PlayerName, info.Gem };
				case "sendLordIconVNum":
					info.LordIcon = (int)args[0];
					return new object[] { info.LordIcon };
				case "updatePushOPR":
					lord.Push = (byte)args[0];
					return new object[] { true };
				case "sendPartyOPR":
				{
					SvrParty party = (SvrParty)args[0];
					SetParty(lord, party.StageType, party.Slot, party.HeroId);
					return new object[] { true };
				}
				case "sendChangeMainHeroVNumOPR":
					SetParty(lord, (byte)eStageType.None, 0, (List<short>)args[0]);
					return new object[] { true };

				// items and gold
				case "SendItemSell":
					// the price the client shows: an item's row's Sell a piece, an equipment's EquipSellMoney
					if (TYPE_COMMON.FindType((int)args[0]) == eItemKind.Equip)
						info.Gold += PlanData.Row("equipElementDic", (int)args[0]).GetProperty("EquipSellMoney").GetInt32();
					else
						info.Gold += PlanData.Row("itemElementDic", (int)args[0]).GetProperty("Sell").GetInt32() * (int)args[1];
					AddItem(lord, (int)args[0], -(int)args[1]);
					// an equipment sold from a hero: the one the slot key (its serial) names leaves its slot empty (a slot
					// the answer leaves out keeps the hero table's equipment on the client)
					foreach (DicEquiped equiped in info.equipedInven.Values)
					{
						foreach (KeyValuePair<byte, SvrEquipInven> slot in equiped.equipInfo)
						{
							if (slot.Value.EqSer == (long)args[2])
							{
								equiped.equipInfo[slot.Key] = (SvrEquipInven)Server.PlainValue(typeof(SvrEquipInven));
								break;
							}
						}
					}
					return new object[] { info.Gold };
				case "SendGoldItemAllSell":
					// each BuyItem held sold at its row's Sell a piece (InventoryAutoSellPopup adds them up)
					foreach (int vnum in new List<int>(info.itemInven.Keys))
					{
						JsonElement row = PlanData.Row("itemElementDic", vnum);
						if (row.GetProperty("ItemType").GetString() != "BuyItem")
							continue;
						info.Gold += row.GetProperty("Sell").GetInt32() * info.itemInven[vnum].Cnt;
						info.itemInven.Remove(vnum);
					}
					return new object[] { info.Gold };
				case "SendMaterialCompose":
				{
					// the recipe's parts (the item's row's itemMakeInfoList) and its grade's gold (itemComposeGold) taken,
					// refused when short (an item with no recipe as short of parts)
					JsonElement recipe = PlanData.Row("itemElementDic", (int)args[0]);
					JsonElement parts;
					if (!recipe.TryGetProperty("itemMakeInfoList", out parts))
					{
						returnCode = (sbyte)ErrorCode.NoMaterial;
						return null;
					}
					int gold = PlanData.Table("itemComposeGold")[recipe.GetProperty("ItemGrade").GetInt32()].GetInt32();
					if (info.Gold < gold)
					{
						returnCode = (sbyte)ErrorCode.NotEnoughGold;
						return null;
					}
					foreach (JsonElement part in parts.EnumerateArray())
					{
						SvrItemInven held;
						if (!info.itemInven.TryGetValue(part.GetProperty("materialID").GetInt32(), out held) || held.Cnt < part.GetProperty("quantity").GetInt32())
						{
							returnCode = (sbyte)ErrorCode.NoMaterial;
							return null;
						}
					}
					info.Gold -= gold;
					foreach (JsonElement part in parts.EnumerateArray())
						AddItem(lord, part.GetProperty("materialID").GetInt32(), -part.GetProperty("quantity").GetInt32());
					return new object[] { AddItem(lord, (int)args[0], 1), info.Gold };
				}
				case "SendSoulStoneSell":
					// each stone's row's Sell (SoulStoneSellPopup adds them up)
					foreach (long serial in (List<long>)args[0])
					{
						SvrSoulStone stone = lord.SoulStones.Find(x => x.SerNum == serial);
						info.Gold += PlanData.Row("soulStoneElementDic", stone.Vnum).GetProperty("Sell").GetInt32();
						lord.SoulStones.Remove(stone);
					}
					return new object[] { info.Gold };
				case "SendEquipSoulStone":
				{
					// a stone that the hero holds in the new one's slot goes back to the bag
					SvrSoulStone stone = lord.SoulStones.Find(x => x.SerNum == (long)args[1]);
					SvrSoulStone old = EquipedSoulStone(lord, (short)(int)args[0], SoulStoneSlot(stone.Vnum));
					if (old != null)
						old.HeroId = 0;
					stone.HeroId = (short)(int)args[0];
					return new object[] { true };
				}
				case "SendEquipOutSoulStone":
				{
					// the hero's stone in the slot named back to the bag, for the fee that the popup shows
					// (soulStoneClearGoldElementDic by its quality, an entry a grade), refused when short
					SvrSoulStone stone = EquipedSoulStone(lord, (short)(int)args[0], (int)args[1]);
					int gold = PlanData.Row("soulStoneClearGoldElementDic", PlanData.Row("soulStoneElementDic", stone.Vnum).GetProperty("Quality").GetInt32()).GetProperty("GoldList")[stone.Grade].GetInt32();
					if (info.Gold < gold)
					{
						returnCode = (sbyte)ErrorCode.NotEnoughGold;
						return null;
					}
					info.Gold -= gold;
					stone.HeroId = 0;
					return new object[] { info.Gold };
				}
				case "sendHeroLegendEquip":
				case "sendHeroLegendEquipKeep":
				{
					// the legend equipment item named, taken from the items to the hero's legend slot (3) or keep slot (4)
					// as the equipment the item's row names
					int equipId = PlanData.Row("itemElementDic", (int)args[1]).GetProperty("EquipId").GetInt32();
					AddItem(lord, (int)args[1], -1);
					Equip(lord, (short)args[0], (byte)(methodName == "sendHeroLegendEquip" ? 3 : 4), equipId);
					return new object[] { (int)args[1], equipId };
				}
				case "sendLegendEquipMake":
				{
					// the make's gold (legendEquipProductGoodsElement) and the hero's materials
					// (legendEquipProductMaterialElementDic) taken, refused when short; the item made is the hero's legend
					// equipment of grade 1
					int gold = PlanData.Table("legendEquipProductGoodsElement").GetProperty("Gold").GetInt32();
					JsonElement materials = PlanData.Row("legendEquipProductMaterialElementDic", (int)args[0]).GetProperty("legendEquipProductMaterialDataList");
					if (info.Gold < gold)
					{
						returnCode = (sbyte)ErrorCode.NotEnoughGold;
						return null;
					}
					foreach (JsonElement material in materials.EnumerateArray())
					{
						SvrItemInven held;
						if (!info.itemInven.TryGetValue(material.GetProperty("ItemId").GetInt32(), out held) || held.Cnt < material.GetProperty("ItemCnt").GetInt32())
						{
							returnCode = (sbyte)ErrorCode.CantCreate;
							return null;
						}
					}
					info.Gold -= gold;
					foreach (JsonElement material in materials.EnumerateArray())
						AddItem(lord, material.GetProperty("ItemId").GetInt32(), -material.GetProperty("ItemCnt").GetInt32());
					SvrRewardItem made = new SvrRewardItem();
					made.Vnum = LegendEquipItem((int)args[0]);
					made.Cnt = 1;
					return new object[] { info.Gold, Give(lord, made) };
				}
				case "sendLegendEquipCashBuy":
				{
					// the count named, each for the gems of legendEquipProductGoodsElement, refused when short; each made is
					// the first legend equipment of grade 1 in the client's table
					int gem = PlanData.Table("legendEquipProductGoodsElement").GetProperty("Gem").GetInt32() * (int)args[0];
					if (info.Gem < gem)
					{
						returnCode = (sbyte)ErrorCode.NotEnoughGem;
						return null;
					}
					info.Gem -= gem;
					int vnum = LegendEquipItem(0);
					List<SvrRewardItem> made = new List<SvrRewardItem>();
					for (int i = 0; i < (int)args[0]; i++)
					{
						SvrRewardItem entry = new SvrRewardItem();
						entry.Vnum = vnum;
						entry.Cnt = 1;
						made.Add(Give(lord, entry));
					}
					return new object[] { info.Gem, made };
				}

				case "SendBuySkillGem":
					// the buy's gems (skillGemBuyGem, an entry for each buy made) for a stone, counted
					info.Gem -= PlanData.Table("skillGemBuyGem")[info.SkillGemExchangeCnt].GetInt32();
					info.SkillGem++;
					info.SkillGemExchangeCnt++;
					return new object[] { info.SkillGem, info.Gem, info.SkillGemExchangeCnt };
				case "sendBuyAutoBattleTicketOPR":
					// the client adds 100 tickets (item 60700) of its own, for the 120 gems that it checks
					AddItem(lord, 60700, 100);
					info.Gem -= 120;
					return new object[] { info.Gem };
				case "sendFoodShopBuy":
				{
					// the food's row (itemElementDic): its Quality added, its Grade in gems taken; the count answered is
					// the one added, which the client adds to its own (FoodShopPopup: EpicTales.SetInvenItem)
					JsonElement food = PlanData.Row("itemElementDic", (int)args[0]);
					info.Gem -= food.GetProperty("Grade").GetInt32();
					AddItem(lord, (int)args[0], food.GetProperty("Quality").GetInt32());
					return new object[] { food.GetProperty("Quality").GetInt32(), info.Gem };
				}
				case "sendResetChallengeCntOPR":
				{
					// the stage's entries back for the gems of its charge (ChargeEnterCntPopup: 100, 300, then 500),
					// the charge counted
					SvrAdventure stage = lord.Adventure[(int)args[0]].stageInfo[(int)args[1]];
					info.Gem -= new[] { 100, 300, 500 }[stage.ChargeCount];
					stage.ChargeCount++;
					stage.Count = 0;
					return new object[] { info.Gem, new List<SvrRewardItem>() };
				}
				case "sendResetArenaChallCnt":
					// the popup's 100 gems, a reset counted, refused past its 2 (ArenaResetPopup)
					if (info.ArenaResetCnt >= 2)
					{
						returnCode = (sbyte)ErrorCode.NotEnoughCount;
						return null;
					}
					info.Gem -= 100;
					info.ArenaResetCnt++;
					return new object[] { 0, (int)info.ArenaResetCnt, info.Gem };
				case "sendResetHeroStoryTicket":
					// a ticket for the popup's 200 gems, a reset counted, refused past its 1 (ArenaResetPopup)
					if (info.HeroStoryResetCnt >= 1)
					{
						returnCode = (sbyte)ErrorCode.NotEnoughCount;
						return null;
					}
					info.Gem -= 200;
					info.HeroStoryResetCnt++;
					info.HeroStoryTicket++;
					return new object[] { info.HeroStoryTicket, (int)info.HeroStoryResetCnt, info.Gem };
				case "sendAttendReward":
				{
					// the day's reward once (DayRewardItem: 69, already taken)
					if (info.AttendReward)
					{
						returnCode = (sbyte)ErrorCode.OverCount;
						return null;
					}
					// the day's entry (the day the request names, from the first) of the month's row of the client's table
					JsonElement day = PlanData.Row("attendRewardElementDic", info.AttendMonth).GetProperty("attendRewardDataList")[(int)args[0]];
					SvrRewardItem entry = new SvrRewardItem();
					entry.Vnum = day.GetProperty("ItemId").GetInt32();
					entry.Cnt = day.GetProperty("ItemCnt").GetInt32();
					info.AttendReward = true;
					return new object[] { Give(lord, entry), info.AttendReward };
				}
				case "SendSoulStoneReinforce":
				{
					SvrSoulStone stone = lord.SoulStones.Find(x => x.SerNum == (long)args[1]);
					// the next level's gold for the stone's quality (soulStoneReinforceElementDic), as the popup shows it
					stone.Reinforce++;
					info.Gold -= PlanData.Row("soulStoneReinforceElementDic", stone.Reinforce).GetProperty("GoldList")[PlanData.Row("soulStoneElementDic", stone.Vnum).GetProperty("Quality").GetInt32()].GetInt32();
					return new object[] { stone, info.Gold, true };
				}

				// heroes
				case "SendHeroGradeUp":
				{
					hero = lord.Hero((int)args[0]);
					// the soul stones and gold that the client counts for it (HeroPlaceMenuManager.ClickHeroGradeUp): the
					// next grade's, or for an awakening the stones of each grade to the hero's start grade and that grade's gold
					JsonElement material = PlanData.Table("heroGradeMaterial");
					int grade = hero.HeroGrade + 1;
					int stones = material[grade].GetInt32();
					// an awakening (from grade 0) is a hero taken, as the client counts it
					if (hero.HeroGrade == 0)
					{
						Count(lord, ACHIEVEMENTTYPE.HeroTake, 1);
						grade = PlanData.Row("heroElementDic", hero.HeroId).GetProperty("startGrade").GetInt32();
						stones = 0;
						for (int i = 0; i <= grade; i++)
							stones += material[i].GetInt32();
					}
					hero.SoulStone -= stones;
					info.Gold -= PlanData.Table("heroGradeGold")[grade].GetInt32();
					hero.HeroGrade++;
					return new object[] { hero.HeroGrade, info.Gold, hero.SoulStone };
				}
				case "SendAvatarReincarnation":
					// the next grade's soul stones and gold, as a grade-up takes them
					hero = lord.Hero((int)args[0]);
					hero.SoulStone -= PlanData.Table("heroGradeMaterial")[hero.HeroGrade + 1].GetInt32();
					info.Gold -= PlanData.Table("heroGradeGold")[hero.HeroGrade + 1].GetInt32();
					hero.HeroGrade++;
					return new object[] { hero.SoulStone, info.Gold, hero.HeroGrade };
				case "sendHeroUpgrade":
					hero = lord.Hero((int)args[0]);
					hero.HeroUpGrade++;
					return new object[] { (short)hero.HeroUpGrade, info.Gold };
				case "SendHeroExpUp":
					hero = lord.Hero((int)args[2]);
					// the food's experience: its row's Exp a piece
					AddHeroExp(lord, hero, PlanData.Row("itemElementDic", (int)args[0]).GetProperty("Exp").GetInt32() * (int)args[1]);
					return new object[] { hero.HeroLevel, hero.HeroExp, AddItem(lord, (int)args[0], -(int)args[1]) };
				case "SendLevelUpSkill":
				{
					hero = lord.Hero((int)args[0]);
					int slot = (int)args[1];
					short level = (short)(new short[] { hero.HeroSkill0, hero.HeroSkill1, hero.HeroSkill2, hero.HeroSkill3, hero.HeroSkill4 }[slot] + 1);
					switch (slot)
					{
						case 0: hero.HeroSkill0 = level; break;
						case 1: hero.HeroSkill1 = level; break;
						case 2: hero.HeroSkill2 = level; break;
						case 3: hero.HeroSkill3 = level; break;
						case 4: hero.HeroSkill4 = level; break;
					}
					// the level's gold, the slot's row of the client's table (HeroPlaceSkillCell shows it)
					info.Gold -= PlanData.Row("skillLevelElementDic", slot).GetProperty("skillGold")[level].GetInt32();
					// and one skill stone
					info.SkillGem--;
					return new object[] { level, info.Gold, info.SkillGem, info.SkillGemTimePassed };
				}

				// adventure and dungeon
				case "sendStartAdventureOPR":
				{
					SvrParty party = (SvrParty)args[2];
					if (party.HeroId != null)
						SetParty(lord, party.StageType, party.Slot, party.HeroId);
					return new object[] { 0, info.BlackStone, info.BlackStoneTimePassed, new Dictionary<int, ProtoAbility>(), new Dictionary<int, List<ProtoAbility>>() };
				}
				case "sendEndAdventureOPR":
				{
					// a win: the stage's row's reward, to the adventure party played
					int heroExp = 0;
					int gold = 0;
					List<SvrRewardItem> items = new List<SvrRewardItem>();
					if (!(bool)args[1])
					{
						Clear(lord, (int)args[2], (int)args[3], (byte)args[4]);
						JsonElement reward = StageRow("adventureElementDic", (int)args[2], (int)args[3]).GetProperty("Reward");
						heroExp = reward.GetProperty("RewardHeroExp").GetInt32();
						gold = reward.GetProperty("RewardGold").GetInt32();
						items = GiveReward(lord, reward, eStageType.Adventure, Convert.ToByte(args[5]));
					}
					return new object[] { items, ListOf(info.BlackStone, heroExp, gold, (int)info.AdventureHeroStep), info.BlackStoneTimePassed, SecondsToDailyReset(), new List<SvrRewardItem>() };
				}
				case "sendAdventureCrownReward":
				{
					// a hero step's crown reward (the table's row of the step + 2, as AdventureCrownRewardPopup reads it),
					// taken once: its bit kept as the client keeps it
					int heroStep = (int)args[0];
					int idx = (int)args[1];
					long taken = heroStep == 0 ? info.AdventureCrownRewardRecv1 : heroStep == 1 ? info.AdventureCrownRewardRecv2 : info.AdventureCrownRewardRecv3;
					if ((taken & (1L << idx)) != 0)
					{
						returnCode = (sbyte)ErrorCode.AlreadyExist;
						return null;
					}
					taken |= 1L << idx;
					if (heroStep == 0)
						info.AdventureCrownRewardRecv1 = taken;
					else if (heroStep == 1)
						info.AdventureCrownRewardRecv2 = taken;
					else
						info.AdventureCrownRewardRecv3 = taken;
					JsonElement row = PlanData.Row("adventureHeroCrownRewardElementDic", heroStep + 2).GetProperty("HeroCrownDataList")[idx];
					SvrRewardItem entry = new SvrRewardItem();
					entry.Vnum = row.GetProperty("ItemID").GetInt32();
					entry.Cnt = row.GetProperty("ItemCnt").GetInt32();
					return new object[] { ListOf(Give(lord, entry)) };
				}
				case "sendAdventureActCrownReward":
				{
					// an act's crown reward in a hero step, taken once: the act's row (AdventureMenu: the tiers are fifths
					// of the acts in order, the hero steps from the third)
					int heroStep = (int)args[0];
					int act = (int)args[1];
					int taken = heroStep == 0 ? info.AdventureActCrownRewardRecv1 : heroStep == 1 ? info.AdventureActCrownRewardRecv2 : info.AdventureActCrownRewardRecv3;
					if ((taken & (1 << act)) != 0)
					{
						returnCode = (sbyte)ErrorCode.AlreadyExist;
						return null;
					}
					taken |= 1 << act;
					if (heroStep == 0)
						info.AdventureActCrownRewardRecv1 = taken;
					else if (heroStep == 1)
						info.AdventureActCrownRewardRecv2 = taken;
					else
						info.AdventureActCrownRewardRecv3 = taken;
					JsonElement acts = PlanData.Table("adventureElementDic").GetProperty("keys");
					JsonElement row = PlanData.Row("adventureHeroActRewardElementDic", acts[acts.GetArrayLength() / 5 * (heroStep + 2) + act].GetInt32());
					return new object[] { GiveAll(lord, row.GetProperty("ItemIDList"), row.GetProperty("ItemCntList")) };
				}
				case "sendStartDungeonOPR":
				{
					SvrParty party = (SvrParty)args[1];
					SetParty(lord, party.StageType, party.Slot, party.HeroId);
					return new object[] { ListOf(0, info.BlackStone), info.BlackStoneTimePassed, new Dictionary<int, ProtoAbility>(), new Dictionary<int, List<ProtoAbility>>() };
				}
				case "sendEndDungeonOPR":
				{
					// an entry of the day; a win gives the stage's row's reward, to the dungeon party played
					SvrDungeon dungeon = lord.Dungeons.Find(x => x.Map == (int)args[2]);
					dungeon.Count++;
					List<SvrRewardItem> items = new List<SvrRewardItem>();
					if (!(bool)args[1])
						items = GiveReward(lord, StageRow("dungeonElementDic", (int)args[2], (int)args[3]).GetProperty("Reward"), eStageType.Dungeon, (byte)args[4]);
					return new object[] { items, info.BlackStone, info.BlackStoneTimePassed, SecondsToDailyReset(), (short)dungeon.Count };
				}
				case "sendEndAbyssOPR":
				{
					// an entry uses the day's tickets that its start button shows (NineUnitHeroSelectPanel: two, one from
					// week index 6 on); a win keeps its step (the stage's number within the map, as the client counts it)
					// as cleared and gives the step's abyssReward: its first-clear items for a step past the one cleared,
					// else its repeat items
					info.AbyssTicket += c_IntervalWeek >= 6 ? 1 : 2;
					List<SvrRewardItem> items = new List<SvrRewardItem>();
					if (!(bool)args[1])
					{
						int step = (int)args[3] % ((int)args[2] * 10000);
						JsonElement reward = StageRow("abyssElementDic", (int)args[2], (int)args[3]).GetProperty("abyssReward");
						string kind = step > lord.Abyss.ClearStep ? "First" : "Repeat";
						items = GiveAll(lord, reward.GetProperty(kind + "ItemIDList"), reward.GetProperty(kind + "ItemCntList"));
						lord.Abyss.ClearStep = (short)Math.Max(lord.Abyss.ClearStep, step);
					}
					return new object[] { items, SecondsToDailyReset(), lord.Abyss.ClearStep, info.AbyssTicket };
				}

				// the Golden Island: a battle is one of the day's plays, which uses the lord's heroes of its party and
				// supporter slots for the day (answered, with those used before), and its kill points add to the day's
				// score and the score in all
				case "sendStartGoldenIslandBattleOPR":
				{
					lord.League.PlayCount++;
					List<short> used = new List<short>();
					foreach (HeroInfo owned in lord.Heroes)
					{
						if (((SvrParty)args[1]).HeroId.Contains(owned.HeroId) || ((List<int>)args[3]).Contains(owned.HeroId))
							owned.UseGoldenIsland = true;
						if (owned.UseGoldenIsland)
							used.Add(owned.HeroId);
					}
					return new object[] { new Dictionary<int, ProtoAbility>(), new Dictionary<int, List<ProtoAbility>>(), used, (int)lord.League.PlayCount };
				}
				case "sendEndGoldenIslandBattleOPR":
					lord.League.TodayScore += (int)args[3];
					lord.League.TopScore += (int)args[3];
					// the score won as gold (RewardGoldenIsland shows it)
					info.Gold += (int)args[3];
					return new object[] { info.Gold };
				case "sendGetTopRankListOPR":
					return new object[] { LeagueRanking() };
				case "sendGetLastWeekRankListOPR":
				{
					// last week's ranking: the kept standing, as no past week is kept
					List<LeagueRankWeek> week = new List<LeagueRankWeek>();
					foreach (LeagueRankNow record in LeagueRanking())
					{
						LeagueRankWeek entry = record.makeRankWeekFromRankNow();
						entry.WeeklyRank = week.Count + 1;
						week.Add(entry);
					}
					return new object[] { week };
				}
				case "sendNearRankAndTopRankOPR":
				{
					// the ranking, the lords ranked up to three above and three below it (the league layout's rows), its
					// record and its rank
					List<LeagueRankNow> ranking = LeagueRanking();
					int rank = ranking.IndexOf(lord.League) + 1;
					List<LeagueRankNow> near = new List<LeagueRankNow>();
					List<int> ranks = new List<int>();
					for (int nearRank = rank - 3; nearRank <= rank + 3; nearRank++)
					{
						if (nearRank < 1 || nearRank > ranking.Count || nearRank == rank)
							continue;
						near.Add(ranking[nearRank - 1]);
						ranks.Add(nearRank);
					}
					return new object[] { ranking, near, ranks, lord.League, rank };
				}

				// the hero story: the page played and its stages, each against another lord's arena team, with the hit
				// points left (of 100) in each of its slots
				case "sendHeroStoryInfoOPR":
					return new object[] { new List<SvrHeroStory>(lord.HeroStory), StoryOpponents(lord) };
				case "sendHeroStoryRefresh":
					// the next page; from the first step, a new story
					if (info.HeroStorySubPage == 0)
					{
						NewHeroStory(lord);
						// a new story takes a ticket (HeroStoryMenu checks one)
						info.HeroStoryTicket--;
					}
					info.HeroStorySubPage = (byte)args[1];
					return new object[] { new List<SvrHeroStory>(lord.HeroStory), StoryOpponents(lord), info.HeroStoryTicket, info.HeroStorySubPage, SecondsToDailyReset() };
				case "sendGiveUpHeroStoryOPR":
					// back to the first step: the next "next" starts a new story
					info.HeroStorySubPage = 0;
					return new object[] { info.HeroStorySubPage };
				case "sendStartHeroStoryOPR":
				{
					// the party kept; the stage's opponent with its heroes
					SvrParty party = (SvrParty)args[1];
					SetParty(lord, party.StageType, party.Slot, party.HeroId);
					SvrHeroStory stage = lord.HeroStory[(int)args[4] - 1];
					Lord opponent = ById(stage.GroupNo);
					return new object[] { new Dictionary<int, ProtoAbility>(), new Dictionary<int, List<ProtoAbility>>(), StoryOpponent(lord, opponent) };
				}
				case "sendEndHeroStoryOPR":
				{
					// the party's heroes' hit points and mana left (of 100) by slot, a loss leaving each down as the client
					// counts it; the opponent's hit points left; a win clears the stage
					bool lost = (bool)args[4] && !(bool)args[5];
					List<short> party = info.partyInven[(byte)eStageType.HeroStory].partyInfo[0].HeroId;
					for (int i = 0; i < party.Count; i++)
					{
						hero = lord.Hero(party[i]);
						if (hero == null)
							continue;
						hero.HeroHp = lost ? (short)0 : ((List<short>)args[1])[i];
						if (!lost)
							hero.HeroMp = ((List<short>)args[2])[i];
					}
					SvrHeroStory stage = lord.HeroStory[(int)args[6] - 1];
					stage.MonHp = (List<short>)args[3];
					if (!(bool)args[4])
						stage.ClearCount++;
					return new object[] { SecondsToDailyReset() };
				}
				case "sendRewardHeroStoryOPR":
				{
					// the stage's reward taken: a drop, the first item of Grant.txt; the page (the stages cleared, as the
					// client counts it) moved on by one, the sub-page as kept
					lord.HeroStory[(int)args[0] - 1].Reward = true;
					info.HeroStoryPage++;
					return new object[] { ListOf(Give(lord, Grant.First(eItemKind.Item))), info.HeroStoryPage, info.HeroStorySubPage };
				}

				// shop
				case "sendShopBuySummon":
				{
					// the friend shop's offers (its slots 6 and 7, FriendShopMenu), its cells tapped with box id 6
					// (ShopType.Friend), are answered with the friend points where the shop's are with the gold; its offer 6
					// gives its shoes; the shop's ten summons (3 and 5) draw ten
					bool friend = (int)args[0] == (int)ShopType.Friend;
					byte idx = (byte)args[1];
					List<SvrRewardItem> drawn = new List<SvrRewardItem>();
					for (int i = 0; i < (!friend && (idx == 3 || idx == 5) ? 10 : 1); i++)
					{
						SvrRewardItem entry = Grant.First(eItemKind.Hero);
						if (friend && idx == 6)
						{
							entry = new SvrRewardItem();
							entry.Vnum = -3;
							entry.Cnt = c_FriendShopShoes;
						}
						drawn.Add(Give(lord, entry));
					}
					// a shop summon's price as ShopMenu checks it: gems for 0, 1, 3 and 6, gold for 5, 2 free (the answered
					// time having run out) and 4 free for the day's first five (Const.c_iMaxSummonBuyCount, counted),
					// then its gold, the next free one at the day's end; a friend shop offer costs the 50 friend points the
					// client checks
					int[] gemPrices = { 300, 1750, 0, 1300, 0, 0, 100 };
					int[] goldPrices = { 0, 0, 0, 0, 9800, 98000, 0 };
					float time = 0f;
					if (friend)
						info.FriendShip -= 50;
					else if (idx == 4 && info.SummonBuyCount5 < Const.c_iMaxSummonBuyCount)
						info.SummonBuyCount5++;
					else if (idx < gemPrices.Length)
					{
						info.Gem -= gemPrices[idx];
						info.Gold -= goldPrices[idx];
					}
					if (idx == 4 && info.SummonBuyCount5 >= Const.c_iMaxSummonBuyCount)
						time = SecondsToDailyReset();
					return new object[] { drawn, info.ShopMainHero, ListOf(info.Gem, friend ? info.FriendShip : info.Gold), time, info.SummonBuyCount5 };
				}
				case "sendShopBuyGold":
				{
					// the offer's gems taken and its gold given as the shop's cells show them (ShopCell's gold, ShopMenu's
					// prices); the tiered purchase's (0) from the client's table at its step, then the next step
					// (ShopBuyResultPopup shows the one bought)
					byte idx = (byte)args[0];
					int[] prices = { 0, 88, 300, 500, 1760, 3520 };
					int[] golds = { 0, 200000, 700000, 1200000, 1900000, 3800000 };
					if (idx == 0)
					{
						JsonElement step = PlanData.Table("goldShopLimit")[info.GoldBuyCount5];
						prices[0] = step.GetProperty("count").GetInt32();
						golds[0] = step.GetProperty("amount").GetInt32();
						info.GoldBuyCount5++;
					}
					info.Gem -= prices[idx];
					info.Gold += golds[idx];
					return new object[] { info.Gem, info.Gold, info.GoldBuyCount5, info.ShopMainHero };
				}
				case "sendShopBuyShoes":
				{
					// the offer's gems and shoes, as its cell shows them: the first the next step of shoesShopLimit (counted), the
					// others ShopBuyResultPopup's
					byte idx = (byte)args[0];
					int[] prices = { 0, 135, 180, 225, 270 };
					int[] shoes = { 0, 95, 125, 155, 190 };
					if (idx == 0)
					{
						JsonElement step = PlanData.Table("shoesShopLimit")[info.ShoesBuyCount5];
						prices[0] = step.GetProperty("count").GetInt32();
						shoes[0] = step.GetProperty("amount").GetInt32();
						info.ShoesBuyCount5++;
					}
					info.Gem -= prices[idx];
					info.BlackStone += shoes[idx];
					return new object[] { info.Gem, info.BlackStone, info.ShoesBuyCount5, info.ShopMainHero };
				}
				case "sendShopBuyTrophy":
				{
					// the offer's price taken from the trophies (the coin of exchange list 1), refused when short; the hero
					// offers (2, and 4 for the hero named) give a hero, the others an item, but the shoes bag (1), counted
					byte idx = (byte)args[1];
					SvrCoinExchange trophies = lord.CoinExchange[0];
					int price = (info.TrophyShopFirstBuy & (1 << idx)) == 0 ? s_TrophyFirstPrices[idx] : s_TrophyPrices[idx];
					if (trophies.ExchangeCoin < price)
					{
						returnCode = (sbyte)ErrorCode.NotEnoughCount;
						return null;
					}
					trophies.ExchangeCoin -= price;
					if (idx != 1)
						info.TrophyShopFirstBuy |= 1 << idx;
					SvrRewardItem entry = Grant.First(eItemKind.Item);
					if (idx == 2)
						entry = Grant.First(eItemKind.Hero);
					else if (idx == 4)
					{
						entry = new SvrRewardItem();
						entry.Vnum = (int)args[0];
						entry.Cnt = 1;
					}
					List<SvrRewardItem> bought = new List<SvrRewardItem>();
					if (idx == 1)
						info.TrophyShoesBagCount++;
					else
						bought.Add(Give(lord, entry));
					// the day's purchase of the first offer
					if (idx == 0)
						info.TrophyShopItem1Count++;
					float time = idx == 2 ? info.TrophyBuyTime3 : idx == 3 ? info.TrophyBuyTime4 : info.TrophyBuyTime5;
					return new object[] { bought, trophies.ExchangeCoin, time, info.TrophyShoesBagCount, idx == 1 ? info.BlackStone : info.TrophyShopItem1Count };
				}

				// coin exchange
				case "sendBuyCoinExchange":
				{
					SvrCoinExchange exchange = lord.CoinExchange[(int)args[0] - 1];
					int idx = (int)args[1];
					exchange.Reward[idx] = true;
					SvrRewardItem entry = new SvrRewardItem();
					entry.Vnum = exchange.Vnum[idx];
					entry.Cnt = exchange.Cnt[idx];
					exchange.ExchangeCoin -= exchange.Coin[idx];
					return new object[] { Give(lord, entry), exchange.ExchangeCoin };
				}
				case "sendCoinExchangeRefresh":
				{
					// the reshuffle's cost (the client's coinExchangeAmountElementDic) taken from the coins; the entries
					// (each the first of its row) stay, each on sale again
					SvrCoinExchange exchange = lord.CoinExchange[(int)args[0] - 1];
					exchange.ExchangeCoin -= PlanData.Row("coinExchangeAmountElementDic", (int)args[0]).GetInt32();
					for (int i = 0; i < exchange.Reward.Count; i++)
						exchange.Reward[i] = false;
					return new object[] { exchange };
				}

				// production
				case "SendMakeNormal":
				{
					// the grade's gold and time (MagicsocietyPopup.GoodsSetting: spellAcademyDataList's row of the item's grade)
					JsonElement grade = PlanData.Table("SpellAcademyDataElement").GetProperty("spellAcademyDataList")[SpellAcademyGrade((int)args[0]) - 1];
					info.Gold -= grade.GetProperty("Gold").GetInt32();
					lord.MagicSociety.ProductTime = grade.GetProperty("Time").GetSingle();
					lord.MagicSocietyEnd = DateTime.Now.AddSeconds(lord.MagicSociety.ProductTime);
					lord.MagicSociety.ItemVnum = (int)args[0];
					lord.MagicSociety.UseMakeCount--;
					return new object[] { lord.MagicSociety, info.Gold };
				}
				case "SendMakeNow":
				{
					// the grade's gems (MagicsocietyPopup.GoodsSetting: spellAcademyDataList's row of the item's grade)
					info.Gem -= PlanData.Table("SpellAcademyDataElement").GetProperty("spellAcademyDataList")[SpellAcademyGrade((int)args[0]) - 1].GetProperty("Gem").GetInt32();
					SvrRewardItem made = new SvrRewardItem();
					made.Vnum = (int)args[0];
					made.Cnt = 1;
					// a make running is done with it
					lord.MagicSociety.ItemVnum = 0;
					return new object[] { lord.MagicSociety, Give(lord, made), info.Gem };
				}
				case "SendMagicSocietyGetItem":
				{
					// taken once its time has passed (MagicsocietyPopup: 62, not made yet)
					if (DateTime.Now < lord.MagicSocietyEnd)
					{
						returnCode = (sbyte)ErrorCode.NotProduction;
						return null;
					}
					SvrRewardItem made = new SvrRewardItem();
					made.Vnum = lord.MagicSociety.ItemVnum;
					made.Cnt = 1;
					lord.MagicSociety.ItemVnum = 0;
					return new object[] { Give(lord, made), lord.MagicSociety };
				}
				case "SendMakeCancel":
					lord.MagicSociety.ItemVnum = 0;
					return new object[] { lord.MagicSociety };
				case "sendTownDispatchOPR":
				case "sendTownProductionOPR":
				case "sendTownDispatchCancelOPR":
				case "sendTownDispatchRewardOPR":
				{
					// a slot's hero: the one dispatched (out on the dispatch), none once called back or rewarded
					int heroId = methodName == "sendTownDispatchOPR" || methodName == "sendTownProductionOPR" ? (int)args[1] : 0;
					switch ((int)args[0])
					{
						case 0: lord.Town.HeroId1 = heroId; lord.Town.Dispatch1 = heroId != 0; break;
						case 1: lord.Town.HeroId2 = heroId; lord.Town.Dispatch2 = heroId != 0; break;
						case 2: lord.Town.HeroId3 = heroId; lord.Town.Dispatch3 = heroId != 0; break;
					}
					if (methodName == "sendTownDispatchRewardOPR")
						return new object[] { Give(lord, Grant.First(eItemKind.Item)), lord.Town };
					return new object[] { lord.Town };
				}
				case "SendPortExchangePoint":
					// the items named leave the lord, each adding its points (its row's GetPoint a piece) to the port's
					foreach (KeyValuePair<int, int> named in (Dictionary<int, int>)args[0])
					{
						AddItem(lord, named.Key, -named.Value);
						lord.Port.Point += PlanData.Row("itemElementDic", named.Key).GetProperty("GetPoint").GetInt32() * named.Value;
					}
					return new object[] { lord.Port };
				case "SendGetRockinItem":
				{
					int idx = (int)args[0];
					SvrRewardItem drawn = Give(lord, Grant.First(eItemKind.Item));
					while (lord.Mine.ItemVnum.Count <= idx)
					{
						lord.Mine.ItemVnum.Add(0);
						lord.Mine.ItemCount.Add(0);
						lord.Mine.SlotOpen.Add(0);
					}
					lord.Mine.ItemVnum[idx] = drawn.Vnum;
					lord.Mine.ItemCount[idx] = drawn.Cnt;
					// the rock the entry came from (MinePopup.OpenRockSetting)
					lord.Mine.SlotOpen[idx] = idx;
					lord.Mine.OpenCount++;
					return new object[] { drawn, 0, lord.Mine };
				}
				case "SendResetMine":
				case "SendAllResetMine":
				{
					// the rocks closed: a reset is one of the day's (refused past them)
					if (lord.Mine.UseMineCount >= c_MineResets)
					{
						returnCode = (sbyte)e_Mine_Error.MINE_RESET_COUNT;
						return null;
					}
					lord.Mine.UseMineCount++;
					lord.Mine.OpenCount = 0;
					for (int i = 0; i < lord.Mine.ItemVnum.Count; i++)
					{
						lord.Mine.SlotOpen[i] = 0;
						lord.Mine.ItemVnum[i] = 0;
						lord.Mine.ItemCount[i] = 0;
					}
					return new object[] { lord.Mine };
				}
				case "SendPortBuyItem":
				{
					int idx = (int)args[0];
					SvrRewardItem entry = new SvrRewardItem();
					entry.Vnum = lord.Port.ItemVnum[idx];
					entry.Cnt = lord.Port.ItemCount[idx];
					lord.Port.SoldOut[idx] = true;
					// its price in points, as the client counts it (PortItemBuyPopup): 10 a piece in an open slot, the coins
					// of its port table's entry in another
					lord.Port.Point -= idx < c_PortOpenSlots ? 10 * entry.Cnt : FirstDrop("productionPortElementDic", idx - 2).GetProperty("ItemCoin").GetInt32();
					return new object[] { lord.Port, Give(lord, entry) };
				}
				case "SendPortSlotBuy":
				{
					// the slot named opens for its port row's gold and gems, and the balance answered is the one of the
					// slot's cost kind (PortPopup: gems where the row names some, else gold)
					int idx = (int)args[0];
					lord.Port.OpenCount = Math.Max(lord.Port.OpenCount, idx + 1);
					JsonElement cost = PlanData.Table("portDataElement").GetProperty("portDataList")[idx];
					info.Gem -= cost.GetProperty("Gem").GetInt32();
					info.Gold -= cost.GetProperty("Gold").GetInt32();
					return new object[] { lord.Port, cost.GetProperty("Gem").GetInt32() > 0 ? info.Gem : info.Gold };
				}
				case "sendProductionFusionExtraction":
				{
					// the attribute's points that the request names, each one a soul stone drawn
					int idx = (int)args[0];
					int count = (int)args[1];
					lord.Fusion.Point[idx] -= count;
					// the attribute's ExtractionGold each (fusionElementDic, FusionExtractionPopup)
					info.Gold -= PlanData.Row("fusionElementDic", idx).GetProperty("ExtractionGold").GetInt32() * count;
					List<SvrRewardItem> drawn = new List<SvrRewardItem>();
					for (int i = 0; i < count; i++)
					{
						SvrRewardItem entry = Grant.First(eItemKind.SoulStone);
						entry.Cnt = 1;
						drawn.Add(Give(lord, entry));
					}
					return new object[] { lord.Fusion, info.Gold, drawn };
				}
				case "sendProductionFusionAddTest":
					// the fusion menu's test button: ten of each crystal (as the client adds them) and of each point
					for (int i = 1; i <= 5; i++)
						AddItem(lord, 63000 + i, 10);
					for (int i = 0; i < lord.Fusion.Point.Count; i++)
						lord.Fusion.Point[i] += 10;
					return new object[] { lord.Fusion };
				case "sendProductionFusionUpgrade":
				{
					// the count named, each for the attribute's points, crystals and gold (fusionElementDic), adding one to
					// the next attribute's points
					int idx = (int)args[0];
					int count = (int)args[1];
					JsonElement row = PlanData.Row("fusionElementDic", idx);
					lord.Fusion.Point[idx] -= row.GetProperty("UpgradeNeedPoint").GetInt32() * count;
					lord.Fusion.Point[idx + 1] += count;
					AddItem(lord, row.GetProperty("UpgradeNeedCrystalVnum").GetInt32(), -row.GetProperty("UpgradeNeedCrystal").GetInt32() * count);
					info.Gold -= row.GetProperty("UpgradeGold").GetInt32() * count;
					return new object[] { lord.Fusion, info.Gold };
				}
				case "sendProductionFusionExchangePoint":
					// the soul stones named leave the lord, each adding its tokens (the first point) as the client counts
					// them (FusionSoulStoneInvenPopup.GetPoint: fusionExtractionDataElement by its quality, an entry a grade)
					foreach (long serial in (List<long>)args[0])
					{
						SvrSoulStone stone = lord.SoulStones.Find(x => x.SerNum == serial);
						int quality = PlanData.Row("soulStoneElementDic", stone.Vnum).GetProperty("Quality").GetInt32();
						lord.Fusion.Point[0] += PlanData.Row("fusionExtractionDataElement", quality).GetProperty("SoulStoneGradeDataList")[stone.Grade - 1].GetInt32();
						lord.SoulStones.Remove(stone);
					}
					return new object[] { lord.Fusion };

				// the training school, its points counted from the first as the client counts them (TrainingSlotInfo): a
				// slot opened for its gems; a hero trained for the points' gold (TrainingDetailPopup: 500, each next point
				// 1.08 times the last) and time (trainingDataList, a row each five points); done now for the gems of the
				// points the clock has not done (the row's Gem); at its end the points added to the hero's training
				case "sendOpenTrainingOPR":
				{
					SvrProductionTraining slot = lord.Training[(byte)args[0]];
					slot.LockOpen = true;
					info.Gem -= s_TrainingOpenGems[slot.Slot];
					return new object[] { slot, info.Gem };
				}
				case "sendStartTrainingOPR":
				{
					SvrProductionTraining slot = lord.Training[(byte)args[0]];
					slot.HeroId = (int)args[1];
					slot.Point = (int)args[2];
					slot.Status = 1;
					slot.RemainTime = 0f;
					for (int i = 0; i < slot.Point; i++)
					{
						slot.RemainTime += TrainingRow(i).GetProperty("Time").GetSingle();
						info.Gold -= (int)(500 * MathF.Pow(1.08f, i));
					}
					slot.ProductionTime = DateTime.UtcNow.AddSeconds(slot.RemainTime);
					return new object[] { slot, info.Gold };
				}
				case "sendNowTrainingOPR":
				{
					SvrProductionTraining slot = lord.Training[(byte)args[0]];
					double left = (slot.ProductionTime - DateTime.UtcNow).TotalSeconds;
					for (int i = slot.Point - 1; i >= 0 && left > 0; i--)
					{
						info.Gem -= TrainingRow(i).GetProperty("Gem").GetInt32();
						left -= TrainingRow(i).GetProperty("Time").GetSingle();
					}
					slot.Status = 0;
					slot.RemainTime = 0f;
					slot.ProductionTime = DateTime.UtcNow;
					return new object[] { slot, lord.Hero(slot.HeroId), info.Gem };
				}
				case "sendEndTrainingOPR":
				{
					SvrProductionTraining slot = lord.Training[(byte)args[0]];
					hero = lord.Hero(slot.HeroId);
					short points = (short)slot.Point;
					hero.HeroTraining += points;
					slot.HeroId = 0;
					slot.Point = 0;
					slot.Status = 0;
					slot.RemainTime = 0f;
					return new object[] { slot, hero, points };
				}

				// achievements
				case "sendAchievenemt":
				{
					// the next step, once the kept count has reached it (the client's row: GiveValue a step), with that
					// step's reward as the row names it
					SvrAchievement kept = Achievement(lord, (int)args[0]);
					JsonElement row = PlanData.Row("achievementElementDic", kept.Vnum);
					if (kept.Count / row.GetProperty("GiveValue").GetInt32() <= kept.Step)
					{
						returnCode = (sbyte)ErrorCode.erroe_lackachithemt;
						return null;
					}
					kept.Step++;
					List<SvrRewardItem> rewards = new List<SvrRewardItem>();
					foreach (JsonElement step in row.GetProperty("rewardList").EnumerateArray())
					{
						if (step.GetProperty("Step").GetInt32() != kept.Step)
							continue;
						foreach (JsonElement reward in step.GetProperty("rewardDataList").EnumerateArray())
						{
							SvrRewardItem entry = new SvrRewardItem();
							entry.Vnum = reward.GetProperty("RewardType").GetInt32();
							entry.Cnt = reward.GetProperty("RewardValue").GetInt32();
							rewards.Add(Give(lord, entry));
						}
					}
					return new object[] { rewards, kept.Step, info.BlackStone, false };
				}

				// the GM menu
				case "sendGMChangeLordLevelOPR":
					info.LordLevel += (int)args[0];
					info.LordExp = 0;
					Count(lord, ACHIEVEMENTTYPE.LordLevel, (int)args[0]);
					return new object[] { info.LordLevel };
				case "sendGMAddInvenItemOPR":
					AddItem(lord, (int)args[0], 1);
					return new object[] { 1 };
				case "sendGMResetItemInvenDataOPR":
					info.itemInven.Clear();
					return new object[] { true };
				case "sendGMAddHeroOPR":
					hero = lord.Hero((int)args[0]);
					if (hero == null)
						lord.Heroes.Add(NewHero((int)args[0], 1, 0));
					else if (hero.HeroGrade > 0)
					{
						returnCode = (sbyte)ErrorCode.HaveHeroInfo;
						return null;
					}
					else
					{
						hero.HeroGrade = 1;
						hero.HeroUpGrade = 1;
					}
					return new object[] { (int)args[0] };
				case "sendGMAddAvatarOPR":
					AddAvatar(lord, (int)args[0] - 2000, 1);
					return new object[] { (int)args[0] - 2000 };
				case "sendGMAddSoulStoneOPR":
					return new object[] { NewSoulStone(lord, (int)args[0], (int)args[1]) };
				case "sendGMResetAllHeroLevelOPR":
					foreach (HeroInfo owned in lord.Heroes)
					{
						if (owned.HeroGrade < 1)
							continue;
						owned.HeroLevel = 1;
						owned.HeroExp = 0;
						owned.HeroSkill = null;
					}
					return new object[] { true };
				case "sendGMResetHeroGradeOPR":
					foreach (HeroInfo owned in lord.Heroes)
					{
						if (owned.HeroGrade < 1)
							continue;
						owned.HeroGrade = 1;
						owned.Transcendence = 0;
						owned.HeroLevel = Math.Min(owned.HeroLevel, (short)80);
					}
					return new object[] { true };
				case "sendGMResetHeroUpgradeOPR":
					foreach (HeroInfo owned in lord.Heroes)
					{
						if (owned.HeroGrade > 0)
							owned.HeroUpGrade = 1;
					}
					return new object[] { true };
				case "sendGMHaveHeroChangeGrade4OPR":
					foreach (HeroInfo owned in lord.Heroes)
						owned.HeroGrade = Math.Max(owned.HeroGrade, (byte)5);
					return new object[] { true };
				case "sendGMResetAdventrueOPR":
					lord.Adventure.Clear();
					return new object[] { (int)info.AdventureHeroStep };
				case "sendGMResetAdventrueChargeCountOPR":
					foreach (DicAdventure map in lord.Adventure.Values)
					{
						foreach (SvrAdventure stage in map.stageInfo.Values)
							stage.ChargeCount = 0;
					}
					return new object[] { true };
				case "sendGMOpenAdventrueStageOPR":
					Clear(lord, (int)args[0], (int)args[1], (byte)args[2]);
					return new object[] { (int)info.AdventureHeroStep };
				case "sendGMAddAutoBattleTicketOPR":
					AddItem(lord, 60700, (int)args[0]);
					return new object[] { true };
				case "sendGMAddCoinExchangeCoins":
					foreach (SvrCoinExchange exchange in lord.CoinExchange)
						exchange.ExchangeCoin += 10000;
					return new object[] { true };
				case "sendGMHeroStoryTicketAsOne":
					info.HeroStoryTicket = 1;
					return new object[] { info.HeroStoryTicket };
				case "sendGMAddFriendShip":
					info.FriendShip += (int)args[0];
					return new object[] { info.FriendShip };
				case "sendGMResetAbyssTicket":
					info.AbyssTicket = 0;
					return new object[] { (int)info.AbyssTicket };
				case "sendGMChangeAbyssClearStep":
					// the GM menu names a short, the abyss menu the stage count as an int
					lord.Abyss.ClearStep = Convert.ToInt16(args[0]);
					return new object[] { lord.Abyss.ClearStep };
				case "sendGMResetArenaChallCntReset":
					info.ArenaResetCnt = 0;
					return new object[] { (int)info.ArenaResetCnt };
				case "sendGMPackageCntReset":
					info.PackageShop = new SvrPackageShop();
					return new object[] { info.PackageShop };
				case "sendGMAdventureCrownRewardReset":
					info.AdventureCrownRewardRecv1 = info.AdventureCrownRewardRecv2 = info.AdventureCrownRewardRecv3 = 0;
					return new object[] { true };
				case "sendGMAdventureActCrownRewardReset":
					info.AdventureActCrownRewardRecv1 = info.AdventureActCrownRewardRecv2 = info.AdventureActCrownRewardRecv3 = 0;
					return new object[] { true };
			}
			return null;
		}

		// a won stage (or one the GM menu opens) is kept as cleared, with the best stars; the last stage of the current
		// hero step's fourteenth act (the last that the menu's "next" reaches; AdventureMenu: the tiers are fifths of the
		// acts in order, the hero steps from the third) raises the hero step by one, to 2 at most
		static void Clear(Lord lord, int map, int stageNum, byte star)
		{
			JsonElement acts = PlanData.Table("adventureElementDic").GetProperty("keys");
			if (lord.Info.AdventureHeroStep < 2 && map == acts[acts.GetArrayLength() / 5 * (lord.Info.AdventureHeroStep + 2) + 13].GetInt32())
			{
				JsonElement stageList = PlanData.Row("adventureElementDic", map).GetProperty("stageElement");
				if (stageNum == stageList[stageList.GetArrayLength() - 1].GetProperty("StageNum").GetInt32())
					lord.Info.AdventureHeroStep++;
			}
			DicAdventure stages;
			if (!lord.Adventure.TryGetValue(map, out stages))
			{
				stages = new DicAdventure();
				lord.Adventure[map] = stages;
			}
			SvrAdventure stage;
			if (!stages.stageInfo.TryGetValue(stageNum, out stage))
			{
				stage = new SvrAdventure();
				stage.Map = map;
				stage.Stage = stageNum;
				stages.stageInfo[stageNum] = stage;
			}
			stage.Count++;
			stage.ClearCount++;
			// an automatic battle's 255 names no stars
			if (star <= 3)
				stage.Star = Math.Max(stage.Star, star);
		}
	}
}
