/*
 * Two comparers for LeagueRankWeek: one sorts by WeeklyScore descending, the other by WeeklyRank
 * ascending.
 */
namespace LeagueSystem
{
	using System.Collections.Generic;

	public class RankWeekScoreComparer : Comparer<LeagueRankWeek>
	{
		public override int Compare(LeagueRankWeek x, LeagueRankWeek y)
		{
			if (x.WeeklyScore > y.WeeklyScore)
			{ return -1; }
			else if (x.WeeklyScore == y.WeeklyScore)
			{
				return 0;
			}
			return 1;
		}
	}
	public class RankWeekComparer : Comparer<LeagueRankWeek>
	{
		public override int Compare(LeagueRankWeek x, LeagueRankWeek y)
		{
			// For example, rank 2 against rank 5 returns 1, placing rank 5 later.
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
