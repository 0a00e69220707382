using UnityEngine;

public class DayrewardItemInfo
{
    /// <summary>
    /// 1-based day number; callers compare num - 1 with m_AttendCount.
    /// </summary>
    public int num;
    public AttendRewardData rewardItem;
    public bool bGetCheck;//쿼리문에서 가져온 체크
    public bool bCurrentCheck;//오늘 체크표시
}
