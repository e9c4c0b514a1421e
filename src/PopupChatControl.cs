/*
 * Runs a chat popup in two directions. Incoming Chat records are stored and drawn as rows of text
 * pieces that wrap to the log width, with clickable sender names, item links that open an info
 * popup, and join links on party advertisements. Outgoing drafts can embed item links picked from
 * equipped-gear and inventory panels. Each link sits in the input text as a color-tagged capsule,
 * mirrored by parallel capsule and payload lists that the send step turns into positions. Sending,
 * friend lists, gear lookups, joins, toasts and sounds go out as events, and results come back
 * through the public Update methods.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
using ClientCommon;
using ClientCommon.PacketData;

/// <summary>
/// Expects its own hierarchy to contain PopupBackground, DisplayFriend and DisplayInventory with
/// the child paths used below. Transform.Find returns null for a missing path, so a renamed child
/// surfaces as a NullReferenceException at its first use.
/// </summary>
public class PopupChatControl : MonoBehaviour
{
    /// <summary>
    /// Outgoing target code, static so the choice survives when the popup is destroyed and rebuilt.
    /// Codes 1, 2, 3, 5 and 7 come straight from the dropdown item index, and 4 is set by
    /// ReceiveWhisperTarget. Awake turns on dropdown item Item{code}, so every stored value needs a
    /// matching child.
    /// </summary>
    private static byte s_nChatTargetIndex = 1;
    /// <summary>
    /// Nickname last accepted for whispering. It is shown on the target button and passed to
    /// SendWhisperMessage whenever the target code is 4.
    /// </summary>
    private static string s_sWhisperTarget = string.Empty;

    private Transform m_trnfBg = null;
    private Transform m_trnfChatDisplay = null;
    private Transform m_trnfFriend = null;
    private Transform m_trnfInventory = null;
    /// <summary>
    /// Panel whose CircleGroup receives page-indicator updates from OnSettingScrollSnap; it is set
    /// when the friend or inventory panel is shown.
    /// </summary>
    private Transform m_trnfNowDisplay = null;
    private Transform m_trnfChatTargetDropdown = null;
    /// <summary>
    /// When true, choosing the whisper item reuses s_sWhisperTarget at once instead of showing the
    /// name dialog. Awake sets it before restoring the stored target so a restored whisper raises
    /// no dialog. SwitchChatTarget and GoDirectWhisper clear it so that a choice made by the user
    /// asks for a name.
    /// </summary>
    private bool m_bExistWhisperTarget = false;
    private Text m_txtChatTarget = null;
    private ScrollRect m_scrollRect = null;
    private InputField m_inputField = null;
    /// <summary>
    /// Every received Chat in arrival order, party advertisements included. ChattingFilter rebuilds
    /// the whole log from it, and nothing in this class removes entries.
    /// </summary>
    private List<Chat> m_chatMessageList = new List<Chat>();
    /// <summary>
    /// Input text as of the last accepted edit. CheckItemName compares new text against it to tell
    /// deletions from insertions, and writes it back to undo an edit that broke an item link.
    /// </summary>
    private string m_sPreText = string.Empty;
    /// <summary>
    /// Raised just before this class assigns m_inputField.text itself. That assignment fires
    /// onValueChanged synchronously, and the flag makes the nested call skip CheckItemName so a
    /// programmatic write is not judged as a user edit; the listener clears it afterwards.
    /// </summary>
    private bool m_bBlockCycle = false;

    private GameObject m_objChatMsg = null;
    private GameObject m_objItemMsg = null;
    private GameObject m_objChatGroup = null;
    private GameObject m_objInvenItem = null;
    private GameObject m_objFriend = null;
    /// <summary>
    /// Current row (ChatGroup) while a message is rendered. CheckOverflow reads and replaces this
    /// and m_trnfChatMember when it wraps, so callers must set both before calling it and must keep
    /// using the fields, not locals, afterwards.
    /// </summary>
    private RectTransform m_trnfChatGroup = null;
    /// <summary>
    /// Current text piece inside m_trnfChatGroup. CheckOverflow fills and measures its Text
    /// component, and its name, ChatMsg or ItemMsg, decides what kind of continuation piece the
    /// dungeon overload creates.
    /// </summary>
    private RectTransform m_trnfChatMember = null;
    /// <summary>
    /// Index of the selected left tab; 0 shows every message. UpdateChattingMessage reads it to
    /// decide whether a new message is drawn immediately.
    /// </summary>
    private int m_nChatFilterIndex = 0;

    /// <summary>
    /// Holds whichever ScrollSnap was subscribed last. All subscribed snaps report to
    /// OnSettingScrollSnap, so this field is not needed to receive their page changes.
    /// </summary>
    private ScrollSnap m_scrollSnap = null;
    /// <summary>
    /// Last page reported by any subscribed ScrollSnap. One value is shared by the friend, equipped
    /// and inventory views.
    /// </summary>
    private int m_nNowPage = 0;

    private bool m_bFriendOpen = false;
    private bool m_bInventoryOpen = false;
    private Transform m_trnfEquippedContent = null;
    private Transform m_trnfInventoryContent = null;
    private Transform m_trnfFriendContent = null;
    private Transform m_trnfPartyContent = null;
    /// <summary>
    /// Page-indicator group of the panel being shown. CheckPageCount and the party view read it, so
    /// it must be assigned before a panel's tab handler runs.
    /// </summary>
    private Transform m_trnfCircleGroup = null;
    private int m_nInvenDisplayIndex = 0;
    private int m_nFriendDisplayIndex = 0;
    /// <summary>
    /// Snapshots taken by FindItem on the first inventory open. The click handlers built by
    /// CreateGear and CreateInventory index into these by position, so they must not be reordered
    /// or refilled while those buttons exist.
    /// </summary>
    private List<InventorySlot> m_invenSlotList = new List<InventorySlot>();
    private List<HeroGear> m_equippedGearList = new List<HeroGear>();
    private List<HeroGear> m_nowGearList = new List<HeroGear>();
    /// <summary>
    /// Build-once flags: the inventory pages and the friend and party cards are instantiated only
    /// on the first open of their panel.
    /// </summary>
    private bool m_bCreateItem = false;
    private bool m_bCreateFriend = false;
    /// <summary>
    /// Link payloads, index-aligned with m_sItemNameList: entry i describes the capsule at
    /// m_sItemNameList[i]. Any removal must hit both lists at the same index, as CheckItemName
    /// does.
    /// </summary>
    private List<PDChatItem> m_chatItemList = new List<PDChatItem>();
    /// <summary>
    /// Capsule strings inserted into the draft, in insertion order. That is also their order in the
    /// text, because InsertItemName always appends at the end.
    /// </summary>
    private List<string> m_sItemNameList = new List<string>();
    /// <summary>
    /// Start index of each capsule in the outgoing text. AssembleStartFlag fills it at send time,
    /// and it is cleared together with the other draft lists.
    /// </summary>
    private List<int> m_nStartFlagList = new List<int>();
    /// <summary>
    /// Number of name cards instantiated for friends and for party members;
    /// OnChangeFriendDisplayToggleValue walks exactly this many card slots.
    /// </summary>
    private int m_nFriendCardCount = 0;
    private int m_nPartyCardCount = 0;

    /// <summary>
    /// Friends with Type 1, earliest RegTime first. Friend i is drawn on card i % 5 of page i / 5.
    /// </summary>
    private List<Friend> m_friendList = new List<Friend>();

    /// <summary>
    /// Flags set by the Create*Popup methods so each bundle prefab is instantiated at most once and
    /// is later found again by its name under this transform.
    /// </summary>
    private bool m_bCreateWhisperPopup = false;
    private bool m_bCreateLimitPopup = false;

    private bool m_bCreateInfoPopup = false;

    /// <summary>
    /// Template for the attribute rows that CreateInfoOpt clones into the gear info popup.
    /// </summary>
    private Transform m_trnfTextOpt = null;

    private bool m_bCreateUndefinedPopup = false;

    /// <summary>
    /// Raised for every send whose target code is not 4, with the code, the masked text, and link
    /// payloads carrying positions. Events here are invoked directly, so each needs a subscriber
    /// before the action that raises it, or the call throws NullReferenceException.
    /// </summary>
    public delegate void SendChatMessageDelegate(byte chatType, string sMessage, PDChatItem[] chatItemList);
    public event SendChatMessageDelegate SendChatMessage;

    /// <summary>
    /// Raised for sends with target code 4, carrying s_sWhisperTarget as the nickname along with
    /// the masked text and link payloads.
    /// </summary>
    public delegate void SendWhisperMessageDelegate(int nTargetAccountHeroId, string sTargetNickname, string sMessage, PDChatItem[] chatItemList);
    public event SendWhisperMessageDelegate SendWhisperMessage;

    /// <summary>
    /// Raised when a gear link from another player is clicked, with that player's id and the gear
    /// id as a string. Gear of the local character is resolved locally instead.
    /// </summary>
    public delegate void SendAccountHeroGearInfoDelegate(int nAccountHeroId, string sAccountHeroGearId);
    public event SendAccountHeroGearInfoDelegate SendAccountHeroGearInfoEvent;

    /// <summary>
    /// Raised by the first friend-panel open. The panel itself appears only once UpdateFriendList
    /// is called.
    /// </summary>
    public delegate void SendFriendListDelegate();
    public event SendFriendListDelegate SendFriendListEvent;

    /// <summary>
    /// Raised from advertisement join links. This class always passes 2 as the first argument, then
    /// the advertisement's dungeon type and instance id.
    /// </summary>
    public delegate void JoinPartyDelegate(int nDungeonIndex, int nDungeonTyne, long nInstanceId);
    public event JoinPartyDelegate JoinPartyEvent;

    /// <summary>
    /// Raised with a localized text, type 0x01 and ToastPosition.Center, both for an oversized
    /// message and for an own gear link that cannot be found.
    /// </summary>
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public event ToastingDelegate ToastingEvent;

    /// <summary>
    /// Receives short sound keys: BTN for buttons, CHK for the toggle variant of InsertSoundEvent.
    /// </summary>
    public delegate void PlaySoundDelegate(string sSnd);
    public event PlaySoundDelegate PlaySound;

    /// <summary>
    /// Raised with the sender's account hero id when a sender name in the chat log is clicked.
    /// </summary>
    public delegate void InquiryCharacterDelegate(int nAccountHeroId);
    public event InquiryCharacterDelegate InquiryCharacter;

    /// <summary>
    /// Raised with a null action when a blocked character tries to send.
    /// </summary>
    public delegate void AlertDelegate(string message, string buttonText, UnityEngine.Events.UnityAction unityAction);
    public event AlertDelegate AlertEvent;

    /// <summary>
    /// Init order matters. Bundle templates load before anything is instantiated, and transforms
    /// are cached before components are looked up under them. m_txtChatTarget exists before
    /// InitString labels it. Every listener is registered before the isOn writes below, so those
    /// writes reach the handlers.
    /// </summary>
    private void Awake()
    {
        LoadResources();
        InitTransform();
        InitComponent();
        InitString();
        InitButton();
        InitToggle();

        // Selecting tab 0 runs OnChangeLeftToggleValue(0) only if the tab was off, because Toggle
        // raises onValueChanged only on a state change. With no messages yet, ChattingFilter
        // returns at once.
        m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
        // Set before the restore so that, when the stored code is 4, OnChangeBottomToggleValue
        // reaches OpenWhisperPopup with this flag true and reapplies s_sWhisperTarget without
        // showing the name dialog.
        m_bExistWhisperTarget = true;
        // Restores the target chosen in an earlier instance; the static code picks the item, so
        // code 5 turns on Items/Item5.
        m_trnfChatTargetDropdown.Find("Items/Item" + s_nChatTargetIndex).GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Loads templates for log rows, row groups, item links, inventory slots, name cards and
    /// attribute rows. They are only cloned later and never shown themselves.
    /// </summary>
    private void LoadResources()
    {
        m_objChatMsg = Config.instance.LoadBundleAsset<GameObject>("gui_chat", "ChatMsg");
        m_objItemMsg = Config.instance.LoadBundleAsset<GameObject>("gui_chat", "ItemMsg");
        m_objChatGroup = Config.instance.LoadBundleAsset<GameObject>("gui_chat", "ChatGroup");
        m_objInvenItem = Config.instance.LoadBundleAsset<GameObject>("gui_chat", "ChatInvenItem");
        m_objFriend = Config.instance.LoadBundleAsset<GameObject>("gui_chat", "ChatFriend");
        m_trnfTextOpt = Config.instance.LoadBundleAsset<GameObject>("gui_equipments", "TextOpt").transform;
    }

    /// <summary>
    /// Caches the three panels and their scroll contents. DisplayFriend and DisplayInventory are
    /// siblings of PopupBackground, so they are found from this transform rather than from
    /// m_trnfBg.
    /// </summary>
    private void InitTransform()
    {
        m_trnfBg = transform.Find("PopupBackground");
        m_trnfChatDisplay = m_trnfBg.Find("DisplayChat/Viewport/Content");
        m_trnfChatTargetDropdown = m_trnfBg.Find("DropDown");

        m_trnfFriend = transform.Find("DisplayFriend");
        m_trnfFriendContent = m_trnfFriend.Find("Friend/Viewport/Content");
        m_trnfPartyContent = m_trnfFriend.Find("Party/Viewport/Content");

        m_trnfInventory = transform.Find("DisplayInventory");
        m_trnfEquippedContent = m_trnfInventory.Find("Equipped/Viewport/Content");
        m_trnfInventoryContent = m_trnfInventory.Find("Inventory/Viewport/Content");
    }

    /// <summary>
    /// Looks up the target label, the log's ScrollRect and the input field, then installs the one
    /// input listener that protects item links. RemoveAllListeners clears runtime listeners, so a
    /// repeated call does not stack them.
    /// </summary>
    private void InitComponent()
    {
        m_txtChatTarget = m_trnfBg.Find("ButtonChatTarget/Text").GetComponent<Text>();
        m_scrollRect = m_trnfBg.Find("DisplayChat").GetComponent<ScrollRect>();
        m_inputField = m_trnfBg.Find("InputChat").GetComponent<InputField>();
        m_inputField.onValueChanged.RemoveAllListeners();
        m_inputField.onValueChanged.AddListener((string value) =>
        {
            if (m_bBlockCycle == false)
            {
                CheckItemName(value);
            }

            m_sPreText = value;
            FixMemberMessage();

            if (m_bBlockCycle == true)
            {
                m_bBlockCycle = false;
            }

        });
    }

    /// <summary>
    /// Fills the fixed labels from the localized dictionary. Tab 5 and dropdown item 6 get no label
    /// here, matching the indices InitToggle skips.
    /// </summary>
    private void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A04_NAME_001"];

        Transform trnfToggles = m_trnfBg.Find("Toggles");
        trnfToggles.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_001"];
        trnfToggles.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_002"];
        trnfToggles.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_003"];
        trnfToggles.Find("Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_004"];
        trnfToggles.Find("Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_005"];
        trnfToggles.Find("Toggle6/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_006"];
        trnfToggles.Find("Toggle7/Label").GetComponent<Text>().text = Config.instance.Dic["A04_TXT_026"];

        Transform trnfImageIconBack = m_trnfBg.Find("ImageIconBack");
        trnfImageIconBack.Find("ButtonFriend/Text").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_007"];
        trnfImageIconBack.Find("ButtonInventory/Text").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_008"];

        m_trnfBg.Find("ButtonSending/Text").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_009"];

        m_txtChatTarget.GetComponent<Text>().text = Config.instance.Dic["A04_BTN_010"];

        Transform trnfItems = m_trnfBg.Find("DropDown/Items");
        trnfItems.Find("Item5/ItemLabel").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_010"];
        trnfItems.Find("Item1/ItemLabel").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_011"];
        trnfItems.Find("Item7/ItemLabel").GetComponent<Text>().text = Config.instance.Dic["A04_TXT_026"];
        trnfItems.Find("Item2/ItemLabel").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_012"];
        trnfItems.Find("Item3/ItemLabel").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_013"];
        trnfItems.Find("Item4/ItemLabel").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_014"];

        Transform trnfDisplayFriend = transform.Find("DisplayFriend");
        trnfDisplayFriend.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_017"];
        trnfDisplayFriend.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_018"];
        trnfDisplayFriend.Find("Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_019"];

        Transform trnfDisplayInventory = transform.Find("DisplayInventory");
        trnfDisplayInventory.Find("Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_020"];
        trnfDisplayInventory.Find("Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_021"];

        m_trnfBg.Find("InputChat/Placeholder").GetComponent<Text>().text = Config.instance.Dic["A04_TXT_019"];
    }

    /// <summary>
    /// Wires the send, target, friend and inventory buttons. Each clears its runtime listeners
    /// before adding one, then gets a click sound through InsertSoundEvent, which replaces that
    /// object's EventTrigger entries.
    /// </summary>
    private void InitButton()
    {
        m_trnfBg.Find("ButtonSending").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBg.Find("ButtonSending").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Side panels and the dropdown close before the draft is sent, so a send does not
            // leave the gear or friend picker open.
            AllOffDisplay();
            SendChattingMessage();
        });
        InsertSoundEvent(m_trnfBg.Find("ButtonSending"), 1);

        m_trnfBg.Find("ButtonChatTarget").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBg.Find("ButtonChatTarget").GetComponent<Button>().onClick.AddListener(() =>
        {
            // AllOffDisplay also hides the dropdown, so it runs only when the dropdown is closed.
            // If it ran while the dropdown was open, SwitchChatTarget would flip the just-hidden
            // dropdown back on and this button could never close it.
            if (m_trnfChatTargetDropdown.gameObject.activeSelf == false)
            {
                AllOffDisplay();
            }
            SwitchChatTarget();
        });
        InsertSoundEvent(m_trnfBg.Find("ButtonChatTarget"), 1);

        m_trnfBg.Find("ImageIconBack/ButtonFriend").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBg.Find("ImageIconBack/ButtonFriend").GetComponent<Button>().onClick.AddListener(() =>
        {
            // These buttons run AllOffDisplay before opening, so opening one panel from here hides
            // the other panel and the dropdown. The m_bFriendOpen flag, not the panel's active
            // state, decides whether a click closes or opens.
            if (m_bFriendOpen == true)
            {
                CloseFriendDisplay();
            }
            else
            {
                AllOffDisplay();
                OpenFriendDisplay();
            }
        });
        InsertSoundEvent(m_trnfBg.Find("ImageIconBack/ButtonFriend"), 1);

        m_trnfBg.Find("ImageIconBack/ButtonInventory").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBg.Find("ImageIconBack/ButtonInventory").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_bInventoryOpen == true)
            {
                CloseInventoryDisplay();
            }
            else
            {
                AllOffDisplay();
                OpenInventoryDisplay();
            }
        });
        InsertSoundEvent(m_trnfBg.Find("ImageIconBack/ButtonInventory"), 1);
    }

    /// <summary>
    /// Hooks the left tabs, the target dropdown items and the two side-panel tab sets, giving each
    /// a sound entry.
    /// </summary>
    private void InitToggle()
    {
        // 대화 필터링
        // 0 ~ 7
        for (int i = 0; i < 8; i++)
        {
            // C# shares one for-loop variable across iterations, so each lambda captures this
            // per-iteration copy. Capturing i directly would make every toggle report the loop's
            // final value.
            int tmpIndex = i;

            // Index 5 has no tab and is skipped before any lookup.
            if (i == 5)
            {
                continue;
            }
            else if (i == 7)
            {
                // Tab 7 is shown only when LanguageChatEnabled. When it is hidden it also gets no
                // listener or sound entry.
                m_trnfBg.Find("Toggles/Toggle" + tmpIndex).gameObject.SetActive(Config.instance.GameConfig.LanguageChatEnabled == true);

                if (Config.instance.GameConfig.LanguageChatEnabled == false)
                {
                    continue;
                }
            }

            m_trnfBg.Find("Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            m_trnfBg.Find("Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
            {
                // Turning a tab off only restyles its label; the filter and the log change when
                // the next tab turns on.
                if (value == true)
                {
                    AllOffDisplay();
                    OnChangeLeftToggleValue(tmpIndex);
                }
                else
                {
                    OffChangeLeftToggleValue(tmpIndex);
                }
            });
            InsertSoundEvent(m_trnfBg.Find("Toggles/Toggle" + tmpIndex), 1);
        }

        // 대화상대 설정
        // 1 ~ 7 (4 : 귓속말)
        for (int i = 1; i <= 7; i++)
        {
            int tmpIndex = i;

            // Dropdown index 6 is skipped. Item 4 is wired like the others, but its handler routes
            // to the whisper popup instead of setting the code directly. Item 7 follows the same
            // LanguageChatEnabled rule as tab 7.
            if (i == 6)
            {
                continue;
            }
            else if (i == 7)
            {
                m_trnfChatTargetDropdown.Find("Items/Item" + tmpIndex).gameObject.SetActive(Config.instance.GameConfig.LanguageChatEnabled == true);

                if (Config.instance.GameConfig.LanguageChatEnabled == false)
                {
                    continue;
                }
            }

            m_trnfChatTargetDropdown.Find("Items/Item" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            m_trnfChatTargetDropdown.Find("Items/Item" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
            {
                if (value == true)
                {
                    OnChangeBottomToggleValue(tmpIndex);
                }
            });
            InsertSoundEvent(m_trnfChatTargetDropdown.Find("Items/Item" + tmpIndex), 1);
        }

        // 친구 목록 필터링 토글
        // 0 ~ 2
        for (int i = 0; i < 3; i++)
        {
            int tmpIndex = i;

            // Friend-panel tabs 0 and 1 fill the friend and party views; tab 2 only changes its
            // label style in the handler.
            m_trnfFriend.Find("Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            m_trnfFriend.Find("Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
            {
                if (value == true)
                {
                    OnChangeFriendDisplayToggleValue(tmpIndex);
                }
                else
                {
                    OffChangeFriendDisplayToggleValue(tmpIndex);
                }
            });
            InsertSoundEvent(m_trnfFriend.Find("Toggles/Toggle" + tmpIndex), 1);
        }

        // 인벤토리 필터링 토글
        // 0 ~ 1
        for (int i = 0; i < 2; i++)
        {
            int tmpIndex = i;

            // Inventory tabs 0 and 1 switch between the equipped-gear view and the inventory view.
            m_trnfInventory.Find("Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            m_trnfInventory.Find("Toggles/Toggle" + tmpIndex).GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
            {
                if (value == true)
                {
                    OnChangeInventoryDisplayToggleValue(tmpIndex);
                }
                else
                {
                    OffChangeInventoryDisplayToggleValue(tmpIndex);
                }
            });
            InsertSoundEvent(m_trnfInventory.Find("Toggles/Toggle" + tmpIndex), 1);
        }
    }

    /// <summary>
    /// Applies a tab: stores the filter, restyles the tab, rebuilds the log, then pins the scroll
    /// to the bottom once layout has run.
    /// </summary>
    private void OnChangeLeftToggleValue(int nIndex)
    {
        Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nIndex).GetComponent<Toggle>();

        m_nChatFilterIndex = nIndex;
        ChangeLeftToggleLabel(toggle);
        ChattingFilter((byte)nIndex);
        StartCoroutine(IFixScrollValue());
    }

    /// <summary>
    /// Runs for the tab that just turned off, so its label loses the selected style.
    /// </summary>
    private void OffChangeLeftToggleValue(int nIndex)
    {
        Toggle toggle = m_trnfBg.Find("Toggles/Toggle" + nIndex).GetComponent<Toggle>();
        ChangeLeftToggleLabel(toggle);
    }

    /// <summary>
    /// Selected tabs get the larger size 33 and an outline. resizeTextMaxSize is set together with
    /// fontSize so best fit cannot push the label past it.
    /// </summary>
    private void ChangeLeftToggleLabel(Toggle toggle)
    {
        Text label = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn == true)
        {
            label.fontSize = 33;
            label.resizeTextMaxSize = 33;
            label.color = new Color32(109, 60, 30, 255);// 6D3C1E
            label.transform.GetComponent<Outline>().enabled = true;
        }
        else
        {
            label.fontSize = 30;
            label.resizeTextMaxSize = 30;
            label.color = new Color32(219, 167, 113, 255);// DBA771
            label.transform.GetComponent<Outline>().enabled = false;
        }
    }

    // 대화창 채팅 정렬
    public void ChattingFilter(byte chatType)
    {
        // Rebuilds the log for a tab. Code 0 takes every message, code 7 takes types 2, 3, 4, 6
        // and 7, and any other code takes only messages of exactly that type. For example, with
        // stored types [1, 3, 4], code 3 redraws one message and code 7 redraws two. Party
        // advertisements go through CreateAdvertisementChat whatever their type.
        if (m_chatMessageList.Count <= 0)
        {
            // With no stored messages the method returns before clearing, so any existing rows
            // stay in place.
            return;
        }

        List<Chat> chatList = new List<Chat>();
        chatList.Clear();
        if (chatType == 0x00)
        {
            // Code 0 reuses the stored list itself; nothing below modifies it.
            chatList = m_chatMessageList;
        }
        else
        {
            for (int i = 0; i < m_chatMessageList.Count; i++)
            {
                if (chatType == 0x07)
                {
                    switch (m_chatMessageList[i].ChatType)
                    {
                        case 0x02:
                        case 0x03:
                        case 0x04:
                        case 0x06:
                        case 0x07:
                            chatList.Add(m_chatMessageList[i]);
                            break;
                    }
                }
                else if (m_chatMessageList[i].ChatType == chatType)
                {
                    chatList.Add(m_chatMessageList[i]);
                }
            }
        }

        // Destroy takes effect at the end of the frame, so childCount stays constant during this
        // loop and indexing by i reaches every old row. New rows are appended after the old ones,
        // and the old ones are gone before rendering.
        for (int i = 0; i < m_trnfChatDisplay.childCount; i++)
        {
            Destroy(m_trnfChatDisplay.GetChild(i).gameObject);
        }

        for (int i = 0; i < chatList.Count; i++)
        {
            if (chatList[i].PartyAdvertisement == true)
            {
                CreateAdvertisementChat(chatList[i]);
            }
            else
            {
                CatchAndWrite(chatList[i]);
            }
        }
    }

    // 우측 하단 대화상대 설정 토글 값 변경
    private void OnChangeBottomToggleValue(int nIndex)
    {
        // Handles a dropdown choice. For items 1, 2, 3, 5 and 7, the item index becomes the
        // outgoing target code and the item's label is copied to the target button. Item 4 leaves
        // the code alone and opens the whisper popup, which sets code 4 only once a name is
        // applied.
        Toggle toggle = m_trnfChatTargetDropdown.Find("Items/Item" + nIndex).GetComponent<Toggle>();
        if (toggle.isOn == true)
        {
            switch (nIndex)
            {
                case 0x05:// 전체
                    s_nChatTargetIndex = 0x05;
                    ChangeChatTypeText(toggle);
                    break;
                case 0x01:// 지역
                    s_nChatTargetIndex = 0x01;
                    ChangeChatTypeText(toggle);
                    break;
                case 0x07: // 다국어(Language)
                    s_nChatTargetIndex = 0x07;
                    ChangeChatTypeText(toggle);
                    break;
                case 0x02:// 현재 동료들
                    s_nChatTargetIndex = 0x02;
                    ChangeChatTypeText(toggle);
                    break;
                case 0x03:// 현재 친구들
                    s_nChatTargetIndex = 0x03;
                    ChangeChatTypeText(toggle);
                    break;
                case 0x04:// 현재 귓속말 대상
                    OpenWhisperPopup();
                    break;
            }
        }
    }

    /// <summary>
    /// Copies the chosen item's text, font size and color onto the target button, then closes the
    /// dropdown. Font size and color are copied even when the text is not.
    /// </summary>
    private void ChangeChatTypeText(Toggle toggle)
    {
        Text text = toggle.transform.Find("ItemLabel").GetComponent<Text>();

        if (s_nChatTargetIndex == 0x04)
        {
            if (toggle.isOn == true)
            {
                ReceiveWhisperTarget(s_sWhisperTarget);
            }
        }
        else
        {
            if (toggle.isOn == true)
            {
                m_txtChatTarget.text = text.text;
            }
        }

        m_txtChatTarget.fontSize = text.fontSize;
        m_txtChatTarget.color = text.color;
        m_trnfChatTargetDropdown.gameObject.SetActive(false);
    }

    // 드랍다운 On / Off
    private void SwitchChatTarget()
    {
        // Toggles the dropdown. Clearing m_bExistWhisperTarget first means that picking the
        // whisper item from an opened dropdown shows the name dialog instead of silently reusing
        // the last name.
        m_bExistWhisperTarget = false;
        m_trnfChatTargetDropdown.gameObject.SetActive(!m_trnfChatTargetDropdown.gameObject.activeSelf);
    }

    // 대화창 채팅 분류
    private void CatchAndWrite(Chat chat)
    {
        // Draws one message as a row: a clickable sender prefix, then alternating plain segments
        // and captured link tokens. Each piece is wrapped by CheckOverflow against the width left
        // on the current row. The default pattern captures the capsules EncapsulateItemName
        // produces, such as <color=#FFFFFFFF>[Potion]</color>. For type 6 whose first payload
        // exists and is not type 3, any bracketed text counts instead.
        string sCatchPattern = @"\<color=#\w+?\>\[.+?\]\<\/color\>";// 아이템 캡쳐용 패턴
        string sChatMessage = string.Empty;// 오브젝트 생성용
        int nItemListCount = 0;
        int nColorIndex = chat.ChatColorType;
        // Starts as the full log width; every piece placed on the row subtracts its preferred
        // width.
        float fRestWidth = m_trnfChatDisplay.GetComponent<RectTransform>().rect.width;

        // Each type picks its own localized prefix format, filled with a nickname and an empty
        // second argument. Types with no case here, such as 6, get an empty prefix.
        switch (chat.ChatType)
        {
            case 0x01:// 지역
                sChatMessage = string.Format(Config.instance.Dic["A04_TXT_002"], chat.SenderNicName, string.Empty);
                break;
            case 0x02:// 현재 동료들
                sChatMessage = string.Format(Config.instance.Dic["A04_TXT_003"], chat.SenderNicName, string.Empty);
                break;
            case 0x03:// 현재 친구들
                sChatMessage = string.Format(Config.instance.Dic["A04_TXT_004"], chat.SenderNicName, string.Empty);
                break;
            case 0x04:// 귓속말
                // For whispers the prefix names the other party: the target when the local
                // character sent the message, the sender otherwise.
                if (chat.SenderAccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
                {
                    sChatMessage = string.Format(Config.instance.Dic["A04_TXT_005"], chat.TargetNicName, string.Empty);
                }
                else
                {
                    sChatMessage = string.Format(Config.instance.Dic["A04_TXT_020"], chat.SenderNicName, string.Empty);
                }
                break;
            case 0x05:// 전체
                sChatMessage = string.Format(Config.instance.Dic["A04_TXT_001"], chat.SenderNicName, string.Empty);
                break;
            case 0x07:// 다국어(Language)
                sChatMessage = string.Format(Config.instance.Dic["A04_TXT_027"], chat.SenderNicName, string.Empty);
                break;
        }

        // The Length check comes before indexing, so an empty payload array keeps the default
        // pattern. Element 0 is tested for null before its type is read.
        if (chat.ChatType == 0x06 && chat.ChatItemList.Length > 0 && chat.ChatItemList[0] != null && chat.ChatItemList[0].type != 3)
        {
            sCatchPattern = @"\[.+?\]";
        }

        MatchCollection mcCatch = Regex.Matches(chat.Message, sCatchPattern);

        // Every message opens a fresh ChatGroup row under the log; CheckOverflow may add more rows
        // below it.
        m_trnfChatGroup = CreateChatUnit(m_objChatGroup, m_trnfChatDisplay, "ChatGroup");

        m_trnfChatMember = CreateChatUnit(m_objChatMsg, m_trnfChatGroup, "ChatSender");
        m_trnfChatMember.GetComponent<Text>().color = GetColor32(nColorIndex);
        m_trnfChatMember.GetComponent<Text>().text = sChatMessage;
        // For example, a 600-wide log and a 140-wide prefix leave 460 for the first message piece.
        fRestWidth = fRestWidth - m_trnfChatMember.GetComponent<Text>().preferredWidth;

        // 대화명 클릭시 나오는 이벤트
        m_trnfChatMember.GetComponent<Text>().raycastTarget = true;
        // The sender text gets a Button added at runtime, and raycasting is enabled above so it
        // can receive clicks. The closure reports the sender's account hero id through
        // InquiryCharacter.
        Button btnNickname = m_trnfChatMember.gameObject.AddComponent<Button>();
        btnNickname.onClick.RemoveAllListeners();
        btnNickname.onClick.AddListener(() =>
        {
            InquiryCharacter(chat.SenderAccountHeroId);
        });

        // 메시지 분류
        string[] tempMessage = Regex.Split(chat.Message, sCatchPattern);
        // Regex.Split returns one more segment than there are matches, and segment i sits just
        // before match i. So the loop emits a segment, then a match, in reading order. For
        // example, "hi <color=#FFFFFFFF>[Potion]</color> ok" splits into "hi " and " ok" around
        // one match at index 3.
        for (int i = 0; i < tempMessage.Length; i++)
        {
            // Empty or whitespace-only segments create no piece, so a lone space between two links
            // is not drawn.
            if (tempMessage[i].Trim().Length > 0)
            {
                m_trnfChatMember = CreateChatUnit(m_objChatMsg, m_trnfChatGroup, "ChatMsg");
                m_trnfChatMember.GetComponent<Text>().color = GetColor32(nColorIndex);
                fRestWidth = CheckOverflow(tempMessage[i], fRestWidth, null, chat.SenderAccountHeroId);
            }

            if (i < mcCatch.Count)
            {
                // Payloads are consumed in order: nItemListCount advances only when a match is
                // drawn as a link. Matches left over after the payloads run out become plain text.
                if (nItemListCount < chat.ChatItemList.Length)
                {
                    // A match becomes a link here only when its character index in the received
                    // text equals the next payload's position, as set by AssembleStartFlag on the
                    // sending side. In the example above, the payload needs position 3. Otherwise
                    // the bracketed text is drawn as plain text, unless the type-6 rule below
                    // applies.
                    if (mcCatch[i].Index == chat.ChatItemList[nItemListCount].position)
                    {
                        // The visible text drops the color tags, and the piece color is parsed
                        // from the capsule's hex code instead, so the link keeps its color even
                        // when it wraps.
                        string sItemName = DecapsulateItemName(mcCatch[i].Value);
                        Color32 hexColor = HexColorToColor32(mcCatch[i].Value);

                        m_trnfChatMember = CreateChatUnit(m_objItemMsg, m_trnfChatGroup, "ItemMsg");
                        m_trnfChatMember.GetComponent<Text>().color = hexColor;

                        // 아이템 정보 확인 이벤트
                        int tmpIndex = nItemListCount;
                        // ItemMsg pieces carry their own Button from the prefab. tmpIndex freezes
                        // the payload index for the click closure.
                        m_trnfChatMember.GetComponent<Button>().onClick.RemoveAllListeners();
                        m_trnfChatMember.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OpenInfoPopup(chat.ChatItemList[tmpIndex], chat.SenderAccountHeroId);
                            PlaySound("BTN");
                        });

                        // The payload is passed on, so every continuation piece of a long link
                        // opens the same info popup.
                        fRestWidth = CheckOverflow(sItemName, fRestWidth, chat.ChatItemList[tmpIndex], chat.SenderAccountHeroId);
                        nItemListCount++;
                    }
                    else if (chat.ChatType == 0x06 && chat.ChatItemList[0] != null && chat.ChatItemList[0].type != 3)
                    {
                        // In the type-6 case the token is drawn as a link whatever its position,
                        // in the message's color and with its text left as matched, taking the
                        // next payload in order.
                        m_trnfChatMember = CreateChatUnit(m_objItemMsg, m_trnfChatGroup, "ItemMsg");
                        m_trnfChatMember.GetComponent<Text>().color = GetColor32(nColorIndex);

                        int tmpIndex = nItemListCount;
                        m_trnfChatMember.GetComponent<Button>().onClick.RemoveAllListeners();
                        m_trnfChatMember.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OpenInfoPopup(chat.ChatItemList[tmpIndex], chat.SenderAccountHeroId);
                        });
                        InsertSoundEvent(m_trnfChatMember.transform, 1);
                        fRestWidth = CheckOverflow(mcCatch[i].Value, fRestWidth, chat.ChatItemList[tmpIndex], chat.SenderAccountHeroId);
                        nItemListCount++;
                    }
                    else
                    {
                        // Bracketed text with no matching payload is drawn as ordinary message
                        // text.
                        m_trnfChatMember = CreateChatUnit(m_objChatMsg, m_trnfChatGroup, "ChatMsg");
                        m_trnfChatMember.GetComponent<Text>().color = GetColor32(nColorIndex);
                        fRestWidth = CheckOverflow(mcCatch[i].Value, fRestWidth, null, chat.SenderAccountHeroId);
                    }
                }
                else
                {
                    m_trnfChatMember = CreateChatUnit(m_objChatMsg, m_trnfChatGroup, "ChatMsg");
                    m_trnfChatMember.GetComponent<Text>().color = GetColor32(nColorIndex);
                    fRestWidth = CheckOverflow(mcCatch[i].Value, fRestWidth, null, chat.SenderAccountHeroId);
                }
            }
        }

        // Cleared so that no later caller continues into this row; the next message starts by
        // creating its own.
        m_trnfChatGroup = null;
        m_trnfChatMember = null;
    }

    private void CreateChatUnit(string sMessage, Color32 color)
    {
        RectTransform rttrnfChatMsg = Instantiate(m_objChatMsg).GetComponent<RectTransform>();
        rttrnfChatMsg.SetParent(m_trnfChatDisplay);
        rttrnfChatMsg.name = "ChatMsg";
        rttrnfChatMsg.anchoredPosition3D = Vector3.zero;
        rttrnfChatMsg.offsetMin = Vector2.zero;
        rttrnfChatMsg.offsetMax = Vector2.zero;
        rttrnfChatMsg.localScale = Vector3.one;
        rttrnfChatMsg.localRotation = Quaternion.Euler(Vector3.zero);

        rttrnfChatMsg.GetComponent<Text>().color = color;
        rttrnfChatMsg.GetComponent<Text>().text = sMessage;
    }

    /// <summary>
    /// Draws a party advertisement as one row. The prefix uses a fixed format key whatever the
    /// message type, and the message text is wrapped from the full log width rather than the width
    /// left after the prefix. A localized join link follows.
    /// </summary>
    private void CreateAdvertisementChat(Chat chat)
    {
        string sChatMessage = string.Empty;
        int nColorIndex = chat.ChatColorType;

        sChatMessage = string.Format(Config.instance.Dic["A04_TXT_002"], chat.SenderNicName, string.Empty);

        m_trnfChatGroup = CreateChatUnit(m_objChatGroup, m_trnfChatDisplay, "ChatGroup");

        m_trnfChatMember = CreateChatUnit(m_objChatMsg, m_trnfChatGroup, "ChatSender");
        m_trnfChatMember.GetComponent<Text>().color = GetColor32(nColorIndex);
        m_trnfChatMember.GetComponent<Text>().text = sChatMessage;

        m_trnfChatMember = CreateChatUnit(m_objChatMsg, m_trnfChatGroup, "ChatMsg");
        // Uses the dungeon overload with its 20-unit margin. Because the current piece is named
        // ChatMsg, continuation pieces are plain text. The returned width is not used, and
        // m_trnfChatGroup may now point at the last wrapped row, which is where the join link is
        // placed.
        CheckOverflow(chat.Message, m_trnfChatDisplay.GetComponent<RectTransform>().rect.width, chat.DungeonType, chat.DungeonInstanceId);

        m_trnfChatMember = CreateChatUnit(m_objItemMsg, m_trnfChatGroup, "ItemMsg");
        m_trnfChatMember.GetComponent<Text>().color = ColorUtility.GetColor32(6);

        // 파티 가입 이벤트
        m_trnfChatMember.GetComponent<Button>().onClick.RemoveAllListeners();
        // The join click passes 2 and the advertisement's dungeon type and instance id, captured
        // from chat.
        m_trnfChatMember.GetComponent<Button>().onClick.AddListener(() =>
        {
            JoinPartyEvent(2, chat.DungeonType, chat.DungeonInstanceId);
        });

        // The current piece is named ItemMsg, so a wrapped join label continues in another ItemMsg
        // whose button raises the same JoinPartyEvent.
        CheckOverflow(Config.instance.Dic["SYSTEM_NAME_0034"], m_trnfChatDisplay.GetComponent<RectTransform>().rect.width, chat.DungeonType, chat.DungeonInstanceId);
    }

    /// <summary>
    /// Clones a template under a parent and normalizes it. SetParent keeps the clone's world
    /// transform by default, so position, rotation and scale are reset afterwards. The name
    /// matters, because the dungeon CheckOverflow branches on it.
    /// </summary>
    private RectTransform CreateChatUnit(GameObject objUnit, Transform trnfParent, string sName)
    {
        RectTransform rttrnfChatMsg = Instantiate(objUnit).GetComponent<RectTransform>();
        rttrnfChatMsg.transform.SetParent(trnfParent);
        rttrnfChatMsg.anchoredPosition3D = Vector3.zero;
        rttrnfChatMsg.name = sName;
        rttrnfChatMsg.rotation = Quaternion.identity;
        rttrnfChatMsg.localScale = Vector3.one;

        return rttrnfChatMsg;
    }

    // 아이템 데이터 캡슐화 해제
    private string DecapsulateItemName(string sCapsule)
    {
        // Strips the opening color tag and then the closing tag from a captured capsule, turning
        // <color=#FFD52CFF>[Sword]</color> into [Sword]. String.Replace removes every occurrence
        // of the matched tag text, not only the first. The input is expected to be a match of the
        // default capture pattern, which contains both tags.
        string sColorPattern = @"<color=#\w+?>";// 아이템 색 패턴
        string sColorEndPattern = @"<\/color>+?";// 아이템 종결 패턴

        Match mcCatch = Regex.Match(sCapsule, sColorPattern);
        sCapsule = sCapsule.Replace(mcCatch.Value, string.Empty);

        mcCatch = Regex.Match(sCapsule, sColorEndPattern);
        sCapsule = sCapsule.Replace(mcCatch.Value, string.Empty);

        return sCapsule;
    }

    // 채팅 넘침 확인
    private float CheckOverflow(string sChat, float fRestWidth, int nDungeonType, long nInstanceId)
    {
        // Fills the current piece one character at a time and wraps by character. The width test
        // runs before each append, so a piece can end one character past fRestWidth minus 20. For
        // example, with 300 left and 20-wide characters, characters 0 to 13 fit (280 wide) and
        // character 14 starts a new row. The rest goes into a new ChatGroup with a piece of the
        // same kind and color, processed recursively at full log width.
        string sSliceChat = string.Empty;
        float fTmpWidth = fRestWidth;
        Text txtChatMessage = m_trnfChatMember.GetComponent<Text>();

        txtChatMessage.text = sSliceChat;

        for (int i = 0; i < sChat.Length; i++)
        {
            if (txtChatMessage.preferredWidth < fRestWidth - 20.0f)
            {
                sSliceChat = sSliceChat + sChat.Substring(i, 1);
                txtChatMessage.text = sSliceChat;
                fTmpWidth = fRestWidth - txtChatMessage.preferredWidth;
            }
            else
            {
                string sRemainString = sChat.Substring(i, sChat.Length - i);
                Color32 color = m_trnfChatMember.GetComponent<Text>().color;

                m_trnfChatGroup = CreateChatUnit(m_objChatGroup, m_trnfChatDisplay, "ChatGroup");

                // The current piece's name picks the continuation: a ChatMsg stays plain text, and
                // anything else becomes an ItemMsg with a join button for the same dungeon.
                if (m_trnfChatMember.name == "ChatMsg")
                {
                    m_trnfChatMember = CreateChatUnit(m_objChatMsg, m_trnfChatGroup, "ChatMsg");
                }
                else
                {
                    m_trnfChatMember = CreateChatUnit(m_objItemMsg, m_trnfChatGroup, "ItemMsg");

                    m_trnfChatMember.GetComponent<Button>().onClick.RemoveAllListeners();
                    m_trnfChatMember.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        JoinPartyEvent(2, nDungeonType, nInstanceId);
                    });
                    InsertSoundEvent(m_trnfChatMember.transform, 1);
                }

                m_trnfChatMember.GetComponent<Text>().color = color;

                fRestWidth = m_trnfChatDisplay.GetComponent<RectTransform>().rect.width;
                fTmpWidth = CheckOverflow(sRemainString, fRestWidth, nDungeonType, nInstanceId);
                break;
            }
        }

        // Returns fRestWidth as it stands: the width passed in when nothing wrapped, or the full
        // log width after a wrap. The callers in this class ignore it.
        return fRestWidth;
    }

    /// <summary>
    /// Same character-by-character fill with a 50-unit margin, but on overflow it breaks at the
    /// last ASCII or ideographic space already placed. With no space it breaks at the current
    /// character. Continuation pieces are ItemMsg with the info-popup button when pdChatItem is
    /// set, and ChatMsg otherwise.
    /// </summary>
    private float CheckOverflow(string sChat, float fRestWidth, PDChatItem pdChatItem, int nSenderHeroId)
    {
        string sSliceChat = string.Empty;
        float fTmpWidth = fRestWidth;
        Text txtChatMessage = m_trnfChatMember.GetComponent<Text>();

        txtChatMessage.text = sSliceChat;

        for (int i = 0; i < sChat.Length; i++)
        {
            if (txtChatMessage.preferredWidth < fRestWidth - 50.0f)
            {
                sSliceChat = sSliceChat + sChat.Substring(i, 1);
                txtChatMessage.text = sSliceChat;
                fTmpWidth = fRestWidth - txtChatMessage.preferredWidth;
            }
            else
            {
                bool isBreak = false;
                for (int j = txtChatMessage.text.Length - 1; j >= 0; j--)
                {
                    // The space search covers only the text already in this piece. Indices there
                    // equal indices in sChat, because the piece was built from the start of sChat.
                    if (txtChatMessage.text[j].CompareTo(' ') == 0 || txtChatMessage.text[j].CompareTo('\u3000') == 0)
                    {
                        isBreak = true;
                        i = j + 1;
                        break;
                    }
                }

                if (isBreak == true)
                {
                    // Substring(0, i - 1) cuts at the space itself, so the space appears on
                    // neither row. For example, with "hello wor" placed, the space at index 5
                    // keeps "hello" here and moves "world..." down. If 50 or less width remains
                    // before the first character, nothing fits: the piece stays empty and the
                    // whole string moves to the new row.
                    sSliceChat = sSliceChat.Substring(0, i - 1);
                    txtChatMessage.text = sSliceChat;
                }

                string sRemainString = sChat.Substring(i, sChat.Length - i);
                Color32 color = m_trnfChatMember.GetComponent<Text>().color;

                m_trnfChatGroup = CreateChatUnit(m_objChatGroup, m_trnfChatDisplay, "ChatGroup");

                if (pdChatItem == null)
                {
                    m_trnfChatMember = CreateChatUnit(m_objChatMsg, m_trnfChatGroup, "ChatMsg");
                }
                else
                {
                    m_trnfChatMember = CreateChatUnit(m_objItemMsg, m_trnfChatGroup, "ItemMsg");

                    m_trnfChatMember.GetComponent<Button>().onClick.RemoveAllListeners();
                    m_trnfChatMember.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OpenInfoPopup(pdChatItem, nSenderHeroId);
                    });
                }

                m_trnfChatMember.GetComponent<Text>().color = color;

                fRestWidth = m_trnfChatDisplay.GetComponent<RectTransform>().rect.width;
                fTmpWidth = CheckOverflow(sRemainString, fRestWidth, pdChatItem, nSenderHeroId);
                break;
            }
        }

        // Returns the width still free on the last row used, so CatchAndWrite can place the next
        // piece beside it. For example, 460 free and a 120-wide piece leave 340. After a wrap, the
        // value comes from the recursive call on the new row.
        return fTmpWidth;
    }

    // 캡슐화하여 InputField에 넣으면서 캡슐화된 아이템 데이터를 리스트에 넣음
    private void InsertItemName(CItem citem, int nType)
    {
        // Appends a link capsule to the draft unless that would pass the field's character limit.
        // m_bBlockCycle is set before the write because the write fires onValueChanged, and the
        // capsule must not be judged by CheckItemName. Callers detect acceptance by comparing list
        // counts: they add the matching payload only when m_sItemNameList grew.
        string sItemName = EncapsulateItemName(citem, nType);

        if (m_inputField.text.Length + sItemName.Length > m_inputField.characterLimit)
        {
            return;
        }

        m_bBlockCycle = true;
        m_inputField.text += sItemName;
        m_sItemNameList.Add(sItemName);
    }

    // 메시지 순회, 입력된 문자가 중요한 코드를 포함하는 경우 문자 제거
    // 지워진 크기만큼 중요한 코드를 삭제
    private void CheckItemName(string sMessage)
    {
        // Keeps item links atomic. When the text got shorter, the first tracked capsule no longer
        // present is the one the user cut into. It is removed whole from the previous text and
        // dropped from both lists at the same index, and the result is written back. When the text
        // got longer or stayed the same length and any capsule is broken, the previous text is
        // restored, undoing typing inside a link.
        int nIndex;

        if (sMessage.Length < m_sPreText.Length)
        {
            nIndex = -1;
            for (int i = 0; i < m_sItemNameList.Count; i++)
            {
                if (sMessage.Contains(m_sItemNameList[i]) == true)
                {
                    // Removing one character breaks this occurrence in the working copy, so a
                    // second identical capsule has to be found at a different place.
                    sMessage = sMessage.Remove(sMessage.IndexOf(m_sItemNameList[i], 0), 1);
                }
                else
                {
                    nIndex = i;
                    break;
                }
            }

            // No capsule is broken: the deletion was outside every link and stands as typed.
            if (nIndex == -1)
            {
                return;
            }

            m_bBlockCycle = true;
            // For example, a previous text of "hi <color=#FFFFFFFF>[Potion]</color> " with one
            // character deleted inside the capsule becomes "hi ". The whole capsule's last
            // occurrence is cut from the previous text.
            m_sPreText = m_sPreText.Remove(m_sPreText.LastIndexOf(m_sItemNameList[nIndex]), m_sItemNameList[nIndex].Length);

            m_sItemNameList.RemoveAt(nIndex);
            m_chatItemList.RemoveAt(nIndex);
            m_inputField.text = m_sPreText;
        }
        else
        {
            nIndex = 0;
            for (int i = 0; i < m_sItemNameList.Count; i++)
            {
                if (sMessage.Contains(m_sItemNameList[i]) == true)
                {
                    sMessage = sMessage.Remove(sMessage.IndexOf(m_sItemNameList[i], 0), 1);
                    nIndex++;
                }
            }

            // Every capsule is intact, so the edit is accepted.
            if (nIndex == m_sItemNameList.Count)
            {
                return;
            }

            m_bBlockCycle = true;
            m_inputField.text = m_sPreText;
        }
    }

    // 문자열 업데이트
    private void FixMemberMessage()
    {
        // Resynchronizes m_sPreText from the field. After a revert, the listener's value argument
        // is stale and the field holds the text that actually stands.
        m_sPreText = m_inputField.text;
    }

    /// <summary>
    /// Waits for the end of the frame so layout has sized the new rows, then pins the log to the
    /// bottom; a vertical normalized position of 0 is the bottom of a ScrollRect.
    /// </summary>
    private IEnumerator IFixScrollValue()
    {
        yield return new WaitForEndOfFrame();
        m_scrollRect.verticalNormalizedPosition = 0.0f;
    }

    // 페이지 변경 시 해당 페이지 토글 On
    private void OnSettingScrollSnap(int nPage)
    {
        // Page-change callback shared by every subscribed ScrollSnap. It turns on
        // CircleGroup/Toggle{page} under the panel recorded in m_trnfNowDisplay, so that field
        // must be set before the first page change. A repeated report of the same page is ignored.
        if (m_nNowPage != nPage)
        {
            m_trnfNowDisplay.Find("CircleGroup/Toggle" + nPage).GetComponent<Toggle>().isOn = true;
            m_nNowPage = nPage;
        }
    }

    /// <summary>
    /// Hides both side panels and the dropdown and clears the open flags, without touching the
    /// panels' tabs.
    /// </summary>
    private void AllOffDisplay()
    {
        m_trnfFriend.gameObject.SetActive(false);
        m_trnfInventory.gameObject.SetActive(false);

        m_bFriendOpen = false;
        m_bInventoryOpen = false;

        m_trnfChatTargetDropdown.gameObject.SetActive(false);
    }

    #region CreateGear Methods

    /// <summary>
    /// Counts gear as blessed when the five bless stats sum above zero; for example, BlessStrength
    /// 2 with the rest at 0 qualifies.
    /// </summary>
    private bool GetIsBlessed(HeroGear heroGear)
    {
        if ((heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStrength + heroGear.BlessStamina + heroGear.BlessCritical) > 0)
        {
            return true;
        }

        return false;
    }

    #endregion CreateGear Methods

    #region CreateInfo Methods
    /// <summary>
    /// Wraps text in a rich-text color tag for a color code. A code with no case, such as 7 or 18,
    /// returns an empty string, so the text itself is lost. The callers here pass 6 and 8.
    /// </summary>
    private string CoverColorToString(int nColorType, string sContents)
    {
        string sReturn = string.Empty;
        switch (nColorType)
        {
            case 1: // 흰색
                sReturn = "<color=#FFFFFFFF>" + sContents + "</color>";
                break;
            case 4: // 갈색
                sReturn = "<color=#DBA771FF>" + sContents + "</color>";
                break;
            case 5: // 노랑
                sReturn = "<color=#FFD52CFF>" + sContents + "</color>";
                break;
            case 6: // 녹색
                sReturn = "<color=#74E521FF>" + sContents + "</color>";
                break;
            case 8: // 빨강
                sReturn = "<color=#FF0000FF>" + sContents + "</color>";
                break;
            case 9: // 파랑
                sReturn = "<color=#10D5FFFF>" + sContents + "</color>";
                break;
            case 10: // 주황
                sReturn = "<color=#FF7200FF>" + sContents + "</color>";
                break;
            case 17: // 연핑크
                sReturn = "<color=#FF64B8FF>" + sContents + "</color>";
                break;
        }

        return sReturn;
    }

    /// <summary>
    /// Hex code for the value format strings. Only codes 4, 6 and 8 have one; other codes yield an
    /// empty string.
    /// </summary>
    private string GetHexColor(int nColorType)
    {
        string sReturn = string.Empty;
        switch (nColorType)
        {
            case 4: // 갈색
                sReturn = "DBA771FF";
                break;
            case 6: // 녹색
                sReturn = "74E521FF";
                break;
            case 8: // 빨강
                sReturn = "FF0000FF";
                break;
        }

        return sReturn;
    }

    /// <summary>
    /// Maps a color code to a Color32. An unknown code stays opaque white, unlike
    /// CoverColorToString, which returns nothing for one.
    /// </summary>
    private Color32 GetColor32(int nColorType)
    {
        Color32 color = new Color32(255, 255, 255, 255);
        switch (nColorType)
        {
            case 1: // 흰색
                color = new Color32(255, 255, 255, 255);
                break;
            case 4: // 갈색
                color = new Color32(219, 167, 113, 255);
                break;
            case 5: // 노랑
                color = new Color32(255, 213, 44, 255);
                break;
            case 6: // 녹색
                color = new Color32(116, 229, 33, 255);
                break;
            case 7: //분홍
                color = new Color32(252, 41, 255, 255);
                break;
            case 8: // 빨강
                color = new Color32(255, 0, 0, 255);
                break;
            case 9: // 파랑
                color = new Color32(16, 213, 255, 255);
                break;
            case 10: // 주황
                color = new Color32(255, 114, 0, 255);
                break;
            case 17: // 연핑크
                color = new Color32(255, 100, 184, 255);
                break;
            case 18: // 민트색
                color = new Color32(0, 255, 191, 255);
                break;
        }
        return color;
    }

    /// <summary>
    /// Finds the first # followed by word characters in a capsule and maps the listed codes to
    /// colors. Gear capsules build their code from ItemColor plus FF, so a color outside this table
    /// yields the default Color32, which is fully transparent.
    /// </summary>
    private Color32 HexColorToColor32(string sCapsule)
    {
        Color32 color = new Color32();
        string sHexPattern = @"#\w+";// 색상 코드 패턴

        Match mcCatch = Regex.Match(sCapsule, sHexPattern);
        switch (mcCatch.Value)
        {
            case "#FFFFFFFF": // 흰색
                color = new Color32(255, 255, 255, 255);
                break;
            case "#DBA771FF": // 갈색
                color = new Color32(219, 167, 113, 255);
                break;
            case "#FFD52CFF": // 노란색
                color = new Color32(255, 213, 44, 255);
                break;
            case "#74E521FF": // 녹색
                color = new Color32(116, 229, 33, 255);
                break;
            case "#FC29FFFF": // 분홍
                color = new Color32(252, 41, 255, 255);
                break;
            case "#FF0000FF": // 빨강
                color = new Color32(255, 0, 0, 255);
                break;
            case "#10D5FFFF": // 파랑
                color = new Color32(16, 213, 255, 255);
                break;
            case "#FF7200FF": // 주황
                color = new Color32(255, 114, 0, 255);
                break;
            case "#FF64B8FF": // 연핑크
                color = new Color32(255, 100, 184, 255);
                break;
        }

        return color;
    }

    #endregion CreateInfo Methods

    // type => 1 : OnClick, 2 : OnValueChange
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        // Gives an object a single PointerClick entry: type 1 plays BTN, type 2 plays CHK, and any
        // other type adds an entry with no listener. Existing entries are cleared first, so
        // repeated calls replace rather than stack. The object must already carry an EventTrigger
        // component.
        EventTrigger.Entry entrySoundEvent = new EventTrigger.Entry();
        entrySoundEvent.callback.RemoveAllListeners();
        entrySoundEvent.eventID = EventTriggerType.PointerClick;
        switch (nType)
        {
            case 1:
                entrySoundEvent.callback.AddListener(PlayButtonSound);
                break;
            case 2:
                entrySoundEvent.callback.AddListener(PlayToggleSound);
                break;
        }
        trnf.GetComponent<EventTrigger>().triggers.Clear();
        trnf.GetComponent<EventTrigger>().triggers.Add(entrySoundEvent);
    }

    private void PlayButtonSound(UnityEngine.EventSystems.BaseEventData data)
    {
        PlaySound("BTN");
    }

    private void PlayToggleSound(UnityEngine.EventSystems.BaseEventData data)
    {
        PlaySound("CHK");
    }

    // 티어 텍스트 Setting
    private void SetTierTextColor(Transform trText, int nTier)
    {
        // Writes the tier label through a localized format and forces white text. It ensures an
        // Outline exists, adding one when missing, and styles the outline either way. A null
        // transform is ignored.
        if (trText == null)
        {
            return;
        }

        Text txtTier = trText.GetComponent<Text>();
        txtTier.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
        txtTier.color = new Color32(255, 255, 255, 255);

        Outline outline = trText.GetComponent<Outline>();
        if (outline == null)
        {
            outline = trText.gameObject.AddComponent<Outline>();
            outline.effectColor = new Color32(44, 40, 37, 255);
            outline.effectDistance = new Vector2(1, -1);
            outline.useGraphicAlpha = true;
        }

        outline.effectColor = new Color32(44, 40, 37, 255);
        outline.effectDistance = new Vector2(1, -1);
        outline.useGraphicAlpha = true;

        trText.gameObject.SetActive(true);
    }


    #region Update FriendList Methods

    // 대화창 친구, 동료 목록
    private void OpenFriendDisplay()
    {
        // Opens in two phases. The first call requests the friend list through
        // SendFriendListEvent, builds party cards, subscribes the friend scroll to page changes
        // and marks the panel built, but shows nothing. The panel appears when UpdateFriendList
        // runs and calls this again, now in the second branch, which records the panel for page
        // indicators and selects tab 0.
        if (m_bCreateFriend == false)
        {
            FindFriend(0x01);
            FindFriend(0x02);
            m_bCreateFriend = true;

            m_scrollSnap = m_trnfFriendContent.parent.parent.GetComponent<ScrollSnap>();
            m_scrollSnap.onPageChange += OnSettingScrollSnap;
        }
        else
        {
            m_trnfNowDisplay = m_trnfFriend;
            m_trnfCircleGroup = m_trnfFriend.Find("CircleGroup");

            m_trnfFriend.gameObject.SetActive(true);
            // Set after m_trnfCircleGroup, because turning tab 0 on runs
            // OnChangeFriendDisplayToggleValue, which reads it. The handler fires after
            // CloseFriendDisplay, which switches all tabs off. After AllOffDisplay the tab may
            // still be on, and then nothing is refreshed.
            m_trnfFriend.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
            m_bFriendOpen = true;
        }
    }

    private void CloseFriendDisplay()
    {
        m_trnfFriend.gameObject.SetActive(false);
        // Switching every tab off runs their off handlers, which restyle the labels. It also makes
        // the next open's isOn write fire the on handler.
        m_trnfFriend.Find("Toggles").GetComponent<ToggleGroup>().SetAllTogglesOff();
        m_bFriendOpen = false;
    }

    #endregion Update FriendList Methods

    #region Update InventoryList Methods

    // 대화창 인벤토리 목록
    private void OpenInventoryDisplay()
    {
        // The first call snapshots equipped gear and inventory, builds both views with 20 slots
        // per page, and subscribes both scroll views to page changes. Views are built once, so
        // later inventory changes are not shown by this instance. The block below runs on every
        // call.
        if (m_bCreateItem == false)
        {
            FindItem();
            CreateGear();
            CreateInventory(20);
            m_bCreateItem = true;

            m_scrollSnap = m_trnfEquippedContent.parent.parent.GetComponent<ScrollSnap>();
            m_scrollSnap.onPageChange += OnSettingScrollSnap;

            m_scrollSnap = m_trnfInventoryContent.parent.parent.GetComponent<ScrollSnap>();
            m_scrollSnap.onPageChange += OnSettingScrollSnap;
        }

        {
            // m_trnfCircleGroup must be assigned before Toggle0 turns on, since the tab handler's
            // CheckPageCount uses it.
            m_trnfNowDisplay = m_trnfInventory;
            m_trnfCircleGroup = m_trnfInventory.Find("CircleGroup");

            m_trnfInventory.gameObject.SetActive(true);
            m_trnfInventory.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
            m_bInventoryOpen = true;
        }
    }

    private void CloseInventoryDisplay()
    {
        m_trnfInventory.gameObject.SetActive(false);
        // Same reset as CloseFriendDisplay, so the next open refreshes the equipped view through
        // tab 0.
        m_trnfInventory.Find("Toggles").GetComponent<ToggleGroup>().SetAllTogglesOff();
        m_bInventoryOpen = false;
    }

    #endregion Update InventoryList Methods

    #region Current Display
    // 하단 대화창
    // 0 : 친구, 1 : 동료
    public void OnChangeFriendDisplayToggleValue(int nIndex)
    {
        // Shows one of the friend-panel views. Tab 0 fills friend cards, tab 1 fills party cards
        // on page 0, and tab 2 changes only the label style.
        Toggle toggle = m_trnfFriend.Find("Toggles/Toggle" + nIndex).GetComponent<Toggle>();
        m_nFriendDisplayIndex = nIndex;
        ChangeBottomDisplayToggleLabel(toggle);

        switch (nIndex)
        {
            case 0x00:// 친구
                Transform trnfContent = m_trnfFriendContent;
                CheckPageCount(m_trnfFriendContent);

                // Friend i maps to page i / 5, slot i % 5; for example, friend 7 is card 2 on page
                // 1. Cards beyond the friend count are hidden.
                for (var i = 0; i < m_nFriendCardCount; i++)
                {
                    if (i < m_friendList.Count)
                    {
                        AssembleFriendCard(trnfContent.GetChild(i / 5).GetChild(i % 5), m_friendList[i]);
                        trnfContent.GetChild(i / 5).GetChild(i % 5).gameObject.SetActive(true);
                    }
                    else
                    {
                        trnfContent.GetChild(i / 5).GetChild(i % 5).gameObject.SetActive(false);
                    }
                }

                m_trnfFriendContent.parent.parent.gameObject.SetActive(true);
                m_trnfPartyContent.parent.parent.gameObject.SetActive(false);
                break;
            case 0x01:// 동료
                trnfContent = m_trnfPartyContent;

                // The party view uses no page indicators, so all of them are hidden.
                for (int i = 0; i < m_trnfCircleGroup.childCount; i++)
                {
                    m_trnfCircleGroup.GetChild(i).gameObject.SetActive(false);
                }

                int nMemberIndex = 0;
                // Walks party members while skipping the local character. For example, with
                // members [A, self, B] and two cards, card 0 gets A, the self entry is skipped,
                // and card 1 gets B. Without a party, m_nPartyCardCount is 0, so MyParty is never
                // read here.
                for (int i = 0; i < m_nPartyCardCount; i++)
                {
                    if (nMemberIndex < Config.instance.SelectedPlayCharacter.MyParty.MemberCount && Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList[nMemberIndex].AccountHeroId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
                    {
                        nMemberIndex++;
                    }

                    if (nMemberIndex < Config.instance.SelectedPlayCharacter.MyParty.MemberCount)
                    {
                        AssemblePartyMemberCard(trnfContent.GetChild(0).GetChild(i), Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList[nMemberIndex]);
                        trnfContent.GetChild(0).GetChild(i).gameObject.SetActive(true);
                        nMemberIndex++;
                    }
                    else
                    {
                        trnfContent.GetChild(0).GetChild(i).gameObject.SetActive(false);
                    }
                }

                m_trnfFriendContent.parent.parent.gameObject.SetActive(false);
                m_trnfPartyContent.parent.parent.gameObject.SetActive(true);
                break;
            case 0x02:
                break;
        }
    }

    public void OffChangeFriendDisplayToggleValue(int nIndex)
    {
        Toggle toggle = m_trnfFriend.Find("Toggles/Toggle" + nIndex).GetComponent<Toggle>();
        ChangeBottomDisplayToggleLabel(toggle);
    }

    /// <summary>
    /// Shows the equipped view or the inventory view and refreshes the page indicators for the
    /// visible one.
    /// </summary>
    public void OnChangeInventoryDisplayToggleValue(int nIndex)
    {
        Toggle toggle = m_trnfInventory.Find("Toggles/Toggle" + nIndex).GetComponent<Toggle>();
        m_nInvenDisplayIndex = nIndex;
        ChangeBottomDisplayToggleLabel(toggle);

        switch (nIndex)
        {
            case 0x00: // 착용 중인 장비
                m_trnfEquippedContent.parent.parent.gameObject.SetActive(true);
                m_trnfInventoryContent.parent.parent.gameObject.SetActive(false);
                CheckPageCount(m_trnfEquippedContent);
                break;
            case 0x01: // 가방
                m_trnfEquippedContent.parent.parent.gameObject.SetActive(false);
                m_trnfInventoryContent.parent.parent.gameObject.SetActive(true);
                CheckPageCount(m_trnfInventoryContent);
                break;
        }
    }

    public void OffChangeInventoryDisplayToggleValue(int nIndex)
    {
        Toggle toggle = m_trnfInventory.Find("Toggles/Toggle" + nIndex).GetComponent<Toggle>();
        ChangeBottomDisplayToggleLabel(toggle);
    }

    /// <summary>
    /// Restyles a side-panel tab by color and outline only; unlike the left tabs, its font size
    /// stays the same.
    /// </summary>
    public void ChangeBottomDisplayToggleLabel(Toggle toggle)
    {
        Text label = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn == true)
        {
            label.color = new Color32(109, 60, 30, 255);
            label.GetComponent<Outline>().enabled = true;
        }
        else
        {
            label.color = new Color32(219, 167, 113, 255);
            label.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// Hides empty pages and turns page indicator i on only when page i exists and holds at least
    /// one child. For example, pages with 20, 5 and 0 slots under five indicators leave indicators
    /// 0 and 1 on and 2 to 4 off.
    /// </summary>
    private void CheckPageCount(Transform trnfContent)
    {
        for (int i = 0; i < trnfContent.childCount; i++)
        {
            if (trnfContent.GetChild(i).childCount > 0)
            {
                trnfContent.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                trnfContent.GetChild(i).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < m_trnfCircleGroup.childCount; i++)
        {
            if (trnfContent.childCount > i)
            {
                if (trnfContent.GetChild(i).childCount > 0)
                {
                    m_trnfCircleGroup.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    m_trnfCircleGroup.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                m_trnfCircleGroup.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    #endregion CreateDisplay Methods

    #region CreateGear Methods

    /// <summary>
    /// Copies the current equipped gear and inventory slots into the snapshot lists. Clearing first
    /// keeps a second call from duplicating entries.
    /// </summary>
    private void FindItem()
    {
        m_equippedGearList.Clear();
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Count; i++)
        {
            m_equippedGearList.Add(Config.instance.SelectedPlayCharacter.EquippedHeroGearList[i].HeroGear);
        }

        m_invenSlotList.Clear();
        for (int i = 0; i < Config.instance.SelectedPlayCharacter.InventoryList.Count; i++)
        {
            m_invenSlotList.Add(Config.instance.SelectedPlayCharacter.InventoryList[i]);
        }
    }

    /// <summary>
    /// Builds one clickable slot per equipped gear, all on the first page of the equipped view. A
    /// click inserts a gear capsule and, when it is accepted, its payload.
    /// </summary>
    private void CreateGear()
    {
        GameObject objInven;
        RectTransform trnfInven;

        for (int i = 0; i < m_equippedGearList.Count; i++)
        {
            objInven = Instantiate(m_objInvenItem);
            trnfInven = objInven.GetComponent<RectTransform>();
            trnfInven.SetParent(m_trnfEquippedContent.GetChild(0));
            trnfInven.name = "ChatInvenItem" + i;
            trnfInven.anchoredPosition3D = Vector3.zero;
            trnfInven.offsetMin = Vector2.zero;
            trnfInven.offsetMax = Vector2.zero;
            trnfInven.localScale = Vector3.one;
            trnfInven.localRotation = Quaternion.Euler(Vector3.zero);

            AssembleGear(m_equippedGearList[i], trnfInven, true);

            int tmpIndex = i;
            objInven.GetComponent<Button>().onClick.AddListener(() =>
            {
                InsertItemName(m_equippedGearList[tmpIndex], 0x01);

                // 무한 캡슐 에러 막기
                if (m_sItemNameList.Count > m_chatItemList.Count)
                {
                    // Reached only when InsertItemName accepted the capsule, which keeps payload i
                    // paired with capsule i.
                    PDChatItem chatItem = new PDChatItem();
                    chatItem = AssembleChatItem(m_equippedGearList[tmpIndex], 0x01);
                    m_chatItemList.Add(chatItem);
                }

                PlaySound("BTN");
            });
        }
    }

    /// <summary>
    /// Slot i goes to page i / nMaxSlotCount, so with 20 per page slot 45 lands on page 2, and the
    /// content needs that many page children. Slot types 1 and 2 are drawn as gear or items. Other
    /// types keep the template's look but still get the click handler.
    /// </summary>
    private void CreateInventory(int nMaxSlotCount)
    {
        GameObject objInven;
        RectTransform trnfInven;

        for (int i = 0; i < m_invenSlotList.Count; i++)
        {
            objInven = Instantiate(m_objInvenItem);
            trnfInven = objInven.GetComponent<RectTransform>();
            trnfInven.SetParent(m_trnfInventoryContent.GetChild(i / nMaxSlotCount));
            trnfInven.name = "ChatInvenItem" + i;
            trnfInven.anchoredPosition3D = Vector3.zero;
            trnfInven.offsetMin = Vector2.zero;
            trnfInven.offsetMax = Vector2.zero;
            trnfInven.localScale = Vector3.one;
            trnfInven.localRotation = Quaternion.Euler(Vector3.zero);

            int tmpIndex = i;
            if (m_invenSlotList[i].SlotItemType == 1)
            {
                AssembleGear((HeroGear)m_invenSlotList[i].SlotItem, trnfInven, false);
            }
            else if (m_invenSlotList[i].SlotItemType == 2)
            {
                AssembleItem((HeroItem)m_invenSlotList[i].SlotItem, trnfInven, m_invenSlotList[i].Count);
            }
            objInven.GetComponent<Button>().onClick.AddListener(() =>
            {
                InsertItemName(m_invenSlotList[tmpIndex].SlotItem, m_invenSlotList[tmpIndex].SlotItemType);

                // 무한 캡슐 에러 막기
                if (m_sItemNameList.Count > m_chatItemList.Count)
                {
                    PDChatItem chatItem = new PDChatItem();
                    chatItem = AssembleChatItem(m_invenSlotList[tmpIndex].SlotItem, m_invenSlotList[tmpIndex].SlotItemType);
                    m_chatItemList.Add(chatItem);
                }

                PlaySound("BTN");
            });
        }
    }

    /// <summary>
    /// Styles one slot. Unidentified gear uses the base frame and no effect, and shows the uncheck
    /// and dim overlays. Identified gear takes its frame from the grade as two digits (grade 3
    /// loads grd_03) and an effect when blessed. It gets a lock frame when tied to another
    /// character or above the hero's level. Inventory slots also get an up or down mark from a
    /// BattlePoint comparison.
    /// </summary>
    private void AssembleGear(HeroGear heroGear, Transform trnf, bool isEquipped)
    {
        if (heroGear.Identified == false)
        {
            trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId.ToString());
            trnf.Find("ImageItem").gameObject.SetActive(true);
            trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
            trnf.Find("ImageEffect").gameObject.SetActive(false);

            trnf.Find("ImageLockFrame").gameObject.SetActive(false);

            trnf.Find("ImageUp").gameObject.SetActive(false);
            trnf.Find("ImageDown").gameObject.SetActive(false);

            if (heroGear.Owned == true)
            {
                trnf.Find("ImageLock").gameObject.SetActive(true);
            }
            else
            {
                trnf.Find("ImageLock").gameObject.SetActive(false);
            }
            trnf.Find("ImageUncheck").gameObject.SetActive(true);
            trnf.Find("ImageDim").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId.ToString());
            trnf.Find("ImageItem").gameObject.SetActive(true);
            trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("D2"));
            if (GetIsBlessed(heroGear) == true)
            {
                trnf.Find("ImageEffect").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("D2"));
                trnf.Find("ImageEffect").gameObject.SetActive(true);
            }
            else
            {
                trnf.Find("ImageEffect").gameObject.SetActive(false);
            }

            if (heroGear.CharacterId != 0)
            {
                if (heroGear.CharacterId != Config.instance.SelectedPlayCharacter.CharacterId)
                {
                    trnf.Find("ImageLockFrame").gameObject.SetActive(true);
                }
                else if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
                {
                    trnf.Find("ImageLockFrame").gameObject.SetActive(true);
                }
                else
                {
                    trnf.Find("ImageLockFrame").gameObject.SetActive(false);
                }
            }
            else if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
            {
                trnf.Find("ImageLockFrame").gameObject.SetActive(true);
            }
            else
            {
                trnf.Find("ImageLockFrame").gameObject.SetActive(false);
            }

            if (isEquipped == false)
            {
                if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(item => item.SlotId == heroGear.EquippedSlotId) != null)
                {
                    HeroGear equippedGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(item => item.SlotId == heroGear.EquippedSlotId).HeroGear;

                    // ImageUp is shown when the gear equipped in the same slot has the higher
                    // BattlePoint, and ImageDown when it has the lower one; equal values show
                    // neither.
                    if (equippedGear.BattlePoint > heroGear.BattlePoint)
                    {
                        trnf.Find("ImageUp").gameObject.SetActive(true);
                        trnf.Find("ImageDown").gameObject.SetActive(false);
                    }
                    else if (equippedGear.BattlePoint < heroGear.BattlePoint)
                    {
                        trnf.Find("ImageUp").gameObject.SetActive(false);
                        trnf.Find("ImageDown").gameObject.SetActive(true);
                    }
                    else
                    {
                        trnf.Find("ImageUp").gameObject.SetActive(false);
                        trnf.Find("ImageDown").gameObject.SetActive(false);
                    }
                }
                else
                {
                    trnf.Find("ImageUp").gameObject.SetActive(false);
                    trnf.Find("ImageDown").gameObject.SetActive(false);
                }
            }
            else
            {
                trnf.Find("ImageUp").gameObject.SetActive(false);
                trnf.Find("ImageDown").gameObject.SetActive(false);
            }

            if (heroGear.Owned == true)
            {
                trnf.Find("ImageLock").gameObject.SetActive(true);
            }
            else
            {
                trnf.Find("ImageLock").gameObject.SetActive(false);
            }

            trnf.Find("ImageUncheck").gameObject.SetActive(false);
            trnf.Find("ImageDim").gameObject.SetActive(false);
        }

        trnf.Find("TextCount").gameObject.SetActive(false);
    }

    /// <summary>
    /// Styles an item slot with the base frame, no overlays and a visible count. For ItemType 22
    /// the sprite id is rounded down to a multiple of ten, so id 12345 loads item_12340.
    /// </summary>
    private void AssembleItem(HeroItem heroItem, Transform trnf, int nCount)
    {
        if (heroItem.Item.ItemType == 22)
        {
            trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + (heroItem.ItemId / 10 * 10).ToString());
        }
        else
        {
            trnf.Find("ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId.ToString());
        }
        trnf.Find("ImageItem").gameObject.SetActive(true);
        trnf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_01");
        trnf.Find("ImageEffect").gameObject.SetActive(false);

        trnf.Find("ImageLockFrame").gameObject.SetActive(false);

        trnf.Find("ImageUp").gameObject.SetActive(false);
        trnf.Find("ImageDown").gameObject.SetActive(false);

        trnf.Find("ImageUncheck").gameObject.SetActive(false);

        if (heroItem.Owned == true)
        {
            trnf.Find("ImageLock").gameObject.SetActive(true);
        }
        else
        {
            trnf.Find("ImageLock").gameObject.SetActive(false);
        }
        trnf.Find("TextCount").GetComponent<Text>().text = nCount.ToString();
        trnf.Find("TextCount").gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds the capsule that CatchAndWrite's default pattern captures. Unidentified gear uses a
    /// fixed color and a localized label before the gear name. Identified gear uses ItemColor plus
    /// FF, the grade name, a localized prefix when blessed, and +N when enchanted. For example,
    /// ItemColor 74E521, grade name G, name N and enchant 3 give
    /// &lt;color=#74E521FF&gt;[(G)N+3]&lt;/color&gt; plus a trailing space. Items use white and
    /// their name.
    /// </summary>
    private string EncapsulateItemName(CItem citem, int nType)
    {
        string sItem = string.Empty;

        if (nType == 0x01)
        {
            if (((HeroGear)citem).Identified == false)
            {
                string sHexFormat = "<color=#{0}FF>[({1}){2}]</color> ";
                sItem = string.Format(sHexFormat, "FF0000", Config.instance.Dic["A03_TXT_182"],//미감정 장비
                                                        Config.instance.GearList.Find(item => item.GearId == ((HeroGear)citem).GearId).Name);
            }
            else
            {
                if (((HeroGear)citem).EnchantLevel > 0)
                {
                    string sHexFormat = "<color=#{0}FF>[({1}){2}+{3}]</color> ";
                    string sGearName = (((HeroGear)citem).IsBlessed == true) ?
                                                        Config.instance.Dic["A03_TXT_049"] + " " + Config.instance.GearList.Find(item => item.GearId == ((HeroGear)citem).GearId).Name :
                                                        Config.instance.GearList.Find(item => item.GearId == ((HeroGear)citem).GearId).Name;
                    sItem = string.Format(sHexFormat, ((HeroGear)citem).ItemColor, ((HeroGear)citem).GradeName,
                                                        sGearName, ((HeroGear)citem).EnchantLevel);
                }
                else
                {
                    string sHexFormat = "<color=#{0}FF>[({1}){2}]</color> ";
                    string sGearName = (((HeroGear)citem).IsBlessed == true) ?
                                                        Config.instance.Dic["A03_TXT_049"] + " " + Config.instance.GearList.Find(item => item.GearId == ((HeroGear)citem).GearId).Name :
                                                        Config.instance.GearList.Find(item => item.GearId == ((HeroGear)citem).GearId).Name;
                    sItem = string.Format(sHexFormat, ((HeroGear)citem).ItemColor, ((HeroGear)citem).GradeName,
                                                        sGearName);
                }
            }
        }
        else
        {
            string sHexFormat = "<color=#{0}>[{1}]</color> ";

            sItem = string.Format(sHexFormat, "FFFFFFFF", ((HeroItem)citem).Item.Name);
        }

        return sItem;
    }

    /// <summary>
    /// Builds the payload sent with a link. Gear sends its account gear id parsed as a Guid, so a
    /// string not in Guid format throws, along with type 1 and the blessed flag. Items send their
    /// id, owned flag and type 2. The position field is filled only at send time.
    /// </summary>
    private PDChatItem AssembleChatItem(CItem citem, int nType)
    {
        PDChatItem chatItem = new PDChatItem();
        if (nType == 0x01)
        {
            System.Guid guid = new System.Guid(((HeroGear)citem).AccountHeroGearId);

            chatItem.accountHeroGearId = guid;
            chatItem.type = 1; // 장비 타입
            chatItem.isBlessed = ((HeroGear)citem).IsBlessed;
        }
        else
        {
            HeroItem heroItem = (HeroItem)citem;

            chatItem.itemId = heroItem.ItemId;
            chatItem.owned = heroItem.Owned;
            chatItem.type = 2; // 아이템 타입
        }

        return chatItem;
    }
    #endregion CreateGear Methods

    #region AssembleChatItem Methods

    /// <summary>
    /// Computes each capsule's start index in the draft. First, the leading '&lt;' of the i-th
    /// found capsule is replaced by the digit i, in both a working copy and m_sItemNameList, so
    /// identical capsules become distinct. Then one character is dropped per step. The step at
    /// which the remaining text stops containing the next capsule is that capsule's start; it is
    /// recorded and the rest of the capsule is skipped.
    /// </summary>
    private void AssembleStartFlag()
    {
        string tmpPreText = m_inputField.text;
        int nSameCodeIndex = 0;

        for(int i = 0; i < m_sItemNameList.Count; i++)
        {
            if(tmpPreText.Contains(m_sItemNameList[i]) == true)
            {
                // Insert puts the index digit before the capsule, and Remove then deletes the
                // capsule's first character, which now follows the digit. The list entry is
                // changed the same way so later Contains checks match.
                tmpPreText = tmpPreText.Insert(tmpPreText.IndexOf(m_sItemNameList[i], 0), i.ToString());
                tmpPreText = tmpPreText.Remove(tmpPreText.IndexOf(m_sItemNameList[i], 0), 1);
                
                m_sItemNameList[i] = m_sItemNameList[i].Remove(0, 1);
                m_sItemNameList[i] = m_sItemNameList[i].Insert(0, i.ToString());
            }
        }

        for (int i = 0; i < m_inputField.text.Length; i++)
        {
            // For example, a working copy "ab0color=..." still contains the marked capsule after
            // 'a' and 'b' are dropped, but not after '0' is dropped at step 2. So 2 is recorded,
            // which is where the capsule's '<' sits in the sent text.
            tmpPreText = tmpPreText.Remove(0, 1);
            if(tmpPreText.Contains(m_sItemNameList[nSameCodeIndex]) == false)
            {
                m_nStartFlagList.Add(i);
                // Skips the remaining Length - 1 characters of the capsule in both the copy and
                // the counter, so the search resumes just after it.
                tmpPreText = tmpPreText.Remove(0, m_sItemNameList[nSameCodeIndex].Length - 1);
                i = i + m_sItemNameList[nSameCodeIndex].Length - 1;
                nSameCodeIndex++;

                // Stops once every capsule has a position. Capsules are found in list order, which
                // matches their order in the text.
                if (nSameCodeIndex >= m_sItemNameList.Count)
                {
                    break;
                }
            }
        }
    }

    #endregion AssembleChatItem Methods

    #region Update NameCardList Methods

    /// <summary>
    /// Type 1 only sends the request; type 2 builds party cards right away from local party data.
    /// </summary>
    private void FindFriend(int nType)
    {
        switch (nType)
        {
            case 0x01:
                SendFriendList();
                break;
            case 0x02:
                CreateNameCardList(2);
                break;
        }
    }

    /// <summary>
    /// Type 1 adds one friend card per friend under page i / 5 and records the count. Type 2 adds
    /// one card on page 0 per party member other than the local character and records that count,
    /// or 0 without a party.
    /// </summary>
    private void CreateNameCardList(int nType)
    {
        switch (nType)
        {
            case 0x01:
                for (int i = 0; i < m_friendList.Count; i++)
                {
                    CreateNameCard(m_trnfFriendContent.GetChild(i / 5));
                }
                m_nFriendCardCount = m_friendList.Count;
                break;
            case 0x02:
                if (Config.instance.SelectedPlayCharacter.MyParty != null)
                {
                    m_nPartyCardCount = 0;
                    for (int i = 0; i < Config.instance.SelectedPlayCharacter.MyParty.MemberCount; i++)
                    {
                        if (Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList[i].AccountHeroId != Config.instance.SelectedPlayCharacter.CharacterAccountId)
                        {
                            CreateNameCard(m_trnfPartyContent.GetChild(0));
                            m_nPartyCardCount++;
                        }
                    }
                }
                else
                {
                    m_nPartyCardCount = 0;
                }
                break;
        }
    }

    /// <summary>
    /// Clones the name-card template under a page; the Assemble methods fill the cards later.
    /// </summary>
    private void CreateNameCard(Transform trnfParent)
    {
        RectTransform rttrnfNameCard = Instantiate(m_objFriend).GetComponent<RectTransform>();
        rttrnfNameCard.transform.SetParent(trnfParent);
        rttrnfNameCard.name = "NameCard";
        rttrnfNameCard.anchoredPosition3D = Vector3.zero;
        rttrnfNameCard.rotation = Quaternion.Euler(Vector3.zero);
        rttrnfNameCard.localScale = Vector3.one;
    }

    private void UpdateNameCard()
    {

    }

    /// <summary>
    /// The face sprite name joins CharacterId and FaceId as two digits each, so 3 and 12 load
    /// img_face_03_12. The card's listeners are cleared first because cards are refilled on every
    /// tab switch. A click starts a whisper to this friend.
    /// </summary>
    private void AssembleFriendCard(Transform trnfCard, Friend friend)
    {
        trnfCard.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "img_face_" + friend.CharacterId.ToString("D2") + "_" + friend.FaceId.ToString("D2"));
        trnfCard.Find("TextName").GetComponent<Text>().text = friend.Name;

        trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            GoDirectWhisper(friend.Name);
            PlaySound("BTN");
        });
    }

    /// <summary>
    /// Same card layout as a friend card, filled from a party member.
    /// </summary>
    private void AssemblePartyMemberCard(Transform trnfCard, PartyMember partyMember)
    {
        trnfCard.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_game", "img_face_" + partyMember.CharacterId.ToString("D2") + "_" + partyMember.FaceId.ToString("D2"));
        trnfCard.Find("TextName").GetComponent<Text>().text = partyMember.Name;

        trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            GoDirectWhisper(partyMember.Name);
            PlaySound("BTN");
        });
    }

    #endregion Update NameCardList Methods

    #region CreateWhisper Methods  

    /// <summary>
    /// Instantiates the whisper popup under this transform, stretched to its parent with zero
    /// offsets. The name PopupWhisper must stay, since every later access goes through Find on that
    /// path.
    /// </summary>
    private void CreateWhisperPopup()
    {
        RectTransform rttrnfWhisperPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_chat", "PopupWhisper")).GetComponent<RectTransform>();
        rttrnfWhisperPopup.name = "PopupWhisper";
        rttrnfWhisperPopup.SetParent(this.transform);
        rttrnfWhisperPopup.anchoredPosition3D = Vector3.zero;
        rttrnfWhisperPopup.localScale = Vector3.one;
        rttrnfWhisperPopup.offsetMin = Vector3.zero;
        rttrnfWhisperPopup.offsetMax = Vector3.zero;
        m_bCreateWhisperPopup = true;
    }

    private void InitWhisperPopupString()
    {
        Transform trnfWhisper = transform.Find("PopupWhisper/PopupBackground");
        trnfWhisper.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A04_NAME_002"];
        trnfWhisper.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_015"];
        trnfWhisper.Find("Display/Text").GetComponent<Text>().text = Config.instance.Dic["A04_TXT_006"];
    }

    /// <summary>
    /// Creates the popup once and rebinds its buttons on every call. If m_bExistWhisperTarget is
    /// true, it then reapplies the stored nickname without showing anything; otherwise it shows the
    /// popup for a new name.
    /// </summary>
    private void OpenWhisperPopup()
    {
        if (m_bCreateWhisperPopup == false)
        {
            CreateWhisperPopup();
            InitWhisperPopupString();
        }

        Transform trnfWhisper = transform.Find("PopupWhisper/PopupBackground");
        trnfWhisper.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        // Each button's runtime listeners are removed before binding, so repeated opens keep one
        // handler per button.
        trnfWhisper.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(ApplyWhisperPopup);
        InsertSoundEvent(trnfWhisper.Find("ButtonApply"), 1);

        trnfWhisper.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfWhisper.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePopupWhisper);
        InsertSoundEvent(trnfWhisper.Find("ButtonClose"), 1);

        if (m_bExistWhisperTarget == true)
        {
            // With a stored target, the field is filled and applied at once, and the popup object
            // stays hidden.
            trnfWhisper.Find("Display/InputNameField").GetComponent<InputField>().text = s_sWhisperTarget;
            ApplyWhisperPopup();
        }
        else
        {
            trnfWhisper.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// An empty name turns the dropdown item for the current code back on, restoring the previous
    /// target's selection; a non-empty name becomes the whisper target. Either way, the popup and
    /// the dropdown close.
    /// </summary>
    private void ApplyWhisperPopup()
    {
        Transform trnfWhisper = transform.Find("PopupWhisper/PopupBackground");
        InputField input = trnfWhisper.Find("Display/InputNameField").GetComponent<InputField>();

        if (input.text.Length == 0)
        {
            m_trnfChatTargetDropdown.Find("Items/Item" + s_nChatTargetIndex).GetComponent<Toggle>().isOn = true;
        }
        else
        {
            ReceiveWhisperTarget(input.text);
        }

        trnfWhisper.parent.gameObject.SetActive(false);
        m_trnfChatTargetDropdown.gameObject.SetActive(false);
    }

    /// <summary>
    /// Makes the nickname the active target. It is shown on the target button with fixed styling,
    /// and the code switches to 4 so the next send goes through SendWhisperMessage.
    /// </summary>
    private void ReceiveWhisperTarget(string sTarget)
    {
        s_sWhisperTarget = sTarget;

        m_txtChatTarget.text = s_sWhisperTarget;
        m_txtChatTarget.fontSize = 26;
        m_txtChatTarget.color = new Color32(255, 100, 184, 255);
        s_nChatTargetIndex = 0x04;
    }

    /// <summary>
    /// Cancels: the name field is cleared and the popup hidden, leaving the target code and the
    /// stored nickname unchanged.
    /// </summary>
    private void ClosePopupWhisper()
    {
        Transform trnfWhisper = transform.Find("PopupWhisper/PopupBackground");
        trnfWhisper.Find("Display/InputNameField").GetComponent<InputField>().text = string.Empty;
        trnfWhisper.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts a whisper from a name card. Clearing m_bExistWhisperTarget and invoking the target
    /// button's click hides the side panels and, when the dropdown is closed, opens it. Turning
    /// item 4 on then reaches OpenWhisperPopup, which shows the dialog. The name is filled in and
    /// the dialog shown directly as well, which covers the case where item 4 was already on and
    /// raised no event.
    /// </summary>
    public void GoDirectWhisper(string sName)
    {
        if (m_bCreateWhisperPopup == false)
        {
            CreateWhisperPopup();
            InitWhisperPopupString();
        }

        Transform trnfWhisper = transform.Find("PopupWhisper/PopupBackground");

        m_bExistWhisperTarget = false;
        m_trnfBg.Find("ButtonChatTarget").GetComponent<Button>().onClick.Invoke();
        m_trnfChatTargetDropdown.Find("Items/Item4").GetComponent<Toggle>().isOn = true;
        trnfWhisper.Find("Display/InputNameField").GetComponent<InputField>().text = sName;
        trnfWhisper.parent.gameObject.SetActive(true);

    }
    #endregion CreateWhisper Methods

    #region CreateLimit Methods  

    /// <summary>
    /// Same pattern as the whisper popup: one instance, found later by its PopupLimit name.
    /// </summary>
    private void CreateLimitPopup()
    {
        RectTransform rttrnfLimitPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_chat", "PopupLimit")).GetComponent<RectTransform>();
        rttrnfLimitPopup.name = "PopupLimit";
        rttrnfLimitPopup.SetParent(this.transform);
        rttrnfLimitPopup.anchoredPosition3D = Vector3.zero;
        rttrnfLimitPopup.localScale = Vector3.one;
        rttrnfLimitPopup.offsetMin = Vector3.zero;
        rttrnfLimitPopup.offsetMax = Vector3.zero;
        m_bCreateLimitPopup = true;
    }

    private void InitLimitPopupString()
    {
        Transform trnfLimitPopup = transform.Find("PopupLimit/PopupBackground");
        trnfLimitPopup.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A04_BTN_022"];
    }

    /// <summary>
    /// Fills the level-limit notice for the current target: code 5 needs 5, code 1 needs 10, 2
    /// needs 15, 3 needs 20 and 4 needs 25. Code 7 has no case here, so its notice is formatted
    /// with an empty label and 0. Both buttons close the popup and discard the draft.
    /// </summary>
    private void OpenPopupLimit()
    {
        if (m_bCreateLimitPopup == false)
        {
            CreateLimitPopup();
            InitLimitPopupString();
        }

        Transform trnfLimitPopup = transform.Find("PopupLimit/PopupBackground");
        string sPopupText = Config.instance.Dic["A04_TXT_008"];

        int nLimit = 0;
        string sToggleLabel = string.Empty;

        switch (s_nChatTargetIndex)
        {
            case 0x05:
                nLimit = 5;
                sToggleLabel = Config.instance.Dic["A04_TXT_009"];
                break;
            case 0x01:
                nLimit = 10;
                sToggleLabel = Config.instance.Dic["A04_TXT_010"];
                break;
            case 0x02:
                nLimit = 15;
                sToggleLabel = Config.instance.Dic["A04_TXT_011"];
                break;
            case 0x03:
                nLimit = 20;
                sToggleLabel = Config.instance.Dic["A04_TXT_012"];
                break;
            case 0x04:
                nLimit = 25;
                sToggleLabel = Config.instance.Dic["A04_TXT_013"];
                break;
        }

        trnfLimitPopup.Find("Display/Text").GetComponent<Text>().text = string.Format(sPopupText, sToggleLabel, nLimit.ToString());
        trnfLimitPopup.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfLimitPopup.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(ClosePopupLimit);
        InsertSoundEvent(trnfLimitPopup.Find("ButtonApply"), 1);

        trnfLimitPopup.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfLimitPopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePopupLimit);
        InsertSoundEvent(trnfLimitPopup.Find("ButtonClose"), 1);

        trnfLimitPopup.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Discards the draft. The lists and m_sPreText are emptied before the field is cleared, so the
    /// onValueChanged fired by that write finds no capsules and CheckItemName returns without
    /// reverting.
    /// </summary>
    private void ClosePopupLimit()
    {
        Transform trnfLimitPopup = transform.Find("PopupLimit/PopupBackground");

        m_sPreText = string.Empty;
        m_chatItemList.Clear();
        m_sItemNameList.Clear();
        m_nStartFlagList.Clear();
        m_inputField.text = string.Empty;
        trnfLimitPopup.parent.gameObject.SetActive(false);
    }

    #endregion CreatePopupLimit Methods  

    #region CreateInfoPopup Methods

    /// <summary>
    /// Instantiated once and found again under this transform by the PopupInfo name. It holds the
    /// two gear panels and the item panel.
    /// </summary>
    private void CreateInfoPopup()
    {
        RectTransform rttrnfInfoPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_chat", "PopupInfo")).GetComponent<RectTransform>();
        rttrnfInfoPopup.name = "PopupInfo";
        rttrnfInfoPopup.SetParent(this.transform);
        rttrnfInfoPopup.anchoredPosition3D = Vector3.zero;
        rttrnfInfoPopup.localScale = Vector3.one;
        rttrnfInfoPopup.offsetMin = Vector3.zero;
        rttrnfInfoPopup.offsetMax = Vector3.zero;
        m_bCreateInfoPopup = true;
    }

    /// <summary>
    /// Labels the fixed headings of the gear panels; UpdateRequestGearInfo writes the values for
    /// each gear.
    /// </summary>
    private void InitGearPopupString()
    {
        Transform trnfParent = transform.Find("PopupInfo/ImageEquipmentInfo");
        Transform trnfSections = trnfParent.Find("Sections");

        // 장비 상단 기본 정보
        trnfSections.Find("ItemSection/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_050"];//"억제력"

        // 장착 가능 자격 정보
        trnfSections.Find("QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];//"장착가능 자격"
        trnfSections.Find("QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];//"직업:"
        trnfSections.Find("QualificationSection/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];//"레벨:"

        // 장비 옵션 정보
        trnfSections.Find("OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];//"옵션정보"

        // 해체 정보
        trnfSections.Find("DisassembleSection/TextDisassemble").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];//"해체시"

        trnfParent = transform.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");

        // 옵션 정보
        trnfParent.Find("TextOptionChange").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];//장착시 효과
        trnfParent.Find("TextOptionRare").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];//희귀 옵션
        trnfParent.Find("TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
        trnfParent.Find("TextOptionAttr/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
        trnfParent.Find("TextOptionBless").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];//가호
    }

    /// <summary>
    /// Labels the item panel; OpenInfoPopup calls it again before each item is shown.
    /// </summary>
    private void InitItemPopupString()
    {
        Transform trnfParent = transform.Find("PopupInfo/ImageItemInfo");

        // 요구 정보
        trnfParent.Find("Item/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_185"];
        trnfParent.Find("Item/TextJob/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_213"];//"모두"
        trnfParent.Find("Item/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_186"];

        // 판매 가격
        trnfParent.Find("SellDiv/TextSellPrice").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_188"];
    }

    /// <summary>
    /// Opens details for a clicked link. Type 1 looks the gear up by its id string through
    /// SendAccountHeroGearInfo. Type 2 rebuilds a HeroItem from the payload and fills the item
    /// panel directly. Other types only make sure the popup exists.
    /// </summary>
    private void OpenInfoPopup(PDChatItem chatItem, int nSenderHeroId)
    {
        if (m_bCreateInfoPopup == false)
        {
            CreateInfoPopup();
            InitGearPopupString();
            InitItemPopupString();
        }

        if (chatItem.type == 0x01)
        {
            // Guid.ToString() gives the lowercase hyphenated form, and the local lookups compare
            // it with AccountHeroGearId as an exact string.
            string stringAccountHeroGearId = chatItem.accountHeroGearId.ToString();
            SendAccountHeroGearInfo(nSenderHeroId, stringAccountHeroGearId);
        }
        else if (chatItem.type == 0x02)
        {
            HeroItem heroItem = new HeroItem();
            heroItem = RelieveChatItem(chatItem);

            Transform trnfParent = transform.Find("PopupInfo/ImageItemInfo");

            InitItemPopupString();

            // 기본 정보
            trnfParent.Find("ItemName").GetComponent<Text>().text = heroItem.Item.Name; // 아이템 이름
            trnfParent.Find("Item/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + heroItem.ItemId); // 아이템 이미지
            trnfParent.Find("Item/ImageItem").gameObject.SetActive(true);
            trnfParent.Find("Item/ImageBelong").gameObject.SetActive(false);
            trnfParent.Find("Item/TextType").GetComponent<Text>().text = heroItem.Item.ItemTypeName;

            // The level text turns red (code 8) when the item requires more than the character's
            // TotalLevel, and white (code 1) otherwise.
            if (heroItem.Item.CsRequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)// 레벨 제한
            {
                trnfParent.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(0x08);
                trnfParent.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(0x08);
            }
            else
            {
                trnfParent.Find("Item/TextLvl").GetComponent<Text>().color = GetColor32(0x01);
                trnfParent.Find("Item/TextLvl/Text").GetComponent<Text>().color = GetColor32(0x01);
            }
            trnfParent.Find("Item/TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], heroItem.Item.CsRequiredHeroLevel.ToString());

            // 아이템 설명
            trnfParent.Find("TextDescription").GetComponent<Text>().text = heroItem.Item.Description;

            // 아이템 판매 가격
            trnfParent.Find("SellDiv/TextSellPrice/Text").GetComponent<Text>().text = heroItem.Item.SellingPrice.ToString("#,###,###"); // 판매 가격

            // The sell price above uses the #,###,### pattern, so 1234567 prints as 1,234,567 and
            // 0 prints as an empty string. The close button is rebound each time the panel is
            // shown.
            transform.Find("PopupInfo").gameObject.SetActive(true);
            trnfParent.gameObject.SetActive(true);

            trnfParent.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
            trnfParent.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseItemPopup);
            InsertSoundEvent(trnfParent.Find("ButtonClose"), 1);
        }
    }

    /// <summary>
    /// Resolves a gear link. Another player's gear is requested through
    /// SendAccountHeroGearInfoEvent. The local character's gear is searched in equipped gear, then
    /// in inventory gear slots, then in PickProductList gear entries. Identified gear opens the
    /// full gear popup, unidentified gear opens the undefined popup, and a miss shows a toast.
    /// </summary>
    private void SendAccountHeroGearInfo(int nAccountHeroId, string sAccountHeroGearId)
    {
        if (nAccountHeroId != Config.instance.SelectedPlayCharacter.CharacterAccountId)
        {
            SendAccountHeroGearInfoEvent(nAccountHeroId, sAccountHeroGearId);
        }
        else
        {
            HeroGear heroGear = null;
            if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(item => item.HeroGear.AccountHeroGearId == sAccountHeroGearId) != null)
            {
                heroGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(item => item.HeroGear.AccountHeroGearId == sAccountHeroGearId).HeroGear;
            }

            if (heroGear != null)
            {
                if (heroGear.Identified == true)
                {
                    UpdateRequestGearInfo(heroGear);
                }
                else
                {
                    OpenUndefinedPopup(heroGear);
                }
            }
            else
            {
                List<InventorySlot> inventorySlotGear = new List<InventorySlot>();
                // Only slots of type 1 are kept, so the HeroGear casts in the following searches
                // hold.
                inventorySlotGear = Config.instance.SelectedPlayCharacter.InventoryList.FindAll(slot => slot.SlotItemType == 0x01);

                if (inventorySlotGear.Find(slot => ((HeroGear)slot.SlotItem).AccountHeroGearId == sAccountHeroGearId) != null)
                {
                    heroGear = (HeroGear)inventorySlotGear.Find(slot => ((HeroGear)slot.SlotItem).AccountHeroGearId == sAccountHeroGearId).SlotItem;

                    if (heroGear.Identified == true)
                    {
                        UpdateRequestGearInfo(heroGear);
                    }
                    else
                    {
                        OpenUndefinedPopup(heroGear);
                    }
                }
                else
                {
                    inventorySlotGear = Config.instance.SelectedPlayCharacter.PickProductList.FindAll(pickProduct => pickProduct.SlotItemType == 0x01);

                    if (inventorySlotGear.Find(slot => ((HeroGear)slot.SlotItem).AccountHeroGearId == sAccountHeroGearId) != null)
                    {
                        heroGear = (HeroGear)inventorySlotGear.Find(slot => ((HeroGear)slot.SlotItem).AccountHeroGearId == sAccountHeroGearId).SlotItem;

                        if (heroGear.Identified == true)
                        {
                            UpdateRequestGearInfo(heroGear);
                        }
                        else
                        {
                            OpenUndefinedPopup(heroGear);
                        }
                    }
                    else
                    {
                        // The toast uses type 0x01 and the center position, the same as for
                        // oversized messages.
                        ToastingEvent(Config.instance.Dic["A04_TXT_021"], 0x01, ToastPosition.Center);
                    }
                }
            }
        }
    }

    // 파티 or PVP 대상
    public void UpdateRequestGearInfo(HeroGear heroGear)
    {
        // Fills and shows the gear popup section by section: header, equip requirements, base
        // options, disassembly yield, comparison with equipped gear, rare options, attribute
        // enchant, runes and blessing. Comparison and rare rows are cloned on each call and
        // removed only by CloseGearPopup. So the popup must be closed through CloseGearPopup
        // before another gear is shown.
        Transform trnfParent = transform.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        Transform trnfSections = transform.Find("PopupInfo/ImageEquipmentInfo");
        int nJobToggleCount = 0;

        // Reused by every option section: it is cleared and refilled before each pass.
        Dictionary<Attribute, float> dicOpt = new Dictionary<Attribute, float>();

        trnfSections.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;
        Transform trnfSection = trnfSections.Find("Sections/ItemSection");

        trnfSection.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("D2"));
        trnfSection.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId.ToString());
        SetTierTextColor(trnfSection.Find("Item/TextCount"), heroGear.Tier);

        if (GetIsBlessed(heroGear) == true)
        {
            trnfSection.Find("Item/ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "opt_" + heroGear.Grade.ToString("D2"));
            trnfSection.Find("Item/ImageOption").gameObject.SetActive(true);
        }
        else
        {
            trnfSection.Find("Item/ImageOption").gameObject.SetActive(false);
        }

        trnfSection.Find("Item/ImageEquipment").gameObject.SetActive(true);
        trnfSection.Find("Item/ImageBelong").gameObject.SetActive(heroGear.Owned);

        trnfSection.Find("TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString();
        trnfSection.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);

        // Weapon-only lines appear when the gear type's hundreds digit is 1, as for type 105, and
        // are hidden for 205.
        if ((heroGear.GearType / 100) == 1)
        {
            trnfSection.Find("TextHand").GetComponent<Text>().text = (heroGear.TwoHand == true ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"]); // 양손무기 or 한손무기
            trnfSection.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName; // 장착 가능 여부

            trnfSection.Find("TextHand").gameObject.SetActive(true);
            trnfSection.Find("TextWeapon").gameObject.SetActive(true);
            trnfSection.Find("Image").gameObject.SetActive(true);
        }
        else
        {
            trnfSection.Find("TextHand").gameObject.SetActive(false);
            trnfSection.Find("TextWeapon").gameObject.SetActive(false);
            trnfSection.Find("Image").gameObject.SetActive(false);
        }

        #region Qualification (장착 자격 정보)

        trnfSection = trnfSections.Find("Sections/QualificationSection");

        // The job text is white when the gear has no class (CharacterId 0) or matches the current
        // character, and red otherwise.
        if (heroGear.CharacterId == 0)
        {
            trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(0x01);
            trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(0x01); // 장착 가능 직업
        }
        else if (heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId)
        {
            trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(0x01);
            trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(0x01); // 장착 가능 직업
        }
        else
        {
            trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(0x08);
            trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(0x08); // 장착 가능 직업
        }

        trnfSection.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName; // 장착 가능 직업

        if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            trnfSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(0x08);
            trnfSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(0x08);
        }
        else
        {
            trnfSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(0x01);
            trnfSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(0x01);
        }

        trnfSection.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], heroGear.RequiredHeroLevel.ToString()); // 착용 레벨 제한

        nJobToggleCount = 0;
        // Requirement lines fill TextStat1 and then TextStat2 in the order strength, agility,
        // intelligence, stamina, in red when the character's stat is lower. The counter advances
        // for the first three only, so a third or fourth positive requirement writes into
        // TextStat2 and replaces what was there.
        trnfSection.Find("TextStat1").gameObject.SetActive(false);
        trnfSection.Find("TextStat2").gameObject.SetActive(false);
        // 힘
        if (heroGear.RequiredStrength > 0)
        {
            string sHex = "FFFFFF";

            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
            {
                sHex = "FF0000";
            }

            if (nJobToggleCount == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sHex, Config.instance.GetAttrName(1)); // 직업별 스탯 제한
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sHex, heroGear.RequiredStrength); // 장착 자격 정보
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sHex, Config.instance.GetAttrName(1)); // 직업별 스탯 제한
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sHex, heroGear.RequiredStrength); // 장착 자격 정보
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            nJobToggleCount++;
        }

        // 민
        if (heroGear.RequiredAgility > 0)
        {
            string sHex = "FFFFFF";

            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
            {
                sHex = "FF0000";
            }

            if (nJobToggleCount == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sHex, Config.instance.GetAttrName(2)); // 직업별 스탯 제한
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sHex, heroGear.RequiredAgility); // 장착 자격 정보
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sHex, Config.instance.GetAttrName(2)); // 직업별 스탯 제한
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sHex, heroGear.RequiredAgility); // 장착 자격 정보
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            nJobToggleCount++;
        }
        // 지
        if (heroGear.RequiredIntelligence > 0)
        {
            string sHex = "FFFFFF";

            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
            {
                sHex = "FF0000";
            }

            if (nJobToggleCount == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sHex, Config.instance.GetAttrName(3)); // 직업별 스탯 제한
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sHex, heroGear.RequiredIntelligence); // 장착 제한여부
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sHex, Config.instance.GetAttrName(3)); // 직업별 스탯 제한
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sHex, heroGear.RequiredIntelligence); // 장착 제한여부
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            nJobToggleCount++;
        }
        // 체
        if (heroGear.RequiredStamina > 0)
        {
            string sHex = "FFFFFF";

            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
            {
                sHex = "FF0000";
            }

            if (nJobToggleCount == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sHex, Config.instance.GetAttrName(4)); // 직업별 스탯 제한
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sHex, heroGear.RequiredStamina); // 장착 제한여부
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sHex, Config.instance.GetAttrName(4)); // 직업별 스탯 제한
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sHex, heroGear.RequiredStamina); // 장착 제한여부
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
        }

        #endregion Qualification (장착 자격 정보)

        #region Option (장착 옵션 정보)

        trnfSection = trnfSections.Find("Sections/OptionSection");

        // Base options use TextOpt1 to TextOpt3: the first three positive values met while
        // enumerating dicOpt fill them, and the rest are not shown. The counter doubles as the
        // slot number, so it starts at 1.
        nJobToggleCount = 1;
        dicOpt.Clear();
        dicOpt.Add(Attribute.Strength, heroGear.Strength);
        dicOpt.Add(Attribute.Agility, heroGear.Agility);
        dicOpt.Add(Attribute.Intelligence, heroGear.Intelligence);
        dicOpt.Add(Attribute.Stamina, heroGear.Stamina);
        dicOpt.Add(Attribute.MaxHp, heroGear.MaxHp);
        dicOpt.Add(Attribute.MaxMp, heroGear.MaxMp);
        dicOpt.Add(Attribute.PhysicalOffense, heroGear.PhysicalOffense);
        dicOpt.Add(Attribute.MagicalOffense, heroGear.MagicalOffense);
        dicOpt.Add(Attribute.PhysicalDefense, heroGear.PhysicalDefense);
        dicOpt.Add(Attribute.MagicalDefense, heroGear.MagicalDefense);
        dicOpt.Add(Attribute.Accuracy, heroGear.Accuracy);
        dicOpt.Add(Attribute.Dodge, heroGear.Dodge);
        dicOpt.Add(Attribute.Critical, heroGear.Critical);
        dicOpt.Add(Attribute.Block, heroGear.Block);
        dicOpt.Add(Attribute.AttackSpeed, heroGear.AttackSpeed);
        dicOpt.Add(Attribute.MoveSpeed, heroGear.MoveSpeed);
        dicOpt.Add(Attribute.PhysicalOffenseAmp, heroGear.PhysicalOffenseAmp);
        dicOpt.Add(Attribute.MagicalOffenseAmp, heroGear.MagicalOffenseAmp);
        dicOpt.Add(Attribute.PhysicalDefenseAmp, heroGear.PhysicalDefenseAmp);
        dicOpt.Add(Attribute.MagicalDefenseAmp, heroGear.MagicalDefenseAmp);
        dicOpt.Add(Attribute.HpAmp, heroGear.HpAmp);

        for (int i = 1; i < 4; i++)
        {
            trnfSection.Find("TextOpt" + i).gameObject.SetActive(false);
        }

        foreach (KeyValuePair<Attribute, float> opt in dicOpt)
        {
            if (opt.Value > 0)
            {
                AssembleInfoOpt(trnfSection.Find("TextOpt" + nJobToggleCount), (int)opt.Key, opt.Value);
                trnfSection.Find("TextOpt" + nJobToggleCount).gameObject.SetActive(true);
                nJobToggleCount++;

                if (nJobToggleCount >= 4)
                {
                    break;
                }
            }
        }

        #endregion Option (장착 옵션 정보)

        #region Disassemble (장비 분해 정보)
        // 해체 시 추가 정보
        trnfSection = trnfSections.Find("Sections/DisassembleSection");
        // The #,###,##0 pattern keeps zero visible as 0 and groups thousands, so 12345 becomes
        // 12,345.
        trnfSection.Find("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,###,##0");
        #endregion Disassemble (장비 분해 정보)

        #region Option
        // Compares this gear with the gear equipped in its slot. Each value is this gear's total
        // minus the equipped one's, and amp values are scaled by 10000, so a difference of 0.0125
        // becomes 125. Positive differences become rows in color code 6, negative ones in code 8,
        // and zero is skipped.
        trnfSection = trnfParent.Find("TextOptionChange");

        HeroGear equippedGear = null;
        if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.SlotId == heroGear.EquippedSlotId) != null)
        {
            equippedGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.SlotId == heroGear.EquippedSlotId).HeroGear;
        }

        if (equippedGear != null)
        {
            dicOpt.Clear();
            dicOpt.Add(Attribute.Strength, heroGear.TotalStrength - equippedGear.TotalStrength);
            dicOpt.Add(Attribute.Agility, heroGear.TotalAgility - equippedGear.TotalAgility);
            dicOpt.Add(Attribute.Intelligence, heroGear.TotalIntelligence - equippedGear.TotalIntelligence);
            dicOpt.Add(Attribute.Stamina, heroGear.TotalStamina - equippedGear.TotalStamina);
            dicOpt.Add(Attribute.MaxHp, heroGear.TotalMaxHp - equippedGear.TotalMaxHp);
            dicOpt.Add(Attribute.MaxMp, heroGear.TotalMaxMp - equippedGear.TotalMaxMp);
            dicOpt.Add(Attribute.PhysicalOffense, heroGear.TotalPhysicalOffense - equippedGear.TotalPhysicalOffense);
            dicOpt.Add(Attribute.MagicalOffense, heroGear.TotalMagicalOffense - equippedGear.TotalMagicalOffense);
            dicOpt.Add(Attribute.PhysicalDefense, heroGear.TotalPhysicalDefense - equippedGear.TotalPhysicalDefense);
            dicOpt.Add(Attribute.MagicalDefense, heroGear.TotalMagicalDefense - equippedGear.TotalMagicalDefense);
            dicOpt.Add(Attribute.Accuracy, heroGear.TotalAccuracy - equippedGear.TotalAccuracy);
            dicOpt.Add(Attribute.Dodge, heroGear.TotalDodge - equippedGear.TotalDodge);
            dicOpt.Add(Attribute.Critical, heroGear.TotalCritical - equippedGear.TotalCritical);
            dicOpt.Add(Attribute.Block, heroGear.TotalBlock - equippedGear.TotalBlock);
            dicOpt.Add(Attribute.AttackSpeed, heroGear.TotalAttackSpeed - equippedGear.TotalAttackSpeed);
            dicOpt.Add(Attribute.MoveSpeed, heroGear.TotalMoveSpeed - equippedGear.TotalMoveSpeed);
            dicOpt.Add(Attribute.PhysicalOffenseAmp, (heroGear.TotalPhysicalOffenseAmp - equippedGear.TotalPhysicalOffenseAmp) * 10000);
            dicOpt.Add(Attribute.MagicalOffenseAmp, (heroGear.TotalMagicalOffenseAmp - equippedGear.TotalMagicalOffenseAmp) * 10000);
            dicOpt.Add(Attribute.HpAmp, (heroGear.TotalHpAmp - equippedGear.TotalHpAmp) * 10000);
            dicOpt.Add(Attribute.MpAmp, (heroGear.TotalMpAmp - equippedGear.TotalMpAmp) * 10000);
            dicOpt.Add(Attribute.HpPerSecond, heroGear.TotalHpPerSecond - equippedGear.TotalHpPerSecond);
            dicOpt.Add(Attribute.MpPerSecond, heroGear.TotalMpPerSecond - equippedGear.TotalMpPerSecond);
            dicOpt.Add(Attribute.HpPerHit, heroGear.TotalHpPerHit - equippedGear.TotalHpPerHit);
            dicOpt.Add(Attribute.MpPerHit, heroGear.TotalMpPerHit - equippedGear.TotalMpPerHit);
            dicOpt.Add(Attribute.AddDamage, heroGear.TotalAddDamage - equippedGear.TotalAddDamage);
            dicOpt.Add(Attribute.DamageReduction, heroGear.TotalDamageReduction - equippedGear.TotalDamageReduction);
            dicOpt.Add(Attribute.DamageReflex, heroGear.TotalOptDamageReflex - equippedGear.TotalOptDamageReflex);
            dicOpt.Add(Attribute.AllStat, heroGear.TotalAllStat - equippedGear.TotalAllStat);

            foreach (KeyValuePair<Attribute, float> opt in dicOpt)
            {
                if (opt.Value > 0)
                {
                    CreateInfoOpt(trnfSection, (int)opt.Key, opt.Value, 0x06);
                }
                else if (opt.Value < 0)
                {
                    CreateInfoOpt(trnfSection, (int)opt.Key, opt.Value, 0x08);
                }
            }

            trnfSection.gameObject.SetActive(true);
            trnfParent.Find("ImageSplit1").gameObject.SetActive(true);
        }
        else
        {
            trnfSection.gameObject.SetActive(false);
            trnfParent.Find("ImageSplit1").gameObject.SetActive(false);
        }

        // Rare options exist only above grade 1. Each positive value clones a row, and TextNo is
        // shown when no row was added.
        if (heroGear.Grade > 1)
        {
            nJobToggleCount = 0;
            dicOpt.Clear();
            dicOpt.Add(Attribute.Strength, heroGear.OptStrength);
            dicOpt.Add(Attribute.Agility, heroGear.OptAgility);
            dicOpt.Add(Attribute.Intelligence, heroGear.OptIntelligence);
            dicOpt.Add(Attribute.Stamina, heroGear.OptStamina);
            dicOpt.Add(Attribute.MaxHp, heroGear.OptMaxHp);
            dicOpt.Add(Attribute.MaxMp, heroGear.OptMaxMp);
            dicOpt.Add(Attribute.PhysicalOffense, heroGear.OptPhysicalOffense);
            dicOpt.Add(Attribute.MagicalOffense, heroGear.OptMagicalOffense);
            dicOpt.Add(Attribute.PhysicalDefense, heroGear.OptPhysicalDefense);
            dicOpt.Add(Attribute.MagicalDefense, heroGear.OptMagicalDefense);
            dicOpt.Add(Attribute.Accuracy, heroGear.OptAccuracy);
            dicOpt.Add(Attribute.Dodge, heroGear.OptDodge);
            dicOpt.Add(Attribute.Critical, heroGear.OptCritical);
            dicOpt.Add(Attribute.Block, heroGear.OptBlock);
            dicOpt.Add(Attribute.AttackSpeed, heroGear.OptAttackSpeed);
            dicOpt.Add(Attribute.MoveSpeed, heroGear.OptMoveSpeed);
            dicOpt.Add(Attribute.PhysicalOffenseAmp, heroGear.OptPhysicalOffenseAmp);
            dicOpt.Add(Attribute.MagicalOffenseAmp, heroGear.OptMagicalOffenseAmp);
            dicOpt.Add(Attribute.HpAmp, heroGear.OptHpAmp);
            dicOpt.Add(Attribute.MpAmp, heroGear.OptMpAmp);
            dicOpt.Add(Attribute.HpPerSecond, heroGear.OptHpPerSecond);
            dicOpt.Add(Attribute.MpPerSecond, heroGear.OptMpPerSecond);
            dicOpt.Add(Attribute.HpPerHit, heroGear.OptHpPerHit);
            dicOpt.Add(Attribute.MpPerHit, heroGear.OptMpPerHit);
            dicOpt.Add(Attribute.AddDamage, heroGear.OptAddDamage);
            dicOpt.Add(Attribute.DamageReduction, heroGear.OptDamageReduction);
            dicOpt.Add(Attribute.DamageReflex, heroGear.OptDamageReflex);
            dicOpt.Add(Attribute.AllStat, heroGear.OptAllStat);

            foreach (KeyValuePair<Attribute, float> opt in dicOpt)
            {
                if (opt.Value > 0)
                {
                    CreateInfoOpt(trnfParent.Find("TextOptionRare"), (int)opt.Key, opt.Value);
                    nJobToggleCount++;
                }
            }

            if (nJobToggleCount > 0)
            {
                trnfParent.Find("TextOptionRare/TextNo").gameObject.SetActive(false);
            }
            else
            {
                trnfParent.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
            }
        }
        else
        {
            trnfParent.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
        }

        trnfSection = trnfParent.Find("TextOptionAttr");
        // Attribute enchant shows the level out of the grade's maximum: TextNo at level 0,
        // otherwise up to two rows. Each row icon uses the gear type's material item id modulo
        // 100, so 4507 loads elem_7.
        if (heroGear.attrEnchantEnabled == true)
        {
            int nMaxAttrEnchantLevel = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;
            trnfSection.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"],
                                                                  heroGear.AttrEnchantLevel,
                                                                  nMaxAttrEnchantLevel);
            trnfSection.gameObject.SetActive(true);

            trnfParent.Find("ImageSplit2").gameObject.SetActive(true);

            if (heroGear.AttrEnchantLevel == 0)
            {
                trnfSection.Find("TextNo").gameObject.SetActive(true);

                for (int i = 0; i < 2; i++)
                {
                    trnfSection.Find("TextAttr" + i).gameObject.SetActive(false);
                }
            }
            else
            {
                trnfSection.Find("TextNo").gameObject.SetActive(false);

                List<GearAttrEnchantLevelAttr> listAttr = heroGear.GetGearAttrEnchantLevelAttrList();
                Transform trnfAttr = null;

                for (int i = 0; i < 2; i++)
                {
                    if (i < listAttr.Count)
                    {
                        trnfAttr = trnfSection.Find("TextAttr" + i);
                        trnfAttr.gameObject.SetActive(true);
                        trnfAttr.GetComponent<Text>().text = Config.instance.GetAttrName(listAttr[i].AttrId);
                        trnfAttr.Find("Image").GetComponent<Image>().sprite =
                            Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "elem_"
                            + Config.instance.GearTypeList.Find(a => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % 100);
                        trnfAttr.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"],
                                                                                        Config.instance.FormatAttributeValue(listAttr[i].AttrId, listAttr[i].Value));
                    }
                    else
                    {
                        trnfSection.Find("TextAttr" + i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            trnfSection.gameObject.SetActive(false);
            trnfParent.Find("ImageSplit2").gameObject.SetActive(false);
        }

        // 룬 정보
        Transform trnfSlot = trnfParent.Find("TextOptionPiercing");
        // The rune block is shown only when both the gear's and its grade's RuneEnchantEnabled are
        // true.
        Grade grade = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade);
        if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
        {
            trnfSlot.gameObject.SetActive(true);
            trnfParent.Find("ImageSplit3").gameObject.SetActive(true);

            trnfSlot.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == heroGear.GearType);

            trnfParent.Find("ImageSplit3").gameObject.SetActive(true);
            trnfSlot.gameObject.SetActive(true);
            // Rows shown for an earlier gear with more runes are hidden first.
            for (int i = 0; i < trnfSlot.childCount; i++)
            {
                if (trnfSlot.GetChild(i).name.StartsWith("TextP"))
                {
                    trnfSlot.GetChild(i).gameObject.SetActive(false);
                }
            }
            // One row TextP{i} per rune defined for the gear type, so the popup must contain a row
            // for each. A rune the gear has shows its value, and one it lacks shows 0. TextMax
            // falls back to a fixed localized text when there is no enchant setting or its maximum
            // is zero or less.
            for (int i = 0; i < listRune.Count; i++)
            {
                Transform trnfP = trnfSlot.Find("TextP" + i);
                trnfP.gameObject.SetActive(true);

                // Runes the gear already carries are matched to the type's rune list by RuneId.
                HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find(a => a.RuneId == listRune[i].RuneId);
                if (heroGearRune != null)
                {
                    trnfP.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);
                    GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == heroGearRune.RuneId);
                    trnfP.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (gearRune.MaterialItemId % 100));
                    trnfP.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);

                    GearRuneEnchantSetting gearEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);
                    if (gearEnchantSetting != null)
                    {
                        trnfP.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, gearEnchantSetting.MaxValue));
                        if (gearEnchantSetting.MaxValue <= 0)
                        {
                            trnfP.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        trnfP.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
                else
                {
                    GearRune gearRune = Config.instance.GearRuneList.Find(a => a.RuneId == listRune[i].RuneId);
                    trnfP.GetComponent<Text>().text = Config.instance.GetAttrName(gearRune.AttrId);
                    trnfP.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "socket_" + (gearRune.MaterialItemId % 100));
                    trnfP.Find("Text").GetComponent<Text>().text = "0";

                    GearRuneEnchantSetting gearEnchantSetting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId);
                    if (gearEnchantSetting != null)
                    {
                        trnfP.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(gearRune.AttrId, gearEnchantSetting.MaxValue));
                        if (gearEnchantSetting.MaxValue <= 0)
                        {
                            trnfP.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        trnfP.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }

                }
            }
        }
        else
        {
            trnfSlot.gameObject.SetActive(false);
            trnfParent.Find("ImageSplit3").gameObject.SetActive(false);
        }

        // Every positive bless value is written into the same TextBless row, so the last one met
        // while enumerating is the one that remains.
        dicOpt.Clear();
        dicOpt.Add(Attribute.Strength, heroGear.BlessStrength);
        dicOpt.Add(Attribute.Agility, heroGear.BlessAgility);
        dicOpt.Add(Attribute.Intelligence, heroGear.BlessIntelligence);
        dicOpt.Add(Attribute.Stamina, heroGear.BlessStamina);
        dicOpt.Add(Attribute.Critical, heroGear.BlessCritical);

        if (GetIsBlessed(heroGear) == true)
        {
            foreach (KeyValuePair<Attribute, float> opt in dicOpt)
            {
                if (opt.Value > 0)
                {
                    AssembleInfoOpt(trnfParent.Find("TextOptionBless/TextBless"), (int)opt.Key, opt.Value);
                }
            }
            trnfParent.Find("TextOptionBless").gameObject.SetActive(true);
            trnfParent.Find("ImageSplit4").gameObject.SetActive(true);
        }
        else
        {
            trnfParent.Find("TextOptionBless").gameObject.SetActive(false);
            trnfParent.Find("ImageSplit4").gameObject.SetActive(false);
        }

        #endregion Option

        // The popup and both gear panels are shown only after every section is filled, and the
        // close button is rebound each time.
        transform.Find("PopupInfo").gameObject.SetActive(true);
        transform.Find("PopupInfo/ImageEquipmentOptions").gameObject.SetActive(true);
        transform.Find("PopupInfo/ImageEquipmentInfo").gameObject.SetActive(true);

        trnfSections.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSections.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseGearPopup);
        InsertSoundEvent(trnfSections.Find("ButtonClose"), 1);
    }

    /// <summary>
    /// Removes the rows cloned for the last gear from the comparison and rare sections, keeping the
    /// fixed Button and TextNo children. It then scrolls the option list back to the top, where 1
    /// is the top, and hides the panels. Destroy is deferred to the end of the frame, so the index
    /// loops still see every child.
    /// </summary>
    public void CloseGearPopup()
    {
        Transform trnf = transform.Find("PopupInfo");
        Transform trnfContent = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        for (int i = 0; i < trnfContent.childCount; i++)
        {
            Destroy(trnfContent.GetChild(i).gameObject);
        }

        trnfContent = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
        for (int i = 0; i < trnfContent.childCount; i++)
        {
            if (trnfContent.GetChild(i).name == "Button" || trnfContent.GetChild(i).name == "TextNo")
            {
                continue;
            }

            Destroy(trnfContent.GetChild(i).gameObject);
        }

        trnf.Find("ImageEquipmentOptions/Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;

        trnf.gameObject.SetActive(false);
        trnf.Find("ImageEquipmentOptions").gameObject.SetActive(false);
        trnf.Find("ImageEquipmentInfo").gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the popup and its item panel; nothing is cloned for item details, so nothing needs
    /// removing.
    /// </summary>
    public void CloseItemPopup()
    {
        Transform trnf = transform.Find("PopupInfo");
        trnf.gameObject.SetActive(false);
        trnf.Find("ImageItemInfo").gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes an attribute name and its absolute value into an existing row. The sign is dropped,
    /// and the base and bless values passed here are positive.
    /// </summary>
    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue)
    {
        trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue, int nColor)
    {
        trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        if (nOptValue > 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if (nOptValue < 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }

    /// <summary>
    /// Clones the attribute-row template under a section, names it TextOpt plus the attribute id,
    /// and writes the name and the absolute value. CloseGearPopup destroys the rows made here.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue)
    {
        Transform trnfOpt = Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
        RectTransform rttrnfOpt = trnfOpt.GetComponent<RectTransform>();
        rttrnfOpt.SetParent(trnfParent);
        rttrnfOpt.name = "TextOpt" + nAttributeId;
        rttrnfOpt.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
        rttrnfOpt.offsetMax = new Vector2(0.0f, 1.0f);
        rttrnfOpt.offsetMin = new Vector2(0.0f, 1.0f);
        rttrnfOpt.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        rttrnfOpt.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    /// <summary>
    /// Colored variant for the comparison section. The name is wrapped with CoverColorToString, and
    /// the value text uses one format key for gains and another for losses, each given
    /// GetHexColor's code. A zero value keeps the template's value text.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue, int nColor)
    {
        Transform trnfOpt = Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
        RectTransform rttrnfOpt = trnfOpt.GetComponent<RectTransform>();
        rttrnfOpt.SetParent(trnfParent);
        rttrnfOpt.name = "TextOpt" + nAttributeId;
        rttrnfOpt.anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
        rttrnfOpt.offsetMax = new Vector2(0.0f, 1.0f);
        rttrnfOpt.offsetMin = new Vector2(0.0f, 1.0f);
        rttrnfOpt.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        rttrnfOpt.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        if (nOptValue > 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if (nOptValue < 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }

    /// <summary>
    /// Rebuilds a HeroItem from an item payload, carrying only the id and owned flag. Any other
    /// payload type logs and returns null.
    /// </summary>
    private HeroItem RelieveChatItem(PDChatItem chatItem)
    {
        if (chatItem.type == 0x02)
        {
            return new HeroItem
            {
                ItemId = chatItem.itemId,
                Owned = chatItem.owned
            };
        }
        else
        {
            Debug.Log("아이템이 아닙니다.");
            return null;
        }
    }
    #endregion CreateInfoPopup Methods

    /// <summary>
    /// Guards itself, unlike the other Create*Popup methods, so calling it twice still makes one
    /// PopupUndefined.
    /// </summary>
    private void CreateUndefinedPopup()
    {
        if (m_bCreateUndefinedPopup == true)
        {
            return;
        }

        RectTransform rttrnfUndefinedPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_chat", "PopupUndefined")).GetComponent<RectTransform>();
        rttrnfUndefinedPopup.SetParent(this.transform);
        rttrnfUndefinedPopup.name = "PopupUndefined";
        rttrnfUndefinedPopup.anchoredPosition3D = Vector3.zero;
        rttrnfUndefinedPopup.localScale = Vector3.one;
        rttrnfUndefinedPopup.offsetMin = Vector2.zero;
        rttrnfUndefinedPopup.offsetMax = Vector2.zero;
        m_bCreateUndefinedPopup = true;
    }

    private void InitUndefinedPopupString()
    {
        Transform trnfParent = transform.Find("PopupUndefined/PopupBackground");

        // 장비 상단 기본 정보
        trnfParent.Find("ItemSection/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_181"];
        trnfParent.Find("ItemSection/TextBattlePower/Text").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_182"];//"미감정 장비"

        trnfParent.Find("TextDescription").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_184"];
    }

    /// <summary>
    /// Shows the limited view for unidentified gear: name, icon, owned badge, tier, and the weapon
    /// lines under the same hundreds-digit rule as the full popup. The close button is rebound on
    /// every call.
    /// </summary>
    public void OpenUndefinedPopup(HeroGear heroGear)
    {
        if (m_bCreateUndefinedPopup == false)
        {
            CreateUndefinedPopup();
            InitUndefinedPopupString();
        }

        Transform trnfParent = transform.Find("PopupUndefined/PopupBackground");

        // name
        trnfParent.Find("TextName").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_273"], heroGear.ItemName);

        Transform trnfSection = trnfParent.Find("ItemSection");
        // 기본 장비
        trnfSection.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
        trnfSection.Find("Item/ImageEquipment").gameObject.SetActive(true);
        if (heroGear.Owned == true)// 소유자
        {
            trnfSection.Find("Item/ImageBelong").gameObject.SetActive(true);
        }
        else
        {
            trnfSection.Find("Item/ImageBelong").gameObject.SetActive(false);
        }

        // 티어
        trnfSection.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_183"], heroGear.Tier);
        if ((heroGear.GearType / 100) == 1)
        {
            trnfSection.Find("TextHand").GetComponent<Text>().text = (heroGear.TwoHand == true ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"]); // 양손무기 or 한손무기
            trnfSection.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName; // 장착 가능 여부

            trnfSection.Find("TextHand").gameObject.SetActive(true);
            trnfSection.Find("TextWeapon").gameObject.SetActive(true);
            trnfSection.Find("Image").gameObject.SetActive(true);
        }
        else
        {
            trnfSection.Find("TextHand").gameObject.SetActive(false);
            trnfSection.Find("TextWeapon").gameObject.SetActive(false);
            trnfSection.Find("Image").gameObject.SetActive(false);
        }


        trnfParent.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfParent.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseUndefinedPopup();
        });
        InsertSoundEvent(trnfParent.Find("ButtonClose"), 1);


        trnfParent.parent.gameObject.SetActive(true);
    }

    private void CloseUndefinedPopup()
    {
        Transform trnfParent = transform.Find("PopupUndefined");
        trnfParent.gameObject.SetActive(false);

    }

    /// <summary>
    /// Sends the draft in a fixed order: reject empty text, gate by level, attach link payloads
    /// with positions, mask banned words, align the left tab with the target, and clear the draft.
    /// Then it checks the byte size and the chat block before raising the whisper or chat event.
    /// The draft is already cleared when the size and block checks run, so a message rejected there
    /// is discarded.
    /// </summary>
    public void SendChattingMessage()
    {
        // An empty draft causes no send.
        if (m_inputField.text.Length == 0)
        {
            m_inputField.text = string.Empty;
            return;
        }

        // Minimum TotalLevel per target code: 5 for code 5, 10 for codes 1 and 7, 15 for 2, 20 for
        // 3 and 25 for 4. Below it the limit popup opens, and the draft remains until that popup
        // is closed, which clears it.
        switch (s_nChatTargetIndex)
        {
            case 0x01:
                if (Config.instance.SelectedPlayCharacter.TotalLevel < 10)
                {
                    OpenPopupLimit();
                    return;
                }
                break;
            case 0x02:
                if (Config.instance.SelectedPlayCharacter.TotalLevel < 15)
                {
                    OpenPopupLimit();
                    return;
                }
                break;
            case 0x03:
                if (Config.instance.SelectedPlayCharacter.TotalLevel < 20)
                {
                    OpenPopupLimit();
                    return;
                }
                break;
            case 0x04:
                if (Config.instance.SelectedPlayCharacter.TotalLevel < 25)
                {
                    OpenPopupLimit();
                    return;
                }
                break;
            case 0x05:
                if (Config.instance.SelectedPlayCharacter.TotalLevel < 5)
                {
                    OpenPopupLimit();
                    return;
                }
                break;
            case 0x07:
                if (Config.instance.SelectedPlayCharacter.TotalLevel < 10)
                {
                    OpenPopupLimit();
                    return;
                }
                break;
        }

        // 채팅창 정리
        PDChatItem[] pdChatItemList = new PDChatItem[m_chatItemList.Count];
        string sChatMessage = m_inputField.text;

        #region Send m_InputMessage
        if (m_chatItemList.Count > 0)
        {
            // Payload i receives the start index of capsule i in the text being sent, which
            // receivers compare with regex match indices. AssembleStartFlag rewrites entries of
            // m_sItemNameList, and all draft lists are cleared before this method returns.
            AssembleStartFlag();

            for (int i = 0; i < m_chatItemList.Count; i++)
            {
                pdChatItemList[i] = m_chatItemList[i];
                pdChatItemList[i].position = m_nStartFlagList[i];
            }
        }

        // 금지어 체크
        string sCheckMessage = sChatMessage.ToLower();
        // Banned words are matched case-insensitively on a lowered copy, and each hit is replaced
        // by as many asterisks as the word has characters.
        for (int i = 0; i < Config.instance.ChatBanWordList.Count; i++)
        {
            if (sCheckMessage.Contains(Config.instance.ChatBanWordList[i].Word.ToLower()))
            {
                string changeChar = string.Empty;
                for (int j = 0; j < Config.instance.ChatBanWordList[i].Word.Length; j++)
                {
                    changeChar += "*";
                }
                sCheckMessage = sCheckMessage.Replace(Config.instance.ChatBanWordList[i].Word.ToLower(), changeChar);
            }
        }

        // Asterisk positions are copied back onto the original-case text, and everything else
        // stays as typed. For example, the ban word "bad" turns "A Bad day" into "A *** day". An
        // asterisk the user typed maps onto itself.
        for (int i = 0; i < sCheckMessage.Length; i++)
        {
            if (sCheckMessage[i] == '*')
            {
                sChatMessage = sChatMessage.Remove(i, 1); //넣으려고 했던 위치, 없애주고
                sChatMessage = sChatMessage.Insert(i, "*");
            }
        }

        // When a filtered tab is showing, the tab matching the target is selected so the sent
        // message can appear. Target 5 maps to tab 0, which shows every message.
        if (m_nChatFilterIndex != 0)
        {
            // Filter
            if (s_nChatTargetIndex == 5)
            {
                m_trnfBg.Find("Toggles/Toggle0").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                m_trnfBg.Find("Toggles/Toggle" + s_nChatTargetIndex).GetComponent<Toggle>().isOn = true;
            }
        }

        // Draft reset with the lists emptied first, so the field write below finds no capsules to
        // protect, as in ClosePopupLimit.
        m_sPreText = string.Empty;
        m_chatItemList.Clear();
        m_sItemNameList.Clear();
        m_nStartFlagList.Clear();
        m_inputField.text = string.Empty;

        // The size limit is 128 bytes under Encoding.Default, measured on the masked text.
        if (System.Text.Encoding.Default.GetByteCount(sChatMessage.ToCharArray()) > 128)
        {
            ToastingEvent(Config.instance.Dic["A04_TXT_024"], 0x01, ToastPosition.Center);
            return;
        }

        // 채팅 금지인지 확인
        if (Config.instance.SelectedPlayCharacter.IsBlocked() == 0x01)
        {
            // IsBlocked returning 0x01 stops the send with an alert.
            this.AlertEvent(Config.instance.Dic["A02_TXT_176"], Config.instance.Dic["A04_BTN_016"], null);
            return;
        }

        // 서버에 전송
        if (s_nChatTargetIndex == 0x04)
        {
            SendWhisperMessage(Config.instance.SelectedPlayCharacter.CharacterAccountId, s_sWhisperTarget, sChatMessage, pdChatItemList);
        }
        else
        {
            SendChatMessage(s_nChatTargetIndex, sChatMessage, pdChatItemList);
        }
        #endregion
    }

    // 메시지 업데이트
    public void UpdateChattingMessage(Chat chat)
    {
        // Stores each incoming message, then draws it right away when visible. Advertisements are
        // always drawn. Other messages are drawn only when the filter is 0 or equals their type
        // exactly, so with tab 7 selected, types 2, 3, 4 and 6 wait until ChattingFilter next
        // rebuilds the log.
        m_chatMessageList.Add(chat);

        if (chat.PartyAdvertisement == true)
        {
            CreateAdvertisementChat(chat);
        }
        else if (m_nChatFilterIndex == 0x00 || (byte)m_nChatFilterIndex == chat.ChatType)
        {
            CatchAndWrite(chat);

            // Auto-scrolls only when the log was already at the bottom (within 0.01), so a reader
            // looking at older messages is not moved.
            if (m_scrollRect.verticalNormalizedPosition <= 0.01f)
            {
                StartCoroutine(IFixScrollValue());
            }
        }
    }

    #region SendPacket
    /// <summary>
    /// Raises the friend-list request; nothing here waits for the reply.
    /// </summary>
    private void SendFriendList()
    {
        SendFriendListEvent();
    }
    #endregion SendPacket
    #region RecvPacket
    /// <summary>
    /// Keeps only Type 1 entries, sorts them by ascending RegTime and builds a card per friend. It
    /// then calls OpenFriendDisplay, which shows the panel once the first open has marked it built.
    /// </summary>
    public void UpdateFriendList(Friend[] friends)
    {
        m_friendList.Clear();
        for (int i = 0; i < friends.Length; i++)
        {
            if (friends[i].Type == 1)
            {
                m_friendList.Add(friends[i]);
            }
        }

        m_friendList.Sort(delegate (Friend friend1, Friend friend2)
        {
            return friend1.RegTime.CompareTo(friend2.RegTime);
        });

        CreateNameCardList(1);
        OpenFriendDisplay();
    }
    #endregion RecvPacket
}
