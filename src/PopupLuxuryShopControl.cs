/*
 * Runs a shop popup for the store at StoreList[1]. A column of toggles switches between three
 * kinds of page, each built from bundle prefabs the first time it is needed: a diamond-charge
 * page, a time-limited sale page, and one page per store category. Clicking an item opens a shared
 * info popup that keeps the unit cost, quantity and player balance in fields and colours the price
 * red when the player cannot afford it; a purchase request then goes out through GameUI. GameUI
 * reports results back through the public Update… methods. Init must run first, and Update then
 * refreshes the sale countdown each frame while m_bIsTimer is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using ClientCommon;
using ClientCommon.CommandBody;
using Common;

/// <summary>
/// 나만의 럭셔리 매직샵 관련
/// </summary>

public class PopupLuxuryShopControl : MonoBehaviour
{
    /// <summary>
    /// Every sound in this class goes through this event with a key such as "BTN" or "CHK".
    /// PlayButtonSound, PlayToggleSound and OnPlaySound invoke it without a null check, so a
    /// handler must be subscribed before any sound is triggered.
    /// </summary>
    public delegate void PlaySoundDelegate(string sSnd);
    public event PlaySoundDelegate PlaySound;
    /// <summary>
    /// Found by object name in Init. It carries every server request, toast message and secondary
    /// popup this class opens.
    /// </summary>
    private GameUI	        _gameUI;
    private Character       m_character;
    /// <summary>
    /// The "PopupBackground" child. Nearly every Find path in this class is resolved relative to
    /// it, so Init must set it before any display method runs.
    /// </summary>
    private Transform       m_trnfBg;
    /// <summary>
    /// Created on first use and reused afterwards. The item-info panel and the mount-info panel
    /// live inside the same instance, so listeners and icons left by one item must be reset before
    /// the next one is shown.
    /// </summary>
    private Transform       m_trnfEqmtInfo;
    /// <summary>
    /// The numeric keypad popup. It is created on first use and afterwards only reactivated.
    /// </summary>
    private Transform       m_trnfNumInput;
    /// <summary>
    /// The limited-sale master whose StartTime and EndTime strictly enclose curTime, chosen in
    /// OnCreateShopItemList. The timer, banner, buy and update methods all read it. It is still
    /// null when Init calls OnDisplayBanner, so the first banner shown is the default one.
    /// </summary>
    private LimitedProductMaster limitedProductMaster;
    /// <summary>
    /// The category of the most recent non-limited page passed to OnCreateShopItemList.
    /// DisplayShopItemInfo(Product) and OnBuyItem(Product) read its PaymentMoneyType, so it must
    /// belong to the page the clicked item came from.
    /// </summary>
    private StoreCategory storeCategory;
    /// <summary>
    /// curTime is an estimate of server time: the server time recorded at a known
    /// realtimeSinceStartup, plus the real time elapsed since then. Example: ServerTime 12:00:00
    /// recorded at 100 s, and realtimeSinceStartup is now 190 s, so curTime is 12:01:30.
    /// </summary>
    private TimeSpan timespan;
    private DateTime curTime;
    /// <summary>
    /// While true, Update recomputes the limited-sale countdown every frame. InitShopDisplay sets
    /// it, and DisplayShopTimer clears it when the sale ends.
    /// </summary>
    private bool m_bIsTimer;
    /// <summary>
    /// The name of the item last opened in the info popup. The purchase-complete toast reuses it,
    /// so it has to still describe the item that was bought.
    /// </summary>
    public string m_sItemName;
    /// <summary>
    /// The unit price of the item in the info popup. It is the divisor for the affordable count in
    /// StepperPlus, StepperMinus and OnSetMaxNumber, so it must not be zero when those run.
    /// </summary>
    private long m_itemCost;
    /// <summary>
    /// The player's balance in the currency that matches the payment type: Dia for type 1, OwnDia
    /// for type 2. For any other type it keeps whatever value was set before.
    /// </summary>
    private long userProperty;
    /// <summary>
    /// Both counters are read back from the text of the limited-sale row: remaining personal
    /// allowance and remaining stock. OnBuyItem(LimitedProduct) refuses to send a request when
    /// either is 0.
    /// </summary>
    private int m_nLimitedBuyCnt;
    private int m_nLimitedSellCnt;
    /// <summary>
    /// The quantity to buy or show. Regular products start at 1 and are changed by the stepper, the
    /// Max button or the keypad. Limited products take their ItemCount.
    /// </summary>
    public int m_nItemCnt;
    /// <summary>
    /// Set by OnInitEqmtPrice whenever the price is recalculated. The buy handlers use it to choose
    /// between sending a request and opening the currency-acquisition popup.
    /// </summary>
    private bool m_bIsBuyItem;
    /// <summary>
    /// Keypad buffer of up to two digits. "0" means empty: the first digit replaces it, and
    /// deleting the last digit restores it.
    /// </summary>
    private string m_sInputNumValue;
    private Color32 m_colorRed;
    private Color32 m_colorWhite;
    /// <summary>
    /// The charge product id taken from the clicked row in OpenPopupBuyDia. It is reset to -1 when
    /// the confirmation popup is closed.
    /// </summary>
    private int productId;
    /// <summary>
    /// Caches GameUI, the background and the character, then builds the toggles and pages, banner,
    /// balances and labels, in that order. The final DisplayMenuPage(0) fires Toggle0's listener,
    /// so the charge page is the one on screen after opening, even though InitShopDisplay selected
    /// Toggle2 earlier.
    /// </summary>
    public void Init()
    {
        _gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        m_trnfBg = transform.Find("PopupBackground");

        m_character = Config.instance.SelectedPlayCharacter;
        m_colorRed = new Color32(255, 0, 0, 255);
        m_colorWhite = new Color32(255, 255, 255, 255);

        // Display
        InitShopDisplay();
        OnDisplayBanner();
        InitPlayerProperty();

        // String
        InitString();
		// On Japan builds, placement content that is already loaded is shown and a new request is
		// made straight away. Content that is not yet ready is only requested.
		if (Config.CountryType == EnCountryType.Japan)
		{
			if (Config.instance.PlacementShop != null)
			{
				if (Config.instance.PlacementShop.IsContentReady())
				{
					Config.instance.PlacementShop.ShowContent();
					Config.instance.PlacementShop.RequestContent();
				}
				else
				{
					Config.instance.PlacementShop.RequestContent();
				}
			}
		}
        DisplayMenuPage(0);
    }
    /// <summary>
    /// Instantiates the popup once, stretches it over this object and writes its static button and
    /// label texts. Later calls only reactivate it, so the labels are set a single time.
    /// </summary>
    private void DisplayPopupEquipmentInfo()
    {
        if (m_trnfEqmtInfo == null)
        {
            m_trnfEqmtInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PopupEquipmentInfo1and2").transform);
            m_trnfEqmtInfo.name = "PopupEquipmentInfo";
            RectTransform rect = m_trnfEqmtInfo.GetComponent<RectTransform>();
            // SetParent keeps world-space values by default. The position, offsets, scale and
            // rotation reset below make the popup fill its parent instead.
            rect.SetParent(this.transform);
            rect.anchoredPosition3D = new Vector3(1, 1, 1);
            rect.offsetMax = new Vector2(0, 0);
            rect.offsetMin = new Vector2(0, 0);
            rect.localScale = new Vector3(1, 1, 1);
            rect.localEulerAngles = new Vector3(0f, 0f, 0f);

            // ItemDesc1and2
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"]; //판매가격
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_193"]; //구매수량
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_007"];
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_008"];
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonIn/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_087"];
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_086"];

            m_trnfEqmtInfo.gameObject.SetActive(true);
        }
        else
        {
            m_trnfEqmtInfo.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Same lazy pattern as the equipment popup. The keypad prefab is created, stretched and
    /// labelled once, and shown again on later calls.
    /// </summary>
    private void DisplayPopupNumberInput()
    {
        if (m_trnfNumInput == null)
        {
            m_trnfNumInput = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PopupNumberInput").transform);
            m_trnfNumInput.name = "PopupNumberInput";
            RectTransform rect = m_trnfNumInput.GetComponent<RectTransform>();
            rect.SetParent(this.transform);
            rect.anchoredPosition3D = new Vector3(1, 1, 1);
            rect.offsetMax = new Vector2(1, 1);
            rect.offsetMin = new Vector2(0, 0);
            rect.localScale = new Vector3(1, 1, 1);
            rect.localEulerAngles = new Vector3(0f, 0f, 0f);
            m_trnfNumInput.gameObject.SetActive(true);
            m_trnfNumInput.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_006"];	//	'구매' 수량
            m_trnfNumInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_030"];
        }
        else
        {
            m_trnfNumInput.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Fills the static texts of the main popup. The title uses the store's own Name, and the
    /// notice text joins two dictionary entries with a line break.
    /// </summary>
    private void InitString()
    {
        m_trnfBg.Find("Displays/Display1/ImageItems/Scroll View/Viewport/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_004"] + "\n" + Config.instance.Dic["A21_TXT_005"];
        m_trnfBg.Find("ImageTopBanner/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_001"] + " " + Config.instance.Dic["A21_TXT_002"];
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.StoreList[1].Name;
    }
    /// <summary>
    /// Builds the left toggles once, since they are guarded by childCount. It then decides whether
    /// the limited-sale toggle and timer are active, and hides empty category toggles.
    /// DisplayShopTimer calls it again when a sale ends; that call only redoes the visibility and
    /// timer decisions.
    /// </summary>
    private void InitShopDisplay(int toggleNum = -1)
    {
        Transform trnfProducts = m_trnfBg.Find("Displays");
        Transform trnfToggles = m_trnfBg.Find("Toggles");
		Store C00_SHOP_33 = Config.instance.StoreList[1];

        #region 좌측 버튼목록 만들기.
        if (trnfToggles.childCount == 0)
        {
			// Two fixed toggles come before the categories: index 0 is the charge page, index 1
			// the limited sale, and index i from 2 upward is category i-2. Example: 3 categories
			// give 5 toggles, Toggle0 to Toggle4.
			for (int i = 0; i < C00_SHOP_33.StoreCategoryList.Count + 2; i++)
			{
                Transform toggle = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "LeftToggleLuxury").transform);
                toggle.GetComponent<Toggle>().group = trnfToggles.GetComponent<ToggleGroup>();
				switch (i)
				{
					case 0:
						toggle.Find("Label").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_096"];
						break;
					case 1:
						toggle.Find("Label").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_001"];	//무기	Weapon
						break;
					default:
						toggle.Find("Label").GetComponent<Text>().text = C00_SHOP_33.StoreCategoryList[i - 2].Name;
						break;
				}
                RectTransform rect = toggle.GetComponent<RectTransform>();

                rect.SetParent(trnfToggles);
                // OnShopLeftToggleValueChange recovers the page number from the last character of
                // this name only. The naming therefore relies on there being fewer than ten
                // toggles.
                rect.name = "Toggle" + i;
                rect.anchoredPosition3D = Vector3.zero;
                rect.localScale = new Vector3(1, 1, 1);

                // The lambda captures the loop-local toggle, so each listener passes its own
                // toggle to the shared handler.
                toggle.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
				toggle.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
				{
					OnShopLeftToggleValueChange(toggle.GetComponent<Toggle>());
				});
			}
        }
        #endregion

        #region 리미티드 코드

		// Re-estimates the server time so that the active-sale check below uses the current
		// moment.
		timespan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
		curTime = Config.instance.GameConfig.ServerTime + timespan;

		// Adds up the limited products across all masters. A total of 0 hides the sale page even
		// if a master's time window is open.
		int value = 0;
		for (int i = 0; i < C00_SHOP_33.LimitedProductMasterList.Count; i++)
		{
			value += C00_SHOP_33.LimitedProductMasterList[i].LimitedProductList.Count;
		}

		// The sale page is hidden when there are no limited products, or no master with StartTime
		// < curTime < EndTime (both strict). In that case the notice text is shown, the banner
		// title is hidden and the countdown stops. Otherwise the opposite state is set.
		if (value <= 0 ||
			C00_SHOP_33.LimitedProductMasterList.Find(a => a.StartTime.CompareTo(curTime) < 0 && a.EndTime.CompareTo(curTime) > 0) == null)
        {
            trnfToggles.Find("Toggle1").gameObject.SetActive(false);
            trnfProducts.Find("Display1/ImageItems/Scroll View/Viewport/Text").gameObject.SetActive(true);
			m_trnfBg.Find("ImageTopBanner/TextTitle").gameObject.SetActive(false);
            m_bIsTimer = false;
        }
        else
        {
            trnfToggles.Find("Toggle1").gameObject.SetActive(true);
            trnfProducts.Find("Display1/ImageItems/Scroll View/Viewport/Text").gameObject.SetActive(false);
			m_trnfBg.Find("ImageTopBanner/TextTitle").gameObject.SetActive(true);
            m_bIsTimer = true;
        }
        #endregion

        //--- 상품 토글을 강제 실행 ---
        trnfToggles.Find("Toggle2").GetComponent<Toggle>().isOn = true;

		// Forcing Toggle2 on (the first category) goes through its listener, which builds that
		// page. The loop then shows a category toggle only when its ProductList is non-empty;
		// EquipmentProductList is not considered.
		for (int i = 0; i < C00_SHOP_33.StoreCategoryList.Count; i++)
		{
			trnfToggles.GetChild(i + 2).gameObject.SetActive(C00_SHOP_33.StoreCategoryList[i].ProductList.Count > 0);
		}
    }
    /// <summary>
    /// Lets outside code open a page by toggle number, with -1 meaning no change. It calls the
    /// handler directly after setting isOn, so the page is refreshed even when that toggle was
    /// already on. The path is resolved from this object, not from m_trnfBg.
    /// </summary>
    public void InitToggle(int nToggleNum = -1)
    {
        // 각각의 타입에 대한 종류
        if (nToggleNum != -1)
        {
            Toggle t = transform.Find("Toggles/Toggle" + nToggleNum).GetComponent<Toggle>();
            t.isOn = true;

            OnShopLeftToggleValueChange(t);
        }
    }
    /// <summary>
    /// Shared handler for every left toggle. When a toggle turns on, its label is enlarged and
    /// recoloured, its display is activated or created, and every other display is deactivated.
    /// When it turns off, only the label style is reset; the toggle group switching another toggle
    /// on is what hides the old page.
    /// </summary>
    public void OnShopLeftToggleValueChange(Toggle toggle)
    {
        int nDisplayNum = 0;
        // Example: "Toggle3" gives 3, which is category index 1.
        Text label = toggle.transform.Find("Label").GetComponent<Text>();
        // ON OFF 상태에 따른 폰트 컬러 체인지
        nDisplayNum = int.Parse(toggle.name.Substring(toggle.name.Length - 1));
        if (toggle.isOn == true)	// ON
        {
            label.fontSize = 32;
            label.resizeTextMaxSize = 32;
            label.color = new Color32(109, 60, 30, 255);
            for (int i = 0; i < Config.instance.StoreList[1].StoreCategoryList.Count + 2; i++)
            {
                if (i == nDisplayNum)
                {
                    if (i == 0)
                    {
                        if (m_trnfBg.Find("Displays/Display" + i) != null)
                        {
                            m_trnfBg.Find("Displays/Display" + i).gameObject.SetActive(true);
                        }
                        else
                        {
                            // The charge display is created here under the name "Display0".
                            // OpenChargeDiaDisplay can only find and initialise it after this has
                            // happened.
                            CreateChargeDiaDisplay();
                        }
                        OpenChargeDiaDisplay();
                    }
                    else
                    {
                        if (m_trnfBg.Find("Displays/Display" + i) != null)
                        {
                            m_trnfBg.Find("Displays/Display" + i).gameObject.SetActive(true);
                        }
                        else
                        {
                            // A missing category or sale display is instantiated first.
                            // OnCreateShopItemList below fills it, or refreshes it if it already
                            // has rows.
                            OnCreateShopDisplay(i);
                        }
                        OnCreateShopItemList(i);
                        // InsertSoundEvent clears the toggle's EventTrigger entries before adding
                        // one. Switching pages repeatedly therefore leaves a single click sound,
                        // not a growing list.
                        this.InsertSoundEvent(toggle.GetComponent<Transform>(), 1);
                        CloseChargeDiaDisplay();
                    }
                }
                else
                {
                    if (m_trnfBg.Find("Displays/Display" + i) != null)
                    {
                        m_trnfBg.Find("Displays/Display" + i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else	// OFF
        {
            label.fontSize = 30;
            label.resizeTextMaxSize = 30;
            label.color = new Color32(219, 167, 113, 255);
        }
    }
    /// <summary>
    /// Creates an empty product page named "Display" plus its number. That name is how the handler
    /// and the list builder find it again.
    /// </summary>
    private void OnCreateShopDisplay(int nDisplayNum)
    {
        Transform trnfProducts = m_trnfBg.Find("Displays");

        Transform displayTrnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "LuxuryShopProductDisplay").transform);

        RectTransform rect = displayTrnf.GetComponent<RectTransform>();

        rect.SetParent(trnfProducts);
        rect.name = "Display" + nDisplayNum;
        rect.anchoredPosition3D = Vector3.zero;
        rect.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// Fills a page with item rows. Page 1 (limited sale) asks the server for counts, builds its
    /// rows once by ProductId, and refreshes every row's texts on each visit. Any other page is a
    /// category, and its rows are built once, regular products first and equipment products after
    /// them. The active master is re-selected from the curTime last computed elsewhere; this method
    /// does not update curTime.
    /// </summary>
    private void OnCreateShopItemList(int nDisplayNum)
    {
		Transform trnfProducts = m_trnfBg.Find("Displays/Display" + nDisplayNum);
		Transform trnfContent = trnfProducts.Find("ImageItems/Scroll View/Viewport/Content");
		Store C00_SHOP_33 = Config.instance.StoreList[1];

		limitedProductMaster = C00_SHOP_33.LimitedProductMasterList.Find(a => a.StartTime.CompareTo(curTime) < 0 && a.EndTime.CompareTo(curTime) > 0);

		if (nDisplayNum == 1)
		{
			if (limitedProductMaster != null)
			{
				// Asks the server for the master's sale and buy counts. The remaining-stock and
				// allowance texts are refreshed again when UpdateLimitedProductMasterInfo is
				// called.
				_gameUI.SendLimitedProductMasterInfo(1, C00_SHOP_33.StoreId, limitedProductMaster.MasterId);
			}


			if (trnfContent.childCount == 0 && limitedProductMaster != null)
			{
				for (int i = 0; i < limitedProductMaster.LimitedProductList.Count; i++)
				{
                    LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList[i];

					Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "ItemLimitedLuxury").transform);
					RectTransform rect = trnf.GetComponent<RectTransform>();

					rect.SetParent(trnfContent);
					// Rows are named by ProductId, not by list index.
					// UpdateLimitedProductMasterInfo, UpdateBuyLimitedProduct and
					// DisplayShopItemInfo locate a row by the product id alone.
					rect.name = "item" + limitedProductMaster.LimitedProductList[i].ProductId;
					rect.anchoredPosition3D = Vector3.zero;
					rect.localScale = new Vector3(1, 1, 1);

                    trnfContent.Find("item" + limitedProduct.ProductId).GetComponent<Button>().onClick.RemoveAllListeners();
                    // limitedProduct is declared inside the loop, so each row's click handler
                    // opens its own product.
                    trnfContent.Find("item" + limitedProduct.ProductId).GetComponent<Button>().onClick.AddListener(delegate()
                    {
                        DisplayShopItemInfo(limitedProduct);
                    });
				}
			}
			// Child i is paired with LimitedProductList[i], so the rows must match the list
			// one-to-one and in order. Rows built for an earlier master with a different list
			// would be refreshed from the wrong entries.
			for (int i = 0; i < trnfContent.childCount; i++)
			{
                LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList[i];

				Item item = Config.instance.ItemList.Find(a => a.ItemId == limitedProduct.ItemId);

				trnfContent.Find("item" + limitedProduct.ProductId + "/TextName").GetComponent<Text>().text= item.Name;
				trnfContent.Find("item" + limitedProduct.ProductId + "/ImageCostPrice/Text1").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_043"];
				trnfContent.Find("item" + limitedProduct.ProductId + "/ImageNowCostPrice/Text1").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_044"];
				trnfContent.Find("item" + limitedProduct.ProductId + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + limitedProduct.ItemId);
				trnfContent.Find("item" + limitedProduct.ProductId + "/ImageCostPrice/Text0").GetComponent<Text>().text = limitedProduct.OriginalPrice.ToString("#,##0");
				trnfContent.Find("item" + limitedProduct.ProductId + "/ImageNowCostPrice/Text0").GetComponent<Text>().text = limitedProduct.Price.ToString("#,##0");
				trnfContent.Find("item" + limitedProduct.ProductId + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));

				// Payment type 1 shows the Dia icon and type 2 the OwnDia icon. Any other type
				// leaves both icons as the prefab set them.
				if (limitedProductMaster.PaymentMoneyType == 1)
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/ImageCostPrice/ImageDia").gameObject.SetActive(true);
					trnfContent.Find("item" + limitedProduct.ProductId + "/ImageNowCostPrice/ImageDia").gameObject.SetActive(true);
				}
				else if (limitedProductMaster.PaymentMoneyType == 2)
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/ImageCostPrice/ImageOwnDia").gameObject.SetActive(true);
					trnfContent.Find("item" + limitedProduct.ProductId + "/ImageNowCostPrice/ImageOwnDia").gameObject.SetActive(true);
				}

				if (limitedProduct.IsItemOwned)
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/ImageBelong").gameObject.SetActive(true);
				}
				else
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/ImageBelong").gameObject.SetActive(false);
				}
                if (limitedProduct.ItemCount > 0)
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/TextCount").gameObject.SetActive(true);
                    trnfContent.Find("item" + limitedProduct.ProductId + "/TextCount").GetComponent<Text>().text = limitedProduct.ItemCount.ToString();
				}
				else
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/TextCount").gameObject.SetActive(false);
				}

				// A TotalCount of 0 means no stock limit is shown. Otherwise the row reads the
				// remaining-stock label, a space, then RemainCount.
				if (limitedProduct.TotalCount == 0)
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/TextReminingCount").gameObject.SetActive(false);
				}
				else
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/TextReminingCount").gameObject.SetActive(true);
					trnfContent.Find("item" + limitedProduct.ProductId + "/TextReminingCount").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_045"] + " " + limitedProduct.RemainCount;
				}

				// A LimitCount of 0 hides the per-player allowance. Otherwise the row shows
				// LimitCount - Count; for example, a limit of 5 with 2 already bought shows 3.
				// DisplayShopItemInfo parses this text back into a number, so it must stay as
				// label, space, digits.
				if (limitedProductMaster.LimitedProductList[i].LimitCount == 0)
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/TextNumber").gameObject.SetActive(false);
				}
				else
				{
					trnfContent.Find("item" + limitedProduct.ProductId + "/TextNumber").gameObject.SetActive(true);
					trnfContent.Find("item" + limitedProduct.ProductId + "/TextNumber").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_046"] + " " + (limitedProduct.LimitCount - limitedProduct.Count);
				}

			}
		}
		else
		{
			// Toggle numbers are offset by the two fixed pages. Display 2 is category 0.
			storeCategory = C00_SHOP_33.StoreCategoryList[nDisplayNum - 2];

			// Rows are built only while the page is empty. Ownership badges and prices written
			// here are not refreshed when the page is reopened.
			if (trnfContent.childCount == 0)
			{
				for (int i = 0, loop = storeCategory.ProductList.Count; i < loop; i++)
				{
					Product product = storeCategory.ProductList[i];
					if (product == null) continue;
					if (product.StartTime.CompareTo(curTime) > 0 &&
						product.EndTime.CompareTo(curTime) < 0) continue;

					Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "ItemLuxury").transform);
					RectTransform rect = trnf.GetComponent<RectTransform>();
					rect.SetParent(trnfContent);
					// Regular rows are named "item" plus the list index, unlike limited rows,
					// which use the product id. The lookups below depend on this name.
					rect.name = "item" + i;
					rect.anchoredPosition3D = Vector3.zero;
					rect.localScale = new Vector3(1, 1, 1);
					// The item must exist in Config.ItemList. Its name, icon and grade frame are
					// all taken from it.
					Item item = Config.instance.ItemList.Find(a => a.ItemId == product.ItemId);

					trnfContent.Find("item" + i + "/TextName").GetComponent<Text>().text = item.Name;
					trnfContent.Find("item" + i + "/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
					trnfContent.Find("item" + i).GetComponent<Button>().onClick.RemoveAllListeners();
					trnfContent.Find("item" + i).GetComponent<Button>().onClick.AddListener(delegate
					{
						DisplayShopItemInfo(product);
					});
					// Two click listeners are attached: one opens the info popup, the other plays
					// the button sound.
					trnfContent.Find("item" + i).GetComponent<Button>().onClick.AddListener(delegate
					{
						this.OnPlaySound("BTN");
					});
					trnfContent.Find("item" + i + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));

					if (storeCategory.ProductList[i].IsItemOwned)
					{
						trnfContent.Find("item" + i + "/ImageBelong").gameObject.SetActive(true);
					}
					else
					{
						trnfContent.Find("item" + i + "/ImageBelong").gameObject.SetActive(false);
					}

					if (storeCategory.PaymentMoneyType == 1)
					{
						trnfContent.Find("item" + i + "/ImageNeedDia").gameObject.SetActive(true);
						trnfContent.Find("item" + i + "/ImageNeedDia/Text").GetComponent<Text>().text = (storeCategory.ProductList[i].Price).ToString("#,##0");
					}
					else if (storeCategory.PaymentMoneyType == 2)
					{
						trnfContent.Find("item" + i + "/ImageNeedOwnDia").gameObject.SetActive(true);
						trnfContent.Find("item" + i + "/ImageNeedOwnDia/Text").GetComponent<Text>().text = (C00_SHOP_33.StoreCategoryList[nDisplayNum - 2].ProductList[i].Price).ToString("#,##0");
					}
				}

				// Equipment products continue the index after the regular products so that row
				// names do not collide. Example: 4 products and 2 equipment products give item4
				// and item5, and i - ProductList.Count maps them back to entries 0 and 1.
				for (int i = storeCategory.ProductList.Count, loop = i + storeCategory.EquipmentProductList.Count; i < loop; i++)
				{
					EquipmentProduct equipmentProduct = storeCategory.EquipmentProductList[i - storeCategory.ProductList.Count];
					if (equipmentProduct == null) continue;
					if (equipmentProduct.StartTime.CompareTo(curTime) > 0 &&
						equipmentProduct.EndTime.CompareTo(curTime) < 0) continue;

					Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "ItemLuxury").transform);
					RectTransform rect = trnf.GetComponent<RectTransform>();

					rect.SetParent(trnfContent);
					rect.name = "item" + i;
					rect.anchoredPosition3D = Vector3.zero;
					rect.localScale = new Vector3(1, 1, 1);

                    string szName = string.Empty;
                    Sprite imgIcon = null;

					trnfContent.Find("item" + i + "/TextName").GetComponent<Text>().text = szName;
					trnfContent.Find("item" + i + "/ImageEquipment").GetComponent<Image>().sprite = imgIcon;
					trnfContent.Find("item" + i).GetComponent<Button>().onClick.RemoveAllListeners();
					trnfContent.Find("item" + i).GetComponent<Button>().onClick.AddListener(delegate
					{
						DisplayShopItemInfo(equipmentProduct);
					});
					trnfContent.Find("item" + i).GetComponent<Button>().onClick.AddListener(delegate
					{
						this.OnPlaySound("BTN");
					});
					// Equipment rows always use the grade-01 frame and never show the ownership
					// badge.
					trnfContent.Find("item" + i + "/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
					trnfContent.Find("item" + i + "/ImageBelong").gameObject.SetActive(false);

					if (storeCategory.PaymentMoneyType == 1)
					{
						trnfContent.Find("item" + i + "/ImageNeedDia").gameObject.SetActive(true);
						trnfContent.Find("item" + i + "/ImageNeedDia/Text").GetComponent<Text>().text = equipmentProduct.Price.ToString("#,##0");
					}
					else if (storeCategory.PaymentMoneyType == 2)
					{
						trnfContent.Find("item" + i + "/ImageNeedOwnDia").gameObject.SetActive(true);
						trnfContent.Find("item" + i + "/ImageNeedOwnDia/Text").GetComponent<Text>().text = equipmentProduct.Price.ToString("#,##0");
					}
				}
			}
		}
    }
    /// <summary>
    /// Rewrites the stock and allowance lines of the sale rows listed in the server response. The
    /// response arrays only decide which rows are rewritten. The numbers themselves come from the
    /// matching LimitedProduct in limitedProductMaster, which must therefore be set and contain
    /// every product id in the response.
    /// </summary>
    public void UpdateLimitedProductMasterInfo(LimitedProductMasterInfoResponseBody limitedMasterInfo)
    {
        Transform trnfProducts = m_trnfBg.Find("Displays/Display1");
        Transform trnfContent = trnfProducts.Find("ImageItems/Scroll View/Viewport/Content");

        for (int i = 0; i < limitedMasterInfo.limitedProductSellCounts.Length; i++)
        {
			LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList.Find(a=>a.ProductId == limitedMasterInfo.limitedProductSellCounts[i].productId);
			trnfContent.Find("item" + limitedMasterInfo.limitedProductSellCounts[i].productId + "/TextReminingCount").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_045"] + " " + limitedProduct.RemainCount;
        }

        for (int i = 0; i < limitedMasterInfo.limitedProductBuyCounts.Length; i ++)
        {
			LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList.Find(a => a.ProductId == limitedMasterInfo.limitedProductBuyCounts[i].productId);
			trnfContent.Find("item" + limitedMasterInfo.limitedProductBuyCounts[i].productId + "/TextNumber").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_046"] + " " + (limitedProduct.LimitCount - limitedProduct.Count);
        }
    }
    /// <summary>
    /// Called after a limited purchase. It rewrites that product's remaining-stock and allowance
    /// lines from the model, refreshes the balances and shows the purchase toast.
    /// </summary>
    public void UpdateBuyLimitedProduct(int productId)
    {
        Transform trnfProducts = m_trnfBg.Find("Displays/Display1");
        Transform trnfContent = trnfProducts.Find("ImageItems/Scroll View/Viewport/Content");

		LimitedProduct limitedProduct = limitedProductMaster.LimitedProductList.Find(a=>a.ProductId == productId);
		trnfContent.Find("item" + productId + "/TextReminingCount").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_045"] + " " + limitedProduct.RemainCount;

        string str = trnfContent.Find("item" + productId + "/TextNumber").GetComponent<Text>().text.Replace(Config.instance.Dic["A21_TXT_046"] + " ", string.Empty);

		trnfContent.Find("item" + productId + "/TextNumber").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_046"] + " " + (limitedProduct.LimitCount - limitedProduct.Count);

		InitPlayerProperty();
        // The toast uses m_sItemName and m_nItemCnt from the last info popup opened, which is the
        // one the purchase started from.
        _gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_030"], m_sItemName, m_nItemCnt), 0, ToastPosition.Center);
    }
    /// <summary>
    /// Follow-up for a regular purchase. Only the balances and the toast are refreshed; rows are
    /// left unchanged.
    /// </summary>
    public void UpdateBuyProduct()
    {
        InitPlayerProperty();
        _gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_030"], m_sItemName, m_nItemCnt), 0, ToastPosition.Center);
    }
    #region 럭셔리-아이템정보 팝업	(100-05)
    /// <summary>
    /// Opens the item panel for a limited product. The quantity stepper and Max button are hidden
    /// because the request carries only the product id. The remaining-stock and allowance counts
    /// are parsed from the row text, and only the unit price is checked against the balance.
    /// </summary>
    private void DisplayShopItemInfo(LimitedProduct limitedProduct)
    {
        DisplayPopupEquipmentInfo();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo").GetComponent<LayoutElement>().preferredHeight = 765f;
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(true);
        // The popup is shared by all items, so each button's listeners are cleared before new ones
        // are added. Otherwise a previously viewed item's buy handler would run as well.
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
        {
            this.OnPlaySound("BTN");
        });
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").gameObject.SetActive(true);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button>().onClick.AddListener(delegate
        {
            OnBuyItem(limitedProduct);
        });
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button>().onClick.AddListener(delegate
        {
            OnPlaySound("BTN");
        });
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").gameObject.SetActive(false);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").gameObject.SetActive(false);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button>().onClick.AddListener(OnSetMaxNumber);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button>().onClick.AddListener(delegate
        {
            this.OnPlaySound("BTN");
        });

        Transform trnfItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");

		// The item must exist in ItemList. Its name, icon, grade, required level, description and
		// type fill the panel.
		Item C00_ITEM_00 = Config.instance.ItemList.Find(a => a.ItemId == limitedProduct.ItemId);

        m_sItemName = C00_ITEM_00.Name;
        trnfItem.Find("ItemName").GetComponent<Text>().text = m_sItemName;
        trnfItem.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + C00_ITEM_00.ItemId);
        trnfItem.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + C00_ITEM_00.Grade.ToString("D2"));

        if (limitedProduct.ItemCount > 0)
        {
            trnfItem.Find("Item/TextCount").gameObject.SetActive(true);
            trnfItem.Find("Item/TextCount").GetComponent<Text>().text = limitedProduct.ItemCount.ToString();
        }
        else
        {
            trnfItem.Find("Item/TextCount").gameObject.SetActive(false);
        }

        trnfItem.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
        trnfItem.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
        trnfItem.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_028"], C00_ITEM_00.CsRequiredHeroLevel);
        trnfItem.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = "1";

        // The level line turns red only when the item has a required level and the character's
        // TotalLevel is below it. The A03_TXT_211 format takes a colour code and the text to
        // colour.
        if (C00_ITEM_00.CsRequiredHeroLevel != null &&
        m_character.TotalLevel < C00_ITEM_00.CsRequiredHeroLevel.Value)
        {
            string warningColor = "FF0000";
            trnfItem.Find("Item/TextLvl").GetComponent<Text>().text = 
            string.Format(Config.instance.Dic["A03_TXT_211"], warningColor, Config.instance.Dic["A03_TXT_186"]);

            trnfItem.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], warningColor,
            string.Format(Config.instance.Dic["A03_TXT_059"], C00_ITEM_00.CsRequiredHeroLevel));
        }
        else
        {
            trnfItem.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
            trnfItem.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], C00_ITEM_00.CsRequiredHeroLevel);
        }
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/TextDescription").GetComponent<Text>().text = C00_ITEM_00.Description;
        trnfItem.Find("Item/TextType").GetComponent<Text>().text = C00_ITEM_00.ItemTypeName;

        if (limitedProduct.IsItemOwned)
        {
            trnfItem.Find("Item/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfItem.Find("Item/ImageBelong").gameObject.SetActive(false);
        }

        // The currency icon and userProperty are chosen by the master's payment type. They set
        // both the icon shown and the balance OnInitEqmtPrice compares against.
        if (limitedProductMaster.PaymentMoneyType == 1)
        {
            trnfItem.Find("SellDiv/TextSellPrice/Text/ImageDia").gameObject.SetActive(true);
            trnfItem.Find("SellDiv/TextSellPrice/Text/ImageOwnDia").gameObject.SetActive(false);
            userProperty = Config.instance.SelectedPlayCharacter.Dia;
        }
        else if (limitedProductMaster.PaymentMoneyType == 2)
        {
            trnfItem.Find("SellDiv/TextSellPrice/Text/ImageDia").gameObject.SetActive(false);
            trnfItem.Find("SellDiv/TextSellPrice/Text/ImageOwnDia").gameObject.SetActive(true);
            userProperty = Config.instance.SelectedPlayCharacter.OwnDia;
        }

        trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = limitedProduct.Price.ToString("#,##0");
        m_itemCost = limitedProduct.Price;
        // The bundle's ItemCount becomes the count shown in the purchase toast.
        m_nItemCnt = limitedProduct.ItemCount;
		//리미티드 상품 구매 카운터
		Transform trnfProducts = m_trnfBg.Find("Displays/Display1");
		// The counters come from the row texts, not the model. The row's label plus a space is
		// removed and the rest parsed: a row reading label, space, "3" gives 3. int.Parse throws
		// if the remaining text is not a plain number.
		Transform trnfContent = trnfProducts.Find("ImageItems/Scroll View/Viewport/Content");
		string str = trnfContent.Find("item" + limitedProduct.ProductId + "/TextNumber").GetComponent<Text>().text.Replace(Config.instance.Dic["A21_TXT_046"] + " ", string.Empty);
		m_nLimitedBuyCnt = int.Parse(str);


		//리미티드 상품 판매 카운터
		string str2 = trnfContent.Find("item" + limitedProduct.ProductId + "/TextReminingCount").GetComponent<Text>().text.Replace(Config.instance.Dic["A21_TXT_045"] + " ", string.Empty);
		// The remaining-stock row is parsed the same way. A value of 0 blocks the purchase in
		// OnBuyItem(LimitedProduct).
		int nCnt = int.Parse(str2);
		m_nLimitedSellCnt = nCnt;
        OnInitEqmtPrice(true);
    }

    /// <summary>
    /// Opens the item panel for a regular product. The stepper, its keypad and the Max button are
    /// wired up, the quantity resets to 1, and the payment type comes from storeCategory. Every
    /// listener is cleared before being re-added because the popup is reused.
    /// </summary>
    private void DisplayShopItemInfo(Product product)
    {
        DisplayPopupEquipmentInfo();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo").GetComponent<LayoutElement>().preferredHeight = 765f;
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(true);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
        {
            this.OnPlaySound("BTN");
        });
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").gameObject.SetActive(true);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button>().onClick.AddListener(delegate
        {
            OnBuyItem(product);
        });
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").GetComponent<Button>().onClick.AddListener(delegate
        {
            this.OnPlaySound("BTN");
        });
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").gameObject.SetActive(true);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").gameObject.SetActive(true);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper").GetComponent<Button>().onClick.AddListener(DisplayNumberInput);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button>().onClick.AddListener(delegate
        {
            this.OnPlaySound("BTN");
        });
        // StepperMinus and StepperPlus are attached to the RepeatButton's OnRepeatClick event. The
        // click sound is attached separately to the Button on the same object.
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<RepeatButton>().OnRepeatClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<RepeatButton>().OnRepeatClick.AddListener(StepperMinus);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<Button>().onClick.AddListener(delegate
        {
            OnPlaySound("BTN");
        });
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<RepeatButton>().OnRepeatClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<RepeatButton>().OnRepeatClick.AddListener(StepperPlus);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<Button>().onClick.AddListener(delegate
        {
            OnPlaySound("BTN");
        });
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button>().onClick.AddListener(OnSetMaxNumber);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/ButtonMax").GetComponent<Button>().onClick.AddListener(delegate
        {
            this.OnPlaySound("BTN");
        });

		Transform trnfItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");
		Item C00_ITEM_00 = Config.instance.ItemList.Find(item => item.ItemId == product.ItemId);

		m_sItemName = C00_ITEM_00.Name;
		trnfItem.Find("ItemName").GetComponent<Text>().text = m_sItemName;
		trnfItem.Find("Item/TextCount").gameObject.SetActive(false);
		trnfItem.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + C00_ITEM_00.ItemId);
		trnfItem.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + C00_ITEM_00.Grade.ToString("D2"));
		trnfItem.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
		trnfItem.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
		trnfItem.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_028"], C00_ITEM_00.CsRequiredHeroLevel);
		trnfItem.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = "1";

		if (C00_ITEM_00.CsRequiredHeroLevel != null &&
			m_character.TotalLevel < C00_ITEM_00.CsRequiredHeroLevel.Value)
		{
			string warningColor = "FF0000";
			trnfItem.Find("Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], warningColor, Config.instance.Dic["A03_TXT_186"]);
			trnfItem.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], warningColor,
			string.Format(Config.instance.Dic["A03_TXT_059"], C00_ITEM_00.CsRequiredHeroLevel));
		}
		else
		{
			trnfItem.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
			trnfItem.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], C00_ITEM_00.CsRequiredHeroLevel);
		}
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/TextDescription").GetComponent<Text>().text = C00_ITEM_00.Description;
		trnfItem.Find("Item/TextType").GetComponent<Text>().text = C00_ITEM_00.ItemTypeName;

		if (product.IsItemOwned)
		{
			trnfItem.Find("Item/ImageBelong").gameObject.SetActive(true);
		}
		else
		{
			trnfItem.Find("Item/ImageBelong").gameObject.SetActive(false);
		}

		if (storeCategory.PaymentMoneyType == 1)
		{
			trnfItem.Find("SellDiv/TextSellPrice/Text/ImageDia").gameObject.SetActive(true);
			trnfItem.Find("SellDiv/TextSellPrice/Text/ImageOwnDia").gameObject.SetActive(false);
			userProperty = Config.instance.SelectedPlayCharacter.Dia;
		}
		else if (storeCategory.PaymentMoneyType == 2)
		{
			trnfItem.Find("SellDiv/TextSellPrice/Text/ImageDia").gameObject.SetActive(false);
			trnfItem.Find("SellDiv/TextSellPrice/Text/ImageOwnDia").gameObject.SetActive(true);
			userProperty = Config.instance.SelectedPlayCharacter.OwnDia;
		}

		trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = product.Price.ToString("#,##0");
		m_itemCost = product.Price;
		// Matches the "1" written to the stepper text above, so the first price shown is for a
		// single unit.
		m_nItemCnt = 1;
		OnInitEqmtPrice();
    }
    #endregion

	#region 마운트 정보 팝업 (100-09)
	/// <summary>
	/// Shows the mount panel inside the shared popup. If the popup does not yet exist, it is
	/// created here without the item labels that DisplayPopupEquipmentInfo writes. The buy button's
	/// listener is replaced each time so it captures the current product.
	/// </summary>
	public void DisplayShopItemInfo(EquipmentProduct product)
	{
		if (m_trnfEqmtInfo == null)
		{
            m_trnfEqmtInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PopupEquipmentInfo1and2").transform);
            m_trnfEqmtInfo.name = "PopupEquipmentInfo";
            RectTransform rect = m_trnfEqmtInfo.GetComponent<RectTransform>();
            rect.SetParent(this.transform);
            rect.anchoredPosition3D = new Vector3(1, 1, 1);
            rect.offsetMax = new Vector2(0, 0);
            rect.offsetMin = new Vector2(0, 0);
            rect.localScale = new Vector3(1, 1, 1);
            rect.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		Transform trnf = m_trnfEqmtInfo.Find("EquipmentInfo/ImageMountInfo");

		Button btnClose = trnf.Find("ButtonClose").GetComponent<Button>();
		btnClose.onClick.RemoveAllListeners();
		btnClose.onClick.AddListener(CloseMountInfo);
		
		Button btnBuy = trnf.Find("ButtonBuy").GetComponent<Button>();
		btnBuy.onClick.RemoveAllListeners();
		btnBuy.onClick.AddListener(delegate
		{
			OnBuyMount(product);
		});
			
		trnf.Find("ButtonBuy/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_078"];
		trnf.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "mount_" + product.MountId.ToString());
		trnf.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_338"];
		
		trnf.Find("TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
		// Ten option rows, TextOpt1 to TextOpt10, are filled in a fixed order. Rows 1 to 9 are
		// attribute names and row 10 is a dictionary text.
		for (int i = 0; i < 10; i++)
		{
			Transform trnfOpt = trnf.Find("TextOption/TextOpt" + (i + 1));
			
			string opt1 = string.Empty;
			switch (i)
			{
				case 0:	opt1 = Config.instance.GetAttrName(OptionType.ATTACKPOWER_PERCENT);		break;
				case 1:	opt1 = Config.instance.GetAttrName(OptionType.ASPD_PERCENT);				break;
				case 2:	opt1 = Config.instance.GetAttrName(OptionType.ACCURACY_REDUCE_PERCENT);		break;
				case 3:	opt1 = Config.instance.GetAttrName(OptionType.CRITICAL_PERCENT);			break;
				case 4:	opt1 = Config.instance.GetAttrName(OptionType.BLOCK_REVERSE_PERCENT);		break;
				case 5:	opt1 = Config.instance.GetAttrName(OptionType.BLOCK_REDUCE_PERCENT);		break;
				case 6:	opt1 = Config.instance.GetAttrName(OptionType.MOVESPEED);					break;
				case 7:	opt1 = Config.instance.GetAttrName(OptionType.REGEN_STAMINA);				break;
				case 8:	opt1 = Config.instance.GetAttrName(OptionType.REGEN_AETHER);				break;
				case 9:	opt1 = Config.instance.Dic["A30_TXT_001"];									break;
			}
			trnfOpt.GetComponent<Text>().text = opt1;
		}
		
		trnf.Find("TextPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_341"];
		trnf.Find("TextPrice/Text").GetComponent<Text>().text = product.Price.ToString("#,##0");

		m_trnfEqmtInfo.gameObject.SetActive(true);
		trnf.gameObject.SetActive(true);
	}
	/// <summary>
	/// Hides both the popup and its mount panel, so the item panel can be shown next without the
	/// mount panel on top.
	/// </summary>
	private void CloseMountInfo()
	{
		m_trnfEqmtInfo.gameObject.SetActive(false);
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageMountInfo").gameObject.SetActive(false);
	}
	private void OnBuyMount(EquipmentProduct product)
	{
		CloseMountInfo();
	}
    #endregion

    /// <summary>
    /// Clears both currency icons before hiding. The next item then starts with neither icon, which
    /// matters when its payment type is neither 1 nor 2.
    /// </summary>
    private void CloseEquipmentInfo()
    {
        Transform trnfItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");
        trnfItem.Find("SellDiv/TextSellPrice/Text/ImageDia").gameObject.SetActive(false);
        trnfItem.Find("SellDiv/TextSellPrice/Text/ImageOwnDia").gameObject.SetActive(false);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(false);
        m_trnfEqmtInfo.gameObject.SetActive(false);
    }
    /// <summary>
    /// The highest affordable quantity is userProperty / m_itemCost in integer division. Example: a
    /// balance of 1,000 at a cost of 300 allows 3. The count only rises while it is below both that
    /// limit and 99. The price is recalculated even when the count does not change.
    /// </summary>
    public void StepperPlus()
    {
        Text text = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();

        long nTempValue = 0;

        nTempValue = userProperty / m_itemCost;

        if (m_nItemCnt < nTempValue && m_nItemCnt < 99)
        {
            m_nItemCnt++;
            text.text = m_nItemCnt.ToString();
        }
        OnInitEqmtPrice();
    }

    /// <summary>
    /// Lowers the quantity by one but never below 1, then recalculates the price.
    /// </summary>
    public void StepperMinus()
    {
        Text text = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();

        long nTempValue = 0;

        nTempValue = userProperty / m_itemCost;

        if (m_nItemCnt > 1)
        {
            m_nItemCnt--;
            text.text = m_nItemCnt.ToString();
        }
        OnInitEqmtPrice();
    }
    /// <summary>
    /// Sets the quantity to the affordable maximum, capped at 99. Example: a balance of 50,000 at a
    /// cost of 300 gives 166, so 99 is used. When nothing is affordable, it returns with the count
    /// and the price colour unchanged.
    /// </summary>
    private void OnSetMaxNumber()
    {
        Text text = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
        long nTempValue = 0;
        int nTempCount = 0;

        nTempCount = int.Parse(text.text);
        nTempValue = userProperty / m_itemCost;

        if (nTempValue == 0)
		{
            return;
		}
        else if (nTempValue > 99)
        {
            nTempValue = 99;
        }

        m_sInputNumValue = nTempValue.ToString();
        text.text = m_sInputNumValue;

        m_nItemCnt = int.Parse(m_sInputNumValue);

        OnInitEqmtPrice();
    }
    /// <summary>
    /// Recalculates the price text and m_bIsBuyItem. A limited product compares the unit price
    /// alone with the balance. A regular product compares the unit price times the count: 300 × 4 =
    /// 1,200 against a balance of 1,000 turns both texts red and blocks buying.
    /// </summary>
    private void OnInitEqmtPrice(bool isLimited=false)
    {
		Transform trnfItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");

        if (isLimited)
        {
			trnfItem.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().color = m_colorWhite;
            trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().color = m_colorWhite;
            trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = m_itemCost.ToString("#,##0");

            if (m_itemCost > userProperty)
            {
                m_bIsBuyItem = false;
            }
            else
            {
                m_bIsBuyItem = true;
            }
        }
        else
        {
			trnfItem.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().color = m_colorWhite;
			trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().color = m_colorWhite;
			// Both factors are long here, so the total is computed in 64 bits before it is
			// formatted and compared.
			trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (m_itemCost * m_nItemCnt).ToString("#,##0");

            if (m_itemCost * m_nItemCnt > userProperty)
            {
                m_bIsBuyItem = false;
            }
            else
            {
                m_bIsBuyItem = true;
            }
        }

        if (!m_bIsBuyItem)
		{
			trnfItem.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().color = m_colorRed;
			trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().color = m_colorRed;
		}
        else
        {
            trnfItem.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().color = m_colorWhite;
            trnfItem.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().color = m_colorWhite;
        }
    }

    /// <summary>
    /// Opens the keypad and routes the ten digit buttons (Button0 to Button9), Ok and Del to
    /// OnInputNumber, which tells them apart by object name. The buffer resets to "0" on each
    /// opening.
    /// </summary>
    private void DisplayNumberInput()
    {
        DisplayPopupNumberInput();
        m_trnfNumInput.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfNumInput.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseNumberInput);

        for (int i = 0; i < 10; i++)
        {
            Transform button = m_trnfNumInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button" + i);
            button.GetComponent<Button>().onClick.RemoveAllListeners();
            // The button is captured per iteration, so each listener passes its own transform.
            button.GetComponent<Button>().onClick.AddListener(delegate()
            {
                OnInputNumber(button);
            });
        }

        Transform buttonOk = m_trnfNumInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk");
        buttonOk.GetComponent<Button>().onClick.RemoveAllListeners();
        buttonOk.GetComponent<Button>().onClick.AddListener(delegate()
        {
            OnInputNumber(buttonOk);
        });
        Transform buttonDel = m_trnfNumInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonDel");
        buttonDel.GetComponent<Button>().onClick.RemoveAllListeners();
        buttonDel.GetComponent<Button>().onClick.AddListener(delegate()
        {
            OnInputNumber(buttonDel);
        });

        m_sInputNumValue = "0";
    }
    private void CloseNumberInput()
    {
        m_trnfNumInput.gameObject.SetActive(false);
    }
    /// <summary>
    /// Removes "Button" from the pressed object's name to get "0" to "9", "Ok" or "Del". Del drops
    /// the last digit, and an empty buffer goes back to "0": "12" becomes "1", then "0". A digit
    /// replaces a lone "0" and is appended; a third digit resets the buffer to "0" and shows the 99
    /// limit toast. Example: 9, 9 gives "99", and a further 5 resets it.
    /// </summary>
    public void OnInputNumber(Transform button)
    {
        string strTemp;
        strTemp = button.name.Replace("Button", string.Empty);

        if (strTemp == "Del")
        {
            if (m_sInputNumValue.Length > 0)
            {
                if (m_sInputNumValue != "0")
                {
                    m_sInputNumValue = m_sInputNumValue.Remove(m_sInputNumValue.Length - 1);
                }
            }
            if (m_sInputNumValue == string.Empty)
            {
                m_sInputNumValue = "0";
            }
        }
        else if (strTemp == "Ok")
        {
			// Ok copies the buffer into the stepper, closes the keypad and sets the quantity. The
			// price recalculation below then shows whether that count is affordable.
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = m_sInputNumValue;
            m_trnfNumInput.gameObject.SetActive(false);
            m_nItemCnt = int.Parse(m_sInputNumValue);
        }
        else
        {
            if (m_sInputNumValue == "0")
            {
                m_sInputNumValue = string.Empty;
            }

            int nValue = int.Parse(strTemp);
            m_sInputNumValue += nValue.ToString();

            if (m_sInputNumValue.Length > 2)
            {
                m_sInputNumValue = "0";
                _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_029"], 0, ToastPosition.Center);	//구매개수는99개까지만가능합니다.
            }
        }
        m_trnfNumInput.Find("PopupBackground/ImageNumQuantity/Text").GetComponent<Text>().text = m_sInputNumValue;

        OnInitEqmtPrice();
    }
    /// <summary>
    /// When the price check passed, the popup closes and the request is sent only if both the
    /// remaining stock and the personal allowance are non-zero; otherwise the matching toast
    /// explains why. When the check failed, the acquisition popup for the master's currency opens
    /// instead. The balances are refreshed either way.
    /// </summary>
    private void OnBuyItem(LimitedProduct limitedProduct)
    {
        if (m_bIsBuyItem)
        {
            m_trnfEqmtInfo.gameObject.SetActive(false);

            if (m_nLimitedSellCnt != 0 && m_nLimitedBuyCnt != 0)
            {
                _gameUI.SendBuyLimitedProduct(limitedProduct.ProductId);
            }
            else if (m_nLimitedSellCnt == 0)
            {
                _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_047"], 0, ToastPosition.Center);	//리미티드 상품 판매가 끝났습니다.
            }
            else if (m_nLimitedBuyCnt == 0)
            {
                _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_060"], 0, ToastPosition.Center);	//최대 구매 가능 수량을 초과
            }

        }
        else
        {
            DisplayAcqPath(limitedProductMaster.PaymentMoneyType);
        }
        InitPlayerProperty();
    }
    /// <summary>
    /// First checks the product's EndTime against a freshly estimated server time. A product that
    /// has ended shows a toast and closes the popup without a request. Otherwise an affordable
    /// purchase sends the product id and the chosen quantity, and an unaffordable one opens the
    /// acquisition popup.
    /// </summary>
    private void OnBuyItem(Product product)
    {
        timespan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        curTime = Config.instance.GameConfig.ServerTime + timespan;
        if (product.EndTime.CompareTo(curTime) < 0)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_059"], 0, ToastPosition.Center);
            m_trnfEqmtInfo.gameObject.SetActive(false);
            return;
        }

        if (m_bIsBuyItem)
        {
            m_trnfEqmtInfo.gameObject.SetActive(false);
            _gameUI.SendBuyProduct(1, product.ProductId, m_nItemCnt);
        }
        else
        {
            DisplayAcqPath(storeCategory.PaymentMoneyType);
        }
        InitPlayerProperty();
    }
    
    /// <summary>
    /// Writes both currency balances of the selected character into the header, using thousands
    /// separators.
    /// </summary>
    public void InitPlayerProperty()
    {
        m_trnfBg.Find("ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
        m_trnfBg.Find("ImageOwnDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("#,##0");
    }
    /// <summary>
    /// Records the abandon event and opens the acquisition popup for the missing currency. Types 1
    /// to 4 map to Dia, OwnDia, Gold and OwnGold; any other value only records the event. The
    /// shop's close method is passed along as the popup's callback.
    /// </summary>
    private void DisplayAcqPath(int nType)
    {
		Config.instance.SendTrackEvent("Abandon Shop", null);
        if (nType == 1)
        {
			_gameUI.OpenGetWayPopup(ShortageItem.Dia, _gameUI.CloseLuxuryMarketPopup);
        }
        else if (nType == 2)
        {
			_gameUI.OpenGetWayPopup(ShortageItem.OwnDia, _gameUI.CloseLuxuryMarketPopup);
        }
        else if (nType == 3)
        {
			_gameUI.OpenGetWayPopup(ShortageItem.Gold, _gameUI.CloseLuxuryMarketPopup);
        }
        else if (nType == 4)
        {
			_gameUI.OpenGetWayPopup(ShortageItem.OwnGold, _gameUI.CloseLuxuryMarketPopup);
        }
    }
    /// <summary>
    /// Called from Update while the sale is running. Before EndTime it writes the countdown. After
    /// EndTime it hides the title and the info popup, stops the timer, and reruns the banner and
    /// InitShopDisplay, which may start the timer again for another active master.
    /// </summary>
    private void DisplayShopTimer()
    {
        Transform trnfProducts = m_trnfBg.Find("Displays");

        timespan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        curTime = Config.instance.GameConfig.ServerTime + timespan;

        TimeSpan span = limitedProductMaster.EndTime.Subtract(curTime);

        if (limitedProductMaster.EndTime.CompareTo(curTime) > 0)
        {
            trnfProducts.Find("Display1/ImageItems/Scroll View/Viewport/Text").gameObject.SetActive(false);

            if (span.Days > 0)
            {
                // Full days are folded into the hour field. Example: 1 day 3 h 5 m 9 s displays as
                // 27, 05, 09.
                m_trnfBg.Find("ImageTopBanner/TextTitle/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_003"], (span.Days * 24 + span.Hours).ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
            }
            else
            {
                m_trnfBg.Find("ImageTopBanner/TextTitle/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_003"], span.Hours.ToString("00"), span.Minutes.ToString("00"), span.Seconds.ToString("00"));
            }
		}
		else
		{
            m_trnfBg.Find("ImageTopBanner/TextTitle").gameObject.SetActive(false);
			if (m_trnfEqmtInfo != null)
			{
				m_trnfEqmtInfo.gameObject.SetActive(false);
			}
			m_bIsTimer = false;
			OnDisplayBanner();
			InitShopDisplay();
        }
    }
    /// <summary>
    /// Sets the top banner from the active master's BannerImage. Images with a numeric suffix of 3
    /// or less load from "gui_shop", and others from the language bundle. A failed load, or no
    /// master at all, falls back to the default banner, and with no master the title is also
    /// hidden. The banner is shown at the end in every case.
    /// </summary>
    private void OnDisplayBanner()
    {
		Store C00_SHOP_33 = Config.instance.StoreList[1];

        timespan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        curTime = Config.instance.GameConfig.ServerTime + timespan;

        if (limitedProductMaster != null)
        {
            Sprite sprite = null;

            // The characters from index 11 onward are parsed as an integer. BannerImage must be
            // longer than 11 characters and end in digits, or int.Parse throws.
            if(int.Parse(limitedProductMaster.BannerImage.ToString().Substring(11)) <= 3)
            {
                sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", limitedProductMaster.BannerImage);
            }
            else
            {
                sprite = Config.instance.LoadBundleAsset<Sprite>("res_" + Config.instance.Language, limitedProductMaster.BannerImage);
            }

			if (sprite == null)
			{
				m_trnfBg.Find("ImageTopBanner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "banner_img_0003");
			}
			else
			{
				m_trnfBg.Find("ImageTopBanner").GetComponent<Image>().sprite = sprite;
			}
        }
		else
		{
			m_trnfBg.Find("ImageTopBanner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", "banner_img_0003");
			m_trnfBg.Find("ImageTopBanner/TextTitle").gameObject.SetActive(false);
		}

        m_trnfBg.Find("ImageTopBanner").gameObject.SetActive(true);
    }

    // 버튼 클릭 사운드 설정
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        // Builds a single PointerClick entry: type 1 plays the button sound and type 2 the toggle
        // sound. Any other type adds an entry with no callback. Clearing the list first replaces
        // earlier sound entries, and the object must have an EventTrigger component.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.callback.RemoveAllListeners();
        entry.eventID = EventTriggerType.PointerClick;
        switch (nType)
        {
            case 1:
                entry.callback.AddListener(new UnityAction<BaseEventData>(PlayButtonSound));
                break;
            case 2:
                entry.callback.AddListener(new UnityAction<BaseEventData>(PlayToggleSound));
                break;
        }

        trnf.GetComponent<EventTrigger>().triggers.Clear();
        trnf.GetComponent<EventTrigger>().triggers.Add(entry);
    }
    private void PlayButtonSound(BaseEventData data)
    {
        PlaySound("BTN");
    }

    private void PlayToggleSound(BaseEventData data)
    {
        PlaySound("CHK");
    }
    /// <summary>
    /// Public wrapper so that listeners and outside code can raise PlaySound with any key.
    /// </summary>
    public void OnPlaySound(string sSnd)
    {
        PlaySound(sSnd);
    }
    private IEnumerator LoadingBannerImage(string url, int storeId)
    {
        WWW www = new WWW(url);
        yield return www;

        // check for errors
        if (www.error != null)
        {
            m_trnfBg.Find("ImageTopBanner").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", url);
            yield break;
        }
        Debug.Log("NOT ERROR : " + url);
        Sprite sprite = new Sprite();

        sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0), 100f);
        m_trnfBg.Find("ImageTopBanner").GetComponent<Image>().sprite = sprite;
    }
    /// <summary>
    /// Runs the countdown only while the timer flag is set and a master is selected. Both are
    /// needed because DisplayShopTimer reads the master's EndTime.
    /// </summary>
    void Update()
    {
        if (m_bIsTimer)
        {
            if (limitedProductMaster != null)
            {
                this.DisplayShopTimer();
            }
        }
    }
    /// <summary>
    /// Only turns the toggle on. The page switch itself happens in the toggle's onValueChanged
    /// listener, and only if the value actually changes.
    /// </summary>
    public void DisplayMenuPage(int num)
    {
        m_trnfBg.Find("Toggles/Toggle" + num).GetComponent<Toggle>().isOn = true;
    }
    #region VIP 충전 화면
    /// <summary>
    /// The charge page prefab must be named "Display0", because InitCharge and the toggle handler
    /// look it up by that name.
    /// </summary>
    private void CreateChargeDiaDisplay()
    {
        Transform trnfProducts = m_trnfBg.Find("Displays");

        Transform displayTrnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "DisplayChargeDia").transform);

        RectTransform rect = displayTrnf.GetComponent<RectTransform>();

        rect.SetParent(trnfProducts);
        rect.name = "Display0";
        rect.anchoredPosition3D = Vector3.zero;
        rect.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// Caches the charge page and fills it. It requires Display0 to exist, which the toggle handler
    /// ensures by creating it before calling OpenChargeDiaDisplay.
    /// </summary>
    private void InitCharge()
    {
        m_trnfChargeDisplay = m_trnfBg.Find("Displays/Display0");
        InitChargeString();
        InitChargeDisplay();
    }
    Transform m_trnfChargeDisplay;
    private void InitChargeString()
    {
        m_trnfChargeDisplay.Find("ImageTopBackground/ButtonPrivilege/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_021"];	//VIP 혜택
        m_trnfChargeDisplay.Find("ImageTopBackground/TextCaution").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_012"];	//주의사항
        m_trnfChargeDisplay.Find("ImageTopBackground/TextCaution/TextLink").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_013"];
        m_trnfChargeDisplay.Find("ImageBottomBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_014"];	//VIP Level별 특별 혜택
    }
    /// <summary>
    /// Does nothing until the charge page has been created. Below the maximum VIP level it shows
    /// how much more is needed for the next level and the progress gauge. At the maximum level it
    /// shows a fixed text and a full gauge. It then rewires the two buttons and rebuilds or
    /// refreshes the product rows.
    /// </summary>
    public void InitChargeDisplay()
    {
        if (m_trnfChargeDisplay == null)
        {
            return;
        }
        VIPLevel C00_VIPL_14;
        if (Config.instance.SelectedPlayCharacter.IsVIPMaxLevel == false)
        {
            C00_VIPL_14 = Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel + 1);
            // The amount still needed is the next level's requirement minus purchased diamonds
            // minus VIP points. Example: requirement 5,000, purchased 1,500 and points 500 leave
            // 3,000.
            m_trnfChargeDisplay.Find("ImageTopBackground/ImageVipExplain/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_011"], C00_VIPL_14.RequiredTotalPurchasedDia - Config.instance.SelectedPlayCharacter.TotalPurchasedDia - Config.instance.SelectedPlayCharacter.VIPPoint, Config.instance.SelectedPlayCharacter.VIPLevel + 1);
            m_trnfChargeDisplay.Find("ImageTopBackground/ImageVipLevel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_010"], Config.instance.SelectedPlayCharacter.VIPLevel);
            m_trnfChargeDisplay.Find("ImageTopBackground/ImageGaugeBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A08_TXT_001"], Config.instance.SelectedPlayCharacter.TotalPurchasedDia + Config.instance.SelectedPlayCharacter.VIPPoint, C00_VIPL_14.RequiredTotalPurchasedDia);
            // The float cast makes the division fractional. With the same numbers, 2,000 / 5,000
            // gives a gauge value of 0.4.
            m_trnfChargeDisplay.Find("ImageTopBackground/ImageGaugeBg").GetComponent<Slider>().value = (float)(Config.instance.SelectedPlayCharacter.TotalPurchasedDia + Config.instance.SelectedPlayCharacter.VIPPoint) / C00_VIPL_14.RequiredTotalPurchasedDia;
        }
        else
        {
            C00_VIPL_14 = Config.instance.VIPLevelList.Find(a => a.VipLevel == Config.instance.SelectedPlayCharacter.VIPLevel);
            m_trnfChargeDisplay.Find("ImageTopBackground/ImageVipExplain/Text").GetComponent<Text>().text = Config.instance.Dic["A23_TXT_059"];
            m_trnfChargeDisplay.Find("ImageTopBackground/ImageVipLevel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_010"], Config.instance.SelectedPlayCharacter.VIPLevel);
            m_trnfChargeDisplay.Find("ImageTopBackground/ImageGaugeBg/Text").GetComponent<Text>().text = string.Empty;
            m_trnfChargeDisplay.Find("ImageTopBackground/ImageGaugeBg").GetComponent<Slider>().value = 1f;
        }
        m_trnfChargeDisplay.Find("ImageTopBackground/TextCaution/TextLink").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfChargeDisplay.Find("ImageTopBackground/TextCaution/TextLink").GetComponent<Button>().onClick.AddListener(OnOpenRefundPolicyWeb);
        m_trnfChargeDisplay.Find("ImageTopBackground/ButtonPrivilege").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfChargeDisplay.Find("ImageTopBackground/ButtonPrivilege").GetComponent<Button>().onClick.AddListener(DisplayPrivilege);

        CreateChargeItem();
    }
    System.DateTime chargeCurTime;
    TimeSpan chargeTimeSpan;
    /// <summary>
    /// On the first call it creates one row per eligible in-app product, named by ProductId, and
    /// records the products in creation order. On later calls it rebuilds the list by SortNo 1, 2,
    /// 3 and so on. The refresh loop then pairs child i with list entry i, so the list order must
    /// match the order the rows were created.
    /// </summary>
    private void CreateChargeItem()
    {
        Transform trnfContent = m_trnfChargeDisplay.Find("ImageBottomBackground/ImageItems/Scroll View/Viewport/Content");

        chargeTimeSpan = TimeSpan.FromSeconds(Time.realtimeSinceStartup - Config.instance.GameConfig.RealtimeSinceStartup);
        chargeCurTime = Config.instance.GameConfig.ServerTime + chargeTimeSpan;
        List<PurchaseProduct> tempPurchaseProductList = new List<PurchaseProduct>();
        tempPurchaseProductList.Clear();

        if (Config.instance.PurchaseProductList.Count != 0)
        {
            if (trnfContent.childCount == 0)
            {
                for (int i = 0; i < Config.instance.PurchaseProductList.Count; i++)
                {
                    PurchaseProduct product = Config.instance.PurchaseProductList[i];

                    if (product == null) continue;
					if (product.Type > 1) continue;
                    // A product is shown only while StartTime < curTime < EndTime. Products with
                    // Type above 1 and null entries are skipped.
                    if (product.EndTime.CompareTo(curTime) <= 0 ||
						product.StartTime.CompareTo(curTime) >= 0) continue;

                    Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "ItemCharge").transform);
                    RectTransform rect = trnf.GetComponent<RectTransform>();

                    rect.SetParent(trnfContent);
                    rect.name = "item" + product.ProductId;
                    rect.anchoredPosition3D = Vector3.zero;
                    rect.localScale = new Vector3(1, 1, 1);

                    tempPurchaseProductList.Add(product);
                }
            }
            else
            {
                for (int i = 0; i < Config.instance.PurchaseProductList.Count; i++)
                {
                    PurchaseProduct product = Config.instance.PurchaseProductList.Find(a => a.SortNo == (i + 1));

                    tempPurchaseProductList.Add(product);
                }
            }
            for (int i = 0; i < trnfContent.childCount; i++)
            {
                PurchaseProduct product = tempPurchaseProductList[i];

                Transform trnf = trnfContent.Find("item" + product.ProductId);

                trnf.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
                // Purchases can start only while the character is in a Town or Region location;
                // anywhere else a toast is shown. The in-app id is copied before OpenPopupBuyDia
                // is called.
                trnf.Find("Button").GetComponent<Button>().onClick.AddListener(delegate()
                {
                    if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Town &&
                        Config.instance.SelectedPlayCharacter.InDungeonInfo.Location != PlayerLocation.Region)
                    {
                        _gameUI.DisplayToastMessage(Config.instance.Dic["A28_TXT_145"], 0, ToastPosition.Center);
                        return;
                    }
                    int inAppProductId = product.InAppProductId;
                    OpenPopupBuyDia(inAppProductId);
                });

                trnf.Find("ImageItem/Text").GetComponent<Text>().text = product.Name;
                trnf.Find("Button/TextPrice").GetComponent<Text>().text = product.PriceString;
                trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_shop", product.ImgFileName);

                trnf.Find("ImageYellowRibbon/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_041"];
                trnf.Find("ImageRedRibbon/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_040"];
                trnf.Find("ImageGreenRibbon/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_070"];
                // TagType 0 hides all three ribbons, and 1, 2 and 3 show the yellow, red and green
                // ribbon respectively. Other values leave the ribbons as they were.
                if (product.TagType == 0)
                {
                    trnf.Find("ImageYellowRibbon").gameObject.SetActive(false);
                    trnf.Find("ImageRedRibbon").gameObject.SetActive(false);
                    trnf.Find("ImageGreenRibbon").gameObject.SetActive(false);
                }
                else if (product.TagType == 1)
                {
                    trnf.Find("ImageYellowRibbon").gameObject.SetActive(true);
                    trnf.Find("ImageRedRibbon").gameObject.SetActive(false);
                    trnf.Find("ImageGreenRibbon").gameObject.SetActive(false);
                }
                else if (product.TagType == 2)
                {
                    trnf.Find("ImageYellowRibbon").gameObject.SetActive(false);
                    trnf.Find("ImageRedRibbon").gameObject.SetActive(true);
                    trnf.Find("ImageGreenRibbon").gameObject.SetActive(false);
                }
                else if (product.TagType == 3)
                {
                    trnf.Find("ImageYellowRibbon").gameObject.SetActive(false);
                    trnf.Find("ImageRedRibbon").gameObject.SetActive(false);
                    trnf.Find("ImageGreenRibbon").gameObject.SetActive(true);
                }

				trnf.Find("ImageItem/TextBox/Icon").gameObject.SetActive(false);

				// Japan hides the first-purchase, box and bonus texts. TextBonus is switched back
				// on below for every country, so bonus lines still appear there whenever the
				// product has any.
				if (Config.CountryType == EnCountryType.Japan)
				{
					trnf.Find("ImageItem/TextFirst").gameObject.SetActive(false);
					trnf.Find("ImageItem/TextBox").gameObject.SetActive(false);
					trnf.Find("ImageItem/TextBonus").gameObject.SetActive(false);
                }
				else
				{
					// 初回购入标识
					if (product.InAppProduct.IsAvailableFirstPurchase && product.BuyCount == 0)
					{
						// The first-purchase marker appears only when the in-app product allows a
						// first-purchase bonus and BuyCount is still 0.
						trnf.Find("ImageItem/TextFirst").gameObject.SetActive(true);
						trnf.Find("ImageItem/TextFirst").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_016"];
					}
					else
					{
						trnf.Find("ImageItem/TextFirst").gameObject.SetActive(false);
					}

					trnf.Find("ImageItem/TextBox").gameObject.SetActive(false);
				}
                trnf.Find("ImageItem/TextBonus").gameObject.SetActive(true);

				// 折扣、GP补偿き
                StringBuilder sb = new StringBuilder();
                // Discount, owned-diamond bonus and unowned-diamond bonus are each added only when
                // positive, separated by line breaks. Example: DiscountRate 10 and AddOwnDia 50
                // give two lines. With none of them, the bonus text is hidden.
                if (product.DiscountRate > 0)
                {
					sb.Append(string.Format(Config.instance.Dic["A21_TXT_018"], product.DiscountRate));
                }
                if (product.AddOwnDia > 0)
                {
                    if (sb.Length > 0) {sb.Append("\n");}
                    sb.Append(string.Format(Config.instance.Dic["A21_TXT_078"], product.AddOwnDia));
                }
                if (product.AddUnOwnDia > 0)
                {
                    if (sb.Length > 0) {sb.Append("\n");}
                    sb.Append(string.Format(Config.instance.Dic["A21_TXT_077"], product.AddUnOwnDia));
                }

				if (sb.Length > 0)
				{
					trnf.Find("ImageItem/TextBonus").GetComponent<Text>().text = sb.ToString();
				}
				else
				{
					trnf.Find("ImageItem/TextBonus").gameObject.SetActive(false);
				}
            }
        }
    }
    /// <summary>
    /// After an in-app purchase completes, it hides that row's first-purchase marker and, unless
    /// TagType is 3, its box text. It then refreshes the VIP progress and records a completion
    /// placement. The charge page must already exist, because its content is looked up directly.
    /// </summary>
    public void UpdatePurchaseProductComplete(int productId)
    {
        Transform trnfContent = m_trnfChargeDisplay.Find("ImageBottomBackground/ImageItems/Scroll View/Viewport/Content");

        Transform trnf = trnfContent.Find("item" + productId);

        PurchaseProduct product = Config.instance.PurchaseProductList.Find(a => a.ProductId == productId);

        trnf.Find("ImageItem/TextFirst").gameObject.SetActive(false);

        if(product.TagType == 3)
        {

        }
        else
        {
            trnf.Find("ImageItem/TextBox").gameObject.SetActive(false);
        }
        
        InitChargeDisplay();
		Config.instance.CreatePlacement("IAP Complete");
    }
    /// <summary>
    /// Both methods open the same refund-policy page in the system browser. The charge page and the
    /// confirmation popup wire OnOpenRefundPolicyWeb.
    /// </summary>
    public void OpenRefundPolicyWeb()
    {
        Application.OpenURL("http://www.studio-home.example/Kor/");
    }
    public void OnOpenRefundPolicyWeb()
    {
        Application.OpenURL("http://www.studio-home.example/Kor/");
    }
    /// <summary>
    /// Records the open event, initialises the charge page on its first opening, shows it, and
    /// hides the banner and balance header while it is visible.
    /// </summary>
    private void OpenChargeDiaDisplay()
    {
		Config.instance.SendTrackEvent("IAP_Open", null);
        if (m_trnfChargeDisplay == null)
        {
            InitCharge();
        }
        m_trnfChargeDisplay.gameObject.SetActive(true);
        ActiveBaseTransform(false);
    }
    /// <summary>
    /// Does nothing before the charge page exists. Otherwise it hides the page and restores the
    /// banner and balance header.
    /// </summary>
    private void CloseChargeDiaDisplay()
    {
        if (m_trnfChargeDisplay == null)
        {
            return;
        }

        m_trnfChargeDisplay.gameObject.SetActive(false);
        ActiveBaseTransform(true);
    }
    /// <summary>
    /// The banner and both balance displays are shown or hidden together.
    /// </summary>
    private void ActiveBaseTransform(bool isActive)
    {
        m_trnfBg.Find("ImageTopBanner").gameObject.SetActive(isActive);
        m_trnfBg.Find("ImageOwnDia").gameObject.SetActive(isActive);
        m_trnfBg.Find("ImageDia").gameObject.SetActive(isActive);
    }
    /// <summary>
    /// Opens the VIP benefits popup at its first page.
    /// </summary>
    public void DisplayPrivilege()
    {
        _gameUI.OpenVIPPopup(0);
    }
    #endregion
    #region 
    Transform m_trnfPopupBuyDia;
    /// <summary>
    /// Instantiates the confirmation popup under this object with zero offsets, so that it
    /// stretches over the shop.
    /// </summary>
    private void CreatePopupBuyDia()
    {
        RectTransform rectTransform = null;
        m_trnfPopupBuyDia = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PopupBuyDia")).GetComponent<RectTransform>();

        rectTransform = m_trnfPopupBuyDia.GetComponent<RectTransform>();
        rectTransform.name = "PopupBuyDia";
        rectTransform.SetParent(this.transform);
        rectTransform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        rectTransform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
    }
    /// <summary>
    /// Writes the confirmation popup's static texts. This runs once, right after the popup is
    /// created.
    /// </summary>
    private void InitPopupBuyDia()
    {
        m_trnfPopupBuyDia.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_NAME_004"];	//다이아 구입
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_019"];	//선택하신 아이템을 구입 하시겠습니까?
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/TextCaution").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_020"];
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/TextCaution/Text").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_021"];	//환불정책 보러가기
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_024"];	//구입
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_025"];	//취소
    }
    int m_nInAppProductId = 0;
    /// <summary>
    /// Creates the confirmation popup once and rewires its buttons on every opening, so Ok always
    /// confirms the product being opened. The product id comes from the clicked element: its parent
    /// row is named "item" plus ProductId.
    /// </summary>
    private void OpenPopupBuyDia(int nInAppProductId)
    {
        if (m_trnfPopupBuyDia == null)
        {
            CreatePopupBuyDia();
            InitPopupBuyDia();
        }
        string strProductId = EventSystem.current.currentSelectedGameObject.transform.parent.name.Replace("item", string.Empty);
        // TryParse sets productId to 0 when the parent name is not a number.
        int.TryParse(strProductId, out productId);
        m_nInAppProductId = nInAppProductId;
        m_trnfPopupBuyDia.gameObject.SetActive(true);
        m_trnfPopupBuyDia.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopupBuyDia.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePopupBuyDia);
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/TextCaution/Text").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/TextCaution/Text").GetComponent<Button>().onClick.AddListener(OnOpenRefundPolicyWeb);
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/ButtonOk").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnBuyItem();
        });
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfPopupBuyDia.Find("PopupBackground/ImageInnerDetail/ButtonCancel").GetComponent<Button>().onClick.AddListener(ClosePopupBuyDia);
    }
    /// <summary>
    /// Hides the popup and marks the product id as -1, meaning no product is selected.
    /// </summary>
    private void ClosePopupBuyDia()
    {
        m_trnfPopupBuyDia.gameObject.SetActive(false);
        productId = -1;
    }
    /// <summary>
    /// Hides the confirmation popup and starts the in-app purchase with the product id and in-app
    /// id recorded by OpenPopupBuyDia.
    /// </summary>
    public void OnBuyItem()
    {
        m_trnfPopupBuyDia.gameObject.SetActive(false);
        _gameUI.SendPurchaseProductBegin(productId, m_nInAppProductId, 1);
    }
    #endregion
}
