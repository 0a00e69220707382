/*
 * Row data pairing a guild member record with an index and a join flag.
 */
using GuildSystem;

public class AllianceInfoPeopleCellInfo
{
    public GuildUserInfo userInfo;
    public int idx;
    public bool bJoin;
}
