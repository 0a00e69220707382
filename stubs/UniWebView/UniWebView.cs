// Stands in for UniWebView, the native web view. A load fetches the page over HTTP as the engine's WWW does (to
// this machine) and reports through OnLoadComplete whether it answered; nothing is drawn, so Show only prints the page shown and
// Hide does nothing.
using System;
using System.Collections;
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
		StartCoroutine(CoLoad(new WWW(url)));
	}

	IEnumerator CoLoad(WWW page)
	{
		yield return page;
		if (OnLoadComplete != null)
			OnLoadComplete(this, string.IsNullOrEmpty(page.error), page.error);
	}

	// The edge is the game's UniWebViewTransitionEdge (src/DataIndexEnum.cs), which this assembly
	// cannot name, so it is taken as any enum.
	public void Show(bool fade, Enum direction, float duration, Action finishAction)
	{
		Debug.Log("UniWebView shown: " + url);
	}

	public void Hide(bool fade, Enum direction, float duration, Action finishAction)
	{
	}
}
