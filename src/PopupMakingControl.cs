/*
 * Drives a refinery panel with four left-hand displays, indexed 0 to 3 as create jewel or
 * orichalcum, mount rune, remove rune and create marble, beside a right-hand list of equipped
 * gear, inventory gear or a making list. A left toggle builds its display lazily through
 * ChangeDisplay, clears it with InitDisplay and selects a right-hand toggle in ActivateInventory,
 * which points m_nowGearList and m_trnfNowBoard at one list and runs FilterGear. Picking a row
 * runs ActivateTabEvent, which fills the shared required, owned and unowned count fields. Apply
 * then runs SetAlertCode, CheckEnoughResource and ManageEventSending, and the host answers through
 * the public Update methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Talks to its host only through the events below; every handler invokes them directly with no
/// null check, so each event a button can reach must already have a subscriber or the click throws
/// a NullReferenceException.
/// </summary>
public class PopupMakingControl : MonoBehaviour
{
    // Event Inner Class
    public delegate void CreateAlertPopupDelegate();
    public delegate void CreateInfoPopupDelegate();
    public delegate void CreateSelectArmorRuneDelegate();
    public delegate void CreateSelectWeaponRuneDelegate();
    /// <summary>
    /// Carries the shortage category to show and the transform the acquisition popup should hang
    /// under; CallGetWay always passes m_trnfRefinery.
    /// </summary>
    public delegate void OpenGetWayDelegate(ShortageItem shortage, Transform trnfCallPopup);
    public delegate void PlaySoundDelegate(string sSnd);
    public delegate void SendCreateJewelDelegate(int nItemId, bool bUseOwn);
    public delegate void SendCreateMarbleDelegate(bool bUseOwn);
    public delegate void SendCreateShiningOrichalcumDelegate(bool bUseOwn);
    public delegate void SetPopupPageDelegate(int nPg);
    public delegate void ShortCutRefineryDelegate(int nCombinationIndex);
    public delegate void ShortCutRefineryDetailDelegate(int nCombinationIndex, string sAccountHeroGearId);
    /// <summary>
    /// The int picks a toast style: the apply buttons pass 0, UpdateMountRune passes 2 and
    /// UpdateRemoveRune passes 3 for the battle point change.
    /// </summary>
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public delegate void UpdateBattlePowerDelegate();

    // Event Action
    public event SendCreateJewelDelegate SendCreateJewelEvent;
    public event SendCreateShiningOrichalcumDelegate SendCreateShiningOrichalcumEvent;
    public event SendCreateMarbleDelegate SendCreateMarbleEvent;

    /// <summary>
    /// Raised right before this class looks up PopupInfo or PopupAlert under m_trnfRefinery, so a
    /// subscriber has to make those objects exist by the time it returns.
    /// </summary>
    public event CreateInfoPopupDelegate CreateInfoPopupEvent;
    public event CreateAlertPopupDelegate CreateAlertPopupEvent;

    /// <summary>
    /// Raised by OpenRunePopup before it finds the matching PopupSelect...Rune object, which the
    /// subscriber has to provide.
    /// </summary>
    public event CreateSelectWeaponRuneDelegate CreateSelectWeaponRuneEvent;
    public event CreateSelectArmorRuneDelegate CreateSelectArmorRuneEvent;

    public event OpenGetWayDelegate OpenGetWayEvent;
    public event ToastingDelegate ToastingEvent;
    public event PlaySoundDelegate PlaySound;

    public event UpdateBattlePowerDelegate UpdateBattlePowerEvent;
    public event ShortCutRefineryDelegate ShortCutRefineryEvent;
    public event ShortCutRefineryDetailDelegate ShortCutRefineryDetailEvent;
    public event SetPopupPageDelegate SetPopupPageEvent;

    // Const Number
    private const int k_nDisplayCount = 4;

    // Transformer
    private Transform m_trnfRefinery;
    /// <summary>
    /// Gear chosen in the mount or remove display; ActivateMountRune, ActivateRemoveRune,
    /// SetAlertCode and ManageEventSending dereference it on those displays, so a gear must be
    /// picked before they run.
    /// </summary>
    private HeroGear m_selectedGear;
    /// <summary>
    /// Set only when the top slot of a gear display is clicked, so OpenGearPopup shows the picked
    /// gear in preview mode without action buttons.
    /// </summary>
    private HeroGear m_previewGear;
    /// <summary>
    /// Item chosen in a create display; null means nothing is picked, which makes Apply show a
    /// toast instead of checking resources.
    /// </summary>
    private Item m_selectedItem;
    /// <summary>
    /// Filled once by FindItem in a fixed order (9001 to 9004, 12001, 28001); a making-list row
    /// index is used directly as an index into it, so the order must match the slot order.
    /// </summary>
    private List<Item> m_jewelList = new List<Item>();
    /// <summary>
    /// Row index within m_trnfNowBoard of the current pick; ActivateTabEvent parents the select
    /// mark under that child, and in the create display index 4 chooses the orichalcum recipe and
    /// send path.
    /// </summary>
    private int m_nSelectedItemIndex = 0;
    /// <summary>
    /// Socket picked for removal, -1 when none; the remove display's Apply refuses to run while it
    /// is -1.
    /// </summary>
    private int m_nSelectedSocketNo = -1;

    // Count wall
    private int m_nRequireResourceCount1;
    private int m_nRequireResourceCount2;
    /// <summary>
    /// Gold is tracked as long and filled from OwnGold and Gold of the selected character, so
    /// totals add without int overflow.
    /// </summary>
    private long m_nRequireWealth;
    private int m_nOwnResourceCount1;
    private int m_nOwnResourceCount2;
    private long m_nOwnWealth;
    private int m_nUnownResourceCount1;
    private int m_nUnownResourceCount2;
    private long m_nUnownWealth;
    /// <summary>
    /// Item ids of the two resources of the current recipe; 0 means no recipe is set, which the
    /// mount display's Apply uses to detect that no rune was chosen yet.
    /// </summary>
    private int m_nResourceId1;
    private int m_nResourceId2;

    /// <summary>
    /// Subtracted from the gear's battle point in UpdateMountRune and UpdateRemoveRune to produce
    /// the toasted difference.
    /// </summary>
    private int m_nCurBattlePoint;
    /// <summary>
    /// One-shot guards: the gear rows and the item list are built only the first time a display
    /// needs them; later refreshes go through RefreshGear.
    /// </summary>
    private bool m_bFindGear = false;
    private bool m_bFindItem = false;

    // Display Object
    private GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];

    // Display Transformer
    private Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];
    /// <summary>
    /// Current display, -1 until the first left toggle fires; ChangeDisplay reads this field rather
    /// than its argument, so it must be set first.
    /// </summary>
    private int m_nDisplayIndex = -1;

    /// <summary>
    /// Single highlight moved between rows by ActivateTabEvent and hidden on every reset.
    /// </summary>
    private RectTransform m_trnfSelectMark;
    private List<HeroGear> m_invenGearList = new List<HeroGear>();
    private List<HeroGear> m_equippedGearList = new List<HeroGear>();
    /// <summary>
    /// Points at either m_equippedGearList or m_invenGearList, not a copy, so RefreshGear's rebuild
    /// of those lists is seen here too; child i of m_trnfNowBoard shows element i.
    /// </summary>
    private List<HeroGear> m_nowGearList = new List<HeroGear>();
    private GameObject m_objRefineryItem;
    private Transform m_trnfRightDisplay;
    /// <summary>
    /// Board whose children are the rows of the current right-hand list; FilterGear,
    /// DraftActiveRefineryGear and ActivateTabEvent index into it.
    /// </summary>
    private RectTransform m_trnfNowBoard;

    /// <summary>
    /// Right-hand list: 0 equipped gear, 1 inventory gear, 2 making list, 3 marble making list,
    /// matching the cases in OnChangeInventoryToggleValue and FilterGear.
    /// </summary>
    private int m_nInventoryIndex = 0;

    /// <summary>
    /// When true, InitDisplay keeps m_selectedGear and FilterGear reselects and scrolls to it;
    /// FilterGear clears it once used so later switches reset normally.
    /// </summary>
    private bool m_bIsDirect = false;

    // Count wall value (Is owned used)
    private Toggle m_toggleUseOwned;
    /// <summary>
    /// Written only by the use-owned toggle callbacks; passed to the send events and read by
    /// SetAlertCode and CheckSurplusSlot.
    /// </summary>
    private bool m_bUseOwned;
    /// <summary>
    /// Set by CheckEnoughResource when the combined held amount is below the requirement;
    /// ManageEventSending checks them before anything else.
    /// </summary>
    private bool m_bShortageResource1 = false;
    private bool m_bShortageResource2 = false;
    private bool m_bShortageWealth = false;

    // Check Alert
    private int m_nAlertCode;
    /// <summary>
    /// Pending alert codes in the order SetAlertCode added them; ManageEventSending shows the first
    /// and OnApplyAlert removes it before re-entering.
    /// </summary>
    private List<int> m_nAlertCodeList = new List<int>();

    // EtcObject Prefab
    private Transform m_trnfTextOpt;

    /// <summary>
    /// Threshold for enabling rune piece toggles in the rune popup; OpenRunePopup sets it on every
    /// open.
    /// </summary>
    private int m_nRuneMakeMinCost;
    /// <summary>
    /// Rune choice: type is a piece item id built from the gear family plus 1 to 5, grade is 1 to 5
    /// from the grade toggles, and OnApplyRunePopup combines them into this id.
    /// </summary>
    private int m_nSelectedRuneId;
    private int m_nSelectedRuneType;
    private int m_nSelectedRuneGrade;

    /// <summary>
    /// Unity calls Awake once when the component wakes; it only starts the prefab loading so the
    /// heavier setup waits for EntryAction.
    /// </summary>
    void Awake()
    {
        // Loading runs as a coroutine so the bundle reads spread over several frames instead of
        // stalling one.
        StartCoroutine(LoadResource());
    }

    // Make Front
    /// <summary>
    /// InitTransform()
    /// </summary>
    private void InitTransform()
    {
        // Two levels up is the container that owns the popups; OpenAlert, OpenGearPopup,
        // OpenItemPopup and OpenRunePopup all search from here.
        m_trnfRefinery = transform.parent.parent;

        m_trnfRightDisplay = transform.Find("RightDisplay");
        // The select mark starts under the right display and is reparented onto a row whenever a
        // row is picked.
        m_trnfSelectMark = m_trnfRightDisplay.Find("ImageSelect").GetComponent<RectTransform>();

        // And Load Incommon Object
        m_trnfTextOpt = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;
    }

    private void InitString()
    {
        // Labels all four left toggles and then hides the first three, so only Toggle3 stays
        // visible and reachable by the user.
        Transform trnfToggle = transform.Find("Toggles");
        trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_034"];
        trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_035"];
        trnfToggle.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_036"];
        trnfToggle.Find("Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_068"];
        trnfToggle.Find("Toggle0").gameObject.SetActive(false);
        trnfToggle.Find("Toggle1").gameObject.SetActive(false);
        trnfToggle.Find("Toggle2").gameObject.SetActive(false);
    }

    /// <summary>
    /// InitToggle()
    /// </summary>
    private void InitToggle()
    {
        // Left Toggle Group Setting
        Transform trnfToggle = transform.Find("Toggles");

        // Each left toggle routes to OnChangeLeftToggleValue when switched on and
        // OffChangeLeftToggleValue when switched off, so the label styling follows both
        // transitions; the index is captured as a literal per toggle.
        trnfToggle.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeLeftToggleValue(0);
            }
            else
            {
                OffChangeLeftToggleValue(0);
            }
        });
        trnfToggle.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeLeftToggleValue(1);
            }
            else
            {
                OffChangeLeftToggleValue(1);
            }
        });
        trnfToggle.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeLeftToggleValue(2);
            }
            else
            {
                OffChangeLeftToggleValue(2);
            }
        });
        trnfToggle.Find("Toggle3").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeLeftToggleValue(3);
            }
            else
            {
                OffChangeLeftToggleValue(3);
            }
        });

        // Type 1 attaches the button click sound; InsertSoundEvent replaces any existing trigger
        // entries, so these do not stack if setup runs again.
        InsertSoundEvent(trnfToggle.Find("Toggle0"), 1);
        InsertSoundEvent(trnfToggle.Find("Toggle1"), 1);
        InsertSoundEvent(trnfToggle.Find("Toggle2"), 1);
        InsertSoundEvent(trnfToggle.Find("Toggle3"), 1);
    }

    private void InitButton()
    {
        // Top Button Group Setting
        Transform trnfButton = transform.Find("Toggles");
        
        // The shortcut buttons live under the same Toggles object as the left toggles, hence the
        // shared lookup.
        trnfButton.Find("Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_005"];
        trnfButton.Find("Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_006"];
        trnfButton.Find("Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_072"];
        trnfButton.Find("Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_020"];
        trnfButton.Find("Button4/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_026"];

        // Each shortcut button sends its own combination index to the host through
        // ShortCutRefineryEvent; the listeners are added without clearing first, so calling
        // InitButton again adds a second call per click.
        trnfButton.Find("Button0").GetComponent<Button>().onClick.AddListener(delegate()
        {
            ShortCutRefineryEvent.Invoke(11);
        });
        trnfButton.Find("Button1").GetComponent<Button>().onClick.AddListener(delegate()
        {
            ShortCutRefineryEvent.Invoke(12);
        });
        trnfButton.Find("Button2").GetComponent<Button>().onClick.AddListener(delegate()
        {
            ShortCutRefineryEvent.Invoke(13);
        });
        trnfButton.Find("Button3").GetComponent<Button>().onClick.AddListener(delegate()
        {
            ShortCutRefineryEvent.Invoke(21);
        });
        trnfButton.Find("Button4").GetComponent<Button>().onClick.AddListener(delegate()
        {
            ShortCutRefineryEvent.Invoke(31);
        });
    }

    /// <summary>
    /// Loads the four display prefabs and the row prefab from the gui_refinery bundle, one asset
    /// per frame.
    /// </summary>
    private IEnumerator LoadResource()
    {
        // Waits one frame first so Awake returns before any bundle access begins.
        yield return null;

        for (int i = 0; i < k_nDisplayCount; ++i)
        {
            // Prefab names are MakingDisplay0 to MakingDisplay3, matching the display indexes;
            // ChangeDisplay uses the same name if this entry is still null.
            m_objDisplay[i] = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "MakingDisplay" + i);

            // Yields after each prefab so a slow bundle read does not hold one frame for all four.
            yield return null;
        }

        // Loaded last; CreateGearList and CreateGear reload it themselves if a gear list is built
        // before this line has run.
        m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
    }

    // Display Initial Function
    /// <summary>
    /// InitCreating()
    /// Create Jewel or Orichalcum init function
    /// </summary>
    private void InitCreating()
    {
        // Display Setting
        // Left Display Setting
        Transform trnfLeftDisplay = transform.Find("LeftDisplay/Display0");

        // Runs once when display 0 is first instantiated; it fills the static labels of both the
        // left display and the making list and wires every button, replacing earlier listeners
        // where RemoveAllListeners is called first.
        trnfLeftDisplay.Find("SlotTopCenter/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_096"];
        trnfLeftDisplay.Find("ImageMidBg/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_097"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/SlotLeft/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_103"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/SlotRight/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_104"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleCenter/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_181"];
        trnfLeftDisplay.Find("ImageBotLeftBg/TextGold").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_098"];
        trnfLeftDisplay.Find("ImageBotRightBg/TextSuccess").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_099"];
        trnfLeftDisplay.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_037"];

        // Right Display Setting
        Transform trnfRightDisplay = transform.Find("RightDisplay");
        // Making list display setting
        Transform trnfJewelList = trnfRightDisplay.Find("MakingList");

        trnfJewelList.Find("Slots/Slot0/Tab/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_038"];
        trnfJewelList.Find("Slots/Slot1/Tab/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_039"];
        trnfJewelList.Find("Slots/Slot2/Tab/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_040"];
        trnfJewelList.Find("Slots/Slot3/Tab/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_041"];
        trnfJewelList.Find("Slots/Slot4/Tab/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_042"];

        // Button Setting
        trnfLeftDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.RemoveAllListeners();
        // The top slot opens the item info popup for the picked item and does nothing while
        // m_selectedItem is null.
        trnfLeftDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_selectedItem != null)
            {
                OpenItemPopup(m_selectedItem);
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("SlotTopCenter"), 1);
        InsertSoundEvent(trnfLeftDisplay.Find("ImageMidBg/Resource/SlotCenter"), 1);

        // Clearing before adding keeps a single use-owned callback even if this setup runs on a
        // reused object.
        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) // Intended Using MonoBehaviour Callback Function And UnityEvent Function
        {
            if (value)
            {
                UseOwnedItem();
            }
            else
            {
                NotUseOwnedItem();
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleCenter"), 2);

        trnfLeftDisplay.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        // Apply toasts when nothing is picked; otherwise it rebuilds the alert list, refreshes the
        // three shortage flags and hands off to ManageEventSending, which reads all of them.
        trnfLeftDisplay.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_selectedItem == null)
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_187"], 0, ToastPosition.Center);
            }
            else
            {
                // Emptied here and again inside SetAlertCode, so no code from a previous attempt
                // survives.
                m_nAlertCodeList.Clear();

                SetAlertCode();

                // Type 1 checks resource 1, type 2 resource 2 and type 3 gold; all three run so
                // every flag reflects the counts from the latest ActivateTabEvent.
                CheckEnoughResource(1);
                CheckEnoughResource(2);
                CheckEnoughResource(3);

                ManageEventSending();
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("ButtonApply"), 1);

        trnfJewelList.Find("Slots/Slot0/Slot").GetComponent<Button>().onClick.RemoveAllListeners();
        // The item icon on each making-list row opens that item's info popup; selection itself is
        // wired on the Tab by ActivateRefineryItem below.
        trnfJewelList.Find("Slots/Slot0/Slot").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OpenItemPopup(Config.instance.ItemList.Find(item => item.ItemId == 9001));
            PlaySound("BTN");
        });

        trnfJewelList.Find("Slots/Slot1/Slot").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfJewelList.Find("Slots/Slot1/Slot").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OpenItemPopup(Config.instance.ItemList.Find(item => item.ItemId == 9002));
            PlaySound("BTN");
        });

        trnfJewelList.Find("Slots/Slot2/Slot").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfJewelList.Find("Slots/Slot2/Slot").GetComponent<Button>().onClick.AddListener(delegate()
        {
            OpenItemPopup(Config.instance.ItemList.Find(item => item.ItemId == 9003));
            PlaySound("BTN");
        });

        trnfJewelList.Find("Slots/Slot3/Slot").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfJewelList.Find("Slots/Slot3/Slot").GetComponent<Button>().onClick.AddListener(delegate()
        {
            OpenItemPopup(Config.instance.ItemList.Find(item => item.ItemId == 9004));
            PlaySound("BTN");
        });

        trnfJewelList.Find("Slots/Slot4/Slot").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfJewelList.Find("Slots/Slot4/Slot").GetComponent<Button>().onClick.AddListener(delegate()
        {
            OpenItemPopup(Config.instance.ItemList.Find(item => item.ItemId == 12001));
            PlaySound("BTN");
        });

        // Binds the five making-list tabs to indexes 0 to 4 of m_jewelList; the local copy gives
        // each closure its own index instead of the shared loop variable.
        for (int i = 0; i < 5; ++i)
        {
            var currentIndex = i;
            ActivateRefineryItem(trnfJewelList.Find("Slots").GetChild(currentIndex), currentIndex);
        }

        trnfRightDisplay.Find("Toggles0/Toggle2").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        // Keeps the making-list label styled through the same inventory toggle handlers used by
        // the gear displays, with list index 2.
        trnfRightDisplay.Find("Toggles0/Toggle2").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeInventoryToggleValue(2);
            }
            else
            {
                OffChangeInventoryToggleValue(2);
            }
        });
    }

    private void InitMountRune()
    {
        // Display Setting
        // Left Display Setting
        Transform trnfLeftDisplay = transform.Find("LeftDisplay/Display1");

        // Runs once when display 1 is first built; it sets the six socket labels to one
        // placeholder text and wires preview, use-owned, Apply and the equipped and inventory
        // toggles of Toggles1.
        trnfLeftDisplay.Find("SlotTopCenter/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_105"];
        trnfLeftDisplay.Find("ImageMidBg/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_106"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/Sockets/Socket0/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_110"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/Sockets/Socket1/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_110"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/Sockets/Socket2/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_110"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/Sockets/Socket3/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_110"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/Sockets/Socket4/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_110"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/Sockets/Socket5/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_110"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/SlotRight/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_113"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleRight/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_183"];
        trnfLeftDisplay.Find("ImageBotLeftBg/TextGold").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_107"];
        trnfLeftDisplay.Find("ImageBotRightBg/TextSuccess").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_108"];
        trnfLeftDisplay.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_043"];

        // Right Display Setting
        Transform trnfRightDisplay = transform.Find("RightDisplay");

        // Inventory List display setting
        trnfRightDisplay.Find("Toggles1/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_044"];
        trnfRightDisplay.Find("Toggles1/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_045"];

        trnfLeftDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_selectedGear != null)
            {
                // Copies the pick into m_previewGear and opens the gear popup in preview mode,
                // which hides every action button in it.
                m_previewGear = m_selectedGear;
                OpenGearPopup(m_previewGear, true);
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("SlotTopCenter"), 1);
        InsertSoundEvent(trnfLeftDisplay.Find("ImageMidBg/Resource/SlotRight"), 1);

        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleRight").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleRight").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) // Intended Using MonoBehaviour Callback Function And UnityEvent Function
        {
            if (value)
            {
                UseOwnedItem();
            }
            else
            {
                NotUseOwnedItem();
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleRight"), 2);

        trnfLeftDisplay.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfLeftDisplay.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate()
        {
            // Apply needs a gear first and then a chosen rune; m_nResourceId1 stays 0 after
            // ActivateTabEvent until ExtraWorkMountRune fills it from the rune recipe.
            if (m_selectedGear == null)
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
            }
            else if (m_nResourceId1 == 0)
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_186"], 0, ToastPosition.Center);
            }
            else
            {
                m_nAlertCodeList.Clear();

                SetAlertCode();

                CheckEnoughResource(1);
                CheckEnoughResource(2);
                CheckEnoughResource(3);

                ManageEventSending();
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("ButtonApply"), 1);

        // Toggle0 shows equipped gear and Toggle1 inventory gear; the index passed becomes
        // m_nInventoryIndex.
        trnfRightDisplay.Find("Toggles1/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeInventoryToggleValue(0);
            }
            else
            {
                OffChangeInventoryToggleValue(0);
            }
        });
        trnfRightDisplay.Find("Toggles1/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeInventoryToggleValue(1);
            }
            else
            {
                OffChangeInventoryToggleValue(1);
            }
        });

        InsertSoundEvent(trnfRightDisplay.Find("Toggles1/Toggle0"), 1);
        InsertSoundEvent(trnfRightDisplay.Find("Toggles1/Toggle1"), 1);
    }

    private void InitRemoveRune()
    {
        // Display Setting
        // Left Display Setting
        Transform trnfLeftDisplay = transform.Find("LeftDisplay/Display2");

        // Right Display Setting
        Transform trnfRightDisplay = transform.Find("RightDisplay");

        // Runs once when display 2 is first built; it mirrors the mount setup but wires socket
        // toggles that record which socket to empty instead of a rune slot.
        trnfLeftDisplay.Find("SlotTopCenter/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_129"];
        trnfLeftDisplay.Find("ImageMidBg/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_130"];
        trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_135"];
        trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_135"];
        trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_135"];
        trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_135"];
        trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_135"];
        trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle5/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_135"];
        trnfLeftDisplay.Find("ImageBotLeftBg/TextGold").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_131"];
        trnfLeftDisplay.Find("ImageBotRightBg/TextSuccess").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_132"];
        trnfLeftDisplay.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_047"];

        trnfRightDisplay.Find("Toggles2/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_048"];
        trnfRightDisplay.Find("Toggles2/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_049"];

        trnfLeftDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_selectedGear != null)
            {
                m_previewGear = m_selectedGear;
                OpenGearPopup(m_previewGear, true);
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("SlotTopCenter"), 1);

        // Each socket toggle stores its index through SelectRemovingRune when switched on;
        // switching off leaves the last choice, which ActivateRemoveRune resets to -1 on the next
        // pick.
        for (int i = 0; i < 5; ++i)
        {
            int tmpIndex = i;
            trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
            {
                if (value)
                {
                    SelectRemovingRune(tmpIndex);
                }
            });

            InsertSoundEvent(trnfLeftDisplay.Find("ImageMidBg/Sockets/Toggles/Toggle" + tmpIndex), 2);
        }

        trnfLeftDisplay.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfLeftDisplay.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_selectedGear == null)
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
            }
            else if (m_nSelectedSocketNo == -1)
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_186"], 0, ToastPosition.Center);
            }
            else
            {
                m_nAlertCodeList.Clear();

                SetAlertCode();

                CheckEnoughResource(1);
                CheckEnoughResource(2);
                CheckEnoughResource(3);

                ManageEventSending();
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("ButtonApply"), 1);

        trnfRightDisplay.Find("Toggles2/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeInventoryToggleValue(0);
            }
            else
            {
                OffChangeInventoryToggleValue(0);
            }
        });
        trnfRightDisplay.Find("Toggles2/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeInventoryToggleValue(1);
            }
            else
            {
                OffChangeInventoryToggleValue(1);
            }
        });

        InsertSoundEvent(trnfRightDisplay.Find("Toggles2/Toggle0"), 1);
        InsertSoundEvent(trnfRightDisplay.Find("Toggles2/Toggle1"), 1);
    }

    private void InitMarbleCreating()
    {
        // Display Setting
        // Left Display Setting
        Transform trnfLeftDisplay = transform.Find("LeftDisplay/Display3");

        // Runs once when display 3 is first built; the two resource slot names come from the item
        // list entries 17001 and 17002 rather than the text dictionary, so those entries must
        // exist.
        trnfLeftDisplay.Find("SlotTopCenter/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_196"];
        trnfLeftDisplay.Find("ImageMidBg/Resource/SlotLeft/TextName").GetComponent<Text>().text =
                            Config.instance.ItemList.Find(item => item.ItemId == 17001).Name;
        trnfLeftDisplay.Find("ImageMidBg/Resource/SlotRight/TextName").GetComponent<Text>().text =
                            Config.instance.ItemList.Find(item => item.ItemId == 17002).Name;
        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleCenter/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_195"];
        trnfLeftDisplay.Find("ImageBotLeftBg/TextGold").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_197"];
        trnfLeftDisplay.Find("ImageBotRightBg/TextSuccess").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_198"];
        trnfLeftDisplay.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_067"];

        // Right Display Setting
        Transform trnfRightDisplay = transform.Find("RightDisplay");

        // Making list display setting
        Transform trnfJewelList = trnfRightDisplay.Find("MarbleMakingList");

        trnfJewelList.Find("ImageDescBg/TextDesc").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_194"];
        trnfJewelList.Find("Slots/Slot0/Tab/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_062"];

        // Button Setting
        trnfLeftDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfLeftDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_selectedItem != null)
            {
                OpenItemPopup(m_selectedItem);
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("SlotTopCenter"), 1);

        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) // Intended Using MonoBehaviour Callback Function And UnityEvent Function
        {
            if (value)
            {
                UseOwnedItem();
            }
            else
            {
                NotUseOwnedItem();
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("ImageMidBg/Resource/ToggleCenter"), 2);

        trnfLeftDisplay.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfLeftDisplay.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_selectedItem == null)
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_187"], 0, ToastPosition.Center);
            }
            else
            {
                m_nAlertCodeList.Clear();

                SetAlertCode();

                CheckEnoughResource(1);
                CheckEnoughResource(2);
                CheckEnoughResource(3);

                ManageEventSending();
            }
        });

        InsertSoundEvent(trnfLeftDisplay.Find("ButtonApply"), 1);

        trnfJewelList.Find("Slots/Slot0/Slot").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfJewelList.Find("Slots/Slot0/Slot").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OpenItemPopup(Config.instance.ItemList.Find(item => item.ItemId == 28001));
            PlaySound("BTN");
        });

        // The marble list has one row; this overload looks the item up by id on each click instead
        // of indexing m_jewelList.
        ActivateRefineryItem(trnfJewelList.Find("Slots").GetChild(0), 0, 28001);

        trnfRightDisplay.Find("Toggles3/Toggle3").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        // Uses inventory index 3, so FilterGear shows the marble making list for this display.
        trnfRightDisplay.Find("Toggles3/Toggle3").GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
        {
            if (value)
            {
                OnChangeInventoryToggleValue(3);
            }
            else
            {
                OffChangeInventoryToggleValue(3);
            }
        });
    }

    // Make Function
    /// <summary>
    /// EntryAction()
    /// </summary>
    public void EntryAction(bool bEnchantable = false)
    {
        // Public entry point; transforms must be resolved before the string, toggle and button
        // setup because those search under this object and the right display.
        InitTransform();

        InitString();

        InitToggle();

        InitButton();

        // Preset before the toggle below fires, so the first display starts with a known list
        // index.
        m_nInventoryIndex = 2;
        // Setting isOn fires the Toggle3 listener and builds the first display; if the toggle is
        // already on, Unity does not fire it and nothing is built.
        transform.Find("Toggles/Toggle3").GetComponent<Toggle>().isOn = true;

        // The notice mark on the first shortcut button simply mirrors the caller's flag.
        transform.Find("Toggles/Button0/ContentsNoticeMark").gameObject.SetActive(bEnchantable);
    }

    private void OnChangeLeftToggleValue(int nDisplayIndex)
    {
        nDisplayIndex = 3;
        m_bIsDirect = false;

        // Restyles the label of the toggle that was just switched on.
        Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
        ChangeToggleLabel(toggle);

        // Stored before ChangeDisplay because ChangeDisplay reads the field, not its parameter.
        m_nDisplayIndex = nDisplayIndex;

        ChangeDisplay(nDisplayIndex);
        // Must follow ChangeDisplay, since the display transform exists only after it runs; it
        // clears selection and counters before the list is shown again.
        InitDisplay(m_trnfDisplay[nDisplayIndex]);

        // Outside direct mode each display gets a default list: making list for 0, equipped gear
        // for 1 and 2, marble list for 3; direct mode keeps the index a shortcut already set.
        switch (nDisplayIndex)
        {
            case 0:
                if (m_bIsDirect == false) { m_nInventoryIndex = 2; }
                break;
            case 1:
            case 2:
                if (m_bIsDirect == false) { m_nInventoryIndex = 0; }
                break;
            case 3:
                if (m_bIsDirect == false) { m_nInventoryIndex = 3; }
                break;
        }
        
        // Turning the matching right-hand toggle on here is what runs OnChangeInventoryToggleValue
        // and FilterGear for the new display.
        ActivateInventory();
    }

    private void OffChangeLeftToggleValue(int nDisplayIndex)
    {
        // Only restyles; turning a left toggle off does not tear down its display.
        Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
        ChangeToggleLabel(toggle);
    }

    private void ChangeToggleLabel(Toggle toggle)
    {
        Text LabelText = toggle.transform.Find("Label").GetComponent<Text>();

        // On state uses size 33, dark brown text and an outline; off state uses size 30, light
        // brown and no outline, with resizeTextMaxSize kept equal to fontSize so best-fit text
        // cannot grow past it.
        if (toggle.isOn)
        {
            LabelText.fontSize = 33;
            LabelText.resizeTextMaxSize = 33;
            LabelText.color = new Color32(109, 60, 30, 255);
            LabelText.GetComponent<Outline>().enabled = true;
        }
        else
        {
            LabelText.fontSize = 30;
            LabelText.resizeTextMaxSize = 30;
            LabelText.color = new Color32(219, 167, 113, 255);
            LabelText.GetComponent<Outline>().enabled = false;
        }
    }

    // DisplayIndex : refinery type
    // 0 : Create
    // 1 : Insert
    // 2 : Remove
    // 3 : Marble
    private void ChangeDisplay(int nDisplayIndex)
    {
        // 모든 디스플레이 꺼주기
        for (int i = 0; i < m_trnfDisplay.Length; ++i)
        {
            // Hides every built display first so only the chosen one is visible afterwards;
            // unbuilt slots are still null and are skipped.
            if (m_trnfDisplay[i] != null)
            {
                m_trnfDisplay[i].gameObject.SetActive(false);
            }
        }

        // 선택한 디스플레이
        // m_nDisplayIndex => last display type
        if (m_trnfDisplay[m_nDisplayIndex] == null)
        {
            // Covers the case where LoadResource has not reached this prefab yet.
            if (m_objDisplay[m_nDisplayIndex] == null)
            {
                m_objDisplay[m_nDisplayIndex] = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "MakingDisplay" + m_nDisplayIndex);
            }

            // Instantiated without a parent and then reparented, which keeps world position, so
            // the anchored position and scale are reset right after.
            m_trnfDisplay[m_nDisplayIndex] = Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
            m_trnfDisplay[m_nDisplayIndex].name = "Display" + m_nDisplayIndex;

            m_trnfDisplay[m_nDisplayIndex].SetParent(this.transform.Find("LeftDisplay"));
            // Fixed placement inside LeftDisplay shared by all four displays.
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-450.0f, -21.0f, 0.0f);
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;

            // Find gear or find item => instantiate new display object
            switch (m_nDisplayIndex)
            {
                // Data is gathered before the Init method runs because the Init methods wire lists
                // and buttons that expect m_jewelList or the gear rows to exist.
                case 0: // Jewel, Orichalcum
                    FindItem();
                    InitCreating();
                    break;
                case 1: // MountRune
                    FindGear();
                    InitMountRune();
                    break;
                case 2: // RemoveRune
                    FindGear();
                    InitRemoveRune();
                    break; 
                case 3: // Marble
                    FindItem();
                    InitMarbleCreating();
                    break;
            }
        }
        else
        {
            // Already built: just shown again; its listeners and data rows stay from the first
            // build.
            m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
        }
    }

    private void InitDisplay(Transform trnf)
    {
        // All counts go back to 0 so a stale requirement from the previous display cannot make
        // Apply pass or fail.
        m_nRequireResourceCount1 = 0;
        m_nRequireResourceCount2 = 0;
        m_nRequireWealth = 0;
        m_nOwnResourceCount1 = 0;
        m_nOwnResourceCount2 = 0;
        m_nOwnWealth = 0;
        m_nUnownResourceCount1 = 0;
        m_nUnownResourceCount2 = 0;
        m_nUnownWealth = 0;

        // In direct mode the gear chosen by a shortcut survives the reset; item, preview and
        // socket choices are always cleared.
        if (m_bIsDirect == false)
        {
            m_selectedGear = null;
            m_nSelectedItemIndex = -1;
        }
        m_selectedItem = null;
        m_previewGear = null;
        m_nSelectedSocketNo = -1;

        // Hidden until a row is picked again.
        m_trnfSelectMark.gameObject.SetActive(false);

        //  Common Obejct Initialization
        if (trnf.Find("SlotTopCenter") != null)
        {
            // Returns the top slot to its empty look: default grade frame grd_01, arrow shown,
            // item, effect, enchant text and lock hidden.
            Transform trnfRef = trnf.Find("SlotTopCenter");

            trnfRef.Find("TextValue").gameObject.SetActive(false);
            trnfRef.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfRef.Find("ImageItem").gameObject.SetActive(false);
            trnfRef.Find("ImageEffect").gameObject.SetActive(false);
            trnfRef.Find("ImageArrow").gameObject.SetActive(true);
            trnfRef.Find("ImageLock").gameObject.SetActive(false);

            if (trnfRef.Find("TextMain") != null)
            {
                trnfRef.Find("TextMain").gameObject.SetActive(true);
            }

            if (trnfRef.Find("ButtonDelete") != null)
            {
                trnfRef.Find("ButtonDelete").gameObject.SetActive(false);
            }
        }

        //  Manage of ImageMidBg child
        if (trnf.Find("ImageMidBg") != null)
        {
            // Explanation Text
            trnf.Find("ImageMidBg/TextDescription").gameObject.SetActive(true);

            // Resource Display
            if (trnf.Find("ImageMidBg/Resource") != null)
            {
                // The resource block stays hidden until ActivateTabEvent shows it for a pick,
                // leaving only the description text.
                trnf.Find("ImageMidBg/Resource").gameObject.SetActive(false);
            }

            // Switches the previous display's use-owned toggle off before the reference is
            // replaced below.
            if (m_bIsDirect == false && m_toggleUseOwned != null)
            {
                m_toggleUseOwned.isOn = false;
            }

            // Displays 0 and 3 place the use-owned toggle at ToggleCenter, display 1 at
            // ToggleRight; whichever exists becomes m_toggleUseOwned.
            if (trnf.Find("ImageMidBg/Resource/ToggleCenter") != null)
            {
                m_toggleUseOwned = trnf.Find("ImageMidBg/Resource/ToggleCenter").GetComponent<Toggle>();

                if (m_bIsDirect == false)
                {
                    m_toggleUseOwned.isOn = true;
                    // Setting isOn to true does not fire when it was already on, so the callback
                    // is invoked by hand to make sure m_bUseOwned becomes true either way.
                    m_toggleUseOwned.onValueChanged.Invoke(true);
                }
            }

            if (trnf.Find("ImageMidBg/Resource/ToggleRight") != null)
            {
                m_toggleUseOwned = trnf.Find("ImageMidBg/Resource/ToggleRight").GetComponent<Toggle>();

                if (m_bIsDirect == false)
                {
                    m_toggleUseOwned.isOn = true;
                    m_toggleUseOwned.onValueChanged.Invoke(true);
                }
            }

            // Rune Socket Display
            if (trnf.Find("ImageMidBg/Sockets") != null)
            {
                // The socket block is hidden and every socket toggle is reset so no earlier socket
                // choice remains selected.
                trnf.Find("ImageMidBg/Sockets").gameObject.SetActive(false);
                SetAllToggleOff(trnf.Find("ImageMidBg/Sockets/Toggles"));
            }
        }

        //  Manage of ImageBotLeftBg child
        if (trnf.Find("ImageBotLeftBg") != null)
        {
            // Both bottom values read 0 until a pick fills in gold and success rate.
            trnf.Find("ImageBotLeftBg/TextValue").GetComponent<Text>().text = "0";
        }

        //  Manage of ImageBotRightBg child
        if (trnf.Find("ImageBotRightBg") != null)
        {
            trnf.Find("ImageBotRightBg/TextValue").GetComponent<Text>().text = "0";
        }
    }

    /// <summary>
    /// Turns every child toggle of a group off and makes sure each one's off callback runs once.
    /// </summary>
    private void SetAllToggleOff(Transform trnfToggleGroup)
    {
        for (int i = 0; i < trnfToggleGroup.childCount; ++i)
        {
            int tmpIndex = i;
            // Setting isOn to false fires the callback only when the toggle was on; for toggles
            // already off the callback is invoked directly, so label styling and other off
            // handlers always run.
            if (trnfToggleGroup.GetChild(tmpIndex).GetComponent<Toggle>().isOn)
            {
                trnfToggleGroup.GetChild(tmpIndex).GetComponent<Toggle>().isOn = false;
            }
            else
            {
                trnfToggleGroup.GetChild(tmpIndex).GetComponent<Toggle>().onValueChanged.Invoke(false);
            }
        }
    }
    
    // Find Funciton
    private void FindGear()
    {
        // Rows are built only the first time; after that RefreshGear updates the same rows in
        // place.
        if (m_bFindGear == true)
        {
            return;
        }

        // Find Enable HeroGear & Disable HeroGear
        m_equippedGearList.Clear();
        // Equipped gear comes from the character's slot list, each slot holding its HeroGear.
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; ++i)
        {
            m_equippedGearList.Add(Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear);
        }

        m_invenGearList.Clear();
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.InventoryList.Count; ++i)
        {
            // Inventory slots of item type 1 hold HeroGear; only identified gear is listed here.
            if (Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItemType == 1 &&
                ((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItem).Identified)
            {
                m_invenGearList.Add((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItem);
            }
        }

        // Sorting List(EnableHero, DisableHero)
        SortGearList(m_equippedGearList);
        // Both lists are sorted before building so child i of a board and element i of its list
        // stay aligned.
        SortGearList(m_invenGearList);

        // Create Display Object(List)
        CreateGearList(m_equippedGearList, m_trnfRightDisplay.Find("Equipped/Mask/Board"));
        // One row per gear under each board; the boards are not cleared first, which is why this
        // runs once behind m_bFindGear.
        CreateGearList(m_invenGearList, m_trnfRightDisplay.Find("Inventory/Mask/Board"));

        // Set last, so an exception while building leaves the guard false.
        m_bFindGear = true;
    }

    /// <summary>
    /// Sorts gear in place by GearType ascending, then by a combined weight descending, then by
    /// GearId descending.
    /// </summary>
    private void SortGearList(List<HeroGear> gearList)
    {
        gearList.Sort((HeroGear gear1, HeroGear gear2) =>
        {
            // Lower gear types come first regardless of weight.
            if (gear1.GearType < gear2.GearType)
            {
                return -1;
            }
            else if (gear1.GearType == gear2.GearType)
            {
                // The weight packs tier, grade, enchant level and elemental level into one number;
                // for tier 3, grade 4, enchant 5 and elemental 2 it is 300000 + 40000 + 500 + 2 =
                // 340502.
                uint gear1Weight = 0;
                uint gear2Weight = 0;

                gear1Weight += (uint)(gear1.Tier * 100000);
                gear1Weight += (uint)(gear1.Grade * 10000);
                gear1Weight += (uint)(gear1.EnchantLevel * 100);
                gear1Weight += (uint)(gear1.ElementalLevel * 1);

                gear2Weight += (uint)(gear2.Tier * 100000);
                gear2Weight += (uint)(gear2.Grade * 10000);
                gear2Weight += (uint)(gear2.EnchantLevel * 100);
                gear2Weight += (uint)(gear2.ElementalLevel * 1);

                // Heavier gear sorts earlier: returning 1 when gear1 is lighter moves it after
                // gear2.
                if (gear1Weight < gear2Weight)
                {
                    return 1;
                }
                else if (gear1Weight == gear2Weight)
                {
                    // On equal weight the higher GearId comes first, and equal ids compare as 0.
                    if (gear1.GearId < gear2.GearId)
                    {
                        return 1;
                    }
                    else if (gear1.GearId == gear2.GearId)
                    {
                        return 0;
                    }
                    else // gear1GearId > gear2GearId
                    {
                        return -1;
                    }
                }
                else // gear1Weight > gear2Weight
                {
                    return -1;
                }
            }
            else // gear1.GearType > gear2.GearType
            {
                // Higher gear types sort after lower ones.
                return 1;
            }
        });
    }

    /// <summary>
    /// Builds one row per gear under the given board and fills its slot and tab.
    /// </summary>
    private void CreateGearList(List<HeroGear> gearList, Transform trnfParent)
    {
        // Loads the row prefab if LoadResource has not finished yet.
        if (m_objRefineryItem == null)
        {
            m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
        }

        GameObject objRefineryItem;
        RectTransform trnfRefineryItem;
        for (int i = 0; i < gearList.Count; ++i)
        {
            objRefineryItem = Instantiate(m_objRefineryItem);
            trnfRefineryItem = objRefineryItem.GetComponent<RectTransform>();

            // Reparented after instantiation, so anchored position, offsets, scale and rotation
            // are all reset to fit the board's layout.
            trnfRefineryItem.SetParent(trnfParent);
            trnfRefineryItem.anchoredPosition3D = Vector3.zero;
            trnfRefineryItem.offsetMin = Vector2.zero;
            trnfRefineryItem.offsetMax = Vector2.zero;
            trnfRefineryItem.localScale = Vector3.one;
            trnfRefineryItem.localRotation = Quaternion.Euler(Vector3.zero);

            // The row prefab must contain Slot and Tab children; AssembleGearSlot and
            // AssembleGearTab write into them.
            AssembleGearSlot(objRefineryItem.transform.Find("Slot"), gearList[i]);
            AssembleGearTab(objRefineryItem.transform.Find("Tab"), gearList[i]);
        }
    }

    /// <summary>
    /// Adds one empty row to a board; RefreshGear fills it right after through GetChild with the
    /// same index.
    /// </summary>
    private void CreateGear(Transform trnfParent)
    {
        if (m_objRefineryItem == null)
        {
            m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
        }

        GameObject objRefineryItem = Instantiate(m_objRefineryItem);
        RectTransform trnfRefineryItem = objRefineryItem.GetComponent<RectTransform>();

        trnfRefineryItem.SetParent(trnfParent);
        trnfRefineryItem.anchoredPosition3D = Vector3.zero;
        trnfRefineryItem.offsetMin = Vector2.zero;
        trnfRefineryItem.offsetMax = Vector2.zero;
        trnfRefineryItem.localScale = Vector3.one;
        trnfRefineryItem.localRotation = Quaternion.Euler(Vector3.zero);
    }

    /// <summary>
    /// Rebuilds both gear lists from the character and reuses existing rows: rows beyond the new
    /// count are hidden, missing rows are created.
    /// </summary>
    private void RefreshGear()
    {
        // Find Enable HeroGear & Disable HeroGear
        m_equippedGearList.Clear();
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; ++i)
        {
            m_equippedGearList.Add(Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear);
        }

        m_invenGearList.Clear();
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.InventoryList.Count; ++i)
        {
            // Unlike FindGear this takes every gear in the inventory, identified or not;
            // FilterGear later hides unidentified rows on the gear displays.
            if (Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItemType == 1)
            {
                m_invenGearList.Add((HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItem);
            }
        }

        // Sorting List(EnableHero, DisableHero)
        SortGearList(m_equippedGearList);
        SortGearList(m_invenGearList);

        Transform trnfBoard = m_trnfRightDisplay.Find("Equipped/Mask/Board");

        // Rows up to the list length are refilled; the rest are hidden, and only FilterGear or
        // DraftActiveRefineryGear turns a row back on.
        for (int i = 0; i < trnfBoard.childCount; ++i)
        {
            if (i < m_equippedGearList.Count)
            {
                AssembleGearSlot(trnfBoard.GetChild(i).Find("Slot"), m_equippedGearList[i]);
                AssembleGearTab(trnfBoard.GetChild(i).Find("Tab"), m_equippedGearList[i]);
            }
            else
            {
                trnfBoard.GetChild(i).gameObject.SetActive(false);
            }
        }

        // When the list grew, new rows are appended so that child index i still matches list index
        // i.
        if (trnfBoard.childCount < m_equippedGearList.Count)
        {
            for (int i = trnfBoard.childCount; i < m_equippedGearList.Count; ++i)
            {
                CreateGear(trnfBoard);
                AssembleGearSlot(trnfBoard.GetChild(i).Find("Slot"), m_equippedGearList[i]);
                AssembleGearTab(trnfBoard.GetChild(i).Find("Tab"), m_equippedGearList[i]);
            }
        }

        trnfBoard = m_trnfRightDisplay.Find("Inventory/Mask/Board");

        for (int i = 0; i < trnfBoard.childCount; ++i)
        {
            if (i < m_invenGearList.Count)
            {
                AssembleGearSlot(trnfBoard.GetChild(i).Find("Slot"), m_invenGearList[i]);
                AssembleGearTab(trnfBoard.GetChild(i).Find("Tab"), m_invenGearList[i]);
            }
            else
            {
                trnfBoard.GetChild(i).gameObject.SetActive(false);
            }
        }

        if (trnfBoard.childCount < m_invenGearList.Count)
        {
            for (int i = trnfBoard.childCount; i < m_invenGearList.Count; ++i)
            {
                CreateGear(trnfBoard);
                AssembleGearSlot(trnfBoard.GetChild(i).Find("Slot"), m_invenGearList[i]);
                AssembleGearTab(trnfBoard.GetChild(i).Find("Tab"), m_invenGearList[i]);
            }
        }
    }

    /// <summary>
    /// FilterGear()
    /// </summary>
    private void FilterGear()
    {
        // Inventory Setting On/Off
        m_trnfRightDisplay.Find("Inventory").gameObject.SetActive(false);
        // Every right-hand panel is hidden first, then only the one for m_nInventoryIndex is
        // shown.
        m_trnfRightDisplay.Find("Equipped").gameObject.SetActive(false);
        m_trnfRightDisplay.Find("MakingList").gameObject.SetActive(false);
        m_trnfRightDisplay.Find("MarbleMakingList").gameObject.SetActive(false);

        switch (m_nInventoryIndex)
        {
            case 0:
                m_trnfRightDisplay.Find("Equipped").gameObject.SetActive(true);
                // Gear lists are scrolled back to the top each time they are shown.
                m_trnfRightDisplay.Find("Equipped").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                break;
            case 1:
                m_trnfRightDisplay.Find("Inventory").gameObject.SetActive(true);
                m_trnfRightDisplay.Find("Inventory").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                break;
            case 2:
                m_trnfRightDisplay.Find("MakingList").gameObject.SetActive(true);
                break;
            case 3:
                m_trnfRightDisplay.Find("MarbleMakingList").gameObject.SetActive(true);
                break;
        }

        // Only the gear displays filter rows; the create displays show their fixed making lists
        // unchanged.
        switch (m_nDisplayIndex)
        {
            case 0: // Jewel or Orichalcum
                break;
            case 1: // MountRune
                // Mount display: every gear row is considered, and rows that cannot take a rune
                // are hidden.
                for (int i = 0; i < m_nowGearList.Count; ++i)
                {
                    // Active false setting ->
                    // Over gear and full socket gear
                    if (m_nowGearList[i].GearType > 400 ||
                        m_nowGearList[i].SocketCount == m_nowGearList[i].HeroGearSocketList.Count)
                    {
                        // Hidden when GearType is above 400 or every socket is already filled, for
                        // example SocketCount 3 with three socket entries.
                        m_trnfNowBoard.GetChild(i).gameObject.SetActive(false);
                        continue;
                    }

                    var currentIdx = i;
                    // Shows the row again and rebinds its buttons to list index i.
                    DraftActiveRefineryGear(m_trnfNowBoard.GetChild(currentIdx), currentIdx);
                }
                break;
            case 2: // RemoveRune
                for (int i = 0; i < m_nowGearList.Count; ++i)
                {
                    // Active false setting ->
                    // Over gear and none socket gear
                    if (m_nowGearList[i].GearType > 400 ||
                        m_nowGearList[i].HeroGearSocketList.Count <= 0)
                    {
                        // Remove display: hidden when GearType is above 400 or the gear has no
                        // filled socket.
                        m_trnfNowBoard.GetChild(i).gameObject.SetActive(false);
                        continue;
                    }

                    var currentIdx = i;
                    DraftActiveRefineryGear(m_trnfNowBoard.GetChild(currentIdx), currentIdx);
                }
                break;
            case 3: // Marble
                break;
        }

        // On the gear displays unidentified gear is hidden on top of the rules above.
        if (m_nDisplayIndex != 0 && m_nDisplayIndex != 3)
        {
            for (int i = 0; i < m_nowGearList.Count; ++i)
            {
                if (m_nowGearList[i].Identified == false)
                {
                    m_trnfNowBoard.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        if (m_bIsDirect)
        {
            // Direct mode is dropped when the preselected gear is unidentified, has no empty
            // socket, or GearType / 100 exceeds 3 (for example 401 gives 4).
            if (!m_selectedGear.Identified ||
                m_selectedGear.SocketCount <= m_selectedGear.HeroGearSocketList.Count ||
                m_selectedGear.GearType / 100 > 3)
            {
                m_bIsDirect = false;
            }
        }

        if (m_bIsDirect)
        {
            // Counts hidden rows met while searching, so the scroll step below can account for
            // rows that take no room in the layout.
            int decrease = 0;

            // Finds the preselected gear by AccountHeroGearId and stores its list index as the
            // current row.
            for (int i = 0; i < m_nowGearList.Count; ++i)
            {
                if (m_trnfNowBoard.GetChild(i).gameObject.activeSelf == false)
                {
                    decrease += 1;
                }

                if (m_nowGearList[i].AccountHeroGearId == m_selectedGear.AccountHeroGearId)
                {
                    m_nSelectedItemIndex = i;
                    break;
                }
            }

            // Marks the row and fills the display exactly as a tab click would.
            ActivateTabEvent();
            // Scroll position is 1 minus the row's vertical offset over the board height less one
            // row; a row at y -300 on an 1100 board with 100 high rows gives 1 - 300 / 1000 = 0.7.
            m_trnfNowBoard.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition =
                1f - (Mathf.Abs(
                    m_trnfNowBoard.GetChild(m_nSelectedItemIndex - decrease)
                        .GetComponent<RectTransform>().anchoredPosition.y) /
                  (m_trnfNowBoard.GetComponent<RectTransform>().rect.height -
                   m_trnfNowBoard.GetChild(m_nSelectedItemIndex).GetComponent<RectTransform>().rect.height)
                    );

            // Direct mode is used once; the next display switch resets selection normally.
            m_bIsDirect = false;
        }
    }

    private void DraftActiveRefineryGear(Transform trnfGear, int nListIndex)
    {
        Debug.Log(trnfGear.name);
        // Hides the select mark because a filtered list may no longer contain the previously
        // marked row.
        m_trnfSelectMark.gameObject.SetActive(false);
        trnfGear.gameObject.SetActive(true);

        trnfGear.Find("Slot").GetComponent<Button>().onClick.RemoveAllListeners();
        // The slot icon opens the gear popup with action buttons; it also records the row index so
        // an Apply in that popup marks the right row.
        trnfGear.Find("Slot").GetComponent<Button>().onClick.AddListener(delegate()
        {
            m_nSelectedItemIndex = nListIndex;
            OpenGearPopup(m_nowGearList[nListIndex], false);
            PlaySound("BTN");
        });

        trnfGear.Find("Tab").GetComponent<Button>().onClick.RemoveAllListeners();
        // The tab selects the gear at this list index, marks the row and fills the display.
        trnfGear.Find("Tab").GetComponent<Button>().onClick.AddListener(delegate()
        {
            m_selectedGear = m_nowGearList[nListIndex];
            m_nSelectedItemIndex = nListIndex;
            ActivateTabEvent();
            PlaySound("BTN");
        });
    }

    /// <summary>
    /// FindItem()
    /// </summary>
    private void FindItem()
    {
        // The item list is built only once; its contents do not depend on the character.
        if (m_bFindItem == true)
        {
            return;
        }

        // Input itemList need
        m_jewelList.Clear();
        // List.Find returns null for a missing id, and a later pick of that row would then pass
        // null into ActivateCreating.
        m_jewelList.Add(Config.instance.ItemList.Find(item => item.ItemId == 9001));
        m_jewelList.Add(Config.instance.ItemList.Find(item => item.ItemId == 9002));
        m_jewelList.Add(Config.instance.ItemList.Find(item => item.ItemId == 9003));
        m_jewelList.Add(Config.instance.ItemList.Find(item => item.ItemId == 9004));
        m_jewelList.Add(Config.instance.ItemList.Find(item => item.ItemId == 12001));
        m_jewelList.Add(Config.instance.ItemList.Find(item => item.ItemId == 28001));

        m_bFindItem = true;
    }

    private void ActivateRefineryItem(Transform trnfItem, int nListIndex)
    {
        trnfItem.Find("Tab").GetComponent<Button>().onClick.RemoveAllListeners();
        // Selecting a making-list row reads the item from m_jewelList at the row index captured
        // when the listener was added.
        trnfItem.Find("Tab").GetComponent<Button>().onClick.AddListener(delegate()
        {
            m_selectedItem = m_jewelList[nListIndex];
            m_nSelectedItemIndex = nListIndex;
            ActivateTabEvent();
            PlaySound("BTN");
        });
    }

    private void ActivateRefineryItem(Transform trnfItem, int nListIndex, int itemId)
    {
        trnfItem.Find("Tab").GetComponent<Button>().onClick.RemoveAllListeners();
        // Looks the item up on each click, so the row does not depend on m_jewelList's order.
        trnfItem.Find("Tab").GetComponent<Button>().onClick.AddListener(delegate()
        {
            m_selectedItem = Config.instance.ItemList.Find(item => item.ItemId == itemId);
            m_nSelectedItemIndex = nListIndex;
            ActivateTabEvent();
            PlaySound("BTN");
        });
    }

    public void OnChangeInventoryToggleValue(int nInventory)
    {
        // The right toggle group is named after the display, so display 1 looks under Toggles1 and
        // display 3 under Toggles3.
        Toggle toggle = m_trnfRightDisplay.Find("Toggles" + m_nDisplayIndex + "/Toggle" + nInventory).GetComponent<Toggle>();
        ChangeInventoryToggleLabel(toggle);

        m_nInventoryIndex = nInventory;

        switch (nInventory)
        {
            // Equipped
            case 0:
                // Equipped and inventory lists are shared by reference; the board is the matching
                // scroll content under the right display.
                m_nowGearList = m_equippedGearList;
                m_trnfNowBoard = m_trnfRightDisplay.Find("Equipped/Mask/Board").GetComponent<RectTransform>();
                break;
            // Inventory
            case 1:
                m_nowGearList = m_invenGearList;
                m_trnfNowBoard = m_trnfRightDisplay.Find("Inventory/Mask/Board").GetComponent<RectTransform>();
                break;
            // MakingList
            case 2:
                m_trnfNowBoard = m_trnfRightDisplay.Find("MakingList/Slots").GetComponent<RectTransform>();
                break;
            // MarbleMakingList
            case 3:
                m_trnfNowBoard = m_trnfRightDisplay.Find("MarbleMakingList/Slots").GetComponent<RectTransform>();
                // The marble list has one entry, so showing it auto-selects that entry by invoking
                // its tab click.
                m_trnfNowBoard.Find("Slot0/Tab").GetComponent<Button>().onClick.Invoke();
                break;
        }

        // FilterGear applies the panel switch and per-display row rules for the list chosen here.
        FilterGear();
    }

    public void OffChangeInventoryToggleValue(int nInventory)
    {
        Toggle toggle = m_trnfRightDisplay.Find("Toggles" + m_nDisplayIndex + "/Toggle" + nInventory).GetComponent<Toggle>();
        ChangeInventoryToggleLabel(toggle);
    }

    /// <summary>
    /// ChangeInventoryToggleLabel()
    /// </summary>
    /// <param name="toggle"></param>
    public void ChangeInventoryToggleLabel(Toggle toggle)
    {
        // On state uses dark brown text with an outline; off state uses pale gold without it.
        Text LabelText = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn)
        {
            LabelText.color = new Color32(109, 60, 30, 255);
            LabelText.GetComponent<Outline>().enabled = true;
        }
        else
        {
            LabelText.color = new Color32(247, 215, 146, 255);
            LabelText.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// ActivateInventory()
    /// </summary>
    private void ActivateInventory()
    {
        // Shows only the right toggle group of the current display; its toggles are reset first so
        // turning the chosen one on fires its on callback.
        for (int i = 0; i < m_trnfDisplay.Length; ++i)
        {
            if (i == m_nDisplayIndex)
            {
                // Resetting runs each off callback, then setting the chosen toggle on fires
                // OnChangeInventoryToggleValue for the current m_nInventoryIndex.
                SetAllToggleOff(m_trnfRightDisplay.Find("Toggles" + i));
                m_trnfRightDisplay.Find("Toggles" + i + "/Toggle" + m_nInventoryIndex).GetComponent<Toggle>().isOn = true;
                m_trnfRightDisplay.Find("Toggles" + i).gameObject.SetActive(true);
            }
            else
            {
                m_trnfRightDisplay.Find("Toggles" + i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// ActivateTab()
    /// </summary>
    private void ActivateTabEvent()
    {
        // The current row must exist under m_trnfNowBoard at m_nSelectedItemIndex, and its Tab
        // child becomes the mark's parent.
        m_trnfSelectMark.SetParent(m_trnfNowBoard.GetChild(m_nSelectedItemIndex).Find("Tab"));
        // A small right offset within the tab; scale is reset because reparenting keeps world
        // scale.
        m_trnfSelectMark.anchoredPosition3D = Vector3.right * 6.0f;
        m_trnfSelectMark.localScale = Vector3.one;

        if (!m_trnfSelectMark.gameObject.activeSelf)
        {
            m_trnfSelectMark.gameObject.SetActive(true);
        }

        // Reset Require Variable Value
        m_nRequireResourceCount1 = 0;
        m_nRequireResourceCount2 = 0;
        m_nRequireWealth = 0;

        m_nOwnResourceCount1 = 0;
        m_nOwnResourceCount2 = 0;
        m_nOwnWealth = 0;

        m_nUnownResourceCount1 = 0;
        m_nUnownResourceCount2 = 0;
        m_nUnownWealth = 0;

        m_bShortageResource1 = false;
        m_bShortageResource2 = false;
        m_bShortageWealth = false;

        // Resource ids go back to 0, which is how the mount display's Apply knows no rune has been
        // chosen for this gear yet.
        m_nResourceId1 = 0;
        m_nResourceId2 = 0;

        // Each display fills the shared count fields its own way; the Apply flow reads only those
        // fields.
        switch (m_nDisplayIndex)
        {
            case 0: // Jewel or Orichalcum
                ActivateCreating();
                break;
            case 1: // MountRune
                ActivateMountRune();
                break;
            case 2: // RemoveRune
                ActivateRemoveRune();
                break;
            case 3: // Marble
                ActivateMarbleCreating();
                break;
        }
    }

    /// <summary>
    /// ActivateCreating
    /// </summary>
    private void ActivateCreating()
    {
        // Fills display 0 for the picked item: top slot art, one or two resource slots, gold cost
        // and a fixed success rate of 100.
        int nResourceCount1 = 0; // Main resource count
        int nResourceCount2 = 0; // Submain resource count
        int nSuccessRate = 100;  // Success rate

        // OwnGold is treated as the owned pool and Gold as the unowned pool of the same wealth.
        m_nOwnWealth = Config.instance.SelectedPlayCharacter.OwnGold;
        m_nUnownWealth = Config.instance.SelectedPlayCharacter.Gold;

        // Select Item Setting
        Transform trnfSelectItem = m_trnfDisplay[0].Find("SlotTopCenter");

        trnfSelectItem.Find("ImageItem").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + m_selectedItem.ItemId);
        // The frame sprite name comes from the item grade padded to two digits, so grade 3 gives
        // grd_03.
        trnfSelectItem.Find("ImageFrame").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" +
            Config.instance.ItemList.Find(a => a.ItemId == m_selectedItem.ItemId).Grade.ToString("D2"));
        trnfSelectItem.Find("ImageItem").gameObject.SetActive(true);
        trnfSelectItem.Find("ImageArrow").gameObject.SetActive(false);

        // Choice Item Decision Setting by Toggle value
        Transform trnfRef = m_trnfDisplay[0].Find("ImageMidBg");

        trnfRef.Find("TextDescription").gameObject.SetActive(false);
        trnfRef.Find("Resource").gameObject.SetActive(true);
        trnfRef = m_trnfDisplay[0].Find("ImageMidBg/Resource");

        // Rows 0 to 3 take a single-piece recipe; row 4 takes the two-resource orichalcum recipe.
        switch (m_nSelectedItemIndex)
        {
                case 0:
                case 1:
                case 2:
                case 3:
                    // The recipe is matched on RecipeType 3 and the picked item's id, and the
                    // piece it consumes becomes resource 1.
                    Recipe jRecipe = Config.instance.RecipeList.Find(
                            item => item.RecipeType == 3 && item.ItemId == m_selectedItem.ItemId);
                    int nPieceId = jRecipe.PieceId;
                    m_nRequireWealth = jRecipe.RequiredGold;
                    
                    string nSlotTextName = string.Empty;
                    
                    // The slot caption depends only on the row index, one text key per row.
                    switch (m_nSelectedItemIndex)
                    {
                            case 0:
                                nSlotTextName = Config.instance.Dic["A05_TXT_137"];
                                break;
                            case 1:
                                nSlotTextName = Config.instance.Dic["A05_TXT_138"];
                                break;
                            case 2:
                                nSlotTextName = Config.instance.Dic["A05_TXT_139"];
                                break;
                            case 3:
                                nSlotTextName = Config.instance.Dic["A05_TXT_140"];
                                break;
                    }

                    m_nResourceId1 = nPieceId;
                    m_nResourceId2 = 0;
                    m_nRequireResourceCount1 = jRecipe.Count;
                    // Owned and unowned stacks are counted separately so SetAlertCode can later
                    // tell whether owned items would have to be spent.
                    m_nOwnResourceCount1 = CatchOwnedResourceCount(m_nResourceId1);
                    m_nUnownResourceCount1 = CatchUnownedResourceCount(m_nResourceId1);
                    nResourceCount1 = m_nOwnResourceCount1 + m_nUnownResourceCount1;

                    // Single-resource recipes use the centre slot, and the left and right slots
                    // are hidden.
                    AssembleResourceSlot(trnfRef.Find("SlotCenter"),
                        nResourceCount1, jRecipe.Count,
                        nSlotTextName, m_nResourceId1);

                    trnfRef.Find("SlotLeft").gameObject.SetActive(false);
                    trnfRef.Find("SlotRight").gameObject.SetActive(false);
                    break;
                case 4:
                    // The first RecipeType 4 entry is taken and cast; the cast fails if that entry
                    // is not a ShineOrichalcumRecipe.
                    ShineOrichalcumRecipe oRecipe = (ShineOrichalcumRecipe)Config.instance.RecipeList.Find(
                            item => item.RecipeType == 4);
                    m_nResourceId1 = oRecipe.PieceId;
                    m_nResourceId2 = oRecipe.MoonstoneId;
                    m_nRequireWealth = oRecipe.RequiredGold;

                    m_nRequireResourceCount1 = oRecipe.Count;
                    m_nOwnResourceCount1 = CatchOwnedResourceCount(m_nResourceId1);
                    m_nUnownResourceCount1 = CatchUnownedResourceCount(m_nResourceId1);
                    nResourceCount1 = m_nOwnResourceCount1 + m_nUnownResourceCount1;

                    AssembleResourceSlot(trnfRef.Find("SlotLeft"),
                        nResourceCount1, oRecipe.Count, Config.instance.Dic["A05_TXT_103"],
                        m_nResourceId1);

                    // The second resource is the moonstone, counted the same way as the piece.
                    m_nRequireResourceCount2 = oRecipe.MoonstoneCount;
                    m_nOwnResourceCount2 = CatchOwnedResourceCount(m_nResourceId2);
                    m_nUnownResourceCount2 = CatchUnownedResourceCount(m_nResourceId2);
                    nResourceCount2 = m_nOwnResourceCount2 + m_nUnownResourceCount2;

                    AssembleResourceSlot(trnfRef.Find("SlotRight"),
                        nResourceCount2, oRecipe.MoonstoneCount, Config.instance.Dic["A05_TXT_104"],
                        m_nResourceId2);

                    // Two-resource recipes use the left and right slots and hide the centre one.
                    trnfRef.Find("SlotCenter").gameObject.SetActive(false);
                    break;
        }

        // Setting Botom LeftBg 
        trnfRef = m_trnfDisplay[0].Find("ImageBotLeftBg");
        // "###,###,##0" groups digits and keeps one zero, so 1234567 shows as 1,234,567 and 0 as
        // 0.
        trnfRef.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("###,###,##0");
        // Cost turns red when owned plus unowned gold is below the requirement, otherwise white.
        ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnfRef.Find("TextValue").GetComponent<Text>());

        // Setting Botom RightBg
        trnfRef = m_trnfDisplay[0].Find("ImageBotRightBg");
        // The success rate is fixed at 100 here and formatted into a text template.
        trnfRef.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_133"], nSuccessRate.ToString());
    }

    private void ActivateMountRune()
    {
        // Fills display 1 for the picked gear; cost and rune piece stay empty until a rune is
        // chosen in the popup and ExtraWorkMountRune runs.
        m_nOwnWealth = Config.instance.SelectedPlayCharacter.OwnGold;
        m_nUnownWealth = Config.instance.SelectedPlayCharacter.Gold;

        Transform trnfSelectGear = m_trnfDisplay[1].Find("SlotTopCenter");
        AssembleGearSlot(trnfSelectGear, m_selectedGear);
        trnfSelectGear.Find("ImageArrow").gameObject.SetActive(false);

        Transform trnfRef = m_trnfDisplay[1].Find("ImageMidBg");

        trnfRef.Find("TextDescription").gameObject.SetActive(false);
        trnfRef.Find("Resource").gameObject.SetActive(true);
        trnfRef = m_trnfDisplay[1].Find("ImageMidBg/Resource/Sockets");

        // The layout has six socket slots; slots past the gear's SocketCount are hidden.
        for (int i = 0; i < 6; ++i)
        {
            // Each open socket shows either the rune in it, found by SocketNo, or the empty-socket
            // look.
            if (i < m_selectedGear.SocketCount)
            {
                trnfRef.GetChild(i).gameObject.SetActive(true);
                var currentIndex = i;

                // Check socket contain rune
                HeroGearSocket socket = m_selectedGear.HeroGearSocketList.Find(
                        tmpSocket => tmpSocket.SocketNo == currentIndex);

                if (socket != null)
                {
                    // Socket art cycles over five sprites by rune item id, with remainder 0 mapped
                    // to 5; item 2012 gives socket_2 and 2010 gives socket_5.
                    int nTmpSocket = socket.ItemId % 5;
                    nTmpSocket = (nTmpSocket == 0) ? 5 : nTmpSocket;
                    trnfRef.Find("Socket" + currentIndex + "/ImageSocket").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + nTmpSocket);
                    trnfRef.Find("Socket" + currentIndex + "/TextName").GetComponent<Text>().text = socket.Item.RuAttrName;
                    trnfRef.Find("Socket" + currentIndex + "/TextValue").GetComponent<Text>().text = socket.Item.RuAttrValue.ToString();
                }
                else
                {
                    // Empty sockets use socket_0 and the placeholder label.
                    trnfRef.Find("Socket" + currentIndex + "/ImageSocket").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_0");
                    trnfRef.Find("Socket" + currentIndex + "/TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_110"];
                    trnfRef.Find("Socket" + currentIndex + "/TextValue").GetComponent<Text>().text = string.Empty;
                }
            }
            else
            {
                trnfRef.GetChild(i).gameObject.SetActive(false);
            }
        }

        // The rune slot is reset to its empty look until a rune is chosen.
        trnfRef = m_trnfDisplay[1].Find("ImageMidBg/Resource/SlotRight");
        trnfRef.Find("TextName").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_113"];
        trnfRef.Find("ImageNoneItem").gameObject.SetActive(true);
        trnfRef.Find("ImageItem").gameObject.SetActive(false);
        trnfRef.Find("TextCount").gameObject.SetActive(false);
        trnfRef.Find("ImageArrow").gameObject.SetActive(true);
        m_trnfDisplay[1].Find("ImageMidBg/Resource/SlotRight").GetComponent<Button>().onClick.RemoveAllListeners();
        // Clicking the rune slot opens the weapon rune popup for GearType below 300 and the armor
        // popup otherwise.
        m_trnfDisplay[1].Find("ImageMidBg/Resource/SlotRight").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_selectedGear.GearType < 300)
            {
                OpenRunePopup(1);
            }
            else
            {
                OpenRunePopup(2);
            }
        });

        InsertSoundEvent(m_trnfDisplay[1].Find("ImageMidBg/Resource/SlotRight"), 1);

        trnfRef = m_trnfDisplay[1].Find("ImageBotLeftBg");
        // Right after a pick m_nRequireWealth is still 0, so the cost reads 0 until a rune is
        // chosen.
        trnfRef.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("###,###,##0");
        ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnfRef.Find("TextValue").GetComponent<Text>());
    }

    private void ExtraWorkMountRune()
    {
        // Takes the first recipe whose ItemId equals the composed rune id; its piece, count and
        // gold become resource 1 and the cost.
        Recipe recipe = Config.instance.RecipeList.Find(item => item.ItemId == m_nSelectedRuneId);
        int nResourceCount = 0; // Main resource count
        int nSuccessRate = 100; // Success rate
        
        // Only one resource applies to mounting, so resource 2 stays at 0 and always passes its
        // check.
        m_nRequireResourceCount1 = recipe.Count;    // Main resource require count
        m_nRequireWealth = recipe.RequiredGold;
        m_nResourceId1 = recipe.PieceId;
        m_nOwnResourceCount1 = CatchOwnedResourceCount(m_nResourceId1);
        m_nUnownResourceCount1 = CatchUnownedResourceCount(m_nResourceId1);
        nResourceCount = m_nOwnResourceCount1 + m_nUnownResourceCount1;

        Transform trnfRef = m_trnfDisplay[1].Find("ImageMidBg/Resource/SlotRight");

        // Rune Piece Count
        trnfRef.Find("TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_184"],
            nResourceCount, m_nRequireResourceCount1);

        // Successfully selected
        trnfRef.Find("ImageNoneItem").gameObject.SetActive(false);
        trnfRef.Find("ImageItem").gameObject.SetActive(true);
        trnfRef.Find("TextCount").gameObject.SetActive(true);
        trnfRef.Find("ImageArrow").gameObject.SetActive(false);

        // Ids in the 6000s come from weapon piece types: type 4013 at grade 3 gives 4013 + 2000 +
        // 10 = 6023, and 6023 / 1000 is 6.
        if (m_nSelectedRuneId / 1000 == 6)
        {
            trnfRef.Find("ImageItem").GetComponent<Image>().sprite =
                Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + m_nSelectedRuneType);

            // The name key is built from the type's last three digits: 113 + 13 gives A05_TXT_126
            // for type 4013.
            trnfRef.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_112"],
                Config.instance.Dic["A05_TXT_" + (113 + m_nSelectedRuneType % 1000)]);
        }
        else
        {
            trnfRef.Find("ImageItem").GetComponent<Image>().sprite =
                Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + m_nSelectedRuneType);

            // Armor types use offset 118, so type 5013 gives A05_TXT_131.
            trnfRef.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_112"],
                Config.instance.Dic["A05_TXT_" + (118 + m_nSelectedRuneType % 1000)]);
        }

        // Setting Botom LeftBg
        trnfRef = m_trnfDisplay[1].Find("ImageBotLeftBg");
        // Cost colouring uses the same owned plus unowned gold total as the other displays.
        trnfRef.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("###,###,##0");
        ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnfRef.Find("TextValue").GetComponent<Text>());

        // Setting Botom RightBg
        trnfRef = m_trnfDisplay[1].Find("ImageBotRightBg");
        trnfRef.Find("TextValue").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A05_TXT_109"], nSuccessRate.ToString());
    }

    private void ActivateRemoveRune()
    {
        // Fills display 2 for the picked gear: sockets become toggles, and only filled sockets can
        // be chosen.
        int nSuccessRate = 100;

        m_nOwnWealth = Config.instance.SelectedPlayCharacter.OwnGold;
        m_nUnownWealth = Config.instance.SelectedPlayCharacter.Gold;

        // Removal has a fixed gold cost of 10000 and no resource requirement, so only the gold
        // check can fail.
        m_nRequireWealth = 10000;
        
        // Any earlier socket choice is dropped, so Apply waits for a new toggle pick.
        m_nSelectedSocketNo = -1;

        Transform trnfSelectGear = m_trnfDisplay[2].Find("SlotTopCenter");
        AssembleGearSlot(trnfSelectGear, m_selectedGear);
        trnfSelectGear.Find("ImageArrow").gameObject.SetActive(false);

        Transform trnfRef = m_trnfDisplay[2].Find("ImageMidBg");

        trnfRef.Find("TextDescription").gameObject.SetActive(false);
        trnfRef.Find("Sockets").gameObject.SetActive(true);
        trnfRef = m_trnfDisplay[2].Find("ImageMidBg/Sockets/Toggles");

        for (int i = 0; i < 6; ++i)
        {
            if (i < m_selectedGear.SocketCount)
            {
                trnfRef.GetChild(i).gameObject.SetActive(true);
                var currentIndex = i;

                // Check socket contain rune
                HeroGearSocket socket = m_selectedGear.HeroGearSocketList.Find(
                        tmpSocket => tmpSocket.SocketNo == currentIndex);

                if (socket != null)
                {
                    int nTmpSocket = socket.ItemId % 5;
                    nTmpSocket = (nTmpSocket == 0) ? 5 : nTmpSocket;
                    // Filled sockets are interactable and show the rune's attribute name and
                    // value.
                    trnfRef.Find("Toggle" + i).GetComponent<Toggle>().interactable = true;
                    trnfRef.Find("Toggle" + i + "/ImageSocket").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + nTmpSocket);
                    trnfRef.Find("Toggle" + i + "/Label").GetComponent<Text>().text = socket.Item.RuAttrName;
                    trnfRef.Find("Toggle" + i + "/TextValue").GetComponent<Text>().text = socket.Item.RuAttrValue.ToString();
                }
                else
                {
                    // Empty sockets are disabled, so an empty socket can never be chosen for
                    // removal.
                    trnfRef.Find("Toggle" + i).GetComponent<Toggle>().interactable = false;
                    trnfRef.Find("Toggle" + i + "/ImageSocket").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_0");
                    trnfRef.Find("Toggle" + i + "/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_135"];
                    trnfRef.Find("Toggle" + i + "/TextValue").GetComponent<Text>().text = string.Empty;
                }
            }
            else
            {
                trnfRef.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Setting Botom LeftBg
        trnfRef = m_trnfDisplay[2].Find("ImageBotLeftBg");
        trnfRef.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("###,###,##0");
        ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnfRef.Find("TextValue").GetComponent<Text>());

        // Setting Botom RightBg
        trnfRef = m_trnfDisplay[2].Find("ImageBotRightBg");
        trnfRef.Find("TextValue").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A05_TXT_133"], nSuccessRate.ToString());
    }

    private void ActivateMarbleCreating()
    {
        // Fills display 3 from the single MarbleRecipe: two resources, gold cost and the recipe's
        // own success rate.
        int nResourceCount1 = 0;
        int nResourceCount2 = 0;
        int nSuccessRate = 0;

        m_nOwnWealth = Config.instance.SelectedPlayCharacter.OwnGold;
        m_nUnownWealth = Config.instance.SelectedPlayCharacter.Gold;

        // Select Item Setting
        Transform trnfSelectItem = m_trnfDisplay[3].Find("SlotTopCenter");

        trnfSelectItem.Find("ImageItem").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + m_selectedItem.ItemId);
        trnfSelectItem.Find("ImageItem").gameObject.SetActive(true);
        trnfSelectItem.Find("ImageArrow").gameObject.SetActive(false);

        // Choice Item Decision Setting by Toggle value
        Transform trnfRef = m_trnfDisplay[3].Find("ImageMidBg");

        trnfRef.Find("TextDescription").gameObject.SetActive(false);
        trnfRef.Find("Resource").gameObject.SetActive(true);
        trnfRef = m_trnfDisplay[3].Find("ImageMidBg/Resource");

        // The recipe supplies both resource ids, their counts and the gold, so the marble display
        // needs no row index.
        MarbleRecipe mRecipe = Config.instance.MarbleRecipe;
        m_nResourceId1 = mRecipe.MarblePieceId;
        m_nResourceId2 = mRecipe.QuestionPieceId;
        m_nRequireWealth = mRecipe.RequiredGold;

        m_nRequireResourceCount1 = mRecipe.MarblePieceCount;
        m_nOwnResourceCount1 = CatchOwnedResourceCount(m_nResourceId1);
        m_nUnownResourceCount1 = CatchUnownedResourceCount(m_nResourceId1);
        nResourceCount1 = m_nOwnResourceCount1 + m_nUnownResourceCount1;

        // Slot names come from items 17001 and 17002, matching the labels set in
        // InitMarbleCreating.
        AssembleResourceSlot(trnfRef.Find("SlotLeft"),
            nResourceCount1, m_nRequireResourceCount1,
            Config.instance.ItemList.Find(item => item.ItemId == 17001).Name,
            m_nResourceId1);

        m_nRequireResourceCount2 = mRecipe.QuestionPieceCount;
        m_nOwnResourceCount2 = CatchOwnedResourceCount(m_nResourceId2);
        m_nUnownResourceCount2 = CatchUnownedResourceCount(m_nResourceId2);
        nResourceCount2 = m_nOwnResourceCount2 + m_nUnownResourceCount2;

        AssembleResourceSlot(trnfRef.Find("SlotRight"),
            nResourceCount2, m_nRequireResourceCount2,
            Config.instance.ItemList.Find(item => item.ItemId == 17002).Name,
            m_nResourceId2);

        // Assemble change rate part
        nSuccessRate = mRecipe.SuccessRate;

        // Setting Botom LeftBg 
        trnfRef = m_trnfDisplay[3].Find("ImageBotLeftBg");
        trnfRef.Find("TextValue").GetComponent<Text>().text = m_nRequireWealth.ToString("###,###,##0");
        ChangeTextColorTroughCompare(m_nOwnWealth + m_nUnownWealth, m_nRequireWealth, trnfRef.Find("TextValue").GetComponent<Text>());

        // Setting Botom RightBg
        trnfRef = m_trnfDisplay[3].Find("ImageBotRightBg");
        // SuccessRate is divided by 100 with integer division, so 7550 shows as 75.
        trnfRef.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_133"], (nSuccessRate/100).ToString());
    }

    // Method
    private void UseOwnedItem()
    {
        // Recorded only; it takes effect at the next Apply through SetAlertCode, CheckSurplusSlot
        // and the send event.
        m_bUseOwned = true;
    }

    private void NotUseOwnedItem()
    {
        m_bUseOwned = false;
    }

    private void SetAlertCode()
    {
        // Rebuilds the list from scratch on each Apply; at most two codes are added, 1 first and
        // then 2.
        m_nAlertCodeList.Clear();

        long nTotalCount = 0;
        int nAlertCode = 0;

        // With the use-owned option on, code 1 is raised when the total covers the requirement but
        // the owned part alone does not.
        if (m_bUseOwned)
        {
            nTotalCount = m_nOwnResourceCount1 + m_nUnownResourceCount1;
            // With owned 3, unowned 10 and required 5: total 13 exceeds 5 and 5 exceeds 3, so code
            // 1 is raised; with owned 6 it is not.
            if (nTotalCount > m_nRequireResourceCount1 && m_nRequireResourceCount1 > m_nOwnResourceCount1)
            {
                nAlertCode = 1;
                Debug.Log("Shortage Own Resource1");
            }

            // The same test then runs for resource 2 and for gold; any one match is enough for a
            // single code 1.
            nTotalCount = 0;

            nTotalCount = m_nOwnResourceCount2 + m_nUnownResourceCount2;
            if (nTotalCount > m_nRequireResourceCount2 && m_nRequireResourceCount2 > m_nOwnResourceCount2)
            {
                nAlertCode = 1;
                Debug.Log("Shortage Own Resource2");
            }

            nTotalCount = 0;

            nTotalCount = m_nOwnWealth + m_nUnownWealth;
            if (nTotalCount > m_nRequireWealth && m_nRequireWealth > m_nOwnWealth)
            {
                nAlertCode = 1;
                Debug.Log("Shortage Own Wealth");
            }

            // Only one entry is added no matter how many of the three tests matched.
            if (nAlertCode != 0)
            {
                m_nAlertCodeList.Add(nAlertCode);
            }
        }

        // Code 2 applies only on the gear displays and only when the picked gear is not Owned.
        if (m_nDisplayIndex != 0 && m_nDisplayIndex != 3 && !m_selectedGear.Owned)
        {
            nAlertCode = 0;

            if (m_bUseOwned)
            {
                // With use-owned on, any owned piece of either resource is enough to raise code 2.
                if (m_nOwnResourceCount1 + m_nOwnResourceCount2 > 0)
                {
                    nAlertCode = 2;
                }
            }
            else // Doesn't Use Owned Item
            {
                nTotalCount = 0;

                nTotalCount = m_nOwnResourceCount1 + m_nUnownResourceCount1;
                // With use-owned off, code 2 is raised when the unowned part alone falls short but
                // the total would cover it.
                if (nTotalCount > m_nRequireResourceCount1 && m_nRequireResourceCount1 > m_nUnownResourceCount1)
                {
                    nAlertCode = 2;
                }

                nTotalCount = 0;

                nTotalCount = m_nOwnResourceCount2 + m_nUnownResourceCount2;
                if (nTotalCount > m_nRequireResourceCount2 && m_nRequireResourceCount2 > m_nUnownResourceCount2)
                {
                    nAlertCode = 2;
                }
                
                nTotalCount = 0;

                nTotalCount = m_nOwnWealth + m_nUnownWealth;
                if (nTotalCount > m_nRequireWealth && m_nRequireWealth > m_nUnownWealth)
                {
                    nAlertCode = 2;
                }
            }

            // Added after any code 1, so the owned-resource alert is shown first.
            if (nAlertCode != 0)
            {
                m_nAlertCodeList.Add(nAlertCode);
            }
        }
    }

    private void CheckEnoughResource(int nResourceType)
    {
        long nTotalCount = 0;

        long nRequireCount = 0;

        // 1 and 2 are the two resources, 3 is gold; any other value leaves both sides at 0, which
        // does not count as short.
        switch (nResourceType)
        {
            case 1:
                nTotalCount = m_nOwnResourceCount1 + m_nUnownResourceCount1;
                nRequireCount = m_nRequireResourceCount1;
                break;
            case 2:
                nTotalCount = m_nOwnResourceCount2 + m_nUnownResourceCount2;
                nRequireCount = m_nRequireResourceCount2;
                break;
            case 3:
                nTotalCount = m_nOwnWealth + m_nUnownWealth;
                nRequireCount = m_nRequireWealth;
                break;
        }

        // Short only when strictly below: holding exactly the requirement passes, and a
        // requirement of 0 always passes.
        if (nTotalCount < nRequireCount)
        {
            switch (nResourceType)
            {
                case 1:
                    m_bShortageResource1 = true;
                    break;
                case 2:
                    m_bShortageResource2 = true;
                    break;
                case 3:
                    m_bShortageWealth = true;
                    break;
            }
        }
        else
        {
            switch (nResourceType)
            {
                case 1:
                    m_bShortageResource1 = false;
                    break;
                case 2:
                    m_bShortageResource2 = false;
                    break;
                case 3:
                    m_bShortageWealth = false;
                    break;
            }
        }
    }

    private void OpenAlert(int nAlertCode)
    {
        // 1 => resource not enough
        // 2 => unidentified gear in use
        // 3 => not retriving magic powder

        CreateAlertPopupEvent();
        // The host builds the alert on CreateAlertPopupEvent; its text, buttons and sounds are
        // then set here.
        Transform trnfAlert = m_trnfRefinery.Find("PopupAlert/PopupBackground");

        // Code 1 is the owned-resource warning and code 2 the gear warning from SetAlertCode; code
        // 3 has its own text, but SetAlertCode never adds it.
        switch (nAlertCode)
        {
            case 1:
                trnfAlert.Find("ImageBoard/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_058"];
                break;
            case 2:
                trnfAlert.Find("ImageBoard/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_059"];
                break;
            case 3:
                trnfAlert.Find("ImageBoard/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_060"];
                break;
        }

        // Listeners are replaced on every open so one click runs one handler.
        trnfAlert.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfAlert.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate()
        {
            OnApplyAlert();
        });

        trnfAlert.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfAlert.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate()
        {
            OnCloseAlert();
        });

        trnfAlert.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfAlert.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(delegate()
        {
            OnCancelAlert();
        });

        InsertSoundEvent(trnfAlert.Find("ButtonApply"), 1);
        InsertSoundEvent(trnfAlert.Find("ButtonClose"), 1);
        InsertSoundEvent(trnfAlert.Find("ButtonCancel"), 1);

        // Activating the popup's parent shows the whole alert, background included.
        trnfAlert.parent.gameObject.SetActive(true);
    }

    private void OnApplyAlert()
    {
        Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
        trnf.parent.gameObject.SetActive(false);

        // Drops the alert just confirmed; ManageEventSending then shows the next code or, when
        // none remain, sends.
        m_nAlertCodeList.RemoveAt(0);

        // Re-entering also repeats the shortage check against flags that are unchanged since
        // Apply.
        ManageEventSending();
    }

    private void OnCancelAlert()
    {
        Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
        // Cancel and Close only hide the alert; the pending codes stay in the list and the next
        // Apply rebuilds it anyway.
        trnf.parent.gameObject.SetActive(false);
    }

    private void OnCloseAlert()
    {
        Transform trnf = m_trnfRefinery.Find("PopupAlert/PopupBackground");
        trnf.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// OpenGearPopup()
    /// </summary>
    /// <param name="heroGear"></param>
    private void OpenGearPopup(HeroGear heroGear, bool bPreview)
    {
        // Fills the shared info popup for one gear; with bPreview true the action buttons are
        // hidden, otherwise they are wired to act on this gear.
        CreateInfoPopupEvent();
        Transform trnfOpt = m_trnfRefinery.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        Transform trnfRightDisplay = m_trnfRefinery.Find("PopupInfo/ImageEquipmentInfo");
        int nCurrentRow = 1;
        // Reused for each block of the popup: base stats, comparison, rarity options and bless
        // options.
        Dictionary<Attribute, float> attrPairs = new Dictionary<Attribute, float>();

        // 일단 Sec 1 - 3 처리
        trnfRightDisplay.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
        
        // Setting Item Name
        trnfRightDisplay.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;

        // The item section shows grade frame, gear art, bless badge, ownership badge, battle point
        // and tier text.
        Transform trnfItem = trnfRightDisplay.Find("Sections/ItemSection");

        // Setting Item Grade
        trnfItem.Find("Item/ImageFrame").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_equipments",
            "grd_" + heroGear.Grade.ToString("D2"));
        // Setting Item Image
        trnfItem.Find("Item/ImageEquipment").GetComponent<Image>().sprite =
            Config.instance.LoadBundleAsset<Sprite>("gui_equipments",
            "eqmt_" + heroGear.GearId.ToString());
        // Setting blessing
        if (GetIsBlessed(heroGear))
        {
            trnfItem.Find("Item/ImageOption").GetComponent<Image>().sprite =
                Config.instance.LoadBundleAsset<Sprite>("gui_equipments",
                "opt_" + heroGear.Grade.ToString("D2"));
            trnfItem.Find("Item/ImageOption").gameObject.SetActive(true);
        }
        else
        {
            trnfItem.Find("Item/ImageOption").gameObject.SetActive(false);
        }
        // Setting Item belonged
        trnfItem.Find("Item/ImageEquipment").gameObject.SetActive(true);
        // The ownership badge mirrors Owned, matching the lock icon AssembleGearSlot shows on
        // rows.
        trnfItem.Find("Item/ImageBelong").gameObject.SetActive(heroGear.Owned);
        // Setting Battle power
        trnfItem.Find("TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString();
        // Setting Tier text
        trnfItem.Find("TextTier").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);

        // GearType / 100 == 1 is treated as a weapon, so 105 shows hand and weapon type while 205
        // hides them.
        if (heroGear.GearType / 100 == 1) // weapon
        {
            trnfItem.Find("TextHand").GetComponent<Text>().text =
                heroGear.TwoHand ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"];
            trnfItem.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
            trnfItem.Find("TextHand").gameObject.SetActive(true);
            trnfItem.Find("TextWeapon").gameObject.SetActive(true);
            trnfItem.Find("Image").gameObject.SetActive(true);
        }
        else
        {
            trnfItem.Find("TextHand").gameObject.SetActive(false);
            trnfItem.Find("TextWeapon").gameObject.SetActive(false);
            trnfItem.Find("Image").gameObject.SetActive(false);
        }

        Transform trnfQualification = trnfRightDisplay.Find("Sections/QualificationSection");

        // Setting in applicable occupation 
        if (heroGear.CharacterId == 0)
        {
            // CharacterId 0 or the selected character's id shows in white; any other id shows in
            // red.
            trnfQualification.Find("TextJob").GetComponent<Text>().color = GetColor32(1);
            trnfQualification.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(1);
        }
        else if (heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId)
        {
            trnfQualification.Find("TextJob").GetComponent<Text>().color = GetColor32(1);
            trnfQualification.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(1);
        }
        else
        {
            trnfQualification.Find("TextJob").GetComponent<Text>().color = GetColor32(8);
            trnfQualification.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(8);
        }

        trnfQualification.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;

        // Setting in applicable level 
        if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            trnfQualification.Find("TextLvl").GetComponent<Text>().color = GetColor32(8);
            trnfQualification.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
        }
        else
        {
            trnfQualification.Find("TextLvl").GetComponent<Text>().color = GetColor32(1);
            trnfQualification.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
        }

        trnfQualification.Find("TextLvl/Text").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A03_TXT_187"], heroGear.RequiredHeroLevel);

        string sInputColor = string.Empty;
        // Counts the stat requirements written so far; the first goes to TextStat1 and later ones
        // to TextStat2.
        nCurrentRow = 0;

        // Setting in applicable stats
        trnfQualification.Find("TextStat1").gameObject.SetActive(false);
        trnfQualification.Find("TextStat2").gameObject.SetActive(false);

        // Each positive requirement is written white, or red when the character's stat is lower;
        // the colour is passed as hex into the text template.
        if (heroGear.RequiredStrength > 0)
        {
            sInputColor = "FFFFFF";

            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
            {
                sInputColor = "FF0000";
            }

            // Only two rows exist: with three or more requirements each later one overwrites
            // TextStat2, so the last requirement written wins.
            if (nCurrentRow == 0)
            {
                trnfQualification.Find("TextStat1").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(1));
                trnfQualification.Find("TextStat1/Text").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStrength);
                trnfQualification.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfQualification.Find("TextStat2").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(1));
                trnfQualification.Find("TextStat2/Text").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStrength);
                trnfQualification.Find("TextStat2").gameObject.SetActive(true);
            }

            ++nCurrentRow;
        }

        if (heroGear.RequiredAgility > 0)
        {
            sInputColor = "FFFFFF";

            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
            {
                sInputColor = "FF0000";
            }

            if (nCurrentRow == 0)
            {
                trnfQualification.Find("TextStat1").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(2));
                trnfQualification.Find("TextStat1/Text").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredAgility);
                trnfQualification.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfQualification.Find("TextStat2").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(2));
                trnfQualification.Find("TextStat2/Text").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredAgility);
                trnfQualification.Find("TextStat2").gameObject.SetActive(true);
            }

            ++nCurrentRow;
        }

        if (heroGear.RequiredIntelligence > 0)
        {
            sInputColor = "FFFFFF";

            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
            {
                sInputColor = "FF0000";
            }

            if (nCurrentRow == 0)
            {
                trnfQualification.Find("TextStat1").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(3));
                trnfQualification.Find("TextStat1/Text").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredIntelligence);
                trnfQualification.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfQualification.Find("TextStat2").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(3));
                trnfQualification.Find("TextStat2/Text").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredIntelligence);
                trnfQualification.Find("TextStat2").gameObject.SetActive(true);
            }

            ++nCurrentRow;
        }

        if (heroGear.RequiredStamina > 0)
        {
            sInputColor = "FFFFFF";

            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
            {
                sInputColor = "FF0000";
            }

            if (nCurrentRow == 0)
            {
                trnfQualification.Find("TextStat1").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(4));
                trnfQualification.Find("TextStat1/Text").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStamina);
                trnfQualification.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfQualification.Find("TextStat2").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_278"], sInputColor, Config.instance.GetAttrName(4));
                trnfQualification.Find("TextStat2/Text").GetComponent<Text>().text =
                    string.Format(Config.instance.Dic["A03_TXT_211"], sInputColor, heroGear.RequiredStamina);
                trnfQualification.Find("TextStat2").gameObject.SetActive(true);
            }
        }

        Transform trnfOption = trnfRightDisplay.Find("Sections/OptionSection");

        // Setting bonus options
        nCurrentRow = 1; // 1-2-3 Rows for Options

        // Base attributes are gathered so at most three positive ones can fill TextOpt1 to
        // TextOpt3.
        attrPairs.Clear();
        attrPairs.Add(Attribute.Strength, heroGear.Strength);
        attrPairs.Add(Attribute.Agility, heroGear.Agility);
        attrPairs.Add(Attribute.Intelligence, heroGear.Intelligence);
        attrPairs.Add(Attribute.Stamina, heroGear.Stamina);
        attrPairs.Add(Attribute.MaxHp, heroGear.MaxHp);
        attrPairs.Add(Attribute.MaxMp, heroGear.MaxMp);
        attrPairs.Add(Attribute.PhysicalOffense, heroGear.PhysicalOffense);
        attrPairs.Add(Attribute.MagicalOffense, heroGear.MagicalOffense);
        attrPairs.Add(Attribute.PhysicalDefense, heroGear.PhysicalDefense);
        attrPairs.Add(Attribute.MagicalDefense, heroGear.MagicalDefense);
        attrPairs.Add(Attribute.Accuracy, heroGear.Accuracy);
        attrPairs.Add(Attribute.Dodge, heroGear.Dodge);
        attrPairs.Add(Attribute.Critical, heroGear.Critical);
        attrPairs.Add(Attribute.Block, heroGear.Block);
        attrPairs.Add(Attribute.AttackSpeed, heroGear.AttackSpeed);
        attrPairs.Add(Attribute.MoveSpeed, heroGear.MoveSpeed);
        attrPairs.Add(Attribute.PhysicalOffenseAmp, heroGear.PhysicalOffenseAmp);
        attrPairs.Add(Attribute.MagicalOffenseAmp, heroGear.MagicalOffenseAmp);
        attrPairs.Add(Attribute.PhysicalDefenseAmp, heroGear.PhysicalDefenseAmp);
        attrPairs.Add(Attribute.MagicalDefenseAmp, heroGear.MagicalDefenseAmp);
        attrPairs.Add(Attribute.HpAmp, heroGear.HpAmp);

        // All three rows are hidden first, so fewer positive values leave the rest hidden.
        for (int i = 1; i < 4; ++i)
        {
            trnfOption.Find("TextOpt" + i).gameObject.SetActive(false);
        }

        foreach (var pair in attrPairs)
        {
            if (pair.Value > 0)
            {
                AssembleInfoOpt(trnfOption.Find("TextOpt" + nCurrentRow), (int)pair.Key, pair.Value);
                trnfOption.Find("TextOpt" + nCurrentRow).gameObject.SetActive(true);
                ++nCurrentRow;

                // Stops after the third filled row, since no TextOpt4 exists.
                if (nCurrentRow >= 4)
                {
                    break;
                }
            }
        }

        // Setting Distassemble section
        trnfOption = trnfRightDisplay.Find("Sections/DisassembleSection");

        // Magic powder from disassembly uses "#,###,##0", so 1500 shows as 1,500.
        trnfOption.Find("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,###,##0");

        // Get current gear
        HeroGear curGear = null;

        // Compares against whatever is equipped in the slot this gear would use; an empty slot
        // gives null and skips the comparison block.
        if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.SlotId ==
            heroGear.EquippedSlotId) != null) // Slot에 기어가 없을 경우가 있다!
        {
            curGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.SlotId ==
            heroGear.EquippedSlotId).HeroGear;
        }
        

        // Each entry is this gear's total minus the equipped one's, so a positive value is a gain
        // and a negative value a loss.
        if (curGear != null)
        {
            attrPairs.Clear();
            attrPairs.Add(Attribute.Strength, heroGear.TotalStrength - curGear.TotalStrength);
            attrPairs.Add(Attribute.Agility, heroGear.TotalAgility - curGear.TotalAgility);
            attrPairs.Add(Attribute.Intelligence, heroGear.TotalIntelligence - curGear.TotalIntelligence);
            attrPairs.Add(Attribute.Stamina, heroGear.TotalStamina - curGear.TotalStamina);
            attrPairs.Add(Attribute.MaxHp, heroGear.TotalMaxHp - curGear.TotalMaxHp);
            attrPairs.Add(Attribute.MaxMp, heroGear.TotalMaxMp - curGear.TotalMaxMp);
            attrPairs.Add(Attribute.PhysicalOffense, heroGear.TotalPhysicalOffense - curGear.TotalPhysicalOffense);
            attrPairs.Add(Attribute.MagicalOffense, heroGear.TotalMagicalOffense - curGear.TotalMagicalOffense);
            attrPairs.Add(Attribute.PhysicalDefense, heroGear.TotalPhysicalDefense - curGear.TotalPhysicalDefense);
            attrPairs.Add(Attribute.MagicalDefense, heroGear.TotalMagicalDefense - curGear.TotalMagicalDefense);
            attrPairs.Add(Attribute.Accuracy, heroGear.TotalAccuracy - curGear.TotalAccuracy);
            attrPairs.Add(Attribute.Dodge, heroGear.TotalDodge - curGear.TotalDodge);
            attrPairs.Add(Attribute.Critical, heroGear.TotalCritical - curGear.TotalCritical);
            attrPairs.Add(Attribute.Block, heroGear.TotalBlock - curGear.TotalBlock);
            attrPairs.Add(Attribute.AttackSpeed, heroGear.TotalAttackSpeed - curGear.TotalAttackSpeed);
            attrPairs.Add(Attribute.MoveSpeed, heroGear.TotalMoveSpeed - curGear.TotalMoveSpeed);
            // Amplifier differences are multiplied by 10000 before formatting, so 0.0125 becomes
            // 125.
            attrPairs.Add(Attribute.PhysicalOffenseAmp, (heroGear.TotalPhysicalOffenseAmp - curGear.TotalPhysicalOffenseAmp) * 10000f);
            attrPairs.Add(Attribute.MagicalOffenseAmp, (heroGear.TotalMagicalOffenseAmp - curGear.TotalMagicalOffenseAmp) * 10000f);
            attrPairs.Add(Attribute.HpAmp, (heroGear.TotalHpAmp - curGear.TotalHpAmp) * 10000f);
            attrPairs.Add(Attribute.MpAmp, (heroGear.TotalMpAmp - curGear.TotalMpAmp) * 10000f);
            attrPairs.Add(Attribute.HpPerSecond, heroGear.TotalHpPerSecond - curGear.TotalHpPerSecond);
            attrPairs.Add(Attribute.MpPerSecond, heroGear.TotalMpPerSecond - curGear.TotalMpPerSecond);
            attrPairs.Add(Attribute.HpPerHit, heroGear.TotalHpPerHit - curGear.TotalHpPerHit);
            attrPairs.Add(Attribute.MpPerHit, heroGear.TotalMpPerHit - curGear.TotalMpPerHit);
            attrPairs.Add(Attribute.AddDamage, heroGear.TotalAddDamage - curGear.TotalAddDamage);
            attrPairs.Add(Attribute.DamageReduction, heroGear.TotalDamageReduction - curGear.TotalDamageReduction);
            attrPairs.Add(Attribute.DamageReflex, heroGear.TotalOptDamageReflex - curGear.TotalOptDamageReflex);
            attrPairs.Add(Attribute.AllStat, heroGear.TotalAllStat - curGear.TotalAllStat);

            // Gains get a green clone and losses a red one; unchanged attributes add no row.
            foreach (var pair in attrPairs)
            {
                if (pair.Value > 0)
                {
                    CreateInfoOpt(trnfOpt.Find("TextOptionChange"), (int)pair.Key, pair.Value, 6);
                }
                else if (pair.Value < 0)
                {
                    CreateInfoOpt(trnfOpt.Find("TextOptionChange"), (int)pair.Key, pair.Value, 8);
                }
            }

            // The clones are destroyed again in CloseGearPopup so they do not pile up across
            // opens.
            trnfOpt.Find("TextOptionChange").gameObject.SetActive(true);
            trnfOpt.Find("ImageSplit1").gameObject.SetActive(true);
        }
        else
        {
            trnfOpt.Find("TextOptionChange").gameObject.SetActive(false);
            trnfOpt.Find("ImageSplit1").gameObject.SetActive(false);
        }

        // Setting rarity options
        if (heroGear.Grade > 1)
        {
            nCurrentRow = 0;

            attrPairs.Clear();
            attrPairs.Add(Attribute.Strength, heroGear.OptStrength);
            attrPairs.Add(Attribute.Agility, heroGear.OptAgility);
            attrPairs.Add(Attribute.Intelligence, heroGear.OptIntelligence);
            attrPairs.Add(Attribute.Stamina, heroGear.OptStamina);
            attrPairs.Add(Attribute.MaxHp, heroGear.OptMaxHp);
            attrPairs.Add(Attribute.MaxMp, heroGear.OptMaxMp);
            attrPairs.Add(Attribute.PhysicalOffense, heroGear.OptPhysicalOffense);
            attrPairs.Add(Attribute.MagicalOffense, heroGear.OptMagicalOffense);
            attrPairs.Add(Attribute.PhysicalDefense, heroGear.OptPhysicalDefense);
            attrPairs.Add(Attribute.MagicalDefense, heroGear.OptMagicalDefense);
            attrPairs.Add(Attribute.Accuracy, heroGear.OptAccuracy);
            attrPairs.Add(Attribute.Dodge, heroGear.OptDodge);
            attrPairs.Add(Attribute.Critical, heroGear.OptCritical);
            attrPairs.Add(Attribute.Block, heroGear.OptBlock);
            attrPairs.Add(Attribute.AttackSpeed, heroGear.OptAttackSpeed);
            attrPairs.Add(Attribute.MoveSpeed, heroGear.OptMoveSpeed);
            attrPairs.Add(Attribute.PhysicalOffenseAmp, heroGear.OptPhysicalOffenseAmp);
            attrPairs.Add(Attribute.MagicalOffenseAmp, heroGear.OptMagicalOffenseAmp);
            attrPairs.Add(Attribute.HpAmp, heroGear.OptHpAmp);
            attrPairs.Add(Attribute.MpAmp, heroGear.OptMpAmp);
            attrPairs.Add(Attribute.HpPerSecond, heroGear.OptHpPerSecond);
            attrPairs.Add(Attribute.MpPerSecond, heroGear.OptMpPerSecond);
            attrPairs.Add(Attribute.HpPerHit, heroGear.OptHpPerHit);
            attrPairs.Add(Attribute.MpPerHit, heroGear.OptMpPerHit);
            attrPairs.Add(Attribute.AddDamage, heroGear.OptAddDamage);
            attrPairs.Add(Attribute.DamageReduction, heroGear.OptDamageReduction);
            attrPairs.Add(Attribute.DamageReflex, heroGear.OptDamageReflex);
            attrPairs.Add(Attribute.AllStat, heroGear.OptAllStat);

            // Every positive rarity option gets a cloned row, with no upper limit here.
            foreach (var pair in attrPairs)
            {
                if (pair.Value > 0)
                {
                    CreateInfoOpt(trnfOpt.Find("TextOptionRare"), (int)pair.Key, pair.Value);
                    ++nCurrentRow;
                }
            }

            // The "none" text shows when grade 1 or lower or when no rarity option is positive.
            if (nCurrentRow > 0)
            {
                trnfOpt.Find("TextOptionRare/TextNo").gameObject.SetActive(false);
            }
            else
            {
                trnfOpt.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
            }
        }
        else
        {
            trnfOpt.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
        }

        // Setting attribute enchant options
        Transform trnfRef = trnfOpt.Find("TextOptionAttr");

        if (heroGear.attrEnchantEnabled)
        {
            // The maximum attribute enchant level comes from the grade table for this gear's
            // grade.
            int nAttrEnchantMaxLevel = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;

            trnfRef.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, nAttrEnchantMaxLevel);
            trnfRef.Find("TextNo/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
            trnfRef.gameObject.SetActive(true);
            trnfOpt.Find("ImageSplit2").gameObject.SetActive(true);

            // At level 0 only the "none" line shows; otherwise up to two bonus attributes fill
            // TextAttr0 and TextAttr1.
            if (heroGear.AttrEnchantLevel == 0)
            {
                trnfRef.Find("TextNo").gameObject.SetActive(true);

                for (int i = 0; i < 2; ++i)
                {
                    trnfRef.Find("TextAttr" + i).gameObject.SetActive(false);
                }
            }
            else
            {
                trnfRef.Find("TextNo").gameObject.SetActive(false);
                
                // Bonuses past the second are not shown because only two rows exist.
                List<GearAttrEnchantLevelAttr> bonusAttr = heroGear.GetGearAttrEnchantLevelAttrList();

                for (int i = 0; i < 2; ++i)
                {
                    if (i < bonusAttr.Count)
                    {
                        Transform trnfTmp = trnfRef.Find("TextAttr" + i);
                        trnfTmp.gameObject.SetActive(true);
                        trnfTmp.GetComponent<Text>().text = Config.instance.GetAttrName(bonusAttr[i].AttrId);
                        // The element icon comes from the enchant material item id modulo 100.
                        trnfTmp.Find("Image").GetComponent<Image>().sprite =
                            Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" +
                            Config.instance.GearTypeList.Find(a => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);
                        trnfTmp.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(bonusAttr[i].AttrId, bonusAttr[i].Value));
                    }
                    else
                    {
                        trnfRef.Find("TextAttr" + i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            trnfRef.gameObject.SetActive(false);
            trnfOpt.Find("ImageSplit2").gameObject.SetActive(false);
        }

        // Setting rune enchant options
        trnfRef = trnfOpt.Find("TextOptionPiercing");

        // The rune block needs both the gear's flag and its grade's flag; the same pair decides
        // the rune shortcut button further down.
        Grade grade = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade);

        // Rows come from the rune list of this gear type; runes the gear does not carry show value
        // 0.
        if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
        {
            trnfRef.gameObject.SetActive(true);
            trnfOpt.Find("ImageSplit3").gameObject.SetActive(true);

            trnfRef.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];

            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == heroGear.GearType);
            trnfOpt.Find("ImageSplit3").gameObject.SetActive(true);
            trnfRef.gameObject.SetActive(true);
            // Rows shown for an earlier gear with more runes are hidden first.
            for (int i = 0; i < trnfRef.childCount; i++)
            {
                if (trnfRef.GetChild(i).name.StartsWith("TextP"))
                {
                    trnfRef.GetChild(i).gameObject.SetActive(false);
                }
            }
            // Requires a TextP row for each rune of the gear type; a missing row makes Find return
            // null.
            for (int i = 0; i < listRune.Count; ++i)
            {
                Transform trnfSocket = trnfRef.Find("TextP" + i);

                trnfSocket.gameObject.SetActive(true);

                // Carried runes show their stored value; the sprite comes from the rune's material
                // item id modulo 100.
                HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find(a => a.RuneId == listRune[i].RuneId);

                if (heroGearRune != null)
                {
                    trnfSocket.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);

                    GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == heroGearRune.RuneId);

                    trnfSocket.Find("Image").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);
                    trnfSocket.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);

                    // The maximum shown comes from the enchant setting matched on gear id, grade
                    // and rune; a missing setting or a maximum of 0 or less shows a fallback text
                    // instead.
                    GearRuneEnchantSetting grem = Config.instance.GearRuneEnchantSettingList.Find(
                        a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);

                    if (grem != null)
                    {
                        trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"],
                                        Config.instance.FormatAttributeValue(heroGearRune.AttrId, grem.MaxValue));

                        if (grem.MaxValue <= 0)
                        {
                            trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
                else
                {
                    // Runes the gear lacks are described from the rune table with a value of 0.
                    GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == listRune[i].RuneId);

                    trnfSocket.GetComponent<Text>().text = Config.instance.GetAttrName(gearRune.AttrId);

                    trnfSocket.Find("Image").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + gearRune.MaterialItemId % 100);

                    trnfSocket.Find("Text").GetComponent<Text>().text = "0";

                    GearRuneEnchantSetting grem = Config.instance.GearRuneEnchantSettingList.Find(
                        a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId);

                    if (grem != null)
                    {
                        trnfSocket.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"],
                                        Config.instance.FormatAttributeValue(gearRune.AttrId, grem.MaxValue));

                        if (grem.MaxValue <= 0)
                        {
                            trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        trnfSocket.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
            }
        }
        else
        {
            trnfRef.gameObject.SetActive(false);
            trnfOpt.Find("ImageSplit3").gameObject.SetActive(false);
        }

        // Setting bless options
        attrPairs.Clear();
        attrPairs.Add(Attribute.Strength, heroGear.BlessStrength);
        attrPairs.Add(Attribute.Agility, heroGear.BlessAgility);
        attrPairs.Add(Attribute.Intelligence, heroGear.BlessIntelligence);
        attrPairs.Add(Attribute.Stamina, heroGear.BlessStamina);
        attrPairs.Add(Attribute.Critical, heroGear.BlessCritical);

        // Bless rows use the fixed TextBless row and no clones; each positive bless value rewrites
        // that same row.
        if (GetIsBlessed(heroGear))
        {
            foreach (var pair in attrPairs)
            {
                if (pair.Value > 0)
                {
                    AssembleInfoOpt(trnfOpt.Find("TextOptionBless/TextBless"), (int)pair.Key, pair.Value);
                }
            }

            trnfOpt.Find("TextOptionBless").gameObject.SetActive(true);
            trnfOpt.Find("ImageSplit4").gameObject.SetActive(true);
        }
        else
        {
            trnfOpt.Find("TextOptionBless").gameObject.SetActive(false);
            trnfOpt.Find("ImageSplit4").gameObject.SetActive(false);
        }
        
        // Active Mount or Remove Rune Button
        if (bPreview == false)
        {
            // sec 4
            trnfRightDisplay.Find("Buttons/ButtonApply").GetComponent<Button>()
                .onClick.RemoveAllListeners();
            // Applying selects this gear, fills the current display as a tab click would, and
            // closes the popup.
            trnfRightDisplay.Find("Buttons/ButtonApply").GetComponent<Button>()
                .onClick.AddListener(delegate()
                {
                    m_selectedGear = heroGear;
                    ActivateTabEvent();
                    CloseGearPopup(m_trnfRefinery.Find("PopupInfo"));
                });

            InsertSoundEvent(trnfRightDisplay.Find("Buttons/ButtonApply"), 1);

            trnfRightDisplay.Find("Buttons/ButtonApply").gameObject.SetActive(true);

            // The rarity shortcut shows only below grade 5; it closes the popup and asks the host
            // to open combination index 22 for this gear.
            if (heroGear.Grade < 5)
            {
                trnfOpt.Find("TextOptionRare/Button").GetComponent<Button>().onClick.RemoveAllListeners();
                trnfOpt.Find("TextOptionRare/Button").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    CloseGearPopup(m_trnfRefinery.Find("PopupInfo"));
                    ShortCutRefineryDetailEvent.Invoke(22, heroGear.AccountHeroGearId);
                });

                InsertSoundEvent(trnfOpt.Find("TextOptionRare/Button"), 1);

                trnfOpt.Find("TextOptionRare/Button").gameObject.SetActive(true);
            }
            else
            {
                trnfOpt.Find("TextOptionRare/Button").gameObject.SetActive(false);
            }

            // The attribute enchant shortcut shows only while the level is below the gear's
            // maximum and opens combination index 12 for this gear.
            if (heroGear.AttrEnchantLevel < heroGear.MaxGearAttrEnchantLevel)
            {
                trnfOpt.Find("TextOptionAttr/Button").GetComponent<Button>().onClick.RemoveAllListeners();
                trnfOpt.Find("TextOptionAttr/Button").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    CloseGearPopup(m_trnfRefinery.Find("PopupInfo"));
                    ShortCutRefineryDetailEvent.Invoke(12, heroGear.AccountHeroGearId);
                });
                
                InsertSoundEvent(trnfOpt.Find("TextOptionAttr/Button"), 1);

                trnfOpt.Find("TextOptionAttr/Button").gameObject.SetActive(true);
            }
            else
            {
                trnfOpt.Find("TextOptionAttr/Button").gameObject.SetActive(false);
            }

            // The rune shortcut switches this panel to the mount display in direct mode, so the
            // gear stays selected through InitDisplay and FilterGear.
            if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
            {
                trnfOpt.Find("TextOptionPiercing/Button").GetComponent<Button>().onClick.RemoveAllListeners();
                trnfOpt.Find("TextOptionPiercing/Button").GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    m_selectedGear = heroGear;
                    ShortCutMountRune(true);
                    ActivateTabEvent();
                    CloseGearPopup(m_trnfRefinery.Find("PopupInfo"));
                });

                InsertSoundEvent(trnfOpt.Find("TextOptionPiercing/Button"), 1);

                trnfOpt.Find("TextOptionPiercing/Button").gameObject.SetActive(true);
            }
            else
            {
                trnfOpt.Find("TextOptionPiercing/Button").gameObject.SetActive(false);
            }
        }
        else
        {
            // Off-selection
            trnfRightDisplay.Find("Buttons/ButtonApply").gameObject.SetActive(false);
            trnfOpt.Find("TextOptionRare/Button").gameObject.SetActive(false);
            trnfOpt.Find("TextOptionAttr/Button").gameObject.SetActive(false);
            trnfOpt.Find("TextOptionPiercing/Button").gameObject.SetActive(false);
        }

        // 팝업해주기
        m_trnfRefinery.Find("PopupInfo").gameObject.SetActive(true);
        m_trnfRefinery.Find("PopupInfo/ImageEquipmentOptions").gameObject.SetActive(true);
        m_trnfRefinery.Find("PopupInfo/ImageEquipmentInfo").gameObject.SetActive(true);

        // 인벤토리 액션 세팅
        // 닫기
        trnfRightDisplay.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // Close passes the PopupInfo parent so CloseGearPopup can reach both halves of the popup.
        trnfRightDisplay.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            CloseGearPopup(trnfRightDisplay.parent);
        });

        InsertSoundEvent(trnfRightDisplay.Find("ButtonClose"), 1);
    }

    private void CloseGearPopup(Transform trnf)
    {
        // Removes the comparison clones made by CreateInfoOpt; Destroy takes effect at the end of
        // the frame, so child indexes stay stable while this loop runs.
        Transform trnfOption = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");

        for (int i = 0; i < trnfOption.childCount; ++i)
        {
            Destroy(trnfOption.GetChild(i).gameObject);
        }

        trnfOption = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");

        // Rarity clones are removed too, but the fixed Button and TextNo children are kept for the
        // next open.
        for (int i = 0; i < trnfOption.childCount; ++i)
        {
            if (trnfOption.GetChild(i).name == "Button" || trnfOption.GetChild(i).name == "TextNo")
            {
                continue;
            }

            Destroy(trnfOption.GetChild(i).gameObject);
        }

        // Scroll resets to the top, then the popup and both of its halves are hidden.
        trnf.Find("ImageEquipmentOptions/Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
        trnf.gameObject.SetActive(false);
        trnf.Find("ImageEquipmentOptions").gameObject.SetActive(false);
        trnf.Find("ImageEquipmentInfo").gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes into an existing row instead of cloning; the value is shown as a magnitude through
    /// the A03_TXT_207 template.
    /// </summary>
    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue)
    {
        // input option color
        trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue, int nColor)
    {
        // input option color
        trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        // Positive and negative values use different templates with the colour in hex; a value of
        // 0 leaves the old value text in place.
        if (nOptValue > 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text =
                string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if (nOptValue < 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text =
                string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }

    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue)
    {
        // Clones the option row prefab at the parent's position and names it after the attribute
        // id, so CloseGearPopup can find and remove it.
        Transform trnfClone = Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
        RectTransform trnfClone_Rt = trnfClone.GetComponent<RectTransform>();
        trnfClone_Rt.SetParent(trnfParent);
        trnfClone_Rt.name = "TextOpt" + nAttributeId;
        trnfClone_Rt.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
        trnfClone_Rt.offsetMax = new Vector2(0.0f, 1.0f);
        trnfClone_Rt.offsetMin = new Vector2(0.0f, 1.0f);
        trnfClone_Rt.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        trnfClone_Rt.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        trnfClone.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfClone.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    /// <summary>
    /// Coloured variant: the colour code must be one CoverColorToString and GetHexColor know (4, 6
    /// or 8), or the label and colour come out empty.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue, int nColor)
    {
        Transform trnfClone = Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
        RectTransform trnfClone_Rt = trnfClone.GetComponent<RectTransform>();
        trnfClone_Rt.SetParent(trnfParent);
        trnfClone_Rt.name = "TextOpt" + nAttributeId;
        trnfClone_Rt.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
        trnfClone_Rt.offsetMax = new Vector2(0.0f, 1.0f);
        trnfClone_Rt.offsetMin = new Vector2(0.0f, 1.0f);
        trnfClone_Rt.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        trnfClone_Rt.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        // input option color
        trnfClone.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        if (nOptValue > 0)
        {
            trnfClone.Find("Text").GetComponent<Text>().text =
                string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if (nOptValue < 0)
        {
            trnfClone.Find("Text").GetComponent<Text>().text =
                string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }

    /// <summary>
    /// OpenItemPopup()
    /// </summary>
    /// <param name="item"></param>
    private void OpenItemPopup(Item item)
    {
        // Fills and shows the item info half of the shared popup; an item of null throws on the
        // first field read.
        CreateInfoPopupEvent();
        Transform trnfItemInfo = m_trnfRefinery.Find("PopupInfo/ImageItemInfo");

        // Item Name
        trnfItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;
        
        // Item Image
        trnfItemInfo.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);

        Debug.Log(item.Grade);
        trnfItemInfo.Find("Item/ImageItem").gameObject.SetActive(true);
        // Item Image Frame
        trnfItemInfo.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("D2"));
        // Not Show Belong
        trnfItemInfo.Find("Item/ImageBelong").gameObject.SetActive(false);

        // Item Type
        trnfItemInfo.Find("Item/TextType").GetComponent<Text>().text = item.ItemTypeName;

        // Item Require Level
        if (item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(8);
            trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(8);
        }
        else
        {
            trnfItemInfo.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(1);
            trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(1);
        }
        
        trnfItemInfo.Find("Item/TextLvl/Text").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A03_TXT_187"], item.CsRequiredHeroLevel.ToString());

        // Description
        trnfItemInfo.Find("TextDescription").GetComponent<Text>().text = item.Description;
        // Selling price uses "#,###,##0", so 0 shows as 0 and 25000 as 25,000.
        trnfItemInfo.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = item.SellingPrice.ToString("#,###,##0");

        // 팝업해주기
        m_trnfRefinery.Find("PopupInfo").gameObject.SetActive(true);
        trnfItemInfo.gameObject.SetActive(true);

        // 아이템 액션 세팅
        trnfItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // Close hides the PopupInfo parent together with the item info half.
        trnfItemInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            CloseItemPopup(trnfItemInfo.parent);
        });

        InsertSoundEvent(trnfItemInfo.Find("ButtonClose"), 1);
    }

    private void CloseItemPopup(Transform trnfItem)
    {
        trnfItem.gameObject.SetActive(false);
        trnfItem.Find("ImageItemInfo").gameObject.SetActive(false);
    }

    public void InitWeaponRunePopupString()
    {
        // Fills the labels of the weapon rune popup; the host calls it, as nothing here does.
        Transform trnfRef = m_trnfRefinery.Find("PopupSelectWeaponRune/PopupBackground");

        trnfRef.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_007"];
        trnfRef.Find("ImageBoard/Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_147"];
        trnfRef.Find("ImageBoard/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_148"];
        trnfRef.Find("ImageBoard/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_149"];
        trnfRef.Find("ImageBoard/Toggles/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_150"];
        trnfRef.Find("ImageBoard/Toggles/Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_151"];
        trnfRef.Find("ImageBoard/ImageBotBg/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_157"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_124"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_125"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_126"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_127"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_128"];
        trnfRef.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_046"];
    }

    public void InitArmorRunePopupString()
    {
        // Same as the weapon version but with armor piece labels; the grade labels and apply text
        // are shared.
        Transform trnfRef = m_trnfRefinery.Find("PopupSelectArmorRune/PopupBackground");

        trnfRef.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A05_NAME_007"];
        trnfRef.Find("ImageBoard/Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_152"];
        trnfRef.Find("ImageBoard/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_153"];
        trnfRef.Find("ImageBoard/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_154"];
        trnfRef.Find("ImageBoard/Toggles/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_155"];
        trnfRef.Find("ImageBoard/Toggles/Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_156"];
        trnfRef.Find("ImageBoard/ImageBotBg/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_157"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_124"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_125"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_126"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_127"];
        trnfRef.Find("ImageBoard/ImageBotBg/Toggles/Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_128"];
        trnfRef.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_046"];
    }

    private void OpenRunePopup(int nType)
    {
        Transform trnfRunePopup;

        // 무기(4000) 방어구(5000) Plus 1~5 각인석 Type[4011 ~ 4015, 5011 ~ 5015]
        // 보석 ItemId[2000 + Grade(1~5)]
        int nRuneGearType = m_selectedGear.GearType < 300 ? 4000 : 5000;

        // Type 1 opens the weapon popup and any other value the armor popup; the piece family is
        // 4000 for GearType below 300 and 5000 otherwise.
        if (nType == 1) // weapon
        {
            CreateSelectWeaponRuneEvent();
            trnfRunePopup = m_trnfRefinery.Find("PopupSelectWeaponRune/PopupBackground");

            // Dont touch variable "m_nRuneMakeMinCost"
            m_nRuneMakeMinCost = int.MaxValue;
            // m_nRuneMakeMinCost ends up as the Count of the first RecipeType 2 recipe in
            // RecipeList, used as the threshold for the piece toggles below.
            for (int i = 0; i < Config.instance.RecipeList.Count; ++i)
            {
                int nRuneMakeConst = Config.instance.RecipeList.Find(r => r.RecipeType == 2).Count;
                if (m_nRuneMakeMinCost > nRuneMakeConst)
                {
                    m_nRuneMakeMinCost = nRuneMakeConst;
                }
            }
        }
        else // armor
        {
            CreateSelectArmorRuneEvent();
            trnfRunePopup = m_trnfRefinery.Find("PopupSelectArmorRune/PopupBackground");

            // Dont touch variable "m_nRuneMakeMinCost"
            m_nRuneMakeMinCost = int.MaxValue;
            for (int i = 0; i < Config.instance.RecipeList.Count; ++i)
            {
                int nRuneMakeConst = Config.instance.RecipeList.Find(r => r.RecipeType == 2).Count;
                if (m_nRuneMakeMinCost > nRuneMakeConst)
                {
                    m_nRuneMakeMinCost = nRuneMakeConst;
                }
            }
        }

        Transform trnfInventoryToggle = trnfRunePopup.Find("ImageBoard/Toggles");
        Transform trnfGradeToggle = trnfRunePopup.Find("ImageBoard/ImageBotBg/Toggles");

        // 팝업 버튼 액션 세팅
        trnfRunePopup.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfRunePopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnCloseRunePopup(trnfRunePopup);
        });
        trnfRunePopup.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfRunePopup.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnApplyRunePopup(trnfRunePopup);
        });

        InsertSoundEvent(trnfRunePopup.Find("ButtonClose"), 1);
        InsertSoundEvent(trnfRunePopup.Find("ButtonApply"), 1);

        // Piece ids are the family base plus 1 to 5, mapped onto Toggle0 to Toggle4.
        for (int i = 1; i < 6; ++i)
        {
            // A piece toggle is dimmed when owned plus unowned is at or below the threshold, so
            // holding exactly the minimum still disables it.
            if (CatchOwnedResourceCount(nRuneGearType + i) +
                CatchUnownedResourceCount(nRuneGearType + i) <= m_nRuneMakeMinCost)
            {
                trnfInventoryToggle.Find("Toggle" + (i - 1)).GetComponent<Toggle>().interactable = false;
                trnfInventoryToggle.Find("Toggle" + (i - 1) + "/ImageDim").gameObject.SetActive(true);
            }
            else
            {
                trnfInventoryToggle.Find("Toggle" + (i - 1)).GetComponent<Toggle>().interactable = true;
                trnfInventoryToggle.Find("Toggle" + (i - 1) + "/ImageDim").gameObject.SetActive(false);
            }
        }

        // Choosing a piece stores its type and then enables the grade toggles the held count can
        // afford.
        for (int i = 0; i < 5; ++i)
        {
            int tmpIndex = i;

            trnfInventoryToggle.Find("Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            trnfInventoryToggle.Find("Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
            {
                if (value)
                {
                    // Toggle index 0 gives type family + 1, so 4001 for weapons.
                    OnSelectRuneId(trnfRunePopup, nRuneGearType + tmpIndex + 1);
                    OnCheckRuneCount(trnfRunePopup);
                }
            });

            InsertSoundEvent(trnfInventoryToggle.Find("Toggle" + tmpIndex), 2);
        }

        // Grade toggles run from grade 5 at Toggle0 down to grade 1 at Toggle4.
        for (int i = 0; i < 5; ++i)
        {
            int tmpIndex = i;

            trnfGradeToggle.Find("Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            trnfGradeToggle.Find("Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
            {
                if (value)
                {
                    OnSelectRuneGrade(5 - tmpIndex);
                }
            });

            InsertSoundEvent(trnfGradeToggle.Find("Toggle" + tmpIndex), 2);
        }

        // 인벤토리 토글 설정
        trnfRunePopup.Find("ButtonApply").GetComponent<Button>().interactable = false;
        // Every open starts with no grade picked, grades hidden behind the description, and Apply
        // disabled until a piece is chosen.
        trnfRunePopup.Find("ImageBoard/ImageBotBg/Toggles").GetComponent<ToggleGroup>().SetAllTogglesOff();
        trnfRunePopup.Find("ImageBoard/ImageBotBg/TextDescription").gameObject.SetActive(true);
        trnfRunePopup.Find("ImageBoard/ImageBotBg/Toggles").gameObject.SetActive(false);
        // Clearing the rune id here is what lets OnSelectRuneId show the grade toggles on the
        // first piece pick.
        m_nSelectedRuneId = 0;
        m_nSelectedRuneType = 0;
        m_nSelectedRuneGrade = 0;

        trnfRunePopup.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closing drops the rune choice and resets the piece toggles; the display's rune slot is left
    /// as it was.
    /// </summary>
    private void OnCloseRunePopup(Transform trnfRunePopup)
    {
        // Ignore Settings
        m_nSelectedRuneId = 0;
        m_nSelectedRuneType = 0;
        m_nSelectedRuneGrade = 0;

        // Restor Display
        trnfRunePopup.parent.gameObject.SetActive(false);
        SetAllToggleOff(trnfRunePopup.Find("ImageBoard/Toggles"));
    }

    /// <summary>
    /// Applying closes the popup, composes the rune id and fills the display only when a grade was
    /// picked.
    /// </summary>
    private void OnApplyRunePopup(Transform trnfRunePopup)
    {
        // Restor Display
        trnfRunePopup.parent.gameObject.SetActive(false);

        // Entry Gear function
        m_nSelectedRuneId = m_nSelectedRuneType + 2000 + (5 * (m_nSelectedRuneGrade - 1));

        // Refresh Inventory List
        SetAllToggleOff(trnfRunePopup.Find("ImageBoard/Toggles"));

        // With no grade picked the composed id is type + 1995 and not 0, so only the grade test
        // keeps ExtraWorkMountRune from running.
        if (m_nSelectedRuneGrade != 0 && m_nSelectedRuneId != 0)
        {
            ExtraWorkMountRune();
        }
    }

    /// <summary>
    /// OnSelectRunePopup()
    /// </summary>
    /// <param name="trnfRunePopup"></param>
    private void OnSelectRuneId(Transform trnfRunePopup, int nRuneType)
    {
        // The popup is toggled off and on around the grade reset, so the grade toggles are
        // switched off with the popup inactive.
        trnfRunePopup.gameObject.SetActive(false);

        // Refresh
        SetAllToggleOff(trnfRunePopup.Find("ImageBoard/ImageBotBg/Toggles"));
        trnfRunePopup.gameObject.SetActive(true);

        // On the first piece pick after opening, the grade toggles replace the description and
        // Apply becomes usable.
        if(m_nSelectedRuneId == 0)
        {
            trnfRunePopup.Find("ImageBoard/ImageBotBg/TextDescription").gameObject.SetActive(false);
            trnfRunePopup.Find("ImageBoard/ImageBotBg/Toggles").gameObject.SetActive(true);
            trnfRunePopup.Find("ButtonApply").GetComponent<Button>().interactable = true;
        }

        // Stored last; OnCheckRuneCount reads it right after.
        m_nSelectedRuneType = nRuneType;
    }

    /// <summary>
    /// OnCheckRunePopup()
    /// </summary>
    /// <param name="trnfRunePopup"></param>
    private void OnCheckRuneCount(Transform trnfRunePopup)
    {
        Transform trnfGradeToggle = trnfRunePopup.Find("ImageBoard/ImageBotBg/Toggles");
        List<Recipe> listRecipe = new List<Recipe>();

        // 인벤토리에만 들어간 레시피정보 세팅
        listRecipe.Clear();
        // Rune recipes for the chosen piece type, one per grade, sorted by piece count from
        // cheapest to dearest.
        listRecipe = Config.instance.RecipeList.FindAll(recipe => recipe.RecipeType == 2 && recipe.PieceId == m_nSelectedRuneType);
        
        // 개별 레시피 재료비 기준으로 등급별 소팅
        listRecipe.Sort((Recipe recipe1, Recipe recipe2) =>
        {
            if (recipe1.Count > recipe2.Count)
            {
                return 1;
            }
            else if (recipe1.Count == recipe2.Count)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });

        int nOwnResourceCount = 0;

        m_nSelectedRuneGrade = 0;

        // Owned and unowned pieces together decide which grades are affordable.
        nOwnResourceCount = CatchOwnedResourceCount(m_nSelectedRuneType) + CatchUnownedResourceCount(m_nSelectedRuneType);

        // Recipe i maps to child 4 - i, so the cheapest recipe unlocks Toggle4, which is grade 1;
        // one recipe per grade toggle is needed or the list index goes out of range.
        for (int i = 0; i < trnfGradeToggle.childCount; ++i)
        {
            if (listRecipe[i].Count <= nOwnResourceCount)
            {
                // A grade is selectable when its recipe count is at or below the held pieces, for
                // example 10 needed and 12 held.
                trnfGradeToggle.GetChild(4 - i).GetComponent<Toggle>().interactable = true;
            }
            else
            {
                trnfGradeToggle.GetChild(4 - i).GetComponent<Toggle>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Stored only; the rune id is composed in OnApplyRunePopup.
    /// </summary>
    private void OnSelectRuneGrade(int nGrade)
    {
        m_nSelectedRuneGrade = nGrade;
    }

    private void CallGetWay(int nItemId)
    {
        // Maps a short resource id onto an acquisition route category: 0 is gold and 1 the
        // currency used for the remove display, and ids not listed open nothing.
        switch (nItemId)
        {
            case 0: // 골드
                OpenGetWayEvent(ShortageItem.TotalGold, m_trnfRefinery);
                break;
            case 1: // 다이아몬드
                OpenGetWayEvent(ShortageItem.Dia, m_trnfRefinery);
                break;
            case 4001: // 무기 파편
            case 4002: // 무기 파편
            case 4003: // 무기 파편
            case 4004: // 무기 파편
            case 4005: // 무기 파편
                OpenGetWayEvent(ShortageItem.MagicPowder, m_trnfRefinery);
                break;
            case 5001: // 방어구 파편
            case 5002: // 방어구 파편
            case 5003: // 방어구 파편
            case 5004: // 방어구 파편
            case 5005: // 방어구 파편
                OpenGetWayEvent(ShortageItem.MagicPowder, m_trnfRefinery);
                break;
            case 8001: // 젬 조각
            case 8002: // 젬 조각
            case 8003: // 젬 조각
            case 8004: // 젬 조각
                OpenGetWayEvent(ShortageItem.JewelPiece, m_trnfRefinery);
                break;
            case 10001: // 광휘의 오르하르콘
                OpenGetWayEvent(ShortageItem.Orichalcum, m_trnfRefinery);
                break;
            case 11001: // 월광석
                OpenGetWayEvent(ShortageItem.MoonStone, m_trnfRefinery);
                break;
            case 17001: // 대리석 파편
                OpenGetWayEvent(ShortageItem.MarblePiece, m_trnfRefinery);
                break;
            case 17002: // 의문의 파편
                OpenGetWayEvent(ShortageItem.DoubtPiece, m_trnfRefinery);
                break;
        }
    }

    private void SelectRemovingRune(int nSocketNo)
    {
        // Stored only; Apply on the remove display requires it to be other than -1.
        m_nSelectedSocketNo = nSocketNo;
    }

    /// <summary>
    /// Returns 0 when the gear is equipped and 1 when it is in the inventory, matching inventory
    /// indexes 0 and 1; with bSelection true it also makes that gear the selection.
    /// </summary>
    private int CheckContain(string sAccountHeroGearId, bool bSelection)
    {
        // Equipped gear is searched first, so a gear found in both places reports 0.
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; ++i)
        {
            HeroGear gear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear;

            if (gear.AccountHeroGearId == sAccountHeroGearId)
            {
                if (bSelection)
                {
                    m_selectedGear = gear;
                }

                return 0;
            }
        }

        for (int i = 0; i < Config.instance.SelectedPlayCharacter.InventoryList.Count; ++i)
        {
            if (Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItemType == 1)
            {
                HeroGear gear = (HeroGear)Config.instance.SelectedPlayCharacter.InventoryList[i].SlotItem;

                if (gear.AccountHeroGearId == sAccountHeroGearId)
                {
                    if (bSelection)
                    {
                        m_selectedGear = gear;
                    }

                    return 1;
                }
            }
        }

        // A gear found nowhere also returns 0, the same as equipped, and leaves the selection
        // unchanged.
        return 0;
    }

    /// <summary>
    /// Sums stack counts of inventory slots of type 2 whose HeroItem matches the id and is Owned;
    /// CatchUnownedResourceCount sums the other half, so the two add up to all held.
    /// </summary>
    private int CatchOwnedResourceCount(int nItemID)
    {
        List<InventorySlot> invenList = Config.instance.SelectedPlayCharacter.InventoryList;
        int rt = 0;

        for (int i = 0; i < invenList.Count; ++i)
        {
            // Only slots of type 2 are cast to HeroItem; other slot types are skipped before the
            // cast.
            if (invenList[i].SlotItemType == 2)
            {
                HeroItem heroItem = (HeroItem)invenList[i].SlotItem;
                if (heroItem.Item.ItemId == nItemID && heroItem.Owned)
                {
                    rt += invenList[i].Count;
                }
            }
        }

        return rt;
    }

    private int CatchUnownedResourceCount(int nItemID)
    {
        List<InventorySlot> invenList = Config.instance.SelectedPlayCharacter.InventoryList;
        int rt = 0;

        for (int i = 0; i < invenList.Count; ++i)
        {
            if (invenList[i].SlotItemType == 2)
            {
                HeroItem heroItem = (HeroItem)invenList[i].SlotItem;
                if (heroItem.Item.ItemId == nItemID && !heroItem.Owned)
                {
                    rt += invenList[i].Count;
                }
            }
        }

        return rt;
    }

    private bool CheckSurplusSlot(int nResourceType)
    {
        // Free slot count is capacity minus slots in use; any free slot lets the send go ahead.
        int nSurplusSlotCount = Config.instance.SelectedPlayCharacter.InventorySlotCount -
            Config.instance.SelectedPlayCharacter.InventoryList.Count;

        int nRestoreItemId = 0;
        int nRestoreItemCount = 0;
        int nRestoreRequireCount = 0;
        bool bSelectedOwned = m_bUseOwned;

        // Type 1 inspects resource 1 and type 2 resource 2; any other value falls back to resource
        // 1.
        switch (nResourceType)
        {
            case 1:
                nRestoreItemId = m_nResourceId1;       // restore item ID
                nRestoreItemCount = CatchOwnedResourceCount(m_nResourceId1) +
                CatchUnownedResourceCount(m_nResourceId1); // restore item count
                nRestoreRequireCount = m_nRequireResourceCount1; // restore item require count
                break;
            case 2:
                nRestoreItemId = m_nResourceId2;       // restore item ID
                nRestoreItemCount = CatchOwnedResourceCount(m_nResourceId2) +
                CatchUnownedResourceCount(m_nResourceId2); // restore item count
                nRestoreRequireCount = m_nRequireResourceCount2; // restore item require count
                break;
            default:// 3
                nRestoreItemId = m_nResourceId1;       // restore item ID
                nRestoreItemCount = CatchOwnedResourceCount(m_nResourceId1) +
                CatchUnownedResourceCount(m_nResourceId1); // restore item count
                nRestoreRequireCount = m_nRequireResourceCount1; // restore item require count
                break;
        }

        // Returns early before the owned and unowned tests below matter.
        if (nSurplusSlotCount > 0)
        {
            return true;
        }

        // With use-owned on, the owned pool is chosen when any owned piece of the resource or any
        // OwnGold exists.
        if (m_bUseOwned)
        {
            if (CatchOwnedResourceCount(nRestoreItemId) > 0 || Config.instance.SelectedPlayCharacter.OwnGold > 0)
            {
                bSelectedOwned = true;
            }
            else
            {
                bSelectedOwned = false;
            }
        }
        else
        {
            // With use-owned off, the owned pool is still chosen when unowned pieces or unowned
            // gold fall short of the requirement.
            if (CatchUnownedResourceCount(nRestoreItemId) < nRestoreRequireCount ||
                Config.instance.SelectedPlayCharacter.Gold < m_nRequireWealth)
            {
                bSelectedOwned = true;
            }
            else
            {
                bSelectedOwned = false;
            }
        }

        if (bSelectedOwned) // 보유 or 미보유 아이템 부족
        {
            // Returns whether the owned count of the selected item is not an exact multiple of 99:
            // 150 gives true, while 0 or 198 give false.
            if (CatchOwnedResourceCount(m_selectedItem.ItemId) % 99 != 0) // 보유 아이템 잔량 있는가
            {
                return true;
            }
            else // 보유 아이템 잔량 없음
            {
                return false;
            }
        }
        else // 보유 or 미보유 아이템 충분
        {
            // The unowned side uses the same multiple-of-99 test on the unowned count of the
            // selected item.
            if (CatchUnownedResourceCount(m_selectedItem.ItemId) % 99 != 0) // 미보유 아이템 잔량 있는가
            {
                return true;
            }
            else // 미보유 아이템 잔량 없음
            {
                return false;
            }
        }
    }

    private bool GetIsBlessed(HeroGear heroGear)
    {
        // A gear counts as blessed when its five bless values add up to more than 0.
        if (heroGear.BlessAgility + heroGear.BlessIntelligence +
            heroGear.BlessStrength + heroGear.BlessStamina + heroGear.BlessCritical > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ChangeTextColorTroughCompare()
    /// </summary>
    /// <param name="origin"></param>
    /// <param name="target"></param>
    /// <param name="text"></param>
    private void ChangeTextColorTroughCompare(long origin, long target, Text text)
    {
        // Red when the held amount is below the target, white otherwise, including when they are
        // equal.
        if (origin < target)
        {
            text.color = GetColor32(8);
        }
        else
        {
            text.color = GetColor32(1);
        }
    }

    // Assemble General Function
    /// <summary>
    /// AssembleGearSlot()
    /// </summary>
    /// <param name="trnf"></param>
    /// <param name="gear"></param>
    private void AssembleGearSlot(Transform trnf, HeroGear gear)
    {
        // Gear image
        trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId);
        // Fills a gear slot: art by GearId, frame by padded grade, enchant text shown only above
        // 0, bless effect and ownership lock.
        trnf.Find("ImageItem").gameObject.SetActive(true);

        // Gear grade
        trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + gear.Grade.ToString("D2"));

        // Gear enchant level
        trnf.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], gear.EnchantLevel);
        if (gear.EnchantLevel > 0)
        {
            trnf.Find("TextValue").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("TextValue").gameObject.SetActive(false);
        }

        // Gear blessing effect
        if (GetIsBlessed(gear))
        {
            trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + gear.Grade.ToString("D2"));
            trnf.Find("ImageEffect").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("ImageEffect").gameObject.SetActive(false);
        }

        // Gear due of ownership effect
        if (gear.Owned)
        {
            // Owned gear shows the lock icon.
            trnf.Find("ImageLock").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("ImageLock").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// AssembleElementGearSlot()
    /// </summary>
    /// <param name="trnf"></param>
    /// <param name="gear"></param>
    private void AssembleElementGearSlot(Transform trnf, HeroGear gear)
    {
        // Gear image
        trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId);
        // Variant that shows the elemental level with its element icon in place of the enchant
        // level, and hides it when ElementalId is 0.
        trnf.Find("ImageItem").gameObject.SetActive(true);

        // Gear grade
        trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + gear.Grade.ToString("D2"));

        // Gear enchant level
        trnf.Find("TextValue").GetComponent<Text>().text = gear.ElementalLevel.ToString();
        if (gear.ElementalId != 0)
        {
            trnf.Find("TextValue/ImageElement").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + gear.ElementalId);
            trnf.Find("TextValue").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("TextValue").gameObject.SetActive(false);
        }

        // Gear blessing effect
        if (GetIsBlessed(gear))
        {
            trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + gear.Grade.ToString("D2"));
            trnf.Find("ImageEffect").gameObject.SetActive(true);
        }

        // Gear due of ownership effect
        if (gear.Owned)
        {
            trnf.Find("ImageLock").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("ImageLock").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// AssembleGearTab()
    /// </summary>
    /// <param name="trnf"></param>
    /// <param name="gear"></param>
    private void AssembleGearTab(Transform trnf, HeroGear gear)
    {
        // Gear name
        trnf.Find("TextName").GetComponent<Text>().text = gear.ItemName;

        // Gear elemental
        if (gear.GearType / 100 == 1)
        {
            // Elemental info is only shown for weapons (GearType / 100 == 1) with ElementalLevel
            // above 0; everything else shows the no-element text.
            if (gear.ElementalLevel > 0)
            {
                trnf.Find("TextNoElement").gameObject.SetActive(false);
                trnf.Find("ImageElement").gameObject.SetActive(true);
                trnf.Find("TextElement").gameObject.SetActive(true);
                trnf.Find("ImageElement").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + gear.ElementalId);
                trnf.Find("TextElement").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_041"], gear.ElementalName, gear.ElementalLevel);
            }
            else
            {
                trnf.Find("TextNoElement").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_177"];
                trnf.Find("TextNoElement").gameObject.SetActive(true);
                trnf.Find("ImageElement").gameObject.SetActive(false);
                trnf.Find("TextElement").gameObject.SetActive(false);
            }
        }
        else
        {
            trnf.Find("TextNoElement").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_177"];
            trnf.Find("TextNoElement").gameObject.SetActive(true);
            trnf.Find("ImageElement").gameObject.SetActive(false);
            trnf.Find("TextElement").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// AssembleItemSlot()
    /// </summary>
    /// <param name="trnf"></param>
    /// <param name="item"></param>
    private void AssembleItemSlot(Transform trnf, HeroItem item)
    {
        // Item image
        trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + item.ItemId);
        // Item slots show the item art and the lock for Owned items.
        trnf.Find("ImageItem").gameObject.SetActive(true);

        // Gear due of ownership effect
        if (item.Owned)
        {
            trnf.Find("ImageLock").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("ImageLock").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// AssembleResourceSlot()
    /// </summary>
    /// <param name="trnf"></param>
    /// <param name="nResourceCount"></param>
    /// <param name="nRequireCount"></param>
    private void AssembleResourceSlot(Transform trnf, int nResourceCount, int nRequireCount, string sName, int nItemId)
    {
        // Fills a resource slot: art by item id, frame by that item's grade, name, held and
        // required counts, and a click that opens the item popup.
        trnf.Find("ImageItem").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + nItemId);
        trnf.Find("ImageFrame").GetComponent<Image>().sprite =
                        Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" +
                        Config.instance.ItemList.Find(a => a.ItemId == nItemId).Grade.ToString("D2"));
        trnf.Find("TextName").GetComponent<Text>().text = sName;

        // Count text turns red when held is below required, so 4 of 5 is red and 5 of 5 is white.
        if (nResourceCount < nRequireCount)
        {
            trnf.Find("TextCount").GetComponent<Text>().color = GetColor32(8);
        }
        else
        {
            trnf.Find("TextCount").GetComponent<Text>().color = GetColor32(1);
        }

        trnf.Find("TextCount").GetComponent<Text>().text =
            string.Format(Config.instance.Dic["A05_TXT_101"], nResourceCount, nRequireCount);

        // 아이템 팝업
        trnf.GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OpenItemPopup(Config.instance.ItemList.Find(item => item.ItemId == nItemId));
        });

        // The slot is activated here, so a slot hidden by an earlier recipe comes back when used.
        trnf.gameObject.SetActive(true);
    }

    /// <summary>
    /// DisassembleItemSlot()
    /// </summary>
    /// <param name="trnf"></param>
    private void DisassembleItemSlot(Transform trnf)
    {
        // Turn off item image
        trnf.Find("ImageItem").gameObject.SetActive(false);
        // Reset grade image
        trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
        // Reset enchant level
        trnf.Find("TextValue").gameObject.SetActive(false);
        // Reset effect
        trnf.Find("ImageEffect").gameObject.SetActive(false);
        // Reset ownership effect
        trnf.Find("ImageLock").gameObject.SetActive(false);
    }

    // Assemble Inner Function
    /// <summary>
    /// CoverColorToString()
    /// </summary>
    /// <returns></returns>
    private string CoverColorToString(int nColorType, string sContents)
    {
        // Wraps text in a rich text colour tag: 1 white, 4 brown, 6 green, 8 red.
        string sColorInputString = string.Empty;

        switch (nColorType)
        {
            case 1: // 무채색
                sColorInputString = "<color=#FFFFFFFF>" + sContents + "</color>";  
                break;
            case 4: // 갈색
                sColorInputString = "<color=#DBA771FF>" + sContents + "</color>";
                break;
            case 6: // 녹색
                sColorInputString = "<color=#74E521FF>" + sContents + "</color>";
                break;
            case 8: // 적색
                sColorInputString = "<color=#FF0000FF>" + sContents + "</color>";
                break;
        }

        // Any other colour code returns an empty string, which blanks the label it is assigned to.
        return sColorInputString;
    }

    private string GetHexColor(int nColorType)
    {
        // Hex colour for the text templates: 4, 6 and 8 only; any other code returns an empty
        // string.
        string sColorInputString = string.Empty;

        switch (nColorType)
        {
            case 4: // 갈색
                sColorInputString = "DBA771FF";
                break;
            case 6: // 녹색
                sColorInputString = "74E521FF";
                break;
            case 8: // 적색
                sColorInputString = "FF0000FF";
                break;
        }

        return sColorInputString;
    }

  
    /// <summary>
    /// GetColor32()
    /// </summary>
    /// <param name="nColorType"></param>
    /// <returns></returns>
    private Color32 GetColor32(int nColorType)
    {
        // White is the default for any colour code not listed.
        Color32 color = new Color32(255, 255, 255, 255);

        // 더 확보할 색 리스트는 계속 여기다가 할당해주면 됨
        switch (nColorType)
        {
            case 1:
                color = new Color32(255, 255, 255, 255);
                break;
            case 4:
                color = new Color32(219, 167, 113, 255);
                break;
            case 5:
                color = new Color32(255, 213, 44, 255);
                break;
            case 6:
                color = new Color32(116, 229, 33, 255);
                break;
            case 7:
                color = new Color32(252, 41, 255, 255);
                break;
            case 8:
                color = new Color32(255, 0, 0, 255);
                break;
            case 9:
                color = new Color32(16, 213, 255, 255);
                break;
            case 10:
                color = new Color32(255, 114, 0, 255);
                break;
            case 17: // 분홍
                color = new Color32(255, 100, 184, 255);
                break;
        }

        return color;
    }

    /// <summary>
    /// InsertSoundEvent()
    /// </summary>
    /// <param name="trnf"></param>
    /// <param name="nType"></param>
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        // Builds one PointerClick entry: type 1 plays the button sound and type 2 the toggle
        // sound, while other types add an entry with no callback.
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

        // Clearing first replaces every trigger on the object, so repeated setup leaves one sound
        // per click; the object must carry an EventTrigger.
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

    public void ShortCutMountRune(string sAccountHeroGearId)
    {
        // Looks up where the gear lives and makes it the selection, then switches to the mount
        // display in direct mode so it stays selected.
        int index = CheckContain(sAccountHeroGearId, true);
        m_bIsDirect = true;

        // When the mount display is already open, the list is either rebuilt in place or switched
        // to the list that holds the gear.
        if (m_nDisplayIndex == 1)
        {
            if (m_nInventoryIndex == index)
            {
                OnChangeLeftToggleValue(m_nInventoryIndex);
            }
            else
            {
                m_nInventoryIndex = index;
                m_trnfRightDisplay.Find("Toggles1/Toggle" + index).GetComponent<Toggle>().isOn = true;
            }
        }
        else
        {
            // From another display, the list index is preset and the mount toggle is switched on,
            // so OnChangeLeftToggleValue keeps this index because direct mode is set.
            m_nInventoryIndex = index;
            transform.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = true;
        }
    }

    public void ShortCutMountRune(bool isDirect)
    {
        // Direct mode keeps m_selectedGear through the display switch that setting the mount
        // toggle triggers.
        this.m_bIsDirect = isDirect;
        transform.Find("Toggles/Toggle1").GetComponent<Toggle>().isOn = true;
    }

    public void ShortCutMarble()
    {
        // Setting isOn fires the marble display only when the toggle was off.
        transform.Find("Toggles/Toggle3").GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// ManageEventSending()
    /// </summary>
    private void ManageEventSending()
    {
        // Shortages win over alerts: the first short resource in the order resource 1, resource 2,
        // gold opens its acquisition route and nothing is sent.
        if (m_bShortageResource1 || m_bShortageResource2 || m_bShortageWealth)
        {
            if (m_bShortageResource1)
            {
                CallGetWay(m_nResourceId1);
            }
            else if (m_bShortageResource2)
            {
                CallGetWay(m_nResourceId2);
            }
            else if (m_bShortageWealth)
            {
                // A gold shortage on the remove display routes to id 1 instead of gold.
                if (m_nDisplayIndex == 2)
                {
                    CallGetWay(1);
                }
                else
                {
                    CallGetWay(0);
                }
            }

            return;
        }

        // 선택 장비가 인벤토리에 없을 때만 유니크한 연산 수행
        if (m_nAlertCodeList.Count > 0)
        {
            // Shows the first pending alert and stops; OnApplyAlert removes it and calls back in
            // here.
            if (m_nAlertCodeList[0] == 1)
            {
                OpenAlert(1);
                return;
            }
            else if (m_nAlertCodeList[0] == 2)
            {
                OpenAlert(2);
                return;
            }
            else if (m_nAlertCodeList[0] == 3)
            {
                OpenAlert(3);
                return;
            }
        }
        else
        {
            m_nAlertCode = 0;
        }

        // On the gear displays, if the gear now lives in the other list, that list's toggle is
        // switched on before sending.
        if (m_nDisplayIndex != 0 && m_nDisplayIndex != 3 &&
            m_nInventoryIndex != CheckContain(m_selectedGear.AccountHeroGearId, false))
        {
            m_trnfRightDisplay.Find("Toggles" + m_nDisplayIndex + "/Toggle" + CheckContain(m_selectedGear.AccountHeroGearId, false)).GetComponent<Toggle>().isOn = true;
        }
        
        // Dispatches by display; on display 0 row 4 is the orichalcum recipe and every other row a
        // jewel.
        switch (this.m_nDisplayIndex)
        {
            case 0: // Create Jewel or Orichalcum
                if (m_nSelectedItemIndex == 4)
                {
                    SendCreateShiningOrichalcum();
                }
                else
                {
                    SendCreateJewel();
                }
                break;
            case 1: // Mount Rune
                SendMountRune();
                break;
            case 2: // Remove Rune
                SendRemoveRune();
                break;
            case 3: // Create Marble
                SendCreateMarble();
                break;
        }
    }

    /// <summary>
    /// SendCreateJewel()
    /// </summary>
    private void SendCreateJewel()
    {
        // Sends only while no alert code is set, and only when CheckSurplusSlot reports room for
        // the result.
        if (m_nAlertCode == 0)
        {
            if (CheckSurplusSlot(1))
            {
                SendCreateJewelEvent(m_selectedItem.ItemId, m_bUseOwned);
            }
            else
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_193"], 0, ToastPosition.Center);
            }
        }
        else
        {
            Debug.Log("Create Jewel Error");
        }
    }

    /// <summary>
    /// SendCreateOrichalcum()
    /// </summary>
    private void SendCreateShiningOrichalcum()
    {
        if (m_nAlertCode == 0)
        {
            // Passes when either of the two recipe resources reports room.
            if (CheckSurplusSlot(1) || CheckSurplusSlot(2))
            {
                SendCreateShiningOrichalcumEvent(m_bUseOwned);
            }
            else
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_193"], 0, ToastPosition.Center);
            }
        }
        else
        {
            Debug.Log("Create Shining Orichalcum Error");
        }
    }

    /// <summary>
    /// SendMountRune()
    /// </summary>
    private void SendMountRune()
    {
    }

    /// <summary>
    /// SendRemoveRune()
    /// </summary>
    private void SendRemoveRune()
    {
    }

    /// <summary>
    /// SendCreateMarble()
    /// </summary>
    private void SendCreateMarble()
    {
        if (m_nAlertCode == 0)
        {
            // Uses resource 1 for the room check, like the jewel path.
            if (CheckSurplusSlot(1))
            {
                SendCreateMarbleEvent(m_bUseOwned);
            }
            else
            {
                ToastingEvent(Config.instance.Dic["A05_TXT_193"], 0, ToastPosition.Center);
            }
        }
        else
        {
            Debug.Log("Create Marble Error");
        }
    }

    /// <summary>
    /// UpdateCreateJewel()
    /// </summary>
    public void UpdateCreateJewel()
    {
        // Re-runs the current row's fill, so counts and colours reflect the inventory after
        // creation.
        ActivateTabEvent();
    }

    /// <summary>
    /// UpdateCreateOrichalcum()
    /// </summary>
    public void UpdateCreateShiningOrichalcum()
    {
        ActivateTabEvent();
    }

    /// <summary>
    /// UpdateMountRune()
    /// </summary>
    /// <param name="nSocketNo"></param>
    public void UpdateMountRune(int nSocketNo, bool bOwned)
    {
        // Records the new rune locally in the given socket with the composed rune id, then takes
        // the owned flag from the host.
        HeroGearSocket socket = new HeroGearSocket(nSocketNo, m_nSelectedRuneId);
        m_selectedGear.HeroGearSocketList.Add(socket);
        m_selectedGear.Owned = bOwned;

        // A battle point change is toasted only for equipped gear and only when it is not 0;
        // "#,##0" shows -1500 as -1,500.
        if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.HeroGear.AccountHeroGearId ==
            m_selectedGear.AccountHeroGearId) != null && m_selectedGear.BattlePoint - m_nCurBattlePoint != 0)
        {
            ToastingEvent((m_selectedGear.BattlePoint - m_nCurBattlePoint).ToString("#,##0"),2, ToastPosition.Bottom);
        }

        // The host recomputes battle power before the gear rows are refreshed.
        UpdateBattlePowerEvent();

        // Rows are rebuilt from the character data so the changed socket counts reach the list.
        RefreshGear();

        // If empty sockets remain, direct mode keeps this gear selected after the rebuild;
        // otherwise the selection is cleared.
        if (m_selectedGear.HeroGearSocketList.Count < m_selectedGear.SocketCount)
        {
            this.m_bIsDirect = true;
        }
        else
        {
            m_bIsDirect = false;
            m_selectedGear = null;
            this.m_nSelectedItemIndex = -1;
        }

        // Rebuilds the current display, which reapplies InitDisplay, the list and FilterGear.
        OnChangeLeftToggleValue(m_nDisplayIndex);
    }

    /// <summary>
    /// UpdateRemover()
    /// </summary>
    public void UpdateRemoveRune(bool bOwned)
    {
        // The socket to clear is the one chosen on the remove display; its entry is removed from
        // the local list.
        HeroGearSocket socket = m_selectedGear.HeroGearSocketList.Find(
            item => item.SocketNo == this.m_nSelectedSocketNo);
        m_selectedGear.Owned = bOwned;
        m_selectedGear.HeroGearSocketList.Remove(socket);

        // Same equipped-only toast rule as mounting, with toast style 3.
        if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.HeroGear.AccountHeroGearId ==
            m_selectedGear.AccountHeroGearId) != null && m_selectedGear.BattlePoint - m_nCurBattlePoint != 0)
        {
            ToastingEvent((m_selectedGear.BattlePoint - m_nCurBattlePoint).ToString("#,##0"), 3, ToastPosition.Bottom);
        }

        UpdateBattlePowerEvent();

        RefreshGear();

        // The gear stays selected while it still holds a rune, so more can be removed in a row.
        if (m_selectedGear.HeroGearSocketList.Count > 0)
        {
            m_bIsDirect = true;
        }
        else
        {
            m_bIsDirect = false;
            m_selectedGear = null;
            m_nSelectedItemIndex = -1;
        }
        
        // The display is rebuilt so the socket toggles reflect the removal.
        OnChangeLeftToggleValue(m_nDisplayIndex);
    }

    /// <summary>
    /// UpdateCreateMarble()
    /// </summary>
    public void UpdateCreateMarble()
    {
        // Refreshes the marble display from the current inventory after creation.
        ActivateTabEvent();
    }
}
