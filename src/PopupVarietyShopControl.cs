/*
 * Drives a shop popup with one time-limited sale tab (index 0) plus one tab per store category,
 * all read from the first store in Config.instance.StoreList. Tabs, displays and product rows are
 * built from bundle prefabs the first time they are needed; later visits only switch visibility
 * and refresh labels. Clicking a row opens a shared item-info popup, which fills shared purchase
 * state (unit price, quantity, balance, affordability) that the Buy handler checks before asking
 * GameUI to send a request. Server replies come back through the public Update* methods. Current
 * time is estimated as the synced server time plus real time elapsed since that sync, and while a
 * sale is active Update redraws its countdown every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.CommandBody;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class PopupVarietyShopControl : MonoBehaviour {
	/// <summary>
	/// Scene-level UI hub used for server requests, toasts and the acquisition popup; found by
	/// object name in Awake, so a "GameUI" object must exist before this popup wakes.
	/// </summary>
	private GameUI _gameUI;
	private Character m_character;
	/// <summary>
	/// Root of the popup hierarchy; every path lookup in this class starts here or at one of the
	/// two lazily created sub-popups below.
	/// </summary>
	private Transform m_trnfBg;
	private Transform m_trnfShop;
	/// <summary>
	/// Item-info sub-popup, instantiated on first use by DisplayPopupEquipmentInfo and then reused
	/// by hiding and showing it.
	/// </summary>
	private Transform m_trnfEqmtInfo;
	/// <summary>
	/// Number-pad sub-popup, instantiated on first use by DisplayPopupNumberInput and reused the
	/// same way.
	/// </summary>
	private Transform m_trnfNumInput;
	/// <summary>
	/// The sale whose start and end bracket curTime, reassigned each time OnCreateShopItemList
	/// runs; it stays null until then, and every limited-sale method reads it.
	/// </summary>
	private LimitedProductMaster limitedProductMaster;
	/// <summary>
	/// Category of the most recently shown category tab; the Product overloads of
	/// DisplayShopItemInfo and OnBuyItem read its payment type, so they rely on a category tab
	/// having been opened first.
	/// </summary>
	private StoreCategory storeCategory;
	/// <summary>
	/// Real time elapsed since the last server-time sync; it is added to the synced server time to
	/// give curTime.
	/// </summary>
	private TimeSpan timespan;
	private DateTime curTime;
	/// <summary>
	/// When true, Update calls DisplayShopTimer every frame; it is set only while a limited sale is
	/// running.
	/// </summary>
	private bool m_bIsTimer;

	/// <summary>
	/// Name of the item last opened in the info popup, reused in the purchase toast.
	/// </summary>
	public string m_sItemName;
	/// <summary>
	/// Unit price of the item in the info popup; userProperty is the balance of the matching
	/// currency.
	/// </summary>
	private long m_itemCost;
	private long userProperty;

	/// <summary>
	/// Per-player purchases left and stock left for the open limited product, parsed back from that
	/// row's labels; OnBuyItem refuses the purchase when either is zero.
	/// </summary>
	private	int	m_nLimitedBuyCnt;
	private int	m_nLimitedSellCnt;

	/// <summary>
	/// Quantity for the open item: the stepper value for category products, the bundle size for
	/// limited products; the purchase toast also shows it.
	/// </summary>
	public int	m_nItemCnt;
	/// <summary>
	/// Affordability result of the last OnInitEqmtPrice call; OnBuyItem trusts it, so it must be
	/// recomputed after every price or quantity change.
	/// </summary>
	private bool m_bIsBuyItem;
	/// <summary>
	/// Digits typed on the number pad, kept as text; it holds "0" rather than empty and is capped
	/// at two digits.
	/// </summary>
	private	string m_sInputNumValue;
	private	UnityEngine.Color32	m_colorRed;
	private	UnityEngine.Color32	m_colorWhite;

    #region Sound Event
    public delegate void PlaySoundDelegate(string sSnd);
    public event PlaySoundDelegate PlaySound;
    #endregion Sound Event

	#region Unity Lifecycle
	void Awake()
	{
		// The remaining setup order matters: InitShopDisplay creates the tabs and, through the tab
		// listener, resolves limitedProductMaster before OnDisplayBanner decides which banner to
		// load.
		_gameUI = GameObject.Find ("GameUI").GetComponent<GameUI> ();
		m_trnfBg = transform.Find ("PopupBackground");
		m_character = Config.instance.SelectedPlayCharacter;

		m_colorRed = new UnityEngine.Color32 (255, 0, 0, 255);
		m_colorWhite = new UnityEngine.Color32 (255, 255, 255, 255);

		m_trnfBg.Find ("ImageTopBanner/TextTitle").gameObject.SetActive (false);
		InitShopDisplay ();
		OnDisplayBanner ();
		InitPlayerProperty ();
		InitString ();
	}

	void DisplayPopupEquipmentInfo()
	{
		if (m_trnfEqmtInfo == null) {
			// Builds the popup once, parents it under this popup, stretches it to fill the parent
			// with zero offsets and resets its scale and rotation, then fills the static button
			// and label texts.
			m_trnfEqmtInfo = GameObject.Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_shop", "PopupEquipmentInfo1and2")).GetComponent<Transform> ();
			m_trnfEqmtInfo.name = "PopupEquipmentInfo";
			RectTransform trnfPopupEqmtInfo = m_trnfEqmtInfo.GetComponent<RectTransform> ();
			trnfPopupEqmtInfo.SetParent (transform);
			trnfPopupEqmtInfo.anchoredPosition3D = new Vector3 (1, 1, 1);
			trnfPopupEqmtInfo.offsetMax = new Vector2 (0, 0);
			trnfPopupEqmtInfo.offsetMin = new Vector2 (0, 0);
			trnfPopupEqmtInfo.localScale = new Vector3 (1, 1, 1);
			trnfPopupEqmtInfo.localEulerAngles = new Vector3 (0, 0, 0);

			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text> ().text = Config.instance.Dic ["A03_TXT_188"];
			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").GetComponent<Text> ().text = Config.instance.Dic ["A03_TXT_193"];
			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax/Text").GetComponent<Text> ().text = Config.instance.Dic ["A21_BTN_007"];
			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy/Text").GetComponent<Text> ().text = Config.instance.Dic ["A21_BTN_008"];
			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonIn/Text").GetComponent<Text> ().text = Config.instance.Dic ["A21_BTN_087"];
			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonOut/Text").GetComponent<Text> ().text = Config.instance.Dic ["A21_BTN_086"];

			m_trnfEqmtInfo.gameObject.SetActive (true);
		} else {
			m_trnfEqmtInfo.gameObject.SetActive (true);
		}
	}

	void DisplayPopupNumberInput()
	{
		if (m_trnfNumInput == null) {
			// Same lazy build as the item-info popup, but the number pad's top-right offset is (1,
			// 1) rather than zero.
			m_trnfNumInput = GameObject.Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_shop", "PopupNumberInput")).GetComponent<Transform> ();
			m_trnfNumInput.name = "PopupNumberInput";
			RectTransform trnfPopupNumInput = m_trnfNumInput.GetComponent<RectTransform> ();
			trnfPopupNumInput.SetParent (transform);
			trnfPopupNumInput.anchoredPosition3D = new Vector3 (1, 1, 1);
			trnfPopupNumInput.offsetMax = new Vector2 (1, 1);
			trnfPopupNumInput.offsetMin = new Vector2 (0, 0);
			trnfPopupNumInput.localScale = new Vector3 (1, 1, 1);
			trnfPopupNumInput.localEulerAngles = new Vector3 (0, 0, 0);

			m_trnfNumInput.gameObject.SetActive (true);
			m_trnfNumInput.Find ("PopupBackground/ImageTitle/Text").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_006"];
			m_trnfNumInput.Find ("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk/Text").GetComponent<Text> ().text = Config.instance.Dic ["A22_BTN_030"];
		} else {
			m_trnfNumInput.gameObject.SetActive (true);
		}
	}

	void InitString()
	{
		// Fills the placeholder message inside the sale tab's viewport, the banner title and the
		// store name; this text is only seen when InitShopDisplay leaves the placeholder active.
		m_trnfBg.Find ("Displays/Display0/ImageItems/Scroll View/Viewport/Text").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_004"] + "\n" + Config.instance.Dic ["A21_TXT_005"];
		m_trnfBg.Find ("ImageTopBanner/TextTitle").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_001"] + " " + Config.instance.Dic ["A21_TXT_002"];
		m_trnfBg.Find ("ImageTitle/Text").GetComponent<Text> ().text = Config.instance.StoreList [0].Name;
	}

	/// <summary>
	/// Creates the tabs once, decides whether the sale tab and countdown appear, selects the first
	/// category tab and hides categories that have no products.
	/// </summary>
	void InitShopDisplay(int toggleNum = -1)
	{
		Transform trnfDisplays = m_trnfBg.Find ("Displays");
		Transform trnfToggles = m_trnfBg.Find ("Toggles");
		Store store = Config.instance.StoreList [0];

		// generate toggle, display
		if (trnfToggles.childCount == 0) {
			for (int i = 0; i < store.StoreCategoryList.Count + 1; i++) {
				Transform trnf2 = GameObject.Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_shop", "LeftToggleVariety")).GetComponent<Transform> ();
				trnf2.GetComponent<Toggle> ().group = trnfToggles.GetComponent<ToggleGroup> ();
				if (i == 0) {
					trnf2.Find ("Label").GetComponent<Text> ().text = Config.instance.Dic ["A21_BTN_001"];
				} else {
					trnf2.Find ("Label").GetComponent<Text> ().text = store.StoreCategoryList [i - 1].Name;
				}
				RectTransform trnf2Rect = trnf2.GetComponent<RectTransform> ();
				trnf2Rect.SetParent (trnfToggles);
				trnf2Rect.name = "Toggle" + i;
				trnf2Rect.anchoredPosition3D = Vector3.zero;
				trnf2Rect.localScale = new Vector3 (1, 1, 1);
				trnf2.GetComponent<Toggle> ().onValueChanged.RemoveAllListeners ();
				// Captures this iteration's trnf2, so each tab's listener reports its own Toggle.
				trnf2.GetComponent<Toggle> ().onValueChanged.AddListener(delegate(bool value) { OnShopLeftToggleValueChange(trnf2.GetComponent<Toggle>());});

			}
		}
		// set timer
		timespan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
		curTime = Config.instance.GameConfig.ServerTime + timespan;
		int nNumberOfProducts = 0;
		for (int i = 0; i < store.LimitedProductMasterList.Count; i++) {
			nNumberOfProducts += store.LimitedProductMasterList [i].LimitedProductList.Count;
		}
		// The sale tab is hidden unless there is at least one limited product and some sale starts
		// strictly before curTime and ends strictly after it.
		if (nNumberOfProducts <= 0 || store.LimitedProductMasterList.Find(a=> a.StartTime.CompareTo(curTime) < 0 && a.EndTime.CompareTo(curTime) > 0) == null) {
			trnfToggles.Find ("Toggle0").gameObject.SetActive (false);
			trnfDisplays.Find ("Display0/ImageItems/Scroll View/Viewport/Text").gameObject.SetActive (true);
			m_trnfBg.Find ("ImageTopBanner/TextTitle").gameObject.SetActive (false);
			m_bIsTimer = false;
		} else {
			trnfDisplays.Find ("Display0/ImageItems/Scroll View/Viewport/Text").gameObject.SetActive (false);
			m_trnfBg.Find ("ImageTopBanner/TextTitle").gameObject.SetActive (true);
			m_bIsTimer = true;
		}
		// first toggle toggling on...
		trnfToggles.Find("Toggle1").GetComponent<Toggle>().isOn = true;
		for (int i = 0; i < store.StoreCategoryList.Count; i++) {
			// GetChild(i + 1) relies on the tab children keeping their creation order, with the
			// sale tab at child 0.
			trnfToggles.GetChild (i + 1).gameObject.SetActive (store.StoreCategoryList [i].ProductList.Count > 0);
		}
	}

	/// <summary>
	/// Public entry to open a tab by number; the handler is also called directly because Unity
	/// fires onValueChanged only when isOn changes, so an already-selected tab would otherwise not
	/// refresh. The default -1 does nothing.
	/// </summary>
	public void InitToggle(int nToggleNum = -1)
	{
		if (nToggleNum != -1) {
			Toggle toggle = m_trnfBg.Find ("Toggles/Toggle" + nToggleNum).GetComponent<Toggle> ();
			toggle.isOn = true;
			OnShopLeftToggleValueChange (toggle);
		}
	}

	public void OnShopLeftToggleValueChange(Toggle toggle)
	{
		int nToggleNum = 0;
		Text label = toggle.transform.Find ("Label").GetComponent<Text> ();
		// Only the last character of the name is parsed, so the index mapping holds for tabs 0 to
		// 9.
		nToggleNum = int.Parse (toggle.name.Substring (toggle.name.Length - 1));
		if (toggle.isOn) {
			label.fontSize = 32;
			label.resizeTextMaxSize = 32;
			label.color = new UnityEngine.Color32 (109, 60, 30, 255);
			// Walks every display index, including the sale at 0: the selected one is shown
			// (created first if missing) and filled, and the others are hidden if they exist.
			for (int i = 0; i < Config.instance.StoreList [0].StoreCategoryList.Count + 1; i++) {
				if (i == nToggleNum) {
					if (m_trnfBg.Find ("Displays/Display" + i) != null) {
						m_trnfBg.Find ("Displays/Display" + i).gameObject.SetActive (true);
					} else {
						OnCreateShopDisplay (i);
					}
					OnCreateShopItemList (i);
					// Type 1 attaches the button sound on pointer-down; InsertSoundEvent clears
					// older entries first, so selecting a tab again does not stack sounds.
					InsertSoundEvent (toggle.GetComponent<Transform> (), 1);
				} else if (m_trnfBg.Find ("Displays/Display" + i) != null) {
					m_trnfBg.Find ("Displays/Display" + i).gameObject.SetActive (false);
				}
			}
		} else {
			label.fontSize = 30;
			label.resizeTextMaxSize = 30;
			label.color = new UnityEngine.Color32 (219, 167, 113, 255);
		}
	}

	/// <summary>
	/// Instantiates an empty product display under Displays, named "Display" + index so that later
	/// path lookups and OnCreateShopItemList can find it.
	/// </summary>
	private void OnCreateShopDisplay(int nDisplayNum)
	{
		Transform trnfDisplays = m_trnfBg.Find ("Displays");
		Transform trnfDisplay = GameObject.Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_shop", "VarietyShopProductDisplay")).GetComponent<Transform> ();
		RectTransform trnfDisplayRect = trnfDisplay.GetComponent<RectTransform> ();
		trnfDisplayRect.SetParent (trnfDisplays);
		trnfDisplayRect.name = "Display"+nDisplayNum;
		trnfDisplayRect.anchoredPosition3D = Vector3.zero;
		trnfDisplayRect.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Fills the display for a tab: index 0 gets the limited-sale rows, and any other index gets
	/// the products of category index - 1.
	/// </summary>
	void OnCreateShopItemList(int nDisplayNum)
	{
		Transform trnfDisplay = m_trnfBg.Find ("Displays/Display" + nDisplayNum);
		Transform trnfContent = trnfDisplay.Find ("ImageItems/Scroll View/Viewport/Content");
		Store store = Config.instance.StoreList [0];

		// Re-resolves the active sale on every call, whatever tab is being shown; the limited-sale
		// methods later read this field.
		limitedProductMaster = store.LimitedProductMasterList.Find(a=> a.StartTime.CompareTo(curTime) < 0 && a.EndTime.CompareTo(curTime) > 0);
		if (nDisplayNum == 0) {
			
			if (limitedProductMaster != null) {
				// Asks the server for current sell and buy counts each time the sale tab is shown;
				// the reply arrives through UpdateLimitedProductMasterInfo.
				_gameUI.SendLimitedProductMasterInfo (0, store.StoreId, limitedProductMaster.MasterId);
			}

			if (trnfContent.childCount == 0 && limitedProductMaster != null) {
				for (int i = 0; i < limitedProductMaster.LimitedProductList.Count; i++) {
					
					LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList [i];

					Transform trnfItem = GameObject.Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_shop", "ItemLimitedVariety").transform);
					RectTransform trnfItemRect = trnfItem.GetComponent<RectTransform> ();
					trnfItemRect.SetParent (trnfContent);
					// Rows are named "item" + ProductId; both update methods and
					// DisplayShopItemInfo find rows by this name.
					trnfItemRect.name = "item" + limitedProductMaster.LimitedProductList[i].ProductId;
					trnfItemRect.anchoredPosition3D = Vector3.zero;
					trnfItemRect.localScale = new Vector3 (1, 1, 1);


					trnfContent.Find ("item" + limitedProduct.ProductId).GetComponent<Button> ().onClick.RemoveAllListeners ();
					// The lambda captures the loop-local limitedProduct, so each row opens its own
					// product.
					trnfContent.Find ("item" + limitedProduct.ProductId).GetComponent<Button> ().onClick.AddListener (() => {
						DisplayShopItemInfo (limitedProduct);
					});
				}
			}
			// Refresh pass that runs on every visit: child i is paired with LimitedProductList[i],
			// so the row order must match the list order.
			for (int i = 0; i < trnfContent.childCount; i++) {
				LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList [i];
				Item item = Config.instance.ItemList.Find (a => a.ItemId == limitedProduct.ItemId);
				trnfContent.Find ("item" + limitedProduct.ProductId + "/TextName").GetComponent<Text> ().text = item.Name;
				trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageCostPrice/Text1").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_043"];
				trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageNowCostPrice/Text1").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_044"];
				trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" + limitedProduct.ItemId);
				trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments","grd_" + item.Grade.ToString ("D2"));
				trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageCostPrice/Text0").GetComponent<Text> ().text = limitedProduct.OriginalPrice.ToString ("#,##0");
				trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageNowCostPrice/Text0").GetComponent<Text> ().text = limitedProduct.Price.ToString ("#,##0");
				// Payment types 1 to 4 switch on the Dia, OwnDia, Gold or OwnGold icon pair; any
				// other value shows no currency icon.
				if (limitedProductMaster.PaymentMoneyType == 1) {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageCostPrice/ImageDia").gameObject.SetActive (true);
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageNowCostPrice/ImageDia").gameObject.SetActive (true);
				} else if (limitedProductMaster.PaymentMoneyType == 2) {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageCostPrice/ImageOwnDia").gameObject.SetActive (true);
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageNowCostPrice/ImageOwnDia").gameObject.SetActive (true);
				} else if (limitedProductMaster.PaymentMoneyType == 3) {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageCostPrice/ImageGold").gameObject.SetActive (true);
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageNowCostPrice/ImageGold").gameObject.SetActive (true);
				} else if (limitedProductMaster.PaymentMoneyType == 4) {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageCostPrice/ImageOwnGold").gameObject.SetActive (true);
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageNowCostPrice/ImageOwnGold").gameObject.SetActive (true);
				}

				if (limitedProduct.IsItemOwned) {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageBelong").gameObject.SetActive (true);
				} else {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/ImageBelong").gameObject.SetActive (false);
				}
				// The bundle count badge is shown only for products that grant more than zero
				// items.
				if (limitedProduct.ItemCount > 0) {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextCount").gameObject.SetActive (true);
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextCount").GetComponent<Text> ().text = limitedProduct.ItemCount.ToString();
				} else {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextCount").gameObject.SetActive (false);
				}

				// A TotalCount of 0 hides the remaining-stock label; otherwise it shows the
				// prefix, a space and RemainCount, the format DisplayShopItemInfo later parses.
				if (limitedProduct.TotalCount == 0) {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextReminingCount").gameObject.SetActive (false);
				} else {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextReminingCount").gameObject.SetActive (true);
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextReminingCount").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_045"] + " " + limitedProduct.RemainCount;
				}
				// Per-player limit label: with LimitCount 5 and Count 2 it shows the prefix plus
				// "3"; a LimitCount of 0 hides the label.
				if (limitedProductMaster.LimitedProductList [i].LimitCount == 0) {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextNumber").gameObject.SetActive (false);
				} else {
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextNumber").gameObject.SetActive (true);
					trnfContent.Find ("item" + limitedProduct.ProductId + "/TextNumber").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_046"] + " " + (limitedProduct.LimitCount - limitedProduct.Count);
				}
			}
		} else {
			storeCategory = store.StoreCategoryList [nDisplayNum - 1];
			// Category rows are built only once per display and are not refreshed on later visits.
			if (trnfContent.childCount == 0) {
				for (int i = 0, j = storeCategory.ProductList.Count; i < j; ++i) {
					Product product = storeCategory.ProductList [i];

					// Null entries are skipped, and their index is left unused.
					if(product == null)
						continue;

					if(product.StartTime.CompareTo(curTime) > 0 )
					{
						if(product.EndTime.CompareTo(curTime) < 0)
							continue;
					}

					Transform trnfItem = GameObject.Instantiate (Config.instance.LoadBundleAsset<GameObject> ("gui_shop", "ItemVariety").transform);
					RectTransform trnfItemRect = trnfItem.GetComponent<RectTransform> ();
					trnfItemRect.SetParent (trnfContent);
					// Rows are named by their index in ProductList, not by product id, so skipped
					// entries leave gaps in the names.
					trnfItemRect.name = "item" + i;
					trnfItemRect.anchoredPosition3D = Vector3.zero;
					trnfItemRect.localScale = new Vector3 (1, 1, 1);

					Item item = Config.instance.ItemList.Find (a => a.ItemId == product.ItemId);
					trnfContent.Find ("item" + i + "/TextName").GetComponent<Text> ().text = item.Name;
					trnfContent.Find ("item" + i + "/ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_items", "item_" + item.ItemId);
					trnfContent.Find ("item" + i + "/ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments","grd_"+item.Grade.ToString ("D2"));
					trnfContent.Find ("item" + i).GetComponent<Button>().onClick.RemoveAllListeners();
					// Each click both opens the item info and plays the button sound.
					trnfContent.Find ("item" + i).GetComponent<Button>().onClick.AddListener(() => { DisplayShopItemInfo(product);});
					trnfContent.Find ("item" + i).GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN");});

					if (storeCategory.ProductList [i].IsItemOwned) {
						trnfContent.Find ("item" + i + "/ImageBelong").gameObject.SetActive (true);
					} else {
						trnfContent.Find ("item" + i + "/ImageBelong").gameObject.SetActive (false);
					}
					// Only payment types 3 and 4 show a price badge on category rows.
					if (storeCategory.PaymentMoneyType == 3) {
						trnfContent.Find ("item" + i + "/ImageNeedGold").gameObject.SetActive (true);
						trnfContent.Find ("item" + i + "/ImageNeedGold/Text").GetComponent<Text> ().text = storeCategory.ProductList [i].Price.ToString ("#,##0");
					} else if (storeCategory.PaymentMoneyType == 4) {
						trnfContent.Find ("item" + i + "/ImageNeedOwnGold").gameObject.SetActive (true);
						trnfContent.Find ("item" + i + "/ImageNeedOwnGold/Text").GetComponent<Text> ().text = store.StoreCategoryList[nDisplayNum-1].ProductList [i].Price.ToString ("#,##0");
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies a server reply to the sale rows; the response only chooses which rows to refresh,
	/// and the displayed numbers come from the LimitedProduct models in limitedProductMaster.
	/// </summary>
	public void UpdateLimitedProductMasterInfo(LimitedProductMasterInfoResponseBody limitedMasterInfo)
	{
		Transform trnfDisplay = m_trnfBg.Find ("Displays/Display0");
		Transform trnfContent = trnfDisplay.Find ("ImageItems/Scroll View/Viewport/Content");
		for (int i = 0; i < limitedMasterInfo.limitedProductSellCounts.Length; i++) {
			LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList.Find (a => a.ProductId == limitedMasterInfo.limitedProductSellCounts [i].productId);
			// Keeps the "prefix + space + number" form, because DisplayShopItemInfo strips the
			// prefix and parses the rest as an int.
			trnfContent.Find ("item" + limitedMasterInfo.limitedProductSellCounts[i].productId + "/TextReminingCount").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_045"] + " " + limitedProduct.RemainCount;
		}
		for (int i = 0; i < limitedMasterInfo.limitedProductBuyCounts.Length; i++) {
			LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList.Find (a => a.ProductId == limitedMasterInfo.limitedProductBuyCounts [i].productId);
			trnfContent.Find ("item" + limitedMasterInfo.limitedProductBuyCounts[i].productId + "/TextNumber").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_046"] + " " + (limitedProduct.LimitCount - limitedProduct.Count);
		}


	}

	/// <summary>
	/// Called after a successful limited purchase: rewrites that row's two counters from the model,
	/// then shows the toast using the name and quantity left by DisplayShopItemInfo.
	/// </summary>
	public void UpdateBuyLimitedProduct(int productId)
	{
		Transform trnfDisplay = m_trnfBg.Find ("Displays/Display0");
		Transform trnfContent = trnfDisplay.Find ("ImageItems/Scroll View/Viewport/Content");
		LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList.Find (a => a.ProductId == productId);


		trnfContent.Find ("item" + productId + "/TextReminingCount").GetComponent<Text> ().text = Config.instance.Dic ["A21_TXT_045"] + " " + limitedProduct.RemainCount;

		string strTemp = trnfContent.Find ("item" + productId + "/TextNumber").GetComponent<Text>().text.Replace (Config.instance.Dic ["A21_TXT_046"] + " ",string.Empty);
		trnfContent.Find ("item" + productId + "/TextNumber").GetComponent<Text>().text = Config.instance.Dic ["A21_TXT_046"] + " " + (limitedProduct.LimitCount - limitedProduct.Count);


		_gameUI.DisplayToastMessage (string.Format(Config.instance.Dic ["A21_TXT_030"], m_sItemName, m_nItemCnt));
	}
	/// <summary>
	/// Called after a category purchase: refreshes the balance labels and shows the toast with the
	/// last opened name and chosen quantity.
	/// </summary>
	public void UpdateBuyProduct()
	{
		InitPlayerProperty ();
		_gameUI.DisplayToastMessage (string.Format(Config.instance.Dic ["A21_TXT_030"], m_sItemName, m_nItemCnt));
	}

	/// <summary>
	/// Opens the info popup for a limited product, which is bought as a fixed bundle: the quantity
	/// stepper and Max button are hidden.
	/// </summary>
	void DisplayShopItemInfo(LimitedProduct limitedProduct)
	{
		DisplayPopupEquipmentInfo ();

		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo").GetComponent<LayoutElement> ().preferredHeight = 765;
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo").gameObject.SetActive (true);

		// Listeners are removed before being added because the popup is reused, and leftover
		// handlers from the previous item would otherwise also fire.
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button> ().onClick.AddListener (CloseEquipmentInfo);
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button> ().onClick.AddListener (() => { OnPlaySound("BTN");});

		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").gameObject.SetActive (true);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button> ().onClick.AddListener (() => { OnBuyItem (limitedProduct); });
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button> ().onClick.AddListener(() => { OnPlaySound("BTN");});

		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").gameObject.SetActive (false);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button> ().onClick.AddListener (() => { OnSetMaxNumber(); });
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button> ().onClick.AddListener(() => { OnPlaySound("BTN");});

		Transform trnfItemInfo = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo");
		Item item = Config.instance.ItemList.Find (a => a.ItemId == limitedProduct.ItemId);
		string strColor = "FF0000";

		// Shows the name and also stores it for the purchase toast.
		trnfItemInfo.Find ("ItemName").GetComponent<Text> ().text = m_sItemName = item.Name;
		trnfItemInfo.Find ("Item/ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);

		if (limitedProduct.ItemCount > 0) {
			trnfItemInfo.Find ("Item/TextCount").gameObject.SetActive (true);
			trnfItemInfo.Find ("Item/TextCount").GetComponent<Text> ().text = limitedProduct.ItemCount.ToString();
		} else {
			trnfItemInfo.Find ("Item/TextCount").gameObject.SetActive (false);
		}
		trnfItemInfo.Find ("Item/TextJob").GetComponent<Text> ().text = Config.instance.Dic ["A03_TXT_185"];
		trnfItemInfo.Find ("Item/TextJob/Text").GetComponent<Text> ().text = Config.instance.Dic ["A03_TXT_213"];
		trnfItemInfo.Find ("Item/TextLvl/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A02_TXT_028"], item.CsRequiredHeroLevel);
		trnfItemInfo.Find ("SellDiv/TextCount/Stepper/Text").GetComponent<Text> ().text = "1";
		// A null level requirement, or a character at or above it, takes the plain branch;
		// otherwise the labels are wrapped in the A03_TXT_211 format with the red color code.
		if (item.CsRequiredHeroLevel != null && m_character.TotalLevel < (int)item.CsRequiredHeroLevel) {
			trnfItemInfo.Find ("Item/TextLvl").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor, Config.instance.Dic["A03_TXT_186"]);
			trnfItemInfo.Find ("Item/TextLvl/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A03_TXT_211"], strColor, string.Format (Config.instance.Dic ["A03_TXT_059"], item.CsRequiredHeroLevel));
		} else {
			trnfItemInfo.Find ("Item/TextLvl").GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_186"];
			trnfItemInfo.Find ("Item/TextLvl/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A03_TXT_059"], item.CsRequiredHeroLevel);
		}	
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/TextDescription").GetComponent<Text> ().text = item.Description;
		trnfItemInfo.Find ("Item/TextType").GetComponent<Text> ().text = item.ItemTypeName;

		if (limitedProduct.IsItemOwned) {
			trnfItemInfo.Find ("Item/ImageBelong").gameObject.SetActive (true);
		} else {
			trnfItemInfo.Find ("Item/ImageBelong").gameObject.SetActive (false);
		}

		// Only types 3 and 4 pick a currency icon and a balance here; for any other type
		// userProperty keeps its previous value.
		if (limitedProductMaster.PaymentMoneyType == 3) {
			trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive (true);
			trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive (false);
			userProperty = m_character.Gold;
		} else if (limitedProductMaster.PaymentMoneyType == 4) {
			trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive (false);
			trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive (true);
			userProperty = m_character.OwnGold;
		}
		trnfItemInfo.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text> ().text = limitedProduct.Price.ToString ("#,##0");
		m_itemCost = limitedProduct.Price;
		// Quantity is the bundle's ItemCount, used only by the toast; the limited price check
		// compares the unit price alone.
		m_nItemCnt = limitedProduct.ItemCount;


		Transform trnfDisplay = m_trnfBg.Find ("Displays/Display0");
		Transform trnfContent = trnfDisplay.Find ("ImageItems/Scroll View/Viewport/Content");

		// Reads the remaining buy and sell counts back from the row labels by stripping their
		// prefixes; int.Parse throws if a label is not in "prefix + space + number" form.
		string strBuyCnt = trnfContent.Find ("item" + limitedProduct.ProductId + "/TextNumber").GetComponent<Text>().text.Replace (Config.instance.Dic ["A21_TXT_046"] + " ",string.Empty);
		m_nLimitedBuyCnt = int.Parse (strBuyCnt);
		string strSellCnt = trnfContent.Find ("item" + limitedProduct.ProductId + "/TextReminingCount").GetComponent<Text>().text.Replace (Config.instance.Dic ["A21_TXT_045"] + " ",string.Empty);
		m_nLimitedSellCnt = int.Parse (strSellCnt);

		OnInitEqmtPrice (true);
	}

	/// <summary>
	/// Opens the info popup for a category product with a quantity stepper (repeatable minus and
	/// plus buttons), a Max button and a tap-to-type number pad.
	/// </summary>
	void DisplayShopItemInfo(Product product)
	{
		DisplayPopupEquipmentInfo ();

		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo").GetComponent<LayoutElement> ().preferredHeight = 765;
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo").gameObject.SetActive (true);

		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button> ().onClick.AddListener (CloseEquipmentInfo);
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button> ().onClick.AddListener (() => { OnPlaySound("BTN");});

		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").gameObject.SetActive (true);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button> ().onClick.AddListener (() => { OnBuyItem (product);});
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button> ().onClick.AddListener(() => { OnPlaySound("BTN");});

		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").gameObject.SetActive (true);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").gameObject.SetActive (true);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper").GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper").GetComponent<Button> ().onClick.AddListener (DisplayNumberInput);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button> ().onClick.AddListener (() => { OnPlaySound("BTN");});
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<RepeatButton> ().OnRepeatClick.RemoveAllListeners ();
		// RepeatButton.OnRepeatClick drives the count changes, while the sound is attached to the
		// plain Button click on the same object.
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<RepeatButton> ().OnRepeatClick.AddListener (StepperMinus);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN");});
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<RepeatButton> ().OnRepeatClick.RemoveAllListeners ();
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<RepeatButton> ().OnRepeatClick.AddListener (StepperPlus);
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<Button>().onClick.AddListener(() => { OnPlaySound("BTN");});
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button> ().onClick.AddListener (()=>OnSetMaxNumber() );
		m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button> ().onClick.AddListener(() => { OnPlaySound("BTN");});

		Transform trnfItemInfo = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo");
		Item item = Config.instance.ItemList.Find (a => a.ItemId == product.ItemId);
		string strColor = "FF0000";

		trnfItemInfo.Find ("ItemName").GetComponent<Text> ().text = m_sItemName = item.Name;

		trnfItemInfo.Find ("Item/TextCount").gameObject.SetActive (false);
		trnfItemInfo.Find ("Item/ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
		trnfItemInfo.Find ("Item/TextJob").GetComponent<Text> ().text = Config.instance.Dic ["A03_TXT_185"];
		trnfItemInfo.Find ("Item/TextJob/Text").GetComponent<Text> ().text = Config.instance.Dic ["A03_TXT_213"];
		trnfItemInfo.Find ("Item/TextLvl/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic ["A02_TXT_028"], item.CsRequiredHeroLevel);
		trnfItemInfo.Find ("SellDiv/TextCount/Stepper/Text").GetComponent<Text> ().text = "1";
		if (item.CsRequiredHeroLevel != null && m_character.TotalLevel < (int)item.CsRequiredHeroLevel) {
			trnfItemInfo.Find ("Item/TextLvl").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_211"], strColor, Config.instance.Dic["A03_TXT_186"]);
			trnfItemInfo.Find ("Item/TextLvl/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A03_TXT_211"], strColor, string.Format (Config.instance.Dic ["A03_TXT_059"], item.CsRequiredHeroLevel));
		} else {
			trnfItemInfo.Find ("Item/TextLvl").GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_186"];
			trnfItemInfo.Find ("Item/TextLvl/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A03_TXT_059"], item.CsRequiredHeroLevel);
		}	
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/TextDescription").GetComponent<Text> ().text = item.Description;
		trnfItemInfo.Find ("Item/TextType").GetComponent<Text> ().text = item.ItemTypeName;

		if (product.IsItemOwned) {
			trnfItemInfo.Find ("Item/ImageBelong").gameObject.SetActive (true);
		} else {
			trnfItemInfo.Find ("Item/ImageBelong").gameObject.SetActive (false);
		}

		// The currency comes from storeCategory, the last category tab shown, not from the
		// product.
		if (storeCategory.PaymentMoneyType == 3) {
			trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive (true);
			trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive (false);
			userProperty = m_character.Gold;
		} else if (storeCategory.PaymentMoneyType == 4) {
			trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive (false);
			trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive (true);
			userProperty = m_character.OwnGold;
		}
		trnfItemInfo.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text> ().text = product.Price.ToString ("#,##0");
		m_itemCost = product.Price;
		// Quantity restarts at 1, matching the "1" written into the stepper label above.
		m_nItemCnt = 1;

		OnInitEqmtPrice (false);
	}

	/// <summary>
	/// Clears both currency icons before hiding, so the next item starts with neither shown.
	/// </summary>
	void CloseEquipmentInfo()
	{
		Transform trnfItemInfo = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo");
		trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive (false);
		trnfItemInfo.Find ("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive (false);
		m_trnfEqmtInfo.gameObject.SetActive (false);
	}

	/// <summary>
	/// Raises the quantity by one while the buyer can still afford another unit and it stays below
	/// 99; for example, a balance of 1,000 at price 300 allows 3 (1000 / 300, integer division), so
	/// the count stops at 3. A price of 0 would throw on the division.
	/// </summary>
	public void StepperPlus()
	{
		Text trnt = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
		long nMaxCnt = 0;

		nMaxCnt = userProperty / m_itemCost;
		if (m_nItemCnt < nMaxCnt && m_nItemCnt < 99) {
			m_nItemCnt++;
			trnt.text = m_nItemCnt.ToString ();
		}
		OnInitEqmtPrice (false);
	}

	/// <summary>
	/// Lowers the quantity by one, never below 1, then re-checks affordability.
	/// </summary>
	public void StepperMinus()
	{
		Text trnt = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
		long nMaxCnt = 0;

		nMaxCnt = userProperty / m_itemCost;
		if (m_nItemCnt > 1) {
			m_nItemCnt--;
			trnt.text = m_nItemCnt.ToString ();
		}
		OnInitEqmtPrice (false);
	}

	/// <summary>
	/// Sets the quantity to as many units as the balance allows, capped at 99; for example, 10,000
	/// / 75 = 133, which becomes 99. If not even one unit is affordable, it returns and the
	/// quantity is unchanged.
	/// </summary>
	private void OnSetMaxNumber()
	{
		Text trnt = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
		long nMaxCnt = 0;
		int nOldCnt = int.Parse (trnt.text);

		nMaxCnt = userProperty / m_itemCost;
		if (nMaxCnt == 0) {
			return;
		}
		if (nMaxCnt > 99) {
			nMaxCnt = 99;
		}
		m_sInputNumValue = nMaxCnt.ToString ();
		trnt.text = m_sInputNumValue;
		m_nItemCnt = int.Parse (m_sInputNumValue);

		OnInitEqmtPrice (false);
	}

	/// <summary>
	/// Updates the total price label and m_bIsBuyItem: limited products compare the unit price with
	/// the balance, and category products compare price × quantity. For example, 1,200 × 3 = 3,600
	/// against a balance of 3,000 turns the labels red and blocks the purchase.
	/// </summary>
	private void OnInitEqmtPrice(bool isLimited = false)
	{
		Transform trnfEqmtInfoItem = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo");
		if (isLimited) {
			trnfEqmtInfoItem.Find ("SellDiv/TextCount/Stepper/Text").GetComponent<Text> ().color = m_colorWhite;
			trnfEqmtInfoItem.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text> ().color = m_colorWhite;
			trnfEqmtInfoItem.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text> ().text = ((long)m_itemCost).ToString ("#,##0");
			if (m_itemCost > (long)userProperty) {
				m_bIsBuyItem = false;
			} else {
				m_bIsBuyItem = true;
			}
		} else {
			trnfEqmtInfoItem.Find ("SellDiv/TextCount/Stepper/Text").GetComponent<Text> ().color = m_colorWhite;
			trnfEqmtInfoItem.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text> ().color = m_colorWhite;
			// Both operands are long, so the product is computed in 64-bit arithmetic.
			trnfEqmtInfoItem.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text> ().text = ((long)(m_itemCost) * m_nItemCnt).ToString ("#,##0");
			if ((long)(m_itemCost) * m_nItemCnt > (long)userProperty) {
				m_bIsBuyItem = false;
			} else {
				m_bIsBuyItem = true;
			}
		}
		if (m_bIsBuyItem == false) {
			trnfEqmtInfoItem.Find ("SellDiv/TextCount/Stepper/Text").GetComponent<Text> ().color = m_colorRed;
			trnfEqmtInfoItem.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text> ().color = m_colorRed;
		} else {
			trnfEqmtInfoItem.Find ("SellDiv/TextCount/Stepper/Text").GetComponent<Text> ().color = m_colorWhite;
			trnfEqmtInfoItem.Find ("SellDiv/TextSellPrice/Text").GetComponent<Text> ().color = m_colorWhite;
		}
	}

	/// <summary>
	/// Shows the number pad and rewires digit buttons 0–9, Ok and Del to OnInputNumber; the buffer
	/// starts at "0".
	/// </summary>
	private void DisplayNumberInput()
	{
		DisplayPopupNumberInput ();

		m_trnfNumInput.Find ("PopupBackground/ButtonClose").GetComponent<Button> ().onClick.RemoveAllListeners ();
		m_trnfNumInput.Find ("PopupBackground/ButtonClose").GetComponent<Button> ().onClick.AddListener (CloseNumberInput);
		for (int i = 0; i < 10; i++) {
			// trnfButton is declared inside the loop, so each lambda captures its own button
			// rather than the last one.
			Transform trnfButton = m_trnfNumInput.Find ("PopupBackground/ImageDialNumberPlate/DialNumberList/Button" + i);
			trnfButton.GetComponent<Button> ().onClick.RemoveAllListeners ();
			trnfButton.GetComponent<Button> ().onClick.AddListener (() => { OnInputNumber (trnfButton); });
		}
		Transform trnfButtonOk = m_trnfNumInput.Find ("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk");
		trnfButtonOk.GetComponent<Button> ().onClick.RemoveAllListeners ();
		trnfButtonOk.GetComponent<Button> ().onClick.AddListener (() => { OnInputNumber (trnfButtonOk); });
		Transform trnfButtonDel = m_trnfNumInput.Find ("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonDel");
		trnfButtonDel.GetComponent<Button> ().onClick.RemoveAllListeners ();
		trnfButtonDel.GetComponent<Button> ().onClick.AddListener (() => { OnInputNumber (trnfButtonDel); });
		m_sInputNumValue = "0";
	}

	private void CloseNumberInput()
	{
		m_trnfNumInput.gameObject.SetActive (false);
	}

	/// <summary>
	/// Handles one keypad press, naming the command after the button name with "Button" removed:
	/// Del removes the last digit, Ok commits the buffer, and any other name is parsed as a digit.
	/// </summary>
	public void OnInputNumber(Transform button)
	{
		string strCmd = button.name.Replace ("Button",string.Empty);
		if (strCmd == "Del") {
			// Deleting from "0" does nothing, and deleting the last digit leaves "0", so the
			// buffer is never empty.
			if (m_sInputNumValue.Length > 0 && m_sInputNumValue != "0") {
				m_sInputNumValue = m_sInputNumValue.Remove (m_sInputNumValue.Length - 1);
			} 
			if (m_sInputNumValue == string.Empty) {
				m_sInputNumValue = "0";
			}
		} else if(strCmd == "Ok") {
			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text> ().text = m_sInputNumValue;
			m_trnfNumInput.gameObject.SetActive (false);
			// Only Ok changes m_nItemCnt; until then the price check below still uses the
			// committed quantity, and a committed "0" becomes a quantity of 0.
			m_nItemCnt = int.Parse(m_sInputNumValue);
		} else {
			// A leading "0" is replaced rather than kept; typing 9 then 9 gives "99", and a third
			// digit makes the length 3, which resets the buffer to "0" and shows a toast, so the
			// range is 0–99.
			if (m_sInputNumValue == "0") {
				m_sInputNumValue = string.Empty;
			}
			int nTemp = int.Parse (strCmd);
			m_sInputNumValue += nTemp.ToString ();
			if (m_sInputNumValue.Length > 2) {
				m_sInputNumValue = "0";
				_gameUI.DisplayToastMessage (Config.instance.Dic ["A21_TXT_029"]);
			}
		}
		m_trnfNumInput.Find ("PopupBackground/ImageNumQuantity/Text").GetComponent<Text> ().text = m_sInputNumValue;
		OnInitEqmtPrice (false);
	}

	/// <summary>
	/// Buys a limited product: when it is affordable, the request is sent only if both stock and
	/// the personal limit are nonzero. Stock is checked first, so when both are zero the stock
	/// message is shown. When it is not affordable, the acquisition popup opens for the sale's
	/// currency. The balance labels are refreshed in every case.
	/// </summary>
	private void OnBuyItem(LimitedProduct limitedProduct)
	{
		if (m_bIsBuyItem) {
			m_trnfEqmtInfo.gameObject.SetActive (false);
			if (m_nLimitedSellCnt != 0 && m_nLimitedBuyCnt != 0) {
				_gameUI.SendBuyLimitedProduct (limitedProduct.ProductId);
			} else if (m_nLimitedSellCnt == 0) {
				_gameUI.DisplayToastMessage (Config.instance.Dic ["A21_TXT_047"]);
			} else if (m_nLimitedBuyCnt == 0) {
				_gameUI.DisplayToastMessage (Config.instance.Dic ["A21_TXT_060"]);
			}

		} else {
			DisplayAcqPath (limitedProductMaster.PaymentMoneyType);
		}
		InitPlayerProperty ();
	}

	private void OnBuyItem(Product product)
	{
		// Re-reads the current time because the popup may have stayed open after the product's end
		// time passed.
		timespan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
		curTime = Config.instance.GameConfig.ServerTime + timespan;

		// A product that has already ended shows a toast and closes the popup without sending a
		// request.
		if(product.EndTime.CompareTo(curTime) < 0)
		{
			_gameUI.DisplayToastMessage (Config.instance.Dic ["A21_TXT_059"]);
			m_trnfEqmtInfo.gameObject.SetActive (false);
			return;
		}
		if (m_bIsBuyItem) {
			m_trnfEqmtInfo.gameObject.SetActive (false);
			// Sends store 0, the product id and the quantity chosen with the stepper or the number
			// pad.
			_gameUI.SendBuyProduct (0, product.ProductId, m_nItemCnt);
		} else {
			DisplayAcqPath (storeCategory.PaymentMoneyType);
		}
		InitPlayerProperty ();
	}

	private void InitPlayerProperty()
	{
		// Shows both balances with thousands separators, for example 1234567 as "1,234,567".
		m_trnfBg.Find ("ImageGold/Text").GetComponent<Text> ().text = m_character.Gold.ToString("#,##0");
		m_trnfBg.Find ("ImageOwnGold/Text").GetComponent<Text> ().text = m_character.OwnGold.ToString("#,##0");
	}

	/// <summary>
	/// Records an "Abandon Shop" tracking event, then opens the acquisition popup for currency type
	/// 1–4, passing GameUI's close-shop method as the callback; other types open nothing.
	/// </summary>
	private void DisplayAcqPath(int nType)
	{
		Config.instance.SendTrackEvent("Abandon Shop");

		if (nType == 1) {
			_gameUI.OpenGetWayPopup(ShortageItem.Dia, _gameUI.CloseVarietyMarketPopup);
		} else if (nType == 2) {
			_gameUI.OpenGetWayPopup(ShortageItem.OwnDia, _gameUI.CloseVarietyMarketPopup);
		} else if (nType == 3) {
			_gameUI.OpenGetWayPopup(ShortageItem.Gold, _gameUI.CloseVarietyMarketPopup);
		} else if (nType == 4) {
			_gameUI.OpenGetWayPopup(ShortageItem.OwnGold, _gameUI.CloseVarietyMarketPopup);
		}
	}
	/// <summary>
	/// Runs every frame while a sale is active: redraws the countdown, or once the end time has
	/// passed, hides the item popup, stops the timer and re-evaluates the banner and the tabs.
	/// </summary>
	private void DisplayShopTimer()
	{
		Transform trnfDisplays = m_trnfBg.Find ("Displays");

		timespan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
		curTime = Config.instance.GameConfig.ServerTime + timespan;
		// Remaining time is computed before the comparison; it is only displayed when it is
		// positive.
		TimeSpan	leftTime = limitedProductMaster.EndTime.Subtract(curTime);
		if (limitedProductMaster.EndTime.CompareTo (curTime) > 0) {
			trnfDisplays.Find ("Display0/ImageItems/Scroll View/Viewport/Text").gameObject.SetActive (false);
			if (leftTime.Days > 0) {
				// Days are folded into hours, so 1 day 3 h 5 m 9 s becomes "27", "05", "09" for
				// the A21_TXT_003 format.
				m_trnfBg.Find ("ImageTopBanner/TextTitle/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic ["A21_TXT_003"], ((leftTime.Days*24 + leftTime.Hours)).ToString("00"), (leftTime.Minutes).ToString("00"), (leftTime.Seconds).ToString("00"));
			} else {
				m_trnfBg.Find ("ImageTopBanner/TextTitle/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic ["A21_TXT_003"], leftTime.Hours.ToString("00"), (leftTime.Minutes).ToString("00"), (leftTime.Seconds).ToString("00"));
			}
		} else {
			if (m_trnfEqmtInfo != null) {
				m_trnfEqmtInfo.gameObject.SetActive (false);
			}
			m_bIsTimer = false;
			OnDisplayBanner ();
			InitShopDisplay ();
		}
	}

	/// <summary>
	/// Chooses the top banner: the sale's banner image when limitedProductMaster is set, otherwise
	/// a default bundle sprite with the title hidden.
	/// </summary>
	private void OnDisplayBanner()
	{
		Store store = Config.instance.StoreList [0];

		timespan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
		curTime = Config.instance.GameConfig.ServerTime + timespan;
		// banner setting
		if (limitedProductMaster != null) {		
			StartCoroutine (LoadingBannerImage (limitedProductMaster.BannerImage, store.StoreId));
		} else {
			m_trnfBg.Find ("ImageTopBanner").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_shop","banner_img_0003");
			m_trnfBg.Find ("ImageTopBanner/TextTitle").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Replaces every EventTrigger entry on the target with a single pointer-down entry: type 1
	/// plays the button sound, type 2 plays the toggle sound, and type 3 adds an entry with no
	/// callback. The target must have an EventTrigger component.
	/// </summary>
	private void InsertSoundEvent(Transform trnf, int nType)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry ();
		entry.callback.RemoveAllListeners ();
		entry.eventID = EventTriggerType.PointerDown; 
		switch (nType) {
		case 1:
			entry.callback.AddListener (PlayButtonSound);
			break;
		case 2:
			entry.callback.AddListener (PlayToggleSound);
			break;
		case 3:
			break;
		}
		trnf.GetComponent<EventTrigger> ().triggers.Clear ();
		trnf.GetComponent<EventTrigger> ().triggers.Add (entry);
	}
	#endregion Unity Lifecycle
	#region Sound Event
	private void PlayButtonSound(BaseEventData data)
	{
		// Raises PlaySound directly, so a subscriber must be attached before any of these sound
		// methods run.
		PlaySound("BTN");
	}

	private void PlayToggleSound(BaseEventData data)
	{
		PlaySound("CHK");
	}

	public void OnPlaySound(string sSnd)
	{
		PlaySound(sSnd);
	}
	#endregion Sound Event

	/// <summary>
	/// Downloads the banner with WWW; on error, the same string is used as a sprite name in the
	/// gui_shop bundle, and on success the texture becomes a full-size sprite pivoted at its
	/// bottom-left corner.
	/// </summary>
	IEnumerator LoadingBannerImage(string url, int storeId)
	{
		WWW www = new WWW (url);
		yield return www;
		// check errors while downloading 
		if (www.error != null) {
			m_trnfBg.Find ("ImageTopBanner").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_shop",url);
		} else {
			// assign texture
			Debug.Log("NOT ERROR : "+ url);
			Sprite sprite = new Sprite();
			sprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), new Vector2 (0, 0));
			m_trnfBg.Find ("ImageTopBanner").GetComponent<Image> ().sprite = sprite;
		}
	}

	void Update()
	{
		// The countdown is driven here rather than by a coroutine, so it stops as soon as
		// DisplayShopTimer clears m_bIsTimer.
		if (m_bIsTimer) {
			DisplayShopTimer ();
		}
	}
}
