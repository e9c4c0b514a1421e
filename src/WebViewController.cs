/*
 * Keeps a stack of UniWebView pages, with webView as the top one. Init creates the page on a
 * GameObject named after its URL, hooks its events, loads the URL and pushes the page; a
 * successful load shows it. A close request from the page, or a message whose path is close, calls
 * OnDestroy. OnDestroy pops and destroys the top page, then makes the previous one current, or
 * calls closeAction when none remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class WebViewController
{
    public UniWebView webView;

    public UnityAction closeAction;

    public bool isReady;
    List<UniWebView> webViewList = new List<UniWebView>();

    private string _url;
    private string Name;

    public int Count
    {
        get
        {
            return webViewList.Count;
        }
    }

    public void Init(string argUrl, UniWebViewEdgeInsets edge, bool backButtonEnable, bool loadOnStart)
    {
        _url = argUrl;

        Name = argUrl;
        webView = CreateWebView();

        PreparationWebView(webView);
        webView.Load(_url);
        webView.insets = edge;
        webView.backButtonEnable = backButtonEnable;
        webView.loadOnStart = loadOnStart;

        webViewList.Add(webView);
    }

    private UniWebView CreateWebView()
    {
        Debug.Log(Name);
        // Because the name is the URL, opening a URL again reuses its GameObject and adds another
        // UniWebView component to it.
        GameObject temp = GameObject.Find(Name);
        if (temp == null)
        {
            temp = new GameObject(Name);
        }

        UniWebView ret = temp.AddComponent<UniWebView>();
        ret.toolBarShow = true;
        ret.SetHorizontalScrollBarShow(false);
        return ret;
    }

    private void PreparationWebView(UniWebView webView)
    {
        webView.SetShowSpinnerWhenLoading(true);
        webView.SetSpinnerLabelText("Loading");
        webView.OnReceivedKeyCode += OnReceivedKeyCode;
        webView.OnLoadComplete += OnLoadComplete;
        webView.OnReceivedMessage += OnReceivedMessage;
        webView.OnWebViewShouldClose += OnWebViewShouldClose;
    }

    void OnReceivedKeyCode(UniWebView webView, int keyCode)
    {
    }

    bool OnWebViewShouldClose(UniWebView webView)
    {
        OnDestroy();
        return false;
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        isReady = success;
        if (success)
        {
            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
        else
        {
            Debug.Log("You Fail Load Webview");
        }
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if (message.path == "close")
        {
            OnDestroy();
        }
    }

    public void OnDestroy()
    {
        // Needs at least one page; Init and this method keep the last entry equal to webView.
        webViewList.RemoveAt((webViewList.Count - 1));
        // If another remaining page shares this GameObject, only the component is destroyed so
        // that page survives. Otherwise the whole object goes.
        if (webViewList.Exists(v => v != null && v.gameObject == webView.gameObject))
        {
            Object.Destroy(webView);
        }
        else
        {
            Object.Destroy(webView.gameObject);
        }

        if (webViewList.Count > 0)
        {
            webView = webViewList[webViewList.Count - 1];
        }
        else if(closeAction != null)
        {
            closeAction();
        }
    }

    public void ShowWebView(int nListIndex)
    {
        webViewList[nListIndex].Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
    }

}
