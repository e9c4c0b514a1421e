/*
 * Shows a character's inventory and warehouse side by side as paged slot grids, and moves items
 * and gold between them. Awake finds or loads the UI parts, restores the auto-insert setting and
 * starts coroutines that build the first pages a few slots per frame. Later pages are built when
 * the scroll snaps reach them. A slot click opens a detail popup, moves the item at once in
 * auto-insert mode, or opens a slot-extension popup. Moves go out through GameUI send calls, and
 * outside code calls the public Update…Slot methods to redraw cells and unblock clicks. Update
 * refreshes the extension popup every frame and, once a second, marks the next locked slot when
 * its timed extension costs nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class PopupWarehouseControl : MonoBehaviour
{
    /// <summary>
    /// Found by name in Awake. Every warehouse request, gold transfer and toast of this popup goes
    /// through it, so a scene without a GameUI object makes Awake fail at once.
    /// </summary>
    private GameUI _gameUI;
    private Transform m_trnfBg;
    private Transform m_trnfGdmBg;// GoldManagementPopup
	private Transform m_trnfGdInput; // GoldInputPopup
	private Transform m_trnfEqmtInfo;
    private Transform m_trnfExtSlot;
    private Transform m_trnfToast;
    /// <summary>
    /// Option row prefab loaded once in Awake. MakeTextOptRare clones it for every comparison and
    /// extra-option line of the gear detail popup.
    /// </summary>
    private Transform m_trnfOptPref;
    /// <summary>
    /// One flag per inventory page: five pages of 20 slots, 100 slots in all. A flag is set just
    /// before that page's slots are created, so the coroutine and SetInventoryPage never build the
    /// same page twice.
    /// </summary>
    private bool[] m_arrInventoryPage = new bool[5];
	/// <summary>
	/// Same flags for the five warehouse pages of 24 slots, 120 slots in all.
	/// </summary>
	private bool[] m_arrWarehousePage = new bool[5];

    //Character Extend popup
    private PopupCharacterPopupControl m_popCharcPopupCtrl;

	/// <summary>
	/// Slot prefab for both grids. Cells are named InvenItemNNN or WarehouseItemNNN with a
	/// three-digit number, and ClickInventorySlot and the update methods find cells by that exact
	/// name.
	/// </summary>
	private Transform m_trnfInvenPref;
	private ScrollSnap m_InventoryScrollSnap;
	private ScrollSnap m_WarehouseScrollSnap;
	/// <summary>
	/// Last non-empty slot that was clicked. The put, stepper and item display methods all read it,
	/// so they assume a click on a filled slot came first.
	/// </summary>
	private InventorySlot SelectedInventorySlot;
	/// <summary>
	/// Page index last reported by the inventory scroll snap. It starts at 0, matching the page
	/// built first.
	/// </summary>
	private int m_nInvntoryPage;
	private int m_nWarehousePage;
	/// <summary>
	/// When true, a click on a filled slot moves the whole stack to the other side without opening
	/// the detail popup. Awake loads it from the UserWarehouseAuto preference and OnDestroy writes
	/// it back.
	/// </summary>
	private bool m_bAutoInsert;
	/// <summary>
	/// True from the moment the coroutine starts inventory page 1 until page 2 is finished.
	/// OnArrangeInventory ignores presses while it is set.
	/// </summary>
	private bool m_isInvenCreating;
    /// <summary>
    /// Raised on entry to StartSetWarehousePage and lowered at the end of that call.
    /// OnArrangeWarehouse ignores presses while it is set.
    /// </summary>
    private bool m_isWarehouseCreating;
    /// <summary>
    /// Set after a move request has been sent. ClickInventorySlot ignores every click until
    /// UpdateInventorySlot or UpdateErrorSlot clears it, so one move is in flight at a time.
    /// </summary>
    private bool m_bIsMoveItem;
    /// <summary>
    /// Digits typed on the gold keypad. It holds at most nine digits and "0" stands for nothing
    /// typed; the store and withdraw handlers parse it.
    /// </summary>
    private string m_sInputGoldValues;
	/// <summary>
	/// Quantity sent with an item move. A click sets it to the full stack, DisplayHeroItem resets
	/// it to 1 when the detail popup opens, and the stepper buttons raise or lower it.
	/// </summary>
	private int m_nItemCount;

	/// <summary>
	/// Raised by OnArrangeInventory, always with the value 2.
	/// </summary>
	public delegate void ArrangeInventoryDelegate(int nDv);
	public event ArrangeInventoryDelegate ArrangeInventory;
	/// <summary>
	/// Raised by OnExtendWarehouseSlots with the slot number chosen in the warehouse extension
	/// popup.
	/// </summary>
	public delegate void ExtendSlotsDelegate(int nCnt);
	public event ExtendSlotsDelegate ExtendSlots;
	/// <summary>
	/// Raised by OnExtendInvenSlots with 1 and the slot number reported by the character popup.
	/// </summary>
	public delegate void ExtendInvenSlotsDelegate(int nDv, int nCnt);
	public event ExtendInvenSlotsDelegate ExtendInvenSlots;
	/// <summary>
	/// Raised through OnPlaySound for every click, put and close sound of this popup.
	/// </summary>
	public delegate void PlaySoundDelegate(string sSnd);
	public event PlaySoundDelegate PlaySound;

	public Character m_character;

    /// <summary>
    /// Time of the last marker check. Update runs both slot checks once more than a second has
    /// passed since then.
    /// </summary>
    private float m_fTime;
    /// <summary>
    /// Number of warehouse slots the open extension popup would add. It is only written into the
    /// popup's label.
    /// </summary>
    private int m_nExtCnt;
    /// <summary>
    /// Target slot of the open warehouse extension popup. DisplayExtendsReq reads it to add the
    /// cost of slots beyond the next one.
    /// </summary>
    private int m_nSlotNo;

    /// <summary>
    /// True while the warehouse extension popup is open, so Update recomputes its time and cost
    /// every frame.
    /// </summary>
    private bool bTimer;

	/// <summary>
	/// Finds the popup's parts, loads the two prefabs, restores auto-insert and starts building the
	/// grids. AutoInsertOn and AutoInsertOff touch children of m_trnfBg, so the Find calls must run
	/// first. Lookups of the optional popups may come back null; those popups are then created on
	/// first use by the OnCreate methods.
	/// </summary>
	private void Awake ()
    {
        _gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
		m_trnfBg = transform.Find("PopupBackground");
		m_trnfGdmBg = transform.Find("PopupGoldManagement");
		m_trnfGdInput = transform.Find("PopupGoldInput");
		m_trnfEqmtInfo = transform.Find("PopupEquipmentInfo");
        m_trnfExtSlot = transform.Find("PopupExtendSlot");
        m_trnfToast = transform.Find("DisplayToast");

        // Both prefabs are loaded once here and cloned for every option row and every slot cell.
        m_trnfOptPref = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;
        m_trnfInvenPref = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem").transform;

		m_character = Config.instance.SelectedPlayCharacter;

		// On first run there is no stored preference, so auto-insert starts switched on.
		if (!PlayerPrefs.HasKey ("UserWarehouseAuto")) {
			PlayerPrefs.SetInt ("UserWarehouseAuto", 1);
		}
		if (PlayerPrefs.GetInt ("UserWarehouseAuto") == 1) {
			AutoInsertOn ();
		} else {
			AutoInsertOff ();
		}

		// Each coroutine runs synchronously up to its first yield, after the fifth or sixth slot,
		// before Awake goes on. Page 0 then chains to the next pages over later frames.
		StartCoroutine(StartSetInventoryPage (0));
		StartCoroutine(StartSetWarehousePage (0));

		m_InventoryScrollSnap = m_trnfBg.Find ("ImageInventory").GetComponent<ScrollSnap> ();
		m_InventoryScrollSnap.onPageChange += OnInventoryPageChange;
		// m_nInvntoryPage is still 0 here, so the first page toggle is selected to match the grid.
		m_trnfBg.Find ("Inventory/Pages/Toggle" + m_nInvntoryPage).GetComponent<Toggle> ().isOn = true;

        m_WarehouseScrollSnap = m_trnfBg.Find("ImageWarehouse").GetComponent<ScrollSnap>();
        m_WarehouseScrollSnap.onPageChange += OnWarehousePageChange;
        m_trnfBg.Find("Warehouse/Pages/Toggle" + m_nWarehousePage).GetComponent<Toggle>().isOn = true;

        // Fills the gold and diamond totals of both sides before any move has happened.
        DisplayInventoryItemList();
        DisplayWarehouseItemList();

		InitString ();
	}

    /// <summary>
    /// Two timed paths. The warehouse extension popup is refreshed every frame while bTimer is set,
    /// and the slot markers are checked at most once a second. m_fTime starts at 0, so the first
    /// check runs on the first frame whose time is past one second.
    /// </summary>
    private void Update()
    {
        if (bTimer)
        {
            DisplayExtendsReq();        
        }
        // Example: with m_fTime at 10.0 the checks run on the first frame after 11.0, and m_fTime
        // becomes that frame's time.
        if (m_fTime + 1f < Time.time)
        {
            CheckFreeWarehouseExtendSlot();
            CheckFreeInventoryExtendSlot();
            m_fTime = Time.time;
        }
    }

    /// <summary>
    /// Works out whether the next locked inventory slot can already be extended for no diamonds,
    /// and puts a NoticeMark on that slot when it can. It returns at once when the slot count has
    /// reached the configured maximum, since there is no next slot.
    /// </summary>
    private void CheckFreeInventoryExtendSlot()
    {
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount == Config.instance.GameConfig.InventorySlotMaxCount)
            return;


        // Seconds counted toward the extension: the stored login duration plus the real time
        // elapsed since the character's stored timestamp.
        int nPassedTime = (int)(Config.instance.SelectedPlayCharacter.InventoryExtendLoginDuration + (Time.realtimeSinceStartup - Config.instance.SelectedPlayCharacter.RealtimeSinceStartup));
		int nDuration = 0;
		int nTime = 0;
		int nReqDia = 0;
		int nHour = 0;
		int nMinute = 0;
		int nSecond = 0;
		int nDiaSecond = 0;
		int nLeftSeconds = 0;

        // Recipe whose slot number equals the current count, that is the first locked slot.
        InventorySlotExtendRecipe cobjInvenSlotExtRecipe = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount);
        // At 50 slots the recipe's time and cost are used as they stand. Past that, the slot's own
        // share is the difference from the previous slot's recipe.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount == 50)
        {
			nTime = cobjInvenSlotExtRecipe.RequiredTime;
			nReqDia = cobjInvenSlotExtRecipe.UnOwnDia;
		}
		else
		{
            InventorySlotExtendRecipe cobjBeforeInvenSlotExtRecipe = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount - 1);

            nTime = cobjInvenSlotExtRecipe.RequiredTime - cobjBeforeInvenSlotExtRecipe.RequiredTime;
			nReqDia = cobjInvenSlotExtRecipe.UnOwnDia - cobjBeforeInvenSlotExtRecipe.UnOwnDia;
		}

		// Integer maths giving the seconds bought by five diamonds. Example: 3600 seconds and 12
		// diamonds give 3600 / 12 * 5 = 1500.
		nDiaSecond = nTime / nReqDia * 5;
		nLeftSeconds = nTime - nPassedTime;

		if (nLeftSeconds > 0)
		{
			nHour = nLeftSeconds / 3600;
			nMinute = (nLeftSeconds % 3600);
			nSecond = nMinute / 60;
			nMinute = nMinute % 60;
			// Rounds the remaining time up to whole five-diamond blocks. With 2600 seconds left
			// and 1500 per block, Ceil(1.73) = 2 gives a cost of 10. The cost only reaches 0 once
			// no time is left.
			nDuration = (int)Mathf.Ceil(((nLeftSeconds * 1f) / nDiaSecond)) * 5;
		}
		else
			nDuration = 0;

		// The locked slot lives on page count / 20 and is named with the count padded to three
		// digits: 50 slots gives Grid2 and InvenItem050. A page not built yet has no such child,
		// and nothing changes.
		Transform grid = m_trnfBg.Find ("ImageInventory/List/Grid" + Config.instance.SelectedPlayCharacter.InventorySlotCount / 20);
		if (grid != null) {
			Transform item = grid.Find ("InvenItem" + Config.instance.SelectedPlayCharacter.InventorySlotCount.ToString("000"));
			if (item != null) {
				Transform equipment = item.Find ("ImageEquipment");
				// The marker is added only while ImageEquipment has no child and removed again
				// when a cost reappears, so the once-a-second checks leave at most one marker on
				// the slot.
				if (nDuration == 0) {
					if (equipment.childCount == 0) {
						// expand
						Transform noticeMark = Config.instance.LoadBundleAsset<GameObject> ("gui_popupcharacter", "NoticeMark").transform;
						// After parenting, the clone is reset to zero position, unit scale and no
						// rotation so it sits centred on the slot image whatever the grid's
						// transform is.
						Transform cell = (Instantiate (noticeMark.transform, equipment.position, Quaternion.identity)) as Transform;
						RectTransform rectCell = cell.GetComponent<RectTransform> ();
						rectCell.SetParent (equipment);
						rectCell.anchoredPosition3D = new Vector3 (0, 0, 0);
						rectCell.localScale = new Vector3 (1f, 1f, 1f);
						rectCell.localEulerAngles = new Vector3 (0, 0, 0);
					}
				} else {
					if (equipment.childCount > 0) {
						// Removes the marker when the extension is no longer free.
						Destroy (equipment.GetChild (0).gameObject);
					}
				}
			}
		}
    }

    /// <summary>
    /// Warehouse twin of the inventory check. The arithmetic is the same with the warehouse recipes
    /// and timestamps, 60 slots as the case that uses the recipe unchanged, and pages of 24 slots.
    /// </summary>
    private void CheckFreeWarehouseExtendSlot()
    {
        if (Config.instance.SelectedPlayCharacter.WarehouseSlotCount == Config.instance.GameConfig.WarehouseSlotMaxCount)
            return;


        // Unlike the inventory check, the timestamps are read from m_character.
        int nPassedTime = (int)(m_character.WarehouseExtendLoginDuration + (Time.realtimeSinceStartup - m_character.WarehouseRealtimeSinceStartup));
		int nDuration = 0;
		int nTime = 0;
		int nReqDia = 0;
		int nHour = 0;
		int nMinute = 0;
		int nSecond = 0;
		int nDiaSecond = 0;
		int nLeftSeconds = 0;

        WarehouseSlotExtendRecipe WarExtsRecipe = Config.instance.WarehouseSlotExtendRecipeList.Find(a => a.SlotNo == m_character.WarehouseSlotCount);
        if (m_character.WarehouseSlotCount == 60)
        {
			nTime = WarExtsRecipe.RequiredTime;
			nReqDia = WarExtsRecipe.UnOwnDia;
		}
		else
		{
            WarehouseSlotExtendRecipe BeforeWarExtsRecipe = Config.instance.WarehouseSlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.WarehouseSlotCount - 1);

            nTime = WarExtsRecipe.RequiredTime - BeforeWarExtsRecipe.RequiredTime;
			nReqDia = WarExtsRecipe.UnOwnDia - BeforeWarExtsRecipe.UnOwnDia;
		}

		// Same truncating integer rule as the inventory check: seconds per five diamonds.
		nDiaSecond = nTime / nReqDia * 5;
		nLeftSeconds = nTime - nPassedTime;

		if (nLeftSeconds > 0)
		{
			nHour = nLeftSeconds / 3600;
			nMinute = (nLeftSeconds % 3600);
			nSecond = nMinute / 60;
			nMinute = nMinute % 60;
			nDuration = (int)Mathf.Ceil(((nLeftSeconds * 1f) / nDiaSecond)) * 5;
		}
		else
			nDuration = 0;


		// Example: 60 slots gives Grid2 (60 / 24) and WarehouseItem060.
		Transform grid = m_trnfBg.Find ("ImageWarehouse/List/Grid" + Config.instance.SelectedPlayCharacter.WarehouseSlotCount / 24);
		if (grid != null) {
			Transform item = grid.Find ("WarehouseItem" + Config.instance.SelectedPlayCharacter.WarehouseSlotCount.ToString("000"));
			if (item != null) {
				Transform equipment = item.Find ("ImageEquipment");
				// Same rule as the inventory check: add the marker once when the cost is zero,
				// remove it when a cost returns.
				if (nDuration == 0) {
					if (equipment.childCount == 0) {
						// expand
						Transform noticeMark = Config.instance.LoadBundleAsset<GameObject> ("gui_popupcharacter", "NoticeMark").transform;
						Transform cell = (Instantiate (noticeMark.transform, equipment.position, Quaternion.identity)) as Transform;
						RectTransform rectCell = cell.GetComponent<RectTransform> ();
						rectCell.SetParent (equipment);
						rectCell.anchoredPosition3D = new Vector3 (0, 0, 0);
						rectCell.localScale = new Vector3 (1f, 1f, 1f);
						rectCell.localEulerAngles = new Vector3 (0, 0, 0);
					}
				} else {
					if (equipment.childCount > 0) {
						Destroy (equipment.GetChild (0).gameObject);
					}
				}
			}
		}
    }

	/// <summary>
	/// Fills the fixed labels of the main popup from the localized dictionary and resets the gold
	/// input to "0".
	/// </summary>
	void InitString()
	{
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A06_NAME_001"];
        m_trnfBg.Find("Warehouse/ButtonGoldManagement/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_001"];
		m_trnfBg.Find("Warehouse/ButtonAutoInsert/InsertOn/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_002"];
        m_trnfBg.Find("Warehouse/ButtonAutoInsert/InsertOff/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_005"];
        m_trnfBg.Find("Warehouse/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_003"];
        m_trnfBg.Find("Inventory/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_004"];

        m_sInputGoldValues = "0";
	}

    /// <summary>
    /// Unhooks the inventory page callback, tears down the character popup if one was created, and
    /// writes the auto-insert state back to the preference Awake reads.
    /// </summary>
    void OnDestroy()
    {
        m_InventoryScrollSnap.onPageChange -= OnInventoryPageChange;
        if (m_popCharcPopupCtrl != null)
        {
            Destroy(m_popCharcPopupCtrl.gameObject);
            m_popCharcPopupCtrl.ExtendSlots -= OnExtendInvenSlots;
        }
        m_popCharcPopupCtrl = null;
		// Stored as 1 or 0, the two values Awake tests for.
		if (m_bAutoInsert) {
			PlayerPrefs.SetInt ("UserWarehouseAuto", 1);
		} else {
			PlayerPrefs.SetInt ("UserWarehouseAuto", 0);
		}
	}

    /// <summary>
    /// Creates the character popup used for inventory slot extension, sets it over this popup and
    /// subscribes to its ExtendSlots and PlaySound events. ClickInventorySlot calls it the first
    /// time a locked inventory slot is clicked, and the instance is kept afterwards.
    /// </summary>
    void OnCreatePopupCharacterPopup()
    {
        GameObject popupCharacterPopup = (GameObject)Instantiate(Config.instance.LoadBundleAsset<GameObject>("popupcharacter", "PanelPopupCharacterPopup"));
        RectTransform cell = popupCharacterPopup.transform.GetComponent<RectTransform>();
        cell.name = "PanelPopupCharacterPopup";
        cell.SetParent(transform);
        cell.anchoredPosition3D = new Vector3(0, 0, 0);
        // Zero offsets put the panel's edges exactly on its anchors, with unit scale and no
        // rotation.
        cell.offsetMax = new Vector2(0, 0);
        cell.offsetMin = new Vector2(0, 0);
        cell.localScale = new Vector3(1f, 1f, 1f);
        cell.localEulerAngles = new Vector3(0, 0, 0);
        m_popCharcPopupCtrl = cell.GetComponent<PopupCharacterPopupControl>();
        m_popCharcPopupCtrl.ExtendSlots += OnExtendInvenSlots;
        m_popCharcPopupCtrl.PlaySound += OnPlaySound;
    }

	/// <summary>
	/// Creates the gold management popup on first use and wires its store and withdraw buttons.
	/// Listeners are cleared before adding, so each button runs one handler plus the click sound.
	/// </summary>
	void OnCreatePopupGoldManagementPopup () {
        m_trnfGdmBg = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_warehouse", "PopupGoldManagement"))).transform;
		RectTransform cell = m_trnfGdmBg.transform.GetComponent<RectTransform> ();
		cell.name = "PopupGoldManagement";
		cell.SetParent(transform);
		cell.anchoredPosition3D = new Vector3 (0, 0, 0);
		cell.offsetMax = new Vector2(0, 0);
		cell.offsetMin = new Vector2(0, 0);
		cell.localScale = new Vector3 (1f, 1f, 1f);
		cell.localEulerAngles = new Vector3 (0, 0, 0);

		Button buttonStore = m_trnfGdmBg.Find ("PopupBackground/ButtonStorage").GetComponent<Button>();
		buttonStore.onClick.RemoveAllListeners ();
		buttonStore.onClick.AddListener (new UnityEngine.Events.UnityAction (OnStoreGold));
		buttonStore.onClick.AddListener(() => this.OnPlaySound("BTN"));

		Button buttonPull = m_trnfGdmBg.Find ("PopupBackground/ButtonGetBack").GetComponent<Button>();
		buttonPull.onClick.RemoveAllListeners ();
		buttonPull.onClick.AddListener (new UnityEngine.Events.UnityAction (OnPullGold));
		buttonPull.onClick.AddListener(() => this.OnPlaySound("BTN"));

        m_trnfGdmBg.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A06_NAME_002"];
        m_trnfGdmBg.Find("PopupBackground/ImageGoldManagement/Toggles/ToggleGold/ImageGold/Text").GetComponent<Text>().text = Config.instance.Dic["A06_TXT_001"];
        m_trnfGdmBg.Find("PopupBackground/ImageGoldManagement/Toggles/ToggleBelongGold/ImageGold/Text").GetComponent<Text>().text = Config.instance.Dic["A06_TXT_002"];
        m_trnfGdmBg.Find("PopupBackground/GoldQuantity").GetComponent<Text>().text = Config.instance.Dic["A06_TXT_003"];
        m_trnfGdmBg.Find("PopupBackground/ButtonStorage/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_006"];
        m_trnfGdmBg.Find("PopupBackground/ButtonGetBack/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_007"];
    }

    /// <summary>
    /// Creates the detail popup shared by gear, items, quest items and unidentified gear. The
    /// close, in and out buttons of every panel are bound to CloseEquipmentInfo, OnPutItemWarehouse
    /// and OnPutItemInventory, so which panel is visible decides what the user can press.
    /// </summary>
    void OnCreateEquipmentPopup () {
        m_trnfEqmtInfo = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_warehouse", "PopupEquipmentInfo"))).transform;
		RectTransform cell = m_trnfEqmtInfo.transform.GetComponent<RectTransform> ();
		cell.name = "PopupEquipmentInfo";
		cell.SetParent(transform);
		cell.anchoredPosition3D = new Vector3 (0, 0, 0);
		cell.offsetMax = new Vector2(0, 0);
		cell.offsetMin = new Vector2(0, 0);
		cell.localScale = new Vector3 (1f, 1f, 1f);
		cell.localEulerAngles = new Vector3 (0, 0, 0);

		Button buttonEqmtClose = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>();
		buttonEqmtClose.onClick.RemoveAllListeners ();
		buttonEqmtClose.onClick.AddListener (new UnityEngine.Events.UnityAction (CloseEquipmentInfo));

        Button buttonPutWHou = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonIn").GetComponent<Button>();
        buttonPutWHou.onClick.RemoveAllListeners();
        buttonPutWHou.onClick.AddListener(new UnityEngine.Events.UnityAction(OnPutItemWarehouse));

        Button buttonGetInven = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonOut").GetComponent<Button>();
		buttonGetInven.onClick.AddListener (new UnityEngine.Events.UnityAction (OnPutItemInventory));

        // The stepper uses repeat buttons, so holding minus or plus keeps calling StepperMinus or
        // StepperPlus, each call with a click sound.
        RepeatButton buttonMinus = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<RepeatButton>();
        buttonMinus.OnRepeatClick.RemoveAllListeners();
        buttonMinus.OnRepeatClick.AddListener(new UnityEngine.Events.UnityAction(StepperMinus));
        buttonMinus.OnRepeatClick.AddListener(() => this.OnPlaySound("BTN"));

        RepeatButton buttonPlus = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<RepeatButton>();
        buttonPlus.OnRepeatClick.RemoveAllListeners();
        buttonPlus.OnRepeatClick.AddListener(new UnityEngine.Events.UnityAction(StepperPlus));
        buttonPlus.OnRepeatClick.AddListener(() => this.OnPlaySound("BTN"));

        Button buttonGearClose = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/ButtonClose").GetComponent<Button>();
        buttonGearClose.onClick.RemoveAllListeners();
        buttonGearClose.onClick.AddListener(new UnityEngine.Events.UnityAction(CloseEquipmentInfo));

        Button buttonGearIn = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/Buttons/ButtonIn").GetComponent<Button>();
        buttonGearIn.onClick.RemoveAllListeners();
        buttonGearIn.onClick.AddListener(new UnityEngine.Events.UnityAction(OnPutItemWarehouse));

        Button buttonGearOut = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/Buttons/ButtonOut").GetComponent<Button>();
        buttonGearOut.onClick.RemoveAllListeners();
        buttonGearOut.onClick.AddListener(new UnityEngine.Events.UnityAction(OnPutItemInventory));

        Button buttonUndefinedGearClose = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonClose").GetComponent<Button>();
        buttonUndefinedGearClose.onClick.RemoveAllListeners();
        buttonUndefinedGearClose.onClick.AddListener(new UnityEngine.Events.UnityAction(CloseEquipmentInfo));
        buttonUndefinedGearClose.onClick.AddListener(() => this.OnPlaySound("BTN"));

        Button buttonUndefinedGearIn = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/Buttons/ButtonIn").GetComponent<Button>();
        buttonUndefinedGearIn.onClick.RemoveAllListeners();
        buttonUndefinedGearIn.onClick.AddListener(new UnityEngine.Events.UnityAction(OnPutItemWarehouse));
        buttonUndefinedGearIn.onClick.AddListener(() => this.OnPlaySound("BTN"));

        Button buttonUndefinedGearOut = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem/Buttons/ButtonOut").GetComponent<Button>();
        buttonUndefinedGearOut.onClick.RemoveAllListeners();
        buttonUndefinedGearOut.onClick.AddListener(new UnityEngine.Events.UnityAction(OnPutItemInventory));
        buttonUndefinedGearOut.onClick.AddListener(() => this.OnPlaySound("BTN"));

        // Fixed labels of the panels. The texts that depend on the item are filled each time a
        // slot is opened.
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/TextDisassemble").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/TextOptionCnd").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_193"];

        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/Buttons/ButtonIn/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_022"];
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo/Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_023"];
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonIn/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_022"];
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_023"];
    }

	/// <summary>
	/// Creates the numeric keypad popup and points all its buttons at InputGold, which works out
	/// which key was pressed from the button's name.
	/// </summary>
	void OnCreateGoldInputPopup () {
        m_trnfGdInput = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_warehouse", "PopupGoldInput"))).transform;
		RectTransform cell = m_trnfGdInput.transform.GetComponent<RectTransform> ();
		cell.name = "PopupGoldInput";
		cell.SetParent(transform);
		cell.anchoredPosition3D = new Vector3 (0, 0, 0);
		cell.offsetMax = new Vector2(0, 0);
		cell.offsetMin = new Vector2(0, 0);
		cell.localScale = new Vector3 (1f, 1f, 1f);
		cell.localEulerAngles = new Vector3 (0, 0, 0);

        m_trnfGdInput.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A06_NAME_003"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_008"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_009"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_010"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button4/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_011"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button5/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_012"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button6/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_013"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button7/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_014"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button8/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_015"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button9/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_016"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_017"];
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_018"];

        // trnfButton is declared inside the loop body, so each lambda keeps its own button.
        // InputGold turns Button0 to Button9 into the digits 0 to 9.
        for (int i = 0; i < 10; i++) {
			Transform trnfButton = m_trnfGdInput.Find ("PopupBackground/ImageDialNumberPlate/DialNumberList/Button" + i);
			Button button = trnfButton.GetComponent<Button> ();
			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (() => this.InputGold (trnfButton));
		}
        // Ok and Del pass their own transforms, whose names become "Ok" and "Del" in InputGold.
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonDel").GetComponent<Button>().onClick.RemoveAllListeners();
        Button buttonOk = m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk").GetComponent<Button>();
        buttonOk.onClick.AddListener(() => this.InputGold(m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk")));
        Button buttonDel = m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonDel").GetComponent<Button>();
        buttonDel.onClick.AddListener(() => this.InputGold(m_trnfGdInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonDel")));

    }

	/// <summary>
	/// Creates the warehouse extension popup and sets its labels. Its buttons are bound later by
	/// OpenExtendSlot, because the Extend button has to carry the chosen slot number.
	/// </summary>
	void OnCreateWarehouseExtendPopup () {
        m_trnfExtSlot = (Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_warehouse", "PopupExtendSlot"))).transform;
        RectTransform cell = m_trnfExtSlot.transform.GetComponent<RectTransform> ();
		cell.name = "PopupExtendSlot";
		cell.SetParent(transform);
		cell.anchoredPosition3D = new Vector3 (0, 0, 0);
		cell.offsetMax = new Vector2(0, 0);
		cell.offsetMin = new Vector2(0, 0);
		cell.localScale = new Vector3 (1f, 1f, 1f);
		cell.localEulerAngles = new Vector3 (0, 0, 0);

        m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextExtSlot").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_031"];
        m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextDia").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_032"];
        m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextTime").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_033"];
        m_trnfExtSlot.Find("PopupBackground/ButtonExtend/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_028"];
        m_trnfExtSlot.Find("PopupBackground/ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_029"];
    }

	/// <summary>
	/// Keeps the page toggles in step with the scroll snap and builds pages ahead of the user. Page
	/// 0 builds 1 and 2, page 2 builds 3 and 4, and pages 3 and 4 build nothing, which keeps nPage
	/// + 2 inside the five-page array.
	/// </summary>
	void OnInventoryPageChange (int nPage)
	{
		if (m_nInvntoryPage != nPage) {
			m_trnfBg.Find ("Inventory/Pages/Toggle" + nPage).GetComponent<Toggle> ().isOn = true;
			m_nInvntoryPage = nPage;
			if (nPage < 3) {
				SetInventoryPage (nPage + 1);
				SetInventoryPage (nPage + 2);
			}
		}
	}

	/// <summary>
	/// Warehouse version. It builds only one page ahead and only from pages 1 to 3: page 1 builds 2
	/// and page 3 builds 4. Page 0 relies on the coroutine chain for page 1.
	/// </summary>
	void OnWarehousePageChange (int nPage)
	{
        if (m_nWarehousePage != nPage)
        {
            m_trnfBg.Find("Warehouse/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nWarehousePage = nPage;
            if (nPage < 4 && nPage > 0)
            {
                SetWarehousePage(nPage + 1);
            }
        }
	}

    /// <summary>
    /// Builds one inventory page of 20 slots over several frames, then chains on: page 0 starts 1
    /// and page 1 starts 2. A page already flagged in m_arrInventoryPage is skipped entirely,
    /// chaining included. Slot numbers are nPage * 20 + i, so page 2 holds slots 40 to 59.
    /// </summary>
    IEnumerator StartSetInventoryPage(int nPage)
    {
        if (!m_arrInventoryPage[nPage])
        {
            if (nPage == 1)
            {
                m_isInvenCreating = true;
            }

            // Flagged before building, so a SetInventoryPage call that arrives during a yield does
            // not build the same page again.
            m_arrInventoryPage[nPage] = true;
            Transform trnfList = m_trnfBg.Find("ImageInventory/List");
            Transform trnfGrid = trnfList.Find("Grid" + nPage);
            for (int i = 0; i < 20; i++)
            {
                int nSlotNo = nPage * 20 + i;
                Transform trnfSlot = (Instantiate(m_trnfInvenPref, trnfGrid.position, Quaternion.identity)) as Transform;
                RectTransform rectTrnfSlot = trnfSlot.GetComponent<RectTransform>();
                rectTrnfSlot.name = "InvenItem" + nSlotNo.ToString("000");
                rectTrnfSlot.SetParent(trnfGrid);
                rectTrnfSlot.anchoredPosition3D = new Vector3(0, 0, 0);
                rectTrnfSlot.offsetMax = new Vector2(0, 1);
                rectTrnfSlot.offsetMin = new Vector2(0, 1);
                rectTrnfSlot.localScale = new Vector3(1f, 1f, 1f);
                rectTrnfSlot.localEulerAngles = new Vector3(0, 0, 0);

                // Yields after the 5th, 10th, 15th and 20th slot. The yield comes after parenting
                // but before the button and contents are set, so those slots get them on the next
                // frame.
                if ((i + 1) % 5 == 0)
                {
                    yield return null;
                }

                Button button = trnfSlot.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                // The listener does not capture nSlotNo; ClickInventorySlot reads the number back
                // from the clicked object's name.
                button.onClick.AddListener(() => this.ClickInventorySlot(true));
                button.onClick.AddListener(() => this.OnPlaySound("BTN"));

                // Slots at or past the owned count cannot be used. The first one shows the add
                // button and the rest a lock. Example: with 47 owned slots, slot 47 is the add
                // button and 48 onward are locked.
                if (nSlotNo >= m_character.InventorySlotCount)
                {
                    if (nSlotNo == m_character.InventorySlotCount)
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
                    }
                    else
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }
                    trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);

                }
                else
                {
                    // Owned slots may be empty. Only a slot found in the list with type 1 or 2 is
                    // drawn; any other type stays blank.
                    InventorySlot inventorySlot = m_character.InventoryList.Find(a => a.SlotNo == nSlotNo);

                    if (inventorySlot != null)
                    {
                        if (inventorySlot.SlotItemType == 1) // Equipment
                        {
                            DisplayInventoryHeroGear(trnfSlot, inventorySlot);
                        }
                        else if (inventorySlot.SlotItemType == 2) // HeroItem
                        {
                            DisplayInventoryItem(trnfSlot, inventorySlot);
                        }
                    }
                }
            }
            // Lowering the flag at the end of page 2, after raising it at the start of page 1,
            // blocks arranging while the coroutine builds those pages.
            if (nPage == 2)
            {
                m_isInvenCreating = false;
            }
            // Chaining stops after page 2. Pages 3 and 4 wait for OnInventoryPageChange.
            if (nPage == 0)
            {
                StartCoroutine(StartSetInventoryPage(1));
            }
            else if (nPage == 1)
            {
                StartCoroutine(StartSetInventoryPage(2));
            }
        }
    }

    /// <summary>
    /// Warehouse page builder: 24 slots per page, a yield after every sixth slot, and only page 0
    /// chains on to page 1. Pages 2 to 4 are built by OnWarehousePageChange. Slot numbers are nPage
    /// * 24 + i, so page 1 holds slots 24 to 47.
    /// </summary>
    IEnumerator StartSetWarehousePage(int nPage)
    {
        m_isWarehouseCreating = true;
        if (!m_arrWarehousePage[nPage])
        {
            m_arrWarehousePage[nPage] = true;
            Transform trnfList = m_trnfBg.Find("ImageWarehouse/List");
            Transform trnfGrid = trnfList.Find("Grid" + nPage);
            for (int i = 0; i < 24; i++)
            {
                int nSlotNo = nPage * 24 + i;
                Transform trnfSlot = (Instantiate(m_trnfInvenPref, trnfGrid.position, Quaternion.identity)) as Transform;
                RectTransform rectTrnfSlot = trnfSlot.GetComponent<RectTransform>();
                rectTrnfSlot.name = "WarehouseItem" + nSlotNo.ToString("000");
                rectTrnfSlot.SetParent(trnfGrid);
                rectTrnfSlot.anchoredPosition3D = new Vector3(0, 0, 0);
                rectTrnfSlot.offsetMax = new Vector2(0, 1);
                rectTrnfSlot.offsetMin = new Vector2(0, 1);
                rectTrnfSlot.localScale = new Vector3(1f, 1f, 1f);
                rectTrnfSlot.localEulerAngles = new Vector3(0, 0, 0);

                if ((i + 1) % 6 == 0)
                {
                    yield return null;
                }

                Button button = trnfSlot.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => this.ClickInventorySlot(false));
                button.onClick.AddListener(() => this.OnPlaySound("BTN"));

                // Same add-button and lock rule as the inventory, against WarehouseSlotCount.
                if (nSlotNo >= m_character.WarehouseSlotCount)
                {
                    if (nSlotNo == m_character.WarehouseSlotCount)
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
                    }
                    else
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }
                    trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);

                }
                else
                {
                    InventorySlot inventorySlot = m_character.WarehouseList.Find(a => a.SlotNo == nSlotNo);

                    if (inventorySlot != null)
                    {
                        if (inventorySlot.SlotItemType == 1) // Equipment
                        {
                            DisplayWarehouseHeroGear(trnfSlot, inventorySlot);
                        }
                        else if (inventorySlot.SlotItemType == 2) // HeroItem
                        {
                            DisplayWarehouseItem(trnfSlot, inventorySlot);
                        }
                    }
                }
            }
            if (nPage == 0)
            {
                StartCoroutine(StartSetWarehousePage(1));
            }
        }
        m_isWarehouseCreating = false;
    }

    /// <summary>
    /// Builds a whole inventory page in one frame, for pages requested by the scroll snap. It does
    /// nothing when the page is already flagged, so repeated calls for a built page are no-ops.
    /// Unlike the coroutine it never touches m_isInvenCreating.
    /// </summary>
    void SetInventoryPage(int nPage)
	{

		if (!m_arrInventoryPage [nPage]) {
			m_arrInventoryPage [nPage] = true;

			Transform trnfList = m_trnfBg.Find ("ImageInventory/List");
			Transform trnfGrid = trnfList.Find ("Grid" + nPage);
			for (int i = 0; i < 20; i++) {
                int nSlotNo = nPage * 20 + i;
                Transform trnfSlot = (Instantiate(m_trnfInvenPref, trnfGrid.position, Quaternion.identity)) as Transform;
                RectTransform rectTrnfSlot = trnfSlot.GetComponent<RectTransform>();
                rectTrnfSlot.name = "InvenItem" + nSlotNo.ToString ("000");
                rectTrnfSlot.SetParent(trnfGrid);
                rectTrnfSlot.anchoredPosition3D = new Vector3(0, 0, 0);
                rectTrnfSlot.offsetMax = new Vector2(0, 1);
                rectTrnfSlot.offsetMin = new Vector2(0, 1);
                rectTrnfSlot.localScale = new Vector3(1f, 1f, 1f);
                rectTrnfSlot.localEulerAngles = new Vector3(0, 0, 0);

				Button button = trnfSlot.GetComponent<Button> ();
				button.onClick.RemoveAllListeners ();
				button.onClick.AddListener (() => this.ClickInventorySlot (true));
				button.onClick.AddListener (() => this.OnPlaySound("BTN"));

                if (nSlotNo >= m_character.InventorySlotCount) {
                    if (nSlotNo == m_character.InventorySlotCount) {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
                    } else {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }
                    trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    trnfSlot.Find ("ImageEquipment").gameObject.SetActive (true);

                }
                else {
					InventorySlot inventorySlot = m_character.InventoryList.Find (a => a.SlotNo == nSlotNo);

					if (inventorySlot != null) {
						if (inventorySlot.SlotItemType == 1) { // Equipment
							DisplayInventoryHeroGear (trnfSlot, inventorySlot);
						} else if (inventorySlot.SlotItemType == 2) { // HeroItem
							DisplayInventoryItem (trnfSlot, inventorySlot);
						}
					}
				}
			}
		}

	}
		
	/// <summary>
	/// Single-frame warehouse builder: 24 cells named WarehouseItemNNN, starting at nPage * 24. It
	/// uses the same flags as the coroutine.
	/// </summary>
	void SetWarehousePage(int nPage)
	{

		if (!m_arrWarehousePage [nPage]) {
			m_arrWarehousePage [nPage] = true;

			Transform trnfList = m_trnfBg.Find ("ImageWarehouse/List");
			Transform trnfGrid = trnfList.Find ("Grid" + nPage);
			for (int i = 0; i < 24; i++) {
                int nSlotNo = nPage * 24 + i;
                Transform trnfSlot = (Instantiate(m_trnfInvenPref, trnfGrid.position, Quaternion.identity)) as Transform;
                RectTransform rectTrnfSlot = trnfSlot.GetComponent<RectTransform>();
                rectTrnfSlot.name = "WarehouseItem" + nSlotNo.ToString ("000");
                rectTrnfSlot.SetParent(trnfGrid);
                rectTrnfSlot.anchoredPosition3D = new Vector3(0, 0, 0);
                rectTrnfSlot.offsetMax = new Vector2(0, 1);
                rectTrnfSlot.offsetMin = new Vector2(0, 1);
                rectTrnfSlot.localScale = new Vector3(1f, 1f, 1f);
                rectTrnfSlot.localEulerAngles = new Vector3(0, 0, 0);

				Button button = trnfSlot.GetComponent<Button> ();
				button.onClick.RemoveAllListeners ();
				button.onClick.AddListener (() => this.ClickInventorySlot (false));
				button.onClick.AddListener (() => this.OnPlaySound("BTN"));

                if (nSlotNo >= m_character.WarehouseSlotCount) {
                    if (nSlotNo == m_character.WarehouseSlotCount) {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
                    } else {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }
                    trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    trnfSlot.Find ("ImageEquipment").gameObject.SetActive (true);

                }
                else {
					InventorySlot inventorySlot = m_character.WarehouseList.Find (a => a.SlotNo == nSlotNo);

					if (inventorySlot != null) {
						if (inventorySlot.SlotItemType == 1) { // Equipment
							DisplayWarehouseHeroGear (trnfSlot, inventorySlot);
						} else if (inventorySlot.SlotItemType == 2) { // HeroItem
							DisplayWarehouseItem (trnfSlot, inventorySlot);
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// Inventory and warehouse cells are drawn the same way. These four wrappers cast the slot's
	/// item to gear or item, and pass the stack count for items.
	/// </summary>
	void DisplayInventoryHeroGear (Transform trnfSlot, InventorySlot inventorySlot) {
		HeroGear heroGear = inventorySlot.SlotItem as HeroGear;
		DisplayHeroGearImage (trnfSlot, heroGear);
	}

	void DisplayInventoryItem (Transform trnfSlot, InventorySlot inventorySlot) {
		HeroItem heroItem = inventorySlot.SlotItem as HeroItem;
		DisplayHeroItemImage (trnfSlot, heroItem, inventorySlot.Count);
    }

	void DisplayWarehouseHeroGear (Transform trnfSlot, InventorySlot inventorySlot) {
		HeroGear heroGear = inventorySlot.SlotItem as HeroGear;
		DisplayHeroGearImage (trnfSlot, heroGear);
	}

	void DisplayWarehouseItem (Transform trnfSlot, InventorySlot inventorySlot) {
		HeroItem heroItem = inventorySlot.SlotItem as HeroItem;
		DisplayHeroItemImage (trnfSlot, heroItem, inventorySlot.Count);
	}
		
    /// <summary>
    /// Refreshes only the gold and diamond totals of the inventory side, with thousands separators,
    /// so 1234567 shows as 1,234,567.
    /// </summary>
    public void DisplayInventoryItemList () {
        m_trnfBg.Find("Inventory/ImageGold/Text").GetComponent<Text>().text = m_character.Gold.ToString("#,##0");
        m_trnfBg.Find("Inventory/ImageBelongGold/Text").GetComponent<Text>().text = m_character.OwnGold.ToString("#,##0");

        m_trnfBg.Find("Inventory/ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
        m_trnfBg.Find("Inventory/ImageBelongDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("#,##0");
    }

	/// <summary>
	/// Refreshes the two warehouse gold totals.
	/// </summary>
	public void DisplayWarehouseItemList () {
		m_trnfBg.Find ("Warehouse/ImageGold/Text").GetComponent<Text> ().text = m_character.WarehouseGold.ToString ("#,##0");
		m_trnfBg.Find ("Warehouse/ImageBelongGold/Text").GetComponent<Text> ().text = m_character.WarehouseOwnGold.ToString ("#,##0");
	}

	/// <summary>
	/// Draws a stackable item into a cell: lock overlay, owned marker, stack count, icon and grade
	/// frame.
	/// </summary>
	void DisplayHeroItemImage (Transform trnfSlot, HeroItem heroItem, int nCnt) {
        

        // 0 : Locked
		if (heroItem.Item.ItemType == 1 || heroItem.Item.ItemType == 2) {
			// Only item types 1 and 2 get a lock check. The lock is hidden only when a required
			// level exists and the total level meets it, so a missing requirement leaves the lock
			// on.
			if ((heroItem.Item.CsRequiredHeroLevel != null) && (heroItem.Item.CsRequiredHeroLevel <= m_character.TotalLevel)) {
				trnfSlot.Find ("ImageItemLock").gameObject.SetActive (false);
			} else {
				trnfSlot.Find ("ImageItemLock").gameObject.SetActive (true);
			}
		}
		// 1 Looted
		if (heroItem.Owned) {
			trnfSlot.Find ("ImageBelong").gameObject.SetActive (true);
		} else {
			trnfSlot.Find ("ImageBelong").gameObject.SetActive (false);
		}
		trnfSlot.Find ("TextCount").gameObject.SetActive (true);
		trnfSlot.Find ("TextCount").GetComponent<Text> ().text = nCnt.ToString();
		// 2 Image
		trnfSlot.Find ("ImageEquipment").gameObject.SetActive (true);
		// Material icons are shared by each group of ten ids, and the last digit picks the frame:
		// id 1234 uses item_1230 and grd_04. Other items use their own id and the item's grade.
		if (heroItem.Item.ItemType == (int)ItemType.Material) {
			trnfSlot.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId / 10 * 10);
			trnfSlot.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (heroItem.ItemId % 10).ToString ("00"));
		} else {
			trnfSlot.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
			trnfSlot.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + heroItem.Item.Grade.ToString ("00"));
		}
	}
		

	/// <summary>
	/// Draws a gear cell. Identified gear gets option badge, icon, enchant level, owned marker,
	/// up/down arrow, wear lock, tier and grade frame. Unidentified gear gets icon, owned marker,
	/// tier, the grd_01 frame and the ImageItemDis overlay. bBattlePoint set to false hides the
	/// arrow.
	/// </summary>
	void DisplayHeroGearImage (Transform trnfSlot, HeroGear heroGear, bool bBattlePoint = true) {
		// 0 Option
		if (heroGear.Identified) {
            // The option badge shows when any bless stat is above zero, with a sprite chosen by
            // the gear's grade.
            if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0) {
				trnfSlot.Find ("ImageOption").gameObject.SetActive (true);
				trnfSlot.Find ("ImageOption").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "opt_" + heroGear.Grade.ToString ("00"));
			} else {
				trnfSlot.Find ("ImageOption").gameObject.SetActive (false);
			}
			// 1 Image
			trnfSlot.Find ("ImageEquipment").gameObject.SetActive (true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
			// Value is not in every cell prefab, hence the null check. It is shown only for a
			// nonzero enchant level.
			if (trnfSlot.Find ("Value") != null) {
				trnfSlot.Find ("Value").gameObject.SetActive (heroGear.EnchantLevel != 0 ? true: false);
				trnfSlot.Find ("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"] , heroGear.EnchantLevel);
			}            // 2 Loted
            if (heroGear.Owned) {
				trnfSlot.Find ("ImageBelong").gameObject.SetActive (true);
			} else {
				trnfSlot.Find ("ImageBelong").gameObject.SetActive (false);
			}
			// 3 Up Down   
			if (bBattlePoint) {
				// Gear bound to another character gets no arrow; a CharacterId of 0 counts as
				// unbound.
				if (heroGear.CharacterId != 0 && heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId) {
					trnfSlot.Find ("UpDown").gameObject.SetActive (false);
				} else {
					int nSlotId = heroGear.EquippedSlotId;
					HeroGear equippedGear = m_character.GetEquippedHeroGear (nSlotId);
					HeroGear equipped1Gear = null;
					// Slot ids 2 and 4 each form a pair with the next id. When the first is
					// filled, the target becomes the second if the second is empty or weaker. So a
					// full pair is compared with its lower battle point, and a half-filled pair
					// counts as a free slot.
					if (nSlotId == 2 || nSlotId == 4) {
						equipped1Gear = m_character.GetEquippedHeroGear (nSlotId + 1);
						if (equippedGear != null) {
							if ((equipped1Gear == null) || equippedGear.BattlePoint > equipped1Gear.BattlePoint) {
								equippedGear = equipped1Gear;
							}
						}
					}

					// A free slot with any id but 7 always shows the up arrow. Otherwise the
					// character's expected power with this gear is compared with its current
					// power: higher shows up, lower shows down, equal shows nothing.
					if (equippedGear == null && heroGear.EquippedSlotId != 7) {
						// non-equipped status
						trnfSlot.Find ("UpDown").gameObject.SetActive (true);
						trnfSlot.Find ("UpDown/ImageUp").gameObject.SetActive(true);
						trnfSlot.Find ("UpDown/ImageDown").gameObject.SetActive(false);
					} else {
						int nExpectedBattlePower = Config.instance.SelectedPlayCharacter.GetExpectBattlePower (heroGear);
						if (nExpectedBattlePower > Config.instance.SelectedPlayCharacter.BattlePower) {
							trnfSlot.Find ("UpDown").gameObject.SetActive (true);
							trnfSlot.Find ("UpDown/ImageUp").gameObject.SetActive(true);
							trnfSlot.Find ("UpDown/ImageDown").gameObject.SetActive(false);
						} else if (nExpectedBattlePower < Config.instance.SelectedPlayCharacter.BattlePower) {
							trnfSlot.Find ("UpDown").gameObject.SetActive (true);
							trnfSlot.Find ("UpDown/ImageUp").gameObject.SetActive(false);
							trnfSlot.Find ("UpDown/ImageDown").gameObject.SetActive(true);
						} else {
							trnfSlot.Find ("UpDown").gameObject.SetActive (false);
						}
					}
				}
			} else {
				trnfSlot.Find ("UpDown").gameObject.SetActive (false);
			}

			// 4 Weariable
			if (Config.instance.SelectedPlayCharacter.IsWearable (heroGear)) {
				trnfSlot.Find ("ImageItemLock").gameObject.SetActive (false);
			} else {
				trnfSlot.Find ("ImageItemLock").gameObject.SetActive (true);
			}
			// 5 tier
			SetTierTextColor(trnfSlot.Find ("TextCount"), heroGear.Tier);

			// 6 Grade
			trnfSlot.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + heroGear.Grade.ToString ("00"));

			// non rank item
			if (trnfSlot.Find ("ImageItemDis") != null) {
				trnfSlot.Find ("ImageItemDis").gameObject.SetActive (false);
			}
		} else { // non identicated
			// Unidentified gear hides the option badge, arrow and lock, and always uses the grd_01
			// frame whatever its grade.
			trnfSlot.Find ("ImageOption").gameObject.SetActive (false);
			trnfSlot.Find ("ImageEquipment").gameObject.SetActive (true);
			trnfSlot.Find ("ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "eqmt_" + heroGear.GearId);

			if (heroGear.Owned) {
				trnfSlot.Find ("ImageBelong").gameObject.SetActive (true);
			} else {
				trnfSlot.Find ("ImageBelong").gameObject.SetActive (false);
			}

			trnfSlot.Find ("UpDown").gameObject.SetActive (false);
			trnfSlot.Find ("ImageItemLock").gameObject.SetActive (false);
			SetTierTextColor(trnfSlot.Find ("TextCount"), heroGear.Tier);
			trnfSlot.Find ("ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + 1.ToString ("00"));

			trnfSlot.Find ("ImageItemDis").gameObject.SetActive (true);
			trnfSlot.Find ("ImageItemDis/Image").gameObject.SetActive (true);
		}

    }

    /// <summary>
    /// Fills the quest item panel: name, type, icon, owned marker, count and description.
    /// </summary>
    void DisplayQuestHeroItemInfo(HeroItem heroItem, int nCount, bool bOwn)
    {
        Transform trnfImageBg = m_trnfEqmtInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Item item = heroItem.Item;

        trnfImageBg.Find("ItemName").GetComponent<Text>().text = item.Name;

        Transform trnfImageItemBg = trnfImageBg.Find("Item");

        trnfImageItemBg.Find("TextType").GetComponent<Text>().text = item.ItemTypeName;
        trnfImageItemBg.Find("ImageEquipment").gameObject.SetActive(true);
        trnfImageItemBg.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);

        if (bOwn)
        {
            trnfImageItemBg.Find("ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfImageItemBg.Find("ImageBelong").gameObject.SetActive(false);
        }

        trnfImageItemBg.Find("TextCount").GetComponent<Text>().text = nCount.ToString();
        trnfImageBg.Find("TextDescription").GetComponent<Text>().text = item.Description;

    }

	/// <summary>
	/// Entry point for every slot button in both grids. Empty slots past the owned count open an
	/// extension popup: the character popup for inventory, this class's popup for warehouse. Empty
	/// owned slots do nothing. Filled slots open the detail popup or, in auto-insert mode, move at
	/// once.
	/// </summary>
	public void ClickInventorySlot(bool isInventory) {
		if (m_bIsMoveItem) {
			return;
		}
		// The slot number is the last three characters of the clicked object's name: InvenItem047
		// gives 47. This depends on the "000" naming used when cells are created.
		int nInventorySlot = int.Parse(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name.Substring(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name.Length-3));
		InventorySlot inventory = null;
		if (isInventory) {
			// Inventory slots come from the character's GetInventorySlot; warehouse slots are
			// searched in WarehouseList by number.
			inventory = m_character.GetInventorySlot (nInventorySlot);
		} else {
			inventory = m_character.WarehouseList.Find(a=>a.SlotNo == nInventorySlot);
		}

		if (inventory != null) {
			// Full stack by default. The detail popup later resets this to 1 for items.
			m_nItemCount = inventory.Count;
            SelectedInventorySlot = inventory;
        }

		if (inventory == null) {
            if (isInventory)
            {
                // Only locked inventory slots open the character popup; it is created on the first
                // such click and reused afterwards.
                if (nInventorySlot >= m_character.InventorySlotCount)
                {
                    if (m_popCharcPopupCtrl == null)
                    {
                        OnCreatePopupCharacterPopup();
                    }
                    m_popCharcPopupCtrl.OpenExtendSlot(nInventorySlot);
                }
            }
            else if (nInventorySlot >= m_character.WarehouseSlotCount)
            {
				OpenExtendSlot (nInventorySlot);
			}
		} else {
			if (!m_bAutoInsert) {
				// The detail popup is created on first use. Gear (type 1) opens the gear view, and
				// every other type opens the item view.
				if (m_trnfEqmtInfo == null) {
					OnCreateEquipmentPopup();
				}

				if (inventory.SlotItemType == 1) {
					OpenInventoryHeroGearInfo (inventory, isInventory);
				} else {
					OpenInventoryHeroItemInfo (inventory, isInventory);
				}
			} else {
				// Auto-insert moves with m_nItemCount still equal to the full stack count.
				if (isInventory) {
					OnPutItemWarehouse ();
				} else {
					OnPutItemInventory ();
				}
			}
		}
	}

    /// <summary>
    /// Refills the fixed labels of the gear panels. It is called each time gear details open.
    /// </summary>
    public void InitGearString()
    {
        Transform trnfImageOpt = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trnfImageEqmt = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trnfImageItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trnfImageQuest = m_trnfEqmtInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        trnfImageEqmt.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        trnfImageEqmt.Find("TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
        trnfImageOpt.Find("Scroll View/Viewport/Content/TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
        trnfImageOpt.Find("Scroll View/Viewport/Content/TextOptionAttr/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
        Transform trnfImageUndefined = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem");
        trnfImageUndefined.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
        trnfImageUndefined.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        trnfImageUndefined.Find("Item/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];
    }

	/// <summary>
	/// Deposits SelectedInventorySlot. Gear is refused with a toast when the warehouse list already
	/// holds as many entries as there are slots. Items are not checked against capacity, and quest
	/// items are refused. After a send, m_bIsMoveItem blocks further clicks until a slot update or
	/// error arrives.
	/// </summary>
	void OnPutItemWarehouse () {
		OnPlaySound ("PUT");
		// In auto-insert mode the detail popup may never have been created, so it is only hidden
		// when auto-insert is off.
		if (!m_bAutoInsert) {
			m_trnfEqmtInfo.gameObject.SetActive (false);
		}
		if (SelectedInventorySlot.SlotItemType == 1) {
			if (Config.instance.SelectedPlayCharacter.WarehouseList.Count == Config.instance.SelectedPlayCharacter.WarehouseSlotCount) {
				DisplayToast (Config.instance.Dic["A06_TXT_014"]);
			} else {
				_gameUI.SendWarehouseDepositItem (SelectedInventorySlot.Count, SelectedInventorySlot.SlotNo);
				m_bIsMoveItem = true;
			}
		} else {
			HeroItem item = SelectedInventorySlot.SlotItem as HeroItem;
			if (item.Item.ItemType != (int)ItemType.QuestItem) {
				if (SelectedInventorySlot.SlotItemType == 1) {
					_gameUI.SendWarehouseDepositItem (SelectedInventorySlot.Count, SelectedInventorySlot.SlotNo);
				} else {
					// Items send m_nItemCount: the stepper value from the detail popup, or the
					// whole stack in auto-insert mode.
					_gameUI.SendWarehouseDepositItem (m_nItemCount, SelectedInventorySlot.SlotNo);
					m_bIsMoveItem = true;
				}
			} else {
				DisplayToast (Config.instance.Dic["A06_TXT_016"]);
			}
		}
	}

	/// <summary>
	/// Withdraws SelectedInventorySlot into the inventory. Gear is refused when the inventory list
	/// is as long as its slot count. Items are sent without that check, using m_nItemCount, and set
	/// the pending-move flag the same way.
	/// </summary>
	void OnPutItemInventory () {
		OnPlaySound ("PUT");
		if (!m_bAutoInsert) {
			m_trnfEqmtInfo.gameObject.SetActive (false);
		}
		if (SelectedInventorySlot.SlotItemType == 1) {
			if (Config.instance.SelectedPlayCharacter.InventoryList.Count == Config.instance.SelectedPlayCharacter.InventorySlotCount) {
				DisplayToast (Config.instance.Dic["A06_TXT_015"]);
			} else {
				_gameUI.SendWarehouseWithdrawItem (SelectedInventorySlot.Count, SelectedInventorySlot.SlotNo);
				m_bIsMoveItem = true;
			}
		} else {
			_gameUI.SendWarehouseWithdrawItem (m_nItemCount, SelectedInventorySlot.SlotNo);
			m_bIsMoveItem = true;
		}
	}

	/// <summary>
	/// Shows the gear detail popup. Identified gear uses the equipment and options panels filled by
	/// DisplayHeroGear. Unidentified gear uses the undefined panel filled here. In each case the In
	/// button shows for inventory slots and Out for warehouse slots.
	/// </summary>
	void OpenInventoryHeroGearInfo (InventorySlot inven, bool isInventory) {

		HeroGear heroGear = inven.SlotItem as HeroGear;

		Transform trnfImageOpt = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions");
		Transform trnfImageEqmt = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentInfo");
		Transform trnfImageItem = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo");
		Transform trnfImageQuest = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageQuestItemInfo");
        Transform trnfImageDidentiticated = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageUndefinedItem");

        InitGearString();


        if (heroGear.Identified) {

            m_trnfEqmtInfo.gameObject.SetActive (true);
            trnfImageOpt.gameObject.SetActive (true);
            trnfImageEqmt.gameObject.SetActive (true);
            trnfImageItem.gameObject.SetActive (false);
            trnfImageQuest.gameObject.SetActive (false);
            trnfImageDidentiticated.gameObject.SetActive(false);          

            if (isInventory) {
                trnfImageEqmt.Find ("Buttons/ButtonIn").gameObject.SetActive (true);
                trnfImageEqmt.Find ("Buttons/ButtonOut").gameObject.SetActive (false);
            } else {
                trnfImageEqmt.Find ("Buttons/ButtonIn").gameObject.SetActive (false);
                trnfImageEqmt.Find ("Buttons/ButtonOut").gameObject.SetActive (true);
            }
            // Always passes true, so the comparison with equipped gear and the cell arrow are
            // drawn.
            DisplayHeroGear (heroGear, true);

        } else {
            Transform trnfImageUndefined = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageUndefinedItem");
            trnfImageUndefined.gameObject.SetActive (true);
            m_trnfEqmtInfo.gameObject.SetActive (true);
            trnfImageOpt.gameObject.SetActive (false);
            trnfImageEqmt.gameObject.SetActive (false);
            trnfImageItem.gameObject.SetActive (false);
            trnfImageQuest.gameObject.SetActive (false);

            //Name

            trnfImageUndefined.Find("ItemName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], heroGear.ItemName);
            Transform trnfItem = trnfImageUndefined.Find("Item");
            trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
            SetTierTextColor(trnfItem.Find("TextCount"), heroGear.Tier);

            if (heroGear.Owned) {
                trnfItem.Find("ImageBelong").gameObject.SetActive(true);
            } else {
                trnfItem.Find("ImageBelong").gameObject.SetActive(false);
            }

            trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + 1.ToString("00"));
            trnfItem.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], heroGear.Tier);
            
			// Gear types below Armor_Upper get the hand and weapon lines: two-handed or one-handed
			// text plus the gear type name. All other types hide them.
			if(heroGear.GearType < (int)GearMainType.Armor_Upper){
				trnfItem.Find ("TextHand").gameObject.SetActive (true);
				trnfItem.Find ("Image").gameObject.SetActive (true);
				trnfItem.Find ("TextWeapon").gameObject.SetActive (true);
                if (heroGear.TwoHand)
                {
                    trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
                }
                else
                {
                    trnfItem.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
                }
                trnfItem.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;

			} else {
				trnfItem.Find ("TextHand").gameObject.SetActive (false);
				trnfItem.Find ("Image").gameObject.SetActive (false);
				trnfItem.Find ("TextWeapon").gameObject.SetActive (false);
			}

			if (isInventory) {
                trnfImageUndefined.Find("Buttons/ButtonIn").gameObject.SetActive (true);
                trnfImageUndefined.Find("Buttons/ButtonOut").gameObject.SetActive (false);
            } else {
                trnfImageUndefined.Find("Buttons/ButtonIn").gameObject.SetActive (false);
                trnfImageUndefined.Find("Buttons/ButtonOut").gameObject.SetActive (true);
            }

        }
    }

	/// <summary>
	/// Shows the detail popup for stackable items. Quest items get the quest panel. Other items get
	/// the sell panel with In or Out depending on the side, filled by DisplayHeroItem.
	/// </summary>
	void OpenInventoryHeroItemInfo (InventorySlot inven, bool isInventory) {
		
		HeroItem heroItem = inven.SlotItem as HeroItem;

		Transform trnfImageOpt = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions");
		Transform trnfImageEqmt = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentInfo");
		Transform trnfImageItem = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo");
		Transform trnfImageQuest = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageQuestItemInfo");
		Transform trnfImageDidentiticated = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageUndefinedItem");

		m_trnfEqmtInfo.gameObject.SetActive (true);

        if (heroItem.Item.ItemType == (int)ItemType.QuestItem)
        {
            trnfImageOpt.gameObject.SetActive(false);
            trnfImageEqmt.gameObject.SetActive(false);
            trnfImageItem.gameObject.SetActive(false);
            trnfImageQuest.gameObject.SetActive(true);
            trnfImageDidentiticated.gameObject.SetActive(false);
            DisplayQuestHeroItemInfo(heroItem, inven.Count, heroItem.Owned);
        }
        else
		{

			trnfImageOpt.gameObject.SetActive (false);
			trnfImageEqmt.gameObject.SetActive (false);
			trnfImageItem.gameObject.SetActive (true);
			trnfImageQuest.gameObject.SetActive (false);
			trnfImageDidentiticated.gameObject.SetActive (false);

            if (isInventory) {
                trnfImageItem.Find("Buttons/ButtonIn").gameObject.SetActive (true);
                trnfImageItem.Find("Buttons/ButtonOut").gameObject.SetActive (false);
            } else {
                trnfImageItem.Find("Buttons/ButtonIn").gameObject.SetActive (false);
                trnfImageItem.Find("Buttons/ButtonOut").gameObject.SetActive (true);
            }
            DisplayHeroItem (heroItem, inven.Count, heroItem.Owned);
        }

		// The quantity stepper appears only for stacks above one. The panel's preferred height
		// grows to fit it: 720 instead of 662.
		if (inven.Count > 1) {
			trnfImageItem.Find ("SellDiv/TextCount").gameObject.SetActive (true);
			trnfImageItem.GetComponent<LayoutElement> ().preferredHeight = 720;
		} else {
			trnfImageItem.Find ("SellDiv/TextCount").gameObject.SetActive (false);
			trnfImageItem.GetComponent<LayoutElement> ().preferredHeight = 662;
		}

		// Listeners are cleared and added again on every open, so each button keeps exactly one
		// handler however often the popup opens.
		trnfImageItem.Find ("ButtonClose").GetComponent<Button> ().onClick.RemoveAllListeners ();
		trnfImageItem.Find ("Buttons/ButtonIn").GetComponent<Button> ().onClick.RemoveAllListeners ();

		trnfImageQuest.Find ("ButtonClose").GetComponent<Button> ().onClick.RemoveAllListeners ();

		trnfImageItem.Find ("ButtonClose").GetComponent<Button> ().onClick.AddListener (new UnityEngine.Events.UnityAction (CloseEquipmentInfo));
		trnfImageItem.Find ("Buttons/ButtonIn").GetComponent<Button> ().onClick.AddListener (new UnityEngine.Events.UnityAction (OnPutItemWarehouse));

		trnfImageQuest.Find ("ButtonClose").GetComponent<Button> ().onClick.AddListener (new UnityEngine.Events.UnityAction (CloseEquipmentInfo));

		trnfImageItem.Find ("Buttons/ButtonOut").GetComponent<Button> ().onClick.RemoveAllListeners ();
		trnfImageItem.Find ("Buttons/ButtonOut").GetComponent<Button> ().onClick.AddListener (new UnityEngine.Events.UnityAction (OnPutItemInventory));
	}

	/// <summary>
	/// Hides the detail popup with a click sound. Its contents are filled again on the next open.
	/// </summary>
	void CloseEquipmentInfo() {
		OnPlaySound ("BTN");
		m_trnfEqmtInfo.gameObject.SetActive (false);
	}

	/// <summary>
	/// Fills the identified-gear panels: name, battle power, tier line, hand and weapon lines, the
	/// item cell, requirement lines, up to three base stats, the comparison with equipped gear,
	/// extra options, attribute enchant, runes and bless. bInven controls the cell arrow and the
	/// comparison list.
	/// </summary>
	void DisplayHeroGear (HeroGear heroGear, bool bInven) {
        Transform trnfImageEqmt = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo");

		trnfImageEqmt.Find ("ItemName").GetComponent<Text> ().text = heroGear.ItemName;

		int nBattlePower = heroGear.BattlePoint;
		trnfImageEqmt.Find ("Item/TextBattlePower/Text").GetComponent<Text> ().text = nBattlePower.ToString("#,##0");
		// The tier line combines the gear's colour, tier and grade name through the A03_TXT_051
		// format.
		trnfImageEqmt.Find ("Item/TextTier").GetComponent<Text> ().text = string.Format (Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);
		if (heroGear.GearType < (int)GearMainType.Armor_Upper) {
			trnfImageEqmt.Find ("Item/TextHand").gameObject.SetActive (true);
			trnfImageEqmt.Find ("Item/Image").gameObject.SetActive (true);
			trnfImageEqmt.Find ("Item/TextWeapon").gameObject.SetActive (true);
            if (heroGear.TwoHand)
            {
                trnfImageEqmt.Find ("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
            }
            else
            {
                trnfImageEqmt.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
            }

        } else {
			trnfImageEqmt.Find ("Item/TextHand").gameObject.SetActive (false);
			trnfImageEqmt.Find ("Item/Image").gameObject.SetActive (false);
			trnfImageEqmt.Find ("Item/TextWeapon").gameObject.SetActive (false);
		}

		if (bInven) {
			DisplayHeroGearImage (trnfImageEqmt.Find ("Item"), heroGear, true);
		} else {
			DisplayHeroGearImage (trnfImageEqmt.Find ("Item"), heroGear, false);
		}

        string sRedColor = "FF0000";
        Transform trnfTextOptCnd = trnfImageEqmt.Find("TextOptionCnd");
		// Job and level lines are drawn in red through the A03_TXT_211 format when the gear
		// belongs to another character or the level is too low.
		if ((heroGear.CharacterId == 0) || (heroGear.CharacterId == m_character.CharacterId)) {
            trnfTextOptCnd.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
            trnfTextOptCnd.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;
        } else {
            trnfTextOptCnd.Find("TextJob").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRedColor, Config.instance.Dic["A03_TXT_057"]);
			trnfTextOptCnd.Find("TextJob/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRedColor, heroGear.CharacterName);
        }

		if(heroGear.RequiredHeroLevel <= m_character.TotalLevel)
		{
            trnfTextOptCnd.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
			trnfTextOptCnd.Find("TextLvl/Text").GetComponent<Text>().text = string.Format (Config.instance.Dic ["A03_TXT_059"], heroGear.RequiredHeroLevel);
        }
		else
		{
			trnfTextOptCnd.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRedColor, Config.instance.Dic["A03_TXT_058"]);
			trnfTextOptCnd.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRedColor, string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel));
		}

		trnfTextOptCnd.Find("TextStat1").gameObject.SetActive(false);
		trnfTextOptCnd.Find("TextStat2").gameObject.SetActive(false);

        // nCount tracks the requirement rows in use. Each positive requirement goes to TextStat1
        // if none is used yet, else to TextStat2, in red when the character's stat is lower. A
        // third requirement writes TextStat2 again. Stamina does not advance nCount since it is
        // checked last.
        int nCount = 0;
		if (heroGear.RequiredStrength > 0) {
			string sColor = "FFFFFF";
			if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength) {
				sColor = sRedColor; 
			}
			if (nCount == 0) {
				trnfTextOptCnd.Find ("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(1));
				trnfTextOptCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStrength);
				trnfTextOptCnd.Find("TextStat1").gameObject.SetActive(true);
			} else {
				trnfTextOptCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(1));
				trnfTextOptCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStrength);
				trnfTextOptCnd.Find("TextStat2").gameObject.SetActive(true);
			}
			nCount++;
        }

		if (heroGear.RequiredAgility > 0) {
			string sColor = "FFFFFF";
			if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility) {
				sColor = sRedColor; 
			}
			if (nCount == 0) {
				trnfTextOptCnd.Find ("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(2));
				trnfTextOptCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredAgility);
				trnfTextOptCnd.Find("TextStat1").gameObject.SetActive(true);
			} else {
				trnfTextOptCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(2));
				trnfTextOptCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor , heroGear.RequiredAgility);
				trnfTextOptCnd.Find("TextStat2").gameObject.SetActive(true);
			}
			nCount++;
        }

		if (heroGear.RequiredIntelligence > 0) {
			string sColor = "FFFFFF";
			if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence) {
				sColor = sRedColor; 
			}
			if (nCount == 0) {
				trnfTextOptCnd.Find ("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(3));
				trnfTextOptCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredIntelligence);
				trnfTextOptCnd.Find("TextStat1").gameObject.SetActive(true);
			} else {
				trnfTextOptCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(3));
				trnfTextOptCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredIntelligence);
				trnfTextOptCnd.Find("TextStat2").gameObject.SetActive(true);
			}
			nCount++;
		}

		if (heroGear.RequiredStamina > 0) {
			string sColor = "FFFFFF";
			if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina) {
				sColor = sRedColor; 
			}
			if (nCount == 0) {
				trnfTextOptCnd.Find ("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(4));
				trnfTextOptCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStamina);
				trnfTextOptCnd.Find("TextStat1").gameObject.SetActive(true);
			} else {
				trnfTextOptCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(4));
				trnfTextOptCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStamina);
				trnfTextOptCnd.Find("TextStat2").gameObject.SetActive(true);
            }
		}

		// The three base stat rows are hidden first, so rows from the previous gear do not linger.
		Transform trnfTextOption = trnfImageEqmt.Find ("TextOption");
		for (int i = 0; i < 3; i++) {
			trnfTextOption.Find ("TextOpt" + (i + 1)).gameObject.SetActive (false);
		}
		// j is the next free base stat row, counted from 1. Stats above zero after the third are
		// not shown.
		int j = 1;

		if (heroGear.Strength > 0) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(1);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.Strength));
			j++;
		}

		if (heroGear.Agility > 0) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(2);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.Agility));
			j++;
		}

		if (heroGear.Stamina > 0) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(4);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.Stamina));
			j++;
		}

		// From here each stat also checks j < 4, since TextOpt1 to TextOpt3 are the only rows. The
		// first three checks need no test, because at most three rows can be used by then.
		if (heroGear.Intelligence > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(3);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.Intelligence));
			j++;
		}

		if (heroGear.MaxHp > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(5);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(5, heroGear.MaxHp));
			j++;
		}

		if (heroGear.MaxMp > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(6);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(6, heroGear.MaxMp));
			j++;
		}

		if (heroGear.PhysicalOffense > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(7);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(7, heroGear.PhysicalOffense));
			j++;
		}

		if (heroGear.MagicalOffense > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(8);
            trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(8, heroGear.MagicalOffense));
			j++;
        }

		if (heroGear.PhysicalDefense > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(9);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(9, heroGear.PhysicalDefense));
			j++;
		}

		if (heroGear.MagicalDefense > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(10);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(10, heroGear.MagicalDefense));
			j++;
        }

		if (heroGear.Accuracy > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text>().text = Config.instance.GetAttrName(11);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(11, heroGear.Accuracy));
			j++;
        }

		if (heroGear.Dodge > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(12);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(12, heroGear.Dodge));
			j++;
        }

		if (heroGear.Critical > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(13);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.Critical));
			j++;
        }

		if (heroGear.Block > 0 && j < 4) {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(14);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(14, heroGear.Block));
			j++;
        }

        if (heroGear.AttackSpeed > 0 && j < 4)
        {
            Debug.Log(heroGear.AttackSpeed);
            trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(15);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(15, heroGear.AttackSpeed));
			j++;
        }

        if (heroGear.MoveSpeed > 0 && j < 4)
        {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(16);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(16, heroGear.MoveSpeed));
			j++;
        }

		if (heroGear.PhysicalOffenseAmp > 0 && j < 4)
        {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(17);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(17, heroGear.PhysicalOffenseAmp));
			j++;
        }

		if (heroGear.MagicalOffenseAmp > 0 && j < 4)
        {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(18);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(18, heroGear.MagicalOffenseAmp));
			j++;
		}

		if (heroGear.PhysicalDefenseAmp > 0 && j < 4)
		{
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(29);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(29, heroGear.PhysicalDefenseAmp));
			j++;
		}

		if (heroGear.MagicalDefenseAmp > 0 && j < 4)
		{
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(30);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(30, heroGear.MagicalDefenseAmp));
			j++;
		}

        if (heroGear.HpAmp > 0 && j < 4)
        {
			trnfTextOption.Find ("TextOpt" + j).gameObject.SetActive (true);
			trnfTextOption.Find ("TextOpt" + j).GetComponent<Text> ().text = Config.instance.GetAttrName(19);
			trnfTextOption.Find ("TextOpt" + j + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(19, heroGear.HpAmp));
			j++;
		}

		// Count of magic powder, with thousands separators.
		trnfImageEqmt.Find ("TextDisassemble/Text").GetComponent<Text> ().text = heroGear.MagicPowderCount.ToString("#,##0");

		Transform trnfTextOptionChng = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
		trnfTextOptionChng.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];
		// Old comparison rows are removed. DestroyImmediate takes each child out at once, so
		// GetChild(0) reaches the next row on every pass.
		int nChildCount = trnfTextOptionChng.childCount;
		for (int i = 0; i < nChildCount; i++) {
			DestroyImmediate (trnfTextOptionChng.GetChild (0).gameObject);
		}

		if (bInven) {
			trnfTextOptionChng.gameObject.SetActive (true);
			// Finds the gear to compare against. For slot ids 2 and 4 the next slot is used only
			// when the first is empty, unlike the cell arrow, which picks the weaker of a full
			// pair.
			int nSlotId = heroGear.EquippedSlotId;
			HeroGear equippedGear = m_character.GetEquippedHeroGear (nSlotId);
			HeroGear equipped1Gear = null;
			if (nSlotId == 2 || nSlotId == 4) {
				equipped1Gear = m_character.GetEquippedHeroGear (nSlotId + 1);
				if (equippedGear == null && equipped1Gear != null) {
					equippedGear = equipped1Gear;
				}
			}

			// With nothing equipped there is nothing to compare, so the list and its divider are
			// hidden.
			if (equippedGear == null) {
				trnfTextOptionChng.gameObject.SetActive (false);
				m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive (false);
			} else {
				trnfTextOptionChng.gameObject.SetActive (true);
				m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive (true);
				string sSplColor = "74E521";
                string sMinColor = "FF0000";
                float nSplValue;
                // Each total stat that differs becomes a row. Positive differences use sSplColor,
                // and negative ones use sMinColor with the absolute value.
                nSplValue = heroGear.TotalStrength - equippedGear.TotalStrength;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 1, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalAgility - equippedGear.TotalAgility;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 2, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalIntelligence - equippedGear.TotalIntelligence;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 3, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalStamina - equippedGear.TotalStamina;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 4, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalMaxHp - equippedGear.TotalMaxHp;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 5, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalMaxMp - equippedGear.TotalMaxMp;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 6, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalPhysicalOffense - equippedGear.TotalPhysicalOffense;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 7, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalMagicalOffense - equippedGear.TotalMagicalOffense;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 8, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalPhysicalDefense - equippedGear.TotalPhysicalDefense;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 9, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalMagicalDefense - equippedGear.TotalMagicalDefense;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 10, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalAccuracy - equippedGear.TotalAccuracy;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 11, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalDodge - equippedGear.TotalDodge;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 12, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalCritical - equippedGear.TotalCritical;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 13, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalBlock - equippedGear.TotalBlock;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 14, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalAttackSpeed - equippedGear.TotalAttackSpeed;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 15, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = heroGear.TotalMoveSpeed - equippedGear.TotalMoveSpeed;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 16, nSplValue, sSplColor, sMinColor);
                }

                // Amp differences are scaled by 10000 before formatting: 0.015 against 0.010 gives
                // 50.
                nSplValue = (heroGear.TotalPhysicalOffenseAmp - equippedGear.TotalPhysicalOffenseAmp) * 10000;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 17, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalMagicalOffenseAmp - equippedGear.TotalMagicalOffenseAmp) * 10000;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 18, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalHpAmp - equippedGear.TotalHpAmp) * 10000;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 19, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalMpAmp - equippedGear.TotalMpAmp) * 10000;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 20, nSplValue, sSplColor, sMinColor);
                }

                // Per-second, per-hit, damage and all-stat differences are compared unscaled.
                nSplValue = (heroGear.TotalHpPerSecond - equippedGear.TotalHpPerSecond);
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 21, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalMpPerSecond - equippedGear.TotalMpPerSecond);
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 22, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalHpPerHit - equippedGear.TotalHpPerHit);
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 23, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalMpPerHit - equippedGear.TotalMpPerHit);
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 24, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalAddDamage - equippedGear.TotalAddDamage);
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 25, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalDamageReduction - equippedGear.TotalDamageReduction);
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 26, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalOptDamageReflex - equippedGear.TotalOptDamageReflex);
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 27, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalAllStat - equippedGear.TotalAllStat);
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 28, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalPhysicalDefenseAmp - equippedGear.TotalPhysicalDefenseAmp) * 10000;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 29, nSplValue, sSplColor, sMinColor);
                }

                nSplValue = (heroGear.TotalMagicalDefenseAmp - equippedGear.TotalMagicalDefenseAmp) * 10000;
                if (nSplValue != 0)
                {
                    MakeTextOptRare(trnfTextOptionChng, 30, nSplValue, sSplColor, sMinColor);
                }
            }
            
		}

		Transform trnfTextOptionRare = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
		trnfTextOptionRare.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
		int nChildCnt2 = trnfTextOptionRare.childCount;
		// Walks back from the last child to index 1, so a removal does not shift children still to
		// be visited. Child 0 is kept.
		for(int i=nChildCnt2-1; i>0; i--)
		{
			Transform trnfChild = trnfTextOptionRare.GetChild (i);
			DestroyImmediate (trnfChild.gameObject);
		}


		trnfTextOptionRare.Find ("TextNo").gameObject.SetActive (false);
		// Each extra option above zero adds one row, in a fixed order, with the default white
		// colours.
		if (heroGear.OptStrength > 0) {
			MakeTextOptRare (trnfTextOptionRare, 1, heroGear.OptStrength);
		}

		if (heroGear.OptAgility > 0) {
			MakeTextOptRare (trnfTextOptionRare, 2, heroGear.OptAgility);
		}

		if (heroGear.OptIntelligence > 0) {
			MakeTextOptRare (trnfTextOptionRare, 3, heroGear.OptIntelligence);
		}

		if (heroGear.OptStamina > 0) {
			MakeTextOptRare (trnfTextOptionRare, 4, heroGear.OptStamina);
		}

		if (heroGear.OptMaxHp > 0) {
			MakeTextOptRare (trnfTextOptionRare, 5, heroGear.OptMaxHp);
		}

		if (heroGear.OptMaxMp > 0) {
			MakeTextOptRare (trnfTextOptionRare, 6, heroGear.OptMaxMp);
		}

		if (heroGear.OptPhysicalOffense > 0) {
			MakeTextOptRare (trnfTextOptionRare, 7, heroGear.OptPhysicalOffense);
		}

		if (heroGear.OptMagicalOffense > 0) {
			MakeTextOptRare (trnfTextOptionRare, 8, heroGear.OptMagicalOffense);
		}

		if (heroGear.OptPhysicalDefense > 0) {
			MakeTextOptRare (trnfTextOptionRare, 9, heroGear.OptPhysicalDefense);
		}

		if (heroGear.OptMagicalDefense > 0) {
			MakeTextOptRare (trnfTextOptionRare, 10, heroGear.OptMagicalDefense);
		}

		if (heroGear.OptAccuracy > 0) {
			MakeTextOptRare (trnfTextOptionRare, 11, heroGear.OptAccuracy);
		}

		if (heroGear.OptDodge > 0) {
			MakeTextOptRare (trnfTextOptionRare, 12, heroGear.OptDodge);
		}

		if (heroGear.OptCritical > 0) {
			MakeTextOptRare (trnfTextOptionRare, 13, heroGear.OptCritical);
		}

		if (heroGear.OptBlock > 0) {
			MakeTextOptRare (trnfTextOptionRare, 14, heroGear.OptBlock);
		}

		if (heroGear.OptAttackSpeed > 0) {
			MakeTextOptRare (trnfTextOptionRare, 15, heroGear.OptAttackSpeed);
		}

		if (heroGear.OptMoveSpeed > 0) {
			MakeTextOptRare (trnfTextOptionRare, 16, heroGear.OptMoveSpeed);
		}

		if (heroGear.OptPhysicalOffenseAmp > 0) {
			MakeTextOptRare (trnfTextOptionRare, 17, heroGear.OptPhysicalOffenseAmp);
		}

		if (heroGear.OptMagicalOffenseAmp > 0) {
			MakeTextOptRare (trnfTextOptionRare, 18, heroGear.OptMagicalOffenseAmp);
		}

		if (heroGear.OptHpAmp > 0) {
			MakeTextOptRare (trnfTextOptionRare, 19, heroGear.OptHpAmp);
		}

		if (heroGear.OptMpAmp > 0) {
			MakeTextOptRare (trnfTextOptionRare, 20, heroGear.OptMpAmp);
		}

		if (heroGear.OptHpPerSecond > 0) {
			MakeTextOptRare (trnfTextOptionRare, 21, heroGear.OptHpPerSecond);
		}

		if (heroGear.OptMpPerSecond > 0) {
			MakeTextOptRare (trnfTextOptionRare, 22, heroGear.OptMpPerSecond);
		}

		if (heroGear.OptHpPerHit > 0) {
			MakeTextOptRare (trnfTextOptionRare, 23, heroGear.OptHpPerHit);
		}

		if (heroGear.OptMpPerHit > 0) {
			MakeTextOptRare (trnfTextOptionRare, 24, heroGear.OptMpPerHit);
		}

		if (heroGear.OptAddDamage > 0) {
			MakeTextOptRare (trnfTextOptionRare, 25, heroGear.OptAddDamage);
		}

		if (heroGear.OptDamageReduction > 0) {
			MakeTextOptRare (trnfTextOptionRare, 26, heroGear.OptDamageReduction);
		}

		if (heroGear.OptDamageReflex > 0) {
			MakeTextOptRare (trnfTextOptionRare, 27, heroGear.OptDamageReflex);
		}

		if (heroGear.OptAllStat > 0) {
			MakeTextOptRare (trnfTextOptionRare, 28, heroGear.OptAllStat);
		}

		if (heroGear.OptPhysicalDefenseAmp > 0) {
			MakeTextOptRare (trnfTextOptionRare, 29, heroGear.OptPhysicalDefenseAmp);
		}

		if (heroGear.OptMagicalDefenseAmp > 0) {
			MakeTextOptRare (trnfTextOptionRare, 30, heroGear.OptMagicalDefenseAmp);
		}

		// Compares against the child count after the new rows are added. With fewer than two
		// children (the kept TextNo alone) the "none" text is shown.
		if (trnfTextOptionRare.childCount < 2) {
			trnfTextOptionRare.Find ("TextNo").gameObject.SetActive (true);
        } 

		Transform trnfImageOptCnt = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
		Transform trnfTextOptionAtrr = trnfImageOptCnt.Find ("TextOptionAttr");
		// The attribute enchant section appears only for gear that has it enabled. The maximum
		// level comes from the grade table. Level 0 shows TextNo and hides both rows. Otherwise up
		// to two attributes from the gear's list are shown and any unused row is hidden.
		if (heroGear.attrEnchantEnabled) {
			int nEnchantMaxLimit = Config.instance.GradeList.Find (a => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
			trnfTextOptionAtrr.GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, nEnchantMaxLimit);
			trnfTextOptionAtrr.gameObject.SetActive (true);
			trnfImageOptCnt.Find ("ImageSplit2").gameObject.SetActive (true);
			if (heroGear.AttrEnchantLevel == 0) {
				trnfTextOptionAtrr.Find ("TextNo").gameObject.SetActive (true);
				for (int i = 0; i < 2; i++) {
					trnfTextOptionAtrr.Find ("TextAttr" + i).gameObject.SetActive (false);
				}
			} else {
				trnfTextOptionAtrr.Find ("TextNo").gameObject.SetActive (false);
				List<GearAttrEnchantLevelAttr> gearAttrEnchantLevelAttrList = heroGear.GetGearAttrEnchantLevelAttrList();
				for (int i = 0; i < 2; i++) {
					if (i < gearAttrEnchantLevelAttrList.Count) {
						Transform trnfText = trnfTextOptionAtrr.Find ("TextAttr" + i);
						trnfText.gameObject.SetActive (true);
						trnfText.GetComponent<Text> ().text = Config.instance.GetAttrName (gearAttrEnchantLevelAttrList [i].AttrId);
						// The element icon uses the last two digits of the gear type's enchant
						// material id: 12345 gives elem_45.
						trnfText.Find ("Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "elem_" + Config.instance.GearTypeList.Find (a => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);
						trnfText.Find ("Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue (gearAttrEnchantLevelAttrList [i].AttrId, gearAttrEnchantLevelAttrList [i].Value));
					} else {
						trnfTextOptionAtrr.Find ("TextAttr" + i).gameObject.SetActive (false);
					}
				}
			}
		} else {
			trnfTextOptionAtrr.gameObject.SetActive (false);
			trnfImageOptCnt.Find ("ImageSplit2").gameObject.SetActive (false);
		}

        Transform trnfTextOptionPiercing = trnfImageOptCnt.Find("TextOptionPiercing");
        Grade grade = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade);
        // Runes need both the gear and its grade to allow them; otherwise the section and its
        // divider are hidden.
        if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
        {
            trnfTextOptionPiercing.gameObject.SetActive(true);
			trnfImageOptCnt.Find ("ImageSplit3").gameObject.SetActive (true);
			trnfTextOptionPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == heroGear.GearType);
			trnfImageOptCnt.Find ("ImageSplit3").gameObject.SetActive (true);
			trnfTextOptionPiercing.gameObject.SetActive (true);

			// Rows shown for an earlier gear with more runes are hidden first.
			for (int i = 0; i < trnfTextOptionPiercing.childCount; i++) {
				if (trnfTextOptionPiercing.GetChild (i).name.StartsWith ("TextP"))
					trnfTextOptionPiercing.GetChild (i).gameObject.SetActive (false);
			}
			// One row per rune defined for this gear type, in table order. The panel must contain
			// TextP0, TextP1 and so on for as many runes as the type defines.
			for (int i = 0; i < listRune.Count; i++)
            {
                Transform trnfText = trnfTextOptionPiercing.Find("TextP" + i);
                trnfText.gameObject.SetActive(true);

				HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find(a => a.RuneId == listRune[i].RuneId);
				// A rune the gear already carries shows its own attribute and value. A missing one
				// shows the rune's attribute with 0. Both icons use the last two digits of the
				// rune's material id.
				if (heroGearRune != null) {
					trnfText.GetComponent<Text> ().text = Config.instance.GetAttrName (heroGearRune.AttrId);
					GearRune gearRune = Config.instance.GearRuneList.Find (a => a.RuneId == heroGearRune.RuneId);
					trnfText.Find ("Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
					trnfText.Find ("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue (heroGearRune.AttrId, heroGearRune.Value);
					GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find(a=>a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
					// The max line uses the enchant setting for this gear, grade and rune. A
					// missing setting, or a maximum of zero or less, shows the A05_TXT_236 text
					// instead.
					if (gearRuneEnchantSetting != null) {
						trnfText.Find ("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue (heroGearRune.AttrId, gearRuneEnchantSetting.MaxValue));
						if (gearRuneEnchantSetting.MaxValue <= 0) {
							trnfText.Find ("TextMax").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_236"];
						}
					} else {
						trnfText.Find ("TextMax").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_236"];
					}
				} else {
					GearRune gearRune = Config.instance.GearRuneList.Find (a => a.RuneId == listRune [i].RuneId);
					trnfText.GetComponent<Text> ().text = Config.instance.GetAttrName (gearRune.AttrId);
					trnfText.Find ("Image").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
					trnfText.Find ("Text").GetComponent<Text>().text = "0";
					GearRuneEnchantSetting gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find(a=>a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId);
					if (gearRuneEnchantSetting != null) {
						trnfText.Find ("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue (gearRune.AttrId, gearRuneEnchantSetting.MaxValue));
						if (gearRuneEnchantSetting.MaxValue <= 0) {
							trnfText.Find ("TextMax").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_236"];
						}
					} else {
						trnfText.Find ("TextMax").GetComponent<Text>().text =  Config.instance.Dic["A05_TXT_236"];
					}
				}
            }
        }
		else
		{
			trnfTextOptionPiercing.gameObject.SetActive (false);
			trnfImageOptCnt.Find ("ImageSplit3").gameObject.SetActive (false);
        }

		Transform trnfTextOptBless = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionBless");
		trnfTextOptBless.GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_173"];

        // Bless shows a single line: the first stat above zero, in the order strength, agility,
        // stamina, intelligence, critical.
        if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical == 0) {
			trnfTextOptBless.gameObject.SetActive (false);
			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive (false);
        } else {
			trnfTextOptBless.gameObject.SetActive (true);
			m_trnfEqmtInfo.Find ("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive (true);
			if (heroGear.BlessStrength > 0) {
				trnfTextOptBless.Find ("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(1);
				trnfTextOptBless.Find ("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.BlessStrength));
			} else if (heroGear.BlessAgility > 0) {
				trnfTextOptBless.Find ("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(2);
				trnfTextOptBless.Find ("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.BlessAgility));
			} else if (heroGear.BlessStamina > 0) {
				trnfTextOptBless.Find ("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(4);
				trnfTextOptBless.Find ("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.BlessStamina));
			} else if (heroGear.BlessIntelligence > 0) {
				trnfTextOptBless.Find ("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(3);
                trnfTextOptBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.BlessIntelligence));
            } else if (heroGear.BlessCritical > 0) {
                trnfTextOptBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(13);
                trnfTextOptBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.BlessCritical));
            }
        }

        trnfImageEqmt.Find ("Item/TextWeapon").GetComponent<Text> ().text = heroGear.GearTypeName;
    }

	/// <summary>
	/// Fills the sell panel for a stackable item and resets the stepper to 1, so a move from this
	/// popup sends one unit unless the stepper is used.
	/// </summary>
	void DisplayHeroItem (HeroItem heroItem, int nCount, bool bOwn) {

		// Show Item
		m_nItemCount = 1;
		Transform trnfImageSell = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo");

		trnfImageSell.Find ("ItemName").GetComponent<Text> ().text = heroItem.Item.Name;
		// Materials follow the same icon and frame rule as DisplayHeroItemImage. Other items
		// always get the grd_01 frame here.
		if (heroItem.Item.ItemType == (int)ItemType.Material) {
			trnfImageSell.Find ("Item/ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId/10*10);
			trnfImageSell.Find ("Item/ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + (heroItem.ItemId%10).ToString("00"));
		} else {
			trnfImageSell.Find ("Item/ImageEquipment").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.Item.ItemId); 
			trnfImageSell.Find ("Item/ImageFrame").GetComponent<Image> ().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_" + 1.ToString("00"));
		}

		trnfImageSell.Find ("Item/TextJob").GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_185"];
		trnfImageSell.Find ("Item/TextJob/Text").GetComponent<Text> ().text = Config.instance.Dic["A03_TXT_213"];

		// The level line turns red and the lock shows only when a requirement exists and the total
		// level is below it.
		if (heroItem.Item.CsRequiredHeroLevel != null && m_character.TotalLevel < heroItem.Item.CsRequiredHeroLevel.Value) {
			string sRed = "FF0000";
			trnfImageSell.Find ("Item/ImageItemLock").gameObject.SetActive (true);
			trnfImageSell.Find ("Item/TextLvl").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRed, Config.instance.Dic["A03_TXT_186"]);
			trnfImageSell.Find ("Item/TextLvl/Text").GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRed, string.Format(Config.instance.Dic ["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel));
		} else {
			trnfImageSell.Find ("Item/ImageItemLock").gameObject.SetActive (false);
			trnfImageSell.Find ("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
			trnfImageSell.Find ("Item/TextLvl/Text").GetComponent<Text> ().text = string.Format (Config.instance.Dic ["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel);
		}

		if (bOwn) {
			trnfImageSell.Find ("Item/ImageBelong").gameObject.SetActive (true);
		} else {
			trnfImageSell.Find ("Item/ImageBelong").gameObject.SetActive (false);
		}

        // The count shown is the selected slot's count, not the nCount argument.
        if (SelectedInventorySlot.Count > 0)
        {
            trnfImageSell.Find("Item/TextCount").gameObject.SetActive(true);
            trnfImageSell.Find("Item/TextCount").GetComponent<Text>().text = SelectedInventorySlot.Count.ToString();
        }
        else
        {
            trnfImageSell.Find("Item/TextCount").gameObject.SetActive(false);
        }
			

        trnfImageSell.Find("Item/TextType").GetComponent<Text>().text = heroItem.Item.ItemTypeName;
        trnfImageSell.Find("TextDescription").GetComponent<Text>().text = heroItem.Item.Description;
        trnfImageSell.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = heroItem.Item.SellingPrice.ToString("#,##0");

        // Clears the onClick listeners of the stepper buttons. The stepper handlers bound in
        // OnCreateEquipmentPopup use OnRepeatClick.
        Button buttonPlus = trnfImageSell.Find("SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<Button>();
        buttonPlus.onClick.RemoveAllListeners();

        Button buttonMinus = trnfImageSell.Find("SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<Button>();
        buttonMinus.onClick.RemoveAllListeners();
        trnfImageSell.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = "1";
    }

	/// <summary>
	/// Raises the shown quantity by one, up to the stack size, and stores it in m_nItemCount. The
	/// label text is parsed on each call and counts as the current value. Example: a stack of 3
	/// that already shows 3 stays at 3.
	/// </summary>
	public void StepperPlus () {
		Text buttonStepperCount = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text> ();

		HeroItem heroItem = SelectedInventorySlot.SlotItem as HeroItem;
		int nHas = SelectedInventorySlot.Count;
		int nCount = int.Parse (buttonStepperCount.text);

        if (nCount < nHas)
        {
            nCount++;
            buttonStepperCount.text = nCount.ToString();
        }
		m_nItemCount = nCount;
    }

	/// <summary>
	/// Lowers the shown quantity by one, never below 1, and stores it in m_nItemCount.
	/// </summary>
	public void StepperMinus () {
		Text buttonStepperCount = m_trnfEqmtInfo.Find ("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text> ();

		HeroItem heroItem = SelectedInventorySlot.SlotItem as HeroItem;
		int nHas = SelectedInventorySlot.Count;
		int nCount = int.Parse (buttonStepperCount.text);
		if (nCount > 1) {
            nCount--;
			buttonStepperCount.text = nCount.ToString();
		}
		m_nItemCount = nCount;
    }

	/// <summary>
	/// Adds one option row under trnfParant with the attribute name and its formatted value. Values
	/// of zero or above use sColor1 and the A03_TXT_209 format. Negative values use sColor2,
	/// A03_TXT_210 and the absolute value, so the sign comes from the format text.
	/// </summary>
	void MakeTextOptRare (Transform trnfParant, int attrid, float nValue, string sColor1 = "FFFFFF", string sColor2 = "FFFFFF") {
		Transform cell = (Instantiate (m_trnfOptPref, trnfParant.position, Quaternion.identity)) as Transform;
		RectTransform rectCell = cell.GetComponent<RectTransform> ();
		rectCell.SetParent(trnfParant);
		rectCell.anchoredPosition3D = new Vector3 (0, 0, 0);
		rectCell.offsetMax = new Vector2(0, 1);
		rectCell.offsetMin = new Vector2(0, 1);
		rectCell.localScale = new Vector3 (1f, 1f, 1f);
		rectCell.localEulerAngles = new Vector3 (0, 0, 0);
		if (nValue >= 0) {
			cell.GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor1, Config.instance.GetAttrName (attrid));
			cell.Find ("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], sColor1, Config.instance.FormatAttributeValue (attrid, nValue));
		} else {
			cell.GetComponent<Text> ().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor2, Config.instance.GetAttrName (attrid));
			cell.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], sColor2, Config.instance.FormatAttributeValue (attrid, Mathf.Abs(nValue)));
        }
	}

	/// <summary>
	/// Ignored while the coroutine builds inventory pages 1 and 2. Otherwise raises
	/// ArrangeInventory with 2.
	/// </summary>
	public void OnArrangeInventory(){
		if(m_isInvenCreating){
			return;
		}
		OnPlaySound ("BTN");
		ArrangeInventory (2);
	}

	/// <summary>
	/// Warehouse arranging is sent straight through GameUI, and is blocked only while
	/// m_isWarehouseCreating is set.
	/// </summary>
	public void OnArrangeWarehouse(){
        if (m_isWarehouseCreating)
        {
            return;
        }
		OnPlaySound("BTN");
        _gameUI.SendArrangeWarehouse();
	}

	/// <summary>
	/// Redraws every owned inventory cell. Locked cells are left as they are.
	/// </summary>
	public void UpdateInventorySlotAll() {
		for (int i = 0; i < m_character.InventorySlotCount; i++) {
			UpdateInventorySlot (i);
		}
	}

	public void UpdateWarehouseSlotAll() {
		for (int i = 0; i < m_character.WarehouseSlotCount; i++) {
			UpdateWarehouseSlot (i);
		}
	}

	/// <summary>
	/// Redraws one inventory cell from the character's current list and clears the pending-move
	/// flag. The page is nSlotNo / 20, so slot 47 is on Grid2. A grid not built yet has no children
	/// and is skipped; its later build draws the current data.
	/// </summary>
	public void UpdateInventorySlot (int nSlotNo) {
		m_bIsMoveItem = false;
		Transform trnfGrid = m_trnfBg.Find ("ImageInventory/List/Grid" + nSlotNo / 20);
		if (trnfGrid.childCount > 0) {
			Transform trnfSlot = trnfGrid.Find ("InvenItem" + nSlotNo.ToString("000"));

			InventorySlot inventorySlot = m_character.InventoryList.Find (a => a.SlotNo == nSlotNo);

			if (inventorySlot == null) {
				ResetSlot (trnfSlot);
			} else {
				ResetSlot (trnfSlot);
				// Any type other than 1 is drawn as an item here.
				if (inventorySlot.SlotItemType == 1) { // Equipment
					DisplayInventoryHeroGear (trnfSlot, inventorySlot);
				} else { // HeroItem
					DisplayInventoryItem (trnfSlot, inventorySlot);
				}
			} 
		}
	}

	/// <summary>
	/// Called when a move fails, so slot clicks work again.
	/// </summary>
	public void UpdateErrorSlot() {
		m_bIsMoveItem = false;
	}

	/// <summary>
	/// Warehouse twin on pages of 24. It leaves m_bIsMoveItem alone; UpdateInventorySlot or
	/// UpdateErrorSlot clears it.
	/// </summary>
	public void UpdateWarehouseSlot (int nSlotNo) {
		Transform trnfGrid = m_trnfBg.Find ("ImageWarehouse/List/Grid" + nSlotNo / 24);
		if (trnfGrid.childCount > 0) {
			Transform trnfSlot = trnfGrid.Find ("WarehouseItem" + nSlotNo.ToString("000"));

			InventorySlot inventorySlot = m_character.WarehouseList.Find (a=>a.SlotNo == nSlotNo);

			if (inventorySlot == null) {
				ResetSlot (trnfSlot);
			} else {
				ResetSlot (trnfSlot);
				if (inventorySlot.SlotItemType == 1) { // Equipment
					DisplayWarehouseHeroGear (trnfSlot, inventorySlot);
				} else { // HeroItem
					DisplayWarehouseItem (trnfSlot, inventorySlot);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes all four gold totals after a gold transfer.
	/// </summary>
	public void UpdateUserGold() {
		m_trnfBg.Find ("Warehouse/ImageGold/Text").GetComponent<Text> ().text = m_character.WarehouseGold.ToString ("#,##0");
		m_trnfBg.Find ("Inventory/ImageGold/Text").GetComponent<Text> ().text = m_character.Gold.ToString ("#,##0");

		m_trnfBg.Find ("Warehouse/ImageBelongGold/Text").GetComponent<Text> ().text = m_character.WarehouseOwnGold.ToString ("#,##0");
		m_trnfBg.Find ("Inventory/ImageBelongGold/Text").GetComponent<Text> ().text = m_character.OwnGold.ToString ("#,##0");
	}

	/// <summary>
	/// Hides every overlay of a cell and restores the default frame, so each redraw starts blank
	/// and an emptied slot shows nothing. The cell prefab must contain all of these children.
	/// </summary>
	void ResetSlot(Transform trnfSlot) {
		trnfSlot.Find ("ImageOption").gameObject.SetActive (false);
		trnfSlot.Find ("ImageEquipment").gameObject.SetActive (false);
		trnfSlot.Find ("ImageBelong").gameObject.SetActive (false);
		trnfSlot.Find ("UpDown").gameObject.SetActive (false);
		trnfSlot.Find ("ImageItemLock").gameObject.SetActive (false);
		trnfSlot.Find ("TextCount").gameObject.SetActive (false);
		trnfSlot.Find ("ImageItemDis").gameObject.SetActive (false);
		trnfSlot.Find ("ImageItemDis/Image").gameObject.SetActive (false);
		trnfSlot.Find ("Value").gameObject.SetActive (false);
		trnfSlot.Find ("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "grd_01");
	}

	/// <summary>
	/// Opens the warehouse extension popup for a locked slot. The Extend button captures nSlotNo,
	/// so the listeners are bound again on every call. The popup shows only for slots at or past
	/// the owned count. Slots gained are nSlotNo - count + 1: 60 owned and slot 62 clicked gives 3.
	/// </summary>
	public void OpenExtendSlot (int nSlotNo) {
        if (m_trnfExtSlot == null)
        {
            OnCreateWarehouseExtendPopup();
        }

		m_trnfExtSlot.Find ("PopupBackground/ButtonExtend").GetComponent<Button>().onClick.RemoveAllListeners ();
		m_trnfExtSlot.Find ("PopupBackground/ButtonExtend").GetComponent<Button>().onClick.AddListener (() => this.OnExtendWarehouseSlots (nSlotNo));
		m_trnfExtSlot.Find ("PopupBackground/ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners ();
		m_trnfExtSlot.Find ("PopupBackground/ButtonCancel").GetComponent<Button>().onClick.AddListener (new UnityEngine.Events.UnityAction (CloseExtendSlot));
		m_trnfExtSlot.Find ("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners ();
		m_trnfExtSlot.Find ("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener (new UnityEngine.Events.UnityAction (CloseExtendSlot));

		if (m_character.WarehouseSlotCount <= nSlotNo) {
			m_trnfExtSlot.gameObject.SetActive (true);
			m_nSlotNo = nSlotNo;
			m_nExtCnt = nSlotNo - m_character.WarehouseSlotCount + 1;
			m_trnfExtSlot.Find ("PopupBackground/ImageBackground/TextExtSlot/Image/Text").GetComponent<Text> ().text = m_nExtCnt.ToString ();
			DisplayExtendsReq ();
			// From here Update refreshes DisplayExtendsReq every frame until CloseExtendSlot.
			bTimer = true;
		}
	}

    /// <summary>
    /// Handler for the character popup's ExtendSlots. It raises ExtendInvenSlots with 1 and the
    /// slot number, then closes that popup.
    /// </summary>
    void OnExtendInvenSlots(int nSlotNo)
    {
        ExtendInvenSlots(1, nSlotNo);
        m_popCharcPopupCtrl.CloseExtendSlot();
    }

    /// <summary>
    /// The value passed on is the clicked slot number captured by OpenExtendSlot.
    /// </summary>
    void OnExtendWarehouseSlots(int nSlotCnt)
    {
        ExtendSlots(nSlotCnt);
        CloseExtendSlot();
    }

    /// <summary>
    /// Hides the popup and stops the per-frame refresh in Update.
    /// </summary>
    void CloseExtendSlot()
    {
        m_trnfExtSlot.gameObject.SetActive(false);
        bTimer = false;
    }

    /// <summary>
    /// Redraws the grid after the warehouse slot count grows. The cell at the new count gets the
    /// add button unless all 120 slots (five pages of 24) are owned. Then the newly owned cells are
    /// cleared, walking back from the last owned one: markers are removed and the image resized, up
    /// to and including the cell that still shows the old add button.
    /// </summary>
    public void UpdateExtendWarehouseSlot () {
		int nPage = (m_character.WarehouseSlotCount - 1) / 24;

		if (m_character.WarehouseSlotCount < 120) {
			Transform trnfGrid = m_trnfBg.Find ("ImageWarehouse/List/Grid" + m_character.WarehouseSlotCount / 24);
			Transform trnfSlot = trnfGrid.Find ("WarehouseItem" + m_character.WarehouseSlotCount.ToString("000"));
			Image img = trnfSlot.Find ("ImageEquipment").GetComponent<Image> ();

			img.sprite = Config.instance.LoadBundleAsset<Sprite> ("gui_equipments", "btn_add");
            img.SetNativeSize();
        }
		int nSlotIndex = m_character.WarehouseSlotCount - 1;
		// Example: growing from 60 to 63 slots clears cells 62, 61 and 60, and stops at 60, the
		// old add-button cell.
		for (int i = nSlotIndex; i >= 0; i--) {
			Transform trnfGrid = m_trnfBg.Find ("ImageWarehouse/List/Grid" + i / 24);
			Transform trnfSlot = trnfGrid.Find ("WarehouseItem" + i.ToString ("000"));
			Transform trnfImageEqmt = trnfSlot.Find ("ImageEquipment");
			trnfImageEqmt.gameObject.SetActive (false);
            if (trnfImageEqmt.childCount > 0)
            {
                Destroy(trnfImageEqmt.GetChild(0).gameObject);
            }

            RectTransform rect = trnfSlot.Find("ImageEquipment").GetComponent<RectTransform>();
            rect.sizeDelta = new Vector3(142,143);

            if (trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite.name == "btn_add") {
				break;
			}
		}

		DisplayInventoryItemList ();
		DisplayWarehouseItemList ();
	}

    /// <summary>
    /// Inventory twin with pages of 20 and a limit of 100 slots. Unlike the warehouse version it
    /// does not call SetNativeSize on the new add button.
    /// </summary>
    public void UpdateExtendWarehouseInvenSlot()
    {
        int nPage = (Config.instance.SelectedPlayCharacter.InventorySlotCount - 1) / 20;

        if (Config.instance.SelectedPlayCharacter.InventorySlotCount < 100)
        {
            Transform trnfGrid = m_trnfBg.Find("ImageInventory/List/Grid" + Config.instance.SelectedPlayCharacter.InventorySlotCount / 20);
            Transform trnfSlot = trnfGrid.Find("InvenItem" + Config.instance.SelectedPlayCharacter.InventorySlotCount.ToString("000"));
            Image img = trnfSlot.Find("ImageEquipment").GetComponent<Image>();

            img.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
        }
        int nSlotIndex = Config.instance.SelectedPlayCharacter.InventorySlotCount-1;
        for (int i = nSlotIndex; i >= 0; i--)
        {
            Transform trnfGrid = m_trnfBg.Find("ImageInventory/List/Grid" + i / 20);
            Transform trnfSlot = trnfGrid.Find("InvenItem" + i.ToString("000"));
            Transform trnfImageEqmt = trnfSlot.Find("ImageEquipment");
            trnfImageEqmt.gameObject.SetActive(false);
            if (trnfImageEqmt.childCount > 0)
            {
                Destroy(trnfImageEqmt.GetChild(0).gameObject);
            }

            RectTransform rect = trnfSlot.Find("ImageEquipment").GetComponent<RectTransform>();
            rect.sizeDelta = new Vector3(142, 143);

            if (trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite.name == "btn_add")
            {
                break;
            }
        }

        DisplayInventoryItemList();
        DisplayWarehouseItemList();
    }

    /// <summary>
    /// Computes the remaining time and diamond cost shown in the warehouse extension popup. The
    /// next slot's cost follows the recipe rule of CheckFreeWarehouseExtendSlot, but with float
    /// seconds per five diamonds. Slots beyond the next add the recipes' cost difference.
    /// </summary>
    private void DisplayExtendsReq()
	{
        int nPassedTime = (int)(m_character.WarehouseExtendLoginDuration + (Time.realtimeSinceStartup - m_character.WarehouseRealtimeSinceStartup));
        int nDuration = 0;
        int nTime = 0;
        int nReqDia = 0;
        int nHour = 0;
        int nMinute = 0;
        int nSecond = 0;
        float nDiaSecond = 0;
        int nLeftSeconds = 0;

        WarehouseSlotExtendRecipe cobjWarExtsRecipe = Config.instance.WarehouseSlotExtendRecipeList.Find(a=>a.SlotNo == m_character.WarehouseSlotCount);

        if (m_character.WarehouseSlotCount == 60)
        {
            nTime = cobjWarExtsRecipe.RequiredTime;
            nReqDia = cobjWarExtsRecipe.UnOwnDia;
        }
        else
        {
            WarehouseSlotExtendRecipe cobjBeforeWarExtsRecipe = Config.instance.WarehouseSlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.WarehouseSlotCount - 1);

            nTime = cobjWarExtsRecipe.RequiredTime - cobjBeforeWarExtsRecipe.RequiredTime;
            nReqDia = cobjWarExtsRecipe.UnOwnDia - cobjBeforeWarExtsRecipe.UnOwnDia;
        }

        // Float here, so 3600 seconds for 7 diamonds gives about 2571.4 seconds per block, where
        // the marker checks use the truncated 2570.
        nDiaSecond = nTime * 1.0f / nReqDia * 5;
        nLeftSeconds = nTime - nPassedTime;

        if (nLeftSeconds > 0)
        {
			// The remainder after hours is split into minutes and seconds: 3725 seconds left shows
			// 01:02:05.
			nHour = nLeftSeconds / 3600;
			nMinute = (nLeftSeconds % 3600);
			nSecond = nMinute % 60;
			nMinute = nMinute / 60;
            // Cost in blocks of five diamonds, rounded up. With no time left the label shows the
            // A03_TXT_269 text and the cost is 0.
            nDuration = (int)Mathf.Ceil(((nLeftSeconds * 1f) / nDiaSecond)) * 5;
            m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextTime/Image/Text").GetComponent<Text>().text = string.Format("{0}:{1}:{2}", nHour.ToString("00"), nMinute.ToString("00"), nSecond.ToString("00"));
		}
        else
        {
			nDuration = 0;
			m_trnfExtSlot.Find("PopupBackground/ImageBackground/TextTime/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_269"];
        }
		
		// For a target beyond the next slot, adds the UnOwnDia difference between the target's
		// recipe and the next slot's recipe: values of 10 and 40 add 30.
		if (m_nSlotNo - m_character.WarehouseSlotCount >= 1) {
            WarehouseSlotExtendRecipe cobjSlotExtRecipe2 = Config.instance.WarehouseSlotExtendRecipeList.Find(a=>a.SlotNo == m_nSlotNo);

            nDuration += (cobjSlotExtRecipe2.UnOwnDia - cobjWarExtsRecipe.UnOwnDia);
        }
		m_trnfExtSlot.Find ("PopupBackground/ImageBackground/TextDia/Image/Text").GetComponent<Text>().text = nDuration.ToString();
	}

	/// <summary>
	/// Single route for sounds, so every sound reaches the PlaySound subscriber.
	/// </summary>
	public void OnPlaySound(string sSnd) {
		PlaySound (sSnd);
	}

	/// <summary>
	/// Opens the gold popup with the amount reset to "0", and binds its close and amount buttons
	/// again.
	/// </summary>
	public void DisplayGoldManagement () {
        if (m_trnfGdmBg == null)
        {
            OnCreatePopupGoldManagementPopup();
        }

        m_sInputGoldValues = "0";
        m_trnfGdmBg.Find("PopupBackground/GoldQuantity/ButtonInputGoldQuantity/Text").GetComponent<Text>().text = m_sInputGoldValues;

        m_trnfGdmBg.gameObject.SetActive(true);
		m_trnfGdmBg.Find ("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners ();
		m_trnfGdmBg.Find ("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener (new UnityEngine.Events.UnityAction (CloseGoldManagement));

        Button buttonOpenGoldInputPopup = m_trnfGdmBg.Find("PopupBackground/GoldQuantity/ButtonInputGoldQuantity").GetComponent<Button>();
        buttonOpenGoldInputPopup.onClick.RemoveAllListeners();
        buttonOpenGoldInputPopup.onClick.AddListener(new UnityEngine.Events.UnityAction(DisplayGoldInputPopup));

        
    }

	/// <summary>
	/// Deposits the typed amount from the source chosen by the toggles: ToggleGold draws on Gold,
	/// ToggleBelongGold on OwnGold and is sent with true. An amount above the balance shows a toast
	/// and leaves the popup open. A valid one closes it and shows a confirmation. With neither
	/// toggle on nothing happens.
	/// </summary>
	public void OnStoreGold () {
		// InputGold limits the string to nine digits, at most 999,999,999, which fits in
		// int.Parse.
		long nGold = int.Parse (m_sInputGoldValues);
		if (m_trnfGdmBg.Find ("PopupBackground/ImageGoldManagement/Toggles/ToggleGold").GetComponent<Toggle> ().isOn) {
			if (nGold <= m_character.Gold) {
				_gameUI.SendWarehouseDepositGold (nGold, false);
				m_trnfGdmBg.gameObject.SetActive (false);
				DisplayToast (string.Format(Config.instance.Dic["A06_TXT_005"], nGold));
			} else {
				DisplayToast (Config.instance.Dic["A06_TXT_009"]);
			}
		} else if (m_trnfGdmBg.Find ("PopupBackground/ImageGoldManagement/Toggles/ToggleBelongGold").GetComponent<Toggle> ().isOn) {
			if (nGold <= m_character.OwnGold) {
				_gameUI.SendWarehouseDepositGold (nGold, true);
				m_trnfGdmBg.gameObject.SetActive (false);
				DisplayToast (string.Format(Config.instance.Dic["A06_TXT_006"], nGold));
			} else {
				DisplayToast (Config.instance.Dic["A06_TXT_010"]);
			}
		}
	}

	/// <summary>
	/// Withdraws in the same way, checked against the warehouse balances WarehouseGold and
	/// WarehouseOwnGold.
	/// </summary>
	public void OnPullGold () {
		long nGold = int.Parse (m_sInputGoldValues);
		if (m_trnfGdmBg.Find ("PopupBackground/ImageGoldManagement/Toggles/ToggleGold").GetComponent<Toggle> ().isOn) {
			if (nGold <= m_character.WarehouseGold) {
				_gameUI.SendWarehouseWithdrawGold (nGold, false);
				m_trnfGdmBg.gameObject.SetActive (false);
				DisplayToast (string.Format(Config.instance.Dic["A06_TXT_007"], nGold));
			} else {
				DisplayToast (Config.instance.Dic["A06_TXT_009"]);
			}
		} else if (m_trnfGdmBg.Find ("PopupBackground/ImageGoldManagement/Toggles/ToggleBelongGold").GetComponent<Toggle> ().isOn) {
			if (nGold <= m_character.WarehouseOwnGold) {
				_gameUI.SendWarehouseWithdrawGold (nGold, true);
				m_trnfGdmBg.gameObject.SetActive (false);
				DisplayToast (string.Format(Config.instance.Dic["A06_TXT_008"], nGold));
			} else {
				DisplayToast (Config.instance.Dic["A06_TXT_010"]);
			}
		}
	}

	public void CloseGoldManagement () {
		m_trnfGdmBg.gameObject.SetActive (false);
	}

	/// <summary>
	/// Also switches the auto-insert button to its on face.
	/// </summary>
	public void AutoInsertOn () {
		m_bAutoInsert = true;
		m_trnfBg.Find ("Warehouse/ButtonAutoInsert/InsertOn").gameObject.SetActive (true);
		m_trnfBg.Find ("Warehouse/ButtonAutoInsert/InsertOff").gameObject.SetActive (false);
	}

	/// <summary>
	/// Also switches the auto-insert button to its off face.
	/// </summary>
	public void AutoInsertOff () {
		m_bAutoInsert = false;
		m_trnfBg.Find ("Warehouse/ButtonAutoInsert/InsertOn").gameObject.SetActive (false);
		m_trnfBg.Find ("Warehouse/ButtonAutoInsert/InsertOff").gameObject.SetActive (true);
	}


	/// <summary>
	/// Opens the keypad, creating it on first use, with the amount reset to "0".
	/// </summary>
	public void DisplayGoldInputPopup () {
        if (m_trnfGdInput == null)
        {
            OnCreateGoldInputPopup();
        }
        m_trnfGdInput.gameObject.SetActive(true);
		m_sInputGoldValues = "0";
		m_trnfGdInput.Find ("PopupBackground/ImageGoldQuantity/Text").GetComponent<Text> ().text = m_sInputGoldValues;
		m_trnfGdInput.Find ("PopupBackground/ButtonClose").GetComponent<Button> ().onClick.AddListener (new UnityEngine.Events.UnityAction (CloseGoldInputPopup));
	}

	public void CloseGoldInputPopup () {
		m_trnfGdInput.gameObject.SetActive (false);
	}

	/// <summary>
	/// Handles one keypad press. The key is the button's name with the Button prefix removed, so
	/// Button7 gives "7".
	/// </summary>
	public void InputGold (Transform button) {
		string sNum = button.name.Replace ("Button", string.Empty);
		if (sNum == "Del") {
			// Del removes the last digit and falls back to "0": "120" becomes "12", and "5"
			// becomes "0".
			if (m_sInputGoldValues.Length > 0 && m_sInputGoldValues != "0") {
				m_sInputGoldValues = m_sInputGoldValues.Remove (m_sInputGoldValues.Length - 1);
			}
			if (m_sInputGoldValues == string.Empty) {
				m_sInputGoldValues = "0";
			}
		} else if (sNum == "Ok") {
            // Ok copies the typed amount into the gold popup's label and hides the keypad. The
            // value itself is already in m_sInputGoldValues for the store and withdraw handlers.
            m_trnfGdmBg.Find("PopupBackground/GoldQuantity/ButtonInputGoldQuantity/Text").GetComponent<Text>().text = m_sInputGoldValues;
            m_trnfGdInput.gameObject.SetActive(false);
		} else {
			// A lone "0" is replaced, not extended, so "0" followed by 7 gives "7".
			if (m_sInputGoldValues == "0") {
				m_sInputGoldValues = string.Empty;
			}
			int nNum = int.Parse (sNum);
            // Nine digits at most. A tenth press shows a toast and resets the amount to "0".
            if (m_sInputGoldValues.Length < 9) {
                m_sInputGoldValues += nNum.ToString ();
            }
            else
            {
                _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_007"], 0, ToastPosition.Center);
                m_sInputGoldValues = "0";
            }
		}
		m_trnfGdInput.Find ("PopupBackground/ImageGoldQuantity/Text").GetComponent<Text> ().text = m_sInputGoldValues;
	}

	/// <summary>
	/// Every toast of this popup is shown centred through GameUI with 0 as the second argument.
	/// </summary>
	public void DisplayToast(string sText) {
        _gameUI.DisplayToastMessage(sText, 0, ToastPosition.Center);
    }

    /// <summary>
    /// Writes the tier through the A03_TXT_437 format in white with a dark outline; a null
    /// transform is ignored. An Outline is added if the text has none, and its settings are applied
    /// on every call, so a prefab outline is overwritten too.
    /// </summary>
    private void SetTierTextColor(Transform trText, int nTier)
    {
        if(trText == null) { return; }

        Text gear_tier = trText.GetComponent<Text>();
        gear_tier.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
        gear_tier.color = new Color32(255, 255, 255, 255);       //#FFFFFF

        Outline gear_outline = trText.GetComponent<Outline>();
        if (gear_outline == null) {
            gear_outline = trText.gameObject.AddComponent<Outline>();
            gear_outline.effectColor = new Color32(44, 40, 37, 255);  //# 2C2825
            gear_outline.effectDistance = new Vector2(1, -1);
            gear_outline.useGraphicAlpha = true;
        }
        gear_outline.effectColor = new Color32(44, 40, 37, 255);  //# 2C2825
        gear_outline.effectDistance = new Vector2(1, -1);
        gear_outline.useGraphicAlpha = true;

        trText.gameObject.SetActive(true);

    }

}
