using System.Collections.Generic;

/// <summary>
/// Sorts soul stones worst first, for the sell and fusion lists: the reverse of
/// SortQualityProtoSoulStone on grade and reinforce count, with the same vnum and slot key order.
/// </summary>
public class SortQualityProtoSoulStoneLow : IComparer<ProtoSoulStone> {
    public int Compare(ProtoSoulStone x, ProtoSoulStone y)
    {
        if (x.grade != y.grade) {
            return x.grade.CompareTo(y.grade);
        }
        if (x.totalReinforce != y.totalReinforce) {
            return x.totalReinforce.CompareTo(y.totalReinforce);
        }
        if (x.vnum != y.vnum) {
            return x.vnum.CompareTo(y.vnum);
        }
        return x.slotKey.CompareTo(y.slotKey);
    }
}
