/*
 * Runs a shop selection popup with four NPC buttons. Awake caches the GameUI and the popup
 * background, labels the buttons from Config data, and wires each button to play a click sound and
 * then route to a store. Start staggers a rotate tween across the buttons. OnDisplayShop maps a
 * store id to the matching GameUI popup and then closes the market popup. Stores 3 and 4 are gated
 * by menu activation and show a toast while locked.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupShopControl : MonoBehaviour
{
	private GameUI _gameUI;
	private Transform m_trnfBg;
	public Transform m_trnfShop;

	public event PlaySoundDelegate PlaySound;
	public event ExtendSlotsDelegate ExtendSlots;
	public event ArrangeInventoryDelegate ArrangeInventory;

	private void Awake()
	{
		// These two lookups must run before InitString and SetNpcButton, because both methods read
		// _gameUI and m_trnfBg.
		_gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
		m_trnfBg = transform.Find("PopupBackground");

		InitString();
		SetNpcButton();
	}

	void Start()
	{
		StartCoroutine(PlayFrontMenuAnim());
	}

	IEnumerator PlayFrontMenuAnim()
	{
		// Starts after the first frame is drawn, then waits 0.2s before each button. The fourth
		// tween starts near 0.8s and ends near 1.15s.
		yield return new WaitForEndOfFrame();

		yield return new WaitForSeconds(0.2f);
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc0").DOLocalRotate(Vector3.zero, 0.35f);
		yield return new WaitForSeconds(0.2f);
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc1").DOLocalRotate(Vector3.zero, 0.35f);
		yield return new WaitForSeconds(0.2f);
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc2").DOLocalRotate(Vector3.zero, 0.35f);
		yield return new WaitForSeconds(0.2f);
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc3").DOLocalRotate(Vector3.zero, 0.35f);
	}

	void InitString()
	{
		m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_NAME_007"];
		// StoreList must hold at least four entries, or indexing throws here.
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc0/Text").GetComponent<Text>().text = Config.instance.StoreList[0].Name;
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc1/Text").GetComponent<Text>().text = Config.instance.StoreList[1].Name;
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc2/Text").GetComponent<Text>().text = Config.instance.StoreList[2].Name;
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc3/Text").GetComponent<Text>().text = Config.instance.StoreList[3].Name;
	}

	void SetNpcButton()
	{
		// Clearing first keeps repeated calls from stacking duplicate handlers. The sound listener
		// is added before the routing listener, so the click sound is requested before the shop
		// opens.
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc0").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc0").GetComponent<Button>().onClick.AddListener(delegate ()
		{
			OnPlaySound("BTN");
		});
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc0").GetComponent<Button>().onClick.AddListener(delegate ()
		{
			OnDisplayShop(Config.instance.StoreList[0].StoreId);
		});

		m_trnfBg.Find("ImageFrontMenu/ButtonNpc1").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc1").GetComponent<Button>().onClick.AddListener(delegate ()
		{
			OnPlaySound("BTN");
		});
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc1").GetComponent<Button>().onClick.AddListener(delegate ()
		{
			OnDisplayShop(Config.instance.StoreList[1].StoreId);
		});

		m_trnfBg.Find("ImageFrontMenu/ButtonNpc2").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc2").GetComponent<Button>().onClick.AddListener(delegate ()
		{
			OnPlaySound("BTN");
		});
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc2").GetComponent<Button>().onClick.AddListener(delegate ()
		{
			// Buttons 2 and 3 pass fixed ids 3 and 4 instead of reading StoreList. These ids hit
			// the activation-gated branches in OnDisplayShop.
			OnDisplayShop(3);
		});
		// The Dim and lock overlays show while activation 5 is off. The lock text fills its
		// placeholder with the RequiredMainQuestId of the MenuActivationList entry whose
		// ActivationNo is 5.
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc2/Dim").gameObject.SetActive(!_gameUI.IsMenuActivated(5));
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc2/ImageLock").gameObject.SetActive(!_gameUI.IsMenuActivated(5));
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc2/ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], Config.instance.MenuActivationList.Find(match => match.ActivationNo == 5).RequiredMainQuestId);

		m_trnfBg.Find("ImageFrontMenu/ButtonNpc3").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc3").GetComponent<Button>().onClick.AddListener(delegate ()
		{
			OnPlaySound("BTN");
		});
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc3").GetComponent<Button>().onClick.AddListener(delegate ()
		{
			OnDisplayShop(4);
		});
		// Store 4 is gated by activation 4, while store 3 is gated by activation 5.
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc3/Dim").gameObject.SetActive(!_gameUI.IsMenuActivated(4));
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc3/ImageLock").gameObject.SetActive(!_gameUI.IsMenuActivated(4));
		m_trnfBg.Find("ImageFrontMenu/ButtonNpc3/ImageLock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_115"], Config.instance.MenuActivationList.Find(match => match.ActivationNo == 4).RequiredMainQuestId);
	}

	/// <summary>
	/// Any id other than 1 to 4 does nothing. The new popup is opened before the market popup is
	/// closed.
	/// </summary>
	public void OnDisplayShop(int nStoreId, int nToggleNum = -1)
	{
		if (nStoreId == 1) // 잡화 상점
		{
			_gameUI.OpenVarietyMarketPopup(2);
			_gameUI.CloseMarketPopup();
		}
		else if (nStoreId == 2) // 고급 잡화 상점
		{
			_gameUI.OpenLuxuryMarketPopup();
			_gameUI.CloseMarketPopup();
		}
		else if (nStoreId == 3) // 일일 교환 상점
		{
			if (!_gameUI.IsMenuActivated(5))
			{
				// When the store is locked, only the toast appears and the market popup stays
				// open.
				_gameUI.DisplayToastMessage(Config.instance.Dic["A03_TXT_280"], 0, ToastPosition.Center);
			}
			else
			{
				_gameUI.OpenDailyExchangeMarketPopup();
				_gameUI.CloseMarketPopup();
			}
		}
		else if (nStoreId == 4) // 가챠 상점
		{
			if (!_gameUI.IsMenuActivated(4))
			{
				_gameUI.DisplayToastMessage(Config.instance.Dic["A03_TXT_280"], 0, ToastPosition.Center);
			}
			else
			{
				_gameUI.OpenGachaMarketPopup();
				_gameUI.CloseMarketPopup();
			}
		}
	}

	public void OnPlaySound(string sSnd)
	{
		// The event is invoked without a null check, so a handler must be subscribed before any
		// button is clicked.
		PlaySound(sSnd);
	}

	public delegate void PlaySoundDelegate(string sSnd);

	public delegate void ExtendSlotsDelegate(int nDv, int nCnt);

	public delegate void ArrangeInventoryDelegate(int nDv);
}
