/*
 * Runs the player-to-player trade popups: the outgoing and incoming request dialogs with a
 * countdown, the trade window, an item and gear detail popup, and a gold keypad. The trade window
 * shows both sides' offered slots and gold next to the player's own paged inventory. Each panel is
 * found under this object in Awake, or instantiated from the gui_deal bundle the first time a
 * Display method needs it. Button handlers only send requests through GameUI, such as lock,
 * confirm, register, remove and gold. The separate public Update methods change the flags, mirror
 * arrays and visuals, and sound, sorting and slot extension leave through the three events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UI 거래창
/// </summary>
public class PopupDealControl : MonoBehaviour
{
    /// <summary>
    /// Captured once in Awake from Config.instance.SelectedPlayCharacter. Several methods read that
    /// property directly instead, so the two paths show the same character only while the property
    /// keeps referring to this object.
    /// </summary>
    private Character m_character;
    /// <summary>
    /// Null until the first click on an empty slot at or past the slot count.
    /// OnCreateCharacterPopup then builds it, and it is reused after that.
    /// </summary>
    private PopupCharacterPopupControl m_popCharcPopupCtrl = null;
    /// <summary>
    /// Looked up by GameObject name in Awake. Every outgoing trade request goes through it,
    /// including accept, cancel, lock, confirm, confirm cancel, gold, and registering or removing
    /// an item.
    /// </summary>
    private GameUI _gameUI;

    /// <summary>
    /// Signature of the PlaySound event. Every call made from this class passes the key "BTN", and
    /// the character popup's own PlaySound is forwarded through it as well.
    /// </summary>
    public delegate void PlaySoundDelegate(string sSnd);
    /// <summary>
    /// Receives an ArrangeInventoryReason value cast to int; OnArrangeInventory always passes the
    /// Deal reason.
    /// </summary>
    public delegate void ArrangeInventoryDelegate(int nDv);
    /// <summary>
    /// Receives an ExtendInventorySlotReason value cast to int and the slot number chosen in the
    /// extension popup.
    /// </summary>
    public delegate void ExtendInvenSlotsDelegate(int nDv, int nCnt);

    #region 오브젝트
    /// <summary>
    /// Incoming-request dialog. Awake sets it from an existing child if there is one, otherwise it
    /// stays null until OnCreateRequested builds it.
    /// </summary>
    private Transform m_trnfRequested;
    /// <summary>
    /// Outgoing-request dialog. StartTimer prefers this one over the incoming dialog when both
    /// exist.
    /// </summary>
    private Transform m_trnfRequest;
    /// <summary>
    /// Trade window root. CheckFreeExtendSlot, OnDestroy and DisplayDealWindow treat a non-null
    /// value as the window being present.
    /// </summary>
    private Transform m_trnfInven;
    /// <summary>
    /// Detail popup holding the gear, item, quest-item and unidentified-gear sub-panels plus the
    /// options view. It is built lazily by DisplayEquipmentPopup.
    /// </summary>
    private Transform m_trnfEqmtInfo;
    /// <summary>
    /// Gold keypad popup, built by DisplayGoldInput on first use and only hidden afterwards.
    /// </summary>
    private Transform m_trnfGoldInput;
    /// <summary>
    /// Slot prefab cloned for both trade-area slot lists and for every inventory grid slot.
    /// </summary>
    private Transform m_trnfInvenPref;
    /// <summary>
    /// Text row prefab cloned by MakeTextOptRare for each comparison or rare-option line.
    /// </summary>
    private Transform m_trnfOptPref;
    #endregion
    /// <summary>
    /// Page index last reported by the scroll snap. It starts at 0, matching the page that
    /// OnCreateInven builds synchronously.
    /// </summary>
    private int m_nInvntoryPage = 0;
    /// <summary>
    /// One flag per 20-slot grid, Grid0 to Grid4, covering slots 0 to 99. A flag turns true as soon
    /// as building of that page starts, so later requests for the same page do nothing. A page
    /// index of 5 or more would throw IndexOutOfRangeException.
    /// </summary>
    private bool[] m_arrInventoryPage = new bool[5];

    /// <summary>
    /// Countdown in seconds shown on the request dialogs. Awake takes it from TradeRequestDuration,
    /// and afterwards only StartTimer changes it, by one each second.
    /// </summary>
    private int m_nTime;

    /// <summary>
    /// Paging component of the inventory grid. It is assigned only in OnCreateInven; OnDestroy
    /// unsubscribes from it.
    /// </summary>
    ScrollSnap m_InventoryScrollSnap;
    /// <summary>
    /// Slot whose detail popup was opened last. OnPutItemInventory, OnPutItemDealInven, the
    /// steppers and DisplayHeroItem all read it, so ClickInventorySlot must have set it before any
    /// of them runs.
    /// </summary>
    private InventorySlot SelectedInventorySlot;

    /// <summary>
    /// Set by OnTargetLockDeal when the other side locks. OnDeal refuses to send a confirmation
    /// unless this and m_bIsMineLock are both true.
    /// </summary>
    private bool m_bIsTargetLock = false;
    /// <summary>
    /// Set by UpdateLockDeal when the player's own lock is applied.
    /// </summary>
    private bool m_bIsMineLock = false;
    /// <summary>
    /// True between UpdateOnDeal and UpdateOnDealCancel. While it is true, clicking an empty slot
    /// past the slot count does not open the extension popup.
    /// </summary>
    private bool m_bIsConfirm = false;

    /// <summary>
    /// Zero-based mirror of the player's offered trade slots. UpdateDealMyInventorySlot stores the
    /// entry for one-based slot n at index n-1, and a null entry means the slot is empty.
    /// </summary>
    InventorySlot[] m_arrMyInvenSlot; //플레이어 인벤토리들
    /// <summary>
    /// Zero-based mirror of the other side's offered slots. OnDeal counts its non-null entries to
    /// check that the player has room to receive them.
    /// </summary>
    InventorySlot[] m_arrTargetInvenSlot; //타켓 인벤토리들

    /// <summary>
    /// Quantity sent by OnPutItemDealInven. ClickInventorySlot sets it to the slot's full count,
    /// DisplayHeroItem resets it to 1 for regular items, and the steppers keep it within 1 and the
    /// count. Gear and quest items keep the full count.
    /// </summary>
    private int m_nItemCount; //거래 or 넣을 아이템 개수

    /// <summary>
    /// Gold the player last confirmed on the keypad, clamped to the character's gold.
    /// InitUserProperty writes it into the player's offer field.
    /// </summary>
    private long m_nUserGold; // 현재 플레이어 Gold
    private long m_nTargetGold; // 타겟 플레이어 Gold

    /// <summary>
    /// Digits typed on the gold keypad, as text. "0" stands for nothing typed, and the string never
    /// grows past 9 characters.
    /// </summary>
    string m_sInputGoldValues;

    /// <summary>
    /// Name used in the outgoing request message and as the other side's title in the trade window.
    /// It must be set before those panels are first built, since their text is written only at
    /// creation.
    /// </summary>
    string m_selectedPlayerName;
    /// <summary>
    /// Name used in the incoming request message; it is read only when OnCreateRequested builds
    /// that dialog.
    /// </summary>
    string m_sTargetPlayerName;
    /// <summary>
    /// Time.time of the last CheckFreeExtendSlot run, which Update uses to throttle the check.
    /// </summary>
    float m_fTime = 0f;

    /// <summary>
    /// Raised with Invoke, so a handler must be attached before the arrange button is pressed; with
    /// none, the null delegate throws NullReferenceException.
    /// </summary>
    public event ArrangeInventoryDelegate ArrangeInventory; //인벤토리 정렬
    /// <summary>
    /// Raised for every button press through OnPlaySound, so a subscriber must exist before any
    /// wired button is used.
    /// </summary>
    public event PlaySoundDelegate PlaySound; //사운드 플레이
    /// <summary>
    /// Raised by OnExtendInvenSlots with the Deal reason and the slot chosen in the extension
    /// popup. Like the other events, it needs a subscriber.
    /// </summary>
    public event ExtendInvenSlotsDelegate ExtendInvenSlots; //인벤토리 슬록 확장

    /// <summary>
    /// Resolves the panels that already exist under this object by name; any that are not found
    /// stay null and are built later by the Display methods. It also sizes both trade mirrors and
    /// loads the two prefabs used for slot and option-row clones.
    /// </summary>
    private void Awake()
    {
        // GameObject.Find only returns active objects, so an active object named GameUI must exist
        // when this component awakes.
        _gameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        //거래창 활성화 1개, 거래창 요청 1개
        m_trnfRequested = transform.Find("PopupDealRequested"); // 거래 요청 받음
        m_trnfRequest = transform.Find("PopupDealRequest"); // 거래 요청
        m_trnfInven = transform.Find("PopupDealInventory"); // 거래창
        m_trnfEqmtInfo = transform.Find("PopupEquipmentInfo"); // 아이템 정보
        m_trnfGoldInput = transform.Find("PopupGoldInput"); // 거래창 골드 입력창
        m_nTime = Config.instance.GameConfig.TradeRequestDuration;
        
        // Both mirrors get TradeSlotCount entries, the same count OnCreateInven uses for the slot
        // buttons. This keeps button index and array index aligned.
        m_arrMyInvenSlot = new InventorySlot[Config.instance.GameConfig.TradeSlotCount];
        m_arrTargetInvenSlot = new InventorySlot[Config.instance.GameConfig.TradeSlotCount];
        m_character = Config.instance.SelectedPlayCharacter;
        // The asset is loaded once here and then cloned many times. Its transform is used only as
        // an Instantiate source and is never placed in the scene itself.
        m_trnfInvenPref = Config.instance.LoadBundleAsset<GameObject>("gui_deal", "InvenItem").transform;
        m_trnfOptPref = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;

        // The gold offer starts at zero for each new instance, which is what InitUserProperty
        // shows until the keypad is confirmed.
        m_nUserGold = 0;
        m_nTargetGold = 0;
    }

    /// <summary>
    /// 플레이어 이름 
    /// </summary>
    public void SelectedPlayerName(string sName)
    {
        // Only stored here; the text that uses it is written when a panel is next built.
        m_selectedPlayerName = sName;
    }

    /// <summary>
    /// 다른 플레이어 이름 
    /// </summary>
    public void OtherPlayerName(string sName)
    {
        // Only stored here; OnCreateRequested reads it when it writes the incoming-request
        // message.
        m_sTargetPlayerName = sName;
    }

    #region 거래 생성
    /// <summary>
    /// 거래 요청 생성
    /// </summary>
    private void OnCreateRequest()
    {
        // Builds the outgoing-request dialog from the bundle and parents it under this object.
        // Both of its close buttons end the trade through GameUI.
        m_trnfRequest = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_deal", "PopupDealRequest").transform);
        m_trnfRequest.SetParent(transform);
        // The name matches the one Awake searches for.
        m_trnfRequest.name = "PopupDealRequest";
        RectTransform rt = m_trnfRequest.GetComponent<RectTransform>();
        // SetParent keeps the world position by default, so the local position and scale are reset
        // to center the dialog at its authored size.
        rt.anchoredPosition3D = Vector3.zero;
        rt.localScale = Vector3.one;
        //닫기  버튼
        m_trnfRequest.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // Close and cancel both call ClosePlayerTrading; no local flag or array is cleared here.
        m_trnfRequest.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(_gameUI.ClosePlayerTrading);
        //사운드
        m_trnfRequest.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        //취소 버튼
        m_trnfRequest.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfRequest.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(_gameUI.ClosePlayerTrading);
        //사운드
        m_trnfRequest.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //[거래] 글자
        m_trnfRequest.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A22_NAME_003"];
        //상대방에게 교환 신청을 보냈습니다. 
        //[님]이 요청을 승낙할 때까지 기다려 주세요.
        m_trnfRequest.Find("ImageInnerBackground/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_012"], m_selectedPlayerName) + "\n" +
            Config.instance.Dic["A22_TXT_013"];

        //남은 시간
        m_trnfRequest.Find("ImageInnerBackground/ImageTimer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_011"], m_nTime);
        // Only the cancel button gets a dictionary label; the close button keeps the prefab's
        // content.
        m_trnfRequest.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_013"];
    }

    /// <summary>
    /// 거래 요청을 받는 UI 생성
    /// </summary>
    private void OnCreateRequested()
    {
        // Built the same way as the outgoing dialog. Its OK button sends acceptance, while its
        // cancel and close buttons end the trade.
        m_trnfRequested = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_deal", "PopupDealRequested").transform);
        m_trnfRequested.SetParent(transform);
        m_trnfRequested.name = "PopupDealRequested";
        RectTransform rt = m_trnfRequested.GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        rt.localScale = Vector3.one;
        //확인 버튼
        m_trnfRequested.Find("ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
        // This only sends the acceptance; the trade window itself is opened by DisplayDealWindow.
        m_trnfRequested.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(_gameUI.SendTradeAccept);
        //사운드
        m_trnfRequested.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        //취소 버튼
        m_trnfRequested.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfRequested.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(_gameUI.ClosePlayerTrading);
        //사운드
        m_trnfRequested.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        //닫기버튼
        m_trnfRequested.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfRequested.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(_gameUI.ClosePlayerTrading);
        //사운드
        m_trnfRequested.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //[거래] 글자
        m_trnfRequested.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A22_NAME_003"];
        //버튼 글자
        m_trnfRequested.Find("ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_011"];
        m_trnfRequested.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_012"];
        //[님]이 교환 신청을 보냈습니다. 
        m_trnfRequested.Find("ImageInnerBackground/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_009"], m_sTargetPlayerName) + "\n" +
            Config.instance.Dic["A22_TXT_010"];
        //남은시간
        m_trnfRequested.Find("ImageInnerBackground/ImageTimer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_011"], m_nTime);
    }

    /// <summary>
    /// 거래 창 생성
    /// </summary>
    private void OnCreateInven()
    {
        // Builds the trade window in order: slot buttons for both offer lists, button wiring,
        // labels, the inventory paging, and finally the money display. Page 0 is built immediately
        // and pages 1 and 2 over the following frames.
        m_trnfInven = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_deal", "PopupDealInventory").transform);
        m_trnfInven.SetParent(transform);
        m_trnfInven.name = "PopupDealInventory";
        RectTransform rt = m_trnfInven.GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        rt.localScale = Vector3.one;

        //인벤 슬롯 생성
        for (int i = 0; i < Config.instance.GameConfig.TradeSlotCount; i++)
        {
            //ImageMyInven과 ImageTargetInven에 각각 생성
            var parant = m_trnfInven.Find("ImageLeft/ImageMyInven/ImageItemList");
            // Each side's slots are named item000, item001 and so on. ClickInventorySlot takes the
            // index from the last three characters of that name, so the three-digit format must be
            // kept.
            var traObj = Instantiate(m_trnfInvenPref);
            traObj.SetParent(parant);
            traObj.name = "item" + i.ToString("000");
            RectTransform rt2 = traObj.GetComponent<RectTransform>();
            rt2.anchoredPosition3D = Vector3.zero;
            rt2.localScale = Vector3.one;

            traObj.GetComponent<Button>().onClick.RemoveAllListeners();
            // The handler carries no index; ClickInventorySlot reads it from the selected button's
            // name. The false argument marks a trade-area slot rather than the inventory grid.
            traObj.GetComponent<Button>().onClick.AddListener(() => ClickInventorySlot(false));
            //사운드
            traObj.GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

            var parant2 = m_trnfInven.Find("ImageLeft/ImageTargetInven/ImageItemList");
            var traObj2 = Instantiate(m_trnfInvenPref);
            traObj2.SetParent(parant2);
            traObj2.name = "item" + i.ToString("000");
            RectTransform rt3 = traObj2.GetComponent<RectTransform>();
            rt3.anchoredPosition3D = Vector3.zero;
            rt3.localScale = Vector3.one;
            traObj2.GetComponent<Button>().onClick.RemoveAllListeners();
            // The extra true marks the other side's slots. For these, the detail popup hides the
            // buttons on the gear panels and both In and Out on the item panel.
            traObj2.GetComponent<Button>().onClick.AddListener(() => ClickInventorySlot(false, true));
            //사운드
            traObj2.GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        }
        //닫기버튼
        m_trnfInven.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // Closing the trade window sends a trade cancel, unlike the request dialogs, which call
        // ClosePlayerTrading.
        m_trnfInven.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(OnCancelButton);
        //사운드
        m_trnfInven.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //상대방 선택
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonLock").GetComponent<Button>().onClick.RemoveAllListeners();
        // This only sends the lock request. The button is disabled, and the lock mark shown, in
        // UpdateLockDeal.
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonLock").GetComponent<Button>().onClick.AddListener(OnLockDeal);
        //사운드
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonLock").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //거래 버튼
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDeal").GetComponent<Button>().onClick.RemoveAllListeners();
        // OnDeal checks the locks and free space locally before anything is sent.
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDeal").GetComponent<Button>().onClick.AddListener(OnDeal);
        //사운드
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDeal").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //거래 취소 버튼
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDealCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDealCancel").GetComponent<Button>().onClick.AddListener(OnDealCancel);
        //사운드
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDealCancel").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //골드 입력 버튼
        m_trnfInven.Find("ImageLeft/ImageMyInven/ImageGold").GetComponent<Button>().onClick.RemoveAllListeners();
        // Clicking the player's own gold field opens the keypad, reset to "0".
        m_trnfInven.Find("ImageLeft/ImageMyInven/ImageGold").GetComponent<Button>().onClick.AddListener(DisplayGoldInput);
        //사운드
        m_trnfInven.Find("ImageLeft/ImageMyInven/ImageGold").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //인벤토리 버튼
        m_trnfInven.Find("ImageRight/ButtonArrange").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfInven.Find("ImageRight/ButtonArrange").GetComponent<Button>().onClick.AddListener(OnArrangeInventory);
        //사운드
        m_trnfInven.Find("ImageRight/ButtonArrange").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //[거래글자]
        m_trnfInven.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A22_NAME_004"];
        //버튼 글자
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonLock/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_014"];
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDeal/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_015"];
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDealCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_031"];
        m_trnfInven.Find("ImageRight/ButtonArrange/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_017"];
        //다른 사람 캐릭 돈
        m_trnfInven.Find("ImageLeft/ImageTargetInven/ImageGold/Text").GetComponent<Text>().text = "0";
        //다른 사람 정보
        m_trnfInven.Find("ImageLeft/ImageTargetInven/ImageTitle/Text").GetComponent<Text>().text = m_selectedPlayerName;
        //플레이어 정보
        m_trnfInven.Find("ImageLeft/ImageMyInven/ImageTitle/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Name;
        //플레이어 돈
        m_trnfInven.Find("ImageLeft/ImageMyInven/ImageGold/Text").GetComponent<Text>().text = "0";

        //인벤 스크롤
        m_InventoryScrollSnap = m_trnfInven.Find("ImageRight/ImageInventory").GetComponent<ScrollSnap>();
        // OnDestroy removes this subscription.
        m_InventoryScrollSnap.onPageChange += OnInventoryPageChange;
        
        // Page 0 is built synchronously so the first visible page is complete at once. Pages
        // further ahead are built by OnInventoryPageChange as the user moves through the pages.
        SetInventoryPage(0);
        // Both coroutines run side by side, each adding one slot per frame. Pages 1 and 2
        // therefore fill over about twenty frames.
        StartCoroutine(StartInventoryPage(1));
        StartCoroutine(StartInventoryPage(2));

        //유저 재화 표시
        InitUserProperty();
    }
    
    /// <summary>
    /// 장비, 아이템 정보 풀업
    /// </summary>
    private void OnCreateEquipmentInfo()
    {
        // Builds the detail popup with its gear, regular item, quest item and unidentified gear
        // panels. In buttons call OnPutItemDealInven and Out buttons call OnPutItemInventory; both
        // act on SelectedInventorySlot.
        m_trnfEqmtInfo = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_deal", "PopupEquipmentInfo").transform);
        m_trnfEqmtInfo.SetParent(transform);
        m_trnfEqmtInfo.name = "PopupEquipmentInfo";
        RectTransform rt = m_trnfEqmtInfo.GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        rt.localScale = Vector3.one;
        // Zero offsets make the rect match its anchors exactly.
        rt.offsetMax = Vector3.zero;
        rt.offsetMin = Vector3.zero;

        //스탭셋버튼
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<RepeatButton>().OnRepeatClick.RemoveAllListeners();
        // Stepping listens on the RepeatButton event, which is separate from onClick. onClick only
        // carries the button sound.
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<RepeatButton>().OnRepeatClick.AddListener(StepperMinus);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        //스탭셋버튼
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<RepeatButton>().OnRepeatClick.RemoveAllListeners();
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<RepeatButton>().OnRepeatClick.AddListener(StepperPlus);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //들어갈 수 없다. 나갈 수 없다
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonMinus").gameObject.SetActive(false);
        m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/ButtonPlus").gameObject.SetActive(false);
        #region 장비
        // Gear panel: close, and In/Out that register or remove the selected slot.
        Transform trnfGear = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo");
        //닫기버튼
        trnfGear.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfGear.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);
        //사운드
        trnfGear.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //넣기
        trnfGear.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfGear.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.AddListener(OnPutItemDealInven);
        //사운드
        trnfGear.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        //빼기
        trnfGear.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfGear.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(OnPutItemInventory);
        //사운드
        trnfGear.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        #endregion 장비

        #region 아이템(소비템, 기타)
        Transform trnfItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");
        Transform trnfQuestItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        //닫기버튼
        trnfItem.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfItem.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.RemoveAllListeners();
        // The quest-item panel only gets a close handler; it has no In or Out wiring.
        trnfQuestItem.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();

        trnfItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);
        //사운드
        trnfItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //넣기
        trnfItem.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.AddListener(OnPutItemDealInven);
        //사운드
        trnfItem.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        //닫기버튼
        trnfQuestItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);
        //사운드
        trnfQuestItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        //빼기
        trnfItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(OnPutItemInventory);
        //사운드
        trnfItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        #endregion 아이템(소비템, 기타)

        #region 미확인 장비
        // Unidentified gear uses the same In/Out routing as identified gear.
        Transform trnfUndefinedItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem");
        //닫기버튼
        trnfUndefinedItem.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfUndefinedItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseEquipmentInfo);
        //사운드
        trnfUndefinedItem.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        trnfUndefinedItem.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfUndefinedItem.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.AddListener(OnPutItemDealInven);
        //사운드
        trnfUndefinedItem.Find("Buttons/ButtonIn").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        //빼기
        trnfUndefinedItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfUndefinedItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(OnPutItemInventory);
        //사운드
        trnfUndefinedItem.Find("Buttons/ButtonOut").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        #endregion 미확인 장비

        #region Text 정보 처리
        //넣기
        trnfGear.Find("Buttons/ButtonIn/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_018"];
        //빼기
        trnfGear.Find("Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_019"];
        //넣기
        trnfItem.Find("Buttons/ButtonIn/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_018"];
        //빼기
        trnfItem.Find("Buttons/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_019"];
        // [개수]
        trnfItem.Find("SellDiv/TextCount").GetComponent<Text>().text = Config.instance.Dic["A06_TXT_003"];
        #endregion Text 정보 처리
        // Runs last because it reads sub-panels of m_trnfEqmtInfo, which is assigned at the top of
        // this method.
        InitGearString();
    }
    
    /// <summary>
    /// 골드 표시
    /// </summary>
    private void OnCreateGoldInput()
    {
        // Builds the keypad popup. Each key's button name ends in what it stands for, which
        // InputGold recovers by stripping "Button" from the name.
        m_trnfGoldInput = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_deal", "PopupGoldInput").transform);
        m_trnfGoldInput.SetParent(transform);
        m_trnfGoldInput.name = "PopupGoldInput";
        RectTransform rt = m_trnfGoldInput.GetComponent<RectTransform>();
        rt.anchoredPosition3D = Vector3.zero;
        rt.localScale = Vector3.one;
        rt.offsetMax = Vector3.zero;
        rt.offsetMin = Vector3.zero;

        // The entry starts as "0", the value InputGold treats as nothing typed.
        m_sInputGoldValues = "0";
        m_trnfGoldInput.Find("PopupBackground/ImageGoldQuantity/Text").GetComponent<Text>().text = m_sInputGoldValues;
       
        m_trnfGoldInput.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfGoldInput.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseGoldInput);
        m_trnfGoldInput.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        #region Text 정보 처리
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_008"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_009"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_010"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button4/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_011"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button5/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_012"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button6/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_013"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button7/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_014"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button8/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_015"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button9/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_016"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_017"];
        m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A06_BTN_018"];
        #endregion Text 정보 처리

        #region 키패드 관련 버튼 기능
        // Button0 to Button9 are wired in one loop.
        for (int i = 0; i < 10; i++)
        {
            // button is declared inside the loop body, so each lambda captures its own Transform
            // rather than the last one.
            var button = m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/Button" + i);
            button.GetComponent<Button>().onClick.RemoveAllListeners();
            button.GetComponent<Button>().onClick.AddListener(() => InputGold(button));
            button.GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        }
        var btnOk = m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonOk");
        btnOk.GetComponent<Button>().onClick.RemoveAllListeners();
        // OK and Del share InputGold, which tells them apart by the remaining names "Ok" and
        // "Del".
        btnOk.GetComponent<Button>().onClick.AddListener(() => InputGold(btnOk));
        btnOk.GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));

        var btnDel = m_trnfGoldInput.Find("PopupBackground/ImageDialNumberPlate/DialNumberList/ButtonDel");
        btnDel.GetComponent<Button>().onClick.RemoveAllListeners();
        btnDel.GetComponent<Button>().onClick.AddListener(() => InputGold(btnDel));
        btnDel.GetComponent<Button>().onClick.AddListener(() => OnPlaySound("BTN"));
        #endregion 키패드 관련 버튼 기능
    }
    
    /// <summary>
    /// 캐릭터 확장 관련 팝업, 창
    /// </summary>
    private void OnCreateCharacterPopup()
    {
        // The extension popup is parented under the scene object named Canvas2, not under this
        // trade object. Its extension and sound events are routed back here.
        var PopObj = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "PanelPopupCharacterPopup"));
        RectTransform PopRect = PopObj.transform.GetComponent<RectTransform>();
        PopRect.name = "PanelPopupCharacterPopup";
        // GameObject.Find skips inactive objects, so Canvas2 must be active when the popup is
        // first needed.
        PopRect.SetParent(GameObject.Find("Canvas2").transform);
        PopRect.anchoredPosition3D = new Vector3(0, 0, 0);
        PopRect.offsetMax = new Vector2(0, 0);
        PopRect.offsetMin = new Vector2(0, 0);
        PopRect.localScale = new Vector3(1, 1, 1);
        PopRect.localEulerAngles = new Vector3(0, 0, 0);

        m_popCharcPopupCtrl = PopRect.GetComponent<PopupCharacterPopupControl>();
        // The popup reports the chosen slot through ExtendSlots. OnExtendInvenSlots forwards it
        // and closes the popup.
        m_popCharcPopupCtrl.ExtendSlots += OnExtendInvenSlots;
        m_popCharcPopupCtrl.PlaySound += OnPlaySound;
    }
    #endregion 거래 생성

    /// <summary>
    /// Runs CheckFreeExtendSlot at most about once per second of game time. Because m_fTime starts
    /// at 0, the first check happens once Time.time passes 1.
    /// </summary>
    private void Update()
    {
        if( m_fTime + 1.0f < Time.time)
        {
            CheckFreeExtendSlot();
            m_fTime = Time.time;
        }
    }

    /// <summary>
    /// 보유한 다이어로 슬롯추가 가능한지 체크
    /// </summary>
    private void CheckFreeExtendSlot()
    { 
        // Skips the check when the inventory is at its maximum size, or when the trade window
        // holding the grid does not exist yet.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount == Config.instance.GameConfig.InventorySlotMaxCount) return;
        if (m_trnfInven == null) return;
        // Elapsed extension time in whole seconds: the duration recorded at login plus the
        // realtime since the character's stored startup stamp. The int cast truncates it.
        int cur = (int)(Config.instance.SelectedPlayCharacter.InventoryExtendLoginDuration + (Time.realtimeSinceStartup - Config.instance.SelectedPlayCharacter.RealtimeSinceStartup));

        int needTime = 0;
        int needDia = 0;

        int extDia = 0;
        // Recipe for the next extension, looked up by the current slot count. List.Find returns
        // null when no recipe matches.
        InventorySlotExtendRecipe recipe = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == Config.instance.SelectedPlayCharacter.InventorySlotCount);
        // At 50 slots the recipe's own values are used. Above that, this recipe minus the previous
        // slot's recipe gives the cost of this single step, so RequiredTime and UnOwnDia behave as
        // running totals.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount == 50)
        {
            needTime = recipe.RequiredTime;
            extDia = recipe.UnOwnDia;
        }
        else
        {
            InventorySlotExtendRecipe prev = Config.instance.InventorySlotExtendRecipeList.Find(a => a.SlotNo == (Config.instance.SelectedPlayCharacter.InventorySlotCount - 1));
            needTime = recipe.RequiredTime - prev.RequiredTime;
            extDia = recipe.UnOwnDia - prev.UnOwnDia;
        }
        
        // Seconds bought per 5 dia, with integer division first. For example, needTime 3600 and
        // extDia 60 give 3600/60 = 60, and times 5 gives 300 seconds.
        int extTime = (needTime / extDia) * 5;
        // Time still to wait. Zero or less means this step needs no dia.
        int nLeftTime = needTime - cur;

        int nLeftHH = 0;
        int nLeftMM = 0;
        int nLeftSS = 0;

        if (nLeftTime > 0)
        {
            nLeftHH = nLeftTime / (60 * 60);
            nLeftMM = nLeftTime % (60 * 60);
            nLeftSS = nLeftMM / 60;
            nLeftMM = nLeftMM % 60;

            // Rounds the remaining time up to whole 5-dia units. For example, nLeftTime 2600 with
            // extTime 300 gives 2600/300 ≈ 8.67, ceiling 9, so needDia is 45.
            needDia = (int)(Mathf.Ceil((nLeftTime * 1.0f) / extTime));
            needDia = needDia * 5;
        }
        else needDia = 0;

        //연장슬롯 있는 곳 찾기
        var trnfChild = m_trnfInven.Find("ImageRight/ImageInventory/List/Grid" + (Config.instance.SelectedPlayCharacter.InventorySlotCount / 20 ) + "/InvenItem" + Config.instance.SelectedPlayCharacter.InventorySlotCount.ToString("000"));
        // The slot at index InventorySlotCount is the extension slot; with 47 slots it is
        // Grid2/InvenItem047, since 47/20 = 2. If that page has not been built, the slot is
        // missing and nothing is marked.
        if (trnfChild != null)
        {
            var trnfSlot = trnfChild.Find("ImageEquipment");
            // A free step gets a NoticeMark child on the slot icon. It is added only when the icon
            // has no child, so the check repeating every second does not stack marks.
            if (needDia == 0)
            {
                if (trnfSlot.childCount == 0)
                {
                    var obj = Config.instance.LoadBundleAsset<GameObject>("gui_popupcharacter", "NoticeMark").transform;
                    var pref = Instantiate(obj, trnfSlot.position, Quaternion.identity) as Transform;
                    var prefRect = pref.GetComponent<RectTransform>();
                    prefRect.SetParent(trnfSlot);
                    prefRect.anchoredPosition3D = new Vector3(0, 0, 0);
                    prefRect.localScale = new Vector3(1, 1, 1);
                    prefRect.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
            else
            {
                // Once the step costs dia again, the first child (the mark) is removed. Destroy
                // takes effect at the end of the frame.
                if (trnfSlot.childCount > 0)
                    Destroy(trnfSlot.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// 스트링 초기화
    /// </summary>
    private void InitString()
    {
    }

    /// <summary>
    /// 캐릭터 돈 표시
    /// </summary>
    private void InitUserProperty()
    {
        // Shows gold and owned gold from m_character, and the dia values from
        // Config.instance.SelectedPlayCharacter. It also writes the player's current offer from
        // m_nUserGold; it runs when the window is built and after a slot extension.
        m_trnfInven.Find("ImageRight/ImageGold/Text").GetComponent<Text>().text = m_character.Gold.ToString("#,##0");
        m_trnfInven.Find("ImageRight/ImageBelongGold/Text").GetComponent<Text>().text = m_character.OwnGold.ToString("#,##0");
        m_trnfInven.Find("ImageRight/ImageDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("#,##0");
        m_trnfInven.Find("ImageRight/ImageBelongDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnDia.ToString("#,##0");

        m_trnfInven.Find("ImageLeft/ImageMyInven/ImageGold/Text").GetComponent<Text>().text = m_nUserGold.ToString("#,##0");
    }

    /// <summary>
    /// 장비 정보 초기화
    /// </summary>
    private void InitGearString()
    {
        // Writes the fixed labels of the detail popup once, right after it is built. The per-item
        // texts are written later by the Display methods.
        var trnfEqmtOptsView = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions"); //옵션 보기 화면
        var trnfGear = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo"); // 장비 정보 화면
        var trnfItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo"); // 아이템 정보 화면
        var trnfQuestItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageQuestItemInfo"); // 퀘스트 정보 화면
        var trnfUndefinedItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem"); // 미확인 장비 정보 화면

        //전투력
        trnfGear.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        //옵션
        trnfGear.Find("TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
        //분해
        trnfGear.Find("TextDisassemble").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];
        //판매가격
        trnfItem.Find("SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
        trnfEqmtOptsView.Find("Scroll View/Viewport/Content/TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
        trnfEqmtOptsView.Find("Scroll View/Viewport/Content/TextOptionAttr/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];

        //기본옵션제목
        trnfUndefinedItem.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
        //expected BP
        trnfUndefinedItem.Find("Item/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        //Unknown BP
        trnfUndefinedItem.Find("Item/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];
    }
   
    private void OnDestroy()
    {
        // m_InventoryScrollSnap is assigned only in OnCreateInven, so this unsubscribe is tied to
        // the trade window being present.
        if (m_trnfInven != null)
        {
            m_InventoryScrollSnap.onPageChange -= OnInventoryPageChange;
        }
    }

    /// <summary>
    /// 거래 수락
    /// </summary>
    private void OnAcceptButton()
    {
        _gameUI.SendTradeAccept();
    }

    /// <summary>
    /// 거래 취소
    /// </summary>
    private void OnCancelButton()
    {
        // Wired to the trade window's close button, so closing the window sends a trade cancel.
        _gameUI.SendTradeCancel();
    }

    /// <summary>
    /// 장비, 아이템정보 버튼
    /// </summary>
    public void DisplayEquipmentPopup()
    {
        // Builds the detail popup on first use and shows it. Callers then choose which sub-panel
        // is active.
        if (m_trnfEqmtInfo == null)
        {
            OnCreateEquipmentInfo();
            m_trnfEqmtInfo.gameObject.SetActive(true);
        }
        else
        {
            m_trnfEqmtInfo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 거래중인 윈도우 출력
    /// </summary>
    public void DisplayDealWindow()
    {
        // Builds the trade window on first use and shows it afterwards; in either case both
        // request dialogs are hidden if they exist.
        if (m_trnfInven == null)
        {
            OnCreateInven(); // 거래창
            if(m_trnfRequest != null) m_trnfRequest.gameObject.SetActive(false);
            if (m_trnfRequested != null) m_trnfRequested.gameObject.SetActive(false);
        }
        else
        {
            m_trnfInven.gameObject.SetActive(true);
            if (m_trnfRequest != null) m_trnfRequest.gameObject.SetActive(false);
            if (m_trnfRequested != null) m_trnfRequested.gameObject.SetActive(false);
        }
        // A string-based StopCoroutine stops only coroutines started with the same string. That is
        // how DisplayRequest and DisplayRequested start StartTimer.
        StopCoroutine("StartTimer");
    }

    /// <summary>
    /// 거래 건 윈도우 출력
    /// </summary>
    public void DisplayRequested()
    {
        // Shows the incoming-request dialog and starts the countdown by name, so DisplayDealWindow
        // can stop it with the same string.
        if (m_trnfRequested == null)
        {
            OnCreateRequested(); // 거래요청받음
        }
        else
        {
            m_trnfRequested.gameObject.SetActive(true);
        }
        StartCoroutine("StartTimer");
    }

    /// <summary>
    /// 거래 요청 윈도우 출력
    /// </summary>
    public void DisplayRequest()
    {
        // Shows the outgoing-request dialog and starts the countdown by name, as DisplayRequested
        // does.
        if (m_trnfRequest == null)
        {
            OnCreateRequest();// 거래요청
        }
        else
        {
            m_trnfRequest.gameObject.SetActive(true);
        }
        StartCoroutine("StartTimer");
    }

    /// <summary>
    /// 입력할 골드 창 화면
    /// </summary>
    private void DisplayGoldInput()
    {
        // Resets the typed value to "0" before showing, so each entry starts from nothing typed.
        m_sInputGoldValues = "0";
        if (m_trnfGoldInput == null)
        {
            OnCreateGoldInput();
        }
        else
        {
            m_trnfGoldInput.gameObject.SetActive(true);
        }
    }

    //입력할 골드 버튼 기능
    private void InputGold(Transform button)
    {
        // Button names are "Button" plus the key, so what remains is "Del", "Ok" or a single
        // digit.
        string strName = button.name.Replace("Button", string.Empty);
        if (strName == "Del")
        {
            // Del drops the last digit, leaves "0" alone, and turns an emptied string back into
            // "0". For example, "125" becomes "12", and "7" becomes "" and then "0".
            if (m_sInputGoldValues.Length > 0 && !m_sInputGoldValues.Equals("0"))
            {
                m_sInputGoldValues = m_sInputGoldValues.Remove(m_sInputGoldValues.Length - 1);
            }
            if (m_sInputGoldValues == string.Empty)
            {
                m_sInputGoldValues = "0";
            }
        }
        else if (strName == "Ok")
        {
            // The string holds at most 9 digits, so int.Parse always fits (999,999,999 is below
            // 2,147,483,647). The offer is clamped to the character's gold and only sent;
            // UpdateInputGold writes the result into the window.
            m_nUserGold = int.Parse(m_sInputGoldValues);
            if(m_nUserGold > m_character.Gold)
            {
                m_nUserGold = m_character.Gold;
            }
            OnInputGold(m_nUserGold);
            m_trnfGoldInput.gameObject.SetActive(false);
        }
        else
        {
            // A lone "0" is cleared before appending, so the value never carries a leading zero.
            // Pressing 0 on "0" leaves "0".
            if (m_sInputGoldValues.Equals("0"))
            {
                m_sInputGoldValues = string.Empty;
            }
            int value = int.Parse(strName);
            // Up to 9 digits are accepted. A tenth key shows a toast and resets the entry to "0"
            // rather than ignoring the key; for example, "123456789" followed by 5 gives the toast
            // and "0".
            if (m_sInputGoldValues.Length < 9)
            {
                m_sInputGoldValues += value.ToString();
            }
            else
            {
                _gameUI.DisplayToastMessage(Config.instance.Dic["A21_TXT_007"], 0, ToastPosition.Center);
                m_sInputGoldValues = "0";
            }
        }
        // Every branch ends by redrawing the typed value, including OK, which has just hidden the
        // popup.
        m_trnfGoldInput.Find("PopupBackground/ImageGoldQuantity/Text").GetComponent<Text>().text = m_sInputGoldValues;
    }

    /// <summary>
    /// 입력할 골드 닫기
    /// </summary>
    private void CloseGoldInput()
    {
        m_trnfGoldInput.gameObject.SetActive(false);
    }

    /// <summary>
    /// 입력할 골드 거래창에 등록
    /// </summary>
    /// <param name="gold"></param>
    private void OnInputGold(long gold)
    {
        // Only sends the amount. The window's gold texts change in UpdateInputGold.
        this._gameUI.SendTradeRegisterGold(gold);
    }

    public void UpdateInputGold(long gold)
    {
        // Shows the offer and the character's gold minus the offer. For example, 10,000 gold with
        // 2,500 offered shows 2,500 and 7,500.
        m_trnfInven.Find("ImageLeft/ImageMyInven/ImageGold/Text").GetComponent<Text>().text = gold.ToString("#,##0");
        m_trnfInven.Find("ImageRight/ImageGold/Text").GetComponent<Text>().text = (Config.instance.SelectedPlayCharacter.Gold - gold).ToString("#,##0");

    }

    //다른 상대방의 골드 업데이트
    public void UpdateOtherInputGold(long gold)
    {
        // Writes the other side's offered gold, formatted with thousands separators.
        m_trnfInven.Find("ImageLeft/ImageTargetInven/ImageGold/Text").GetComponent<Text>().text = gold.ToString("#,##0");
    }

    /// <summary>
    /// 인벤 페이지 이동 확인
    /// </summary>
    /// <param name="nPage"></param>
    private void OnInventoryPageChange(int nPage)
    {
        // Reacts only to a real page change: it ticks the matching page toggle and prebuilds the
        // next two pages. Moving to page 2 builds pages 3 and 4; pages 3 and 4 build nothing more,
        // since Grid4 is the last of the five.
        if (m_nInvntoryPage != nPage)
        {
            m_trnfInven.Find("ImageRight/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nInvntoryPage = nPage;
            if (nPage < 3)
            {
                SetInventoryPage(nPage + 1);
                SetInventoryPage(nPage + 2);
            }
        }
    }

    /// <summary>
    /// 인벤 페이지 설정
    /// </summary>
    /// <param name="nPage"></param>
    private void SetInventoryPage(int nPage)
    {
        // The flag is set before the slots are made, so a later call or a running coroutine for
        // the same page does nothing.
        if (!m_arrInventoryPage[nPage])
        {
            m_arrInventoryPage[nPage] = true;
            var trnfList = m_trnfInven.Find("ImageRight/ImageInventory/List");
            var trnfGrid = trnfList.Find("Grid" + nPage);
            for (int i = 0; i < 20; i++)
            {
                // Slot numbers run on across pages: page 2 with i = 5 is slot 45, named
                // InvenItem045.
                int nSlotNo = nPage * 20 + i;
                var trnfSlot = Instantiate(m_trnfInvenPref, trnfGrid.position, Quaternion.identity) as Transform;
                var rectTrnfSlot = trnfSlot.GetComponent<RectTransform>();
                rectTrnfSlot.name = "InvenItem" + nSlotNo.ToString("000");
                rectTrnfSlot.SetParent(trnfGrid);
                rectTrnfSlot.anchoredPosition3D = new Vector3(0, 0, 0);
                rectTrnfSlot.offsetMax = new Vector2(0, 1);
                rectTrnfSlot.offsetMin = new Vector2(0, 1);
                rectTrnfSlot.localScale = new Vector3(1, 1, 1);
                rectTrnfSlot.localEulerAngles = new Vector3(0, 0, 0);
                var button = trnfSlot.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                // As with the trade slots, the handler carries no index; the name set above
                // supplies it, and the true argument marks an inventory click.
                button.onClick.AddListener(() => ClickInventorySlot(true));//인벤토리 클릭
                button.onClick.AddListener(() => OnPlaySound("BTN"));

                // Slots at or past InventorySlotCount are unusable: the first shows the extension
                // icon and the rest show a lock. With 47 slots, slot 47 gets btn_add and slots 48
                // to 99 get ico_lock.
                if (nSlotNo >= m_character.InventorySlotCount)
                {
                    // 확장 슬롯
                    if (nSlotNo == m_character.InventorySlotCount)
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add"); // 확장아이콘
                    }
                    // 잠금 슬롯
                    else
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }
                    trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
                }
                else
                {
                    // Usable slots look up their content by SlotNo. No entry leaves the prefab as
                    // it is; type 1 is drawn as gear and type 2 as an item, and any other type
                    // stays blank.
                    var inventorySlot = m_character.InventoryList.Find(a => a.SlotNo == nSlotNo); // 인벤토리 슬롯에 대한 정보
                    if (inventorySlot != null)
                    {
                        if (inventorySlot.SlotItemType == 1)
                        {
                            DisplayInventoryHeroGear(trnfSlot, inventorySlot);
                        }
                        else if (inventorySlot.SlotItemType == 2)
                        {
                            DisplayInventoryItem(trnfSlot, inventorySlot);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 인벤 페이지 설정
    /// </summary>
    /// <param name="nPage"></param>
    private IEnumerator StartInventoryPage(int nPage)
    {
        // Same page build as SetInventoryPage, spread over frames with one slot per frame. The
        // flag is set first, so if the user pages here while this runs, SetInventoryPage skips the
        // page and this coroutine finishes it.
        if (!m_arrInventoryPage[nPage])
        {
            m_arrInventoryPage[nPage] = true;
            var trnfList = m_trnfInven.Find("ImageRight/ImageInventory/List");
            var trnfGrid = trnfList.Find("Grid" + nPage);
            for (int i = 0; i < 20; i++)
            {
                int nSlotNo = nPage * 20 + i;
                var trnfSlot = Instantiate(m_trnfInvenPref, trnfGrid.position, Quaternion.identity) as Transform;
                var rectTrnfSlot = trnfSlot.GetComponent<RectTransform>();
                rectTrnfSlot.name = "InvenItem" + nSlotNo.ToString("000");
                rectTrnfSlot.SetParent(trnfGrid);
                rectTrnfSlot.anchoredPosition3D = new Vector3(0, 0, 0);
                rectTrnfSlot.offsetMax = new Vector2(0, 1);
                rectTrnfSlot.offsetMin = new Vector2(0, 1);
                rectTrnfSlot.localScale = new Vector3(1, 1, 1);
                rectTrnfSlot.localEulerAngles = new Vector3(0, 0, 0);

                // During this pause the slot already exists under its final name, so
                // UpdateInventorySlot can find it. Its content is written after the pause, from
                // the data current at that moment.
                yield return null;
                var button = trnfSlot.GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => ClickInventorySlot(true));//인벤토리 클릭
                button.onClick.AddListener(() => OnPlaySound("BTN"));

                if (nSlotNo >= m_character.InventorySlotCount)
                {
                    // 확장 슬롯
                    if (nSlotNo == m_character.InventorySlotCount)
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add"); // 확장아이콘
                    }
                    // 잠금 슬롯
                    else
                    {
                        trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "ico_lock");
                    }
                    trnfSlot.Find("ImageEquipment").GetComponent<Image>().SetNativeSize();
                    trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
                }
                else
                {
                    var inventorySlot = m_character.InventoryList.Find(a => a.SlotNo == nSlotNo); // 인벤토리 슬롯에 대한 정보
                    if (inventorySlot != null)
                    {
                        if (inventorySlot.SlotItemType == 1)
                        {
                            DisplayInventoryHeroGear(trnfSlot, inventorySlot);
                        }
                        else if (inventorySlot.SlotItemType == 2)
                        {
                            DisplayInventoryItem(trnfSlot, inventorySlot);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 인벤토리 히어로기어 장비 아이템 표시
    /// </summary>
    /// <param name="trnfSlot"></param>
    /// <param name="inventorySlot"></param>
    private void DisplayInventoryHeroGear(Transform trnfSlot, InventorySlot inventorySlot)
    {
        // The slot item is cast to HeroGear; callers choose this method when SlotItemType is 1.
        HeroGear heroGear = inventorySlot.SlotItem as HeroGear;

        DisplayHeroGearImage(trnfSlot, heroGear);

        // For gear the dim overlay follows only Owned; unlike items, there is no registered state.
        if (heroGear.Owned)
        {
            trnfSlot.Find("ImageItemDim").gameObject.SetActive(true);
        }
        else
        {
            trnfSlot.Find("ImageItemDim").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 인벤토리 소모, 기타 아이템 표시
    /// </summary>
    /// <param name="trnfSlot"></param>
    /// <param name="inventorySlot"></param>
    /// <param name="isRegistered"></param>
    private void DisplayInventoryItem(Transform trnfSlot, InventorySlot inventorySlot, bool isRegistered = false)
    {
        HeroItem heroItem = inventorySlot.SlotItem as HeroItem;

        DisplayHeroItemImage(trnfSlot, heroItem, inventorySlot.Count);

        // Dim is shown for Owned items and for items flagged as registered, and ClickInventorySlot
        // later reads the overlay to choose the buttons. For example, UpdateInventorySlot(n, true)
        // dims slot n even when the item is not Owned.
        if (heroItem.Owned)
        {
            trnfSlot.Find("ImageItemDim").gameObject.SetActive(true);
        }
        else if (isRegistered)
        {
            trnfSlot.Find("ImageItemDim").gameObject.SetActive(true);
        }
        else
        {
            trnfSlot.Find("ImageItemDim").gameObject.SetActive(false);
        }
    }
    #region 인벤토리 인터페이스
    /// <summary>  
    /// 인벤토리 소모, 기타 아이템 이미지 표시
    /// </summary>
    /// <param name="trnfSlot"></param>
    /// <param name="heroItem"></param>
    /// <param name="nCnt"></param>
    private void DisplayHeroItemImage(Transform trnfSlot, HeroItem heroItem, int nCnt)
    {
        // 레벨 제한
        if ((heroItem.Item.ItemType == 1) || (heroItem.Item.ItemType == 2))
        {
            // Only item types 1 and 2 are checked for level. No requirement, or one at or below
            // TotalLevel, hides the lock; other types leave ImageItemLock as it was, and ResetSlot
            // hides it on the update paths.
            if ((heroItem.Item.CsRequiredHeroLevel == null) || (heroItem.Item.CsRequiredHeroLevel <= m_character.TotalLevel))
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            }
            else
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
            }
        }

        // 소유자 표시
        if (heroItem.Owned)
        {
            trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
        }

        // 수량 표시
        trnfSlot.Find("TextCount").gameObject.SetActive(true);
        trnfSlot.Find("TextCount").GetComponent<Text>().text = nCnt.ToString();

        // 이미지 표시
        trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
        // Type 22 shares one sprite per block of ten ids and takes the frame grade from the last
        // digit. For example, ItemId 12345 uses item_12340 and grd_05.
        if (heroItem.Item.ItemType == 22)	// 펫 먹이
        {
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + ((int)(heroItem.ItemId / 10) * 10).ToString());
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroItem.ItemId % 10).ToString("00"));
        }
        else
        {
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (heroItem.ItemId).ToString());
            // All other items use the grade 01 frame.
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + ( 1).ToString("00"));
        }
    }

    /// <summary>  
    /// 인벤토리 히어로 장비 아이템 표시
    /// </summary>
    /// <param name="trnfSlot"></param>
    /// <param name="heroGear"></param>
    /// <param name="bBattlePoint"></param>
    private void DisplayHeroGearImage(Transform trnfSlot, HeroGear heroGear, bool bBattlePoint = true)
    {
        // Identified gear gets the full set of overlays. Unidentified gear gets only its picture,
        // the owner mark and the ImageItemDis overlay on a grade 01 frame.
        if (heroGear.Identified)
        {
            // 옵션 표시
            if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical > 0)
            {
                trnfSlot.Find("ImageOption").gameObject.SetActive(true);
                trnfSlot.Find("ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("00"));
            }
            else
            {
                trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            }

            // 이미지 표시
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);

            // Only slot prefabs that have a Value child show the enchant level, and only when it
            // is above 0.
            if (trnfSlot.Find("Value") != null)
            {
                trnfSlot.Find("Value").gameObject.SetActive((heroGear.EnchantLevel == 0) ? false : true);
                trnfSlot.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], heroGear.EnchantLevel);
            }

            // 소유 표시
            if (heroGear.Owned)
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            }

            // 전투력 차이 표시
            if (bBattlePoint)
            {
                // Gear tied to another character has a nonzero CharacterId different from the
                // selected one, and gets no up/down arrow.
                if (heroGear.CharacterId != 0 && heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)
                {
                    trnfSlot.Find("UpDown").gameObject.SetActive(false);
                }
                else
                {
                    int nSlotNo = heroGear.EquippedSlotId;
                    HeroGear heroGearEquipped = m_character.GetEquippedHeroGear(nSlotNo);
                    HeroGear heroGearEquipped2 = null;
                    // Slots 2 and 4 pair with slots 3 and 5. With both filled, the one with the
                    // lower BattlePoint is compared; with only the first filled, heroGearEquipped
                    // becomes null and the gear is shown as an upgrade below.
                    if (nSlotNo == 2 || nSlotNo == 4)
                    {
                        heroGearEquipped2 = m_character.GetEquippedHeroGear(nSlotNo + 1);
                        if (heroGearEquipped != null)
                        {
                            if (heroGearEquipped2 == null || (heroGearEquipped.BattlePoint > heroGearEquipped2.BattlePoint))
                            {
                                heroGearEquipped = heroGearEquipped2;
                            }
                        }
                    }

                    // An empty equipped slot means an up arrow, except for slot 7, which always
                    // goes through the battle power comparison.
                    if (heroGearEquipped == null && heroGear.EquippedSlotId != 7)
                    {
                        trnfSlot.Find("UpDown").gameObject.SetActive(true);
                        trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
                        trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
                    }
                    else
                    {
                        // Otherwise the arrow compares the expected battle power with this gear
                        // against the current battle power. Equal values hide the arrow.
                        int nExpectBattlePower = Config.instance.SelectedPlayCharacter.GetExpectBattlePower(heroGear);
                        if (nExpectBattlePower > Config.instance.SelectedPlayCharacter.BattlePower)
                        {
                            trnfSlot.Find("UpDown").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageUp").gameObject.SetActive(true);
                            trnfSlot.Find("UpDown/ImageDown").gameObject.SetActive(false);
                        }
                        else if (nExpectBattlePower < Config.instance.SelectedPlayCharacter.BattlePower)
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

            // 착용 제한
            if (Config.instance.SelectedPlayCharacter.IsWearable(heroGear))
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            }
            else
            {
                trnfSlot.Find("ImageItemLock").gameObject.SetActive(true);
            }

            trnfSlot.Find("TextCount").gameObject.SetActive(false);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));
            // Identified gear hides ImageItemDis when the slot has one. The unidentified branch
            // below relies on the child existing.
            if (trnfSlot.Find("ImageItemDis") != null)
                trnfSlot.Find("ImageItemDis").gameObject.SetActive(false);
        }
        else
        {
            // Unidentified gear shows no option badge, arrow, lock or count; only the picture, the
            // owner mark and the ImageItemDis overlay.
            trnfSlot.Find("ImageOption").gameObject.SetActive(false);
            trnfSlot.Find("ImageEquipment").gameObject.SetActive(true);
            trnfSlot.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
            if (heroGear.Owned)
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
            }
            trnfSlot.Find("UpDown").gameObject.SetActive(false);
            trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
            trnfSlot.Find("TextCount").gameObject.SetActive(false);
            trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnfSlot.Find("ImageItemDis").gameObject.SetActive(true);
            trnfSlot.Find("ImageItemDis/Image").gameObject.SetActive(true);
            // The text is cleared so only the ImageItemDis picture shows.
            trnfSlot.Find("ImageItemDis/Text").GetComponent<Text>().text = string.Empty;
        }

    }
    #endregion 인벤토리 인터페이스

    /// <summary>
    /// 소비, 기타 아이템
    /// </summary>
    /// <param name="heroitem"></param>
    private void DisplayQuestHeroItemInfo(HeroItem heroItem, int nCount, bool bOwn)
    {
        // Fills the quest-item panel. Unlike the regular item panel, it has no count row and no In
        // or Out buttons.
        Transform trnfQuestItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageQuestItemInfo");
        Item item = heroItem.Item;

        // 이름 보여주기
        trnfQuestItemInfo.Find("ItemName").GetComponent<Text>().text = item.Name;

        //------------------------- 이미지 처리 --------------------------------
        var traItemPic = trnfQuestItemInfo.Find("Item");
        traItemPic.Find("TextType").GetComponent<Text>().text = item.ItemTypeName;

        traItemPic.Find("ImageEquipment").gameObject.SetActive(true);
        traItemPic.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId);

        if (bOwn)
        {
            traItemPic.Find("ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            traItemPic.Find("ImageBelong").gameObject.SetActive(false);
        }
        traItemPic.Find("TextCount").GetComponent<Text>().text = nCount.ToString();
        //----------------------------------------------------------------------
        trnfQuestItemInfo.Find("TextDescription").GetComponent<Text>().text = item.Description;
    }

    /// <summary>
    /// 아이템 정보 
    /// remark - 인벤토리창을 통한 아이템 정보창만 있음(상점에서는 뜨지 않도록 처리)
    /// </summary>
    public void ClickInventorySlot(bool isInventory, bool isTargetInven = false)
    {
        // The clicked button comes from the EventSystem's current selection, and the last three
        // characters of its name give the index: InvenItem045 gives 45 and item003 gives 3.
        // Inventory clicks index the character's inventory; trade clicks index the player's or the
        // other side's mirror array.
        GameObject btnObj = EventSystem.current.currentSelectedGameObject;
        int nSlotNo = int.Parse(btnObj.name.Substring(btnObj.name.Length - 3, 3));

        InventorySlot invenSlot;
        if (isInventory == true)
        {
            invenSlot = m_character.GetInventorySlot(nSlotNo);
        }
        else
        {
            if (isTargetInven == false)
            {
                invenSlot = m_arrMyInvenSlot[nSlotNo];
            }
            else
            {
                invenSlot = m_arrTargetInvenSlot[nSlotNo];
            }
        }

        //현재 선택하고 있는 장비
        if (invenSlot != null)
        {
            // Only a real slot becomes the selection. An empty slot leaves the previous
            // SelectedInventorySlot and m_nItemCount unchanged.
            m_nItemCount = invenSlot.Count;
            SelectedInventorySlot = invenSlot;
        }

        if (invenSlot == null)
        {
            //확장 슬롯 클릭 시
            if (nSlotNo >= m_character.InventorySlotCount && !m_bIsConfirm)
            {
                // The extension popup is created on first use and then reused. This path is
                // reached only for an empty slot at or past the slot count while the trade is not
                // confirmed.
                if (m_popCharcPopupCtrl != null)
                {
                    m_popCharcPopupCtrl.OpenExtendSlot(nSlotNo);
                }
                else
                {
                    OnCreateCharacterPopup();
                    m_popCharcPopupCtrl.OpenExtendSlot(nSlotNo);
                }
            }
        }
        else if (invenSlot.SlotItemType == 1)
        {
            // Gear opens the gear or unidentified panel depending on Identified.
            OpenInventoryHeroGearInfo(invenSlot, isInventory, isTargetInven);
        }
        else // 아이템
        {
            // For items, the dim overlay on the clicked button tells whether the item is already
            // registered or Owned, which decides the buttons offered.
            if (!btnObj.transform.Find("ImageItemDim").gameObject.activeSelf)
            {
                OpenInventoryHeroItemInfo(invenSlot, isInventory, isTargetInven);
            }
            else
            {
                OpenInventoryHeroItemInfo(invenSlot, isInventory, isTargetInven, true);
            }
        }
    }

    /// <summary>
    /// 인벤토리 장비 정보
    /// </summary>
    /// <param name="inven"></param>
    private void OpenInventoryHeroGearInfo(InventorySlot inven, bool isInventory, bool isTargetInven = false)
    {
        // All five sub-panels are hidden first, and then only those for this gear are shown.
        DisplayEquipmentPopup();
        HeroGear heroGear = inven.SlotItem as HeroGear;

        Transform trnfEqmtInfoOpts = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions"); //옵션 보기 화면
        Transform trnfInfoGear = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo"); // 장비 정보 화면
        Transform trnfInfoItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo"); // 아이템 정보 화면
        Transform trnfQuestItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageQuestItemInfo"); //퀘스트 정보 화면
        Transform trnfUndefinedItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem");

        trnfEqmtInfoOpts.gameObject.SetActive(false);
        trnfInfoGear.gameObject.SetActive(false);
        trnfInfoItem.gameObject.SetActive(false);
        trnfQuestItemInfo.gameObject.SetActive(false);
        trnfUndefinedItemInfo.gameObject.SetActive(false);
        // 인벤토리 장비 정보
        if (heroGear.Identified)
        {
            trnfEqmtInfoOpts.gameObject.SetActive(true);
            trnfInfoGear.gameObject.SetActive(true);
            
            //거래할 장비는 넣고 빼는 기능만 나오도록 한다.
            if (heroGear.Owned == false)
            {
                // Owned gear gets no buttons. Otherwise the row is hidden for the other side's
                // slots, with In shown for inventory clicks and Out for the player's own trade
                // slots.
                if (isTargetInven == false)
                {
                    trnfInfoGear.Find("Buttons").gameObject.SetActive(true);
                }
                else
                {
                    trnfInfoGear.Find("Buttons").gameObject.SetActive(false);
                }

                if (isInventory)
                {
                    trnfInfoGear.Find("Buttons/ButtonIn").gameObject.SetActive(true);
                    trnfInfoGear.Find("Buttons/ButtonOut").gameObject.SetActive(false);
                }
                else
                {
                    trnfInfoGear.Find("Buttons/ButtonIn").gameObject.SetActive(false);
                    trnfInfoGear.Find("Buttons/ButtonOut").gameObject.SetActive(true);
                }
            }
            else
            {
                trnfInfoGear.Find("Buttons").gameObject.SetActive(false);
            }
            // true enables the up/down arrow and the comparison with the equipped gear.
            DisplayHeroGear(heroGear, true);
        }
        // 인벤토리 미확인 장비 정보
        else
        {
            // The unidentified panel skips the Owned check; its buttons follow only the two flags.
            trnfUndefinedItemInfo.gameObject.SetActive(true);
            var trnfinfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem");
            trnfinfo.gameObject.SetActive(true);

            m_trnfEqmtInfo.gameObject.SetActive(true);
            trnfEqmtInfoOpts.gameObject.SetActive(false);
            trnfInfoGear.gameObject.SetActive(false);
            trnfInfoItem.gameObject.SetActive(false);
            trnfQuestItemInfo.gameObject.SetActive(false);
            
            // 미확인 장비 속성값
            Debug.Log(isTargetInven);

            if (isTargetInven == false)
            {
                trnfinfo.Find("Buttons").gameObject.SetActive(true);
            }
            else
            {
                trnfinfo.Find("Buttons").gameObject.SetActive(false);
            }


            if (isInventory)
            {
                trnfinfo.Find("Buttons/ButtonIn").gameObject.SetActive(true);
                trnfinfo.Find("Buttons/ButtonOut").gameObject.SetActive(false);
            }
            else
            {
                trnfinfo.Find("Buttons/ButtonIn").gameObject.SetActive(false);
                trnfinfo.Find("Buttons/ButtonOut").gameObject.SetActive(true);
            }


            // 이름 보여주기
            trnfinfo.Find("ItemName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], heroGear.ItemName);
            //------------------------- 이미지 처리 --------------------------------
            var traItemPic = trnfinfo.Find("Item");
            traItemPic.Find("ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
            if (heroGear.Owned)
            {
                traItemPic.Find("ImageBelong").gameObject.SetActive(true);
            }
            else
            {
                traItemPic.Find("ImageBelong").gameObject.SetActive(false);
            }
            traItemPic.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            traItemPic.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], heroGear.Tier);
            // GearType below 200 shows the hand and weapon-type rows, the same threshold
            // DisplayHeroGear uses.
            if (heroGear.GearType < 200)
            {
                traItemPic.Find("TextHand").gameObject.SetActive(true);
                traItemPic.Find("Image").gameObject.SetActive(true);
                traItemPic.Find("TextWeapon").gameObject.SetActive(true);

                if (heroGear.TwoHand)
                {
                    traItemPic.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
                }
                else
                {
                    traItemPic.Find("TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
                }

                traItemPic.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
            }
            else
            {
                traItemPic.Find("TextHand").gameObject.SetActive(false);
                traItemPic.Find("Image").gameObject.SetActive(false);
                traItemPic.Find("TextWeapon").gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// 인벤토리 아이템 정보
    /// </summary>
    /// <param name="inven"></param>
    private void OpenInventoryHeroItemInfo(InventorySlot inven, bool isInventory, bool isTargetInven = false, bool isRegistered = false)
    {
        // Type 14 items go to the quest panel. All others go to the regular item panel, where the
        // buttons and count row depend on where the click came from.
        DisplayEquipmentPopup();
        HeroItem heroItem = inven.SlotItem as HeroItem;

        Transform trnfEqmtInfoOpts = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions"); //옵션 보기 화면
        Transform trnfInfoGear = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo"); // 장비 정보 화면
        Transform trnfInfoItem = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo"); // 아이템 정보 화면
        Transform trnfQuestItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageQuestItemInfo"); // 퀘스트 정보 화면
        Transform trnfUndefinedItemInfo = m_trnfEqmtInfo.Find("EquipmentInfo/ImageUndefinedItem");

        if (heroItem.Item.ItemType == 14)// 퀘스트
        {
            trnfEqmtInfoOpts.gameObject.SetActive(false);
            trnfInfoGear.gameObject.SetActive(false);
            trnfInfoItem.gameObject.SetActive(false);
            trnfQuestItemInfo.gameObject.SetActive(true);
            trnfUndefinedItemInfo.gameObject.SetActive(false);
            DisplayQuestHeroItemInfo(heroItem, inven.Count, heroItem.Owned);
        }
        else
        {
            trnfEqmtInfoOpts.gameObject.SetActive(false);
            trnfInfoGear.gameObject.SetActive(false);
            trnfInfoItem.gameObject.SetActive(true);
            trnfQuestItemInfo.gameObject.SetActive(false);
            trnfUndefinedItemInfo.gameObject.SetActive(false);
            //거래할 아이템은 넣고 빼기만 할 수 있도록 한다.
            if (heroItem.Owned == false)
            {
                // Inventory clicks offer In unless the item is already registered. The player's
                // own trade slots offer Out, and the other side's slots offer neither.
                if (isInventory)
                {
                    if (isRegistered)
                    {
                        trnfInfoItem.Find("Buttons/ButtonIn").gameObject.SetActive(false);
                        trnfInfoItem.Find("Buttons/ButtonOut").gameObject.SetActive(false);
                    }
                    else
                    {
                        trnfInfoItem.Find("Buttons/ButtonIn").gameObject.SetActive(true);
                        trnfInfoItem.Find("Buttons/ButtonOut").gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (isTargetInven)
                    {
                        trnfInfoItem.Find("Buttons/ButtonIn").gameObject.SetActive(false);
                        trnfInfoItem.Find("Buttons/ButtonOut").gameObject.SetActive(false);
                    }
                    else
                    {
                        trnfInfoItem.Find("Buttons/ButtonIn").gameObject.SetActive(false);
                        trnfInfoItem.Find("Buttons/ButtonOut").gameObject.SetActive(true);
                    }
                }

                // The count row shows only for stacks above one that are clicked in the inventory
                // and not yet registered. The panel height follows: 720 with the row, 582 when
                // registered or Owned, 662 for trade-area clicks and single items.
                if (inven.Count > 1)
                {
                    if (isInventory)
                    {
                        if (isRegistered)
                        {
                            trnfInfoItem.Find("SellDiv/TextCount").gameObject.SetActive(false);
                            trnfInfoItem.GetComponent<LayoutElement>().preferredHeight = 582; //기본 크기
                        }
                        else
                        {
                            trnfInfoItem.Find("SellDiv/TextCount").gameObject.SetActive(true);
                            trnfInfoItem.GetComponent<LayoutElement>().preferredHeight = 720; //기본 크기
                        }
                    }
                    else
                    {
                        trnfInfoItem.Find("SellDiv/TextCount").gameObject.SetActive(false);
                        trnfInfoItem.GetComponent<LayoutElement>().preferredHeight = 662; //기본 크기
                    }
                }
                else
                {
                    trnfInfoItem.Find("SellDiv/TextCount").gameObject.SetActive(false);
                    trnfInfoItem.GetComponent<LayoutElement>().preferredHeight = 662; //기본 크기
                }
            }
            else
            {
                trnfInfoItem.Find("SellDiv/TextCount").gameObject.SetActive(false);
                trnfInfoItem.Find("Buttons/ButtonIn").gameObject.SetActive(false);
                trnfInfoItem.Find("Buttons/ButtonOut").gameObject.SetActive(false);
                trnfInfoItem.GetComponent<LayoutElement>().preferredHeight = 582; //기본 크기
            }
            // Resets m_nItemCount to 1 and redraws the panel.
            DisplayHeroItem(heroItem, inven.Count, heroItem.Owned);
        }
    }

    //상대방 거래 확인 블락
    private void OnLockDeal()
    {
        _gameUI.SendTradeLock();
    }

    /// <summary>
    /// Applies the player's own lock: it sets the flag OnDeal checks, shows both lock marks and
    /// disables the lock button so it cannot be pressed again.
    /// </summary>
    public void UpdateLockDeal()
    {
        m_bIsMineLock = true;
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonLock/Image").gameObject.SetActive(true);
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonLock").GetComponent<Button>().interactable = false;
        m_trnfInven.Find("ImageLeft/ImageMyInven/ImageLock").gameObject.SetActive(true);
    }

    /// <summary>
    /// Applies the other side's lock; only the flag and that side's lock mark change.
    /// </summary>
    public void OnTargetLockDeal()
    {
        m_bIsTargetLock = true;
        m_trnfInven.Find("ImageLeft/ImageTargetInven/ImageLock").gameObject.SetActive(true);
    }

    /// <summary>
    /// Checks locally before sending: both sides must be locked, and the player must have room for
    /// every slot the other side offers.
    /// </summary>
    private void OnDeal()
    {
        //Lock 확인
        if (m_bIsMineLock == false || m_bIsTargetLock == false)
        {
            _gameUI.DisplayToastMessage(Config.instance.Dic["A22_TXT_016"], 0, ToastPosition.Center);
        }
        else
        {
            //인벤토리 슬롯 확인
            int nSlotCount = 0;
            // Each non-null entry counts as one inventory slot, whatever its stack size.
            for (int i = 0; i < m_arrTargetInvenSlot.Length; i++)
            {
                if (m_arrTargetInvenSlot[i] != null)
                    nSlotCount += 1;
            }

            // Free space is InventorySlotCount minus the number of occupied entries. For example,
            // 40 slots with 37 used leave 3, so 4 offered slots show the space toast and nothing
            // is sent.
            if (nSlotCount > (Config.instance.SelectedPlayCharacter.InventorySlotCount - Config.instance.SelectedPlayCharacter.InventoryList.Count))
            {
                _gameUI.DisplayToastMessage(Config.instance.Dic["A22_TXT_019"], 0, ToastPosition.Center);
            }
            else
            {
                _gameUI.SendTradeConfirm();
            }
        }
    }

    /// <summary>
    /// Marks the trade as confirmed and swaps the Deal button for Cancel. m_bIsConfirm also blocks
    /// the extension popup.
    /// </summary>
    public void UpdateOnDeal()
    {
        m_bIsConfirm = true;
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDealCancel").gameObject.SetActive(true);
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDeal").gameObject.SetActive(false);
    }

    private void OnDealCancel()
    {
        _gameUI.SendTradeConfirmCancel();
    }

    /// <summary>
    /// Undoes UpdateOnDeal: it clears the flag and brings back the Deal button.
    /// </summary>
    public void UpdateOnDealCancel()
    {
        m_bIsConfirm = false;
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDealCancel").gameObject.SetActive(false);
        m_trnfInven.Find("ImageLeft/ImageBottom/ButtonDeal").gameObject.SetActive(true);
    }
    /// <summary>
    /// 장비 or 옵션 정보창 닫기
    /// </summary>
    private void CloseEquipmentInfo()
    {
        m_trnfEqmtInfo.gameObject.SetActive(false);
    }
    #region 장비 정보
    /// <summary>
    /// 장비 정보 보기
    /// </summary>
    private void DisplayHeroGear(HeroGear heroGear, bool bInven)
    {
        // Fills the gear panel and the options view in order: header, wear conditions, up to three
        // base stats, comparison with equipped gear, rare options, attribute enchant, runes and
        // bless. Option rows are clones of m_trnfOptPref, and old clones are destroyed first.
        Transform trnfInfoGear = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentInfo");

        trnfInfoGear.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
        var gText = trnfInfoGear.Find("Item/TextBattlePower/Text").GetComponent<Text>();
        gText.text = heroGear.BattlePoint.ToString("#,##0");
        trnfInfoGear.Find("Item/TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);
        if (heroGear.GearType < 200)
        {
            trnfInfoGear.Find("Item/TextHand").gameObject.SetActive(true);
            trnfInfoGear.Find("Item/Image").gameObject.SetActive(true);
            trnfInfoGear.Find("Item/TextWeapon").gameObject.SetActive(true);
            if (heroGear.TwoHand == true)
            {
                trnfInfoGear.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_206"];
            }
            else
            {
                trnfInfoGear.Find("Item/TextHand").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_205"];
            }
        }
        else
        {
            trnfInfoGear.Find("Item/TextHand").gameObject.SetActive(false);
            trnfInfoGear.Find("Item/Image").gameObject.SetActive(false);
            trnfInfoGear.Find("Item/TextWeapon").gameObject.SetActive(false);
        }
        // bInven false turns off the arrow in the header picture and, further down, skips the
        // equipped comparison.
        if (bInven)
        {
            DisplayHeroGearImage(trnfInfoGear.Find("Item"), heroGear);
        }
        else
        {
            DisplayHeroGearImage(trnfInfoGear.Find("Item"), heroGear, false);
        }
        // 착용조건
        string sRBgGroup = Config.instance.Dic["A03_TXT_057"];
        string sOtBgGroupStyle = "FF0000";
        var traCondition = trnfInfoGear.Find("TextOption");
        // CharacterId 0 or the character's own id shows the class row normally. Otherwise both
        // parts are wrapped by the A03_TXT_211 format with color FF0000.
        if ((heroGear.CharacterId == 0) || (heroGear.CharacterId == m_character.CharacterId))
        {
            traCondition.Find("TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
            traCondition.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;
        }
        else
        {
            traCondition.Find("TextJob").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sOtBgGroupStyle, sRBgGroup);
            traCondition.Find("TextJob/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sOtBgGroupStyle,  heroGear.CharacterName);
        }
        // The level row compares RequiredHeroLevel with Level, not TotalLevel, and uses the same
        // FF0000 wrapping when Level is too low.
        if (heroGear.RequiredHeroLevel <= m_character.Level)
        {
            traCondition.Find("TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
            traCondition.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel);
        }
        else
        {
            traCondition.Find("TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sOtBgGroupStyle, Config.instance.Dic["A03_TXT_058"]);
            traCondition.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sOtBgGroupStyle, string.Format(Config.instance.Dic["A03_TXT_059"], heroGear.RequiredHeroLevel));
        }
        // 옵션 표시
        for (int i = 0; i < 3; i++)
        {
            // All three base-stat rows are hidden first. They are then filled in the fixed order
            // below, with nCnt as the next free row.
            traCondition.Find("TextOpt" + (i + 1)).gameObject.SetActive(false);
        }
        int nCnt = 1;
        if (heroGear.Strength > 0)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(1);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.Strength));
            ++nCnt;
        }
        if (heroGear.Agility > 0)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(2);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.Agility));
            ++nCnt;
        }
        if (heroGear.Stamina > 0)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(4);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.Stamina));
            ++nCnt;
        }
        // From here on each stat checks nCnt < 4, so at most three rows are used; the first three
        // checks cannot pass row 3 without it. For example, positive Strength, Agility and
        // Intelligence fill rows 1 to 3, and a positive MaxHp is then skipped.
        if (heroGear.Intelligence > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(3);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.Intelligence));
            ++nCnt;
        }
        if (heroGear.MaxHp > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(5);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(5, heroGear.MaxHp));
            ++nCnt;
        }
        if (heroGear.MaxMp > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(6);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(6, heroGear.MaxMp));
            ++nCnt;
        }
        if (heroGear.PhysicalOffense > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(7);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(7, heroGear.PhysicalOffense));
            ++nCnt;
        }
        if (heroGear.MagicalOffense > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(8);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(8, heroGear.MagicalOffense));
            ++nCnt;
        }
        if (heroGear.PhysicalDefense > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(9);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(9, heroGear.PhysicalDefense));
            ++nCnt;
        }
        if (heroGear.MagicalDefense > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(10);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(10, heroGear.MagicalDefense));
            ++nCnt;
        }
        if (heroGear.Accuracy > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(11);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(11, heroGear.Accuracy));
            ++nCnt;
        }
        if (heroGear.Dodge > 0 && nCnt < 4)
        {
            {
                traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
                traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(12);
                traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(12, heroGear.Dodge));
                ++nCnt;
            }
        }
        if (heroGear.Critical > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(13);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.Critical));
            ++nCnt;
        }
        if (heroGear.Block > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(14);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(14, heroGear.Block));
            ++nCnt;
        }
        if (heroGear.AttackSpeed > 0 && nCnt < 4)
        {
            Debug.Log(heroGear.AttackSpeed);
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(15);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(15, heroGear.AttackSpeed));
            ++nCnt;
        }
        if (heroGear.MoveSpeed > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(16);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(16, heroGear.MoveSpeed));
            ++nCnt;
        }
        if (heroGear.PhysicalOffenseAmp > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(17);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(17, heroGear.PhysicalOffenseAmp));
            ++nCnt;
        }
        if (heroGear.MagicalOffenseAmp > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(18);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(18, heroGear.MagicalOffenseAmp));
            ++nCnt;
        }
        if (heroGear.PhysicalDefenseAmp > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(29);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(29, heroGear.PhysicalDefenseAmp));
            ++nCnt;
        }
        if (heroGear.MagicalDefenseAmp > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(30);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(30, heroGear.MagicalDefenseAmp));
            ++nCnt;
        }
        if (heroGear.HpAmp > 0 && nCnt < 4)
        {
            traCondition.Find("TextOpt" + nCnt).gameObject.SetActive(true);
            traCondition.Find("TextOpt" + nCnt).GetComponent<Text>().text = Config.instance.GetAttrName(19);
            traCondition.Find("TextOpt" + nCnt + "/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(19, heroGear.HpAmp));
            ++nCnt;
        }

        // 분해
        trnfInfoGear.Find("Item/TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
        var tText = trnfInfoGear.Find("TextDisassemble/Text").GetComponent<Text>();
        tText.text = heroGear.MagicPowderCount.ToString("#,##0");
        // TextOptionChange
        var trnfOptChange = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        trnfOptChange.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];
        // Every old comparison row is removed. DestroyImmediate detaches the child at once, so
        // index 0 is the next one on each pass.
        int nOptCount = trnfOptChange.childCount;
        for (int i = 0; i < nOptCount; i++)
        {
            DestroyImmediate(trnfOptChange.GetChild(0).gameObject);
        }
        if (bInven)
        {
            trnfOptChange.gameObject.SetActive(true);
            int nSlotNo = heroGear.EquippedSlotId;
            HeroGear heroGearEquipped = m_character.GetEquippedHeroGear(nSlotNo);
            HeroGear heroGearEquippedLeft = null;
            // For slots 2 and 4, the paired slot 3 or 5 is used only when the first is empty,
            // unlike the arrow check, which takes the weaker of the two.
            if (nSlotNo == 2 || nSlotNo == 4)
            {
                heroGearEquippedLeft = m_character.GetEquippedHeroGear(nSlotNo + 1);
                if (heroGearEquipped == null && heroGearEquippedLeft != null)
                {
                    heroGearEquipped = heroGearEquippedLeft;
                }
            }
            // With nothing equipped to compare against, the comparison heading and its divider are
            // hidden.
            if (heroGearEquipped == null)
            {
                trnfOptChange.gameObject.SetActive(false);
                m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(false);
            }
            else
            {
                trnfOptChange.gameObject.SetActive(true);
                m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit1").gameObject.SetActive(true);
                // Each difference is this gear minus the equipped one. Gains are drawn in sColor1
                // and losses in sColor2, and a zero difference adds no row.
                string sColor1 = "74E521";
                string sColor2 = "FF0000";
                float fValue = 0;
                //힘
                fValue = heroGear.TotalStrength - heroGearEquipped.TotalStrength;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 1, fValue, sColor1, sColor2);
                }
                // 민첩성
                fValue = heroGear.TotalAgility - heroGearEquipped.TotalAgility;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 2, fValue, sColor1, sColor2);
                }
                // 지력
                fValue = heroGear.TotalIntelligence - heroGearEquipped.TotalIntelligence;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 3, fValue, sColor1, sColor2);
                }
                // 체력
                fValue = heroGear.TotalStamina - heroGearEquipped.TotalStamina;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 4, fValue, sColor1, sColor2);
                }
                // 최대 Hp
                fValue = heroGear.TotalMaxHp - heroGearEquipped.TotalMaxHp;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 5, fValue, sColor1, sColor2);
                }
                // 최대 Mp
                fValue = heroGear.TotalMaxMp - heroGearEquipped.TotalMaxMp;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 6, fValue, sColor1, sColor2);
                }
                // 물리공격력
                fValue = heroGear.TotalPhysicalOffense - heroGearEquipped.TotalPhysicalOffense;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 7, fValue, sColor1, sColor2);
                }
                // 마법공격력
                fValue = heroGear.TotalMagicalOffense - heroGearEquipped.TotalMagicalOffense;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 8, fValue, sColor1, sColor2);
                }
                // 물리방어력
                fValue = heroGear.TotalPhysicalDefense - heroGearEquipped.TotalPhysicalDefense;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 9, fValue, sColor1, sColor2);
                }
                // 마법방어력
                fValue = heroGear.TotalMagicalDefense - heroGearEquipped.TotalMagicalDefense;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 10, fValue, sColor1, sColor2);
                }
                // 명중
                fValue = heroGear.TotalAccuracy - heroGearEquipped.TotalAccuracy;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 11, fValue, sColor1, sColor2);
                }
                // 회피
                fValue = heroGear.TotalDodge - heroGearEquipped.TotalDodge;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 12, fValue, sColor1, sColor2);

                }
                // 크리티컬
                fValue = heroGear.TotalCritical - heroGearEquipped.TotalCritical;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 13, fValue, sColor1, sColor2);

                }
                // 블락
                fValue = heroGear.TotalBlock - heroGearEquipped.TotalBlock;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 14, fValue, sColor1, sColor2);

                }
                // 공격 속도
                fValue = heroGear.TotalAttackSpeed - heroGearEquipped.TotalAttackSpeed;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 15, fValue, sColor1, sColor2);
                }
                // 이동 속도
                fValue = heroGear.TotalMoveSpeed - heroGearEquipped.TotalMoveSpeed;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 16, fValue, sColor1, sColor2);
                }
                // 물리공격력(%)
                fValue = (heroGear.TotalPhysicalOffenseAmp - heroGearEquipped.TotalPhysicalOffenseAmp) * 10000;
                // The Amp differences are multiplied by 10000 before formatting, so 0.05 becomes
                // 500. The HP, MP and defense Amp comparisons below are scaled the same way.
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 17, fValue, sColor1, sColor2);
                }
                // 마법공격력(%)
                fValue = (heroGear.TotalMagicalOffenseAmp - heroGearEquipped.TotalMagicalOffenseAmp) * 10000;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 18, fValue, sColor1, sColor2);
                }
                // 체력 최대치(%)
                fValue = (heroGear.TotalHpAmp - heroGearEquipped.TotalHpAmp) * 10000;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 19, fValue, sColor1, sColor2);
                }
                // 마나 최대치(%)
                fValue = (heroGear.TotalMpAmp - heroGearEquipped.TotalMpAmp) * 10000;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 20, fValue, sColor1, sColor2);
                }
                // 초당 체력 회복
                fValue = heroGear.TotalHpPerSecond - heroGearEquipped.TotalHpPerSecond;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 21, fValue, sColor1, sColor2);
                }
                // 초당 마나 회복
                fValue = heroGear.TotalMpPerSecond - heroGearEquipped.TotalMpPerSecond;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 22, fValue, sColor1, sColor2);
                }
                // 타격시 체력 회복
                fValue = heroGear.TotalHpPerHit - heroGearEquipped.TotalHpPerHit;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 23, fValue, sColor1, sColor2);
                }
                // 피격시 마나 회복
                fValue = heroGear.TotalMpPerHit - heroGearEquipped.TotalMpPerHit;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 24, fValue, sColor1, sColor2);
                }
                //추가 데미지
                fValue = heroGear.TotalAddDamage - heroGearEquipped.TotalAddDamage;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 25, fValue, sColor1, sColor2);
                }
                //데미지 감소
                fValue = heroGear.TotalDamageReduction - heroGearEquipped.TotalDamageReduction;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 26, fValue, sColor1, sColor2);
                }
                //데미지 반사
                fValue = heroGear.TotalOptDamageReflex - heroGearEquipped.TotalOptDamageReflex;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 27, fValue, sColor1, sColor2);
                }
                //모든 능력치
                fValue = heroGear.TotalAllStat - heroGearEquipped.TotalAllStat;
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 28, fValue, sColor1, sColor2);
                }
                //물리방어력(%)
                fValue = ((heroGear.TotalPhysicalDefenseAmp - heroGearEquipped.TotalPhysicalDefenseAmp) * 10000);
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 29, fValue, sColor1, sColor2);
                }
                //마법방어력(%)
                fValue = ((heroGear.TotalMagicalDefenseAmp - heroGearEquipped.TotalMagicalDefenseAmp) * 10000);
                if (fValue != 0)
                {
                    MakeTextOptRare(trnfOptChange, 30, fValue, sColor1, sColor2);
                }
            }
        }

        //자가 옵션
        var trnfOptRare = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
        // Rare options are the gear's own Opt values, each drawn as a row when positive.
        trnfOptRare.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
        int nRareCount = trnfOptRare.childCount;
        // Removes clones from the last child down to index 1 and keeps child 0. Afterwards, a
        // childCount below 2 means no option was added and TextNo is shown.
        for (int i = nRareCount - 1; i > 0; i--)
        {
            var tra = trnfOptRare.GetChild(i);
            DestroyImmediate(tra.gameObject);
        }
        trnfOptRare.Find("TextNo").gameObject.SetActive(false);
        // 힘
        if (heroGear.OptStrength > 0)
        {
            // Rare rows use MakeTextOptRare's default colors, so the color does not depend on the
            // value.
            MakeTextOptRare(trnfOptRare, 1, heroGear.OptStrength);
        }
        // 민첩성
        if (heroGear.OptAgility > 0)
        {
            MakeTextOptRare(trnfOptRare, 2, heroGear.OptAgility);
        }
        // 지력
        if (heroGear.OptIntelligence > 0)
        {
            MakeTextOptRare(trnfOptRare, 3, heroGear.OptIntelligence);
        }
        // 체력
        if (heroGear.OptStamina > 0)
        {
            MakeTextOptRare(trnfOptRare, 4, heroGear.OptStamina);
        }
        // 최대 Hp
        if (heroGear.OptMaxHp > 0)
        {
            MakeTextOptRare(trnfOptRare, 5, heroGear.OptMaxHp);
        }
        // 최대 Mp
        if (heroGear.OptMaxMp > 0)
        {
            MakeTextOptRare(trnfOptRare, 6, heroGear.OptMaxMp);
        }
        // 물리공격력
        if (heroGear.OptPhysicalOffense > 0)
        {
            MakeTextOptRare(trnfOptRare, 7, heroGear.OptPhysicalOffense);
        }
        // 마법공격력
        if (heroGear.OptMagicalOffense > 0)
        {
            MakeTextOptRare(trnfOptRare, 8, heroGear.OptMagicalOffense);
        }
        // 물리방어력
        if (heroGear.OptPhysicalDefense > 0)
        {
            MakeTextOptRare(trnfOptRare, 9, heroGear.OptPhysicalDefense);
        }
        // 마법방어력
        if (heroGear.OptMagicalDefense > 0)
        {
            MakeTextOptRare(trnfOptRare, 10, heroGear.OptMagicalDefense);
        }
        // 명중
        if (heroGear.OptAccuracy > 0)
        {
            MakeTextOptRare(trnfOptRare, 11, heroGear.OptAccuracy);
        }
        // 회피
        if (heroGear.OptDodge > 0)
        {
            MakeTextOptRare(trnfOptRare, 12, heroGear.OptDodge);
        }
        // 크리티컬
        if (heroGear.OptCritical > 0)
        {
            MakeTextOptRare(trnfOptRare, 13, heroGear.OptCritical);
        }
        // 블락
        if (heroGear.OptBlock > 0)
        {
            MakeTextOptRare(trnfOptRare, 14, heroGear.OptBlock);
        }
        // 공격 속도
        if (heroGear.OptAttackSpeed > 0)
        {
            MakeTextOptRare(trnfOptRare, 15, heroGear.OptAttackSpeed);
        }
        // 이동 속도
        if (heroGear.OptMoveSpeed > 0)
        {
            MakeTextOptRare(trnfOptRare, 16, heroGear.OptMoveSpeed);
        }
        // 물리공격력(%)
        if (heroGear.OptPhysicalOffenseAmp > 0)
        {
            MakeTextOptRare(trnfOptRare, 17, heroGear.OptPhysicalOffenseAmp);
        }
        // 마법공격력(%)
        if (heroGear.OptMagicalOffenseAmp > 0)
        {
            MakeTextOptRare(trnfOptRare, 18, heroGear.OptMagicalOffenseAmp);
        }
        // 체력 최대치(%)
        if (heroGear.OptHpAmp > 0)
        {
            MakeTextOptRare(trnfOptRare, 19, heroGear.OptHpAmp);
        }
        // 마나 최대치(%)
        if (heroGear.OptMpAmp > 0)
        {
            MakeTextOptRare(trnfOptRare, 20, heroGear.OptMpAmp);
        }
        // 초당 체력 회복
        if (heroGear.OptHpPerSecond > 0)
        {
            MakeTextOptRare(trnfOptRare, 21, heroGear.OptHpPerSecond);
        }
        // 초당 마나 회복
        if (heroGear.OptMpPerSecond > 0)
        {
            MakeTextOptRare(trnfOptRare, 22, heroGear.OptMpPerSecond);
        }
        // 타격시 체력 회복
        if (heroGear.OptHpPerHit > 0)
        {
            MakeTextOptRare(trnfOptRare, 23, heroGear.OptHpPerHit);
        }
        // 피격시 마나 회복
        if (heroGear.OptMpPerHit > 0)
        {
            MakeTextOptRare(trnfOptRare, 24, heroGear.OptMpPerHit);
        }
        //추가 데미지
        if (heroGear.OptAddDamage > 0)
        {
            MakeTextOptRare(trnfOptRare, 25, heroGear.OptAddDamage);
        }
        //데미지 감소
        if (heroGear.OptDamageReduction > 0)
        {
            MakeTextOptRare(trnfOptRare, 26, heroGear.OptDamageReduction);
        }
        //데미지 반사
        if (heroGear.OptDamageReflex > 0)
        {
            MakeTextOptRare(trnfOptRare, 27, heroGear.OptDamageReflex);
        }
        //모든 능력치
        if (heroGear.OptAllStat > 0)
        {
            MakeTextOptRare(trnfOptRare, 28, heroGear.OptAllStat);
        }
        //물리방어력(%)
        if (heroGear.OptPhysicalDefenseAmp > 0)
        {
            MakeTextOptRare(trnfOptRare, 29, heroGear.OptPhysicalDefenseAmp);
        }
        //마법방어력(%)
        if (heroGear.OptMagicalDefenseAmp > 0)
        {
            MakeTextOptRare(trnfOptRare, 30, heroGear.OptMagicalDefenseAmp);
        }
        if (trnfOptRare.childCount < 2)
        {
            trnfOptRare.Find("TextNo").gameObject.SetActive(true);
        }
        // 속성
        var trnfContents = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        var trnfOptAttr = trnfContents.Find("TextOptionAttr");
        if (heroGear.attrEnchantEnabled == true)
        {
            // Grade data supplies the maximum attribute enchant level shown in the heading.
            int nMaxLevel = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
            trnfOptAttr.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, nMaxLevel);
            trnfOptAttr.gameObject.SetActive(true);
            trnfContents.Find("ImageSplit2").gameObject.SetActive(true);
            // At level 0 both attribute rows are hidden and TextNo shown. Otherwise up to two
            // entries of the level's attribute list fill TextAttr0 and TextAttr1.
            if (heroGear.AttrEnchantLevel == 0)
            {
                trnfOptAttr.Find("TextNo").gameObject.SetActive(true);
                for (int i = 0; i < 2; i++)
                {
                    trnfOptAttr.Find("TextAttr" + i).gameObject.SetActive(false);
                }
            }
            else
            {
                trnfOptAttr.Find("TextNo").gameObject.SetActive(false);
                List<GearAttrEnchantLevelAttr> gearAttrEnchantLevelAttrList = heroGear.GetGearAttrEnchantLevelAttrList();
                for (int i = 0; i < 2; i++)
                {
                    if (i < gearAttrEnchantLevelAttrList.Count)
                    {
                        var trnfAttr = trnfOptAttr.Find("TextAttr" + i);
                        trnfAttr.gameObject.SetActive(true);
                        trnfAttr.GetComponent<Text>().text = Config.instance.GetAttrName(gearAttrEnchantLevelAttrList[i].AttrId);
                        // The element icon is chosen by the gear type's material item id modulo
                        // 100.
                        trnfAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_" + (Config.instance.GearTypeList.Find(a => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100));
                        trnfAttr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(gearAttrEnchantLevelAttrList[i].AttrId, gearAttrEnchantLevelAttrList[i].Value));
                    }
                    else
                    {
                        trnfOptAttr.Find("TextAttr" + i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            trnfOptAttr.gameObject.SetActive(false);
            trnfContents.Find("ImageSplit2").gameObject.SetActive(false);
        }
        var trnfOptPiercing = trnfContents.Find("TextOptionPiercing");
        // 루비 적용 여부 - 그레이드 테이블의 루비 적용값도 true여야함(상위그레이드)
        var cu_grade = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade);
        // Runes show only when both the gear and its grade have rune enchant enabled.
        if (heroGear.RuneEnchantEnabled == true && cu_grade.RuneEnchantEnabled == true)
        {
            trnfOptPiercing.gameObject.SetActive(true); // 루비부분 표시함
            trnfContents.Find("ImageSplit3").gameObject.SetActive(true);

            trnfOptPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"]; //상 옵션
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == heroGear.GearType);
            trnfContents.Find("ImageSplit3").gameObject.SetActive(true);
            trnfOptPiercing.gameObject.SetActive(true);

            // Rows shown for an earlier gear with more runes are hidden first.
            for (int i = 0; i < trnfOptPiercing.childCount; ++i)
            {
                if (trnfOptPiercing.GetChild(i).name.StartsWith("TextP"))
                {
                    trnfOptPiercing.GetChild(i).gameObject.SetActive(false);
                }
            }
            // 랜덤 루비 기능 추가
            for (int i = 0; i < listRune.Count; ++i)
            {
                // Each rune defined for this gear type uses one row, TextP0, TextP1 and so on. The
                // prefab therefore needs at least as many TextP rows as the longest rune list.
                var trnfAttr = trnfOptPiercing.Find("TextP" + i);
                trnfAttr.gameObject.SetActive(true);
                var heroGearRune = heroGear.HeroGearRuneList.Find(a => a.RuneId == listRune[i].RuneId);
                // A rune the gear already has shows its attribute and value; one it lacks shows
                // the rune's base attribute with 0. In both cases the maximum comes from the
                // setting that matches gear, grade and rune, and a missing setting or a maximum of
                // 0 or less shows the "none" text.
                if (heroGearRune != null)
                {
                    trnfAttr.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
                    var gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == heroGearRune.RuneId);
                    trnfAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (gearRune.MaterialItemId % 100));
                    trnfAttr.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);

                    var gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
                    if (gearRuneEnchantSetting != null)
                    {
                        trnfAttr.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, gearRuneEnchantSetting.MaxValue));
                        if (gearRuneEnchantSetting.MaxValue <= 0)
                        {
                            trnfAttr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"]; // 없음
                        }
                    }
                    else
                    {
                        trnfAttr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"]; // 없음
                    }
                }
                else
                {
                    var gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == listRune[i].RuneId);
                    trnfAttr.GetComponent<Text>().text = Config.instance.GetAttrName(gearRune.AttrId);
                    trnfAttr.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (gearRune.MaterialItemId % 100));
                    trnfAttr.Find("Text").GetComponent<Text>().text = "0";

                    var gearRuneEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId);
                    if (gearRuneEnchantSetting != null)
                    {
                        trnfAttr.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(gearRune.AttrId, gearRuneEnchantSetting.MaxValue));
                        if (gearRuneEnchantSetting.MaxValue <= 0)
                        {
                            trnfAttr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"]; // 없음
                        }
                    }
                    else
                    {
                        trnfAttr.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"]; // 없음
                    }
                }
            }
        }
        else
        {
            trnfOptPiercing.gameObject.SetActive(false);
            trnfContents.Find("ImageSplit3").gameObject.SetActive(false);
        }

        // 블레스
        var trnfBless = m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionBless");
        trnfBless.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];
        // Bless shows a single row: the first positive stat in the order strength, agility,
        // stamina, intelligence, critical.
        if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStamina + heroGear.BlessStrength + heroGear.BlessCritical == 0)
        {
            trnfBless.gameObject.SetActive(false);
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(false);
        }
        else
        {
            trnfBless.gameObject.SetActive(true);
            m_trnfEqmtInfo.Find("EquipmentInfo/ImageEquipmentOptions/Scroll View/Viewport/Content/ImageSplit4").gameObject.SetActive(true);

            // 힘
            if (heroGear.BlessStrength > 0)
            {
                trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(1);
                trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(1, heroGear.BlessStrength));
            }
            // 민첩성
            else if (heroGear.BlessAgility > 0)
            {
                trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(2);
                trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(2, heroGear.BlessAgility));
            }
            // 체력
            else if (heroGear.BlessStamina > 0)
            {
                trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(4);
                trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(4, heroGear.BlessStamina));
            }
            // 지력
            else if (heroGear.BlessIntelligence > 0)
            {
                trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(3);
                trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(3, heroGear.BlessIntelligence));
            }
            // 크리티컬
            else if (heroGear.BlessCritical > 0)
            {
                trnfBless.Find("TextBless").GetComponent<Text>().text = Config.instance.GetAttrName(13);
                trnfBless.Find("TextBless/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(13, heroGear.BlessCritical));
            }
        }
    }
    #endregion 장비 정보

    #region 아이템 정보
    /// <summary>
    /// 아이템 정보 보기
    /// </summary>
    private void DisplayHeroItem(HeroItem heroItem, int nCount, bool bOwn)
    {
        // Starts the quantity at 1, overriding the full count ClickInventorySlot set. Offering a
        // stack therefore sends one unless the stepper raises it.
        m_nItemCount = 1;
        Transform trnfInfoGear = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo");

        trnfInfoGear.Find("ItemName").GetComponent<Text>().text = heroItem.Item.Name;

        // Type 22 uses the same grouped sprite and last-digit frame as in DisplayHeroItemImage.
        if (heroItem.Item.ItemType == 22)
        {
            trnfInfoGear.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + ((int)(heroItem.ItemId / 10) * 10).ToString());
            trnfInfoGear.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (heroItem.ItemId % 10).ToString("00"));
        }
        else
        {
            trnfInfoGear.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (heroItem.Item.ItemId).ToString());
            trnfInfoGear.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
        }
        trnfInfoGear.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
        trnfInfoGear.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];
        string sRBgStyle;
        string sOBgGroup;
        // The level row turns red and the lock shows only when a requirement exists and Level is
        // below it; slot icons compare TotalLevel instead.
        if ((heroItem.Item.CsRequiredHeroLevel != null) && (m_character.Level < heroItem.Item.CsRequiredHeroLevel))
        {
            sRBgStyle = "FF0000";
            sOBgGroup = Config.instance.Dic["A03_TXT_186"];
            trnfInfoGear.Find("Item/ImageItemLock").gameObject.SetActive(true);
            trnfInfoGear.Find("Item/TextLvl").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRBgStyle, sOBgGroup);
            trnfInfoGear.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sRBgStyle, string.Format(Config.instance.Dic["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel));
        }
        else
        {
            trnfInfoGear.Find("Item/ImageItemLock").gameObject.SetActive(false);
            trnfInfoGear.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];
            trnfInfoGear.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_059"], heroItem.Item.CsRequiredHeroLevel);
        }
        if (bOwn)
        {
            trnfInfoGear.Find("Item/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfInfoGear.Find("Item/ImageBelong").gameObject.SetActive(false);
        }
        // The count comes from SelectedInventorySlot rather than the nCount argument. When reached
        // through ClickInventorySlot, both refer to the clicked slot.
        if (SelectedInventorySlot.Count > 0)
        {
            trnfInfoGear.Find("Item/TextCount").gameObject.SetActive(true);
            trnfInfoGear.Find("Item/TextCount").GetComponent<Text>().text = SelectedInventorySlot.Count.ToString();
        }
        else
        {
            trnfInfoGear.Find("Item/TextCount").gameObject.SetActive(false);
        }
        trnfInfoGear.Find("Item/TextType").GetComponent<Text>().text = heroItem.Item.ItemTypeName;
        trnfInfoGear.Find("TextDescription").GetComponent<Text>().text = heroItem.Item.Description;
        trnfInfoGear.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = heroItem.Item.SellingPrice.ToString("#,##0");
        var btnPlus = trnfInfoGear.Find("SellDiv/TextCount/Stepper/ButtonPlus").GetComponent<Button>();
        // Clearing onClick here drops the sound listeners OnCreateEquipmentInfo added. Stepping
        // runs on the RepeatButton event and is not affected.
        btnPlus.onClick.RemoveAllListeners();
        var btnMinus = trnfInfoGear.Find("SellDiv/TextCount/Stepper/ButtonMinus").GetComponent<Button>();
        btnMinus.onClick.RemoveAllListeners();
        trnfInfoGear.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        // The stepper text restarts at m_nItemCount, and the steppers parse it back on each press.
        trnfInfoGear.Find("SellDiv/TextCount/Stepper/Text").GetComponent<Text>().text = m_nItemCount.ToString();
    }

    private void OnPutItemInventory()
    {
        // Asks for the selected slot to be taken out of the trade by its SlotNo, then closes the
        // popup.
        this._gameUI.SendTradeDeleteInventory(SelectedInventorySlot.SlotNo);
        
        CloseEquipmentInfo();
    }

    private void OnPutItemDealInven()
    {
        // Offers m_nItemCount units of the selected slot, then closes the popup.
        this._gameUI.SendTradeRegisterInventory(m_nItemCount, SelectedInventorySlot.SlotNo);
        //원하는 개수 보내기
        CloseEquipmentInfo();
    }
    #endregion 아이템 정보

    /// <summary>
    /// 슬롯 확장
    /// </summary>
    private void OnExtendInvenSlots(int nSlotNo)
    {
        // Forwards the chosen slot with the Deal reason and closes the popup. The grid itself
        // changes only in UpdateExtendInvenSlot.
        ExtendInvenSlots.Invoke((int)ExtendInventorySlotReason.Deal, nSlotNo);
        m_popCharcPopupCtrl.CloseExtendSlot();
    }

    /// <summary>
    /// 슬롯 확장 업데이트 
    /// </summary>
    public void UpdateExtendInvenSlot()
    {
        int nPage = (Config.instance.SelectedPlayCharacter.InventorySlotCount - 1) / 20;
        // Below 100 slots, the new first unusable slot, at index InventorySlotCount, gets the
        // extension icon. For example, growing to 48 slots marks InvenItem048 in Grid2.
        if (Config.instance.SelectedPlayCharacter.InventorySlotCount < 100)
        {
            var trnfList = m_trnfInven.Find("ImageRight/ImageInventory/List/Grid" + (Config.instance.SelectedPlayCharacter.InventorySlotCount / 20));
            var trnfSlot = trnfList.Find("InvenItem" + Config.instance.SelectedPlayCharacter.InventorySlotCount.ToString("000"));
            var imgSlot = trnfSlot.Find("ImageEquipment").GetComponent<Image>();
            imgSlot.sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "btn_add"); // 확장아이콘
            imgSlot.SetNativeSize();
        }

        // Walks back from the last usable slot, hiding its icon and removing any notice mark, and
        // stops at the slot whose sprite is still btn_add, the former extension slot. Going from
        // 47 to 48 slots clears only slot 47; going from 47 to 50 clears slots 49, 48 and 47.
        int nSortCount = Config.instance.SelectedPlayCharacter.InventorySlotCount - 1;
        // 확장 정렬
        for (int i = nSortCount; i >= 0; i--)
        {
            var trnfList = m_trnfInven.Find("ImageRight/ImageInventory/List/Grid" + i / 20);
            var trnfSlot = trnfList.Find("InvenItem" + i.ToString("000"));
            var trnfImage = trnfSlot.Find("ImageEquipment");
            trnfImage.gameObject.SetActive(false);
            if (trnfImage.childCount > 0)
            {
                UnityEngine.GameObject.Destroy(trnfImage.GetChild(0).gameObject);
            }
            if (trnfImage.GetComponent<Image>().sprite.name == "btn_add")
            {
                break;
            }
        }
        // Rewrites all balance readouts from the character after the extension.
        InitUserProperty();
    }

    /// <summary>
    /// 인벤토리 정렬
    /// </summary>
    public void OnArrangeInventory()
    {
        ArrangeInventory.Invoke((int)ArrangeInventoryReason.Deal);
    }

    public void UpdateInventorySlotAll()
    {
        // Redraws every usable slot. Slots on pages not built yet are skipped by
        // UpdateInventorySlot.
        for (int i = 0; i < m_character.InventorySlotCount; i++)
        {
            UpdateInventorySlot(i);
        }
    }

    /// <summary>
    /// 인벤토리 업데이트
    /// </summary>
    public void UpdateInventorySlot(int nSlotNo, bool isRegistered = false)
    {
        // Only a grid that already has slots is updated; an unbuilt page reads current data when
        // it is built. The slot is reset first and then drawn from the character's inventory, and
        // isRegistered is passed on to dim a registered item.
        var trnfList = m_trnfInven.Find("ImageRight/ImageInventory/List/Grid" + nSlotNo / 20);
        if (trnfList.childCount > 0)
        {
            var trnfSlot = trnfList.Find("InvenItem" + nSlotNo.ToString("000"));
            var inventorySlot = m_character.InventoryList.Find(a => a.SlotNo == nSlotNo);

            if (inventorySlot == null)
            {
                ResetSlot(trnfSlot);
            }
            else
            {
                ResetSlot(trnfSlot);
                if (inventorySlot.SlotItemType == 1)
                {
                    DisplayInventoryHeroGear(trnfSlot, inventorySlot);
                }
                else
                {
                    DisplayInventoryItem(trnfSlot, inventorySlot, isRegistered);
                }
            }
        }
    }

    /// <summary>
    /// 거래창 내인벤토리 슬롯 업데이트
    /// </summary>
    public void UpdateDealMyInventorySlot(InventorySlot invenSlot, int nSlotNo)
    {
        // nSlotNo is one-based: slot 1 is stored at index 0 and drawn on item000. A null entry
        // clears both the mirror entry and the view.
        var trnfList = m_trnfInven.Find("ImageLeft/ImageMyInven/ImageItemList");
        if (trnfList.childCount > 0)
        {
            var trnfSlot = trnfList.Find("item" + (nSlotNo - 1).ToString("000"));
            m_arrMyInvenSlot[nSlotNo - 1] = invenSlot;
            if (invenSlot == null)
            {
                ResetSlot(trnfSlot);
            }
            else
            {
                ResetSlot(trnfSlot);
                if (invenSlot.SlotItemType == 1)
                {
                    DisplayInventoryHeroGear(trnfSlot, invenSlot);
                }
                else
                {
                    DisplayInventoryItem(trnfSlot, invenSlot);
                }
            }
        }
    }

    /// <summary>
    /// 거래창 상대방 인벤토리 슬롯 업데이트
    /// </summary>
    public void UpdateDealTargetInventorySlot(InventorySlot invenSlot, int nSlotNo)
    {
        // Same as the player's side, for the other side's offer. These entries are what OnDeal
        // counts for the free-space check.
        var trnfList = m_trnfInven.Find("ImageLeft/ImageTargetInven/ImageItemList");
        if (trnfList.childCount > 0)
        {
            var trnfSlot = trnfList.Find("item" + (nSlotNo - 1).ToString("000"));
            m_arrTargetInvenSlot[nSlotNo - 1] = invenSlot;
            if (invenSlot == null)
            {
                ResetSlot(trnfSlot);
            }
            else
            {
                ResetSlot(trnfSlot);
                if (invenSlot.SlotItemType == 1)
                {
                    DisplayInventoryHeroGear(trnfSlot, invenSlot);
                }
                else
                {
                    DisplayInventoryItem(trnfSlot, invenSlot);
                }
            }
        }
    }


    /// <summary>
    /// 슬롯 초기화
    /// </summary>
    /// <param name="trnfSlot"></param>
    private void ResetSlot(Transform trnfSlot)
    {
        // Hides every overlay and restores the grade 01 frame. ImageItemDim is left for the
        // Display methods to set.
        trnfSlot.Find("ImageOption").gameObject.SetActive(false);
        trnfSlot.Find("ImageEquipment").gameObject.SetActive(false);
        trnfSlot.Find("ImageBelong").gameObject.SetActive(false);
        trnfSlot.Find("UpDown").gameObject.SetActive(false);
        trnfSlot.Find("ImageItemLock").gameObject.SetActive(false);
        trnfSlot.Find("TextCount").gameObject.SetActive(false);
        trnfSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
        trnfSlot.Find("ImageItemDis").gameObject.SetActive(false);
    }

    public void StepperPlus()
    {
        // Reads the current quantity back from the stepper text and raises it by one, up to the
        // slot's count. For example, count 5 with text "5" stays at 5.
        Text textComponent = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
        HeroItem selectedHeroItem = SelectedInventorySlot.SlotItem as HeroItem;
        int nHasCnt = SelectedInventorySlot.Count;
        int nValue = int.Parse(textComponent.text);

        if (nValue < nHasCnt)
        {
            ++nValue;
            textComponent.text = nValue.ToString();
        }
        m_nItemCount = nValue;
    }

    public void StepperMinus()
    {
        Text textComponent = m_trnfEqmtInfo.Find("EquipmentInfo/ImageItemInfo/SellDiv/TextCount/Stepper/Text").GetComponent<Text>();
        HeroItem selectedHeroItem = SelectedInventorySlot.SlotItem as HeroItem;
        int nHasCnt = SelectedInventorySlot.Count;
        int nValue = int.Parse(textComponent.text);
        // The quantity never goes below 1. m_nItemCount is set from the shown value whether or not
        // it changed.
        if (nValue > 1)
        {
            --nValue;
            textComponent.text = nValue.ToString();
        }
        m_nItemCount = nValue;
    }

    /// <summary>
    /// 옵션 생성
    /// </summary>
    /// <param name="trnfParant"></param>
    /// <param name="attrid"></param>
    /// <param name="nValue"></param>
    private void MakeTextOptRare(Transform trnfParant, int attrid, float nValue, string sColor1 = "FFFFFF", string sColor2 = "FFFFFF")
    {
        // Clones one option row under the given parent. Zero or positive values use sColor1 and
        // A03_TXT_209; negative values use sColor2, A03_TXT_210 and the absolute value, so a
        // difference of -12 is written as 12 in that format.
        var traObj = Instantiate(m_trnfOptPref, trnfParant.position, Quaternion.identity) as Transform;
        var traRect = traObj.GetComponent<RectTransform>();

        traRect.SetParent(trnfParant);
        traRect.anchoredPosition3D = new Vector3(0, 0, 0);
        traRect.offsetMax = new Vector2(0, 1);
        traRect.offsetMin = new Vector2(0, 1);
        traRect.localScale = new Vector3(1, 1, 1);
        traRect.localEulerAngles = new Vector3(0, 0, 0);

        if (nValue >= 0)
        {
            traObj.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor1, Config.instance.GetAttrName(attrid));
            traObj.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], sColor1, Config.instance.FormatAttributeValue(attrid, nValue));
        }
        else
        {
            traObj.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor2, Config.instance.GetAttrName(attrid));
            traObj.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], sColor2, Config.instance.FormatAttributeValue(attrid, Mathf.Abs(nValue)));
        }
    }

    /// <summary>
    /// 사운드
    /// </summary>
    /// <param name="sSnd"></param>
    public void OnPlaySound(string sSnd)
    {
        // Invoke needs at least one subscriber to PlaySound; with none, the null delegate throws.
        PlaySound.Invoke(sSnd);
    }

    /// <summary>
    /// Lowers m_nTime once a second and redraws it on the outgoing dialog if that exists, otherwise
    /// on the incoming one. It has no end condition of its own; DisplayDealWindow stops it by name.
    /// </summary>
    IEnumerator StartTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            m_nTime--; 
            if (m_trnfRequest != null)
            {
                m_trnfRequest.Find("ImageInnerBackground/ImageTimer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_011"], m_nTime);
            }else if(m_trnfRequested != null)
            {
                m_trnfRequested.Find("ImageInnerBackground/ImageTimer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_011"], m_nTime);
            }
        }
    }

}
