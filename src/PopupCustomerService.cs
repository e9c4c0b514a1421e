/*
 * Creates a web view on Awake with the "csUrl" setting, and forwards its close action to
 * ClosePopupEvent; CloseWebView unhooks that handler and destroys the view only when Count is
 * positive.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class PopupCustomerService : MonoBehaviour
{
	private WebViewController m_webViewController;

	public delegate void ClosePopupDelegate();
	public event ClosePopupDelegate ClosePopupEvent;

	void Awake()
	{
		InitWebview();
	}

	void InitWebview()
	{
		m_webViewController = new WebViewController();
		// The top inset scales 103 by screen height over 1080, so a 2160-pixel-high screen gives
		// 206.
		UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets((int)(103d * ((double)Config.instance.DeviceScreenHeight / 1080d)), 0,0,0);
		m_webViewController.Init(Config.instance.SystemSettingList["csUrl"], insets, true, false);
		m_webViewController.closeAction += ClosePopup;
	}

	void ClosePopup()
	{
		ClosePopupEvent();
	}	

	public void CloseWebView()
	{
		m_webViewController.closeAction -= ClosePopup;
		if(m_webViewController.Count > 0)
		{
			m_webViewController.OnDestroy();
		}
	}
}
