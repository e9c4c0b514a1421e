/*
 * Opens, wires and tears down three full-screen popups on the shared canvas: the refinery, the
 * exchange shop and the shop. It also relays their requests to the controller and routes the
 * controller's responses back into them. Each Open method builds the panel from an asset bundle
 * and subscribes GameUI handlers to the popup control's events. It also registers a close method
 * on PopupClear and sets m_nPopup. The matching Close method must remove the same handlers,
 * destroy the panel and null the control field, which lets the next Open pass its guard. Send
 * methods forward popup input to _controller; Update methods hand server results back to the open
 * control.
 */
using UnityEngine;
using UnityEngine.UI;


using LitJson;
using ClientCommon;

public partial class GameUI : MonoBehaviour {

	/// <summary>
	/// Returns at once if a refinery popup already exists, so a second call, for example from
	/// ShortCutRefinery, reuses the open instance instead of stacking another.
	/// </summary>
	public void OpenRefineryPopup() {
		if(m_popRefineryCtrl != null)
			return;

		GameObject go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "PanelPopupRefinery", null, null));
		RectTransform rt = go.transform.GetComponent<RectTransform>();
		rt.name = "PanelPopupRefinery";
		// Parents the panel to the canvas, then zeroes offsetMin and offsetMax so it fills the
		// canvas, with scale and rotation reset to identity.
		rt.SetParent(m_trnfCanvas);
		rt.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rt.offsetMax = new Vector2(0f, 0f);
		rt.offsetMin = new Vector2(0f, 0f);
		rt.localScale = new Vector3(1f, 1f, 1f);
		rt.localEulerAngles = new Vector3(0f, 0f, 0f);

		m_popRefineryCtrl = rt.GetComponent<PopupRefineryControl>();
		// Each subscription here has a matching unsubscription in CloseRefineryPopup. Any handler
		// added here and not removed there keeps GameUI and the destroyed control linked.
		m_popRefineryCtrl.SendEnchantGearEvent += SendEnchantGear;
		m_popRefineryCtrl.SendEnchantGearElementalEvent += SendGearAttributeEnchant;
		m_popRefineryCtrl.SendComposeGearEvent += SendComposeGear;
		m_popRefineryCtrl.SendInheritGearEnchantLevelEvent += SendInheritGearEnchantLevel;
		m_popRefineryCtrl.SendInheritGearAttrEnchantLevelEvent += SendInheritGearAttrEnchantLevel;
		m_popRefineryCtrl.SendInheritGearRuneEvent += SendInheritGearRune;
		m_popRefineryCtrl.SendCreateJewelEvent += SendCreateJewel;
		m_popRefineryCtrl.SendCreateShiningOrichalcumEvent += SendCreateShiningOrichalcum;
		m_popRefineryCtrl.SendCreateMarbleEvent += SendCreateMarble;
		// ToggleMainCamera is handed to the control as an event rather than called here, so the
		// control decides when the main camera is switched.
		m_popRefineryCtrl.IsMenuActivateEvent += IsMenuActivated;
		m_popRefineryCtrl.ToggleMainCameraEvent += ToggleMainCamera;
		m_popRefineryCtrl.PlaySound += PlaySound;
		m_popRefineryCtrl.ToastingEvent += DisplayToastMessage;
		m_popRefineryCtrl.OpenGetWayEvent += OpenGetWayPopup;
		// Three handlers share UpdateBattlePowerEvent. One raise runs DisplayBattlePower,
		// SetBattlePower and SetHP in the order they were added.
		m_popRefineryCtrl.UpdateBattlePowerEvent += DisplayBattlePower;
		m_popRefineryCtrl.UpdateBattlePowerEvent += SetBattlePower;
		m_popRefineryCtrl.UpdateBattlePowerEvent += SetHP;
		m_popRefineryCtrl.SetPopupPageEvent += SetPopupPage;
		m_popRefineryCtrl.SendEnchantRuneEvent += SendGearRuneEnchant;

		rt.transform.Find("PopupBackground/ImageFrontMenu").gameObject.SetActive(true);

		// Enchantable is copied before InitButton, which can then see the current m_bEnchantable
		// value when it sets up the buttons.
		m_popRefineryCtrl.Enchantable = m_bEnchantable;
		m_popRefineryCtrl.InitButton();

		Button buttonClose = rt.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		// Clears any listeners that come with the prefab, so the close button plays the click
		// sound and then closes.
		buttonClose.onClick.RemoveAllListeners();
		buttonClose.onClick.AddListener(PlayButtonSound);
		buttonClose.onClick.AddListener(OnCloseRefineryPopup);

		// Registering on PopupClear lets a global clear close this popup through
		// CloseRefineryPopup without going through the button.
		PopupClear += CloseRefineryPopup;

		m_nPopup = 1900;
		// Stores the main camera's culling mask as it is at open time.
		m_nCurMask = Camera.main.cullingMask;
	}

	/// <summary>
	/// The close-button path resets m_nPopup to 0 before closing. When PopupClear runs
	/// CloseRefineryPopup directly, m_nPopup is left as it is.
	/// </summary>
	public void OnCloseRefineryPopup() {
		m_nPopup = 0;
		CloseRefineryPopup();
	}

	/// <summary>
	/// Requires an open popup: m_popRefineryCtrl is dereferenced without a null check, so a second
	/// call after the field is cleared throws.
	/// </summary>
	public void CloseRefineryPopup() {
		PopupClear -= CloseRefineryPopup;
		Transform trnfPopup = m_trnfCanvas.Find("PanelPopupRefinery/PopupBackground");
		// DestroyRefinery runs while the control's events are still hooked up, before the
		// unsubscriptions that follow.
		m_popRefineryCtrl.DestroyRefinery();
		m_popRefineryCtrl.SetPopupPageEvent -= SetPopupPage;
		m_popRefineryCtrl.SendEnchantGearEvent -= SendEnchantGear;
		m_popRefineryCtrl.SendEnchantGearElementalEvent -= SendGearAttributeEnchant;
		m_popRefineryCtrl.SendComposeGearEvent -= SendComposeGear;
		m_popRefineryCtrl.SendInheritGearEnchantLevelEvent -= SendInheritGearEnchantLevel;
		m_popRefineryCtrl.SendInheritGearAttrEnchantLevelEvent -= SendInheritGearAttrEnchantLevel;
		m_popRefineryCtrl.SendInheritGearRuneEvent -= SendInheritGearRune;
		m_popRefineryCtrl.SendCreateJewelEvent -= SendCreateJewel;
		m_popRefineryCtrl.SendCreateShiningOrichalcumEvent -= SendCreateShiningOrichalcum;
		m_popRefineryCtrl.SendCreateMarbleEvent -= SendCreateMarble;
		m_popRefineryCtrl.IsMenuActivateEvent -= IsMenuActivated;
		m_popRefineryCtrl.ToggleMainCameraEvent -= ToggleMainCamera;
		m_popRefineryCtrl.PlaySound -= PlaySound;
		m_popRefineryCtrl.ToastingEvent -= DisplayToastMessage;
		m_popRefineryCtrl.OpenGetWayEvent -= OpenGetWayPopup;
		m_popRefineryCtrl.UpdateBattlePowerEvent -= DisplayBattlePower;
		m_popRefineryCtrl.UpdateBattlePowerEvent -= SetBattlePower;
		m_popRefineryCtrl.UpdateBattlePowerEvent -= SetHP;
		m_popRefineryCtrl.SendEnchantRuneEvent -= SendGearRuneEnchant;
		// Unity's Destroy takes effect only at the end of the frame. Detaching first removes the
		// panel from the canvas at once, so a Find by name on the canvas no longer returns it.
		m_popRefineryCtrl.transform.SetParent(null);
		Destroy(m_popRefineryCtrl.transform.gameObject);
		// Clearing the field is what lets OpenRefineryPopup's guard build a new popup next time.
		m_popRefineryCtrl = null;
		ToggleMainCamera(true);
		UnloadUnusedAssets(false);
	}

	public void SendEnchantGear(string sAccountGearId, bool bOwnFristUse, bool bIsProtection, int nAssistantItemId) {
		_controller.SendEnchantGear(sAccountGearId, bOwnFristUse, bIsProtection, nAssistantItemId);
	}
	
	/// <summary>
	/// Server response for an enchant attempt. Both the popup and the tutorial are null-checked, so
	/// the response is handled even if the popup was closed while the request was in flight.
	/// </summary>
	public void UpdateEnchantGear(int nEnchantLevel, bool bOwned, bool bIsSuccess) {
		if(m_popRefineryCtrl != null) {
			m_popRefineryCtrl.UpdateEnchantGear(nEnchantLevel, bOwned, bIsSuccess);
		}

		if(m_tutorialCtrl != null) {
			m_tutorialCtrl.UpdateEnchantGear();
		}

		// Stops any notice coroutine already running before starting a new one, so at most one
		// NoticeEnchantGear started here runs at a time.
		if (enchantGearCoroutine != null)
			StopCoroutine(enchantGearCoroutine);

		enchantGearCoroutine = StartCoroutine(NoticeEnchantGear());
	}

	public void SendComposeGear(string sMainGearId, string sSubGearId1, string sSubGearId2, bool bOwnFirstUse, int assistantItemId) {
		_controller.SendComposeGear(sMainGearId, sSubGearId1, sSubGearId2, bOwnFirstUse, assistantItemId);
	}
	
	/// <summary>
	/// Unlike UpdateEnchantGear, this calls into the popup without a null check, so it expects the
	/// refinery popup to still be open.
	/// </summary>
	public void UpdateComposeGear(int nGearId, bool bOwned, ClientCommon.PacketData.PDAccountHeroGearAttribute[] pdAccountHeroGearAttribute) {
		m_popRefineryCtrl.UpdateComposeGear(nGearId, bOwned, pdAccountHeroGearAttribute);

		if(m_tutorialCtrl != null) {
			m_tutorialCtrl.UpdateComposeGear();
		}
	}

	public void SendInheritGearEnchantLevel(string sExtractionGearId, string sInheritGearId, bool bOwned, bool bUseDia) {
		_controller.SendInheritGearEnchantLevel(sExtractionGearId, sInheritGearId, bOwned, bUseDia);
	}
	
	/// <summary>
	/// bSuccess defaults to true, so callers that pass only the levels and ownership are treated as
	/// successful.
	/// </summary>
	public void UpdateInheritGearEnchantLevel(int nExtractionEnchantLevel, int nInheritEnchantLevel, bool bOwned, bool bSuccess = true) {
		m_popRefineryCtrl.UpdateInheritGearEnchantLevel(nExtractionEnchantLevel, nInheritEnchantLevel, bOwned, bSuccess);
	}

	public void SendInheritGearAttrEnchantLevel(string sExtractionGearId, string sInheritGearId, bool bOwned, bool bUseDia) {
		_controller.SendInheritGearAttrEnchantLevel(sExtractionGearId, sInheritGearId, bOwned, bUseDia);
	}

	public void UpdateInheritGearAttrEnchantLevel(int nExtractionGearAttrEnchantLevel, int nInheritGearAttrEnchantLevel, bool bOwned, bool bSuccess = true) {
		m_popRefineryCtrl.UpdateInheritGearAttrEnchantLevel(nExtractionGearAttrEnchantLevel, nInheritGearAttrEnchantLevel, bOwned, bSuccess);
	}

	public void SendInheritGearRune(string sExtractionGearId, string sInheritGearId, bool bOwned, bool bUseDia) {
		_controller.SendInheritGearRune(sExtractionGearId, sInheritGearId, bOwned, bUseDia);
	}

	/// <summary>
	/// Passes both gears' rune arrays straight through. The refinery control refreshes both sides
	/// from them.
	/// </summary>
	public void UpdateInheritGearRune(ClientCommon.PacketData.PDAccountHeroGearRune[] extractionGearRunes, ClientCommon.PacketData.PDAccountHeroGearRune[] inheritGearRunes, bool inheritGearOwned, bool bSuccess = true) {
		m_popRefineryCtrl.UpdateInheritGearRune(extractionGearRunes, inheritGearRunes, inheritGearOwned, bSuccess);
	}

	public void SendCreateJewel(int nItemId, bool bOwned) {
		_controller.SendCreateJewel(nItemId, bOwned);
	}
	
	public void UpdateCreateJewel() {
		m_popRefineryCtrl.UpdateCreateJewel();
	}

	public void SendCreateShiningOrichalcum(bool bOwned) {
		// Calls the controller method spelled SendCreateShiningOrichalcume.
		_controller.SendCreateShiningOrichalcume(bOwned);
	}
	
	public void UpdateCreateShiningOrichalcum() {
		m_popRefineryCtrl.UpdateCreateShiningOrichalcum();
	}

	public void SendCreateMarble(bool bUseOwn) {
		_controller.SendCreateMarble(bUseOwn);
	}

	/// <summary>
	/// After the popup refreshes, any entries in MarbleInventorySlotList cause the marble popup to
	/// open. An empty list skips it.
	/// </summary>
	public void UpdateCreateMarble(bool bIsSuccess) {
		m_popRefineryCtrl.UpdateCreateMarble(bIsSuccess);

		if(MarbleInventorySlotList.Count > 0) {
			OpenMarblePopup();
		}
	}

	/// <summary>
	/// OpenRefineryPopup returns early when the popup is already open, so the shortcut then drives
	/// the existing instance.
	/// </summary>
	public void ShortCutRefinery(int nCombinationIndex, string accountHeroGearId = "") {
		OpenRefineryPopup();
		// The empty-string default selects the overload without a gear id; any other value is
		// forwarded. A null id would throw on Length.
		if(accountHeroGearId.Length == 0)
			m_popRefineryCtrl.ShortCutRefinery(nCombinationIndex);
		else
			m_popRefineryCtrl.ShortCutRefinery(nCombinationIndex, accountHeroGearId);
	}

	public void OpenExchangeShopPopup() {
		// Outside town, once the exchange shop tutorial is finished, the player is asked to
		// confirm and TeleportTownDelay runs instead of opening the shop. This check runs before
		// the already-open guard.
		if(InGameController.Inst.Location != PlayerLocation.Town && m_bIsFinishedExchangeShopTutorial) {
			Confirm(Config.instance.Dic["A02_TXT_151"], Config.instance.Dic["A02_BTN_074"], Config.instance.Dic["A02_BTN_075"], TeleportTownDelay, null);
			return;
		}

		if(m_popExchangeShopCtrl != null)
			return;

		// The exchange shop turns the main camera off itself; CloseExchangeShopPopup turns it back
		// on.
		ToggleMainCamera(false);

		Debug.Log("OpenExchangePopup");

		GameObject go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_exchangeshop", "PanelPopupExchangeShop", null, null));
		RectTransform rt = go.transform.GetComponent<RectTransform>();
		rt.name = "PanelPopupExchangeShop";
		rt.SetParent(m_trnfCanvas);
		rt.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rt.offsetMax = new Vector2(0f, 0f);
		rt.offsetMin = new Vector2(0f, 0f);
		rt.localScale = new Vector3(1f, 1f, 1f);
		rt.localEulerAngles = new Vector3(0f, 0f, 0f);

		m_popExchangeShopCtrl = rt.GetComponent<PopupExchangeShopControl>();

		Button buttonClose = rt.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		buttonClose.onClick.RemoveAllListeners();
		buttonClose.onClick.AddListener(PlayButtonSound);
		buttonClose.onClick.AddListener(OnCloseExchangeShopPopup);

		m_popExchangeShopCtrl.SendSearchMarketProductsEvent += SendSearchMarketProducts;
		m_popExchangeShopCtrl.SendAddMarketProductEvent += SendAddMarketProduct;
		m_popExchangeShopCtrl.SendGearDetailMarketProductEvent += SendGearDetailMarketProduct;
		m_popExchangeShopCtrl.SendPetDetailMarketProductEvent += SendPetDetailMarketProduct;
		m_popExchangeShopCtrl.SendBuyMarketProductEvent += SendBuyMarketProduct;
		m_popExchangeShopCtrl.SendMarketProductsEvent += SendMarketProducts;
		m_popExchangeShopCtrl.SendMarketProductEvent += SendMarketProduct;
		m_popExchangeShopCtrl.SendCancelMarketProductEvent += SendCancelMarketProduct;
		m_popExchangeShopCtrl.SendReceivedMarketProductEvent += SendReceivedMarketProduct;
		m_popExchangeShopCtrl.SendMarketProductLogsEvent += SendMarketProductLogs;
		m_popExchangeShopCtrl.SendArrangeInventoryEvent += OnArrangeInventory;
		m_popExchangeShopCtrl.SendArrangePetInventoryEvent += SendArrangePetInventory;
		m_popExchangeShopCtrl.PlaySound += PlaySound;
		m_popExchangeShopCtrl.ToastingEvent += DisplayToastMessage;
		m_popExchangeShopCtrl.OpenGetWayEvent += OpenGetWayPopup;

		PopupClear += CloseExchangeShopPopup;

		// EntryAction runs only after every event is wired, so requests it raises already reach
		// the Send handlers.
		m_popExchangeShopCtrl.EntryAction();
		m_nPopup = 1300;
	}

	/// <summary>
	/// Stops the player's auto behaviour and schedules TeleportTown after one second. This overload
	/// passes false to StopAuto.
	/// </summary>
	public void TeleportTownDelay() {
		InGameController.Inst.FindPlayer().GetComponent<PlayerControl>().StopAuto(false);

		// Invoke looks the method up by its string name, so renaming TeleportTown without changing
		// this string leaves the call unresolved.
		Invoke("TeleportTown", 1f);
	}
	
	public void TeleportTownDelay(bool bShowVarietyMarket) {
		InGameController.Inst.FindPlayer().GetComponent<PlayerControl>().StopAuto(bShowVarietyMarket);
		
		Invoke("TeleportTown", 1f);
	}
	
	/// <summary>
	/// Targets the continent with id 0 at its stored start position. If ContinentList has no such
	/// entry, continent is null and reading its positions throws.
	/// </summary>
	void TeleportTown() {
		int continentId = 0;
		Continent continent = Config.instance.ContinentList.Find(match => match.ContinentId == continentId);
		VIPLevel vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
		// Without a VIP level, or when that level disallows teleport, the player auto-moves to the
		// start point with 3f passed to AutoMoveTarget. Otherwise Teleport is used with the
		// character's saved Y rotation.
		if(vipLevel == null || vipLevel.TeleportEnabled == false)
			InGameController.Inst.FindPlayer().playerControl.AutoMoveTarget(continentId, new Vector3(continent.StartXPosition, continent.StartYPosition, continent.StartZPosition), 3f, false);
		else
			Teleport(continentId, new Vector3(continent.StartXPosition, continent.StartYPosition, continent.StartZPosition), Config.instance.SelectedPlayCharacter.TeleportRotationY);
	}

	public void OnCloseExchangeShopPopup() {
		m_nPopup = 0;
		CloseExchangeShopPopup();
	}

	/// <summary>
	/// Removes exactly the handlers OpenExchangeShopPopup added. Like the refinery close, it needs
	/// a live m_popExchangeShopCtrl.
	/// </summary>
	public void CloseExchangeShopPopup() {
		PopupClear -= CloseExchangeShopPopup;
		m_popExchangeShopCtrl.SendSearchMarketProductsEvent -= SendSearchMarketProducts;
		m_popExchangeShopCtrl.SendAddMarketProductEvent -= SendAddMarketProduct;
		m_popExchangeShopCtrl.SendGearDetailMarketProductEvent -= SendGearDetailMarketProduct;
		m_popExchangeShopCtrl.SendPetDetailMarketProductEvent -= SendPetDetailMarketProduct;
		m_popExchangeShopCtrl.SendBuyMarketProductEvent -= SendBuyMarketProduct;
		m_popExchangeShopCtrl.SendMarketProductsEvent -= SendMarketProducts;
		m_popExchangeShopCtrl.SendMarketProductEvent -= SendMarketProduct;
		m_popExchangeShopCtrl.SendCancelMarketProductEvent -= SendCancelMarketProduct;
		m_popExchangeShopCtrl.SendReceivedMarketProductEvent -= SendReceivedMarketProduct;
		m_popExchangeShopCtrl.SendMarketProductLogsEvent -= SendMarketProductLogs;
		m_popExchangeShopCtrl.SendArrangeInventoryEvent -= OnArrangeInventory;
		m_popExchangeShopCtrl.SendArrangePetInventoryEvent -= SendArrangePetInventory;
		m_popExchangeShopCtrl.PlaySound -= PlaySound;
		m_popExchangeShopCtrl.ToastingEvent -= DisplayToastMessage;
		m_popExchangeShopCtrl.OpenGetWayEvent -= OpenGetWayPopup;
		m_popExchangeShopCtrl.transform.SetParent(null);
		Destroy(m_popExchangeShopCtrl.transform.gameObject);
		m_popExchangeShopCtrl = null;
		// Restores the main camera that OpenExchangeShopPopup turned off, then releases assets
		// that are no longer referenced.
		ToggleMainCamera(true);
		UnloadUnusedAssets(false);
	}

	/// <summary>
	/// Sort flags, three category levels, paging, payment type, grade and search word are forwarded
	/// to the controller unchanged.
	/// </summary>
	public void SendSearchMarketProducts(bool bNameAsc, bool bPriceAsc, bool bTierAsc, bool bPerPriceAsc, int nCategoryId1, int nCategoryId2, int nCategoryId3, int nPage, int nPaymentType, int nRowsPerPage, int nSearchGrade, string sSearchWord) {
		_controller.SendSearchMarketProducts(bNameAsc, bPriceAsc, bTierAsc, bPerPriceAsc, nCategoryId1, nCategoryId2, nCategoryId3, nPage, nPaymentType, nRowsPerPage, nSearchGrade, sSearchWord);
	}
	
	public void UpdateSearchMarketProducts(ClientCommon.PacketData.PDSearchMarketProductItem[] searchMarketProducts, int nTotalCount, int nPage) {
		m_popExchangeShopCtrl.UpdateSearchMarketProducts(searchMarketProducts, nTotalCount, nPage);
	}

	public void SendGearDetailMarketProduct(string productId) {
		_controller.SendGearDetailMarketProduct(productId);
	}
	
	public void UpdateGearDetailMarketProduct(HeroGear heroGear) {
		m_popExchangeShopCtrl.UpdateGearDetailMarketProduct(heroGear);
	}

	public void SendPetDetailMarketProduct(string productId) {
		_controller.SendPetDetailMarketProduct(productId);
	}
	
	public void UpdatePetDetailMarketProduct(HeroPet heroPet) {
		m_popExchangeShopCtrl.UpdatePetDetailMarketProduct(heroPet);
	}

	public void SendBuyMarketProduct(string productId) {
		_controller.SendBuyMarketProduct(productId);
	}
	
	/// <summary>
	/// After a purchase, a non-empty MarbleInventorySlotList opens the marble popup, the same way
	/// UpdateCreateMarble does.
	/// </summary>
	public void UpdateBuyMarketProduct() {
		m_popExchangeShopCtrl.UpdateBuyMarketProduct();

		if(MarbleInventorySlotList.Count > 0) {
			OpenMarblePopup();
		}
	}

	/// <summary>
	/// Shows a centred toast, then asks the popup to search again through its own parameterless
	/// SendSearchMarketProducts.
	/// </summary>
	public void NotFoundProduct() {
		DisplayToastMessage(Config.instance.Dic["A24_TXT_011"], 0, ToastPosition.Center);
		m_popExchangeShopCtrl.SendSearchMarketProducts();
	}

	public void SendAddMarketProduct(int nCount, int nInvenSlotNo, int nPaymentType, long lPrice, int nType, int nUnownGold) {
		_controller.SendAddMarketProduct(nCount, nInvenSlotNo, nPaymentType, lPrice, nType, nUnownGold);
	}

	public void UpdateAddMarketProduct() {
		m_popExchangeShopCtrl.UpdateAddMarketProduct();
	}

	public void SendMarketProducts() {
		_controller.SendMarketProducts();
	}
	
	/// <summary>
	/// This update can arrive while the shop is closed. The popup refresh is skipped in that case,
	/// but the sold scan and notice still run.
	/// </summary>
	public void UpdateMarketProducts(ClientCommon.PacketData.PDMarketProductItem[] marketProducts) {
		bool bNoticeMarketProductSold = false;
		if(m_popExchangeShopCtrl != null) {
			m_popExchangeShopCtrl.UpdateMarketProducts(marketProducts);
		}
		
		// Stops at the first product whose status equals 2. For example, statuses [1, 2, 1] set
		// the flag at index 1; an empty array leaves it false.
		for(int i = 0; i < marketProducts.Length; i++) {
			if(marketProducts[i].status == 2) {
				bNoticeMarketProductSold = true;
				break;
			}
		}
		
		// Called whether or not a match was found, so NoticeProductSold also receives false.
		NoticeProductSold(bNoticeMarketProductSold);
	}

	public void SendMarketProduct(string productId) {
		_controller.SendMarketProduct(productId);
	}
	
	public void UpdateMarketProduct(ClientCommon.PacketData.PDMarketProductItem marketProduct) {
		m_popExchangeShopCtrl.UpdateMarketProduct(marketProduct);
	}

	public void SendCancelMarketProduct(string productId) {
		_controller.SendCancelMarketProduct(productId);
	}
	
	public void UpdateCancelMarketProduct() {
		m_popExchangeShopCtrl.UpdateCancelMarketProduct();
	}

	public void SendReceivedMarketProduct(string productId) {
		_controller.SendReceivedMarketProduct(productId);
	}
	
	public void UpdateReceivedMarketProduct() {
		m_popExchangeShopCtrl.UpdateReceivedMarketProduct();
	}
	
	public void SendMarketProductLogs() {
		_controller.SendMarketProductLogs();
	}
	
	public void UpdateMarketProductLogs(ClientCommon.PacketData.PDMarketProductLogItem[] marketProductLogs) {
		m_popExchangeShopCtrl.UpdateMarketProductLogs(marketProductLogs);
	}

	/// <summary>
	/// Opens the shop popup, guarded against a second instance. Unlike the exchange shop, it leaves
	/// the main camera as it is.
	/// </summary>
	public void OpenMarketPopup() {
		if(m_popShopCtrl != null)
			return;

		Debug.Log("OpenMarketPopup");

		GameObject go = Instantiate(Config.instance.LoadBundleAsset<GameObject>("popup", "PanelPopupShop", null, null));
		RectTransform rt = go.transform.GetComponent<RectTransform>();
		rt.name = "PanelPopupShop";
		rt.SetParent(m_trnfCanvas);
		rt.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		rt.offsetMax = new Vector2(0f, 0f);
		rt.offsetMin = new Vector2(0f, 0f);
		rt.localScale = new Vector3(1f, 1f, 1f);
		rt.localEulerAngles = new Vector3(0f, 0f, 0f);

		m_popShopCtrl = rt.GetComponent<PopupShopControl>();

		Button buttonClose = rt.transform.Find("PopupBackground/ButtonClose").GetComponent<Button>();
		buttonClose.onClick.RemoveAllListeners();
		buttonClose.onClick.AddListener(PlayButtonSound);
		// Close-button order: sound first, then OnCloseMarketPopup, which resets m_nPopup before
		// closing.
		buttonClose.onClick.AddListener(OnCloseMarketPopup);

		m_popShopCtrl.PlaySound += PlaySound;

		PopupClear += CloseMarketPopup;

		m_nPopup = 2000;
	}

	public void OnCloseMarketPopup() {
		m_nPopup = 0;
		CloseMarketPopup();
	}

	/// <summary>
	/// The PlaySound handler and the PopupClear registration are removed before the panel is
	/// detached and destroyed. Nulling the field then allows OpenMarketPopup to run again.
	/// </summary>
	public void CloseMarketPopup() {
		m_popShopCtrl.PlaySound -= PlaySound;
		PopupClear -= CloseMarketPopup;
		m_popShopCtrl.transform.SetParent(null);
		Destroy(m_popShopCtrl.transform.gameObject);
		m_popShopCtrl = null;

		// No ToggleMainCamera call is needed here, because OpenMarketPopup never turned the camera
		// off.
		UnloadUnusedAssets(false);
	}
}
