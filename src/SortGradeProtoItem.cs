using System.Collections.Generic;

/// <summary>
/// Sorts inventory items by their table grade, highest first, then by ascending vnum.
/// </summary>
public class SortGradeProtoItem : IComparer<ProtoItem> {
    public int Compare(ProtoItem x, ProtoItem y)
    {
        int xGrade = x.itemElement != null ? x.itemElement.ItemGrade : 0;
        int yGrade = y.itemElement != null ? y.itemElement.ItemGrade : 0;
        if (xGrade != yGrade) {
            return yGrade.CompareTo(xGrade);
        }
        return x.Vnum.CompareTo(y.Vnum);
    }
}
