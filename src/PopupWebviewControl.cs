/*
 * Shows a web page in a popup: Init attaches a UniWebView component to the popup object,
 * configures and loads it, and wires the popup's close button. The view is shown once loading
 * succeeds, and a close-button click, a "close" message from the page, or the view's own close
 * request all end in ClosePopup, which destroys the whole popup object together with the view.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class PopupWebviewControl : MonoBehaviour
{
    public PopupWebviewControl()
    {
    }

    public void Init(string sUrl)
    {
        UniWebView webView = gameObject.AddComponent<UniWebView>();
        webView.url = sUrl;
        webView.toolBarShow = true;
        webView.autoShowWhenLoadComplete = true;
        webView.backButtonEnable = true;
        webView.SetHorizontalScrollBarShow(false);
        webView.SetShowSpinnerWhenLoading(true);
        webView.SetSpinnerLabelText("Loading");
        webView.OnReceivedKeyCode += OnReceivedKeyCode;
        webView.OnLoadComplete += OnLoadComplete;
        webView.OnReceivedMessage += OnReceivedMessage;
        webView.OnWebViewShouldClose += OnWebViewShouldClose;
        // The top inset scales 103 px of a 1080-tall layout to the device height, e.g. a 2160-high
        // screen gives (int)(103 * 2.0) = 206.
        webView.insets = new UniWebViewEdgeInsets((int)(103 * (Config.instance.DeviceScreenHeight / 1080.0)), 0, 0, 0);
        webView.Load();

        Button btnClose = transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
        // Clearing first leaves ClosePopup as the button's only listener.
        btnClose.onClick.RemoveAllListeners();
        btnClose.onClick.AddListener(ClosePopup);
    }

    private void ClosePopup()
    {
        Destroy(this.gameObject);
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            webView.Show(false, UniWebViewTransitionEdge.None, .4f, null);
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
            ClosePopup();
        }
    }

    /// <summary>
    /// Routes the view's close request through ClosePopup and returns false, declining the view's
    /// own close.
    /// </summary>
    bool OnWebViewShouldClose(UniWebView webView)
    {
        ClosePopup();
        return false;
    }

    void OnReceivedKeyCode(UniWebView webView, int keyCode)
    {
    }
}
