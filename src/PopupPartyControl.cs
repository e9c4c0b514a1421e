/*
 * Runs a party popup with three tabs (the player's own party, nearby parties and nearby users),
 * plus a pop-over list of join applications and an alert for a received invitation. A left-toggle
 * change goes through OnChangeLeftToggleValue and ChangeDisplay. On a tab's first visit,
 * ChangeDisplay instantiates that tab from the asset bundle and wires its buttons once; later
 * visits only reactivate it. Each private Send method only raises an event. Results come back
 * through the public Update and Event methods, which redraw through DisplayMyParty or a
 * card-filling coroutine. Card lists reuse existing card objects, create cards only past the
 * existing count, hide the surplus and spread the work over frames. The selected member, party,
 * user or application is kept in a field that the shared card-menu buttons read when clicked.
 */
using DG.Tweening;
using ClientCommon;
using ClientCommon.PacketData;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class PopupPartyControl : MonoBehaviour {

    /// <summary>
    /// Each delegate types one outgoing event and returns nothing. The popup learns the outcome of
    /// a request only when a caller later invokes the matching public Update or Event method on
    /// this component.
    /// </summary>
    public delegate void SendPartyCreateDelegate();
    public delegate void SendPartyExitDelegate();
    public delegate void SendPartyApplyDelegate(long lInstanceId);
    public delegate void SendPartyAcceptDelegate(long lAppId);
    public delegate void SendPartyRejectDelegate(long lAppId);
    public delegate void SendMyPartyDelegate();
    public delegate void SendPartyBanishDelegate(int nMemberId);
    public delegate void SendPartyChangeMasterDelegate(int nMemberId);
    public delegate void SendPartySettingChangeDelegate(bool bAutoAccept, int nDistributeType);
    public delegate void SendPartyInviteDelegate(int nAccountHeroId);
    public delegate void SendPartyInvitationAcceptDelegate(long lPartyInstanceId);
    public delegate void SendPartyApplicationListDelegate();
    public delegate void SendPartySurroundingPartyListDelegate();
    public delegate void SendPartySurroundingUserListDelegate();
    public delegate void SetPartyInvitationNoticeDelegate(bool bNotice);
    public delegate void GamePreferencesSettingDelegate(int nType, bool bValue);
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public delegate void SendFriendAddDelegate(int nAccountHeroId, int nType);
    public delegate void GoWhisperDelegate(string sName);
    public delegate void InquiryHeroDelegate(int nAccountHeroId);
    public delegate void PlaySoundDelegate(string sSnd);

    /// <summary>
    /// These events are raised by the private Send wrappers and by the card-menu button lambdas.
    /// They are invoked directly, with no null check. A subscriber must therefore be attached
    /// before the related button, toggle or callback can fire.
    /// </summary>
    public event SendPartyCreateDelegate SendPartyCreateEvent;
    public event SendPartyExitDelegate SendPartyExitEvent;
    public event SendPartyApplyDelegate SendPartyApplyEvent;
    public event SendPartyAcceptDelegate SendPartyAcceptEvent;
    public event SendPartyRejectDelegate SendPartyRejectEvent;
    public event SendMyPartyDelegate SendMyPartyEvent;
    public event SendPartyBanishDelegate SendPartyBanishEvent;
    public event SendPartyChangeMasterDelegate SendPartyChangeMasterEvent;
    public event SendPartySettingChangeDelegate SendPartySettingChangeEvent;
    public event SendPartyInviteDelegate SendPartyInviteEvent;
    public event SendPartyInvitationAcceptDelegate SendPartyInvitationAcceptEvent;
    public event SendPartyApplicationListDelegate SendPartyApplicationListEvent;
    public event SendPartySurroundingPartyListDelegate SendPartySurroundingPartyListEvent;
    public event SendPartySurroundingUserListDelegate SendPartySurroundingUserListEvent;
    public event SetPartyInvitationNoticeDelegate SetPartyInvitationNotice;
    public event GamePreferencesSettingDelegate GamePreferencesSettingEvent;
    public event ToastingDelegate ToastingEvent;
    public event SendFriendAddDelegate SendFriendAddEvent;
    public event GoWhisperDelegate GoWhisperEvent;
    public event InquiryHeroDelegate InquiryHeroEvent;
    public event PlaySoundDelegate PlaySound;

    // 파티 구성
    private const int k_nDisplayCount = 3;
    /// <summary>
    /// Slot i belongs to tab i. m_objDisplay caches the prefab loaded from the bundle and
    /// m_trnfDisplay holds the live instance. A null transform means the tab has never been opened,
    /// and ChangeDisplay uses that to decide between instantiating plus initialising and simply
    /// reactivating.
    /// </summary>
    private GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];
    private Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];
    /// <summary>
    /// Index of the tab now shown: 0 for my party, 1 for nearby parties, 2 for nearby users,
    /// following the switch in ChangeDisplay. The chat-server Event handlers compare it with 0 to
    /// choose between switching tabs and refreshing in place.
    /// </summary>
    private int m_nDisplayIndex;
    private Transform m_trnfDistributeMenu;                                             //분배 설정 드롭다운
    private Transform m_trnfMemberCardBg;                                               //파티원 카드 담을 곳
    private Transform m_trnfMenuButtons;                                                //열린 카드 메뉴 오브젝트
    private Toggle m_toggleAutoAccept;                                                  //자동 가입 토글
    /// <summary>
    /// Member whose card menu was last opened. The menu buttons read it at click time, and
    /// UpdatePartyBanish and UpdatePartyChangeMaster read it again when the reply arrives. It must
    /// still name the same member between the Send call and its Update callback.
    /// </summary>
    private PartyMember m_selectedPartyMember;
    /// <summary>
    /// Handle of the running member-card fill. It is kept so that DisplayMyParty can stop a
    /// half-finished fill before starting a new one on the same card objects.
    /// </summary>
    private Coroutine m_setPartyMemberRoutine;
    /// <summary>
    /// Mirror the visible state of the distribution dropdown and the member card menu. They are
    /// toggled together with SetActive so that a second click closes what the first opened.
    /// </summary>
    private bool m_bIsOpenDistributeMenu;
    private bool m_bIsOpenPartyMemberMenu;

    // 주변 파티 구성
    private Transform m_trnfPartyCardBg;                                                //파티 카드 담는 곳
    private Transform m_trnfPartyMenuButtons;                                           //열린 카드 메뉴 오브젝트
    /// <summary>
    /// Null until tab 1 is first initialised. UpdatePartySurroundingPartyList drops replies while
    /// it is null, because the card container it fills does not exist yet.
    /// </summary>
    private List<PartyInstance> m_partyInstanceList;
    /// <summary>
    /// Nullable because PartyInstance is a struct. Null means no party card has been picked since
    /// the last refresh, and the menu lambdas read .Value only after a card click has set it.
    /// </summary>
    private PartyInstance? m_selectedPartyInstance;
    private Coroutine m_setPartyInstanceRoutine;
    private ScrollSnap m_partyInstanceScrollSnap;
    private bool m_bIsOpenPartyInstanceMenu;

    // 주변 유저 구성
    private Transform m_trnfUserCardBg;
    private Transform m_trnfUserMenuButtons;
    /// <summary>
    /// Null until tab 2 is first initialised. UpdatePartySurroundingUserList ignores replies until
    /// then, just as the party list does.
    /// </summary>
    private List<SurroundingUser> m_surroundingUserList;
    private SurroundingUser? m_selectedSurroundingUser;
    private Coroutine m_setSurroundingUserRoutine;
    private ScrollSnap m_surroundingUserScrollSnap;
    /// <summary>
    /// Open state of the nearby-user card menu, flipped by SwitchSurroundingUserMenu. A repeated
    /// click on the same user card toggles it.
    /// </summary>
    private bool m_bUsOpenSurroundingUserMenu;

    // 파티 가입신청 구성
    private Transform m_trnfApplyPopup;
    private Transform m_trnfApplyCardBg;
    private Transform m_trnfApplyMenuButtons;
    /// <summary>
    /// Created eagerly, unlike the tab 1 and tab 2 lists. UpdatePartyApplicationList can therefore
    /// fill it before the application popup has ever been built.
    /// </summary>
    private List<PartyApplication> m_partyApplicationList = new List<PartyApplication>();
    private PartyApplication? m_selectedApplication;
    private Coroutine m_setPartyApplicationRoutine;
    private ScrollSnap m_partyApplicationScrollSnap;
    /// <summary>
    /// Id of the application most recently sent for accept or reject. The reply callbacks take no
    /// id, so UpdatePartyAccept and UpdatePartyReject search with this value to know which entry to
    /// remove.
    /// </summary>
    private long m_lapplicationId;
    private bool m_bIsOpenApplicationMenu;

    // 리소스 경로
    private GameObject m_objPartyMemberCard;
    private GameObject m_objApplyUserCard;
    private GameObject m_objPartyPage;
    private GameObject m_objApplicationPage;
    private Dictionary<string, GameObject> m_partyObjectDic;

    /// <summary>
    /// Last page index each ScrollSnap reported. All three start at 0, and the page-change handlers
    /// compare against them to skip redundant indicator updates.
    /// </summary>
    private int m_nNowPartyPage;
    private int m_nNowUserPage;
    private int m_nNowApplicationPage;

    /// <summary>
    /// Sets the static texts and hooks the left toggles. No tab is built here; the first tab
    /// appears only when a toggle turns on, for example through EntryAction.
    /// </summary>
    private void Awake()
    {
        StartCoroutine(InitResource());

        //텍스트
        InitString();

        //각 좌측 토글
        InitToggle();
    }

    /// <summary>
    /// Looks each label up in Config.instance.Dic by key. It must run after the popup's child
    /// objects exist, since every line navigates a fixed path under PopupBackground.
    /// </summary>
    private void InitString()
    {
        Transform trnfTitle = transform.Find("PopupBackground/ImageTitle");
        Transform trnfToggles = transform.Find("PopupBackground/Toggles");

        trnfTitle.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A17_NAME_001"];
        trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_001"];
        trnfToggles.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_002"];
        trnfToggles.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_003"];
    }

    /// <summary>
    /// Iterates every child of Toggles, so adding a toggle child adds a tab index. ChangeDisplay
    /// and its switch, however, handle only indices 0 to 2.
    /// </summary>
    private void InitToggle()
    {
        Transform trnfToggles = transform.Find("PopupBackground/Toggles");

        for (int i = 0; i < trnfToggles.childCount; i++)
        {
            Toggle child = trnfToggles.GetChild(i).GetComponent<Toggle>();

            // Copying i into nIndex is required. A C# for loop has one shared i, so lambdas
            // capturing it directly would all see the final value, childCount, instead of their
            // own index.
            int nIndex = i;
            child.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            // The listener runs on both on and off changes. Only the on change switches tabs, but
            // the label style must also be reset on the toggle that turned off.
            child.GetComponent<Toggle>().onValueChanged.AddListener((value) =>
            {
                if (value == true)
                {
                    OnChangeLeftToggleValue(nIndex);
                }

                ChangeToggleLabel(child);
            });
        }
    }

    // 외부 진입 시 엑션부여
    public void EntryAction()
    {
        // Setting isOn fires the listener installed by InitToggle, which opens tab 0. If Toggle0
        // is already on, Unity raises no onValueChanged, so this call then draws and requests
        // nothing.
        transform.Find("PopupBackground/Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
    }
    #region 리소스
    private IEnumerator InitResource()
    {
        yield return null;
    }
    #endregion // 리소스

    #region 파티 구성 관리
    /// <summary>
    /// 좌측 메뉴 탭 토글 체인지
    /// </summary>
    /// <param name="nDisplayIndex">변화된 토글 인덱스</param>
    private void OnChangeLeftToggleValue(int nDisplayIndex)
    {
        // The index must be stored before ChangeDisplay, which reads m_nDisplayIndex to choose the
        // slot. Each case then closes that tab's card menu and clears its selection so stale menu
        // buttons cannot act on an old entry, then requests fresh data.
        m_nDisplayIndex = nDisplayIndex;
        ChangeDisplay();

        switch (nDisplayIndex)
        {
            case 0:
                // On a first visit ChangeDisplay has already run InitMyParty. The cached
                // m_trnfMenuButtons used by SwitchPartyMemberMenu is therefore set before this
                // line executes.
                SwitchPartyMemberMenu(false);
                m_selectedPartyMember = null;
                // SendMyParty draws the no-party view at once when the character has no party.
                // Otherwise drawing waits for UpdateMyParty.
                SendMyParty();
                break;

            case 1:
                SwitchPartyInstanceMenu(false);
                m_selectedPartyInstance = null;
                SendPartySurroundingPartyList();
                break;

            case 2:
                SwitchSurroundingUserMenu(false);
                m_selectedSurroundingUser = null;
                SendPartySurroundingUserList();
                break;
        }
    }

    // 진입 체크 이외의 토글에 의해 영역 변화 시
    private void ChangeDisplay()
    {
        // 현재 디스플레이 중인 오브젝트 비활성화
        for(int i = 0; i < m_trnfDisplay.Length; i++)
        {
            // Every instantiated display is hidden first, so exactly one tab is visible when the
            // method returns.
            if (m_trnfDisplay[i] != null)
                m_trnfDisplay[i].gameObject.SetActive(false);
        }
        // 오브젝트 활성화
        if (m_trnfDisplay[m_nDisplayIndex] == null)
        {
            // 영역 변화 시 에셋번들에서 디스플레이창 리소스 체크
            if (m_objDisplay[m_nDisplayIndex] == null)
                m_objDisplay[m_nDisplayIndex] = Config.instance.LoadBundleAsset<GameObject>("gui_party", "Display" + m_nDisplayIndex);

            // The instance is created unparented and then attached to PopupBackground. The offset,
            // position and scale resets that follow make it stretch to fill the background
            // whatever layout the prefab carried, since SetParent keeps the world transform.
            m_trnfDisplay[m_nDisplayIndex] = Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
            m_trnfDisplay[m_nDisplayIndex].SetParent(transform.Find("PopupBackground"));
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().offsetMin = Vector2.zero;
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().offsetMax = Vector2.zero;
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;

            // 영역마다 인덱스로 분기한 초기화 함수 호출
            switch (m_nDisplayIndex)
            {
                // The Init methods run only here, on first instantiation. They cache child
                // transforms, subscribe to ScrollSnap page changes and attach listeners, so
                // re-entering a tab never duplicates those subscriptions.
                case 0:
                    // 파티 관리
                    InitMyParty();
                    break;
                case 1:
                    // 주변 파티
                    InitSurroundParty();
                    break;
                case 2:
                    // 주변 유저
                    InitSurroundUser();
                    break;
            }
        }
        else
        {
            // Already built, so it is only reactivated. The data request for the tab is left to
            // the switch in OnChangeLeftToggleValue.
            m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
        }
    }

    // 좌측 메뉴 탭 토글에 의해 토글 라벨 ui 체인지
    private void ChangeToggleLabel(Toggle toggle)
    {
        // A selected toggle gets a 33-point label, a darker colour and an outline; a deselected
        // one returns to 30 points, a lighter colour and no outline. resizeTextMaxSize is set
        // together with fontSize so that Best Fit cannot grow the text past the chosen size.
        Text label = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn == true)
        {
            label.fontSize = 33;
            label.resizeTextMaxSize = 33;
            label.color = new Color32(109, 60, 30, 255);
            label.GetComponent<Outline>().enabled = true;
        }
        else
        {
            label.fontSize = 30;
            label.resizeTextMaxSize = 30;
            label.color = new Color32(219, 167, 113, 255);
            label.GetComponent<Outline>().enabled = false;
        }
    }
    /// <summary>
    /// 컨트롤러의 호출로 인한 토글 활성화
    /// </summary>
    /// <param name="nDisplayIndex">활성화 할 토글 인덱스</param>
    private void InvokeChangeDisplay(int nDisplayIndex)
    {
        // Turning the toggle on fires the InitToggle listener. A programmatic tab change therefore
        // takes the same path as a user click, including the data request.
        transform.Find("PopupBackground/Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>().isOn = true;
    }

    #endregion // 파티 구성 관리

    #region 파티 관리
    /// <summary>
    /// Read from Config.instance.SelectedPlayCharacter on every access rather than cached. The view
    /// always sees the current party object, or null once the character has none.
    /// </summary>
    private Party m_myParty
    {
        get
        {
            if (Config.instance.SelectedPlayCharacter.MyParty != null)
            {
                return Config.instance.SelectedPlayCharacter.MyParty;
            }

            return null;
        }
    }
    /// <summary>
    /// Null when there is no party, so callers must have checked m_bExistParty or be inside a
    /// party-only path.
    /// </summary>
    private List<PartyMember> m_partyMemberList
    {
        get
        {
            if(m_myParty != null)
            {
                return m_myParty.PartyMemberList;
            }

            return null;
        }
    }
    /// <summary>
    /// True exactly when m_myParty is non-null. DisplayMyParty branches on it.
    /// </summary>
    private bool m_bExistParty
    {
        get
        {
            return m_myParty == null ? false : true;
        }
    }

    /// <summary>
    /// 진입 시, 파티 관리 ui에 할당 될 기본 데이터 삽입
    /// </summary>
    private void InitMyParty()
    {
        // Requires display 0 to be instantiated. The four transforms cached here are used by every
        // later my-party method, so DisplayMyParty and the menu handlers cannot run before tab 0's
        // first visit.
        Transform trnfMyPartyDisplay = m_trnfDisplay[0];
        m_trnfDistributeMenu = trnfMyPartyDisplay.Find("Template");                     //분배 설정 드롭다운
        m_trnfMemberCardBg = trnfMyPartyDisplay.Find("ImageBg/ScrollView/Content");     //파티원 카드 담을 곳
        m_trnfMenuButtons = trnfMyPartyDisplay.Find("ImageBg/Buttons");                 //열린 카드 메뉴 오브젝트
        m_toggleAutoAccept = trnfMyPartyDisplay.Find("Toggle").GetComponent<Toggle>();  //자동 가입 토글

        // 파티원 세부메뉴
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_009"];
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_010"];
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_011"];
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_012"];
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button4/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_013"];
        trnfMyPartyDisplay.Find("ImageBg/ButtonStandBy/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_008"];
        trnfMyPartyDisplay.Find("ImageBg/ImageNoParty/Text").GetComponent<Text>().text = Config.instance.Dic["A17_TXT_066"];

        // 파티 생성/탈퇴 버튼
        trnfMyPartyDisplay.Find("ButtonCreate/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_004"];
        trnfMyPartyDisplay.Find("ButtonExit/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_014"];

        // 분배 드롭다운
        trnfMyPartyDisplay.Find("Template/Content/Item0/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_005"];
        trnfMyPartyDisplay.Find("Template/Content/Item1/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_006"];
        trnfMyPartyDisplay.Find("Template/Content/Item2/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_007"];

        // 드롭다운 라벨
        trnfMyPartyDisplay.Find("DropMenu/Text").GetComponent<Text>().text = Config.instance.Dic["A17_TXT_011"];

        // 파티 생성 버튼 리스너
        trnfMyPartyDisplay.Find("ButtonCreate").GetComponent<Button>().onClick.RemoveAllListeners();
        // Every button here is cleared with RemoveAllListeners before AddListener. A button keeps
        // a single handler even if this wiring runs again on the same objects.
        trnfMyPartyDisplay.Find("ButtonCreate").GetComponent<Button>().onClick.AddListener(SendPartyCreate);

        // 파티 탈퇴 버튼 리스너
        trnfMyPartyDisplay.Find("ButtonExit").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfMyPartyDisplay.Find("ButtonExit").GetComponent<Button>().onClick.AddListener(SendPartyExit);

        // 파티원 컨트롤 메뉴 리스너
        // 캐릭터 정보
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        // The lambda reads m_selectedPartyMember when clicked, not when wired. It acts on
        // whichever member is selected at that moment and does nothing when none is.
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            if(m_selectedPartyMember != null)
                this.InquiryHeroEvent(m_selectedPartyMember.AccountHeroId);
        });

        // 귓속말
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_selectedPartyMember != null)
                this.GoWhisperEvent(m_selectedPartyMember.Name);
        });

        // 친구 요청
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button2").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button2").GetComponent<Button>().onClick.AddListener(() =>
        {
            if(m_selectedPartyMember != null)
                AddByFriend(m_selectedPartyMember.AccountHeroId);
        });

        // 파티원 위임
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button3").GetComponent<Button>().onClick.RemoveAllListeners();
        // Button3 and Button4 call methods that use the selected member directly.
        // SetMyPartyMenuButton shows these two only to the party leader.
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button3").GetComponent<Button>().onClick.AddListener(SendPartyChangeMaster);

        // 파티원 추방
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button4").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfMyPartyDisplay.Find("ImageBg/Buttons/Button4").GetComponent<Button>().onClick.AddListener(SendPartyBanish);

        // 신청인원 확인하기
        trnfMyPartyDisplay.Find("ImageBg/ButtonStandBy").GetComponent<Button>().onClick.RemoveAllListeners();
        // Raises the application-list request. The reply, UpdatePartyApplicationList, is what
        // opens the popup.
        trnfMyPartyDisplay.Find("ImageBg/ButtonStandBy").GetComponent<Button>().onClick.AddListener(SendPartyApplicationList);

        // 분배 드롭다운 버튼 리스너
        trnfMyPartyDisplay.Find("DropMenu").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfMyPartyDisplay.Find("DropMenu").GetComponent<Button>().onClick.AddListener(SwitchDistributeMenu);

        // 분배 드롭다운 토글 리스너
        trnfMyPartyDisplay.Find("Template/Content/Item0").GetComponent<Toggle>().isOn = false;
        trnfMyPartyDisplay.Find("Template/Content/Item1").GetComponent<Toggle>().isOn = false;
        trnfMyPartyDisplay.Find("Template/Content/Item2").GetComponent<Toggle>().isOn = false;

        trnfMyPartyDisplay.Find("Template/Content/Item0").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        // Each item sends its fixed distribute type (1, 2 or 3) together with the party's current
        // AutoAccept. Changing distribution therefore leaves the auto-accept setting as it is on
        // the party.
        trnfMyPartyDisplay.Find("Template/Content/Item0").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            if (value == true)
            {
                SendPartySettingChange(m_myParty.AutoAccept, 1);
            }
        });
        trnfMyPartyDisplay.Find("Template/Content/Item1").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trnfMyPartyDisplay.Find("Template/Content/Item1").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            if(value == true)
            {
                SendPartySettingChange(m_myParty.AutoAccept, 2);
            }
        });
        trnfMyPartyDisplay.Find("Template/Content/Item2").GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        trnfMyPartyDisplay.Find("Template/Content/Item2").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            if (value == true)
            {
                SendPartySettingChange(m_myParty.AutoAccept, 3);
            }
        });
    }

    // 파티 유무에따른 파티 관리 ui 상태 변화
    private void DisplayMyParty()
    {
        // Rebuilds the whole tab 0 view from m_myParty. Most replies and chat events that affect
        // the player's party end here.
        if (m_bExistParty == true)
        {
            m_toggleAutoAccept.transform.Find("Label").GetComponent<Text>().text = Config.instance.Dic["A17_TXT_012"];

            ChangeDistributeTypeName();

            // The old listener is removed before isOn is assigned, so the programmatic change does
            // not send a setting-change request. The new listener is attached only after the value
            // is in place.
            m_toggleAutoAccept.onValueChanged.RemoveAllListeners();
            m_toggleAutoAccept.isOn = m_myParty.AutoAccept;
            m_toggleAutoAccept.onValueChanged.AddListener((value) =>
            {
                // Sends the toggled auto-accept value with the party's current DistributeType,
                // mirroring the dropdown items, which keep AutoAccept and change only the type.
                SendPartySettingChange(value, m_myParty.DistributeType);
            });

            //상단 메뉴
            m_toggleAutoAccept.gameObject.SetActive(true);
            // The auto-accept toggle and the distribution dropdown are usable only by the leader.
            // Both pass CharacterAccountId to IsLeader.
            m_toggleAutoAccept.interactable = Config.instance.SelectedPlayCharacter.MyParty.IsLeader(Config.instance.SelectedPlayCharacter.CharacterAccountId);
            m_trnfDisplay[0].Find("DropMenu").GetComponent<Button>().interactable = Config.instance.SelectedPlayCharacter.MyParty.IsLeader(Config.instance.SelectedPlayCharacter.CharacterAccountId);
            // This branch only switches the notice mark on. CloseApplyPopup and the chat event
            // EventPartyApplicationReceived are what turn it off and on elsewhere.
            if(m_myParty.ApplicationList.Count > 0)
            {
                m_trnfDisplay[0].Find("ImageBg/ButtonStandBy/ContentsNoticeMark").gameObject.SetActive(true);
            }

            // 카드 세부 메뉴
            m_trnfMenuButtons.gameObject.SetActive(false);

            // 버튼 세팅
            m_trnfDisplay[0].Find("ButtonCreate").gameObject.SetActive(false);
            m_trnfDisplay[0].Find("ButtonExit").gameObject.SetActive(true);

            // 템플릿 비활성화
            m_trnfDisplay[0].Find("Template").gameObject.SetActive(false);
            m_trnfDisplay[0].Find("DropMenu").gameObject.SetActive(true);

            // 신청인원확인하기
            m_trnfDisplay[0].Find("ImageBg/ButtonStandBy").gameObject.SetActive(true);

            // 파티 없음 오브젝트 비활성화
            m_trnfDisplay[0].Find("ImageBg/ImageNoParty").gameObject.SetActive(false);

            // Both flags are reset to match the dropdown template and card menu hidden just above.
            // The next click then opens rather than closes them.
            m_bIsOpenDistributeMenu = false;
            m_bIsOpenPartyMemberMenu = false;

            // 카드 리스트 갱신
            if (m_setPartyMemberRoutine != null)
                StopCoroutine(m_setPartyMemberRoutine);
            // Stopping the previous fill first prevents two coroutines from writing the same card
            // objects in interleaved frames.
            m_setPartyMemberRoutine = StartCoroutine(SetPartyMemberCardList());

            // 비활성화 될 메뉴 버튼 세팅
            SetMyPartyMenuButton();
        }
        else
        {
            // With no party, the same toggle is reused for the invitation preference. It shows the
            // inverse of PartyInviteRefused and reports a change as GamePreferencesSettingEvent
            // type 0 with the inverted value. In this branch the toggle object is set inactive a
            // few lines later.
            m_toggleAutoAccept.transform.Find("Label").GetComponent<Text>().text = Config.instance.Dic["A17_TXT_001"];

            m_toggleAutoAccept.onValueChanged.RemoveAllListeners();
            // The listener is cleared before assigning isOn, so the assignment does not send a
            // preference change.
            m_toggleAutoAccept.isOn = !Config.instance.SelectedPlayCharacter.PartyInviteRefused;
            m_toggleAutoAccept.onValueChanged.AddListener((value) =>
            {
                // On means invitations are allowed, so the refused flag sent is !value.
                GamePreferencesSettingEvent(0, !value);
            });

            //상단 메뉴
            m_toggleAutoAccept.gameObject.SetActive(false);

            // 카드 세부 메뉴
            m_trnfMenuButtons.gameObject.SetActive(false);

            // 버튼 세팅
            m_trnfDisplay[0].Find("ButtonCreate").gameObject.SetActive(true);
            m_trnfDisplay[0].Find("ButtonExit").gameObject.SetActive(false);

            // 템플릿 비활성화
            m_trnfDisplay[0].Find("Template").gameObject.SetActive(false);
            // Further down, member cards are only hidden so that a later party can reuse them
            // through SetPartyMemberCardList. A non-zero PartyInvitationInstanceId then opens the
            // invitation alert. CloseAlertPopup sets that id back to 0, so a declined invitation
            // does not reappear on the next redraw.
            m_trnfDisplay[0].Find("DropMenu").gameObject.SetActive(false);

            // 신청인원확인하기
            m_trnfDisplay[0].Find("ImageBg/ButtonStandBy").gameObject.SetActive(false);

            // 파티 없음 오브젝트 활성화
            m_trnfDisplay[0].Find("ImageBg/ImageNoParty").gameObject.SetActive(true);

            // 카드 리스트 전체 비활성화
            SleepAllChild(m_trnfMemberCardBg);

            // 파티 초대가 되어있는 경우
            if (Config.instance.SelectedPlayCharacter.PartyInvitationInstanceId != 0)
            {
                // 파티 초대 팝업 활성화
                OpenAlertPopup();
            }
        }
    }

    // 파티원 카드 조립
    private void AssemblePartyMemberCard(Transform trnfCard, PartyMember member)
    {
        // The same Member0 prefab serves member, party and user cards. Each assembler therefore
        // sets the leader icon, power text and count text active or inactive explicitly instead of
        // relying on the card's previous state.
        Transform trnfDisplay = trnfCard.Find("ImageFace/ImageBg");

        if (m_myParty.IsLeader(member.AccountHeroId))
        {
            trnfDisplay.Find("Ico_Leader").gameObject.SetActive(true);
        }
        else
        {
            trnfDisplay.Find("Ico_Leader").gameObject.SetActive(false);
        }

        // The face sprite name uses two-digit ids. For example, CharacterId 3 with FaceId 12 loads
        // img_face_03_12 from gui_game.
        trnfCard.Find("ImageFace").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "img_face_" + member.CharacterId.ToString("00") + "_" + member.FaceId.ToString("00"));
        trnfDisplay.Find("TextName").GetComponent<Text>().text = member.Name;
        trnfDisplay.Find("TextLv").GetComponent<Text>().text = member.TotalLevel.ToString();

        // BattlePower is formatted with #,##0 grouping, so 1234567 becomes 1,234,567 with the
        // current culture's separator. The result is then inserted into the localised pattern.
        trnfDisplay.Find("TextPower").GetComponent<Text>().text = string.Format(Config.instance.Dic["A17_TXT_003"], member.BattlePower.ToString("#,##0"));
        trnfDisplay.Find("TextPower").gameObject.SetActive(true);
        trnfDisplay.Find("TextCount").gameObject.SetActive(false);

        // LocationId 0 shows a fixed localised text and no icon. Any other id is matched exactly
        // against Config.instance.LocationList for the name, while GetLocationImage supplies an
        // icon only for the ids it lists.
        if(member.LocationId == 0)
        {
            trnfDisplay.Find("TextPos").GetComponent<Text>().text = Config.instance.Dic["A17_TXT_067"];
            trnfDisplay.Find("TextPos/Image").gameObject.SetActive(false);
        }
        else
        {
            Sprite imgLocation = GetLocationImage(member.LocationId);

            trnfDisplay.Find("TextPos").GetComponent<Text>().text = Config.instance.LocationList.Find((location) => { return location.LocationId == member.LocationId; }).Name;
            if (imgLocation != null)
            {
                trnfDisplay.Find("TextPos/Image").GetComponent<Image>().sprite = imgLocation;
                trnfDisplay.Find("TextPos/Image").gameObject.SetActive(true);

            }
            else
            {
                trnfDisplay.Find("TextPos/Image").gameObject.SetActive(false);
            }
        }
        // Runs after the location text is assigned, because LimitTextSize measures preferredWidth
        // of the current text.
        LimitTextSize(trnfDisplay.Find("TextPos"));

        trnfCard.name = member.AccountHeroId.ToString();
        // Cards are reused across refreshes. Clearing listeners ensures a click fires only the
        // handler for the member now shown, not handlers captured for earlier members.
        trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            SelectPartyMemberCard(trnfCard, member);
        });
    }

    // 파티원 카드의 선택
    private void SelectPartyMemberCard(Transform trnfCard, PartyMember member)
    {
        // 유저 본인의 카드를 누른 경우
        if (member.AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
        {
            // Clicking the player's own card closes the menu and returns, leaving the selection
            // unchanged.
            SwitchPartyMemberMenu(false);
            return;
        }
        // 기존에 열려있는 카드를 클릭한 경우
        if (m_selectedPartyMember != null)
        {
            if (m_selectedPartyMember.AccountHeroId == member.AccountHeroId)
            {
                // A second click on the selected member toggles the menu instead of repositioning
                // it.
                SwitchPartyMemberMenu(!m_bIsOpenPartyMemberMenu);
                return;
            }
        }

        SwitchPartyMemberMenu(true);

        // 메뉴버튼 해당카드로 옮긴후 

        m_trnfMenuButtons.SetParent(trnfCard);

        // The menu is parented to the clicked card only long enough for its scale and
        // anchoredPosition3D to be set in the card's space. SetParent back to the display keeps
        // the resulting world position, leaving the menu beside the card but outside the card's
        // own layout.
        m_trnfMenuButtons.GetComponent<RectTransform>().localScale = Vector3.one;

        // 카드 비율에 따라서 버튼 위치 다르게
        if ((m_partyMemberList.IndexOf(member) + 1) % 5 == 0)
        {
            // (index + 1) % 5 == 0 selects list positions 4, 9, 14 and so on. Those cards get the
            // menu 200 units to the left with the right arrow; all others get it 200 to the right
            // with the left arrow. An IndexOf result of -1 also gives 0 and takes the left branch.
            m_trnfMenuButtons.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-200, 0, 0);
            m_trnfMenuButtons.Find("ImageLeftArrow").gameObject.SetActive(false);
            m_trnfMenuButtons.Find("ImageRightArrow").gameObject.SetActive(true);
        }
        else
        {
            m_trnfMenuButtons.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200, 0, 0);
            m_trnfMenuButtons.Find("ImageLeftArrow").gameObject.SetActive(true);
            m_trnfMenuButtons.Find("ImageRightArrow").gameObject.SetActive(false);

        }

        // 원상복귀
        m_trnfMenuButtons.SetParent(m_trnfDisplay[0]);


        // The selection is stored last, so the toggle check above compares against the previously
        // selected member.
        m_selectedPartyMember = member;
    }
    //분배 설정 드롭다운 on/off
    private void SwitchDistributeMenu()
    {
        // Shows or hides the dropdown template and flips the flag together, so the two stay in
        // step.
        m_trnfDistributeMenu.gameObject.SetActive(!m_bIsOpenDistributeMenu);
        m_bIsOpenDistributeMenu = !m_bIsOpenDistributeMenu;
    }

    private void ClosePartyApplicationList()
    {
    }

    // 파티 생성 시에는 파티 생성 버튼이 대체 될 것이므로 메뉴버튼을 먼저 활성화
    private void SetMyPartyMenuButton()
    {
        // Only the leader sees Button3 and Button4, which InitMyParty wires to master change and
        // banish. The other menu buttons keep whatever state the prefab gives them.
        if(m_myParty.IsLeader(Config.instance.SelectedPlayCharacter.CharacterAccountId))
        {
            m_trnfMenuButtons.Find("Button3").gameObject.SetActive(true);
            m_trnfMenuButtons.Find("Button4").gameObject.SetActive(true);
        }
        else
        {
            m_trnfMenuButtons.Find("Button3").gameObject.SetActive(false);
            m_trnfMenuButtons.Find("Button4").gameObject.SetActive(false);
        }
    }
    private void SwitchPartyMemberMenu(bool isOpen)
    {
        // Sets the menu's visibility and its flag together. SelectPartyMemberCard relies on the
        // flag to toggle the menu.
        m_trnfMenuButtons.gameObject.SetActive(isOpen);
        m_bIsOpenPartyMemberMenu = isOpen;
    }
    private void ChangeDistributeTypeName()
    {
        // The dropdown caption is the party's DistributeTypeName, refreshed on every
        // DisplayMyParty.
        m_trnfDisplay[0].Find("DropMenu/Label").GetComponent<Text>().text = m_myParty.DistributeTypeName;
    }
    // 파티원 카드 Set
    private IEnumerator SetPartyMemberCardList()
    {
        // Yields after each card, so building a party of n members takes n frames. MemberCount and
        // PartyMemberList are re-read each step rather than copied up front.
        for (int i = 0; i < m_myParty.MemberCount; i++)
        {
            Transform trnfCard;
            // A new card is created only when card i does not exist yet; otherwise card i is
            // reused.
            if (m_trnfMemberCardBg.childCount <= i)
            {
                trnfCard = CreatePartyMemberCard(m_trnfMemberCardBg).transform;
                AssemblePartyMemberCard(trnfCard, m_myParty.PartyMemberList[i]);
            }
            else
            {
                trnfCard = m_trnfMemberCardBg.GetChild(i);
                AssemblePartyMemberCard(trnfCard, m_myParty.PartyMemberList[i]);
                trnfCard.gameObject.SetActive(true);
            }

            yield return null;
        }

        // Cards past MemberCount stay in the hierarchy but are hidden, one per frame. For example,
        // 4 existing cards with 2 members leaves cards 0 and 1 active and hides cards 2 and 3.
        if(m_trnfMemberCardBg.childCount > m_myParty.MemberCount)
        {
            for(int i = m_myParty.MemberCount; i < m_trnfMemberCardBg.childCount; i++)
            {
                m_trnfMemberCardBg.GetChild(i).gameObject.SetActive(false);
                yield return null;
            }
        }
        yield break;
    }
    #endregion // 파티 관리

    #region 주변 파티
    /// <summary>
    /// 진입 시, 주변 파티 ui에 할당 될 기본 데이터 삽입
    /// </summary>
    private void InitSurroundParty()
    {
        // Requires display 1 to be instantiated. The container, menu and ScrollSnap cached here
        // are used by every later nearby-party method.
        Transform trnfSurroundPartyDisplay = m_trnfDisplay[1];
        m_trnfPartyCardBg = trnfSurroundPartyDisplay.Find("ImageBg/ScrollView/Viewport/Content");
        m_trnfPartyMenuButtons = trnfSurroundPartyDisplay.Find("ImageBg/Buttons");

        // Creating the list here is what lets UpdatePartySurroundingPartyList start accepting
        // replies.
        m_partyInstanceList = new List<PartyInstance>();
        m_partyInstanceList.Clear();
        m_partyInstanceScrollSnap = trnfSurroundPartyDisplay.Find("ImageBg/ScrollView").GetComponent<ScrollSnap>();

        // 파티원 세부메뉴
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_023"];
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_024"];
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_025"];
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_026"];
        trnfSurroundPartyDisplay.Find("ButtonRefresh/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_027"];

        // 파티원 컨트롤 메뉴 리스너
        // 캐릭터 정보
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button0").GetComponent<Button>().onClick.AddListener(() =>
        { 
                // The lambdas read m_selectedPartyInstance.Value at click time. The menu becomes
                // visible only through SelectPartyInstanceCard, which sets the selection whenever
                // it opens the menu for a new card.
                this.InquiryHeroEvent(m_selectedPartyInstance.Value.MasterId);
        });

        // 귓속말
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
                this.GoWhisperEvent(m_selectedPartyInstance.Value.MasterName);
        });

        // 친구 요청
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button2").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button2").GetComponent<Button>().onClick.AddListener(() =>
        {
                AddByFriend(m_selectedPartyInstance.Value.MasterId);
        });

        // 가입 신청
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button3").GetComponent<Button>().onClick.RemoveAllListeners();
        // SendPartyApply sends the selected party's InstanceId. A successful reply arrives in
        // UpdatePartyApply.
        trnfSurroundPartyDisplay.Find("ImageBg/Buttons/Button3").GetComponent<Button>().onClick.AddListener(SendPartyApply);

        // 새 목록 요청 버튼 리스너
        trnfSurroundPartyDisplay.Find("ButtonRefresh").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSurroundPartyDisplay.Find("ButtonRefresh").GetComponent<Button>().onClick.AddListener(SendPartySurroundingPartyList);

        // Subscribed with += once per display instance, because InitSurroundParty runs only when
        // the display is first created.
        m_partyInstanceScrollSnap.onPageChange += OnSettingPartyScrollSnap;

        // Requests the first list. The reply reaches UpdatePartySurroundingPartyList, which now
        // finds the list non-null.
        SendPartySurroundingPartyList();
     }

    // 리스트 갱신
    private void DisplaySurroundParty()
    {
        // Closing the menu and clearing the selection before refilling stops the shared menu from
        // acting on a card that may now show a different party.
        SwitchPartyInstanceMenu(false);
        m_selectedPartyInstance = null;

        // 카드 리스트 갱신
        if (m_setPartyInstanceRoutine != null)
            StopCoroutine(m_setPartyInstanceRoutine);
        m_setPartyInstanceRoutine = StartCoroutine(SetPartyInstanceList());
    }

    // 파티원 카드 조립
    private void AssemblePartyInstaceCard(Transform trnfCard , PartyInstance partyInstance)
    {
        Transform trnfDisplay = trnfCard.Find("ImageFace/ImageBg");
        // Every party card shows that party's master, so the leader icon is always on here. The
        // member count replaces the power text.
        trnfDisplay.Find("Ico_Leader").gameObject.SetActive(true);

        trnfCard.Find("ImageFace").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "img_face_" + partyInstance.MasterCharacterId.ToString("00") + "_" + partyInstance.MasterFaceId.ToString("00"));
        trnfDisplay.Find("TextName").GetComponent<Text>().text = partyInstance.MasterName;
        trnfDisplay.Find("TextLv").GetComponent<Text>().text = partyInstance.MasterTotalLevel.ToString();

        // Fills the localised pattern with the party's MemberCount and
        // Config.instance.GameConfig.PartyMemberMaxCount as its two arguments.
        trnfDisplay.Find("TextCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A17_TXT_023"], partyInstance.MemberCount, Config.instance.GameConfig.PartyMemberMaxCount);
        trnfDisplay.Find("TextCount").gameObject.SetActive(true);
        trnfDisplay.Find("TextPower").gameObject.SetActive(false);

        if (partyInstance.MasterLocationId == 0)
        {
            trnfDisplay.Find("TextPos").GetComponent<Text>().text = Config.instance.Dic["A17_TXT_067"];
            trnfDisplay.Find("TextPos/Image").gameObject.SetActive(false);
        }
        else
        {
            Sprite imgLocation = GetLocationImage(partyInstance.MasterLocationId);

            trnfDisplay.Find("TextPos").GetComponent<Text>().text = Config.instance.LocationList.Find((location) => { return location.LocationId == partyInstance.MasterLocationId; }).Name;
            if (imgLocation != null)
            {
                trnfDisplay.Find("TextPos/Image").GetComponent<Image>().sprite = imgLocation;
                trnfDisplay.Find("TextPos/Image").gameObject.SetActive(true);

            }
            else
            {
                trnfDisplay.Find("TextPos/Image").gameObject.SetActive(false);
            }
        }
        LimitTextSize(trnfDisplay.Find("TextPos"));

        // The card is named after the master's id. The click lambda captures both the card and
        // this PartyInstance value.
        trnfCard.name = partyInstance.MasterId.ToString();
        trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            SelectPartyInstanceCard(trnfCard, partyInstance);
        });
    }

    // 파티원 카드의 선택
    private void SelectPartyInstanceCard(Transform trnfCard, PartyInstance partyInstance)
    {
        if (m_selectedPartyInstance != null)
        {
            // Parties are matched by InstanceId. Clicking the selected party again only toggles
            // the menu.
            if (m_selectedPartyInstance.Value.InstanceId == partyInstance.InstanceId)
            {
                SwitchPartyInstanceMenu(!m_bIsOpenPartyInstanceMenu);
                return;
            }
        }


        SwitchPartyInstanceMenu(true);

        // 메뉴버튼 해당카드로 옮긴후 

        m_trnfPartyMenuButtons.SetParent(trnfCard);

        // The same parent-then-return placement as the member menu, with an extra 90 units
        // downward.
        m_trnfPartyMenuButtons.GetComponent<RectTransform>().localScale = Vector3.one;

        // 카드 비율에 따라서 버튼 위치 다르게
        if ((m_partyInstanceList.IndexOf(partyInstance) + 1) % 5 == 0)
        {
            // The same every-fifth-position rule as the member cards. IndexOf on this struct list
            // compares field by field, so two identical entries resolve to the first one's index.
            m_trnfPartyMenuButtons.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-200, -90, 0);
            m_trnfPartyMenuButtons.Find("ImageLeftArrow").gameObject.SetActive(false);
            m_trnfPartyMenuButtons.Find("ImageRightArrow").gameObject.SetActive(true);
        }
        else
        {
            m_trnfPartyMenuButtons.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200, -90, 0);
            m_trnfPartyMenuButtons.Find("ImageLeftArrow").gameObject.SetActive(true);
            m_trnfPartyMenuButtons.Find("ImageRightArrow").gameObject.SetActive(false);

        }

        // 원상복귀
        m_trnfPartyMenuButtons.SetParent(m_trnfDisplay[1]);


        m_selectedPartyInstance = partyInstance;
    }

    // 파티원 카드 세부 메뉴 on/off
    private void SwitchPartyInstanceMenu(bool isOpen)
    {
        m_trnfPartyMenuButtons.gameObject.SetActive(isOpen);
        m_bIsOpenPartyInstanceMenu = isOpen;
    }


    // 파티원 카드 Set
    private IEnumerator SetPartyInstanceList()
    {
        // Pages hold five cards each. Card i lives on page i / 5 at slot i % 5, so index 12 sits
        // on page 2, slot 2.
        Transform trnfCard = null;
        Transform trnfPage = null;

        int nCreatedPageCount = m_trnfPartyCardBg.childCount;
        int q = m_partyInstanceList.Count / 5;
        int k = m_partyInstanceList.Count % 5 == 0 ? 1 : 0;
        // The required page count is Count divided by five, rounded up. 7 parties gives q 1, k 0,
        // 2 pages; 10 gives q 2, k 1, 2 pages; 0 gives q 0, k 1, 0 pages.
        int nRequirePageCount = (q - k) + 1;

        int nCreatedCardCount = 0;

        // Surplus pages and their indicator toggles under ImageBg/Pages are hidden; otherwise
        // missing pages are created. Indicator toggles are never created here, so ImageBg/Pages
        // must already hold a child for every page index that can appear.
        if (nRequirePageCount < nCreatedPageCount)
        {
            for (int p = nRequirePageCount; p < nCreatedPageCount; p++)
            {
                m_trnfPartyCardBg.GetChild(p).gameObject.SetActive(false);
                m_trnfDisplay[1].Find("ImageBg/Pages").GetChild(p).gameObject.SetActive(false);
            }
        }
        else
        {
            for (int p = nCreatedPageCount; p < nRequirePageCount; p++)
            {
                CreatePartyPage(m_trnfPartyCardBg);
            }
        }

        // Sums cards only over pages that existed before this call; pages just created are empty.
        // Index i counts as existing when i is below this total, which matches page i / 5, slot i
        // % 5 because pages are always filled in order.
        for(int p = 0; p < nCreatedPageCount; p++)
        {
            nCreatedCardCount += m_trnfPartyCardBg.GetChild(p).childCount;
        }

        for (int i = 0; i < m_partyInstanceList.Count; i++)
        {
            int nPageindex = (i) / 5;
            int nCardIndex = (i) % 5;

            // trnfPage is fetched and shown at slot 0 of each page and then reused for slots 1 to
            // 4 of that page.
            if (nCardIndex == 0)
            {
                trnfPage = m_trnfPartyCardBg.GetChild(nPageindex);
                trnfPage.gameObject.SetActive(true);
                m_trnfDisplay[1].Find("ImageBg/Pages").GetChild(nPageindex).gameObject.SetActive(true);
            }

            // For example, with 7 existing cards and 12 parties, indices 0 to 6 reuse cards.
            // Indices 7 to 9 are created on page 1, and 10 and 11 on the newly created page 2.
            if (nCreatedCardCount <= i)
            {
                trnfCard = CreatePartyMemberCard(trnfPage).transform;
                AssemblePartyInstaceCard(trnfCard, m_partyInstanceList[i]);
            }
            else
            {
                trnfCard = m_trnfPartyCardBg.GetChild(nPageindex).GetChild(nCardIndex);
                AssemblePartyInstaceCard(trnfCard, m_partyInstanceList[i]);
                trnfCard.gameObject.SetActive(true);
            }

            yield return null;
        }

        // Hides cards past the new count without yielding. For example, 12 existing cards and 6
        // parties hide indices 6 to 11, which are page 1 slots 1 to 4 and page 2 slots 0 and 1.
        if (nCreatedCardCount > m_partyInstanceList.Count)
        {
            for (int i = m_partyInstanceList.Count; i < nCreatedCardCount; i++)
            {
                int nPageindex = (i) / 5;
                int nCardIndex = (i) % 5;

                m_trnfPartyCardBg.GetChild(nPageindex).GetChild(nCardIndex).gameObject.SetActive(false);
            }
        }

        yield break;
    }
    #endregion // 주변파티

    #region 주변 유저
    /// <summary>
    /// 진입 시, 주변 유저 ui에 할당 될 기본 데이터 삽입
    /// </summary>
    private void InitSurroundUser()
    {
        // Requires display 2 to exist. This mirrors InitSurroundParty for the nearby-user tab,
        // with its own container, menu and ScrollSnap.
        Transform trnfSurroundUserDisplay = m_trnfDisplay[2];
        m_trnfUserCardBg = trnfSurroundUserDisplay.Find("ImageBg/ScrollView/Viewport/Content");
        m_trnfUserMenuButtons = trnfSurroundUserDisplay.Find("ImageBg/Buttons");

        m_surroundingUserList = new List<SurroundingUser>();
        m_surroundingUserList.Clear();
        m_surroundingUserScrollSnap = trnfSurroundUserDisplay.Find("ImageBg/ScrollView").GetComponent<ScrollSnap>();

        // 파티원 세부메뉴
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_028"];
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_029"];
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_030"];
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_031"];
        trnfSurroundUserDisplay.Find("ButtonRefresh/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_032"];

        // 파티원 컨트롤 메뉴 리스너
        // 캐릭터 정보
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Reads m_selectedSurroundingUser.Value when clicked. The menu is visible only after
            // SelectSurroundingUserCard has stored a user.
            this.InquiryHeroEvent(m_selectedSurroundingUser.Value.AccountHeroId);
        });

        // 귓속말
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
            this.GoWhisperEvent(m_selectedSurroundingUser.Value.Name);
        });

        // 친구 요청
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button2").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button2").GetComponent<Button>().onClick.AddListener(() =>
        {
            AddByFriend(m_selectedSurroundingUser.Value.AccountHeroId);
        });

        // 파티 초대
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button3").GetComponent<Button>().onClick.RemoveAllListeners();
        // SendPartyInvite checks that a user is selected. On success UpdatePartyInvite requests
        // the user list again.
        trnfSurroundUserDisplay.Find("ImageBg/Buttons/Button3").GetComponent<Button>().onClick.AddListener(SendPartyInvite);

        // 새 목록 요청 버튼 리스너
        trnfSurroundUserDisplay.Find("ButtonRefresh").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSurroundUserDisplay.Find("ButtonRefresh").GetComponent<Button>().onClick.AddListener(SendPartySurroundingUserList);

        // Attached once, since this initialiser runs only on the display's first instantiation.
        m_surroundingUserScrollSnap.onPageChange += OnSettingUserScrollSnap;

        SendPartySurroundingUserList();

    }
    // 리스트 갱신
    private void DisplaySurroundingUser()
    {
        // Clears the menu and the selection before the refill, for the same reason as
        // DisplaySurroundParty.
        SwitchSurroundingUserMenu(false);
        m_selectedSurroundingUser = null;

        // 카드 리스트 갱신
        if (m_setSurroundingUserRoutine != null)
            StopCoroutine(m_setSurroundingUserRoutine);
        m_setSurroundingUserRoutine = StartCoroutine(SetSurroundingUserList());
    }

    // 파티원 카드 조립
    private void AssembleSurroundingUserCard(Transform trnfCard, SurroundingUser user)
    {
        Transform trnfDisplay = trnfCard.Find("ImageFace/ImageBg");
        // A nearby user is never marked as leader here, and power is shown instead of member
        // count.
        trnfDisplay.Find("Ico_Leader").gameObject.SetActive(false);

        trnfCard.Find("ImageFace").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "img_face_" + user.CharacterId.ToString("00") + "_" + user.FaceId.ToString("00"));
        trnfDisplay.Find("TextName").GetComponent<Text>().text = user.Name;
        trnfDisplay.Find("TextLv").GetComponent<Text>().text = user.TotalLevel.ToString();

        trnfDisplay.Find("TextPower").GetComponent<Text>().text = string.Format(Config.instance.Dic["A17_TXT_003"], user.BattlePower.ToString("#,##0"));
        trnfDisplay.Find("TextPower").gameObject.SetActive(true);
        trnfDisplay.Find("TextCount").gameObject.SetActive(false);

        if (user.LocationId == 0)
        {
            trnfDisplay.Find("TextPos").GetComponent<Text>().text = Config.instance.Dic["A17_TXT_067"];
            trnfDisplay.Find("TextPos/Image").gameObject.SetActive(false);
        }
        else
        {
            Sprite imgLocation = GetLocationImage(user.LocationId);

            trnfDisplay.Find("TextPos").GetComponent<Text>().text = Config.instance.LocationList.Find((location) => { return location.LocationId == user.LocationId; }).Name;
            if (imgLocation != null)
            {
                trnfDisplay.Find("TextPos/Image").GetComponent<Image>().sprite = imgLocation;
                trnfDisplay.Find("TextPos/Image").gameObject.SetActive(true);

            }
            else
            {
                trnfDisplay.Find("TextPos/Image").gameObject.SetActive(false);
            }
        }
        LimitTextSize(trnfDisplay.Find("TextPos"));

        trnfCard.name = user.AccountHeroId.ToString();
        trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            SelectSurroundingUserCard(trnfCard, user);
        });
    }

    // 파티원 카드의 선택
    private void SelectSurroundingUserCard(Transform trnfCard, SurroundingUser user)
    {
        if (m_selectedSurroundingUser != null)
        {
            // Users are matched by AccountHeroId. A repeated click on the same user toggles the
            // menu.
            if (m_selectedSurroundingUser.Value.AccountHeroId == user.AccountHeroId)
            {
                SwitchSurroundingUserMenu(!m_bUsOpenSurroundingUserMenu);
                return;
            }
        }


        SwitchSurroundingUserMenu(true);

        // 메뉴버튼 해당카드로 옮긴후 

        m_trnfUserMenuButtons.SetParent(trnfCard);

        // 카드 비율에 따라서 버튼 위치 다르게
        if ((m_surroundingUserList.IndexOf(user) + 1) % 5 == 0)
        {
            // The same every-fifth-position rule and -90 vertical offset as the party menu. Scale
            // is reset after positioning here, while the menu is still parented to the card.
            m_trnfUserMenuButtons.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-200, -90, 0);
            m_trnfUserMenuButtons.Find("ImageLeftArrow").gameObject.SetActive(false);
            m_trnfUserMenuButtons.Find("ImageRightArrow").gameObject.SetActive(true);
        }
        else
        {
            m_trnfUserMenuButtons.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(200, -90, 0);
            m_trnfUserMenuButtons.Find("ImageLeftArrow").gameObject.SetActive(true);
            m_trnfUserMenuButtons.Find("ImageRightArrow").gameObject.SetActive(false);

        }

        m_trnfUserMenuButtons.GetComponent<RectTransform>().localScale = Vector3.one;

        // 원상복귀
        m_trnfUserMenuButtons.SetParent(m_trnfDisplay[2]);


        m_selectedSurroundingUser = user;
    }

    // 파티원 카드 세부 메뉴 on/off
    private void SwitchSurroundingUserMenu(bool isOpen)
    {
        m_trnfUserMenuButtons.gameObject.SetActive(isOpen);
        m_bUsOpenSurroundingUserMenu = isOpen;
    }


    // 파티원 카드 Set
    private IEnumerator SetSurroundingUserList()
    {
        Transform trnfCard = null;
        Transform trnfPage = null;

        // The same five-per-page paging as SetPartyInstanceList, applied to m_surroundingUserList
        // and display 2's ImageBg/Pages indicators. The worked examples there hold here too.
        int nCreatedPageCount = m_trnfUserCardBg.childCount;
        int q = m_surroundingUserList.Count / 5;
        int k = m_surroundingUserList.Count % 5 == 0 ? 1 : 0;
        int nRequirePageCount = (q - k) + 1;

        int nCreatedCardCount = 0;

        if (nRequirePageCount < nCreatedPageCount)
        {
            for (int p = nRequirePageCount; p < nCreatedPageCount; p++)
            {
                m_trnfUserCardBg.GetChild(p).gameObject.SetActive(false);
                m_trnfDisplay[2].Find("ImageBg/Pages").GetChild(p).gameObject.SetActive(false);
            }
        }
        else
        {
            for (int p = nCreatedPageCount; p < nRequirePageCount; p++)
            {
                CreatePartyPage(m_trnfUserCardBg);
            }
        }

        for (int p = 0; p < nCreatedPageCount; p++)
        {
            nCreatedCardCount += m_trnfUserCardBg.GetChild(p).childCount;
        }

        for (int i = 0; i < m_surroundingUserList.Count; i++)
        {
            int nPageindex = (i) / 5;
            int nCardIndex = (i) % 5;

            if (nCardIndex == 0)
            {
                trnfPage = m_trnfUserCardBg.GetChild(nPageindex);
                trnfPage.gameObject.SetActive(true);
                m_trnfDisplay[2].Find("ImageBg/Pages").GetChild(nPageindex).gameObject.SetActive(true);
            }

            // Indices below the previously existing card count reuse cards; higher indices create
            // a Member0 card on the current page.
            if (nCreatedCardCount <= i)
            {
                trnfCard = CreatePartyMemberCard(trnfPage).transform;
                AssembleSurroundingUserCard(trnfCard, m_surroundingUserList[i]);
            }
            else
            {
                trnfCard = m_trnfUserCardBg.GetChild(nPageindex).GetChild(nCardIndex);
                AssembleSurroundingUserCard(trnfCard, m_surroundingUserList[i]);
                trnfCard.gameObject.SetActive(true);
            }

            yield return null;
        }

        // Surplus cards from an earlier, longer list are hidden using the same page and slot
        // arithmetic.
        if (nCreatedCardCount > m_surroundingUserList.Count)
        {
            for (int i = m_surroundingUserList.Count; i < nCreatedCardCount; i++)
            {
                int nPageindex = (i) / 5;
                int nCardIndex = (i) % 5;

                m_trnfUserCardBg.GetChild(nPageindex).GetChild(nCardIndex).gameObject.SetActive(false);
            }
        }

        yield break;
    }

    #endregion // 주변 유저


    #region 신청문 확인
    private void CreateApplyPopup()
    {
        // Loads and instantiates on every call. OpenApplyPopup calls it only while
        // m_trnfApplyPopup is null, so one popup instance is built.
        GameObject obj = Config.instance.LoadBundleAsset<GameObject>("gui_party", "Display3");
        // The popup is stretched over PopupBackground the same way ChangeDisplay places a tab.
        m_trnfApplyPopup = Instantiate(obj).transform;
        m_trnfApplyPopup.SetParent(transform.Find("PopupBackground"));
        m_trnfApplyPopup.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        m_trnfApplyPopup.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        m_trnfApplyPopup.GetComponent<RectTransform>().anchoredPosition3D = Vector2.zero;
        m_trnfApplyPopup.GetComponent<RectTransform>().localScale = Vector2.one;
    }

    private void InitApplyPopup()
    {
        // Caches the popup's card container, menu and ScrollSnap. It must run right after
        // CreateApplyPopup, because OpenApplyPopup uses m_trnfApplyMenuButtons immediately.
        m_trnfApplyCardBg = m_trnfApplyPopup.Find("ImageBg/Image/ScrollView/Viewport/Content");
        m_trnfApplyMenuButtons = m_trnfApplyPopup.Find("ImageBg/Buttons");

        m_partyApplicationScrollSnap = m_trnfApplyPopup.Find("ImageBg/Image/ScrollView").GetComponent<ScrollSnap>();

        // 정적 텍스트
        m_trnfApplyPopup.Find("ImageBg/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A17_NAME_002"];
        m_trnfApplyPopup.Find("ImageBg/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_015"];
        m_trnfApplyPopup.Find("ImageBg/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_016"];
        m_trnfApplyPopup.Find("ImageBg/Buttons/Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_017"];

        // 리스너 부여
        m_trnfApplyPopup.Find("ImageBg/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfApplyPopup.Find("ImageBg/ButtonClose").GetComponent<Button>().onClick.AddListener(CloseApplyPopup);

        // 버튼 리스너
        m_trnfApplyPopup.Find("ImageBg/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfApplyPopup.Find("ImageBg/Buttons/Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            // These lambdas read m_selectedApplication.Value at click time. The shared menu
            // appears only after SelectApplicationCard has stored an application.
            InquiryCharater(m_selectedApplication.Value.AccountHeroId);
        });

        m_trnfApplyPopup.Find("ImageBg/Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfApplyPopup.Find("ImageBg/Buttons/Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
            WhisperToCharacter(m_selectedApplication.Value.Name);
        });

        m_trnfApplyPopup.Find("ImageBg/Buttons/Button2").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfApplyPopup.Find("ImageBg/Buttons/Button2").GetComponent<Button>().onClick.AddListener(() =>
        {
            AddByFriend(m_selectedApplication.Value.AccountHeroId);
        });

        // Subscribed once, since InitApplyPopup runs only when the popup is first created.
        m_partyApplicationScrollSnap.onPageChange += OnSettingApplicationScrollSnap;
    }
    private void OpenApplyPopup()
    {

        // Creation and initialisation happen together on first use only; later calls just
        // reactivate the popup.
        if (m_trnfApplyPopup == null)
        {
            CreateApplyPopup();
            InitApplyPopup();
        }

        m_trnfApplyPopup.gameObject.SetActive(true);

        // The shared menu is hidden on every open, but m_selectedApplication is left as it was.
        m_trnfApplyMenuButtons.gameObject.SetActive(false);

        // 대기 리스트 갱신
        if (m_setPartyApplicationRoutine != null)
            StopCoroutine(m_setPartyApplicationRoutine);
        // Refills the cards from m_partyApplicationList, which callers update before calling this
        // method.
        m_setPartyApplicationRoutine = StartCoroutine(SetPartyApplicationList());
    }
    private void CloseApplyPopup()
    {
        m_trnfApplyPopup.gameObject.SetActive(false);
        // Closing also hides the pending-application mark on tab 0's button. This reads display 0,
        // so that tab must have been built.
        m_trnfDisplay[0].Find("ImageBg/ButtonStandBy/ContentsNoticeMark").gameObject.SetActive(false);
    }

    private void AssembleApplyCard(Transform trnfCard, PartyApplication application)
    {
        Transform trnfDisplay = trnfCard.Find("ImageFace/ImageBg");
        trnfCard.Find("ImageFace").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "img_face_" + application.CharacterId.ToString("00") + "_" + application.FaceId.ToString("00"));
        trnfDisplay.Find("TextName").GetComponent<Text>().text = application.Name;
        // Shows Level alone; PartyApplication has no combined total level like the other card
        // types.
        trnfDisplay.Find("TextLv").GetComponent<Text>().text = application.Level.ToString();
        trnfDisplay.Find("TextPower").GetComponent<Text>().text = string.Format(Config.instance.Dic["A17_TXT_003"], application.BattlePower.ToString("#,##0"));
        trnfDisplay.Find("TextPower").gameObject.SetActive(true);

        trnfCard.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_018"];
        trnfCard.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_019"];

        if (application.LocationId == 0)
        {
            trnfDisplay.Find("TextPos").GetComponent<Text>().text = Config.instance.Dic["A17_TXT_067"];
            trnfDisplay.Find("TextPos/Image").gameObject.SetActive(false);
        }
        else
        {
            Sprite imgLocation = GetLocationImage(application.LocationId);

            trnfDisplay.Find("TextPos").GetComponent<Text>().text = Config.instance.LocationList.Find((location) => { return location.LocationId == application.LocationId; }).Name;
            if (imgLocation != null)
            {
                trnfDisplay.Find("TextPos/Image").GetComponent<Image>().sprite = imgLocation;
                trnfDisplay.Find("TextPos/Image").gameObject.SetActive(true);

            }
            else
            {
                trnfDisplay.Find("TextPos/Image").gameObject.SetActive(false);
            }
        }
        LimitTextSize(trnfDisplay.Find("TextPos"));

        trnfCard.name = application.AccountHeroId.ToString();
        trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            SelectApplicationCard(trnfCard, application);
        });
        // Accept and reject sit on each card and capture that card's application, so they work
        // without any prior selection. SendPartyAccept and SendPartyReject record the id for the
        // reply handlers.
        trnfCard.Find("Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendPartyAccept(application.ApplicationId);
        });
        trnfCard.Find("Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendPartyReject(application.ApplicationId);
        });
    }
    // 파티원 카드 세부 메뉴 on/off
    private void SwitchApplicationMenu(bool isOpen)
    {
        // Sets the application menu's visibility and flag together. SelectApplicationCard toggles
        // based on the flag.
        m_trnfApplyMenuButtons.gameObject.SetActive(isOpen);
        m_bIsOpenApplicationMenu = isOpen;

    }

    // 파티원 카드의 선택
    private void SelectApplicationCard(Transform trnfCard, PartyApplication application)
    {

        if (m_selectedApplication != null)
        {
            // Applications are matched by AccountHeroId. A repeat click toggles the menu.
            if (m_selectedApplication.Value.AccountHeroId == application.AccountHeroId)
            {
                SwitchApplicationMenu(!m_bIsOpenApplicationMenu);
                return;
            }
        }


        SwitchApplicationMenu(true);

        // 메뉴버튼 해당카드로 옮긴후 

        m_trnfApplyMenuButtons.SetParent(trnfCard);
        // Unlike the other menus, this one stays parented to the clicked card, at a fixed 250
        // right and 90 down. No column-based left or right placement is done.
        m_trnfApplyMenuButtons.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(250, -90, 0);
        m_trnfApplyMenuButtons.GetComponent<RectTransform>().localScale = Vector3.one;

        m_selectedApplication = application;
    }

    // 파티원 카드 Set
    private IEnumerator SetPartyApplicationList()
    {
        Transform trnfCard = null;
        Transform trnfPage = null;

        int nCreatedPageCount = m_trnfApplyCardBg.childCount;
        int q = m_partyApplicationList.Count / 4;
        int k = m_partyApplicationList.Count % 4 == 0 ? 1 : 0;
        // Four cards per page here. 9 applications gives q 2, k 0, 3 pages; 8 gives q 2, k 1, 2
        // pages; none gives 0 pages.
        int nRequirePageCount = (q - k) + 1;

        int nCreatedCardCount = 0;

        if (nRequirePageCount < nCreatedPageCount)
        {
            for (int p = nRequirePageCount; p < nCreatedPageCount; p++)
            {
                m_trnfApplyCardBg.GetChild(p).gameObject.SetActive(false);
                // Page indicators live under the popup's own ImageBg/Pages. As with the other
                // lists, only existing indicators are toggled.
                m_trnfApplyPopup.Find("ImageBg/Pages").GetChild(p).gameObject.SetActive(false);
            }
        }
        else
        {
            for (int p = nCreatedPageCount; p < nRequirePageCount; p++)
            {
                CreateApplicationPage(m_trnfApplyCardBg);
            }
        }

        for (int p = 0; p < nCreatedPageCount; p++)
        {
            nCreatedCardCount += m_trnfApplyCardBg.GetChild(p).childCount;
        }

        for (int i = 0; i < m_partyApplicationList.Count; i++)
        {
            // Application i sits on page i / 4 at slot i % 4, so index 5 is page 1, slot 1.
            int nPageindex = (i) / 4;
            int nCardIndex = (i) % 4;

            if (nCardIndex == 0)
            {
                trnfPage = m_trnfApplyCardBg.GetChild(nPageindex);
                trnfPage.gameObject.SetActive(true);
                m_trnfApplyPopup.Find("ImageBg/Pages").GetChild(nPageindex).gameObject.SetActive(true);
            }

            if (nCreatedCardCount <= i)
            {
                // New application cards use the user0 prefab, and their pages come from PopGrid0
                // via CreateApplicationPage.
                trnfCard = CreateApplyUserCard(trnfPage).transform;
                AssembleApplyCard(trnfCard, m_partyApplicationList[i]);
            }
            else
            {
                trnfCard = m_trnfApplyCardBg.GetChild(nPageindex).GetChild(nCardIndex);
                AssembleApplyCard(trnfCard, m_partyApplicationList[i]);
                trnfCard.gameObject.SetActive(true);
            }

            yield return null;
        }

        if (nCreatedCardCount > m_partyApplicationList.Count)
        {
            // Hides leftover cards after an accept or reject shrinks the list. For example, 5
            // existing cards and 4 applications hide only page 1, slot 0.
            for (int i = m_partyApplicationList.Count; i < nCreatedCardCount; i++)
            {
                int nPageindex = (i) / 4;
                int nCardIndex = (i) % 4;

                m_trnfApplyCardBg.GetChild(nPageindex).GetChild(nCardIndex).gameObject.SetActive(false);
            }
        }

        yield break;
    }
    #endregion // 신청문 확인

    #region 팝업 인터페이스
    private void InquiryCharater(int nAccountHeroId)
    {
        this.InquiryHeroEvent(nAccountHeroId);
    }

    private void WhisperToCharacter(string sHeroName)
    {
        this.GoWhisperEvent(sHeroName);
    }

    private void AddByFriend(int nAccountHeroId)
    {
        // Always sends the type value 1 together with the hero id, from whichever tab requested
        // the friend add.
        this.SendFriendAddEvent(nAccountHeroId, 1);
    }
    #endregion // 팝업 인터페이스

    #region UI유틸
    // text 너무 크면 사이즈 줄이기 - 너비제한
    private void LimitTextSize(Transform trnfText)
    {
        // When the text's natural width exceeds 160 units, a LayoutElement caps its preferred
        // width at 160 for the parent layout. It must be called after the text is assigned, since
        // the measurement uses the current string.
        if (trnfText.GetComponent<Text>().preferredWidth > 160)
        {
            trnfText.gameObject.AddComponent<LayoutElement>();
            trnfText.GetComponent<LayoutElement>().preferredWidth = 160;
        }
    }
    // 모든 자식 SetActive false
    private void SleepAllChild(Transform trnfParent)
    {
        // Hides every child of the given parent without destroying it, so later fills can reuse
        // the objects.
        for (int i = 0; i < trnfParent.childCount; i++)
        {
            trnfParent.GetChild(i).gameObject.SetActive(false);
        }
    }

    //카드 생성
    private GameObject CreatePartyMemberCard(Transform trnfParent)
    {
        // One prefab serves member, nearby-party and nearby-user cards. It is loaded on the first
        // call and cached for all later cards.
        if (m_objPartyMemberCard == null)
        {
            m_objPartyMemberCard = Config.instance.LoadBundleAsset<GameObject>("gui_party", "Member0");
        }
        RectTransform newMemberCard = Instantiate(m_objPartyMemberCard).GetComponent<RectTransform>();
        // SetParent keeps the world transform, so position, rotation and scale are reset
        // afterwards to make the card sit inside its grid page normally.
        newMemberCard.transform.SetParent(trnfParent);
        newMemberCard.anchoredPosition3D = Vector3.zero;
        newMemberCard.rotation = Quaternion.identity;
        newMemberCard.localScale = Vector3.one;

        return newMemberCard.gameObject;
    }
    // 페이지 생성
    private GameObject CreatePartyPage(Transform trnfParent)
    {
        // Pages for both nearby tabs come from the cached grid0 prefab. The application popup uses
        // PopGrid0 instead.
        if (m_objPartyPage == null)
        {
            m_objPartyPage = Config.instance.LoadBundleAsset<GameObject>("gui_party", "grid0");
        }
        RectTransform newPartyPage = Instantiate(m_objPartyPage).GetComponent<RectTransform>();
        newPartyPage.transform.SetParent(trnfParent);
        newPartyPage.anchoredPosition3D = Vector3.zero;
        newPartyPage.rotation = Quaternion.identity;
        newPartyPage.localScale = Vector3.one;

        return newPartyPage.gameObject;
    }
    //유저 카드 생성
    private GameObject CreateApplyUserCard(Transform trnfParent)
    {
        if (m_objApplyUserCard == null)
        {
            m_objApplyUserCard = Config.instance.LoadBundleAsset<GameObject>("gui_party", "user0");
        }
        RectTransform newApplyCard = Instantiate(m_objApplyUserCard).GetComponent<RectTransform>();
        newApplyCard.transform.SetParent(trnfParent);
        newApplyCard.anchoredPosition3D = Vector3.zero;
        newApplyCard.rotation = Quaternion.identity;
        newApplyCard.localScale = Vector3.one;

        return newApplyCard.gameObject;
    }
    // 유저 페이지 생성
    private GameObject CreateApplicationPage(Transform trnfParent)
    {
        if (m_objApplicationPage == null)
        {
            m_objApplicationPage = Config.instance.LoadBundleAsset<GameObject>("gui_party", "PopGrid0");
        }
        RectTransform newPartyPage = Instantiate(m_objApplicationPage).GetComponent<RectTransform>();
        newPartyPage.transform.SetParent(trnfParent);
        newPartyPage.anchoredPosition3D = Vector3.zero;
        newPartyPage.rotation = Quaternion.identity;
        newPartyPage.localScale = Vector3.one;

        return newPartyPage.gameObject;
    }
    // 지역마다 이미지 다름 - 에셋번들에서 체크
    private Sprite GetLocationImage(int nLocationId)
    {
        // Ids 1 to 8 each have their own icon named with two digits, so 5 loads ico_location_05.
        // Ids 101 to 103 and 112 share ico_location_101, and 104 to 111 share ico_location_104. Id
        // 0 and every unlisted id return null, and callers then hide the icon.
        switch (nLocationId)
        {
            case 0:
                return null;
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                return Config.instance.LoadBundleAsset<Sprite>("gui_party", "ico_location_" + nLocationId.ToString("D2"));
            case 101:
            case 102:
            case 103:
            case 112:
                return Config.instance.LoadBundleAsset<Sprite>("gui_party", "ico_location_101");
            case 104:
            case 105:
            case 106:
            case 107:
            case 108:
            case 109:
            case 110:
            case 111:
                return Config.instance.LoadBundleAsset<Sprite>("gui_party", "ico_location_104");
            default:
                return null;
        }
    }


    /// <summary>
    /// 컨트롤러의 호출로 인한 토글 활성화
    /// </summary>
    /// <param name="nToggleIndex">활성화 할 토글 인덱스</param>
    private void ActivateDisplayToggle(int nToggleIndex)
    {
        // Turning the toggle on runs the InitToggle listener, so the tab switches and requests its
        // data just as on a user click.
        transform.Find("PopupBackground/Toggles/Toggle" + nToggleIndex).GetComponent<Toggle>().isOn = true;
    }


    private void OnSettingPartyScrollSnap(int nPage)
    {
        // Mirrors the ScrollSnap page into the indicator named Toggle plus the page number,
        // skipping repeats. The field starts at 0, so a first report of page 0 does not set
        // Toggle0.
        if (m_nNowPartyPage != nPage)
        {
            m_trnfDisplay[1].Find("ImageBg/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nNowPartyPage = nPage;
        }
    }
    private void OnSettingUserScrollSnap(int nPage)
    {
        if (m_nNowUserPage != nPage)
        {
            // The same mirroring for the nearby-user tab, using its own indicator set and page
            // field.
            m_trnfDisplay[2].Find("ImageBg/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nNowUserPage = nPage;
        }
    }
    private void OnSettingApplicationScrollSnap(int nPage)
    {
        if (m_nNowApplicationPage != nPage)
        {
            // The same mirroring for the application popup, which must exist since the handler is
            // subscribed in InitApplyPopup.
            m_trnfApplyPopup.Find("ImageBg/Pages/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nNowApplicationPage = nPage;
        }
    }
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        // Builds a single PointerClick entry: type 1 plays BTN and type 2 plays CHK, while any
        // other type leaves the entry without a callback.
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

        // Clearing the triggers first replaces whatever was there. Repeated OpenAlertPopup calls
        // therefore do not stack sounds, but the object must carry an EventTrigger component.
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

    #endregion // UI유틸

    #region 파티 초대 받을때
    /// <summary>
    /// Set once the alert prefab has been instantiated. OpenAlertPopup checks it to build the popup
    /// only once.
    /// </summary>
    private bool m_bCreateAlertPopup = false;

    private void CreateAlertPopup()
    {
        RectTransform trnfAlertPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_party", "PopupAlert")).GetComponent<RectTransform>();
        // The name is fixed because every alert method finds the popup by the path
        // PopupAlert/PopupBackground.
        trnfAlertPopup.name = "PopupAlert";
        // Parented to this component's root rather than PopupBackground. As the last child added,
        // it draws above the tabs.
        trnfAlertPopup.SetParent(transform);
        trnfAlertPopup.anchoredPosition3D = Vector3.zero;
        trnfAlertPopup.localScale = Vector3.one;
        trnfAlertPopup.offsetMin = Vector2.zero;
        trnfAlertPopup.offsetMax = Vector2.zero;

        m_bCreateAlertPopup = true;
    }

    private void InitAlertString()
    {
        Transform trnfBg = transform.Find("PopupAlert/PopupBackground");

        trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A17_NAME_003"];
        trnfBg.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_036"];
        trnfBg.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A17_BTN_037"];
    }

    /// <summary>
    /// 신청 확인 팝업
    /// </summary>
    private void OpenAlertPopup()
    {
        if(m_bCreateAlertPopup == false)
        {
            CreateAlertPopup();

            InitAlertString();
        }

        Transform trnfBg = transform.Find("PopupAlert/PopupBackground");

        // Puts PartyInvitationMasterName into the first localised line and appends a second
        // localised line after a newline. It is refreshed on every open, so a later invitation
        // shows its own sender.
        trnfBg.Find("Display/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A17_TXT_050"], Config.instance.SelectedPlayCharacter.PartyInvitationMasterName) + "\n" + Config.instance.Dic["A17_TXT_051"];


        // Listeners are cleared and re-added on each open, so one click runs each handler exactly
        // once.
        trnfBg.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfBg.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(ApplyAlertPopup);

        trnfBg.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfBg.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(CloseAlertPopup);

        trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfBg.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseAlertPopup);

        InsertSoundEvent(trnfBg.Find("ButtonApply"), 1);
        InsertSoundEvent(trnfBg.Find("ButtonCancel"), 1);
        InsertSoundEvent(trnfBg.Find("ButtonClose"), 1);

        // trnfBg.parent is the PopupAlert root, whose activation shows the whole alert.
        trnfBg.parent.gameObject.SetActive(true);
    }
    // 파티 초대받고 안하겠다
    private void CloseAlertPopup()
    {
        // Declining clears the stored invitation and raises SetPartyInvitationNotice(false). With
        // PartyInvitationInstanceId back at 0, DisplayMyParty no longer reopens the alert.
        Transform trnfBg = transform.Find("PopupAlert/PopupBackground");

        // 파티초대 정보 초기화
        Config.instance.SelectedPlayCharacter.PartyInvitationMasterId = 0;
        Config.instance.SelectedPlayCharacter.PartyInvitationMasterName = string.Empty;
        Config.instance.SelectedPlayCharacter.PartyInvitationInstanceId = 0;

        // 파티초대 스위치 끔
        SetPartyInvitationNotice(false);

        trnfBg.parent.gameObject.SetActive(false);
    }
    // 파티 초대받고 할거임
    private void ApplyAlertPopup()
    {
        // 초대 신청
        SendPartyInvitationAccept();

        // SendPartyInvitationAccept reads PartyInvitationInstanceId, so it must run before
        // CloseAlertPopup resets that id to 0.
        CloseAlertPopup();
    }
    #endregion // 파티 초대 받을때

    #region 데이터 통신
    private void SendPartyCreate()
    {
        // Each Send method only raises its event. The matching public Update method below is what
        // redraws the view.
        SendPartyCreateEvent();
    }
    public void UpdatePartyCreate()
    {
        // Create, exit and setting replies all just redraw tab 0 from the party now held by the
        // selected character.
        DisplayMyParty();
    }

    private void SendPartyExit()
    {
        SendPartyExitEvent();
    }
    public void UpdatePartyExit()
    {
        DisplayMyParty();
    }

    private void SendMyParty()
    {
        // Without a party there is nothing to request, so the no-party view is drawn directly.
        // Otherwise drawing waits for UpdateMyParty.
        if(m_myParty == null)
        {
            DisplayMyParty();
            return;
        }
        SendMyPartyEvent();
    }
    public void UpdateMyParty()
    {
        DisplayMyParty();
    }

    private void SendPartySettingChange(bool bAutoAccept, int nDistributeType)
    {
        // Called both by the auto-accept toggle and by the distribution items. Each passes the
        // value it changes plus the party's current value for the other setting.
        SendPartySettingChangeEvent(bAutoAccept, nDistributeType);
    }
    public void UpdatePartySettingChange()
    {
        DisplayMyParty();
    }

    private void SendPartyBanish()
    {
        // Uses the member selected in the card menu. The same member must still be selected when
        // UpdatePartyBanish runs.
        SendPartyBanishEvent(m_selectedPartyMember.AccountHeroId);
    }
    public void UpdatePartyBanish()
    {
        // Removes the member locally using the selection still held from the request, clears the
        // selection, and then redraws.
        m_myParty.RemovePartyMember(m_selectedPartyMember.AccountHeroId);
        m_selectedPartyMember = null;
        DisplayMyParty();
    }

    private void SendPartyChangeMaster()
    {
        SendPartyChangeMasterEvent(m_selectedPartyMember.AccountHeroId);
    }
    public void UpdatePartyChangeMaster()
    {
        // Hands leadership to the still-selected member locally before redrawing. The redraw then
        // hides the leader-only buttons for the former leader.
        m_myParty.ChangePartyMaster(m_selectedPartyMember.AccountHeroId);
        m_selectedPartyMember = null;
        DisplayMyParty();
    }


    private void SendPartyApply()
    {
        SendPartyApplyEvent(m_selectedPartyInstance.Value.InstanceId);
    }
    public void UpdatePartyApply(bool bAccepted)
    {
        // Only an accepted apply changes anything. Tab 0 is brought forward, or refreshed if
        // already shown, and the nearby-party list is requested again; a rejected reply does
        // nothing here.
        if(bAccepted)
        {
            if (m_nDisplayIndex != 0)
            {
                ActivateDisplayToggle(0);
            }
            else
            {
                SendMyParty();
            }
            SendPartySurroundingPartyList();
        }
    }

    private void SendPartyAccept(long appId)
    {
        // The id is remembered because UpdatePartyAccept receives no id.
        m_lapplicationId = appId;
        SendPartyAcceptEvent(appId);
    }
    public void UpdatePartyAccept()
    {
        // Removes the matched application from both the party's ApplicationList and the popup's
        // list and redraws the popup. An accept also redraws tab 0.
        PartyApplication targetApp = m_partyApplicationList.Find((pa) => { return pa.ApplicationId == m_lapplicationId; });

        m_myParty.ApplicationList.Remove(targetApp.ApplicationId);
        m_partyApplicationList.Remove(targetApp);
        OpenApplyPopup();
        DisplayMyParty();
    }


    private void SendPartyReject(long appId)
    {
        m_lapplicationId = appId;
        SendPartyRejectEvent(appId);
    }
    public void UpdatePartyReject()
    {
        // The same removal as UpdatePartyAccept, but tab 0 is not redrawn after a reject.
        PartyApplication targetApp = m_partyApplicationList.Find((pa) => { return pa.ApplicationId == m_lapplicationId; });

        m_myParty.ApplicationList.Remove(targetApp.ApplicationId);
        m_partyApplicationList.Remove(targetApp);
        OpenApplyPopup();
    }

    private void SendPartyInvite()
    {
        // Does nothing when no user is selected.
        if (m_selectedSurroundingUser != null)
        {
            SendPartyInviteEvent(m_selectedSurroundingUser.Value.AccountHeroId);
        }
        else
            return;
    }
    public void UpdatePartyInvite()
    {
        // After an invite is sent, the nearby-user list is requested again.
        SendPartySurroundingUserList();
    }

    private void SendPartyInvitationAccept()
    {
        // Sends the invitation's party instance id stored on the selected character.
        SendPartyInvitationAcceptEvent(Config.instance.SelectedPlayCharacter.PartyInvitationInstanceId);
    }

    // 수신
    public void UpdatePartyInvitationAccept()
    {
        DisplayMyParty();
    }

    private void SendPartyApplicationList()
    {
        SendPartyApplicationListEvent();
    }
    public void UpdatePartyApplicationList(PDPartyApplication[] partyApplications)
    {
        // Replaces the previous contents with the new packet array. An empty array leaves an empty
        // list, and the popup then hides every card and page.
        m_partyApplicationList.Clear();
        for (int i = 0; i < partyApplications.Length; i++)
        {
            PartyApplication partyApplication = new PartyApplication(partyApplications[i]);
            m_partyApplicationList.Add(partyApplication);
        }

        OpenApplyPopup();
    }

    private void SendPartySurroundingPartyList()
    {
        SendPartySurroundingPartyListEvent();
    }
    public void UpdatePartySurroundingPartyList(PDPartyInstance[] partyInstances)
    {
        // Replies that arrive before tab 1 was first opened are dropped, because no container or
        // list exists to hold them.
        if (m_partyInstanceList == null)
            return;

        m_partyInstanceList.Clear();
        for (int i = 0; i < partyInstances.Length; i++)
        {
            PartyInstance partyInstance = new PartyInstance(partyInstances[i]);
            m_partyInstanceList.Add(partyInstance);
        }

        DisplaySurroundParty();
    }
    private void SendPartySurroundingUserList()
    {
        SendPartySurroundingUserListEvent();
    }
    public void UpdatePartySurroundingUserList(PDAccountHeroSimple[] users)
    {
        // Replies before tab 2 was first opened are dropped for the same reason.
        if (m_surroundingUserList == null)
            return;

        m_surroundingUserList.Clear();
        for (int i = 0; i < users.Length; i++)
        {
            SurroundingUser user = new SurroundingUser(users[i]);
            m_surroundingUserList.Add(user);
        }

        DisplaySurroundingUser();
    }

    #region ChatServer Event
    /// <summary>
    /// A member entering or leaving redraws tab 0 and also re-requests the nearby-user list.
    /// </summary>
    public void EventPartyMemberEnter()
    {
        DisplayMyParty();
        SendPartySurroundingUserList();
    }
    public void EventPartyMemberExit()
    {
        DisplayMyParty();
        SendPartySurroundingUserList();
    }
    public void EventPartyMasterChanged()
    {
        DisplayMyParty();
    }
    /// <summary>
    /// Either switches to tab 0, whose toggle listener requests the party, or requests it directly
    /// when tab 0 is already showing. Both paths end in UpdateMyParty, or in a direct redraw when
    /// there is no party.
    /// </summary>
    public void EventPartyApplicationAccepted()
    {
        if (m_nDisplayIndex != 0)
        {
            ActivateDisplayToggle(0);
        }
        else
        {
            SendMyParty();
        }
    }
    public void EventPartyApplicationReceived()
    {
        // Only shows the mark; display 0 must already exist, since this indexes m_trnfDisplay[0]
        // directly.
        m_trnfDisplay[0].Find("ImageBg/ButtonStandBy/ContentsNoticeMark").gameObject.SetActive(true);
    }
    public void EventPartyMemberBanished()
    {
        if (m_nDisplayIndex != 0)
        {
            ActivateDisplayToggle(0);
        }
        else
        {
            SendMyParty();
        }
    }
    public void EventPartySettingChange()
    {
        if (m_nDisplayIndex != 0)
        {
            ActivateDisplayToggle(0);
        }
        else
        {
            SendMyParty();
        }
    }

    public void EventPartyInvite()
    {
        // Opens the invitation alert whichever tab is showing.
        OpenAlertPopup();
    }
    #endregion // ChatServer Event
    #endregion // 데이터 통신

    #region 구조체
    /// <summary>
    /// Flattened copy of one PDPartyInstance packet. masterHeroId becomes MasterCharacterId, which
    /// the card uses to build the face sprite name.
    /// </summary>
    struct PartyInstance
    {
        public long InstanceId;
        public int MasterFaceId;
        public int MasterCharacterId;
        public int MasterId;
        public int MasterLevel;
        public int MasterLocationId;
        public string MasterName;
        public int MasterTradition;
        public int MemberCount;

        public PartyInstance(PDPartyInstance pdPartyInstance)
        {
            InstanceId = pdPartyInstance.instanceId;
            MasterFaceId = pdPartyInstance.masterFaceId;
            MasterCharacterId = pdPartyInstance.masterHeroId;
            MasterId = pdPartyInstance.masterId;
            MasterLevel = pdPartyInstance.masterLevel;
            MasterLocationId = pdPartyInstance.masterLocationId;
            MasterName = pdPartyInstance.masterName;
            MasterTradition = pdPartyInstance.masterTradition;
            MemberCount = pdPartyInstance.memberCount;
        }

        /// <summary>
        /// Combines tradition and level as tradition times 100 plus level. Tradition 2 with level
        /// 35 gives 235.
        /// </summary>
        public int MasterTotalLevel { get { return ((MasterTradition * 100) + MasterLevel); } }
    }

    /// <summary>
    /// Flattened copy of one PDAccountHeroSimple packet, used for nearby-user cards and the invite
    /// request.
    /// </summary>
    struct SurroundingUser
    {
        public int AccountHeroId;
        public int BattlePower;
        public int FaceId;
        public int CharacterId;
        public int Level;
        public int LocationId;
        public string Name;
        public int Tradition;

        public SurroundingUser(PDAccountHeroSimple pdAccountHeroSimple)
        {
            AccountHeroId = pdAccountHeroSimple.id;
            BattlePower = pdAccountHeroSimple.battlePower;
            FaceId = pdAccountHeroSimple.faceId;
            CharacterId = pdAccountHeroSimple.heroId;
            Level = pdAccountHeroSimple.level;
            LocationId = pdAccountHeroSimple.locationId;
            Name = pdAccountHeroSimple.name;
            Tradition = pdAccountHeroSimple.tradition;
        }

        /// <summary>
        /// The same combination as MasterTotalLevel. Tradition 1 with level 7 gives 107.
        /// </summary>
        public int TotalLevel { get { return ((Tradition * 100) + Level); } }
    }

    /// <summary>
    /// Flattens a PDPartyApplication and its nested accountHero into one value. ApplicationId comes
    /// from the application itself, while the other fields come from the applicant.
    /// </summary>
    struct PartyApplication
    {
        public long ApplicationId;
        public int AccountHeroId;
        public int BattlePower;
        public int FaceId;
        public int CharacterId;
        public int Level;
        public int LocationId;
        public string Name;
        public int Tradition;

        public PartyApplication(PDPartyApplication pdPartyApplication)
        {
            ApplicationId = pdPartyApplication.id;
            AccountHeroId = pdPartyApplication.accountHero.id;
            BattlePower = pdPartyApplication.accountHero.battlePower;
            FaceId = pdPartyApplication.accountHero.faceId;
            CharacterId = pdPartyApplication.accountHero.heroId;
            Level = pdPartyApplication.accountHero.level;
            LocationId = pdPartyApplication.accountHero.locationId;
            Name = pdPartyApplication.accountHero.name;
            Tradition = pdPartyApplication.accountHero.tradition;
        }
    }
    #endregion // 구조체
}
