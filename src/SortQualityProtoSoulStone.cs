using System.Collections.Generic;

/// <summary>
/// Sorts soul stones best first: by grade, then by reinforce count, both highest first, then by
/// ascending vnum and slot key.
/// </summary>
public class SortQualityProtoSoulStone : IComparer<ProtoSoulStone> {
    public int Compare(ProtoSoulStone x, ProtoSoulStone y)
    {
        if (x.grade != y.grade) {
            return y.grade.CompareTo(x.grade);
        }
        if (x.totalReinforce != y.totalReinforce) {
            return y.totalReinforce.CompareTo(x.totalReinforce);
        }
        if (x.vnum != y.vnum) {
            return x.vnum.CompareTo(y.vnum);
        }
        return x.slotKey.CompareTo(y.slotKey);
    }
}
