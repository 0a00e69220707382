// Stands in for UniWebView, the native web view. No web view can open here: a load ends at once in
// failure, which OnLoadComplete reports, and Show and Hide do nothing.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;
	public UniWebViewEdgeInsets insets;
	public bool backButtonEnable;
	public bool toolBarShow;

	public void Load()
	{
		if (OnLoadComplete != null)
			OnLoadComplete(this, false, "No web view is available: " + url);
	}

	// The edge is the game's UniWebViewTransitionEdge (src/DataIndexEnum.cs), which this assembly
	// cannot name, so it is taken as any enum.
	public void Show(bool fade, Enum direction, float duration, Action finishAction)
	{
	}

	public void Hide(bool fade, Enum direction, float duration, Action finishAction)
	{
	}
}
