using System.Collections.Generic;

/// <summary>
/// Sorts item table rows by grade, highest first, then by ascending item id.
/// </summary>
public class SortGradeItemElement : IComparer<ItemElement> {
    public int Compare(ItemElement x, ItemElement y)
    {
        if (x.ItemGrade != y.ItemGrade) {
            return y.ItemGrade.CompareTo(x.ItemGrade);
        }
        return x.ItemId.CompareTo(y.ItemId);
    }
}
