// Stands in for UniWebView's UniWebViewHelper: the screen size in pixels, as the web view measures
// it.
using UnityEngine;

public static class UniWebViewHelper
{
	public static int screenWidth { get { return Screen.width; } }

	public static int screenHeight { get { return Screen.height; } }
}
