using System.Collections.Generic;

/// <summary>
/// Sorts heroes by grade, highest first, then by level, highest first, then by ascending vnum, so
/// the order is the same on every sort.
/// </summary>
public class SortGradeBaseObj : IComparer<BaseObj> {
    public int Compare(BaseObj x, BaseObj y)
    {
        if (x.m_iGrade != y.m_iGrade) {
            return y.m_iGrade.CompareTo(x.m_iGrade);
        }
        if (x.m_iHeroLevel != y.m_iHeroLevel) {
            return y.m_iHeroLevel.CompareTo(x.m_iHeroLevel);
        }
        return x.m_iVnum.CompareTo(y.m_iVnum);
    }
}
