/*
 * Drives a three-tab equipment reinforce popup: each left-hand tab creates its display prefab the
 * first time it is opened, resets it, and refreshes the inventory list. Awake starts loading the
 * display prefabs in the background, and ChangeDisplay loads any prefab still missing when a tab
 * is opened before that finishes. EntryAction has to run before any tab is used, because it
 * resolves the transforms, labels and listeners the tab handlers depend on. It ends by switching
 * on the first tab, which sets off OnChangeLeftToggleValue, then ChangeDisplay and InitDisplay.
 * User requests and feedback go out through the public events, so the host must subscribe to them
 * before the popup is opened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

using UnityEngine.Events;

public partial class PopupReinforceControl : MonoBehaviour {

    /// <summary>
    /// UI 전송 요청 인터페이스
    /// </summary>
    /// <param name="uiai"></param>
    public event SendEnchantGearDelegate SendEnchantGearEvent;

    public event SendEnchantRuneDelegate SendEnchantRuneEvent;

    public event SendEnchantGearElementalDelegate SendEnchantGearElementalEvent;

    public event CreateInfoPopupDelegate CreateInfoPopupEvent;

    public event CreateAlertPopupDelegate CreateAlertPopupEvent;

    public event CreateSelectElementPopupDelegate CreateSelectElementPopupEvent;

    public event OpenGetWayDelegate OpenGetWayEvent;

    public event ToastingDelegate ToastingEvent;

    public event PlaySoundDelegate PlaySound;

    public event UpdateBattlePowerDelegate UpdateBattlePowerEvent;

    public event ShortCutRefineryDelegate ShortCutRefineryEvent;

    public event ShortCutRefineryDetailDelegate ShortCutRefineryDetailEvent;

    public event IsMenuActivate IsMenuActivateEvent;

    public event SetPopupPageDelegate SetPopupPageEvent;

    //확률+ 스코롤
    private const int k_nProtectionScrollId = 15001;
    /// <summary>
    /// Sizes both display arrays and matches the three left tabs, Toggle0 to Toggle2, so a display
    /// index must stay in the range 0 to 2.
    /// </summary>
    private const int k_nDisplayCount = 3;

    //아이템 선택 창
    private Transform m_trnfRefinery;

    //선택된 장비
    private HeroGear m_selectedGear;

    //속성+ 용
    private HeroGear m_AttrInGear;

    //미리보기 item
    private HeroGear m_previewGear;

    //list 에서 선택된 장비
    private int m_nSelectedItemIndex;

    //선택된 장비 속성 상태
    private int m_nAssistantItemId;
    /// <summary>
    /// Wealth amounts for the current reinforce; InitDisplay sets all three back to 0 whenever a
    /// tab is opened.
    /// </summary>
    private long m_nRequireWealth;
    private long m_nOwnWealth;
    private long m_nUnownWealth;
    private int m_nSuccessProbablity;
    private EnchantResource m_requireProtectionScroll;

    //강화 상태 index
    private int m_nGoalElement;
    private int m_nCurBattlePoint;
    /// <summary>
    /// Index into runeMaxValue and runeStatValue that the rune apply button checks, so it must stay
    /// in the range 0 to 4.
    /// </summary>
    private int runeSelecNum = 0;
    private int m_selectedRune = -1;
    private List<EnchantResource> m_enchantResourceList = new List<EnchantResource>();

    //아이템 선택 원형
    private RectTransform m_trnfSelectMark;
    private GameObject m_objRefineryItem;

    //화살표 표시
    private Transform m_trnfRightDisplay;

    //좌측 content
    private Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];
    private GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];

    //중앙 현재 장비
    private RectTransform m_trnfNowBoard;
    /// <summary>
    /// Index of the tab currently shown. It is -1 until a tab is first opened, and ChangeDisplay
    /// reads this field rather than its own parameter.
    /// </summary>
    private int m_nDisplayIndex = -1;
    /// <summary>
    /// Position in the inventory list to select. It is reset to 0 on entry and on every tab change
    /// unless m_bIsDirect is set.
    /// </summary>
    private int m_nInventoryIndex;

    //단축키
    private bool m_bIsDirect;
    /// <summary>
    /// When true, InitDisplay and OnChangeLeftToggleValue keep the current gear selection,
    /// inventory index and resource toggle states instead of resetting them.
    /// </summary>
    private bool isBool;

    //재료 사용
    private float[] runeMaxValue = new float[5];
    /// <summary>
    /// Paired per rune slot with runeMaxValue. Applying is refused once the stat value reaches the
    /// max; for example, with max 10 and stat 10 the toast is shown and nothing is sent.
    /// </summary>
    private float[] runeStatValue = new float[5];
    /// <summary>
    /// Captured from the current display in InitDisplay, so these refer to whichever display was
    /// opened most recently.
    /// </summary>
    private Toggle m_toggleUseOwned;
    private Toggle m_toggleUseScroll;

    //부족한 재료 표시
    private bool m_bShortageResource1;
    /// <summary>
    /// Flags for which requirements are short, kept separately for the two resources and for
    /// wealth.
    /// </summary>
    private bool m_bShortageResource2;
    private bool m_bShortageWealth;

    //alert 표시
    private int m_nAlertCode;
    private List<int> m_nAlertCodeList = new List<int>();

    /// <summary>
    /// Loaded once per EntryAction from the equipments bundle; kept as a Transform of the loaded
    /// asset rather than an instance in the scene.
    /// </summary>
    private Transform m_trnfTextOpt;

    /// <summary>
    /// Gear lists kept separately for the inventory, for equipped gear and for the list currently
    /// on screen.
    /// </summary>
    private List<HeroGear> m_invenGearList = new List<HeroGear>();
    private List<HeroGear> m_equippedGearList = new List<HeroGear>();
    private List<HeroGear> m_nowGearList = new List<HeroGear>();

    private List<GameObject> t = new List<GameObject>();

    GearRuneEnchantSetting testrune;

    /// <summary>
    /// Only starts the background prefab load. The UI is not set up here but in EntryAction.
    /// </summary>
    void Awake() {
        StartCoroutine(LoadResource());
    }

    /// <summary>
    /// Must run before InitDisplay, which hides m_trnfSelectMark. m_trnfRefinery is this object's
    /// grandparent, so the popup relies on sitting two levels below that container.
    /// </summary>
    private void InitTransform() {
        m_trnfRefinery = this.transform.parent.parent;
        m_trnfRightDisplay = transform.Find("RightDisplay");
        m_trnfSelectMark = m_trnfRightDisplay.Find("ImageSelect").GetComponent<RectTransform>();
        m_trnfTextOpt = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;
    }

    /// <summary>
    /// Fills the three tab labels from the localisation dictionary; a key missing from
    /// Config.instance.Dic would throw here.
    /// </summary>
    private void InitString() {
        Transform trnfToggles = transform.Find("Toggles");
        trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_005"];
        trnfToggles.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_006"];
        trnfToggles.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_072"];
    }

    /// <summary>
    /// Adds one listener per tab. Tabs 1 and 2 ask IsMenuActivateEvent, with 30 and 50
    /// respectively, whether they may open. If refused, the tab shows a toast, restores its
    /// unselected label style and turns the previously shown tab back on, so the display never
    /// changes to a locked tab.
    /// </summary>
    private void InitToggle() {
        Transform trnfToggles = transform.Find("Toggles");

        trnfToggles.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            if (value)
                OnChangeLeftToggleValue(0);
            else
                OffChangeLeftToggleValue(0);
        });

        trnfToggles.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                if (true == IsMenuActivateEvent(30))
                    OnChangeLeftToggleValue(1);
                else
                {
                    ToastingEvent(Config.instance.Dic["A03_TXT_280"], 1, ToastPosition.Center);
                    OffChangeLeftToggleValue(1);
                    // Turning the previous tab back on brings its own listener into play, which
                    // reruns OnChangeLeftToggleValue for that index.
                    trnfToggles.Find("Toggle" + m_nDisplayIndex).GetComponent<Toggle>().isOn = true;
                }
            }
            else
                OffChangeLeftToggleValue(1);
        });

        trnfToggles.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                if (true == IsMenuActivateEvent(50))
                    OnChangeLeftToggleValue(2);
                else
                {
                    ToastingEvent(Config.instance.Dic["A03_TXT_280"], 1, ToastPosition.Center);
                    OffChangeLeftToggleValue(2);
                    trnfToggles.Find("Toggle" + m_nDisplayIndex).GetComponent<Toggle>().isOn = true;
                }
            }
            else
                OffChangeLeftToggleValue(2);
        });

        InsertSoundEvent(trnfToggles.Find("Toggle0"), PopupSoundKind.TAB_TOUCH);
        InsertSoundEvent(trnfToggles.Find("Toggle1"), PopupSoundKind.TAB_TOUCH);
        InsertSoundEvent(trnfToggles.Find("Toggle2"), PopupSoundKind.TAB_TOUCH);
    }

    /// <summary>
    /// Sets the shortcut button captions and binds each button to ShortCutRefineryEvent with a
    /// fixed argument. Button0 is always visible, while Button1 and Button2 are shown only when
    /// IsMenuActivateEvent returns true for 18 and 19.
    /// </summary>
    private void InitButton() {
        Transform trnfToggles = transform.Find("Toggles");

        trnfToggles.Find("Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_020"];
        trnfToggles.Find("Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_026"];
        trnfToggles.Find("Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_068"];

        trnfToggles.Find("Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            ShortCutRefineryEvent(21);
        });
        trnfToggles.Find("Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
            ShortCutRefineryEvent(31);
        });
        trnfToggles.Find("Button2").GetComponent<Button>().onClick.AddListener(() =>
        {
            ShortCutRefineryEvent(44);
        });

        trnfToggles.Find("Button0").gameObject.SetActive(true);
        if (true == IsMenuActivateEvent(18)) trnfToggles.Find("Button1").gameObject.SetActive(true); else trnfToggles.Find("Button1").gameObject.SetActive(false);
        if (true == IsMenuActivateEvent(19)) trnfToggles.Find("Button2").gameObject.SetActive(true); else trnfToggles.Find("Button2").gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits one frame, then loads each display prefab on a separate frame to spread the bundle
    /// loads out. The item prefab is loaded last.
    /// </summary>
    private IEnumerator LoadResource() {
        yield return null;

        for (int i = 0; i < k_nDisplayCount; ++i) {
            m_objDisplay[i] = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "ReinforceDisplay" + i);

            yield return null;
        }

        m_objRefineryItem = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "RefineryItem");
    }

    //룬 보석세공 창 접속
    public void EntryAction(bool bEnchantable = false) {
        // The Init calls come first because the tab switch below uses the transforms, strings and
        // listeners they set up, and FindGear runs before the first tab resets the inventory
        // index.
        InitTransform();
        InitString();
        InitToggle();
        InitButton();
        FindGear();

        //아이템 번호 초기화
        m_nInventoryIndex = 0;

        //ToggleLeft
        transform.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;

        //좌측 메뉴바 ! 표시
        transform.Find("Toggles/Toggle0/ContentsNoticeMark").gameObject.SetActive(bEnchantable);
    }

    //display 연결 TOGGLE_LEFT_0_베이스, 1_지수, 2_룬
    private void OnChangeLeftToggleValue(int nDisplayIndex, bool isBool = false) {
        // Called when a tab turns on. Its label is restyled, the index is stored before
        // ChangeDisplay reads it, and the display is created or shown before InitDisplay resets
        // it. ActivateInventory runs last, after the inventory index has been decided.
        Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();

        ChangeToggleLabel(toggle);

        //nDisplayIndex는 좌측 세가지 메뉴 번호
        m_nDisplayIndex = nDisplayIndex;
        ChangeDisplay(m_nDisplayIndex);
        InitDisplay(m_trnfDisplay[m_nDisplayIndex]);

        //메뉴를 직접 선택했을 시 리스트에서 첫 장비선택 초기화
        if (m_bIsDirect == false)
            m_nInventoryIndex = 0;

        ActivateInventory();
    }

    /// <summary>
    /// Only restyles the label of a tab that turned off; the display itself is hidden by the next
    /// ChangeDisplay.
    /// </summary>
    private void OffChangeLeftToggleValue(int nDisplayIndex) {
        Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();

        ChangeToggleLabel(toggle);
    }

    /// <summary>
    /// Selected tabs use a 33 point font, dark colour and outline; unselected tabs use 30 point, a
    /// lighter colour and no outline. resizeTextMaxSize is set together with fontSize so best-fit
    /// text cannot go past either size.
    /// </summary>
    private void ChangeToggleLabel(Toggle toggle) {
        Text text = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn) {
            text.fontSize = 33;
            text.resizeTextMaxSize = 33;
            text.color = new Color32(109, 60, 30, 255);
            text.GetComponent<Outline>().enabled = true;
        }
        else {
            text.fontSize = 30;
            text.resizeTextMaxSize = 30;
            text.color = new Color32(219, 167, 113, 255);
            text.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// Hides every display created so far, then either shows the cached one or creates it. Setup
    /// for a display runs only when it is first created, so its listeners are bound once per
    /// instance. SetPopupPageEvent is raised on every switch, with a value that depends on the
    /// index.
    /// </summary>
    private void ChangeDisplay(int nDisplayIndex) {
        for (int i = 0; i < m_trnfDisplay.Length; ++i) {
            if (m_trnfDisplay[i] != null)
                m_trnfDisplay[i].gameObject.SetActive(false);
        }

        // Lazy creation also covers a tab opened before LoadResource has reached that prefab, by
        // loading it here synchronously.
        if (m_trnfDisplay[m_nDisplayIndex] == null) {
            if (m_objDisplay[m_nDisplayIndex] == null)
                m_objDisplay[m_nDisplayIndex] = Config.instance.LoadBundleAsset<GameObject>("gui_refinery", "ReinforceDisplay" + m_nDisplayIndex);

            m_trnfDisplay[m_nDisplayIndex] = Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
            // InitEnchantGearRune and InitDisplay look up the display by this name, for example
            // "LeftDisplay/Display2", so it must stay in step with those paths.
            m_trnfDisplay[m_nDisplayIndex].name = "Display" + m_nDisplayIndex;

            m_trnfDisplay[m_nDisplayIndex].SetParent(transform.Find("LeftDisplay"));
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-450f, -21f, 0f);
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;

            switch (m_nDisplayIndex) {
            case 0:
            InitEnchantGear();
            break;
            case 1:
            InitEnchantGearElemental();
            break;
            case 2:
            InitEnchantGearRune();
            break;
            }
        }
        else {
            m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
        }

        switch (m_nDisplayIndex) {
        case 0:
        SetPopupPageEvent(1911);
        break;
        case 1:
        SetPopupPageEvent(1912);
        break;
        case 2:
        SetPopupPageEvent(1913);
        break;
        }
    }

    //강화구간---------------------------------------------------------

    private void InitEnchantGearRune() {
        // Runs once, when display 2 is first created. It sets its texts, hides the five rune
        // socket images and binds its buttons and the right-hand inventory toggles.
        // RemoveAllListeners before each AddListener means a repeat call replaces the handlers
        // instead of stacking them.
        Transform trnfDisplay = transform.Find("LeftDisplay/Display2");

        trnfDisplay.Find("SlotTopCenter/ImageTextFrame/Text").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_001"];

        trnfDisplay.Find("ImageMidBg/Resource/Toggles/ToggleLeft/Label").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_178"];
        trnfDisplay.Find("ImageBotLeftBg/TextGold").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_004"];

        trnfDisplay.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_072"];

        trnfDisplay.Find("ImageMidBg/TextDescription").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_224"];

		trnfDisplay.Find("ImageMidBg/TextDescription").gameObject.SetActive(true);
        trnfDisplay.Find("SlotTopCenter/ImageArrow").gameObject.SetActive(true);

        for(int i=0; i<5; ++i)
            trnfDisplay.Find("SlotTopCenter/RuneSockets/RuneSockets" + i + "/Image").gameObject.SetActive(false);

        Transform trnfToggles2 = transform.Find("RightDisplay");
        trnfToggles2.Find("Toggles2/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_009"];
        trnfToggles2.Find("Toggles2/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A05_BTN_010"];

        trnfDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.RemoveAllListeners();
        // Tapping the top slot opens a popup for the selected gear, using it as the preview;
        // nothing happens if no gear is selected.
        trnfDisplay.Find("SlotTopCenter").GetComponent<Button>().onClick.AddListener(() => {
            if (m_selectedGear != null) {
                m_previewGear = m_selectedGear;
                OpenGearPopup(m_previewGear, true);
            }
        });

        trnfDisplay.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        // Apply is refused with a toast when no gear is selected or when the chosen rune slot is
        // already at its max. Otherwise the alert list is cleared before SetAlertCode refills it,
        // and ManageEventSending sees only this attempt's codes.
        trnfDisplay.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() => {
            if (m_selectedGear == null) {
                ToastingEvent(Config.instance.Dic["A05_TXT_176"], 0, ToastPosition.Center);
                return;
            }
            else if (runeMaxValue[runeSelecNum] <= runeStatValue[runeSelecNum]) {
                ToastingEvent(Config.instance.Dic["A05_TXT_222"], 0, ToastPosition.Center);
                return;
            }

            m_nAlertCodeList.Clear();
            SetAlertCode();
            ManageEventSending();
        });

        trnfToggles2.Find("Toggles2/Toggle0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        // The two inventory toggles on the right display are bound here, switching the list
        // through OnChangeInventoryToggleValue.
        trnfToggles2.Find("Toggles2/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            if (value)
                OnChangeInventoryToggleValue(0);
            else
                OffChangeInventoryToggleValue(0);
        });

        trnfToggles2.Find("Toggles2/Toggle1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trnfToggles2.Find("Toggles2/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            if (value)
                OnChangeInventoryToggleValue(1);
            else
                OffChangeInventoryToggleValue(1);
        });

        InsertSoundEvent(trnfToggles2.Find("Toggles0/Toggle0"), PopupSoundKind.TAB_TOUCH);
        InsertSoundEvent(trnfToggles2.Find("Toggles0/Toggle1"), PopupSoundKind.TAB_TOUCH);
        
    }
    //---------------------------------------------------------------강화구간

    private void InitDisplay(Transform trnf) {
        // Resets a display to its empty state each time its tab is opened. Wealth goes to 0, the
        // goal element to 1, the slots show the grd_01 empty frame, and the resource and socket
        // panels are hidden. Selection and toggle states are cleared unless m_bIsDirect asks to
        // keep them. Each part is looked up with a null check, so the one method serves all three
        // display layouts.
        m_nRequireWealth = 0;
        m_nOwnWealth = 0;
        m_nUnownWealth = 0;

        m_nGoalElement = 1;

        // The rune display also clears its five socket toggles and socket images, so no slot stays
        // selected from an earlier visit.
        if (m_nDisplayIndex == 2) {       //룬에서 슬롯 초기화
            for(int i=0; i<5; ++i) {
                trnf.Find("ImageMidBg/Sockets/Toggles/Toggle" + i).GetComponent<Toggle>().isOn = false;
                trnf.Find("SlotTopCenter/RuneSockets/RuneSockets" + i + "/Image").gameObject.SetActive(false);
            }
        }

        if (m_bIsDirect == false) {
            m_selectedGear = null;
            m_nSelectedItemIndex = -1;
        }

        m_previewGear = null;

        m_trnfSelectMark.gameObject.SetActive(false);

        // Only display 2 has a center slot reset here; the other displays use the left and right
        // slots below.
        if (m_nDisplayIndex == 2 && trnf.Find("SlotTopCenter") != null) {
            Transform trnfItem = trnf.Find("SlotTopCenter");

            trnfItem.Find("TextValue").gameObject.SetActive(false);
            trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfItem.Find("ImageItem").gameObject.SetActive(false);
            trnfItem.Find("ImageEffect").gameObject.SetActive(false);
            trnfItem.Find("RuneSockets").gameObject.SetActive(false);
            trnfItem.Find("ImageLock").gameObject.SetActive(false);
            trnfItem.Find("ImageArrow").gameObject.SetActive(true);
            trnfItem.Find("TextTier").gameObject.SetActive(false);
        }

        if (trnf.Find("SlotTopLeft") != null) {
            Transform trnfItem = trnf.Find("SlotTopLeft");

            trnfItem.Find("TextValue").gameObject.SetActive(false);
            trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfItem.Find("ImageItem").gameObject.SetActive(false);
            trnfItem.Find("ImageEffect").gameObject.SetActive(false);
            trnfItem.Find("ImageArrow").gameObject.SetActive(true);
            trnfItem.Find("ImageLock").gameObject.SetActive(false);
            trnfItem.Find("TextTier").gameObject.SetActive(false);

            if (trnfItem.Find("ButtonDelete") != null)
                trnfItem.Find("ButtonDelete").gameObject.SetActive(false);
        }

        if (trnf.Find("SlotTopRight") != null) {
            Transform trnfItem = trnf.Find("SlotTopRight");

            trnfItem.Find("TextValue").gameObject.SetActive(false);
            trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfItem.Find("ImageItem").gameObject.SetActive(false);
            trnfItem.Find("ImageEffect").gameObject.SetActive(false);
            trnfItem.Find("ImageLock").gameObject.SetActive(false);
            trnfItem.Find("TextTier").gameObject.SetActive(false);

            if (trnfItem.Find("ImageArrow") != null)
                trnfItem.Find("ImageArrow").gameObject.SetActive(false);
            if (trnfItem.Find("ButtonDelete") != null)
                trnfItem.Find("ButtonDelete").gameObject.SetActive(false);
        }

        if (trnf.Find("TextUpBP") != null)
            trnf.Find("TextUpBP").gameObject.SetActive(false);

        if (trnf.Find("ImageIconArrow") != null)
            trnf.Find("ImageIconArrow").gameObject.SetActive(false);

        if (trnf.Find("ImageMidBg") != null) {

            trnf.Find("ImageMidBg/TextDescription").gameObject.SetActive(true);

            if (trnf.Find("ImageMidBg/Resource") != null)
                trnf.Find("ImageMidBg/Resource").gameObject.SetActive(false);

            if (trnf.Find("ImageMidBg/Sockets") != null)
                trnf.Find("ImageMidBg/Sockets").gameObject.SetActive(false);

            if (trnf.Find("ImageMidBg/Resource/Toggles/ToggleLeft") != null) {
                m_toggleUseOwned = trnf.Find("ImageMidBg/Resource/Toggles/ToggleLeft").GetComponent<Toggle>();

                // By default the owned-resources option starts on and the scroll option off; a
                // direct entry keeps what the user had set.
                if (m_bIsDirect == false)
                    m_toggleUseOwned.isOn = true;
            }

            if (trnf.Find("ImageMidBg/Resource/Toggles/ToggleRight") != null) {
                m_toggleUseScroll = trnf.Find("ImageMidBg/Resource/Toggles/ToggleRight").GetComponent<Toggle>();

                if (m_bIsDirect == false)
                    m_toggleUseScroll.isOn = false;
            }

            if (trnf.Find("ImageMidBg/Toggles") != null) {
                // Switches off every toggle in the group before hiding it, so a hidden choice
                // cannot stay selected.
                trnf.Find("ImageMidBg/Toggles").gameObject.GetComponent<ToggleGroup>().SetAllTogglesOff();
                trnf.Find("ImageMidBg/Toggles").gameObject.SetActive(false);
            }
        }

        if (trnf.Find("ImageBotLeftBg") != null) {
            trnf.Find("ImageBotLeftBg/TextValue").GetComponent<Text>().text = "0";
        }

        if (trnf.Find("ImageBotRightBg") != null) {
            trnf.Find("ImageBotRightBg/TextValue").GetComponent<Text>().text = "0";
        }

        if (m_nDisplayIndex == 1) {
            // The gauge on display 1 restarts at zero. The localised format receives 0 and 1 as
            // its two arguments, and the slider is set to 0 to match.
            transform.Find("LeftDisplay/Display1/ElimentEchantValueGage/Text_value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A05_TXT_202"], 0, 1);
            transform.Find("LeftDisplay/Display1/ElimentEchantValueGage").GetComponent<Slider>().value = 0;
        }
    }
}
