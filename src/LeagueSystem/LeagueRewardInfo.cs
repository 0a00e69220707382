/*
 * Holds one league reward entry: the rank, whether that rank is a percentage, and whether a reward
 * applies. The properties marked LidParam are the synced fields.
 */
using Locus.NetMessage;
using System;

namespace LeagueSystem
{
    [Serializable]
    public class LeagueRewardInfo : SyncInfo
    {
        public LeagueRewardInfo()
        {
            this.isPercentage = false;
            rank = 0;
            this.bReward = false;
        }

        public LeagueRewardInfo(int rank , int totalCnt, bool bReward)
            : this()
        {
            // The rank must be set before CalcRank, which reads it and may replace it.
            this.rank = rank;
            this.bReward = bReward;
            CalcRank(totalCnt);
        }

        [LidParam]
        public virtual int rank { get; set; }
        [LidParam]
        public virtual bool isPercentage { get; set; }
        [LidParam]
        public virtual bool bReward { get; set; }

        public virtual void CalcRank(int totalCnt )
        {
            if(rank > 10)
            {
                this.isPercentage = true;
            }

            if( isPercentage )
            {
                // For example, rank 25 of 200 gives 12.5, which rounds up to 13, so the entry
                // means the top 13 percent. Ranks up to 10 are kept as plain positions.
                float percent = (float)rank / (float)totalCnt * 100f;
                rank = UnityEngine.Mathf.CeilToInt(percent);
            }
        }
    }
}
