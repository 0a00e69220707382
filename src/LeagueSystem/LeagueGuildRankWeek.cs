/*
 * Comparers for LeagueGuildRankWeek: one orders by WeeklyScore, highest first, the other by
 * WeeklyRank, lowest first.
 */
namespace LeagueSystem
{
	using System.Collections.Generic;

	public class RankGuildWeekScoreComparer : Comparer<LeagueGuildRankWeek>
	{
		public override int Compare(LeagueGuildRankWeek x, LeagueGuildRankWeek y)
		{
			if (x.WeeklyScore > y.WeeklyScore)
			{
				return -1;
			}
			else if (x.WeeklyScore == y.WeeklyScore)
			{
				// Equal scores return 0, so List.Sort leaves tied entries in no guaranteed order.
				return 0;
			}
			return 1;
		}
	}

	public class RankGuildWeekComparer : Comparer<LeagueGuildRankWeek>
	{
		public override int Compare(LeagueGuildRankWeek x, LeagueGuildRankWeek y)
		{
			// Compare(rank 3, rank 1) returns 1, so rank 1 sorts first.
			if (x.WeeklyRank > y.WeeklyRank)
			{
				return 1;
			}
			else if (x.WeeklyRank == y.WeeklyRank)
			{
				return 0;
			}
			return -1;
		}
	}
}
