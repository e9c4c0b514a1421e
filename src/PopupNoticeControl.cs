/*
 * Opens the notice list in a web view whose top inset scales with device screen height, and passes
 * the web view's close action on to ClosePopupEvent listeners. CloseWebView removes that relay
 * first, then destroys the web view only when its Count is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupNoticeControl : MonoBehaviour {
    private WebViewController m_webViewController;

    public delegate void ClosePopupDelegate();
    public event ClosePopupDelegate ClosePopupEvent;

    void Awake() {
        InitWebview();
    }

    void InitWebview() {
        m_webViewController = new WebViewController();
        Debug.Log("height : " + Screen.height);
        // The top inset of 103 is set against a 1080-high screen and scaled linearly, so a
        // 2160-high device gets 206.
        UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets((int)(103d * (Config.instance.DeviceScreenHeight / 1080d)), 0, 0, 0);
        m_webViewController.Init(Config.instance.SystemSettingList["noticeListUrl"], insets, true, false);

        m_webViewController.closeAction += ClosePopup;
    }

    void ClosePopup() {
        ClosePopupEvent();
    }

    public void CloseWebView() {
        m_webViewController.closeAction -= ClosePopup;
        if (m_webViewController.Count > 0) {
            m_webViewController.OnDestroy();
        }
    }

}
