/*
 * Builds and runs a two-page exchange shop popup. Page 0 trades diamonds, own diamonds or own gold
 * for rewards, with a per-product limit. Page 1 sells magic-powder products across four tabs.
 * Awake asks GameUI to send both buy-count list requests, then builds the left toggles; their
 * handler creates each page the first time it is selected and hides the others. Rows are named
 * "item"+ProductId and found by path string, and purchases parse that id back out of the row name.
 * The public Update methods take a product id and a date string, reset stored counts when the date
 * changes, and rewrite the remaining-count labels and currency totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientCommon;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Product prices, limits and exchanged counts live in Config.instance lists rather than in this
/// component. It reads them, zeroes the counts on a date change, and copies values into Text
/// components found by hierarchy path, so renaming any prefab child breaks the matching Find call.
/// </summary>
public class PopupDailyExchangeShopControl : MonoBehaviour
{
	/// <summary>
	/// The sound keys this class passes are "BTN" for button clicks and "CHK" for the toggle sound
	/// type.
	/// </summary>
	public delegate void PlaySoundDelegate(string sSnd);

	private GameUI _gameUI;

	private Character m_character;

	private Transform m_trnfBg;

	private Transform m_trnfShop;

	private Transform m_trnfEqmtInfo;

	/// <summary>
	/// The selected row on page 0. Its GameObject name "item"+ProductId is what OnBuyExchangeItem
	/// parses, so it must be set before the change button can be pressed.
	/// </summary>
	private Toggle m_selectedToggle;

	/// <summary>
	/// The selected page-1 tab. Its name ends in the tab digit, which
	/// UpdateMagicPowderExchangeProductBuy reads to find the matching DisplayBottom content.
	/// </summary>
	private Toggle m_selectedDisplay1Toggle;

	/// <summary>
	/// One timestamp is shared by both pages' update methods. A default DateTime never equals a
	/// parsed date, so the first buy reply of either kind always triggers a count reset.
	/// </summary>
	public DateTime exchangedTime;

	/// <summary>
	/// The event is invoked without a null check, so a handler must be subscribed before any click
	/// sound or OnPlaySound call fires, or the invocation throws NullReferenceException.
	/// </summary>
	public event PlaySoundDelegate PlaySound;

	private void Awake()
	{
		// Needs a GameObject named exactly "GameUI" carrying a GameUI component; otherwise
		// GetComponent is called on null and Awake throws.
		_gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
		_gameUI.SendDailyExchangeProductBuyCountList();
		_gameUI.SendMagicPowderExchangeProductBuyCountList();
		// The character is cached once here; later currency reads through m_character see whatever
		// fields that object holds at the time of the call.
		m_character = Config.instance.SelectedPlayCharacter;
		m_trnfBg = base.transform.Find("PopupBackground");
		// InitDisplay runs first because InitUserProperty and InitString look up children under
		// Displays/Display0, which the first left toggle's handler creates when it switches on.
		InitDisplay();
		InitUserProperty();
		InitString();
	}

	/// <summary>
	/// The info popup is instantiated once and then reused by toggling its active state. The static
	/// label texts are therefore only set on the first call, and later calls just reactivate it.
	/// </summary>
	private void DisplayPopupEquipmentInfo()
	{
		if (m_trnfEqmtInfo == null)
		{
			m_trnfEqmtInfo = ((GameObject)UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "DailyExchange_PopupEquipmentInfo"))).transform;
			m_trnfEqmtInfo.name = "PopupEquipmentInfo";
			RectTransform rctTrnf = m_trnfEqmtInfo.GetComponent<RectTransform>();
			// The popup is parented to this popup's root transform, and zero offsets stretch it to
			// that parent's full rect.
			rctTrnf.SetParent(base.transform);
			rctTrnf.anchoredPosition3D = new Vector3(1f, 1f, 1f);
			rctTrnf.offsetMax = new Vector2(0f, 0f);
			rctTrnf.offsetMin = new Vector2(0f, 0f);
			rctTrnf.localScale = new Vector3(1f, 1f, 1f);
			rctTrnf.localEulerAngles = new Vector3(0f, 0f, 0f);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/Item/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];
			m_trnfEqmtInfo.gameObject.SetActive(true);
		}
		else
		{
			m_trnfEqmtInfo.gameObject.SetActive(true);
		}
	}

	private void InitString()
	{
		// The "x2" string fills the single format slot of the event text.
		m_trnfBg.Find("Displays/Display0/ImageBackground/TextEvent").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_033"], "x2");
		m_trnfBg.Find("Displays/Display0/ImageBackground/TextVipExplain").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_034"];
		m_trnfBg.Find("Displays/Display0/ImageBackground/ButtonChange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_077"];
		// Store index 2 is the same entry InitDisplay uses for its category toggles, so the title
		// and the tabs come from one store record.
		m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.StoreList[2].Name;
	}

	private void InitDisplay()
	{
		Transform trnfDisplays = m_trnfBg.Find("Displays");
		Transform trnfToggles = m_trnfBg.Find("Toggles");
		Store store = Config.instance.StoreList[2];
		// The guard keeps toggles from being duplicated if they already exist under Toggles; in
		// that case the existing toggles keep their old listeners.
		if (trnfToggles.childCount == 0)
		{
			for (int i = 0; i < store.StoreCategoryList.Count; i++)
			{
				Transform toggle = ((GameObject)UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "DailyExchange_LeftToggleDailyExchange"))).transform;
				// Sharing the ToggleGroup lets only one category be on at a time, so switching on
				// one toggle fires the off branch of the handler for the previous one.
				toggle.GetComponent<Toggle>().group = trnfToggles.GetComponent<ToggleGroup>();
				toggle.Find("Label").GetComponent<Text>().text = store.StoreCategoryList[i].Name;
				RectTransform rctTrnf = toggle.GetComponent<RectTransform>();
				rctTrnf.SetParent(trnfToggles);
				// The name must end in a single digit because OnShopLeftToggleValueChange reads
				// only the last character. Category 10 would be read as page 0.
				rctTrnf.name = "Toggle" + i;
				rctTrnf.anchoredPosition3D = Vector3.zero;
				rctTrnf.localScale = new Vector3(1f, 1f, 1f);
				// The lambda captures the per-iteration local toggle, so each listener passes its
				// own Toggle to the handler.
				toggle.GetComponent<Toggle>().onValueChanged.AddListener(delegate
				{
					OnShopLeftToggleValueChange(toggle.GetComponent<Toggle>());
				});
			}
		}
		// Switching the first category on creates or shows Display0 through the value-change
		// listener. OnCreateDisplay0Items, on the next line, then finds its rows under that path.
		trnfToggles.GetChild(0).GetComponent<Toggle>().isOn = true;
		OnCreateDisplay0Items();
	}

	/// <summary>
	/// Instantiates the prefab "DailyExchange_Display"+n under Displays and wires page-specific
	/// controls. Any page number other than 0 or 1 returns after the currency refresh with nothing
	/// wired.
	/// </summary>
	private void OnCreateDisplay(int nDisplayNum)
	{
		Transform parent = m_trnfBg.Find("Displays");
		Transform trnfDisplay = ((GameObject)UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "DailyExchange_Display" + nDisplayNum))).transform;
		trnfDisplay.SetParent(parent);
		trnfDisplay.name = "Display" + nDisplayNum;
		RectTransform rctTrnf = trnfDisplay.GetComponent<RectTransform>();
		rctTrnf.anchoredPosition3D = Vector3.zero;
		rctTrnf.localScale = Vector3.one;
		// Called after parenting so that, when page 1 is being created, the magic powder label
		// under Display1 is found and filled.
		InitUserProperty();
		int num = nDisplayNum;
		if (num != 0)
		{
			if (num != 1)
			{
				return;
			}
			// Display1 has four tabs, Toggle0 to Toggle3. Their labels use keys built by string
			// concatenation: i=0 gives "A21_BTN_056" and i=3 gives "A21_BTN_059".
			for (int i = 0; i < 4; i++)
			{
				Toggle btmToggle = trnfDisplay.Find("ImageTopToggles/Toggle" + i).GetComponent<Toggle>();
				btmToggle.onValueChanged.AddListener(delegate
				{
					OnDisplay1ToggleValueChange(btmToggle);
				});
				// The tab's click sound goes through its EventTrigger, which InsertSoundEvent
				// replaces rather than appends to.
				InsertSoundEvent(btmToggle.transform, 1);
				btmToggle.transform.Find("Label").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_05" + (i + 6)];
			}
			// Setting isOn may already fire the listener; the explicit call after it makes sure
			// tab 0 is marked selected and its content is built even when the toggle was already
			// on. OnCreateDisplay1Bottom ignores repeated starts for a filled tab.
			trnfDisplay.Find("ImageTopToggles/Toggle0").GetComponent<Toggle>().isOn = true;
			OnDisplay1ToggleValueChange(trnfDisplay.Find("ImageTopToggles/Toggle0").GetComponent<Toggle>());
			StartCoroutine(UpdateMagicPowderExchangeProductBuyListItem());
		}
		else
		{
			Transform trnfButton = trnfDisplay.Find("ImageBackground/ButtonChange").GetComponent<Button>().transform;
			// Clearing first keeps the change button to one buy handler and one sound handler,
			// even if the prefab came with listeners.
			trnfButton.GetComponent<Button>().onClick.RemoveAllListeners();
			trnfButton.GetComponent<Button>().onClick.AddListener(delegate
			{
				OnBuyExchangeItem();
			});
			trnfButton.GetComponent<Button>().onClick.AddListener(delegate
			{
				OnPlaySound("BTN");
			});
		}
	}

	public void ChangeToggle(int index)
	{
		// Works only after page 1 exists. Setting isOn triggers OnDisplay1ToggleValueChange for
		// that tab through the listener added in OnCreateDisplay.
		m_trnfBg.Find("Displays/Display1/ImageTopToggles/Toggle" + index).GetComponent<Toggle>().isOn = true;
	}

	/// <summary>
	/// Builds one toggle row per DailyExchangeProduct on the first call, then always rewrites each
	/// row's cost and reward fields for the current character's Tradition.
	/// </summary>
	private void OnCreateDisplay0Items()
	{
		Transform trnfExchangeMenu = m_trnfBg.Find("Displays/Display0/ImageBackground/ImageExchangeMenu");
		if (trnfExchangeMenu.childCount == 0)
		{
			// Rows are created in list order, and both this method's second loop and
			// OnRefreshDisplay0Items rely on child j corresponding to DailyExchangeProductList[j].
			for (int i = 0; i < Config.instance.DailyExchangeProductList.Count; i++)
			{
				DailyExchangeProduct product = Config.instance.DailyExchangeProductList[i];
				Transform trnfAttr = ((GameObject)UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "DailyExchange_DailyExchangeShopItem"))).transform;
				trnfAttr.name = "item" + product.ProductId;
				trnfAttr.SetParent(trnfExchangeMenu);
				RectTransform rctTrnf = trnfAttr.GetComponent<RectTransform>();
				rctTrnf.anchoredPosition3D = new Vector3(0f, 0f, 0f);
				rctTrnf.localScale = new Vector3(1f, 1f, 1f);
				// The first row is switched on and passed to OnDisplay0ToggleValueChange directly,
				// because the listener is only attached further down. This leaves m_selectedToggle
				// set before any click.
				if (i == 0)
				{
					trnfAttr.GetComponent<Toggle>().isOn = true;
					OnDisplay0ToggleValueChange(trnfAttr.GetComponent<Toggle>());
				}
				else
				{
					trnfAttr.GetComponent<Toggle>().isOn = false;
				}
				// Listeners are cleared after the initial isOn writes, so those writes do not call
				// the handler twice.
				trnfAttr.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
				trnfAttr.GetComponent<Toggle>().onValueChanged.AddListener(delegate
				{
					OnDisplay0ToggleValueChange(trnfAttr.GetComponent<Toggle>());
				});
				InsertSoundEvent(trnfAttr, 1);
			}
		}
		for (int j = 0; j < trnfExchangeMenu.childCount; j++)
		{
			DailyExchangeProduct product = Config.instance.DailyExchangeProductList[j];
			// Reward amounts depend on the character's Tradition. If no target matches, prodTarget
			// is null and the reward checks below throw.
			DailyExchangeProductTarget prodTarget = product.DailyExchangeProductTargetList.Find((DailyExchangeProductTarget a) => a.Tradition == m_character.Tradition);
			// Each money type shows one of the three source badges and sets its own title key; the
			// cost amount is formatted with thousands separators, for example 12000 becomes
			// "12,000".
			if (product.SourceMoneyType == 1)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceDia").gameObject.SetActive(false);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceOwnDia").gameObject.SetActive(true);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceOwnGold").gameObject.SetActive(false);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_052"];
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceOwnDia/Text").GetComponent<Text>().text = product.SourceMoneyAmount.ToString("#,##0");
			}
			else if (product.SourceMoneyType == 2)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceDia").gameObject.SetActive(true);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceOwnDia").gameObject.SetActive(false);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceOwnGold").gameObject.SetActive(false);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_053"];
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceDia/Text").GetComponent<Text>().text = product.SourceMoneyAmount.ToString("#,##0");
			}
			else if (product.SourceMoneyType == 3)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceDia").gameObject.SetActive(false);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceOwnDia").gameObject.SetActive(false);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceOwnGold").gameObject.SetActive(true);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_054"];
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageSourceOwnGold/Text").GetComponent<Text>().text = product.SourceMoneyAmount.ToString("#,##0");
			}
			// Reward icons are only switched on, never off, so this relies on the prefab starting
			// with them inactive.
			if (prodTarget.Exp > 0)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageExp").gameObject.SetActive(true);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageExp/Text").GetComponent<Text>().text = prodTarget.Exp.ToString("#,##0");
			}
			if (prodTarget.OwnGold > 0)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageOwnGold").gameObject.SetActive(true);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageOwnGold/Text").GetComponent<Text>().text = prodTarget.OwnGold.ToString("#,##0");
			}
			if (prodTarget.StarEssense > 0)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageStarEssense").gameObject.SetActive(true);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageStarEssense/Text").GetComponent<Text>().text = prodTarget.StarEssense.ToString("#,##0");
			}
			if (prodTarget.Heart > 0)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageHeart").gameObject.SetActive(true);
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/InnerDetail/ImageHeart/Text").GetComponent<Text>().text = prodTarget.Heart.ToString("#,##0");
			}
			// Before any count data arrives, the remaining-count slot shows "-".
			// OnRefreshDisplay0Items and the Update methods later replace it with a number.
			trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], "-");
			// Grouping is set after every row exists, which makes row selection exclusive.
			trnfExchangeMenu.Find("item" + product.ProductId).GetComponent<Toggle>().group = trnfExchangeMenu.GetComponent<ToggleGroup>();
		}
	}

	/// <summary>
	/// Remaining count is LimitCount, plus the VIP bonus for the product's money type, minus
	/// ExchangedCount. For example, limit 5 at VIP level 2 reads VIPLevelList[1]; a bonus of 3 with
	/// 2 exchanged shows 6. VIP level 0 adds nothing.
	/// </summary>
	private void OnRefreshDisplay0Items()
	{
		Transform trnfExchangeMenu = m_trnfBg.Find("Displays/Display0/ImageBackground/ImageExchangeMenu");
		for (int i = 0; i < trnfExchangeMenu.childCount; i++)
		{
			DailyExchangeProduct product = Config.instance.DailyExchangeProductList[i];
			DailyExchangeProductTarget prodTarget = product.DailyExchangeProductTargetList.Find((DailyExchangeProductTarget a) => a.Tradition == m_character.Tradition);
			if (product.SourceMoneyType == 1)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], product.LimitCount + ((Config.instance.SelectedPlayCharacter.VIPLevel == 0) ? 0 : Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeDiaCount) - product.ExchangedCount);
			}
			else if (product.SourceMoneyType == 2)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], product.LimitCount + ((Config.instance.SelectedPlayCharacter.VIPLevel == 0) ? 0 : Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeOwnDiaCount) - product.ExchangedCount);
			}
			else if (product.SourceMoneyType == 3)
			{
				trnfExchangeMenu.Find("item" + product.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], product.LimitCount + ((Config.instance.SelectedPlayCharacter.VIPLevel == 0) ? 0 : Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeOwnGoldCount) - product.ExchangedCount);
			}
		}
	}

	/// <summary>
	/// Refreshes the powder rows of one tab. Tab n shows products with Division n+1, and row i is
	/// read as the i-th product in that filtered list, matching the creation order in
	/// OnCreateDisplay1Bottom.
	/// </summary>
	private void OnRefreshDisplay1Items(int bottomNum)
	{
		Transform transform = m_trnfBg.Find("Displays/Display1/DisplayBottom" + bottomNum + "/Scroll View/Viewport/Content");
		List<MagicPowderExchangeProduct> list = Config.instance.MagicPowderExchangeProductList.FindAll((MagicPowderExchangeProduct a) => a.Division == bottomNum + 1);
		for (int i = 0; i < transform.childCount; i++)
		{
			// A product costing more powder than the character holds gets its button disabled and
			// the overlay image shown. Equal cost still allows a purchase.
			if (list[i].Price > m_character.MagicPowder)
			{
				transform.Find("item" + list[i].ProductId + "/ButtonGetItem/Image").gameObject.SetActive(true);
				transform.Find("item" + list[i].ProductId + "/ButtonGetItem").GetComponent<Button>().interactable = false;
			}
			else
			{
				transform.Find("item" + list[i].ProductId + "/ButtonGetItem/Image").gameObject.SetActive(false);
				transform.Find("item" + list[i].ProductId + "/ButtonGetItem").GetComponent<Button>().interactable = true;
			}
			transform.Find("item" + list[i].ProductId + "/ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_055"], list[i].LimitCount - list[i].ExchangedCount);
		}
	}

	/// <summary>
	/// Writes the currency totals on page 0. The powder total is written only once Display1 exists,
	/// because page 1 is created lazily.
	/// </summary>
	private void InitUserProperty()
	{
		m_trnfBg.Find("Displays/Display0/ImageBackground/ImageGold/Text").GetComponent<Text>().text = m_character.Gold.ToString("#,##0");
		m_trnfBg.Find("Displays/Display0/ImageBackground/ImageOwnGold/Text").GetComponent<Text>().text = m_character.OwnGold.ToString("#,##0");
		m_trnfBg.Find("Displays/Display0/ImageBackground/ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
		m_trnfBg.Find("Displays/Display0/ImageBackground/ImageOwnDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("#,##0");
		if (m_trnfBg.Find("Displays/Display1") != null)
		{
			m_trnfBg.Find("Displays/Display1/ImageMagicPowder/Text").GetComponent<Text>().text = m_character.MagicPowder.ToString("#,##0");
		}
	}

	private void OnBuyExchangeItem()
	{
		// A row named "item1203" yields product id 1203. int.Parse throws if the row name carries
		// anything other than digits after removing "item".
		int productId = int.Parse(m_selectedToggle.name.Replace("item", string.Empty));
		DailyExchangeProduct product = Config.instance.DailyExchangeProductList.Find((DailyExchangeProduct a) => a.ProductId == productId);
		DailyExchangeProductTarget prodTarget = product.DailyExchangeProductTargetList.Find((DailyExchangeProductTarget a) => a.Tradition == m_character.Tradition);
		// num becomes the limit including the VIP bonus, for example limit 5 plus a bonus of 3
		// gives 8. A purchase is refused once ExchangedCount equals it.
		int num = 0;
		if (product.SourceMoneyType == 1)
		{
			if (Config.instance.SelectedPlayCharacter.VIPLevel != 0)
			{
				num = product.LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeDiaCount;
			}
			else
			{
				num = product.LimitCount;
			}
			// Funds are checked before the limit, so a player short of currency sees the shortage
			// toast even when the limit is also reached.
			if (product.SourceMoneyAmount > Config.instance.SelectedPlayCharacter.Dia)
			{
				_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_037"], Config.instance.Dic["A26_NAME_006"]), 0, ToastPosition.Center);
				return;
			}
			if (num == product.ExchangedCount)
			{
				_gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_038"], 0, ToastPosition.Center);
				return;
			}
		}
		else if (product.SourceMoneyType == 2)
		{
			if (Config.instance.SelectedPlayCharacter.VIPLevel != 0)
			{
				num = product.LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeOwnDiaCount;
			}
			else
			{
				num = product.LimitCount;
			}
			if (product.SourceMoneyAmount > Config.instance.SelectedPlayCharacter.OwnDia)
			{
				_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_037"], Config.instance.Dic["A26_NAME_005"]), 0, ToastPosition.Center);
				return;
			}
			if (num == product.ExchangedCount)
			{
				_gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_038"], 0, ToastPosition.Center);
				return;
			}
		}
		else if (product.SourceMoneyType == 3)
		{
			if (Config.instance.SelectedPlayCharacter.VIPLevel != 0)
			{
				num = product.LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeOwnGoldCount;
			}
			else
			{
				num = product.LimitCount;
			}
			if (product.SourceMoneyAmount > m_character.OwnGold)
			{
				_gameUI.DisplayToastMessage(string.Format(Config.instance.Dic["A21_TXT_037"], Config.instance.Dic["A26_NAME_002"]), 0, ToastPosition.Center);
				return;
			}
			if (num == product.ExchangedCount)
			{
				_gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_038"], 0, ToastPosition.Center);
				return;
			}
		}
		// Products with a money type outside 1 to 3 skip both checks and are sent directly.
		_gameUI.SendDailyExchangeProductBuy(productId);
	}

	/// <summary>
	/// Only the purchase limit is checked here. Price is enforced in the UI, where rows the player
	/// cannot afford have a non-interactable button.
	/// </summary>
	private void OnBuyExchangeMagicPowderItem(Transform trnfItem)
	{
		int productId = int.Parse(trnfItem.name.Replace("item", string.Empty));
		MagicPowderExchangeProduct magicPowderExchangeProduct = Config.instance.MagicPowderExchangeProductList.Find((MagicPowderExchangeProduct a) => a.ProductId == productId);
		if (magicPowderExchangeProduct.LimitCount == magicPowderExchangeProduct.ExchangedCount)
		{
			_gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_056"], 0, ToastPosition.Center);
		}
		else
		{
			_gameUI.SendMagicPowderExchangeProductBuy(productId);
		}
	}

	/// <summary>
	/// Zeroes every product's ExchangedCount in the shared Config list, so every page reading the
	/// list shows full limits afterwards.
	/// </summary>
	public void ResetDailyExchangedCount()
	{
		for (int i = 0; i < Config.instance.DailyExchangeProductList.Count; i++)
		{
			Config.instance.DailyExchangeProductList[i].SetExchangedCount(0);
		}
	}

	public void ResetMagicPowderExchangedCount()
	{
		for (int i = 0; i < Config.instance.MagicPowderExchangeProductList.Count; i++)
		{
			Config.instance.MagicPowderExchangeProductList[i].SetExchangedCount(0);
		}
	}

	/// <summary>
	/// Recomputes every page-0 remaining-count label from Config.instance.DailyExchangeProductList,
	/// using the same limit-plus-VIP-minus-exchanged rule, and reads nothing from productList. Rows
	/// must already exist, since Find is called on each item path.
	/// </summary>
	public void UpdateDailyExchangeProductBuyList(CommandBody.DailyExchangeProductBuyCountListResponseBody productList)
	{
		Transform trnfExchangeMenu = m_trnfBg.Find("Displays/Display0/ImageBackground/ImageExchangeMenu");
		for (int i = 0; i < Config.instance.DailyExchangeProductList.Count; i++)
		{
			if (Config.instance.DailyExchangeProductList[i].SourceMoneyType == 1)
			{
				if (Config.instance.SelectedPlayCharacter.VIPLevel == 0)
				{
					trnfExchangeMenu.Find("item" + Config.instance.DailyExchangeProductList[i].ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], Config.instance.DailyExchangeProductList[i].LimitCount - Config.instance.DailyExchangeProductList[i].ExchangedCount);
				}
				else
				{
					trnfExchangeMenu.Find("item" + Config.instance.DailyExchangeProductList[i].ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], Config.instance.DailyExchangeProductList[i].LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeDiaCount - Config.instance.DailyExchangeProductList[i].ExchangedCount);
				}
			}
			else if (Config.instance.DailyExchangeProductList[i].SourceMoneyType == 2)
			{
				if (Config.instance.SelectedPlayCharacter.VIPLevel == 0)
				{
					trnfExchangeMenu.Find("item" + Config.instance.DailyExchangeProductList[i].ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], Config.instance.DailyExchangeProductList[i].LimitCount - Config.instance.DailyExchangeProductList[i].ExchangedCount);
				}
				else
				{
					trnfExchangeMenu.Find("item" + Config.instance.DailyExchangeProductList[i].ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], Config.instance.DailyExchangeProductList[i].LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeOwnDiaCount - Config.instance.DailyExchangeProductList[i].ExchangedCount);
				}
			}
			else if (Config.instance.DailyExchangeProductList[i].SourceMoneyType == 3)
			{
				if (Config.instance.SelectedPlayCharacter.VIPLevel == 0)
				{
					trnfExchangeMenu.Find("item" + Config.instance.DailyExchangeProductList[i].ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], Config.instance.DailyExchangeProductList[i].LimitCount - Config.instance.DailyExchangeProductList[i].ExchangedCount);
				}
				else
				{
					trnfExchangeMenu.Find("item" + Config.instance.DailyExchangeProductList[i].ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], Config.instance.DailyExchangeProductList[i].LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeOwnGoldCount - Config.instance.DailyExchangeProductList[i].ExchangedCount);
				}
			}
		}
	}

	public void UpdateDailyExchangeProductBuy(int productId, string date)
	{
		Transform trnfExchangeMenu = m_trnfBg.Find("Displays/Display0/ImageBackground/ImageExchangeMenu");
		DailyExchangeProduct dailyExchangeProduct = Config.instance.DailyExchangeProductList.Find((DailyExchangeProduct a) => a.ProductId == productId);
		// DateTime.Parse throws on text it cannot read, before any count or label is touched.
		DateTime dateTime = DateTime.Parse(date);
		// A date different from the last seen one zeroes all page-0 counts and redraws every row
		// before the bought product's own label is written below.
		if (dateTime != exchangedTime)
		{
			ResetDailyExchangedCount();
			exchangedTime = dateTime;
			OnRefreshDisplay0Items();
		}
		if (dailyExchangeProduct.SourceMoneyType == 1)
		{
			if (Config.instance.SelectedPlayCharacter.VIPLevel == 0)
			{
				trnfExchangeMenu.Find("item" + dailyExchangeProduct.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], dailyExchangeProduct.LimitCount - dailyExchangeProduct.ExchangedCount);
			}
			else
			{
				trnfExchangeMenu.Find("item" + dailyExchangeProduct.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], dailyExchangeProduct.LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeDiaCount - dailyExchangeProduct.ExchangedCount);
			}
		}
		else if (dailyExchangeProduct.SourceMoneyType == 2)
		{
			if (Config.instance.SelectedPlayCharacter.VIPLevel == 0)
			{
				trnfExchangeMenu.Find("item" + dailyExchangeProduct.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], dailyExchangeProduct.LimitCount - dailyExchangeProduct.ExchangedCount);
			}
			else
			{
				trnfExchangeMenu.Find("item" + dailyExchangeProduct.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], dailyExchangeProduct.LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeOwnDiaCount - dailyExchangeProduct.ExchangedCount);
			}
		}
		else if (dailyExchangeProduct.SourceMoneyType == 3)
		{
			if (Config.instance.SelectedPlayCharacter.VIPLevel == 0)
			{
				trnfExchangeMenu.Find("item" + dailyExchangeProduct.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], dailyExchangeProduct.LimitCount - dailyExchangeProduct.ExchangedCount);
			}
			else
			{
				trnfExchangeMenu.Find("item" + dailyExchangeProduct.ProductId + "/ImageInner/TextPossible").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_032"], dailyExchangeProduct.LimitCount + Config.instance.VIPLevelList[Config.instance.SelectedPlayCharacter.VIPLevel - 1].AdditionalExchangeOwnGoldCount - dailyExchangeProduct.ExchangedCount);
			}
		}
		// Currency totals are refreshed last so the labels reflect whatever the character object
		// holds after the purchase.
		InitUserProperty();
	}

	/// <summary>
	/// Fills the remaining-count labels of tab 0 (Division 1) one row per frame. Find returns null,
	/// and this throws, for any row that does not yet exist under DisplayBottom0.
	/// </summary>
	private IEnumerator UpdateMagicPowderExchangeProductBuyListItem()
	{
		Transform trnfParent = m_trnfBg.Find("Displays/Display1/DisplayBottom0/Scroll View/Viewport/Content");
		List<MagicPowderExchangeProduct> products = Config.instance.MagicPowderExchangeProductList.FindAll((MagicPowderExchangeProduct a) => a.Division == 1);
		for (int i = 0; i < products.Count; i++)
		{
			trnfParent.Find("item" + products[i].ProductId + "/ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_055"], products[i].LimitCount - products[i].ExchangedCount);
			yield return null;
		}
	}

	public void UpdateMagicPowderExchangeProductBuy(int productId, string date)
	{
		// The tab index comes from the last digit of the selected tab's name, for example
		// "Toggle2" gives 2, so page 1 must have a selected tab before this runs.
		int nTab = int.Parse(m_selectedDisplay1Toggle.name.Replace("Toggle", string.Empty));
		Transform trnfContent = m_trnfBg.Find("Displays/Display1/DisplayBottom" + nTab + "/Scroll View/Viewport/Content");
		DateTime dateTime = DateTime.Parse(date);
		// Only the powder counts are reset here, but exchangedTime is shared, so the date stored
		// here also decides whether the next page-0 reply resets its counts.
		if (dateTime != exchangedTime)
		{
			ResetMagicPowderExchangedCount();
			exchangedTime = dateTime;
		}
		MagicPowderExchangeProduct magicPowderExchangeProduct = Config.instance.MagicPowderExchangeProductList.Find((MagicPowderExchangeProduct a) => a.ProductId == productId);
		trnfContent.Find("item" + magicPowderExchangeProduct.ProductId + "/ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_055"], magicPowderExchangeProduct.LimitCount - magicPowderExchangeProduct.ExchangedCount);
		// After the single label is written, the whole tab is refreshed so affordability and
		// counts of the other rows follow the new powder total.
		OnRefreshDisplay1Items(nTab);
		InitUserProperty();
	}

	/// <summary>
	/// Type 1 products show the gear panel and type 2 products show the item panel. Any other type
	/// gets only the popup with its close buttons wired.
	/// </summary>
	private void DisplayEquipmentInfo(MagicPowderExchangeProduct product)
	{
		DisplayPopupEquipmentInfo();
		// Close listeners are cleared and re-added on each call, because the popup instance is
		// reused across products.
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
		{
			CloseEquipmentInfo();
		});
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
		m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(delegate
		{
			CloseEquipmentInfo();
		});
		if (product.Type == 1)
		{
			Gear gear = Config.instance.GearList.Find((Gear a) => a.GearId == product.GearId);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions").gameObject.SetActive(false);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo").gameObject.SetActive(false);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(false);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem").gameObject.SetActive(true);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonValuation").gameObject.SetActive(false);
			Transform trnfUndefinedInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem");
			trnfUndefinedInfo.Find("ItemName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], gear.Name);
			Transform trnfItem = trnfUndefinedInfo.Find("Item");
			trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId);
			trnfItem.Find("ImageBelong").gameObject.SetActive(true);
			trnfItem.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], gear.Tier);
			// Gear types below 200 show the hand and weapon labels, with the text picked by
			// TwoHand. All other gear types hide those three elements.
			if (gear.GearType < 200)
			{
				trnfItem.Find("TextHand").gameObject.SetActive(true);
				trnfItem.Find("Image").gameObject.SetActive(true);
				trnfItem.Find("TextWeapon").gameObject.SetActive(true);
				if (gear.TwoHand)
				{
					trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
				}
				else
				{
					trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
				}
				trnfItem.Find("TextWeapon").GetComponent<Text>().text = gear.GearTypeName;
			}
			else
			{
				trnfItem.Find("TextHand").gameObject.SetActive(false);
				trnfItem.Find("Image").gameObject.SetActive(false);
				trnfItem.Find("TextWeapon").gameObject.SetActive(false);
			}
		}
		else if (product.Type == 2)
		{
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions").gameObject.SetActive(false);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo").gameObject.SetActive(false);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(true);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem").gameObject.SetActive(false);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv").gameObject.SetActive(false);
			// The height, the hidden sell block and the hidden buy button shape the shared item
			// panel for display only.
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo").GetComponent<LayoutElement>().preferredHeight = 520f;
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").gameObject.SetActive(false);
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/ImageSplit3").gameObject.SetActive(false);
			Transform trnfItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");
			Item item = Config.instance.ItemList.Find((Item a) => a.ItemId == product.ItemId);
			trnfItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
			trnfItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
			// The frame sprite name uses the item's Grade padded to two digits, for example grade
			// 3 loads "grd_03".
			trnfItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find((Item a) => a.ItemId == item.ItemId).Grade.ToString("D2"));
			if (product.ItemCount > 0)
			{
				trnfItemInfo.Find("Item/TextCount").gameObject.SetActive(true);
				trnfItemInfo.Find("Item/TextCount").GetComponent<Text>().text = product.ItemCount.ToString();
			}
			else
			{
				trnfItemInfo.Find("Item/TextCount").gameObject.SetActive(false);
			}
			trnfItemInfo.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
			trnfItemInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
			trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_028"], item.CsRequiredHeroLevel);
			trnfItemInfo.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = "1";
			// When the required level is set and above the character's TotalLevel, both level
			// texts are wrapped with the "FF0000" color through the A03_TXT_211 format. With no
			// requirement, the plain texts are used.
			if (item.CsRequiredHeroLevel.HasValue && m_character.TotalLevel < item.CsRequiredHeroLevel)
			{
				string sColor = "FF0000";
				trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, Config.instance.Dic["A03_TXT_186"]);
				trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, string.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel));
			}
			else
			{
				trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
				trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel);
			}
			m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/TextDescription").GetComponent<Text>().text = item.Description;
			trnfItemInfo.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;
			trnfItemInfo.Find("SellDiv").gameObject.SetActive(false);
			trnfItemInfo.Find("Item/ImageBelong").gameObject.SetActive(true);
		}
	}

	private void CloseEquipmentInfo()
	{
		m_trnfEqmtInfo.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the switch-on event updates the selection, so a row being switched off by the group
	/// leaves the newly selected row in place.
	/// </summary>
	public void OnDisplay0ToggleValueChange(Toggle toggle)
	{
		if (toggle.isOn)
		{
			m_selectedToggle = toggle;
		}
	}

	/// <summary>
	/// The page number is the last character of the toggle name: "Toggle1" selects page 1. Two
	/// pages are handled; the selected one is shown or created, the other is hidden if it exists.
	/// </summary>
	public void OnShopLeftToggleValueChange(Toggle toggle)
	{
		int nDisplay = 0;
		Text txtLabel = toggle.transform.Find("Label").GetComponent<Text>();
		nDisplay = int.Parse(toggle.name.Substring(toggle.name.Length - 1));
		if (toggle.isOn)
		{
			// Font size, maximum resize size and color mark the active category; the off branch
			// below restores size 30 and the other color.
			txtLabel.fontSize = 32;
			txtLabel.resizeTextMaxSize = 32;
			txtLabel.color = new Color32(109, 60, 30, byte.MaxValue);
			for (int i = 0; i < 2; i++)
			{
				if (i == nDisplay)
				{
					if (m_trnfBg.Find("Displays/Display" + i) != null)
					{
						m_trnfBg.Find("Displays/Display" + i).gameObject.SetActive(true);
					}
					else
					{
						OnCreateDisplay(i);
					}
					// Replaces the toggle's EventTrigger entries, so repeated selections leave one
					// click-sound entry, not several.
					InsertSoundEvent(toggle.GetComponent<Transform>(), 1);
				}
				else if (m_trnfBg.Find("Displays/Display" + i) != null)
				{
					m_trnfBg.Find("Displays/Display" + i).gameObject.SetActive(false);
				}
			}
			switch (nDisplay)
			{
			case 0:
				break;
			case 1:
				// Page 1 also builds tab 0's rows. If OnCreateDisplay already started that build,
				// the childCount guard in OnCreateDisplay1Bottom prevents duplicate rows.
				StartCoroutine(OnCreateDisplay1Bottom(0));
				break;
			}
		}
		else
		{
			txtLabel.fontSize = 30;
			txtLabel.resizeTextMaxSize = 30;
			txtLabel.color = new Color32(219, 167, 113, byte.MaxValue);
		}
	}

	/// <summary>
	/// Shows only the chosen DisplayBottom and starts its row build, which returns early once the
	/// tab already has rows. The switch-off event does nothing.
	/// </summary>
	public void OnDisplay1ToggleValueChange(Toggle toggle)
	{
		int nTab = 0;
		Text txtLabel = toggle.transform.Find("Label").GetComponent<Text>();
		nTab = int.Parse(toggle.name.Substring(toggle.name.Length - 1));
		if (toggle.isOn)
		{
			for (int i = 0; i < 4; i++)
			{
				if (i == nTab)
				{
					m_trnfBg.Find("Displays/Display1/DisplayBottom" + i).gameObject.SetActive(true);
					StartCoroutine(OnCreateDisplay1Bottom(i));
					m_selectedDisplay1Toggle = toggle;
				}
				else
				{
					m_trnfBg.Find("Displays/Display1/DisplayBottom" + i).gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the listeners of one powder row: the right slot opens the info popup and plays a
	/// sound, and the get button tries the purchase and plays a sound. The captured transform lets
	/// the purchase parse the id from the row name.
	/// </summary>
	private IEnumerator AddItemButtonAction(MagicPowderExchangeProduct product, Transform attr)
	{
		Transform transformChild = attr;
		transformChild.Find("ImageRightSlot").GetComponent<Button>().onClick.RemoveAllListeners();
		transformChild.Find("ImageRightSlot").GetComponent<Button>().onClick.AddListener(delegate
		{
			DisplayEquipmentInfo(product);
		});
		transformChild.Find("ImageRightSlot").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnPlaySound("BTN");
		});
		transformChild.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
		transformChild.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnBuyExchangeMagicPowderItem(transformChild);
		});
		transformChild.Find("ButtonGetItem").GetComponent<Button>().onClick.AddListener(delegate
		{
			OnPlaySound("BTN");
		});
		yield return null;
	}

	/// <summary>
	/// Creates tab rows once, one row per frame through the nested AddItemButtonAction. The first
	/// row is parented before the first yield, so a second start sees childCount above zero and
	/// adds nothing.
	/// </summary>
	private IEnumerator OnCreateDisplay1Bottom(int bottomNum)
	{
		Transform trnfBottom = m_trnfBg.Find("Displays/Display1/DisplayBottom" + bottomNum + "/Scroll View/Viewport/Content");
		// Tab n lists products whose Division is n+1, so tab 0 shows Division 1.
		List<MagicPowderExchangeProduct> products = Config.instance.MagicPowderExchangeProductList.FindAll((MagicPowderExchangeProduct a) => a.Division == bottomNum + 1);
		if (trnfBottom.childCount == 0)
		{
			for (int i = 0; i < products.Count; i++)
			{
				Transform attr = ((GameObject)UnityEngine.Object.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "DailyExchange_ItemChangeMagicPowder"))).transform;
				attr.name = "item" + products[i].ProductId;
				attr.SetParent(trnfBottom);
				attr.Find("ButtonGetItem").GetComponent<Button>().onClick.RemoveAllListeners();
				attr.Find("ImageRightSlot").GetComponent<Button>().GetComponent<Button>().onClick.RemoveAllListeners();
				attr.Find("ButtonGetItem/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_060"];
				RectTransform rctTrnf = attr.GetComponent<RectTransform>();
				rctTrnf.anchoredPosition3D = Vector3.zero;
				rctTrnf.localScale = new Vector3(1f, 1f, 1f);
				if (products[i].Type == 1)
				{
					trnfBottom.Find("item" + products[i].ProductId + "/ImageRightSlot/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + products[i].GearId);
					trnfBottom.Find("item" + products[i].ProductId + "/ImageRightSlot/ImageItemDis").gameObject.SetActive(true);
				}
				else if (products[i].Type == 2)
				{
					trnfBottom.Find("item" + products[i].ProductId + "/ImageRightSlot/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + products[i].ItemId);
					// The item lookup runs immediately inside this iteration, so it reads the
					// current products[i]. If no Item matches the ItemId, Find returns null and
					// reading Grade throws.
					trnfBottom.Find("item" + products[i].ProductId + "/ImageRightSlot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + Config.instance.ItemList.Find((Item a) => a.ItemId == products[i].ItemId).Grade.ToString("D2"));
					trnfBottom.Find("item" + products[i].ProductId + "/ImageRightSlot/ImageItemDis").gameObject.SetActive(false);
					// The count label is shown only when ItemCount is positive and is otherwise
					// left in its prefab state.
					if (products[i].ItemCount > 0)
					{
						trnfBottom.Find("item" + products[i].ProductId + "/ImageRightSlot/TextCount").gameObject.SetActive(true);
						trnfBottom.Find("item" + products[i].ProductId + "/ImageRightSlot/TextCount").GetComponent<Text>().text = products[i].ItemCount.ToString();
					}
				}
				trnfBottom.Find("item" + products[i].ProductId + "/ImageLeftSlot/TextName").GetComponent<Text>().text = Config.instance.Dic["A21_TXT_035"];
				trnfBottom.Find("item" + products[i].ProductId + "/ImageLeftSlot/TextName/Text").GetComponent<Text>().text = products[i].Price.ToString("#,##0");
				if (products[i].Price > m_character.MagicPowder)
				{
					trnfBottom.Find("item" + products[i].ProductId + "/ButtonGetItem/Image").gameObject.SetActive(true);
					trnfBottom.Find("item" + products[i].ProductId + "/ButtonGetItem").GetComponent<Button>().interactable = false;
				}
				else
				{
					trnfBottom.Find("item" + products[i].ProductId + "/ButtonGetItem/Image").gameObject.SetActive(false);
					trnfBottom.Find("item" + products[i].ProductId + "/ButtonGetItem").GetComponent<Button>().interactable = true;
				}
				trnfBottom.Find("item" + products[i].ProductId + "/ButtonGetItem/ImagePossibleCnt/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A21_TXT_055"], products[i].LimitCount - products[i].ExchangedCount);
				// Yielding the nested iterator makes Unity run it as a sub-coroutine before the
				// next row, spreading row creation across frames.
				yield return AddItemButtonAction(products[i], attr);
			}
		}
	}

	/// <summary>
	/// Needs an EventTrigger on the transform. Existing triggers are cleared, so this click sound
	/// becomes its only entry; type 1 plays "BTN", type 2 plays "CHK", and any other type leaves an
	/// entry with no listener.
	/// </summary>
	private void InsertSoundEvent(Transform trnf, int nType)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.callback.RemoveAllListeners();
		entry.eventID = EventTriggerType.PointerClick;
		switch (nType)
		{
		case 1:
			entry.callback.AddListener(PlayButtonSound);
			break;
		case 2:
			entry.callback.AddListener(PlayToggleSound);
			break;
		}
		trnf.GetComponent<EventTrigger>().triggers.Clear();
		trnf.GetComponent<EventTrigger>().triggers.Add(entry);
	}

	private void PlayButtonSound(BaseEventData data)
	{
		this.PlaySound("BTN");
	}

	private void PlayToggleSound(BaseEventData data)
	{
		this.PlaySound("CHK");
	}

	/// <summary>
	/// Used as a second onClick listener next to buy and info actions; it shares the requirement
	/// that PlaySound has a subscriber.
	/// </summary>
	public void OnPlaySound(string sSnd)
	{
		this.PlaySound(sSnd);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Setting isOn runs OnShopLeftToggleValueChange through the listener, creating the page if
	/// needed. The number must match an existing Toggle child.
	/// </summary>
	public void DisplayMenuPage(int num)
	{
		m_trnfBg.Find("Toggles/Toggle" + num).GetComponent<Toggle>().isOn = true;
	}
}
