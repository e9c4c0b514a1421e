// Stand-in for the UniWebView plug-in: a web view component with its settings and events. There is
// no web view on this host: a load reports failure through OnLoadComplete, and nothing is shown.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event ReceivedKeyCodeDelegate OnReceivedKeyCode;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public bool loadOnStart;
	public bool autoShowWhenLoadComplete;
	public bool toolBarShow;
	public bool backButtonEnable = true;

	bool m_horizontalScrollBarShow = true;
	bool m_showSpinnerWhenLoading = true;
	string m_spinnerLabelText = "Loading...";

	void Start()
	{
		if (loadOnStart)
			Load();
	}

	public void Load()
	{
		Load(url);
	}

	public void Load(string aUrl)
	{
		url = aUrl;
		if (OnLoadComplete != null)
			OnLoadComplete(this, false, "No web view on this host: " + aUrl);
	}

	// Nothing is shown; the finish action runs as when the view would be on screen. The edge is a
	// UniWebViewTransitionEdge, an enum that is built with the game.
	public void Show(bool fade, Enum direction, float duration, Action finishAction)
	{
		if (finishAction != null)
			finishAction();
	}

	public void SetHorizontalScrollBarShow(bool show)
	{
		m_horizontalScrollBarShow = show;
	}

	public void SetShowSpinnerWhenLoading(bool show)
	{
		m_showSpinnerWhenLoading = show;
	}

	public void SetSpinnerLabelText(string text)
	{
		m_spinnerLabelText = text;
	}
}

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

// A message a page sends to the game through a custom url; none arrives here.
public struct UniWebViewMessage
{
	public string path;
}
