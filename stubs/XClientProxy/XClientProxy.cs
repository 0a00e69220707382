// Stands in for XClientProxy. The game only names it in an alias
// (using NetClientProxy = XClientProxy) and calls none of its members.
public class XClientProxy
{
}
