// Stands in for NGUI's NGUITools. The game only names it in an alias (using NGUI = NGUITools) and
// calls none of its members.
public static class NGUITools
{
}
