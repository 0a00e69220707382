/// <summary>
/// Base of the row infos a ReuseableScroller keeps; a list may also hold plain objects.
/// </summary>
public class ReuseableCellInfo
{
}
