// Stands in for UniWebView's UniWebViewEdgeInsets: the web view's margins from the screen edges,
// in pixels.
public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}
}
