/*
 * Runs a tabbed gacha-shop popup: each toggle under Toggles shows a matching panel under Displays,
 * and every panel except the first is instantiated from the gui_shop bundle the first time its tab
 * turns on. Panel 1 holds an item pick-warehouse grid beside the character's inventory grid, and
 * panel 2 holds a pet inventory beside a pick-pet warehouse. All four are paged ScrollSnaps of 20
 * slots per page; item pages are built one ahead of the page in view, and pet pages are all built
 * at once. Slot clicks read the selected character from Config.instance and either open a lazily
 * created info popup under Canvas2 or start a withdrawal through GameUI or the public events.
 * Withdraw and arrange requests share the m_bIsReceive gate, and Init must run first because every
 * lookup starts from the background transform it finds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class PopupNewGachaShopControl : MonoBehaviour
{
    #region PrivateVar
    /// <summary>
    /// Root of every path lookup in the class. Init finds it, so any toggle handler, display
    /// builder or popup filler that runs before Init would dereference null.
    /// </summary>
    private Transform m_trPopupBackground;

    private GameObject m_goGachaEffect;         // 이펙트

    /// <summary>
    /// Loaded once in Init and cloned twenty times per page by SetInventoryPage and
    /// SetWarehousePage. Its children (ImageEquipment, ImageFrame, TextCount, UpDown and the rest)
    /// are the names ResetSlot and the Display* methods look up.
    /// </summary>
    private GameObject m_goPrefabInventorySlot; // Inventory슬롯 Prefab
    /// <summary>
    /// Cloned twenty times per page by both pet page builders. Its child set differs from the item
    /// slot prefab, which is why ResetSlot takes an isPet flag.
    /// </summary>
    private GameObject m_goPrefabPetSlot;       // Pet슬롯 Prefab
    /// <summary>
    /// Cloned by MakeTextOptRare for each comparison or rare-option row in the gear info popup. The
    /// row's own Text takes the attribute name and its child "Text" takes the value.
    /// </summary>
    private GameObject m_goPrefabOptionText;    // 옵션

    /// <summary>
    /// Null until DisplayPopupEquipmentInfo first instantiates the popup under Canvas2. After that
    /// the same instance is re-shown for every item or gear, and CloseEquipmentInfo only
    /// deactivates it.
    /// </summary>
    private Transform m_trPanelEquipmentInfo;   // 장비 정보창 Trans
    /// <summary>
    /// Created once by CreatePopupPetInfo and reused for every pet shown. Its close button, the
    /// warehouse equip button and ChangePetWithdrawMode hide it rather than destroy it.
    /// </summary>
    private Transform m_trPanelPetInfo;         // Pet 정보창 Trans

    private GameUI m_gameUI;
    /// <summary>
    /// Item withdraw mode for panel 1. When true, a click on a warehouse slot withdraws the item at
    /// once; when false, the click opens the info popup, whose out button withdraws instead.
    /// AutoInsertOn and AutoInsertOff set it.
    /// </summary>
    private bool m_bIsItemWithdrawAuto = true;
    /// <summary>
    /// Pet withdraw mode for panel 2, read by each warehouse slot's click listener when it fires.
    /// Switching modes therefore takes effect without rebuilding slots. InitPetWarehouse stores the
    /// inverse of the wanted start value because ChangePetWithdrawMode flips it once at the end of
    /// setup.
    /// </summary>
    private bool m_bIsPetWithdrawAuto = true;
    /// <summary>
    /// Request gate shared by item withdrawal, both item arrange buttons, pet withdrawal and both
    /// pet arrange buttons. Each of these returns at once while it is false, and each except item
    /// withdrawal sets it false before sending.
    /// </summary>
    private bool m_bIsReceive = true;
    /// <summary>
    /// Slot last found by ClickInventorySlot. OnPutItemInventory sends its count and slot number,
    /// so a slot click has to come before the out button or an auto-mode withdrawal.
    /// </summary>
    private InventorySlot m_selectedInventorySlot;
    /// <summary>
    /// Created by OnCreatePopupCharacterPopup the first time an empty slot at or beyond the
    /// inventory capacity is clicked. After that it is reused, so its event subscriptions are added
    /// once.
    /// </summary>
    private PopupCharacterPopupControl m_popupCharacterCtrl;
    /// <summary>
    /// Last page index reported by each ScrollSnap. Starting at -1 means the first report of page 0
    /// is not mistaken for a repeat, so that report still lights page toggle 0 and builds page 1.
    /// </summary>
    private int m_nPageItemInventory = -1;
    private int m_nPageItemWarehouse = -1;
    private int m_nPagePetInventory = -1;
    private int m_nPagePetWarehouse = -1;
    private int m_nSelectedIndex = 0;
    private bool m_bIsMoveItem = false;
    private int m_nCountItem = 0;
    /// <summary>
    /// Built-page flags for the item inventory grid. Five entries match the page cap in
    /// OnInventoryPageChange, pages 0 to 4, which gives slots 0 to 99 at 20 per page.
    /// </summary>
    private bool[] m_bIsInitPagesItemInventory = new bool[5];
    /// <summary>
    /// Built-page flags for the item warehouse grid, indexed by the page number that
    /// SetWarehousePage receives.
    /// </summary>
    private bool[] m_bIsInitPagesItemWarehouse = new bool[] { false, false, false, false, false };
    /// <summary>
    /// Built-page flags for the pet inventory grid. Six entries cover pages 0 to 5, which is slots
    /// 0 to 119.
    /// </summary>
    private bool[] m_bIsInitPagesPetInventory = new bool[6];
    private bool[] m_bIsInitPagesPetWarehouse = new bool[] { false, false, false, false, false, false };
    /// <summary>
    /// Shared by panels 1 and 2. CreateDisplay case 1 assigns the item ScrollSnaps and
    /// InitPetWarehouse later reassigns them to the pet ones; handlers subscribed to the earlier
    /// components stay attached to those components.
    /// </summary>
    private ScrollSnap m_snapInventory;
    private ScrollSnap m_snapWarehouse;
    #endregion

    #region PublicEvent
    /// <summary>
    /// Raised with "BTN" for button clicks through PlayButtonSound and several button listeners.
    /// OnCreatePopupCharacterPopup also forwards the character popup's sound requests to it.
    /// </summary>
    public event PlaySoundDelegate OnPlaySound;                 // PopupShop_Event

    /// <summary>
    /// Raised by SendPickPetWarehouseWithdraw with the slot number, and only after that number is
    /// found in the pick-pet warehouse list.
    /// </summary>
    public event SendSlotNumDelegate OnSendPickPetWarehouseWithdraw;    // Pet - Pick

    /// <summary>
    /// Raised by OnExtendSlots with inventory type 2 and the slot count chosen in the character
    /// popup.
    /// </summary>
    public event ExtendSlotsDelegate ExtendSlots;               // Item
    /// <summary>
    /// Raised with 5 by OnArrangeInventory once the request gate allows it.
    /// </summary>
    public event ArrangeInventoryDelegate ArrangeInventory;     // Item
    /// <summary>
    /// Raised by SendArrangePetInventory and SendArrangePickPetWarehouse respectively, each after
    /// the request gate check closes the gate.
    /// </summary>
    public event SendVoidDelegate OnSendArrangePetInventory;    // Pet
    public event SendVoidDelegate OnSendArrangePickPetWarehouse;// Pet

    #endregion 


    /// <summary>
    /// Unity calls Awake once, when the component is loaded, so the popup is wired before other
    /// scripts call its public methods in their Start.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Finds GameUI and the popup background, loads the three slot and option prefabs, localizes
    /// the title and first three tab labels, then wires every tab toggle. Turning Toggle0 on at the
    /// end is what shows the first panel.
    /// </summary>
    private void Init()
    {
        // GameObject.Find only returns active objects; if no active object is named GameUI,
        // GetComponent on null throws here and nothing below runs.
        m_gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        m_trPopupBackground = transform.Find("PopupBackground");

        m_goPrefabInventorySlot = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "InvenItem");
        m_goPrefabPetSlot = Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PetInvenSlot");
        m_goPrefabOptionText = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt");

        // Config.instance.Dic is indexed directly, so a key missing from the loaded text table
        // throws KeyNotFoundException instead of showing an empty label.
        m_trPopupBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A21_NAME_010"];
        m_trPopupBackground.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_104"];
        m_trPopupBackground.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_105"];
        m_trPopupBackground.Find("Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_106"];

        Transform tr = m_trPopupBackground.Find("Toggles");
        // One listener per child of Toggles. The children must be named Toggle0 to Toggle{n-1},
        // since each is found by the loop index rather than by GetChild.
        for (int i = 0; i < tr.childCount; i++)
        {
            // A copy per iteration is needed because a C# for loop shares one variable across
            // iterations; a lambda capturing i would see its final value, childCount, and every
            // tab would report the same index.
            int nIndex = i;
            Toggle toggle = tr.Find("Toggle" + nIndex).GetComponent<Toggle>();
            // The lambda ignores the new value it is given and passes the toggle itself, so the
            // handler reads toggle.isOn to tell a turn-on from a turn-off.
            toggle.onValueChanged.AddListener((value) => OnValueChangedEventListener(toggle, nIndex));
        }
        // Toggle.isOn only raises onValueChanged when the value changes. If Toggle0 is already on
        // in the prefab, no event fires here and the first panel keeps whatever state the prefab
        // gives it.
        m_trPopupBackground.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Shows or hides the tab's panel and restyles its label. A turn-on records the index, reuses
    /// or builds the panel, installs the click sound and makes the label 32 px in the dark colour;
    /// a turn-off hides the panel of the last recorded index and sets the label back to 30 px in
    /// the light colour.
    /// </summary>
    private void OnValueChangedEventListener(Toggle toggle, int nToggleIndex)
    {
        Text textToggle = toggle.transform.Find("Label").GetComponent<Text>();
        if (toggle.isOn)
        {
            m_nSelectedIndex = nToggleIndex;
            // An existing panel is reactivated rather than rebuilt, so the slot grids, flags and
            // listeners that CreateDisplay set up survive tab switches.
            if (m_trPopupBackground.Find("Displays/Display" + m_nSelectedIndex) != null)
            {
                m_trPopupBackground.Find("Displays/Display" + m_nSelectedIndex).gameObject.SetActive(true);
            }
            else
            {
                // First visit for this index. CreateDisplay returns at once for 0, so a panel for
                // tab 0 is shown only if it is already in the popup prefab.
                CreateDisplay(m_nSelectedIndex);
            }

            // Replaces all EventTrigger entries on the toggle with one PointerClick entry, so
            // turning the same tab on again does not stack extra sounds. The toggle needs an
            // EventTrigger component or this throws.
            InsertSoundEvent(toggle.GetComponent<Transform>(), 1);      // PopupShop_Event

            textToggle.fontSize = 32;
            textToggle.resizeTextMaxSize = 32;
            textToggle.color = new Color32(109, 60, 30, 255);
        }
        else
        {
            // Uses m_nSelectedIndex, the index recorded by the last turn-on, not this toggle's own
            // index, to choose which panel to hide.
            if (m_trPopupBackground.Find("Displays/Display" + m_nSelectedIndex) != null)
            {
                m_trPopupBackground.Find("Displays/Display" + m_nSelectedIndex).gameObject.SetActive(false);
            }

            textToggle.fontSize = 30;
            textToggle.resizeTextMaxSize = 30;
            textToggle.color = new Color32(219, 167, 113, 255);
        }
    }


    /// <summary>
    /// Instantiates the prefab named NewGacha_Display{n} from the gui_shop bundle under Displays,
    /// then wires that panel's contents by index: 1 is the item warehouse and inventory, 2 the pet
    /// warehouse and inventory.
    /// </summary>
    private void CreateDisplay(int nDisplayNum)
    {
        if (nDisplayNum == 0)
        {
            return;
        }

        Transform trDisplays = m_trPopupBackground.Find("Displays");
        Transform trToggles = m_trPopupBackground.Find("Toggles");

        // SetParent keeps the world transform by default, so the anchored position and scale are
        // reset right after parenting to place the panel at the Displays origin at unit scale.
        Transform trDisplay = Instantiate<GameObject>(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "NewGacha_Display" + nDisplayNum)).transform;
        trDisplay.SetParent(trDisplays);
        trDisplay.name = "display" + nDisplayNum;
        RectTransform rtDisplay = trDisplay.GetComponent<RectTransform>();
        rtDisplay.anchoredPosition3D = Vector3.zero;
        rtDisplay.localScale = new Vector3(1f, 1f, 1f);

        switch (nDisplayNum)
        {
            case 0:
                break;
            case 1:
                // The item withdraw mode is kept in PlayerPrefs. On a first run the key is stored
                // as 1, and 1 selects auto mode.
                if (!PlayerPrefs.HasKey("UserPickWarehouseAuto"))
                {
                    PlayerPrefs.SetInt("UserPickWarehouseAuto", 1);
                }

                // A stored 1 calls AutoInsertOn, which sets auto mode and shows ButtonAuto; any
                // other value calls AutoInsertOff, which sets manual mode and shows ButtonManual.
                if (PlayerPrefs.GetInt("UserPickWarehouseAuto") == 1)
                {
                    AutoInsertOn();
                }
                else
                {
                    AutoInsertOff();
                }

                m_snapInventory = m_trPopupBackground.Find("Displays/Display1/ImageRightBg/ImageInventory").GetComponent<ScrollSnap>();
                m_snapWarehouse = m_trPopupBackground.Find("Displays/Display1/ImageLeftBg/ImageWarehouse").GetComponent<ScrollSnap>();

                // Warehouse grids and page toggles are created first because SetWarehousePage
                // below looks up Grid{n} under the list and would get null without them.
                OnCreateWarehousePages();
                InitUserProperty();

                // Subscribed once per panel creation, since CreateDisplay runs only the first time
                // a tab is opened.
                m_snapInventory.onPageChange += OnInventoryPageChange;
                m_snapWarehouse.onPageChange += OnWarehousePageChange;

                // Pages 0 and 1 of both grids are built up front so the neighbour page already
                // exists when the user first swipes. After that the page-change handlers build one
                // page ahead: landing on page 2 builds page 3.
                SetInventoryPage(0);
                SetInventoryPage(1);
                SetWarehousePage(0);
                SetWarehousePage(1);

                // RemoveAllListeners only clears listeners added from script, so these re-adds
                // never double up. ButtonAuto switches to manual and ButtonManual switches to
                // auto: the visible button names the current mode, and clicking it flips to the
                // other.
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonArrange").GetComponent<Button>().onClick.RemoveAllListeners();
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonArrange").GetComponent<Button>().onClick.AddListener(OnArrangeWarehouse);
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonArrange").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));        // PopupShop_Event
                m_trPopupBackground.Find("Displays/Display3/ImageRightBg/ButtonArrange").GetComponent<Button>().onClick.RemoveAllListeners();
                m_trPopupBackground.Find("Displays/Display3/ImageRightBg/ButtonArrange").GetComponent<Button>().onClick.AddListener(OnArrangeInventory);
                m_trPopupBackground.Find("Displays/Display3/ImageRightBg/ButtonArrange").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));       // PopupShop_Event
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonAuto").GetComponent<Button>().onClick.RemoveAllListeners();
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonAuto").GetComponent<Button>().onClick.AddListener(AutoInsertOff);
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonAuto").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));       // PopupShop_Event
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonManual").GetComponent<Button>().onClick.RemoveAllListeners();
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonManual").GetComponent<Button>().onClick.AddListener(AutoInsertOn);
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonManual").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));       // PopupShop_Event

                // A21_BTN_078 and A21_BTN_079 label the auto and manual buttons; A21_BTN_080
                // labels both arrange buttons.
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonAuto/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_078"];
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonManual/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_079"];
                m_trPopupBackground.Find("Displays/Display3/ImageLeftBg/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_080"];
                m_trPopupBackground.Find("Displays/Display3/ImageRightBg/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_080"];

                // Clears the notice mark on Toggle3 once this panel has been opened.
                m_trPopupBackground.Find("Toggles/Toggle3/ContentsNoticeMark").gameObject.SetActive(false);

                break;
            case 2:
                // The whole pet panel setup, page building and button wiring, lives in
                // InitPetWarehouse. Afterwards the notice mark on Toggle4 is cleared.
                InitPetWarehouse();
                m_trPopupBackground.Find("Toggles/Toggle4/ContentsNoticeMark").gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Callback from the character popup's extend view: it raises ExtendSlots with inventory type 2
    /// and the chosen slot count, then closes that view.
    /// </summary>
    private void OnExtendSlots(int nSlotCnt)
    {
        ExtendSlots(2, nSlotCnt);
        m_popupCharacterCtrl.CloseExtendSlot();
    }

    /// <summary>
    /// Builds the character popup under Canvas2 and stretches it to fill the canvas with zero
    /// offsets. It then subscribes the slot-extend callback and forwards sound requests.
    /// ClickInventorySlot only calls this while m_popupCharacterCtrl is null, so both subscriptions
    /// happen once.
    /// </summary>
    private void OnCreatePopupCharacterPopup()
    {
        GameObject goPopupCharacterPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "PanelPopupCharacterPopup"));
        RectTransform rtPopupCharacter = goPopupCharacterPopup.transform.GetComponent<RectTransform>();
        rtPopupCharacter.name = "PanelPopupCharacterPopup";
        rtPopupCharacter.SetParent(GameObject.Find("Canvas2").transform);
        rtPopupCharacter.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rtPopupCharacter.offsetMax = new Vector2(0f, 0f);
        rtPopupCharacter.offsetMin = new Vector2(0f, 0f);
        rtPopupCharacter.localScale = new Vector3(1f, 1f, 1f);
        rtPopupCharacter.localEulerAngles = new Vector3(0f, 0f, 0f);
        m_popupCharacterCtrl = goPopupCharacterPopup.GetComponent<PopupCharacterPopupControl>();
        m_popupCharacterCtrl = rtPopupCharacter.GetComponent<PopupCharacterPopupControl>();
        m_popupCharacterCtrl.ExtendSlots += OnExtendSlots;
        // OnPlaySound.Invoke binds to the delegate instance that exists at this moment. Handlers
        // added to OnPlaySound later are not reached through the character popup, and if
        // OnPlaySound is null here the conversion throws NullReferenceException.
        m_popupCharacterCtrl.PlaySound += OnPlaySound.Invoke;
    }

    /// <summary>
    /// Hides the shared equipment popup if it exists and does nothing if it was never created. The
    /// same popup serves gear, item and quest views.
    /// </summary>
    public void CloseEquipmentInfo()
    {
        if (m_trPanelEquipmentInfo != null)
        {
            m_trPanelEquipmentInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Withdraws a pet from the pick-pet warehouse. It does nothing while the gate is closed or
    /// when the slot number has no pet, as with an empty slot clicked in auto mode. Otherwise it
    /// closes the gate, raises the withdraw event and hides the equipment popup.
    /// </summary>
    private void SendPickPetWarehouseWithdraw(int slotNum)
    {
        if(!m_bIsReceive)
        {
            return;
        }

        // List.Find returns the first pet whose SlotNo matches, or null when no pet sits in that
        // slot.
        PetInventorySlot petInventorySlot = Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Find((PetInventorySlot match) => { return match.SlotNo == slotNum; });
        if (petInventorySlot == null)
        {
            return;
        }

        m_bIsReceive = false;
        OnSendPickPetWarehouseWithdraw(slotNum);
        CloseEquipmentInfo();
    }


    /// <summary>
    /// Hides every overlay child so a fresh slot shows as an empty frame; the Display* methods then
    /// switch on only the parts they need. Each prefab has different child names, so a wrong isPet
    /// flag makes Find return null and the SetActive call throws.
    /// </summary>
    private void ResetSlot(Transform trnfSlot, bool isPet = false)
    {
        if (isPet)
        {
            trnfSlot.Find("ImageDim").gameObject.SetActive(false);
            trnfSlot.Find("ImageLock").gameObject.SetActive(false);
            trnfSlot.Find("ImagePet").gameObject.SetActive(false);
            trnfSlot.Find("Soulbound").gameObject.SetActive(false);
            trnfSlot.Find("TextLevel").gameObject.SetActive(false);
        }
        else
        {
            trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(false);
            trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            trnfSlot.Find("UpDown").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            trnfSlot.Find("TextCount").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemDis").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemDis/Image").gameObject.SetActive(false);
            // The item path also puts back the base grade-01 frame sprite, which
            // DisplayHeroItemImage or DisplayHeroGearImage may later replace by grade.
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
        }
    }

    /// <summary>
    /// Works out the slot from the clicked object's name. The last three characters are parsed as
    /// the slot number, so "InvenItem017" gives 17 and "WarehouseItem105" gives 105; this relies on
    /// the zero-padded names the page builders give and on the clicked button being the
    /// EventSystem's current selection.
    /// </summary>
    public void ClickInventorySlot(bool isInventory)
    {
        int nInventorySlot = int.Parse(EventSystem.current.currentSelectedGameObject.name.Substring(EventSystem.current.currentSelectedGameObject.name.Length - 3));
        InventorySlot iteminventory = null;

        if (isInventory)
        {
            // Inventory slots are looked up through GetInventorySlot; warehouse slots are searched
            // in PickProductList by SlotNo.
            iteminventory = Config.instance.SelectedPlayCharacter.GetInventorySlot(nInventorySlot);
        }
        else
        {
            iteminventory = Config.instance.SelectedPlayCharacter.PickProductList.Find((InventorySlot a) => { return a.SlotNo == nInventorySlot; });
        }

        // A found slot is stored for OnPutItemInventory, which later sends its count and slot
        // number.
        if (iteminventory != null)
        {
            m_nCountItem = iteminventory.Count;
            m_selectedInventorySlot = iteminventory;
        }

        // Empty slot. Only inventory slots at or beyond capacity react, by opening the extend view
        // with their number: with 40 slots, clicking slot 40 (the add icon) or slot 45 (a lock)
        // both open it. Empty slots inside capacity and empty warehouse slots do nothing.
        if (iteminventory == null)
        {
            if (nInventorySlot >= Config.instance.SelectedPlayCharacter.InventorySlotCount && isInventory)
            {
                if (m_popupCharacterCtrl == null)
                {
                    OnCreatePopupCharacterPopup();
                }
                m_popupCharacterCtrl.OpenExtendSlot(nInventorySlot);
            }
            return;
        }
        else
        {
            // Manual mode: both sides open the info popup. The isInven argument decides whether
            // the out button is shown, and it is shown only for warehouse slots. SlotItemType 1
            // opens the gear view and anything else the item view.
            if (m_bIsItemWithdrawAuto == false)
            {
                if (isInventory)
                {
                    if (iteminventory.SlotItemType == 1)
                    {
                        OpenInventoryHeroGearInfo(iteminventory, true);
                    }
                    else
                    {
                        OpenInventoryHeroItemInfo(iteminventory, true);
                    }
                }
                else
                {
                    if (iteminventory.SlotItemType == 1)
                    {
                        OpenInventoryHeroGearInfo(iteminventory, false);
                    }
                    else
                    {
                        OpenInventoryHeroItemInfo(iteminventory, false);
                    }
                }
            }
            else
            {
                // Auto mode: a warehouse click withdraws at once through OnPutItemInventory, using
                // the slot just stored above. An inventory click still opens the info popup
                // without an out button.
                if (isInventory == false)
                {
                    OnPutItemInventory();
                }
                else if (iteminventory.SlotItemType == 1)
                {
                    OpenInventoryHeroGearInfo(iteminventory, true);
                }
                else
                {
                    OpenInventoryHeroItemInfo(iteminventory, true);
                }
            }
        }
    }

    /// <summary>
    /// Builds the 20 slots of one pet-inventory page under Page{n} of the Display2 inventory
    /// content. Slot numbers run from n*20 to n*20+19, so page 2 holds 40 to 59. A page already
    /// marked as built is skipped, so repeated calls are harmless.
    /// </summary>
    private void CreatePetInventoryPage(int nPage)
    {
        if (m_bIsInitPagesPetInventory[nPage] == true)
        {
            return;
        }

        Transform parentInventory = m_trPopupBackground.Find("Displays/Display2/ImageInventory/Viewport/Content");
        Transform parentPage = parentInventory.Find("Page" + nPage);
        for (int i = 0; i < 20; i++)
        {
            int slotNum = nPage * 20 + i;
            // The pet is resolved now and captured by the click listener below. DisplayHeroPet
            // therefore re-checks the live list when the click comes, because the list may have
            // changed since the page was built.
            PetInventorySlot inventory = Config.instance.SelectedPlayCharacter.PetInventorySlotList.Find((PetInventorySlot match) => { return match.SlotNo == slotNum; });

            // Instantiated at the page's world position, then parented, with its anchored
            // position, scale and rotation reset so the parent's layout places it.
            Transform slot = Instantiate(m_goPrefabPetSlot, parentPage.position, Quaternion.identity).transform;
            RectTransform rtSlot = slot.GetComponent<RectTransform>();
            // Zero-padded to three digits, so slot 7 becomes InvenItem007.
            rtSlot.name = "InvenItem" + slotNum.ToString("000");
            rtSlot.SetParent(parentPage);
            rtSlot.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            rtSlot.offsetMax = new Vector2(0f, 1f);
            rtSlot.offsetMin = new Vector2(0f, 1f);
            rtSlot.localScale = new Vector3(1f, 1f, 1f);
            rtSlot.localEulerAngles = new Vector3(0f, 0f, 0f);
            slot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");

            Button slotButton = slot.GetComponent<Button>();
            slotButton.onClick.RemoveAllListeners();
            // Inventory pets only open the info popup; the Inventory type hides both the equip and
            // disassemble buttons there.
            slotButton.onClick.AddListener(() =>
            {
                DisplayHeroPet(inventory, PetInfoType.Inventory);
            });

            ResetSlot(slot, true);
            if (inventory != null)
            {
                DisplayHeroPetImage(slot, inventory);
                // The soulbound mark follows HeroPet.Owned.
                slot.Find("Soulbound").gameObject.SetActive(inventory.HeroPet.Owned ? true : false);

                // A pet whose required hero level is above the character's TotalLevel gets the
                // lock overlay: required 50 against total 48 shows the lock, while required 48
                // against total 48 does not.
                if (inventory.HeroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    slot.Find("ImageLock").gameObject.SetActive(true);
                }
            }
        }
        // Marked only after all 20 slots exist, so later page-change calls skip this page.
        m_bIsInitPagesPetInventory[nPage] = true;
    }

    /// <summary>
    /// Builds one page of the pick-pet warehouse in the same way, naming slots WarehouseItem{nnn}.
    /// The click action is chosen when the click happens, from the current pet withdraw mode.
    /// </summary>
    private void CreatePetWarehousePage(int nPage)
    {
        if (m_bIsInitPagesPetWarehouse[nPage] == true)
        {
            return;
        }

        Transform parentInventory = m_trPopupBackground.Find("Displays/Display2/ImageWarehouse/Viewport/Content");
        Transform parentPage = parentInventory.Find("Page" + nPage);
        for (int i = 0; i < 20; i++)
        {
            int slotNum = nPage * 20 + i;
            PetInventorySlot inventory = Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Find((PetInventorySlot match) => { return match.SlotNo == slotNum; });

            Transform slot = Instantiate(m_goPrefabPetSlot, parentPage.position, Quaternion.identity).transform;
            RectTransform rtSlot = slot.GetComponent<RectTransform>();
            rtSlot.name = "WarehouseItem" + slotNum.ToString("000");
            rtSlot.SetParent(parentPage);
            rtSlot.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            rtSlot.offsetMax = new Vector2(0f, 1f);
            rtSlot.offsetMin = new Vector2(0f, 1f);
            rtSlot.localScale = new Vector3(1f, 1f, 1f);
            rtSlot.localEulerAngles = new Vector3(0f, 0f, 0f);
            slot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");

            Button slotButton = slot.GetComponent<Button>();
            slotButton.onClick.RemoveAllListeners();
            slotButton.onClick.AddListener(() =>
            {
                // Auto mode sends the withdrawal straight away. slotNum is declared inside the
                // loop body, so each button keeps its own number; an empty slot's number reaches
                // the guard in SendPickPetWarehouseWithdraw, which ignores it.
                if (m_bIsPetWithdrawAuto)
                {
                    SendPickPetWarehouseWithdraw(slotNum);
                }
                else
                {
                    DisplayHeroPet(inventory, PetInfoType.Warehouse);
                }
            });

            ResetSlot(slot, true);
            if (inventory != null)
            {
                DisplayHeroPetImage(slot, inventory);
                slot.Find("Soulbound").gameObject.SetActive(inventory.HeroPet.Owned ? true : false);

                if (inventory.HeroPet.Pet.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    slot.Find("ImageLock").gameObject.SetActive(true);
                }
            }
        }
        m_bIsInitPagesPetWarehouse[nPage] = true;
    }

    /// <summary>
    /// Builds the 20 slots of one inventory page in Grid{n} of the right-hand list. Slots at or
    /// past InventorySlotCount show an icon: the first slot past capacity gets the add sprite and
    /// the rest get the lock. With 37 slots, page 1 shows slot 37 as add and 38 and 39 as locked.
    /// </summary>
    private void SetInventoryPage(int nPage)
    {
        if (m_bIsInitPagesItemInventory[nPage] == false)
        {
            Transform list = m_trPopupBackground.Find("Displays/display1/ImageRightBg/ImageInventory/List");
            Transform parentPage = list.Find("Grid" + (nPage));
            for (int i = 0; i < 20; i++)
            {
                int nSlotNo = nPage * 20 + i;

                Transform trnfSlot = Instantiate(m_goPrefabInventorySlot, parentPage.position, Quaternion.identity).transform;
                RectTransform rtSlot = trnfSlot.GetComponent<RectTransform>();
                rtSlot.name = "InvenItem" + nSlotNo.ToString("000");
                rtSlot.SetParent(parentPage);
                rtSlot.anchoredPosition3D = new Vector3(0f, 0f, 0f);
                rtSlot.offsetMax = new Vector2(0f, 1f);
                rtSlot.offsetMin = new Vector2(0f, 1f);
                rtSlot.localScale = new Vector3(1f, 1f, 1f);
                rtSlot.localEulerAngles = new Vector3(0f, 0f, 0f);

                Button buttonInven = trnfSlot.GetComponent<Button>();
                buttonInven.onClick.RemoveAllListeners();
                // Every slot routes to ClickInventorySlot(true), which recovers the slot number
                // from the button name set just above.
                buttonInven.onClick.AddListener(() => ClickInventorySlot(true));

                if (nSlotNo >= Config.instance.SelectedPlayCharacter.InventorySlotCount)
                {
                    if (nSlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount)
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add");
                    }
                    else
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }
                    // SetNativeSize draws the add and lock icons at their own sprite size rather
                    // than the slot image's preset size.
                    trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
                }
                else
                {
                    // Slots inside capacity look up InventoryList by slot number. Type 1 draws as
                    // gear and type 2 as an item; any other type, or no entry at all, leaves the
                    // slot blank.
                    InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.InventoryList.Find((InventorySlot a) => { return a.SlotNo == nSlotNo; });

                    if (inventorySlot != null)
                    {
                        if (inventorySlot.SlotItemType == 1) // gear
                        {
                            DisplayInventoryHeroGear(trnfSlot, inventorySlot);
                        }
                        else if (inventorySlot.SlotItemType == 2) // item
                        {
                            DisplayInventoryHeroItem(trnfSlot, inventorySlot);
                        }
                    }
                }
            }
            m_bIsInitPagesItemInventory[nPage] = true;
        }
    }

    /// <summary>
    /// Builds one page of the item warehouse from PickProductList the same way, but with no
    /// capacity check, so empty slots stay blank and every click goes to ClickInventorySlot(false).
    /// </summary>
    private void SetWarehousePage(int nPage)
    {
        if (m_bIsInitPagesItemWarehouse[nPage] == false)
        {
            Transform list = m_trPopupBackground.Find("Displays/display1/ImageLeftBg/ImageWarehouse/List");
            Transform parentPage = list.Find("Grid" + (nPage));
            for (int i = 0; i < 20; i++)
            {
                int nSlotNo = nPage * 20 + i;

                Transform trnfSlot = Instantiate(m_goPrefabInventorySlot, parentPage.position, Quaternion.identity).transform;
                RectTransform rtSlot = trnfSlot.GetComponent<RectTransform>();
                rtSlot.name = "WarehouseItem" + nSlotNo.ToString("000");
                rtSlot.SetParent(parentPage);
                rtSlot.anchoredPosition3D = new Vector3(0f, 0f, 0f);
                rtSlot.offsetMax = new Vector2(0f, 1f);
                rtSlot.offsetMin = new Vector2(0f, 1f);
                rtSlot.localScale = new Vector3(1f, 1f, 1f);
                rtSlot.localEulerAngles = new Vector3(0f, 0f, 0f);

                Button buttonInven = trnfSlot.GetComponent<Button>();
                buttonInven.onClick.RemoveAllListeners();
                buttonInven.onClick.AddListener(() => ClickInventorySlot(false));

                InventorySlot inventorySlot = Config.instance.SelectedPlayCharacter.PickProductList.Find((InventorySlot a) => { return a.SlotNo == nSlotNo; });

                if (inventorySlot != null)
                {
                    if (inventorySlot.SlotItemType == 1) // gear
                    {
                        DisplayInventoryHeroGear(trnfSlot, inventorySlot);
                    }
                    else if (inventorySlot.SlotItemType == 2) // item
                    {
                        DisplayInventoryHeroItem(trnfSlot, inventorySlot);
                    }
                }
            }
            m_bIsInitPagesItemWarehouse[nPage] = true;
        }
    }

    /// <summary>
    /// Fills an item slot: a lock for level-gated item types, the bound mark, the count, and the
    /// icon and grade frame. For ItemType 1 and 2, the lock clears only when a required level is
    /// set and is no higher than TotalLevel; an item with no required level stays locked.
    /// </summary>
    private void DisplayHeroItemImage(Transform trnfSlot, HeroItem heroItem, int nCnt)
    {
        if (heroItem.Item.ItemType == 1 || heroItem.Item.ItemType == 2)
        {
            if (heroItem.Item.CsRequiredHeroLevel.HasValue == true && heroItem.Item.CsRequiredHeroLevel.Value <= Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            }
            else
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
            }
        }

        if (heroItem.Owned == true)
        {
            trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
        }

        trnfSlot.Find("TextCount").gameObject.SetActive(true);
        trnfSlot.Find("TextCount").GetComponent<Text>().text = nCnt.ToString();

        trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
        // ItemType 22 keeps its grade in the last digit of ItemId. The icon uses ItemId rounded
        // down to tens and the frame uses the last digit, so 10523 shows icon item_10520 in frame
        // grd_03.
        if (heroItem.Item.ItemType == 22)
        {
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (heroItem.ItemId / 10) * 10);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + ((heroItem.ItemId % 10).ToString("00")));
        }
        else
        {
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
            // Other items take the frame from Item.Grade in two digits, so grade 4 gives grd_04.
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroItem.Item.Grade.ToString("D2")));
        }
    }

    /// <summary>
    /// Fills a gear slot. Identified gear shows icon, enchant level, bless marker, bound mark, a
    /// battle-power arrow, a wear lock, tier text and grade frame. Unidentified gear shows only its
    /// icon, bound mark, tier and base frame, under the ImageItemDis overlay.
    /// </summary>
    private void DisplayHeroGearImage(Transform trnfSlot, HeroGear heroGear, bool bBattlePoint = true)
    {
        if (heroGear.Identified == true)
        {
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);

            // The Value child exists only in some slot layouts. When present, it is shown only for
            // a nonzero enchant level.
            Transform trValue = trnfSlot.Find("Value");
            if (trValue != null)
            {
                trnfSlot.Find("Value").gameObject.SetActive((heroGear.EnchantLevel == 0 ? false : true));
                trnfSlot.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], heroGear.EnchantLevel);
            }
            
            // The option marker appears when any of the five bless stats is set; its sprite
            // follows the gear grade, so grade 5 gives opt_05.
            if ((heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical) > 0)
            {
                trnfSlot.Find("ImageOption").gameObject.SetActive(true);
                trnfSlot.Find("ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
            }
            else
            {
                trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            }

            if (heroGear.Owned == true)
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            }

            // With bBattlePoint false, as in the non-inventory info view, no arrow is shown.
            if (bBattlePoint == true)
            {
                // Gear tied to another character (a nonzero CharacterId different from the
                // selected one) gets no arrow.
                if (heroGear.CharacterId != 0 && heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)
                {
                    trnfSlot.Find("UpDown").gameObject.SetActive(false);
                }
                else
                {
                    int equippedSlotId = heroGear.EquippedSlotId;
                    HeroGear equippedGear = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(equippedSlotId);
                    HeroGear equippedGear2 = null;
                    // For the Weapon1 and Armor1 pairs, the next slot id is read too. If both
                    // slots are filled, the one with the lower BattlePoint is kept for comparison.
                    // If the second slot is empty, equippedGear becomes null and the next check
                    // shows the up arrow.
                    if (equippedSlotId == (int)EquipmentSlotType.Weapon1 || equippedSlotId == (int)EquipmentSlotType.Armor1)
                    {
                        equippedGear2 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(equippedSlotId + 1);
                        if (equippedGear != null)
                        {
                            if (equippedGear2 == null || equippedGear.BattlePoint > equippedGear2.BattlePoint)
                            {
                                equippedGear = equippedGear2;
                            }
                        }
                    }

                    // With nothing to compare against, and unless the gear's slot is Cubality, the
                    // up arrow is shown.
                    if (equippedGear == null && heroGear.EquippedSlotId != (int)EquipmentSlotType.Cubality)
                    {
                        trnfSlot.Find("UpDown").gameObject.SetActive(true);
                        trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
                        trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
                    }
                    else
                    {
                        // Otherwise the predicted BattlePower after wearing is compared with the
                        // current one: 1200 against 1150 shows up, 1100 shows down, and 1150 shows
                        // no arrow.
                        int nBattlePowerAfterWear = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(heroGear);
                        if (nBattlePowerAfterWear > Config.instance.SelectedPlayCharacter.BattlePower)
                        {
                            trnfSlot.Find("UpDown").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
                        }
                        else if (nBattlePowerAfterWear < Config.instance.SelectedPlayCharacter.BattlePower)
                        {
                            trnfSlot.Find("UpDown").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(false);
                            trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(true);
                        }
                        else
                        {
                            trnfSlot.Find("UpDown").gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                trnfSlot.Find("UpDown").gameObject.SetActive(false);
            }

            // The lock overlay mirrors IsWearable for the selected character.
            if (Config.instance.SelectedPlayCharacter.IsWearable(heroGear) == true)
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            }
            else
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
            }

            // TextCount, the count label in item slots, is reused here as the tier label.
            SetTierTextColor(trnfSlot.Find("TextCount"), heroGear.Tier);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));

            // ImageItemDis is optional in this branch, but the unidentified branch below looks it
            // up without a null check.
            if (trnfSlot.Find("ImageItemDis") != null)
            {
                trnfSlot.Find("ImageItemDis").gameObject.SetActive(false);
            }
        }
        else
        {
            trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
            if (heroGear.Owned == true)
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            }
            trnfSlot.Find("UpDown").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            SetTierTextColor(trnfSlot.Find("TextCount"), heroGear.Tier);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfSlot.Find("ImageItemDis").gameObject.SetActive(true);
            trnfSlot.Find("ImageItemDis/Image").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the pet popup for a clicked slot. It first confirms that the slot number still exists
    /// in the live list for its type, since the button's captured slot may be out of date after an
    /// arrange or a withdrawal, then fills the popup and wires its buttons.
    /// </summary>
    private void DisplayHeroPet(PetInventorySlot inventory, PetInfoType type)
    {
        if (inventory == null)
        {
            return;
        }

        // A captured slot whose number is gone from the pick-pet warehouse list opens nothing.
        if (type == PetInfoType.Warehouse && Config.instance.SelectedPlayCharacter.PickPetWarehouseSlotList.Find((PetInventorySlot match) => { return match.SlotNo == inventory.SlotNo; }) == null)
        {
            return;
        }

        if (type == PetInfoType.Inventory && Config.instance.SelectedPlayCharacter.PetInventorySlotList.Find((PetInventorySlot match) => { return match.SlotNo == inventory.SlotNo; }) == null)
        {
            return;
        }

        CreatePopupPetInfo();
        InitPetString(inventory.HeroPet);

        Transform trBasicSection = m_trPanelPetInfo.Find("BasicOption");
        trBasicSection.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trBasicSection.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_trPanelPetInfo != null)
            {
                m_trPanelPetInfo.gameObject.SetActive(false);
            }
        });

        // Gacha and Inventory hide both action buttons. Warehouse shows the equip button,
        // relabelled with A06_BTN_023, which withdraws the pet and hides the popup.
        switch (type)
        {
            case PetInfoType.Gacha:
            case PetInfoType.Inventory:
                trBasicSection.Find("Sections/ButtonSection/ButtonDisassemble").gameObject.SetActive(false);
                trBasicSection.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(false);
                break;
            case PetInfoType.Warehouse:
                trBasicSection.Find("Sections/ButtonSection/ButtonDisassemble").gameObject.SetActive(false);
                trBasicSection.Find("Sections/ButtonSection/ButtonEquip").gameObject.SetActive(true);
                // The popup is reused, so old listeners are cleared first; otherwise reopening
                // would stack several withdraw calls on one click.
                trBasicSection.Find("Sections/ButtonSection/ButtonEquip").GetComponent<Button>().onClick.RemoveAllListeners();
                trBasicSection.Find("Sections/ButtonSection/ButtonEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_023"];
                trBasicSection.Find("Sections/ButtonSection/ButtonEquip").GetComponent<Button>().onClick.AddListener(() =>
                {
                    SendPickPetWarehouseWithdraw(inventory.SlotNo);
                    if (m_trPanelPetInfo != null)
                    {
                        m_trPanelPetInfo.gameObject.SetActive(false);
                    }
                });
                break;
        }
    }
    /// <summary>
    /// Draws a pet in its slot. The frame comes from PhaseId+1 in two digits, so phase 0 gives
    /// grd_01. The icon is img_pet_{PetId} from gui_pet, and the level is written through the
    /// A31_TXT_014 format.
    /// </summary>
    private void DisplayHeroPetImage(Transform slot, PetInventorySlot inventory)
    {
        slot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (inventory.HeroPet.Pet.PhaseId + 1).ToString("00"));
        slot.Find("ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + inventory.HeroPet.PetId);
        slot.Find("ImagePet").gameObject.SetActive(true);
        slot.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], inventory.HeroPet.Level);
        slot.Find("TextLevel").gameObject.SetActive(true);
    }

    /// <summary>
    /// Creates the shared equipment popup under Canvas2 on first use, fills its fixed labels once,
    /// and activates it on every call. Later calls skip the set-up, so labels changed by later
    /// views stay as they were left.
    /// </summary>
    private void DisplayPopupEquipmentInfo()
    {
        if (m_trPanelEquipmentInfo == null)
        {
            m_trPanelEquipmentInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_PopupEquipmentInfo")).transform;
            m_trPanelEquipmentInfo.name = "PopupEquipmentInfo";
            RectTransform rtPopupInfo = m_trPanelEquipmentInfo.GetComponent<RectTransform>();
            rtPopupInfo.SetParent(GameObject.Find("Canvas2").transform);
            rtPopupInfo.anchoredPosition3D = new Vector3(1f, 1f, 1f);
            rtPopupInfo.offsetMax = new Vector2(0f, 0f);
            rtPopupInfo.offsetMin = new Vector2(0f, 0f);
            rtPopupInfo.localScale = new Vector3(1f, 1f, 1f);
            rtPopupInfo.localEulerAngles = new Vector3(0f, 0f, 0f);

            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo/Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_086"];
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_086"];

            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/Item/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];

            m_trPanelEquipmentInfo.gameObject.SetActive(true);
        }
        else
        {
            m_trPanelEquipmentInfo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// SlotItem is cast with as, so a slot whose item is not a HeroItem passes null, and
    /// DisplayHeroItemImage then throws on its first member access.
    /// </summary>
    private void DisplayInventoryHeroItem(Transform trnfSlot, InventorySlot inventorySlot)
    {
        HeroItem heroItem = inventorySlot.SlotItem as HeroItem;
        DisplayHeroItemImage(trnfSlot, heroItem, inventorySlot.Count);
    }
    /// <summary>
    /// Gear slots in both grids always ask for the battle-power arrow.
    /// </summary>
    private void DisplayInventoryHeroGear(Transform trnfSlot, InventorySlot inventorySlot)
    {
        HeroGear heroGear = inventorySlot.SlotItem as HeroGear;
        DisplayHeroGearImage(trnfSlot, heroGear, true);
    }

    /// <summary>
    /// Keeps the warehouse page toggles in step with the ScrollSnap and builds the next page ahead.
    /// Repeat reports for the same page are ignored. The page count is
    /// ceil(PickWarehouseSlotCount/20): 90 slots give 5 pages, so page 3 builds page 4 and page 4
    /// builds nothing.
    /// </summary>
    private void OnWarehousePageChange(int nPage)
    {
        if (m_nPageItemWarehouse != nPage)
        {
            m_trPopupBackground.Find("Displays/display1/ImageLeftBg/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nPageItemWarehouse = nPage;

            int maxPageNum = (int)Mathf.Ceil(Config.instance.GameConfig.PickWarehouseSlotCount / 20f);
            if (nPage < maxPageNum - 1)
            {
                SetWarehousePage(nPage + 1);
            }
        }
    }
    /// <summary>
    /// The inventory grid uses a fixed last page of 4, matching its five build flags, so only pages
    /// 0 to 3 build a page ahead.
    /// </summary>
    private void OnInventoryPageChange(int nPage)
    {
        if (m_nPageItemInventory != nPage)
        {
            m_trPopupBackground.Find("Displays/display1/ImageRightBg/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nPageItemInventory = nPage;

            if (nPage < 4)
            {
                SetInventoryPage(nPage + 1);
            }
        }
    }
    /// <summary>
    /// Pet inventory version: the page count comes from PetInventorySlotCount, so 100 slots give 5
    /// pages. CreatePetInventoryPage skips pages that InitPetWarehouse already built.
    /// </summary>
    private void OnPetInventoryPageChange(int nPage)
    {
        if (m_nPagePetInventory != nPage)
        {
            m_trPopupBackground.Find("Displays/Display2/ImageInventory/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nPagePetInventory = nPage;

            int maxPageNum = Mathf.CeilToInt(Config.instance.GameConfig.PetInventorySlotCount / 20f);
            if (nPage < maxPageNum - 1)
            {
                CreatePetInventoryPage(nPage + 1);
            }
        }
    }
    /// <summary>
    /// Pick-pet warehouse version, with the page count from PickPetWarehouseSlotCount.
    /// </summary>
    private void OnPetWarehousePageChange(int nPage)
    {
        if (m_nPagePetWarehouse != nPage)
        {
            m_trPopupBackground.Find("Displays/Display2/ImageWarehouse/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nPagePetWarehouse = nPage;

            int maxPageNum = Mathf.CeilToInt(Config.instance.GameConfig.PickPetWarehouseSlotCount / 20f);
            if (nPage < maxPageNum - 1)
            {
                CreatePetWarehousePage(nPage + 1);
            }
        }
    }

    /// <summary>
    /// 골드/다이아 == Property 정보 초기화
    /// </summary>
    private void InitUserProperty()
    {
        // Filled only when the panel is found; both the item and pet panels call this. "#,##0"
        // adds group separators in the current culture, so 1234567 shows as 1,234,567 in an
        // English culture.
        if (m_trPopupBackground.Find("Displays/display1") != null)
        {
            m_trPopupBackground.Find("Displays/display1/ImageRightBg/ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
            m_trPopupBackground.Find("Displays/display1/ImageRightBg/ImageBelongDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("#,##0");
            m_trPopupBackground.Find("Displays/display1/ImageRightBg/ImageGold/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Gold.ToString("#,##0");
            m_trPopupBackground.Find("Displays/display1/ImageRightBg/ImageBelongGold/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnGold.ToString("#,##0");
        }
    }

    /// <summary>
    /// Creates one grid and one page toggle per 20 warehouse slots, rounding up: 41 slots make 3 of
    /// each. Both are named by index, because SetWarehousePage and OnWarehousePageChange find them
    /// as Grid{i} and Toggle{i}.
    /// </summary>
    private void OnCreateWarehousePages()
    {
        int maxPageNum = (int)Mathf.Ceil(Config.instance.GameConfig.PickWarehouseSlotCount / 20f);
        Transform list = m_trPopupBackground.Find("Displays/Display1/ImageLeftBg/ImageWarehouse/List");
        Transform pages = m_trPopupBackground.Find("Displays/Display1/ImageLeftBg/Pages");

        for (int i = 0; i < maxPageNum; i++)
        {
            Transform grid = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_warehouseGrid")).transform;
            grid.name = "Grid" + i;
            grid.SetParent(list);
            RectTransform rtGrid = grid.GetComponent<RectTransform>();
            rtGrid.anchoredPosition3D = Vector3.zero;
            rtGrid.localScale = new Vector3(1f, 1f, 1f);

            Transform page = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "Gacha_warehouseToggle")).transform;
            page.name = "Toggle" + i;
            page.SetParent(pages);
            // Joining the Pages ToggleGroup means that lighting one page toggle turns the previous
            // one off.
            page.GetComponent<Toggle>().group = pages.GetComponent<ToggleGroup>();
            RectTransform rtPage = page.GetComponent<RectTransform>();
            rtPage.anchoredPosition3D = Vector3.zero;
            rtPage.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Sets auto item withdrawal and shows ButtonAuto in place of ButtonManual.
    /// </summary>
    private void AutoInsertOn()
    {
        m_bIsItemWithdrawAuto = true;
        m_trPopupBackground.Find("Displays/Display1/ImageLeftBg/ButtonAuto").gameObject.SetActive(true);
        m_trPopupBackground.Find("Displays/Display1/ImageLeftBg/ButtonManual").gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets manual item withdrawal and shows ButtonManual in place of ButtonAuto.
    /// </summary>
    private void AutoInsertOff()
    {
        m_bIsItemWithdrawAuto = false;
        m_trPopupBackground.Find("Displays/Display1/ImageLeftBg/ButtonAuto").gameObject.SetActive(false);
        m_trPopupBackground.Find("Displays/Display1/ImageLeftBg/ButtonManual").gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds one PointerClick entry whose callback plays the chosen sound, then replaces all of
    /// the target's existing EventTrigger entries with it.
    /// </summary>
    private void InsertSoundEvent(Transform transform, int nType)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();

        entry.callback.RemoveAllListeners();

        // PointerClick fires on each completed click, so the sound plays once per tap and not on
        // press.
        entry.eventID = EventTriggerType.PointerClick;

        switch (nType)
        {
            case 1:
                entry.callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>(PlayButtonSound));
                break;
            case 2:
                entry.callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>(PlayToggleSound));
                break;
        }

        // Clearing before adding means at most one entry stays installed, however many times a tab
        // is reselected.
        transform.GetComponent<EventTrigger>().triggers.Clear();
        transform.GetComponent<EventTrigger>().triggers.Add(entry);
    }

    /// <summary>
    /// Raised straight through OnPlaySound with "BTN".
    /// </summary>
    private void PlayButtonSound(BaseEventData data)
    {
        OnPlaySound("BTN");
    }

    private void PlayToggleSound(BaseEventData data)
    {
        OnPlaySound("CHK");
    }

    /// <summary>
    /// Writes the tier through the A03_TXT_437 format in white with a dark outline offset by one
    /// pixel right and one down. A null transform, as with a slot without a TextCount child, is a
    /// no-op.
    /// </summary>
    private void SetTierTextColor(Transform trText, int nTier)
    {
        if (trText == null)
        {
            return;
        }

        Text text = trText.GetComponent<Text>();
        text.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
        text.color = new Color32(255, 255, 255, 255);
        // An Outline is added the first time a label without one is used. The settings are then
        // applied again unconditionally, so an outline that came with the prefab is restyled too.
        Outline textOutLine = trText.GetComponent<Outline>();
        if (textOutLine == null)
        {
            textOutLine = trText.gameObject.AddComponent<Outline>();
            textOutLine.effectColor = new Color32(44, 40, 37, 255);
            textOutLine.effectDistance = new Vector2(1f, -1f);
            textOutLine.useGraphicAlpha = true;
        }
        textOutLine.effectColor = new Color32(44, 40, 37, 255);
        textOutLine.effectDistance = new Vector2(1f, -1f);
        textOutLine.useGraphicAlpha = true;
        trText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the equipment popup for gear. Identified gear shows the option and info panels, with
    /// the out button only for warehouse gear, and DisplayHeroGear fills them. Unidentified gear
    /// shows only the undefined-item panel, with its name, icon, bound mark, tier and hand/type
    /// rows.
    /// </summary>
    private void OpenInventoryHeroGearInfo(InventorySlot inven, bool isInven)
    {
        DisplayPopupEquipmentInfo();

        HeroGear heroGear = inven.SlotItem as HeroGear;
        Transform trOption = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trItemInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trAchievementInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Transform trUndefinedItemInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");

        // Fixed labels are rewritten on every open, because the same popup may have been used for
        // another view since it was created.
        InitGearString();

        if (heroGear.Identified == true)
        {
            trOption.gameObject.SetActive(true);
            trInfo.gameObject.SetActive(true);
            trItemInfo.gameObject.SetActive(false);
            trAchievementInfo.gameObject.SetActive(false);
            trUndefinedItemInfo.gameObject.SetActive(false);

            // The out button appears only when isInven is false, that is, for gear still in the
            // warehouse.
            if (isInven == false)
            {
                trInfo.Find("Buttons/ButtonOut").gameObject.SetActive(true);
            }
            else
            {
                trInfo.Find("Buttons/ButtonOut").gameObject.SetActive(false);
            }

            // Listeners are cleared before adding, so reopening the popup does not stack close or
            // withdraw calls.
            trInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            trInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);

            trInfo.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
            trInfo.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(OnPutItemInventory);

            DisplayHeroGear(heroGear, true);
        }
        else
        {
            Transform tr = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");

            tr.gameObject.SetActive(true);
            trOption.gameObject.SetActive(false);
            trInfo.gameObject.SetActive(false);
            trItemInfo.gameObject.SetActive(false);
            trAchievementInfo.gameObject.SetActive(false);
            tr.Find("ItemName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], heroGear.ItemName);
            Transform item = tr.Find("Item");
            item.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
            if (heroGear.Owned == true)
            {
                item.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                item.Find("ImageBelong").gameObject.SetActive(false);
            }
            item.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            item.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], heroGear.Tier);

            // GearType values below 200 get the hand row (two-handed or one-handed text) and the
            // gear-type row; other types hide those rows and the image between them.
            if (heroGear.GearType < 200)
            {
                item.Find("TextHand").gameObject.SetActive(true);
                item.Find("Image").gameObject.SetActive(true);
                item.Find("TextWeapon").gameObject.SetActive(true);
                if (heroGear.TwoHand == true)
                {
                    item.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
                }
                else
                {
                    item.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
                }
                item.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
            }
            else
            {
                item.Find("TextHand").gameObject.SetActive(false);
                item.Find("Image").gameObject.SetActive(false);
                item.Find("TextWeapon").gameObject.SetActive(false);
            }

            tr.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            tr.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);
        }
    }

    /// <summary>
    /// Writes the fixed labels of the gear, options, undefined-item and item panels. The popup must
    /// already exist, so callers run DisplayPopupEquipmentInfo first.
    /// </summary>
    private void InitGearString()
    {
        Transform trOption = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trItemInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trAchievementInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");

        trInfo.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        trInfo.Find("TextOptionCnd").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        trInfo.Find("TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];

        trOption.Find("Scroll View/Viewport/Content/TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
        trOption.Find("Scroll View/Viewport/Content/TextOptionAttr/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];

        Transform item = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
        item.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
        item.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        item.Find("Item/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];

        m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo/TextDisassemble").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];

        m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
        m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_193"];
    }

    /// <summary>
    /// Fills the full gear view in fixed order: header and slot image, then requirements, up to
    /// three base stats and disassemble yield. After those come the comparison with equipped gear
    /// (inventory only), rare options, attribute enchant, runes, bless, and last the gear-type
    /// name.
    /// </summary>
    private void DisplayHeroGear(HeroGear heroGear, bool bInven)
    {
        Transform trInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        trInfo.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
        // Battle points are shown with group separators, so 15320 becomes 15,320.
        trInfo.Find("Item/TextBattlePower/Text").GetComponent<Text>().text = (heroGear.BattlePoint).ToString("#,##0");
        // A03_TXT_051 takes the item colour, the tier and the grade name, in that order.
        trInfo.Find("Item/TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);

        if (heroGear.GearType < 200)
        {
            trInfo.Find("Item/TextHand").gameObject.SetActive(true);
            trInfo.Find("Item/Image").gameObject.SetActive(true);
            trInfo.Find("Item/TextWeapon").gameObject.SetActive(true);

            if (heroGear.TwoHand == true)
            {
                trInfo.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
            }
            else
            {
                trInfo.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
            }
        }
        else
        {
            trInfo.Find("Item/TextHand").gameObject.SetActive(false);
            trInfo.Find("Item/Image").gameObject.SetActive(false);
            trInfo.Find("Item/TextWeapon").gameObject.SetActive(false);
        }

        // With bInven false the slot image hides the battle-power arrow; inventory gear keeps it.
        if (bInven == true)
        {
            DisplayHeroGearImage(trInfo.Find("Item"), heroGear);
        }
        else
        {
            DisplayHeroGearImage(trInfo.Find("Item"), heroGear, false);
        }

        // Hex colour given to the A03_TXT_211 format, which wraps a string in that colour;
        // requirements the character does not meet are shown with it.
        string sRed = "FF0000";

        // 구매제한 세팅
        Transform trOptionCnd = trInfo.Find("TextOptionCnd");
        // A CharacterId of 0 counts as any character. Gear for a different character shows both
        // job texts in red.
        if (heroGear.CharacterId == 0 || heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId)
        {
            trOptionCnd.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
            trOptionCnd.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;
        }
        else
        {
            trOptionCnd.Find("TextJob").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRed, Config.instance.Dic["A03_TXT_057"]);
            trOptionCnd.Find("TextJob/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRed, heroGear.CharacterName);
        }

        // The level requirement is compared with the character's Level, and is shown in red when
        // it is higher.
        if (heroGear.RequiredHeroLevel <= Config.instance.SelectedPlayCharacter.Level)
        {
            trOptionCnd.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
            trOptionCnd.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel);
        }
        else
        {
            trOptionCnd.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRed, Config.instance.Dic["A03_TXT_058"]);
            trOptionCnd.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRed, string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel));
        }

        // At most two stat requirements are shown. The first positive requirement, checked in the
        // order strength, agility, intelligence, stamina, goes to TextStat1 and every later one to
        // TextStat2. With strength 10 and intelligence 20 the rows read strength then
        // intelligence; with three requirements the last one checked replaces the second row.
        trOptionCnd.Find("TextStat1").gameObject.SetActive(false);
        trOptionCnd.Find("TextStat2").gameObject.SetActive(false);

        int nCount = 0;
        if (heroGear.RequiredStrength > 0)
        {
            string color = "FFFFFF";
            // A requirement above the character's own stat is coloured red; otherwise it stays
            // white.
            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
            {
                color = sRed;
            }
            if (nCount == 0)
            {
                trOptionCnd.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], color, Config.instance.GetAttrName((int)Attribute.Strength));
                trOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, heroGear.RequiredStrength);
                trOptionCnd.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trOptionCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], color, Config.instance.GetAttrName((int)Attribute.Strength));
                trOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, heroGear.RequiredStrength);
                trOptionCnd.Find("TextStat2").gameObject.SetActive(true);
            }
            nCount++;
        }
        if(heroGear.RequiredAgility > 0)
        {
            string color = "FFFFFF";
            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
            {
                color = sRed;
            }
            if (nCount == 0)
            {
                trOptionCnd.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], color, Config.instance.GetAttrName((int)Attribute.Agility));
                trOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, heroGear.RequiredAgility);
                trOptionCnd.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trOptionCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], color, Config.instance.GetAttrName((int)Attribute.Agility));
                trOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, heroGear.RequiredAgility);
                trOptionCnd.Find("TextStat2").gameObject.SetActive(true);
            }
            nCount++;
        }

        if(heroGear.RequiredIntelligence > 0)
        {
            string color = "FFFFFF";
            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
            {
                color = sRed;
            }
            if (nCount == 0)
            {
                trOptionCnd.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], color, Config.instance.GetAttrName((int)Attribute.Intelligence));
                trOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, heroGear.RequiredIntelligence);
                trOptionCnd.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trOptionCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], color, Config.instance.GetAttrName((int)Attribute.Intelligence));
                trOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, heroGear.RequiredIntelligence);
                trOptionCnd.Find("TextStat2").gameObject.SetActive(true);
            }
            nCount++;
        }

        if (heroGear.RequiredStamina > 0)
        {
            string color = "FFFFFF";
            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
            {
                color = sRed;
            }
            if (nCount == 0)
            {
                trOptionCnd.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], color, Config.instance.GetAttrName((int)Attribute.Stamina));
                trOptionCnd.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, heroGear.RequiredStamina);
                trOptionCnd.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trOptionCnd.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], color, Config.instance.GetAttrName((int)Attribute.Stamina));
                trOptionCnd.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], color, heroGear.RequiredStamina);
                trOptionCnd.Find("TextStat2").gameObject.SetActive(true);
            }
        }


        // 장비 옵션 정보
        Transform trOption = trInfo.Find("TextOption");

        // Base stats: the three rows are hidden, then filled in the fixed order below until three
        // are used. With strength 5, stamina 3, max HP 100 and physical offense 20, the rows show
        // strength, stamina and max HP, and physical offense is left out.
        for(int i =0;i<3;i++)
        {
            trOption.Find("TextOpt" + (i + 1)).gameObject.SetActive(false);
        }
        // Strength, agility and stamina need no bound check because they come first and can raise
        // index to 4 at most; every later stat checks index < 4.
        int index = 1;
        if (heroGear.Strength > 0)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Strength);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Strength, heroGear.Strength));
            index++;
        }

        if (heroGear.Agility > 0)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Agility);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Agility, heroGear.Agility));
            index++;
        }

        if (heroGear.Stamina > 0)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Stamina);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Stamina, heroGear.Stamina));
            index++;
        }

        if (heroGear.Intelligence > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Intelligence);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Intelligence, heroGear.Intelligence));
            index++;
        }

        if (heroGear.MaxHp > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.MaxHp);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.MaxHp, heroGear.MaxHp));
            index++;
        }

        if (heroGear.MaxMp > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.MaxMp);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.MaxMp, heroGear.MaxMp));
            index++;
        }

        if (heroGear.PhysicalOffense > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.PhysicalOffense);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.PhysicalOffense, heroGear.PhysicalOffense));
            index++;
        }

        if (heroGear.MagicalOffense > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.MagicalOffense);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.MagicalOffense, heroGear.MagicalOffense));
            index++;
        }

        if (heroGear.PhysicalDefense > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.PhysicalDefense);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.PhysicalDefense, heroGear.PhysicalDefense));
            index++;
        }

        if (heroGear.MagicalDefense > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.MagicalDefense);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.MagicalDefense, heroGear.MagicalDefense));
            index++;
        }

        if (heroGear.Accuracy > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Accuracy);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Accuracy, heroGear.Accuracy));
            index++;
        }

        if (heroGear.Dodge > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Dodge);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Dodge, heroGear.Dodge));
            index++;
        }

        if (heroGear.Critical > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Critical);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Critical, heroGear.Critical));
            index++;
        }

        if (heroGear.Block > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Block);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Block, heroGear.Block));
            index++;
        }

        if (heroGear.AttackSpeed > 0 && index < 4)
        {
            Debug.Log(heroGear.AttackSpeed);
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.AttackSpeed);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.AttackSpeed, heroGear.AttackSpeed));
            index++;
        }

        if (heroGear.MoveSpeed > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.MoveSpeed);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.MoveSpeed, heroGear.MoveSpeed));
            index++;
        }

        if (heroGear.PhysicalOffenseAmp > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.PhysicalOffenseAmp);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.PhysicalOffenseAmp, heroGear.PhysicalOffenseAmp));
            index++;
        }

        if (heroGear.MagicalOffenseAmp > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.MagicalOffenseAmp);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.MagicalOffenseAmp, heroGear.MagicalOffenseAmp));
            index++;
        }

        if (heroGear.PhysicalDefenseAmp > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.PhysicalDefenseAmp);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.PhysicalDefenseAmp, heroGear.PhysicalDefenseAmp));
            index++;
        }

        if (heroGear.MagicalDefenseAmp > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.MagicalDefenseAmp);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.MagicalDefenseAmp, heroGear.MagicalDefenseAmp));
            index++;
        }

        if (heroGear.HpAmp > 0 && index < 4)
        {
            trOption.Find("TextOpt" + index).gameObject.SetActive(true);
            trOption.Find("TextOpt" + index).GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.HpAmp);
            trOption.Find("TextOpt" + index + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.HpAmp, heroGear.HpAmp));
            index++;
        }

        // The disassemble row shows the magic powder yield with group separators.
        trInfo.Find("TextDisassemble/Text").GetComponent<Text>().text = (heroGear.MagicPowderCount).ToString("#,##0");

        // 착용중인 장비와 비교가능 하다면, 세팅 시작
        Transform trChange = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        // Comparison rows from the previous gear are destroyed first. The child count is read once
        // and child 0 is destroyed each time, because DestroyImmediate removes it at once and the
        // next child moves to index 0.
        trChange.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];
        int nChildCnt = trChange.childCount;
        for (int i = 0; i < nChildCnt; i++)
        {
            GameObject.DestroyImmediate(trChange.GetChild(0).gameObject);
        }

        // The comparison is built only for inventory gear. The compared gear is the one in this
        // gear's equip slot; for Weapon1 or Armor1, an empty slot falls back to the slot after it.
        // With nothing equipped, the section and its split line are hidden.
        if (bInven == true)
        {
            trChange.gameObject.SetActive(true);
            int equippedSlotId = heroGear.EquippedSlotId;
            HeroGear equippedGear = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(equippedSlotId);
            HeroGear equippedGear2 = null;
            if (equippedSlotId == (int)EquipmentSlotType.Weapon1 || equippedSlotId == (int)EquipmentSlotType.Armor1)
            {
                equippedGear2 = Config.instance.SelectedPlayCharacter.GetEquippedHeroGear(equippedSlotId + 1);
                if (equippedGear == null)
                {
                    if(equippedGear2 != null)
                    {
                        equippedGear = equippedGear2;
                    }
                }
            }

            if (equippedGear == null)
            {
                trChange.gameObject.SetActive(false);
                m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(false);
            }
            else
            {
                trChange.gameObject.SetActive(true);
                m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(true);

                // Each stat adds a row only when the difference is nonzero. MakeTextOptRare shows
                // a gain in green with A03_TXT_209 and a loss in red with A03_TXT_210, using the
                // absolute value.
                string sGreen = "74E521";
                float value;
                value = heroGear.TotalStrength - equippedGear.TotalStrength;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.Strength, value, sGreen, sRed);
                }

                value = heroGear.TotalAgility - equippedGear.TotalAgility;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.Agility, value, sGreen, sRed);
                }

                value = heroGear.TotalIntelligence - equippedGear.TotalIntelligence;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.Intelligence, value, sGreen, sRed);
                }

                value = heroGear.TotalStamina - equippedGear.TotalStamina;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.Stamina, value, sGreen, sRed);
                }

                value = heroGear.TotalMaxHp - equippedGear.TotalMaxHp;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MaxHp, value, sGreen, sRed);
                }

                value = heroGear.TotalMaxMp - equippedGear.TotalMaxMp;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MaxMp, value, sGreen, sRed);
                }

                value = heroGear.TotalPhysicalOffense - equippedGear.TotalPhysicalOffense;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.PhysicalOffense, value, sGreen, sRed);
                }

                value = heroGear.TotalMagicalOffense - equippedGear.TotalMagicalOffense;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MagicalOffense, value, sGreen, sRed);
                }

                value = heroGear.TotalPhysicalDefense - equippedGear.TotalPhysicalDefense;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.PhysicalDefense, value, sGreen, sRed);
                }

                value = heroGear.TotalMagicalDefense - equippedGear.TotalMagicalDefense;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MagicalDefense, value, sGreen, sRed);
                }

                value = heroGear.TotalAccuracy - equippedGear.TotalAccuracy;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.Accuracy, value, sGreen, sRed);
                }

                value = heroGear.TotalDodge - equippedGear.TotalDodge;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.Dodge, value, sGreen, sRed);
                }

                value = heroGear.TotalCritical - equippedGear.TotalCritical;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.Critical, value, sGreen, sRed);
                }

                value = heroGear.TotalBlock - equippedGear.TotalBlock;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.Block, value, sGreen, sRed);
                }

                value = heroGear.TotalAttackSpeed - equippedGear.TotalAttackSpeed;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.AttackSpeed, value, sGreen, sRed);
                }

                value = heroGear.TotalMoveSpeed - equippedGear.TotalMoveSpeed;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MoveSpeed, value, sGreen, sRed);
                }

                // Amp differences are multiplied by 10000 before formatting, so a difference of
                // 0.0125 − 0.01 = 0.0025 is passed as 25.
                value = (heroGear.TotalPhysicalOffenseAmp - equippedGear.TotalPhysicalOffenseAmp) * 10000;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.PhysicalOffenseAmp, value, sGreen, sRed);
                }

                value = (heroGear.TotalMagicalOffenseAmp - equippedGear.TotalMagicalOffenseAmp) * 10000;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MagicalOffenseAmp, value, sGreen, sRed);
                }

                value = (heroGear.TotalHpAmp - equippedGear.TotalHpAmp) * 10000;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.HpAmp, value, sGreen, sRed);
                }

                value = (heroGear.TotalMpAmp - equippedGear.TotalMpAmp) * 10000;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MpAmp, value, sGreen, sRed);
                }

                value = heroGear.TotalHpPerSecond - equippedGear.TotalHpPerSecond;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.HpPerSecond, value, sGreen, sRed);
                }

                value = heroGear.TotalMpPerSecond - equippedGear.TotalMpPerSecond;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MpPerSecond, value, sGreen, sRed);
                }

                value = heroGear.TotalHpPerHit - equippedGear.TotalHpPerHit;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.HpPerHit, value, sGreen, sRed);
                }

                value = heroGear.TotalMpPerHit - equippedGear.TotalMpPerHit;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MpPerHit, value, sGreen, sRed);
                }

                value = heroGear.TotalAddDamage - equippedGear.TotalAddDamage;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.AddDamage, value, sGreen, sRed);
                }

                value = heroGear.TotalDamageReduction - equippedGear.TotalDamageReduction;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.DamageReduction, value, sGreen, sRed);
                }

                value = heroGear.TotalOptDamageReflex - equippedGear.TotalOptDamageReflex;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.DamageReflex, value, sGreen, sRed);
                }

                value = heroGear.TotalAllStat - equippedGear.TotalAllStat;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.AllStat, value, sGreen, sRed);
                }

                value = (heroGear.TotalPhysicalDefenseAmp - equippedGear.TotalPhysicalDefenseAmp) * 10000;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.PhysicalDefenseAmp, value, sGreen, sRed);
                }

                value = (heroGear.TotalMagicalDefenseAmp - equippedGear.TotalMagicalDefenseAmp) * 10000;
                if (value != 0)
                {
                    MakeTextOptRare(trChange, (int)Attribute.MagicalDefenseAmp, value, sGreen, sRed);
                }
            }
        }

        // 희귀 옵션
        Transform trRare = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
        // Rare options: every child except the first is destroyed, then one white row is added for
        // each positive option stat. The reverse loop stops at index 1, so child 0 stays and
        // removing later children never shifts the ones still to visit.
        trRare.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
        nChildCnt = trRare.childCount;
        for (int i = nChildCnt-1; i > 0; i--)
        {
            Transform tr = trRare.GetChild(i);
            GameObject.DestroyImmediate(tr.gameObject);
        }
        trRare.Find("TextNo").gameObject.SetActive(false);
        if (heroGear.OptStrength > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.Strength, heroGear.OptStrength, "FFFFFF", "FFFFFF");
        }
        if (heroGear.OptAgility > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.Agility, heroGear.OptAgility, "FFFFFF", "FFFFFF");
        }
        if (heroGear.OptIntelligence > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.Intelligence, heroGear.OptIntelligence, "FFFFFF", "FFFFFF");
        }
        if (heroGear.OptStamina > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.Stamina, heroGear.OptStamina, "FFFFFF", "FFFFFF");
        }
        if (heroGear.OptMaxHp > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MaxHp, heroGear.OptMaxHp, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMaxMp > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MaxMp, heroGear.OptMaxMp, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptPhysicalOffense > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.PhysicalOffense, heroGear.OptPhysicalOffense, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMagicalOffense > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MagicalOffense, heroGear.OptMagicalOffense, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptPhysicalDefense > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.PhysicalDefense, heroGear.OptPhysicalDefense, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMagicalDefense > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MagicalDefense, heroGear.OptMagicalDefense, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptAccuracy > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.Accuracy, heroGear.OptAccuracy, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptDodge > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.Dodge, heroGear.OptDodge, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptCritical > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.Critical, heroGear.OptCritical, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptBlock > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.Block, heroGear.OptBlock, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptAttackSpeed > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.AttackSpeed, heroGear.OptAttackSpeed, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMoveSpeed > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MoveSpeed, heroGear.OptMoveSpeed, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptPhysicalOffenseAmp > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.PhysicalOffenseAmp, heroGear.OptPhysicalOffenseAmp, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMagicalOffenseAmp > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MagicalOffenseAmp, heroGear.OptMagicalOffenseAmp, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptHpAmp > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.HpAmp, heroGear.OptHpAmp, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMpAmp > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MpAmp, heroGear.OptMpAmp, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptHpPerSecond > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.HpPerSecond, heroGear.OptHpPerSecond, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMpPerSecond > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MpPerSecond, heroGear.OptMpPerSecond, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptHpPerHit > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.HpPerHit, heroGear.OptHpPerHit, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMpPerHit > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MpPerHit, heroGear.OptMpPerHit, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptAddDamage > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.AddDamage, heroGear.OptAddDamage, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptDamageReduction > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.DamageReduction, heroGear.OptDamageReduction, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptDamageReflex > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.DamageReflex, heroGear.OptDamageReflex, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptAllStat > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.AllStat, heroGear.OptAllStat, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptPhysicalDefenseAmp > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.PhysicalDefenseAmp, heroGear.OptPhysicalDefenseAmp, "FFFFFF", "FFFFFF");
        }

        if (heroGear.OptMagicalDefenseAmp > 0)
        {
            MakeTextOptRare(trRare, (int)Attribute.MagicalDefenseAmp, heroGear.OptMagicalDefenseAmp, "FFFFFF", "FFFFFF");
        }

        // Only the kept child left means no rare option was added, so the "none" text is shown.
        if (trRare.childCount < 2)
        {
            trRare.Find("TextNo").gameObject.SetActive(true);
        }

        // 속성 옵션
        Transform content = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        Transform trElem = content.Find("TextOptionAttr");
        // Attribute enchant: the header shows the current and maximum level, with the maximum
        // taken from the Grade entry matching the gear's grade. If no entry matches, Find returns
        // null and the property read throws.
        if (heroGear.attrEnchantEnabled == true)
        {
            int nMaxLevel = Config.instance.GradeList.Find((Grade a) => { return a.GradeId == heroGear.Grade; }).MaxGearAttrEnchantLevel;
            trElem.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, nMaxLevel);
            trElem.gameObject.SetActive(true);
            content.Find("ImageSplit2").gameObject.SetActive(true);

            // At level 0 only the "none" text shows. Otherwise up to two rows come from the
            // enchant list, and list entries beyond two are not shown.
            if (heroGear.AttrEnchantLevel == 0)
            {
                trElem.Find("TextNo").gameObject.SetActive(true);

                for(int i =0;i<2;i++)
                {
                    trElem.Find("TextAttr" + i).gameObject.SetActive(false);
                }
            }
            else
            {
                trElem.Find("TextNo").gameObject.SetActive(false);

                List<GearAttrEnchantLevelAttr> list = heroGear.GetGearAttrEnchantLevelAttrList();
                for (int i = 0; i < 2; i++)
                {
                    if (i < list.Count)
                    {
                        Transform trAttr = trElem.Find("TextAttr" + i);
                        trAttr.gameObject.SetActive(true);
                        trAttr.GetComponent<Text>().text = Config.instance.GetAttrName(list[i].AttrId);
                        // The element icon is the gear type's enchant material item id modulo 100:
                        // an id of 40512 gives elem_12.
                        trAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + (Config.instance.GearTypeList.Find((GearType a) => { return a.GearTypeId == heroGear.GearType; }).AttrEnchantMaterialItemId % 100));
                        trAttr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(list[i].AttrId, list[i].Value));
                    }
                    else
                    {
                        trElem.Find("TextAttr" + i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            trElem.gameObject.SetActive(false);
            content.Find("ImageSplit2").gameObject.SetActive(false);
        }

        // 각인
        Transform trPiercing = content.Find("TextOptionPiercing");
        // Runes show only when both the gear and its grade allow them. There is one TextP{i} row
        // per rune defined for the gear type, so the layout needs as many TextP rows as the
        // largest rune list.
        Grade grade = Config.instance.GradeList.Find((Grade a) => { return a.GradeId == heroGear.Grade; });
        if(heroGear.RuneEnchantEnabled == true && grade.RuneEnchantEnabled == true)
        {
            trPiercing.gameObject.SetActive(true);
            content.Find("ImageSplit3").gameObject.SetActive(true);

            trPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll((GearTypeRune a) => { return a.GearType == heroGear.GearType; });

            content.Find("ImageSplit3").gameObject.SetActive(true);
            trPiercing.gameObject.SetActive(true);

            // Rows shown for an earlier gear with more runes are hidden first.
            for (int i = 0; i < trPiercing.childCount; i++)
            {
                if (trPiercing.GetChild(i).name.StartsWith("TextP"))
                {
                    trPiercing.GetChild(i).gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < listRune.Count; i++)
            {
                Transform tr = trPiercing.Find("TextP" + i);
                tr.gameObject.SetActive(true);
                // An installed rune shows its own attribute and value. An empty socket shows the
                // rune's attribute with value 0. In both cases, the maximum comes from the setting
                // matching gear id, grade and rune.
                HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find((HeroGearRune a) => { return a.RuneId == listRune[i].RuneId; });
                if (heroGearRune != null)
                {
                    tr.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
                    GearRune rune = Config.instance.GearRuneList.Find((GearRune a) => { return a.RuneId == heroGearRune.RuneId; });
 
                    // The socket icon is the rune's material item id modulo 100, so an id of 30507
                    // gives socket_07.
                    tr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (rune.MaterialItemId % 100));
                    tr.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);

                    GearRuneEnchantSetting geargearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => { return a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId; });
                    // A missing setting, or a maximum of 0 or less, replaces the maximum text with
                    // A05_TXT_236.
                    if (geargearRuneEnchantSetting != null)
                    {
                        tr.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, geargearRuneEnchantSetting.MaxValue));
                        if(geargearRuneEnchantSetting.MaxValue <= 0)
                        {
                            tr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        tr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
                else
                {
                    // 미착용
                    GearRune rune = Config.instance.GearRuneList.Find((GearRune a) => { return a.RuneId == listRune[i].RuneId; });
                    tr.GetComponent<Text>().text = Config.instance.GetAttrName(rune.AttrId);

                    tr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (rune.MaterialItemId % 100));
                    tr.Find("Text").GetComponent<Text>().text = "0";

                    GearRuneEnchantSetting geargearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find((GearRuneEnchantSetting a) => { return a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId; });
                    if (geargearRuneEnchantSetting != null)
                    {
                        tr.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(rune.AttrId, geargearRuneEnchantSetting.MaxValue));
                        if (geargearRuneEnchantSetting.MaxValue <= 0)
                        {
                            tr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        tr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
            }
        }
        else
        {
            trPiercing.gameObject.SetActive(false);
            content.Find("ImageSplit3").gameObject.SetActive(false);
        }

        Transform trBless = content.Find("TextOptionBless");
        trBless.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];
        // Bless: hidden when all five bless stats are zero. Otherwise only the first positive one,
        // in the order strength, agility, stamina, intelligence, critical, is shown; with agility
        // 3 and critical 2, only agility appears.
        if((heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical) == 0)
        {
            trBless.gameObject.SetActive(false);
            content.Find("ImageSplit4").gameObject.SetActive(false);
        }
        else
        {
            trBless.gameObject.SetActive(true);
            content.Find("ImageSplit4").gameObject.SetActive(true);
            if (heroGear.BlessStrength > 0)
            {
                trBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Strength);
                trBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Strength, heroGear.BlessStrength));
            }
            else if (heroGear.BlessAgility > 0)
            {
                trBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Agility);
                trBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Agility, heroGear.BlessAgility));
            }
            else if (heroGear.BlessStamina > 0)
            {
                trBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Stamina);
                trBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Stamina, heroGear.BlessStamina));
            }
            else if (heroGear.BlessIntelligence > 0)
            {
                trBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Intelligence);
                trBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Intelligence, heroGear.BlessIntelligence));
            }
            else if (heroGear.BlessCritical > 0)
            {
                trBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName((int)Attribute.Critical);
                trBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue((int)Attribute.Critical, heroGear.BlessCritical));
            }
        }
        // The gear-type name is written even for GearType 200 and above, whose row was hidden
        // earlier.
        trInfo.Find("Item/TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
    }

    /// <summary>
    /// Clones one option row under the parent. The sign of the value picks the colour and format: 0
    /// or more uses sColor1 with A03_TXT_209, and a negative value uses sColor2 with A03_TXT_210
    /// and its absolute value, so −12 is shown as 12 in the second colour.
    /// </summary>
    private void MakeTextOptRare(Transform trnfParant, int attrid, float nValue, string sColor1 = "FFFFFF", string sColor2 = "FFFFFF")
    {
        Transform tr = Instantiate(m_goPrefabOptionText, trnfParant.position, Quaternion.identity).transform;
        RectTransform rt = tr.GetComponent<RectTransform>();
        // The row is parented after it is instantiated, then its anchors, scale and rotation are
        // reset so the parent's layout controls its placement.
        rt.SetParent(trnfParant);
        rt.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rt.offsetMax = new Vector2(0f, 1f);
        rt.offsetMin = new Vector2(0f, 1f);
        rt.localScale = new Vector3(1f, 1f, 1f);
        rt.localEulerAngles = new Vector3(0f, 0f, 0f);

        if (nValue >= 0)
        {
            tr.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor1, Config.instance.GetAttrName(attrid));
            tr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], sColor1, Config.instance.FormatAttributeValue(attrid, nValue));
        }
        else
        {
            tr.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor2, Config.instance.GetAttrName(attrid));
            tr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], sColor2, Config.instance.FormatAttributeValue(attrid, Mathf.Abs(nValue)));
        }
    }

    /// <summary>
    /// Opens the equipment popup for a non-gear item. ItemType 14 shows the quest panel. Any other
    /// type shows the item panel, with the in button hidden and the out button only for warehouse
    /// items. Both panels get close listeners, and the out button withdraws through
    /// OnPutItemInventory.
    /// </summary>
    private void OpenInventoryHeroItemInfo(InventorySlot inven, bool isInven)
    {
        DisplayPopupEquipmentInfo();

        HeroItem heroItem = inven.SlotItem as HeroItem;

        Transform trnfGearInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions");
        Transform trnfPopupInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        Transform trnfPopupEquipmentInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trnfPopupQuestItemInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Transform trnfUndefinedItemInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");

        if (heroItem.Item.ItemType == 14)
        {
            // Achievement
            trnfGearInfo.gameObject.SetActive(false);
            trnfPopupInfo.gameObject.SetActive(false);
            trnfPopupEquipmentInfo.gameObject.SetActive(false);
            trnfPopupQuestItemInfo.gameObject.SetActive(true);
            trnfUndefinedItemInfo.gameObject.SetActive(false);
            DisplayQuestHeroItemInfo(heroItem, inven.Count, heroItem.Owned);
        }
        else
        {
            trnfGearInfo.gameObject.SetActive(false);
            trnfPopupInfo.gameObject.SetActive(false);
            trnfPopupEquipmentInfo.gameObject.SetActive(true);
            trnfPopupQuestItemInfo.gameObject.SetActive(false);
            trnfUndefinedItemInfo.gameObject.SetActive(false);

            trnfPopupEquipmentInfo.Find("Buttons/ButtonIn").gameObject.SetActive(false);

            if (isInven == false)
            {
                trnfPopupEquipmentInfo.Find("Buttons/ButtonOut").gameObject.SetActive(true);
            }
            else
            {
                trnfPopupEquipmentInfo.Find("Buttons/ButtonOut").gameObject.SetActive(false);
            }

            DisplayHeroItem(heroItem, inven.Count, heroItem.Owned);
        }

        // The sell count row is hidden and the item panel's preferred height set to 662 on both
        // paths, even when the quest panel is the one shown.
        trnfPopupEquipmentInfo.Find("SellDiv/TextCount").gameObject.SetActive(false);
        trnfPopupEquipmentInfo.GetComponent<LayoutElement>().preferredHeight = 662;

        // Listeners are cleared before adding because the popup is reused across opens.
        trnfPopupEquipmentInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupQuestItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupEquipmentInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => CloseEquipmentInfo());
        trnfPopupQuestItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => CloseEquipmentInfo());

        trnfPopupEquipmentInfo.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupEquipmentInfo.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(OnPutItemInventory);
    }

    /// <summary>
    /// Fills the quest-item panel with name, type, icon, bound mark, count and description,
    /// creating the popup first if it does not exist yet.
    /// </summary>
    private void DisplayQuestHeroItemInfo(HeroItem heroItem, int nCount, bool bOwn)
    {
        if (m_trPanelEquipmentInfo == null)
        {
            DisplayPopupEquipmentInfo();
        }

        Transform trnfQuestInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Item item = heroItem.Item;
        trnfQuestInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
        Transform trnfItem = trnfQuestInfo.Find("Item");

        trnfItem.Find("TextType").GetComponent<Text>().text = item.ItemTypeName;
        trnfItem.Find("ImageEquipment").gameObject.SetActive(true);
        trnfItem.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);
        if (bOwn == true)
        {
            trnfItem.Find("ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfItem.Find("ImageBelong").gameObject.SetActive(false);
        }
        trnfItem.Find("TextCount").GetComponent<Text>().text = nCount.ToString();
        trnfQuestInfo.Find("TextDescription").GetComponent<Text>().text = item.Description;
    }

    private void DisplayShopItemInfo(PickPointExchangeProduct product)
    {
        Debug.Log("DisplayQuestHeroItemInfo");

        DisplayPopupEquipmentInfo();

        m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonClose").GetComponent<Button>().onClick.AddListener(() => CloseEquipmentInfo());

        m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/ButtonClose").GetComponent<Button>().onClick.AddListener(() => CloseEquipmentInfo());

        if (product.Type == 1)    // 미확인 장비 구매
        {
            Gear gear = Config.instance.GearList.Find((Gear a) => { return a.GearId == product.GearId; });

            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions").gameObject.SetActive(false);
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo").gameObject.SetActive(false);
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(false);
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem").gameObject.SetActive(true);

            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem/ButtonValuation").gameObject.SetActive(false);

            Transform trInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem");
            trInfo.Find("ItemName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], gear.Name);
            Transform item = trInfo.Find("Item");

            item.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId);
            item.Find("ImageBelong").gameObject.SetActive(true);
            item.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            item.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], gear.Tier);
            if(gear.GearType < 200)
            {
                item.Find("TextHand").gameObject.SetActive(true);
                item.Find("Image").gameObject.SetActive(true);
                item.Find("TextWeapon").gameObject.SetActive(true);
                if (gear.TwoHand == true)
                {
                    item.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
                }
                else
                {
                    item.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
                }
                item.Find("TextWeapon").GetComponent<Text>().text = gear.GearTypeName;
            }
            else
            {
                item.Find("TextHand").gameObject.SetActive(false);
                item.Find("Image").gameObject.SetActive(false);
                item.Find("TextWeapon").gameObject.SetActive(false);
            }
        }
        else if(product.Type == 2) // 재료 아이템 구매
        {
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentOptions").gameObject.SetActive(false);
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageEquipmentInfo").gameObject.SetActive(false);
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo").gameObject.SetActive(true);
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageUndefinedItem").gameObject.SetActive(false);
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv").gameObject.SetActive(false);
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo").GetComponent<LayoutElement>().preferredHeight = 520;
            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/Buttons/ButtonBuy").gameObject.SetActive(false);

            Transform trInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
            Item item = Config.instance.ItemList.Find((Item a) => { return a.ItemId == product.ItemId; });
            trInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
            trInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
            trInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));

            if (product.ItemCount > 0)
            {
                trInfo.Find("Item/TextCount").gameObject.SetActive(true);
                trInfo.Find("Item/TextCount").GetComponent<Text>().text = product.ItemCount.ToString();
            }
            else
            {
                trInfo.Find("Item/TextCount").gameObject.SetActive(false);
            }

            trInfo.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
            trInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
            trInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_028"], item.CsRequiredHeroLevel);

            trInfo.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = "1";

            if (item.CsRequiredHeroLevel != null && Config.instance.SelectedPlayCharacter.TotalLevel < item.CsRequiredHeroLevel.Value)
            {
                string col = "FF0000";
                trInfo.Find("Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], col, Config.instance.Dic["A03_TXT_186"]);
                trInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], col, string.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel));
            }
            else
            {
                trInfo.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
                trInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], item.CsRequiredHeroLevel);
            }

            m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo/TextDescription").GetComponent<Text>().text = item.Description;
            trInfo.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;
            trInfo.Find("SellDiv").gameObject.SetActive(false);
            trInfo.Find("Item/ImageBelong").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the item panel. The icon and frame follow the same ItemType 22 rule as slots, and the
    /// level requirement turns red with a lock when the character's Level is below it. The count
    /// shows only when positive, the bound flag picks the currency icon, and the sell price is
    /// SellingPrice times count, so 150 × 12 shows 1,800.
    /// </summary>
    private void DisplayHeroItem(HeroItem heroItem, int nCount, bool bOwn)
    {
        m_nCountItem = 1;
        Transform trnfPopupItemInfo = m_trPanelEquipmentInfo.Find("EquipmentInfo/ImageItemInfo");
        trnfPopupItemInfo.Find("ItemName").GetComponent<Text>().text = heroItem.Item.Name;

        if (heroItem.Item.ItemType == 22)
        {
            trnfPopupItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (heroItem.ItemId / 10)* 10);
            trnfPopupItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + ((heroItem.ItemId % 10).ToString("00")));
        }
        else
        {
            trnfPopupItemInfo.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.Item.ItemId);
            trnfPopupItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroItem.Item.Grade.ToString("D2"));
        }

        trnfPopupItemInfo.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
        trnfPopupItemInfo.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
        // An item with no required level skips the red branch and shows its requirement in normal
        // colour.
        if (heroItem.Item.CsRequiredHeroLevel != null && Config.instance.SelectedPlayCharacter.Level < heroItem.Item.CsRequiredHeroLevel.Value)
        {
            string col = "FF0000";
            trnfPopupItemInfo.Find("Item/ImageItemLock").gameObject.SetActive(true);
            trnfPopupItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], col, Config.instance.Dic["A03_TXT_186"]);
            trnfPopupItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], col, string.Format(Config.instance.Dic["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel));
        }
        else
        {
            trnfPopupItemInfo.Find("Item/ImageItemLock").gameObject.SetActive(false);
            trnfPopupItemInfo.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
            trnfPopupItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel);
        }
        if (bOwn == true)
        {
            trnfPopupItemInfo.Find("Item/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfPopupItemInfo.Find("Item/ImageBelong").gameObject.SetActive(false);
        }

        if (nCount > 0)
        {
            trnfPopupItemInfo.Find("Item/TextCount").gameObject.SetActive(true);
            trnfPopupItemInfo.Find("Item/TextCount").GetComponent<Text>().text = nCount.ToString();
        }
        else
        {
            trnfPopupItemInfo.Find("Item/TextCount").gameObject.SetActive(false);
        }

        if (bOwn == true)
        {
            trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive(true);
            trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive(false);
        }
        else
        {
            trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text/ImageGold").gameObject.SetActive(true);
            trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text/ImageOwnGold").gameObject.SetActive(false);
        }

        trnfPopupItemInfo.Find("Item/TextType").GetComponent<Text>().text = heroItem.Item.ItemTypeName;
        trnfPopupItemInfo.Find("TextDescription").GetComponent<Text>().text = heroItem.Item.Description;
        trnfPopupItemInfo.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = (heroItem.Item.SellingPrice * nCount).ToString("#,##0");
        trnfPopupItemInfo.Find("SellDiv/ButtonMax").gameObject.SetActive(false);

        trnfPopupItemInfo.Find("SellDiv/TextCount/Stepper").gameObject.SetActive(false);
    }


    /// <summary>
    /// Withdraws the selected warehouse slot. It returns while the gate is closed, and a previous
    /// withdrawal already marked as moved returns after reopening the gate. Gear into a full
    /// inventory (40 entries in 40 slots) shows toast A21_TXT_009; anything else is sent to GameUI
    /// with the slot's count and number. Both branches reopen the gate and close the info popup.
    /// </summary>
    private void OnPutItemInventory()
    {
        if(m_bIsReceive == false)
        {
            return;
        }
        m_bIsReceive = false;

        if (m_bIsMoveItem == true)
        {
            m_bIsReceive = true;
            return;
        }

        // Only gear is checked against capacity; an item of type 2 is sent even when the inventory
        // list is full.
        if ((m_selectedInventorySlot.SlotItemType == 1) && Config.instance.SelectedPlayCharacter.InventoryList.Count >= Config.instance.SelectedPlayCharacter.InventorySlotCount)
        {
            m_bIsReceive = true;
            m_gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_009"], 0, ToastPosition.Center);
        }

        else
        {
            m_bIsReceive = true;
            m_gameUI.SendPickWarehouseWithdrawItem(m_selectedInventorySlot.Count, m_selectedInventorySlot.SlotNo);
            m_bIsMoveItem = true;
        }

        CloseEquipmentInfo();
    }

    /// <summary>
    /// Arrange button for the inventory: closes the gate and raises ArrangeInventory with type 5.
    /// </summary>
    public void OnArrangeInventory()
    {
        if(m_bIsReceive == false)
        {
            return;
        }
        m_bIsReceive = false;
        ArrangeInventory(5);
    }
    /// <summary>
    /// Arrange button for the item warehouse: closes the gate and asks GameUI to send the arrange
    /// request.
    /// </summary>
    public void OnArrangeWarehouse()
    {
        if (m_bIsReceive == false)
        {
            return;
        }
        m_bIsReceive = false;
        m_gameUI.SendArrangePickWarehouse();
    }

    /// <summary>
    /// Sets up panel 2: it reads the pet withdraw preference, points the ScrollSnaps at the pet
    /// grids and builds every page of both grids. It then wires and labels the buttons and shows
    /// hearts, and finishes by applying the mode, the currency texts and page 0 of each grid.
    /// </summary>
    private void InitPetWarehouse()
    {
        if (!PlayerPrefs.HasKey("UserPickPetWarehouseAuto"))
        {
            PlayerPrefs.SetInt("UserPickPetWarehouseAuto", 1);
        }
        // Stored inverted because ChangePetWithdrawMode at the end flips the flag: a stored 1
        // gives false here and true (auto) after the flip, and a stored 0 ends in manual mode.
        m_bIsPetWithdrawAuto = (PlayerPrefs.GetInt("UserPickPetWarehouseAuto") == 0);

        m_snapInventory = m_trPopupBackground.Find("Displays/Display2/ImageInventory").GetComponent<ScrollSnap>();
        m_snapInventory.onPageChange += OnPetInventoryPageChange;
        m_snapWarehouse = m_trPopupBackground.Find("Displays/Display2/ImageWarehouse").GetComponent<ScrollSnap>();
        m_snapWarehouse.onPageChange += OnPetWarehousePageChange;

        // Every page is built here, ceil(slots/20), so 100 inventory slots give pages 0 to 4. The
        // page-change handlers then find those pages already built.
        for (int i = 0; i < Mathf.CeilToInt(Config.instance.GameConfig.PetInventorySlotCount / 20f); i++)
        {
            CreatePetInventoryPage(i);
        }
        for (int i = 0; i < Mathf.CeilToInt(Config.instance.GameConfig.PickPetWarehouseSlotCount / 20f); i++)
        {
            CreatePetWarehousePage(i);
        }

        // ButtonAuto and ButtonManual both call ChangePetWithdrawMode, which flips the mode and
        // swaps the visible button, so whichever is showing acts as a toggle. Their click sound is
        // played inside that method.
        m_trPopupBackground.Find("Displays/display2/ButtonAuto").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trPopupBackground.Find("Displays/display2/ButtonAuto").GetComponent<Button>().onClick.AddListener(ChangePetWithdrawMode);
        m_trPopupBackground.Find("Displays/display2/ButtonAuto/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_078"];

        m_trPopupBackground.Find("Displays/display2/ButtonInventoryArrange").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trPopupBackground.Find("Displays/display2/ButtonInventoryArrange").GetComponent<Button>().onClick.AddListener(SendArrangePetInventory);
        m_trPopupBackground.Find("Displays/display2/ButtonInventoryArrange").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        m_trPopupBackground.Find("Displays/display2/ButtonInventoryArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_080"];

        m_trPopupBackground.Find("Displays/display2/ButtonManual").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trPopupBackground.Find("Displays/display2/ButtonManual").GetComponent<Button>().onClick.AddListener(ChangePetWithdrawMode);
        m_trPopupBackground.Find("Displays/display2/ButtonManual/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_079"];

        m_trPopupBackground.Find("Displays/display2/ButtonWarehouseArrange").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trPopupBackground.Find("Displays/display2/ButtonWarehouseArrange").GetComponent<Button>().onClick.AddListener(SendArrangePickPetWarehouse);
        m_trPopupBackground.Find("Displays/display2/ButtonWarehouseArrange").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        m_trPopupBackground.Find("Displays/display2/ButtonWarehouseArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A21_BTN_080"];

        // Heart count with group separators, so 12000 shows as 12,000.
        m_trPopupBackground.Find("Displays/display2/ImageHeartBg/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Heart.ToString("#,##0");

        // Plays a button sound as part of setup and hides the pet popup if one exists.
        ChangePetWithdrawMode();
        InitUserProperty();
        // The stored pet pages start at -1, so both calls pass the repeat check, light page toggle
        // 0 and ask for page 1, which already exists and is skipped.
        OnPetInventoryPageChange(0);
        OnPetWarehousePageChange(0);
    }

    /// <summary>
    /// Plays the button sound, flips the pet withdraw mode, shows the button matching the new mode
    /// and hides any open pet popup, since the popup's buttons depend on the mode it was opened in.
    /// </summary>
    private void ChangePetWithdrawMode()
    {
        OnPlaySound("BTN");

        m_bIsPetWithdrawAuto = !m_bIsPetWithdrawAuto;
        m_trPopupBackground.Find("Displays/Display2/ButtonManual").gameObject.SetActive(!m_bIsPetWithdrawAuto);
        m_trPopupBackground.Find("Displays/Display2/ButtonAuto").gameObject.SetActive(m_bIsPetWithdrawAuto);

        if (m_trPanelPetInfo != null)
        {
            m_trPanelPetInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the gate and raises the pet inventory arrange event; ignored while the gate is
    /// closed.
    /// </summary>
    private void SendArrangePetInventory()
    {
        if(m_bIsReceive == false)
        {
            return;
        }
        m_bIsReceive = false;
        OnSendArrangePetInventory();
    }

    /// <summary>
    /// Closes the gate and raises the pick-pet warehouse arrange event; ignored while the gate is
    /// closed.
    /// </summary>
    private void SendArrangePickPetWarehouse()
    {
        if (m_bIsReceive == false)
        {
            return;
        }
        m_bIsReceive = false;
        OnSendArrangePickPetWarehouse();
    }

    /// <summary>
    /// Creates the pet popup under Canvas2 once, then shows it on each call. SetAsLastSibling moves
    /// it to the end of Canvas2's children so it draws above that canvas's other popups.
    /// </summary>
    private void CreatePopupPetInfo()
    {
        if (m_trPanelPetInfo == null)
        {
            m_trPanelPetInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_shop", "PopupPetInfo").transform);
            m_trPanelPetInfo.name = "PopupPetInfo";
            RectTransform rtPopupInfo = m_trPanelPetInfo.GetComponent<RectTransform>();
            rtPopupInfo.SetParent(GameObject.Find("Canvas2").transform);
            rtPopupInfo.anchoredPosition3D = new Vector3(1f, 1f, 1f);
            rtPopupInfo.offsetMax = new Vector2(0f, 0f);
            rtPopupInfo.offsetMin = new Vector2(0f, 0f);
            rtPopupInfo.localScale = new Vector3(1f, 1f, 1f);
            rtPopupInfo.localEulerAngles = new Vector3(0f, 0f, 0f);
        }

        m_trPanelPetInfo.gameObject.SetActive(true);
        m_trPanelPetInfo.SetAsLastSibling();
    }

    /// <summary>
    /// Fills the pet popup for a HeroPet. It builds two index-aligned pairs of attribute and value
    /// arrays, rare options from the pet's option fields and basic stats from its PetLevel, then
    /// writes the icon, level, battle power, grade, disassemble value, requirement and name before
    /// laying out both option lists.
    /// </summary>
    private void InitPetString(object petObject)
    {
        // Pet 특성(Attribute) 값
        Attribute[] attributesE = null;

        // PetLevel 특성(Attribute) 값
        Attribute[] attributesB = null;

        // Hero Pet Option (선천능력치)
        float[] optionsE = null;

        // Pet Option (선천능력치)
        float[] optionsB = null;

        HeroPet heroPet = null;
        Pet pet = null;
        PetLevel petLevel = null;

        // The order here must match optionsE entry for entry: InitPetOptions reads options[i] for
        // attributes[i] and names each row TextOption{i} by that index.
        attributesE = new Attribute[]{
            Attribute.DamageReflex,
            Attribute.HpPerHit,
            Attribute.DamageReduction,
            Attribute.HpAmp,
            Attribute.Dodge,
            Attribute.AddDamage,
            Attribute.Accuracy,
            Attribute.Critical,
            Attribute.MagicalDefenseAmp,
            Attribute.MagicalOffenseAmp,
            Attribute.MaxHp,
            Attribute.PhysicalDefenseAmp,
            Attribute.PhysicalOffenseAmp
        };

        // Must stay in step with optionsB below in both order and length, for the same reason.
        attributesB = new Attribute[]{
            Attribute.PhysicalOffense,
            Attribute.MagicalOffense,
            Attribute.PhysicalDefense,
            Attribute.MagicalDefense,
            Attribute.Accuracy,
            Attribute.MoveSpeed,
            Attribute.AddDamage,
            Attribute.Dodge,
            Attribute.HpAmp,
            Attribute.HpPerHit,
            Attribute.MaxHp
        };

        // A HeroPet gives the base Pet, its current PetLevel and its own option values.
        if (petObject is HeroPet)
        {
            heroPet = petObject as HeroPet;
            pet = heroPet.Pet;
            petLevel = heroPet.PetLevel;

            optionsE = new float[]{
                heroPet.OptDamageReflex,
                heroPet.OptHpPerHit,
                heroPet.OptDamageReduction,
                heroPet.OptHpAmp,
                heroPet.OptDodge,
                heroPet.OptAddDamage,
                heroPet.OptAccuracy,
                heroPet.OptCritical,
                heroPet.OptMagicalDefenseAmp,
                heroPet.OptMagicalOffenseAmp,
                heroPet.OptMaxHp,
                heroPet.OptPhysicalDefenseAmp,
                heroPet.OptPhysicalOffenseAmp
            };
        }
        else if(petObject is Pet)
        {
            pet = petObject as Pet;
            petLevel = pet.PetLevelList[0];

            PickPetAvailableProduct product = Config.instance.PickPetAvailableProductList.Find((match) => match.PetId == pet.PetId);
            PetInstance petInstance = Config.instance.PetInstanceList.Find((match) => match.PetInstanceId == product.PetInstanceId);

            optionsE = new float[]
            {
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.DamageReflex))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.DamageReflex)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.HpPerHit))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.HpPerHit)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.DamageReduction))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.DamageReduction)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.HpAmp))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.HpAmp)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.Dodge))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.Dodge)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.AddDamage))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.AddDamage)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.Accuracy))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.Accuracy)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.Critical))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.Critical)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.MagicalDefenseAmp))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.MagicalDefenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.MagicalOffenseAmp))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.MagicalOffenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.MaxHp))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.MaxHp)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.PhysicalDefenseAmp))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.PhysicalDefenseAmp)).Value,
                petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.PhysicalOffenseAmp))==null?0:petInstance.PetInstanceAttrList.Find((match)=> match.AttrId == Convert.ToInt32(Attribute.PhysicalOffenseAmp)).Value
            };
        }

        // Basic stats come from the PetLevel entry, in the same order as attributesB.
        optionsB = new float[]
        {
            petLevel.PhysicalOffense,
            petLevel.MagicalOffense,
            petLevel.PhysicalDefense,
            petLevel.MagicalDefense,
            petLevel.Accuracy,
            petLevel.MoveSpeed,
            petLevel.AddDamage,
            petLevel.Dodge,
            petLevel.HpAmp,
            petLevel.HpPerHit,
            petLevel.MaxHp
        };


        m_trPanelPetInfo.Find("BasicOption/Sections/PetSection/Slot/ImagePet").gameObject.SetActive(true);                                 // Icon
        // Battle power is shown only for a HeroPet; without one its value text falls back to "0".
        m_trPanelPetInfo.Find("BasicOption/Sections/PetSection/TextBP").gameObject.SetActive(heroPet != null);                             // Pet 전투력

        // 기본단어(String) SetText
        m_trPanelPetInfo.Find("AdditionalOption/RaritySection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
        m_trPanelPetInfo.Find("BasicOption/Sections/ButtonSection/ButtonDisassemble/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_039"];
        m_trPanelPetInfo.Find("BasicOption/Sections/ButtonSection/ButtonEquip/Text").GetComponent<Text>().text = Config.instance.Dic["A03_BTN_038"];
        m_trPanelPetInfo.Find("BasicOption/Sections/OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];


        // Set - Image / Text
        m_trPanelPetInfo.Find("BasicOption/Sections/PetSection/Slot/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (pet.PhaseId + 1).ToString("D2"));
        m_trPanelPetInfo.Find("BasicOption/Sections/PetSection/Slot/ImagePet").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_pet", "img_pet_" + petLevel.PetId);
        m_trPanelPetInfo.Find("BasicOption/Sections/PetSection/Slot/TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A31_TXT_014"], petLevel.Level);  // Pet Level

        m_trPanelPetInfo.Find("BasicOption/Sections/PetSection/TextBP").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        m_trPanelPetInfo.Find("BasicOption/Sections/PetSection/TextBP/TextValue").GetComponent<Text>().text = heroPet!=null? heroPet.BattlePower.ToString("#,###,##0"):"0";
        m_trPanelPetInfo.Find("BasicOption/Sections/PetSection/TextGrade").GetComponent<Text>().text = pet.TypeName;
        m_trPanelPetInfo.Find("BasicOption/Sections/PriceSection/TextPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];
        // The disassemble value comes from the pet's level list entry at the shown level; if no
        // entry matches, Find returns null and this throws.
        m_trPanelPetInfo.Find("BasicOption/Sections/PriceSection/TextPrice/TextValue").GetComponent<Text>().text = pet.PetLevelList.Find(a => a.Level == petLevel.Level).DisassembleHeart.ToString("#,###,##0");
        m_trPanelPetInfo.Find("BasicOption/Sections/QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        m_trPanelPetInfo.Find("BasicOption/Sections/QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_189"];
        m_trPanelPetInfo.Find("BasicOption/Sections/QualificationSection/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_190"];
        m_trPanelPetInfo.Find("BasicOption/Sections/QualificationSection/TextLevel/TextValue").GetComponent<Text>().text = pet.RequiredHeroLevel.ToString();

        m_trPanelPetInfo.Find("BasicOption/Sections/QualificationSection/TextJob/TextValue").GetComponent<Text>().text = Config.instance.Dic["A31_TXT_025"];  // "펫"
        m_trPanelPetInfo.Find("BasicOption/TextName").GetComponent<Text>().text = pet.Name;                                             // Pet name
        m_trPanelPetInfo.Find("BasicOption/TextName").GetComponent<Text>().color = GetGradeColor32(pet.PhaseId + 1);

        // Set - PetGrid
        InitPetOptions(attributesE, optionsE, m_trPanelPetInfo.Find("AdditionalOption/RaritySection"));                                 // 추가 option (희귀 옵션)
        InitPetOptions(attributesB, optionsB, m_trPanelPetInfo.Find("BasicOption/Sections/OptionSection"));                             // 기본 option (선천 옵션)
    }

    /// <summary>
    /// Maps grade numbers from PetGradeType to name colours. Any number not listed falls back to
    /// white.
    /// </summary>
    private Color32 GetGradeColor32(int nGrade)
    {
        Color32 returnValue = new Color32(255, 255, 255, 255);
        switch (nGrade)
        {
            case (int)PetGradeType.Maroon:
                returnValue = new Color32(255, 255, 255, 255);      // ffffff
                break;
            case (int)PetGradeType.Orange:
                returnValue = new Color32(116, 229, 33, 255);       // 74e521
                break;
            case (int)PetGradeType.Blue:
                returnValue = new Color32(16, 213, 255, 255);       // 10d5ff
                break;
            case (int)PetGradeType.Purple:
                returnValue = new Color32(252, 41, 255, 255);       // fc29ff
                break;
        }
        return returnValue;
    }

    /// <summary>
    /// Lays out one option list: it hides rows TextOption0 to TextOption{n-1}, then shows a row for
    /// each positive value, reusing an existing row or creating one. A zero or negative value
    /// leaves its row hidden, so a pet with only max HP shows one row.
    /// </summary>
    private void InitPetOptions(Attribute[] attributes, float[] options, Transform parent)
    {
        // option 초기화
        for (int i = 0; i < attributes.Length; i++)
        {
            Transform trOld = parent.Find("TextOption" + i);
            if (trOld != null)
            {
                trOld.gameObject.SetActive(false);
            }
        }

        // 생성
        for (int i = 0; i < attributes.Length; i++)
        {
            if (options[i] <= 0)
            {
                continue;
            }

            Transform trOption = parent.Find("TextOption" + i);
            string sOptValue = string.Empty;

            // A created row takes its size, pivot and UI layer from these settings, and its value
            // label is anchored at the right middle, 20 px in, with a width of 275 and a height of
            // 50.
            if (trOption == null)
            {
                GameObject goOpt = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt"));
                // GetComponentsInChildren lists the root first, so index 1 is the first child
                // RectTransform, the value label.
                RectTransform rtRight = goOpt.GetComponentsInChildren<RectTransform>()[1];
                // Setting transform.parent keeps the world position, which is why the local
                // position and scale are reset right after.
                goOpt.transform.parent = parent;
                goOpt.GetComponent<LayoutElement>().preferredWidth = 220f;
                goOpt.GetComponent<LayoutElement>().preferredHeight = 40f;
                goOpt.GetComponent<RectTransform>().pivot = Vector2.up;
                goOpt.gameObject.layer = LayerMask.NameToLayer("UI");
                goOpt.name = "TextOption" + i;
                goOpt.transform.localPosition = Vector3.zero;
                goOpt.transform.localScale = Vector3.one;
                rtRight.anchorMax = rtRight.anchorMin = Vector2.right + .5f * Vector2.up;
                rtRight.anchoredPosition = 20f * Vector2.right;
                rtRight.gameObject.layer = LayerMask.NameToLayer("UI");
                rtRight.sizeDelta = 50f * Vector2.up + 275f * Vector2.right;
                trOption = goOpt.transform;
            }

            // 퍼센트 구분
            if (attributes[i] == Attribute.HpAmp
                || attributes[i] == Attribute.MagicalDefenseAmp
                || attributes[i] == Attribute.MagicalOffenseAmp
                || attributes[i] == Attribute.PhysicalDefenseAmp
                || attributes[i] == Attribute.PhysicalOffenseAmp
                )
            {
                // Amp attributes are divided by 100 and shown through the A03_TXT_203 percent
                // format, so 250 shows as 2.5 inside it.
                sOptValue = string.Format(Config.instance.Dic["A03_TXT_203"], (options[i] / 100.0f).ToString()); // % 표시 입니다.
            }
            else
            {
                // Other values are rounded to whole numbers with group separators, so 12345.6
                // shows as 12,346.
                sOptValue = options[i].ToString("#,###,##0");
            }

            trOption.GetComponent<Text>().text = Config.instance.GetAttrName(Convert.ToInt32(attributes[i]));
            // Index 0 is the row's own Text, which holds the name; index 1 is the value label's
            // Text.
            trOption.GetComponentsInChildren<Text>()[1].text = sOptValue;
            trOption.gameObject.SetActive(true);
        }
    }

    public delegate void PlaySoundDelegate(string soundName);
    public delegate void SendSlotNumDelegate(int slotIndex);
    /// <summary>
    /// Chooses which action buttons DisplayHeroPet shows: only Warehouse gets the equip button,
    /// which withdraws the pet.
    /// </summary>
    private enum PetInfoType
    {
        Gacha = 0,
        Warehouse = 1,
        Inventory = 2
    }

    /// <summary>
    /// The first argument is the inventory type (2 from OnExtendSlots); the second is the number of
    /// slots to add.
    /// </summary>
    public delegate void ExtendSlotsDelegate(int sortInventoryType, int slotCount);
    /// <summary>
    /// The argument is the inventory type to sort; OnArrangeInventory passes 5.
    /// </summary>
    public delegate void ArrangeInventoryDelegate(int sortInventoryType);
    public delegate void SendVoidDelegate();

}
