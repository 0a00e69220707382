/*
 * Sorts guilds by GTopScore, highest first. On equal scores, the earlier GTopRecordDate comes
 * first.
 */
namespace LeagueSystem
{
	using System.Collections.Generic;

	public class RankGuildNowComparer : Comparer<LeagueGuildRankNow>
	{
		public override int Compare(LeagueGuildRankNow x, LeagueGuildRankNow y)
		{
			if (x.GTopScore > y.GTopScore)
			{
				return -1;
			}
			else if (x.GTopScore == y.GTopScore)
			{
				// A later record date returns 1, so the guild that reached the score sooner ranks
				// higher.
				if (x.GTopRecordDate > y.GTopRecordDate)
				{
					return 1;
				}
				else if (x.GTopRecordDate == y.GTopRecordDate)
				{
					return 0;
				}
				return -1;
			}
			return 1;
		}
	}
}
