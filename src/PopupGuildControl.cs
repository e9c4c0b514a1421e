/*
 * Runs a guild window. It instantiates one page prefab from the gui_guild asset bundle under the
 * background, picked by a category number and by whether the selected character has a guild. It
 * also builds shared alert, notice, search, number-pad and member-grade popups as children the
 * first time each is needed. Pages call the public Send methods, which check input locally and
 * then raise an event for outside code to carry out; results come back through the Update methods,
 * which forward them to the page controller currently held. Config.instance supplies localized
 * strings, game rules and the current character, read fresh on every call. The page references are
 * replaced on each OpenGuild and cleared by DestroyGuild, so each Update call must match the page
 * that is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.PacketData;

/// <summary>
/// Holds at most one page at a time in m_trnfGuild, plus popups that are reused once built. Every
/// popup lookup goes by a fixed child path under this transform, so the prefab hierarchies must
/// keep these names.
/// </summary>
public class PopupGuildControl : MonoBehaviour
{
    /// <summary>
    /// Pages of the guild window (see OpenGuild): info, house and buffs, dungeon.
    /// </summary>
    public static class State
    {
        /// <summary>
        /// OpenGuild divides the index by 10, so Info 10 maps to category 1, Buff 20 to 2 and Raid
        /// 30 to 3; the units digit does not affect which page opens.
        /// </summary>
        public const int Info = 10;
        public const int Buff = 20;
        public const int Raid = 30;
    }

    #region Delegate
    /// <summary>
    /// The request delegates pair with the Send and Update methods in the Request region: Send
    /// raises the event, and Update hands a result to the open page.
    /// </summary>
    public delegate void GuildCreateDelegate(string sGuildName, bool bAutoAcceptApplication);
    public delegate void GuildMessageRegisterDelegate(string sMessage);
    public delegate void GuildDisbandCancellationDelegate();
    public delegate void GuildDisbandDelegate();
    public delegate void GuildExitDelegate();
    public delegate void GuildBanishDelegate(int nAccountHeroId);
    public delegate void GuildInfoDelegate();
    public delegate void GuildInfoOtherDelegate(string sGuildId);
    public delegate void GuildSearchByNameDelegate(string sGuildName);
    public delegate void GuildRequestGuildListDelegate(bool bOnlyAutoJoinGuild);
    public delegate void GuildRequestGuildMemberListDelegate();
    public delegate void GuildRequestApplyUserListDelegate();
    public delegate void GuildRequestGuildInviteListDelegate();
    public delegate void GuildApplyDelegate(string sGuildId);
    public delegate void GuildApplyAcceptDelegate(int nAccountHeroId);
    public delegate void GuildApplyRefuseDelegate(int nAccountHeroId);
    public delegate void GuildApplyRefuseAllDelegate();
    public delegate void GuildInviteDelegate(int nAccountHeroId);
    public delegate void GuildInviteByNameDelegate(string sHeroName);
    public delegate void GuildInviteAcceptDelegate(string sGuildId);
    public delegate void GuildInviteRefuseDelegate(string sGuildId);
    public delegate void GuildInviteRefuseAllDelegate();
    public delegate void GuildActiveJournalDelegate();
    public delegate void GuildChangeAutoJoinDelegate();
    public delegate void GuildChangeAutoJoinRefusedDelegate();
    public delegate void GuildChangeMemberGradeDelegate(int nAccountHeroId, int nGrade);
    public delegate void GuildMandateDelegate(int nAccountHeroId);
    //Donation
    public delegate void GuildDonationInfoDelegate();
    public delegate void GuildDonationWaterOfLifeDelegate(int nCount);
    public delegate void GuildDonationUnOwnGoldDelegate(int nCount);
    public delegate void GuildOwnBuffInfoDelegate();
    public delegate void GuildOwnBuffReceiveDelegate(int nBuffId, int nLevel);
    public delegate void GuildOwnBuffLevelUpDelegate(int nBuffId);
    //Dungeon
    public delegate void GuildDungeonListDelegate();
    public delegate void GuildDungeonInfoDelegate(int nDungeonId);
    public delegate void GuildDungeonEnterDelegate(int dungeonId);
    //Guild Shop
    public delegate void GuildProductListDelegate();
    public delegate void GuildProductBuyDelegate(int nProductId);
    public delegate void InquiryCharacterDelegate(int nAccountHeroId);



    public delegate void GoWhisperDelegate(string sName);
    /// <summary>
    /// The int type is passed through unchanged: DisplayToasting uses 0, while NonGuildToast and
    /// most dungeon checks use 1.
    /// </summary>
    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public delegate void PlaySoundDelegate(string sSnd);
    public delegate void SetPopupPageDelegate(int nPg);
    #endregion

    #region Event
    /// <summary>
    /// These events are invoked directly without a null check, so each needs a subscriber before
    /// the method that raises it runs.
    /// </summary>
    public event GuildCreateDelegate GuildCreateEvent;
    public event GuildMessageRegisterDelegate GuildMessageRegisterEvent;
    public event GuildDisbandCancellationDelegate GuildDisbandCancellationEvent;
    public event GuildDisbandDelegate GuildDisbandEvent;
    public event GuildExitDelegate GuildExitEvent;
    public event GuildBanishDelegate GuildBanishEvent;
    public event GuildInfoDelegate GuildInfoEvent;
    public event GuildInfoOtherDelegate GuildInfoOtherEvent;
    public event GuildSearchByNameDelegate GuildSearchByNameEvent;
    public event GuildRequestGuildListDelegate GuildRequestGuildListEvent;
    public event GuildRequestGuildMemberListDelegate GuildRequestGuildMemberListEvent;
    public event GuildRequestApplyUserListDelegate GuildRequestApplyUserListEvent;
    public event GuildRequestGuildInviteListDelegate GuildRequestGuildInviteListEvent;
    public event GuildApplyDelegate GuildApplyEvent;
    public event GuildApplyAcceptDelegate GuildApplyAcceptEvent;
    public event GuildApplyRefuseDelegate GuildApplyRefuseEvent;
    public event GuildApplyRefuseAllDelegate GuildApplyRefuseAllEvent;
    public event GuildInviteDelegate GuildInviteEvent;
    public event GuildInviteByNameDelegate GuildInviteByNameEvent;
    public event GuildInviteAcceptDelegate GuildInviteAcceptEvent;
    public event GuildInviteRefuseDelegate GuildInviteRefuseEvent;
    public event GuildInviteRefuseAllDelegate GuildInviteRefuseAllEvent;
    public event GuildActiveJournalDelegate GuildActiveJournalEvent;
    public event GuildChangeAutoJoinDelegate GuildChangeAutoJoinEvent;
    public event GuildChangeAutoJoinRefusedDelegate GuildChangeAutoJoinRefusedEvent;
    public event GuildChangeMemberGradeDelegate GuildChangeMemberGradeEvent;
    public event GuildMandateDelegate GuildMandateEvent;
    public event GuildDonationInfoDelegate GuildDonationInfoEvent;
    public event GuildDonationWaterOfLifeDelegate GuildDonationWaterOfLifeEvent;
    public event GuildDonationUnOwnGoldDelegate GuildDonationUnOwnGoldEvent;
    public event GuildOwnBuffInfoDelegate GuildOwnBuffInfoEvent;
    public event GuildOwnBuffReceiveDelegate GuildOwnBuffReceiveEvent;
    public event GuildOwnBuffLevelUpDelegate GuildOwnBuffLevelUpEvent;
    public event GuildDungeonListDelegate GuildDungeonListEvent;
    public event GuildDungeonInfoDelegate GuildDungeonInfoEvent;
    public event GuildDungeonEnterDelegate GuildDungeonEnterEvent;
    public event GuildProductListDelegate GuildProductListEvent;
    public event GuildProductBuyDelegate GuildProductBuyEvent;
    public event InquiryCharacterDelegate InquiryCharacterEvent;
    public event GoWhisperDelegate GoWhisperEvent;
    public event ToastingDelegate ToastingEvent;
    public event PlaySoundDelegate PlaySoundEvent;
    public event SetPopupPageDelegate SetPopupPageEvent;


    #endregion

    #region Field
    /// <summary>
    /// Root of the window layout; pages are parented here, and its Image is enabled once a page
    /// opens.
    /// </summary>
    private Transform m_trnfBg;
    /// <summary>
    /// Root of the page instantiated by CreateGuild. The page controllers are components on it, so
    /// destroying any controller's gameObject destroys this object.
    /// </summary>
    private Transform m_trnfGuild;

    /// <summary>
    /// After OpenGuild at most one of these five references is set, matching the page shown; most
    /// Update methods dereference them without checking.
    /// </summary>
    private PopupGuildManagementControl m_popGuildManagementCtrl;
    private PopupNonGuildManagementControl m_popNonGuildManagementCtrl;
    private PopupGuildHouseManagementControl m_popGuildHouseManagementCtrl;
    private PopupGuildDungeonControl m_popGuildDungeonCtrl;
    private PopupGuildShopControl m_popGuildShopCtrl;
    /// <summary>
    /// _isEnter and _returnCode link the GuildDungeonEnter coroutine to UpdateGuildDungeonInfo: -1
    /// means no answer yet, and a code is recorded only while _isEnter is true.
    /// </summary>
    private bool _isEnter;
    /// <summary>
    /// Prefab names indexed by page category (nGuildIndex / 10). OpenGuild fills entry 1 on each
    /// call, and entry 0 stays empty because category 0 never instantiates a page.
    /// </summary>
    private string[] m_sGuildManagementName;
    private string[] m_sGuildTopName;
    /// <summary>
    /// Category of the page last opened, read by CreateGuild to choose the prefab.
    /// </summary>
    private int m_nGuildIndex = -1;
    private int _returnCode = -1;

    /// <summary>
    /// Each m_bCreate flag records that its popup object exists under this transform, so later
    /// opens reuse it instead of instantiating again.
    /// </summary>
    private bool m_bCreateAlert;
    private bool m_bCreateNotice;
    private bool m_bCreateSearch;
    private InputField m_searchInputField;
    private bool m_bCreateCalculator;
    /// <summary>
    /// Maximum digit count on the number pad. Nine digits keep int.Parse in InputOK within range:
    /// 999,999,999 is below 2,147,483,647.
    /// </summary>
    private int m_nLimit = 9;
    private int m_nCalculatorValue;
    private bool m_bCreateMemberManagement;
    /// <summary>
    /// Grade picked in the member popup. It resets to 3 on every open and is read again by
    /// UpdateGuildChangeMemberGrade after the response arrives.
    /// </summary>
    private int m_nSelectedGrade;
    /// <summary>
    /// Member chosen for a grade-1 change, held between the confirm alert and SendGuildMandate.
    /// </summary>
    private int m_nSelectedAccountHeroId;

    /// <summary>
    /// Local positions used by SetMenuPosition for the menu and its tail; the up and down pairs
    /// mirror each other on the y axis.
    /// </summary>
    private readonly Vector3 TailUpPosition = new Vector3(-6.5f, -45f, 0f);
    private readonly Vector3 TailDownPosition = new Vector3(-6.5f, 45f, 0f);
    private readonly Vector3 MenuUpPosition = new Vector3(-300f, -5f, 0f);
    private readonly Vector3 MenuDownPosition = new Vector3(-300f, 5f, 0f);
    #endregion

    #region Property
    /// <summary>
    /// True whenever the selected character's Guild is non-null. It is read live, so it follows
    /// membership changes without any refresh.
    /// </summary>
    private bool m_bHasGuild
    {
        get
        {
            return Config.instance.SelectedPlayCharacter.Guild == null ? false : true;
        }
    }
    public bool HasGuild
    {
        get
        {
            return m_bHasGuild;
        }
    }
    #endregion

    /// <summary>
    /// InitTransform must run first because InitString writes the title through m_trnfBg.
    /// </summary>
    private void Awake()
    {
        InitTransform();
        InitString();
    }
    #region Init
    private void InitTransform()
    {
        m_trnfBg = transform.Find("PopupBackground");
    }
    /// <summary>
    /// Writes the title once in Awake, so Config.instance and its dictionary must be loaded before
    /// this component wakes.
    /// </summary>
    private void InitString()
    {
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A27_NAME_001"];
        // Guild management
        m_sGuildManagementName = new string[] { string.Empty, string.Empty, "GuildHouseManagement", "GuildDungeon", "GuildShop" };
        m_sGuildTopName = new string[] { string.Empty, Config.instance.Dic["A27_NAME_002"], Config.instance.Dic["A27_NAME_012"], Config.instance.Dic["A27_NAME_014"], Config.instance.Dic["A27_NAME_013"] };
    }
    private void InitButton()
    {

    }
    #endregion

    #region Guild Page
    /// <summary>
    /// Shows the page for nGuildIndex / 10: 1 is the guild or non-guild management page depending
    /// on membership, 2 is house management, 3 is the dungeon, 4 is the shop, and 0 only shows a
    /// toast. For example, 20 and 25 both open category 2. Every earlier page is destroyed first.
    /// Categories other than 1 require a guild and otherwise return with a toast, with the old page
    /// already gone. Only pages 1 and 2 receive nToggleIndex. Values of 50 and above index past the
    /// five prefab names.
    /// </summary>
    public void OpenGuild(int nGuildIndex, int nToggleIndex = 0)
    {
        // Integer division truncates toward zero, so 10 to 19 give 1, and any value from -9 to 9
        // gives 0.
        int nIndex1 = nGuildIndex / 10; // 1차 분류
        GameObject goSelectedViewCtrl = null;
        // Each reference is a component on a page instance, so destroying its gameObject removes
        // the whole page; clearing the references leaves only the page opened below referenced.
        if (m_popGuildManagementCtrl != null)
        {
            Destroy(m_popGuildManagementCtrl.gameObject);
            m_popGuildManagementCtrl = null;
        }
        if (m_popNonGuildManagementCtrl != null)
        {
            Destroy(m_popNonGuildManagementCtrl.gameObject);
            m_popNonGuildManagementCtrl = null;
        }
        if (m_popGuildHouseManagementCtrl != null)
        {
            Destroy(m_popGuildHouseManagementCtrl.gameObject);
            m_popGuildHouseManagementCtrl = null;
        }
        if (m_popGuildDungeonCtrl)
        {
            Destroy(m_popGuildDungeonCtrl.gameObject);
            m_popGuildDungeonCtrl = null;
        }
        if (m_popGuildShopCtrl)
        {
            Destroy(m_popGuildShopCtrl.gameObject);
            m_popGuildShopCtrl = null;
        }
        if (nIndex1 == 1)
        {
            // Category 1 swaps its prefab name by membership here, so CreateGuild loads the page
            // whose controller case 1 then fetches.
            m_sGuildManagementName[1] = m_bHasGuild ? "GuildManagement" : "NonGuildManagement";
        }
        else
        {
            if (!m_bHasGuild)
            {
                // The return skips CreateGuild, so no page is built for a character without a
                // guild.
                ToastingEvent(Config.instance.Dic["A27_TXT_014"], 1, ToastPosition.Center);

                return;
            }
        }

        // Stored before CreateGuild, which reads it to pick the prefab name.
        m_nGuildIndex = nIndex1;
        // Category 0 has an empty prefab name, so nothing is instantiated for it.
        if (nIndex1 != 0) CreateGuild();
        switch (nIndex1)
        {
            case 0:
                ToastingEvent(Config.instance.Dic["A02_TXT_061"], 1, ToastPosition.Center);
                break;
            case 1:
                if (m_bHasGuild)
                {
                    m_popGuildManagementCtrl = m_trnfGuild.GetComponent<PopupGuildManagementControl>();
                    // Subscribing ToastingEvent.Invoke binds the handler list as it stands now;
                    // handlers added to ToastingEvent later are not reached from this page's
                    // toasts.
                    m_popGuildManagementCtrl.ToastingEvent += ToastingEvent.Invoke;
                    m_popGuildManagementCtrl.EntryAction(nToggleIndex);
                    goSelectedViewCtrl = m_popGuildManagementCtrl.gameObject;
                }
                else
                {
                    m_popNonGuildManagementCtrl = m_trnfGuild.GetComponent<PopupNonGuildManagementControl>();
                    m_popNonGuildManagementCtrl.EntryAction(nToggleIndex);
                    goSelectedViewCtrl = m_popNonGuildManagementCtrl.gameObject;
                }
                break;
            case 2:
                m_popGuildHouseManagementCtrl = m_trnfGuild.GetComponent<PopupGuildHouseManagementControl>();
                m_popGuildHouseManagementCtrl.EntryAction(nToggleIndex);
                goSelectedViewCtrl = m_popGuildHouseManagementCtrl.gameObject;
                break;
            case 3:
                m_popGuildDungeonCtrl = m_trnfGuild.GetComponent<PopupGuildDungeonControl>();
                m_popGuildDungeonCtrl.EntryAction();
                goSelectedViewCtrl = m_popGuildDungeonCtrl.gameObject;
                break;
            case 4:
                m_popGuildShopCtrl = m_trnfGuild.GetComponent<PopupGuildShopControl>();
                m_popGuildShopCtrl.EntryAction();
                goSelectedViewCtrl = m_popGuildShopCtrl.gameObject;
                break;
        }

        // The background Image is enabled only on paths that reach this point; the guildless early
        // return leaves it as it was.
        m_trnfBg.GetComponent<Image>().enabled = true;
    }
    /// <summary>
    /// Instantiates the prefab for m_nGuildIndex under the background and resets its RectTransform
    /// so it fills the background.
    /// </summary>
    private void CreateGuild()
    {
        m_trnfGuild = Instantiate(GetGuildObject(m_sGuildManagementName[m_nGuildIndex])).transform;
        // SetParent keeps the world position by default, so the local position, scale and offsets
        // are reset afterwards; zero offsets put every edge on its anchors.
        m_trnfGuild.SetParent(m_trnfBg);
        var rtrnf = m_trnfGuild.GetComponent<RectTransform>();
        rtrnf.anchoredPosition3D = Vector3.zero;
        rtrnf.localScale = Vector3.one;
        rtrnf.offsetMin = Vector2.zero;
        rtrnf.offsetMax = Vector2.zero;
    }
    /// <summary>
    /// Clears every page reference before destroying the page object, since all of them point at
    /// components on m_trnfGuild. A page must exist, because m_trnfGuild is dereferenced.
    /// </summary>
    public void DestroyGuild()
    {
        m_popGuildManagementCtrl = null;
        m_popNonGuildManagementCtrl = null;
        m_popGuildHouseManagementCtrl = null;
        m_popGuildDungeonCtrl = null;
        m_popGuildShopCtrl = null;
        Destroy(m_trnfGuild.gameObject);
        m_trnfGuild = null;
    }
    /// <summary>
    /// Tears down the current page and opens another with toggle index 0. Callers pass 10 to return
    /// to the management page, where OpenGuild chooses the guild or non-guild variant.
    /// </summary>
    public void SwitchGuild(int nGuildIndex)
    {
        DestroyGuild();
        OpenGuild(nGuildIndex);
    }
    /// <summary>
    /// Removes the sprite and paints the given Image opaque black.
    /// </summary>
    public void SetBackground(Transform trnf)
    {
        var convertColor = Color.black;
        convertColor.a = 1.0f;

        var imageBg = trnf.GetComponent<Image>();
        imageBg.sprite = null;
        imageBg.color = convertColor;
    }
    #endregion

    #region Alert
    /// <summary>
    /// Builds the alert from the gui_guild bundle under this transform and fills it the way
    /// CreateGuild does. It is then moved to the last sibling, so it draws over the page and over
    /// popups created before it. The guard relies on OpenAlertPopup setting m_bCreateAlert after
    /// this method and InitAlertPopup run.
    /// </summary>
    private void CreateAlertPopup()
    {
        if (m_bCreateAlert)
        {
            return;
        }
        Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_guild", "PopupAlert")).transform;
        // The fixed name matters because every later lookup finds the popup by the path
        // PopupAlert/PopupBackground.
        trnf.name = "PopupAlert";
        trnf.SetParent(transform);
        trnf.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        trnf.GetComponent<RectTransform>().localScale = Vector3.one;
        trnf.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        trnf.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        trnf.SetAsLastSibling();
    }
    /// <summary>
    /// Sets the fixed labels and click sounds once; text and actions that change per call are set
    /// in OpenAlertPopup.
    /// </summary>
    private void InitAlertPopup()
    {
        var trnfPopup = transform.Find("PopupAlert/PopupBackground");

        trnfPopup.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A27_NAME_015"];
        trnfPopup.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_061"];
        trnfPopup.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_062"];

        // Sound
        InsertSoundEvent(trnfPopup.Find("ButtonClose"), 1);
        InsertSoundEvent(trnfPopup.Find("ButtonCancel"), 1);
        InsertSoundEvent(trnfPopup.Find("ButtonApply"), 1);
    }
    /// <summary>
    /// Shows a confirm dialog with sDisplayText. Listeners are cleared before adding, so each open
    /// replaces the previous callBack instead of stacking it. Close and Cancel only hide the popup.
    /// Apply runs callBack alone and leaves hiding to it, as SendGuildMandate and the disband and
    /// exit Update methods do through CloseAlertPopup.
    /// </summary>
    public void OpenAlertPopup(string sDisplayText, UnityEngine.Events.UnityAction callBack)
    {
        if (!m_bCreateAlert)
        {
            CreateAlertPopup();
            InitAlertPopup();
            m_bCreateAlert = true;
        }
        var trnfPopup = transform.Find("PopupAlert/PopupBackground");

        trnfPopup.Find("Display/Text").GetComponent<Text>().text = sDisplayText;
        trnfPopup.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseAlertPopup();
        }
        );
        trnfPopup.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() =>
        {
            CloseAlertPopup();
        }
        );
        trnfPopup.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(callBack);

        // Activating the parent shows the whole popup object; CloseAlertPopup hides it again and
        // keeps it for reuse.
        trnfPopup.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// The null check lets Update methods call this even when no alert has been created yet.
    /// </summary>
    public void CloseAlertPopup()
    {
        var trnfPopup = transform.Find("PopupAlert/PopupBackground");

        if (trnfPopup != null) trnfPopup.parent.gameObject.SetActive(false);
    }
    #endregion

    #region Notice
    /// <summary>
    /// Built the same way as the alert, but it is not moved to the last sibling, so its draw order
    /// follows its creation order among this transform's children.
    /// </summary>
    private void CreateNoticePopup()
    {
        if (m_bCreateNotice)
        {
            return;
        }
        Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_guild", "PopupNotice")).transform;
        trnf.name = "PopupNotice";
        trnf.SetParent(transform);
        trnf.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        trnf.GetComponent<RectTransform>().localScale = Vector3.one;
        trnf.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        trnf.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }
    private void InitNoticePopup()
    {
        var trnfPopup = transform.Find("PopupNotice/PopupBackground");

        trnfPopup.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A27_NAME_007"];
        trnfPopup.Find("ButtonConfirm/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_043"];
    }
    /// <summary>
    /// Shows a one-button message, and both Close and Confirm only hide it. The confirm label set
    /// here replaces the one InitNoticePopup wrote, and the title is hidden on every open.
    /// </summary>
    public void OpenNoticePopup(string sDisplayText)
    {
        if (!m_bCreateNotice)
        {
            CreateNoticePopup();
            InitNoticePopup();
            m_bCreateNotice = true;
        }
        var trnfPopup = transform.Find("PopupNotice/PopupBackground");

        trnfPopup.Find("ButtonConfirm/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_049"];
        trnfPopup.Find("Display/Text").GetComponent<Text>().text = sDisplayText;
        trnfPopup.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseNoticePopup);
        trnfPopup.Find("ButtonConfirm").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonConfirm").GetComponent<Button>().onClick.AddListener(CloseNoticePopup);

        // Sound
        InsertSoundEvent(trnfPopup.Find("ButtonClose"), 1);
        // InsertSoundEvent clears the existing triggers first, so calling it on every open keeps a
        // single click sound per button.
        InsertSoundEvent(trnfPopup.Find("ButtonConfirm"), 1);

        trnfPopup.Find("ImageTitle").gameObject.SetActive(false);

        trnfPopup.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// This has no null check, unlike CloseAlertPopup, so the notice must have been opened at least
    /// once.
    /// </summary>
    private void CloseNoticePopup()
    {
        var trnfPopup = transform.Find("PopupNotice/PopupBackground");

        trnfPopup.parent.gameObject.SetActive(false);
    }
    #endregion

    #region Search
    private void CreateSearchPopup()
    {
        if (m_bCreateSearch)
        {
            return;
        }
        Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_guild", "PopupSearch")).transform;
        trnf.name = "PopupSearch";
        trnf.SetParent(transform);
        trnf.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        trnf.GetComponent<RectTransform>().localScale = Vector3.one;
        trnf.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        trnf.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }
    /// <summary>
    /// Caches the input field for the Apply lambda and for CloseSearchPopup. Close is wired once
    /// here because its action never changes, while Apply is rewired on each open.
    /// </summary>
    private void InitSearchPopup()
    {
        var trnfPopup = transform.Find("PopupSearch/PopupBackground");

        m_searchInputField = trnfPopup.Find("Display/Text/InputField").GetComponent<InputField>();
        trnfPopup.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_048"];
        trnfPopup.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseSearchPopup);
    }
    /// <summary>
    /// Shows a text prompt with the given title and text. On Apply the typed text goes to
    /// applyAction and the popup hides. The field is emptied on every open so an earlier entry does
    /// not carry over.
    /// </summary>
    public void OpenSearchPopup(string sTitleName, string sDisplayText, string placeholderText, UnityEngine.Events.UnityAction<string> applyAction)
    {
        if (!m_bCreateSearch)
        {
            CreateSearchPopup();
            InitSearchPopup();
            m_bCreateSearch = true;
        }
        var trnfPopup = transform.Find("PopupSearch/PopupBackground");

        trnfPopup.Find("ImageTitle/Text").GetComponent<Text>().text = sTitleName;
        trnfPopup.Find("Display/Text").GetComponent<Text>().text = sDisplayText;
        trnfPopup.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
        {
            // applyAction runs before the close because CloseSearchPopup empties the field the
            // text is read from.
            applyAction(m_searchInputField.text);
            CloseSearchPopup();
        }
        );
        m_searchInputField.text = string.Empty;

        trnfPopup.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// Emptying the field here as well as on open means a cancelled entry is discarded too.
    /// </summary>
    private void CloseSearchPopup()
    {
        var trnfPopup = transform.Find("PopupSearch/PopupBackground");

        m_searchInputField.text = string.Empty;
        trnfPopup.parent.gameObject.SetActive(false);
    }
    #endregion

    #region Calculator
    private void CreateCalculatorPopup()
    {
        if (m_bCreateCalculator)
        {
            return;
        }
        Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_guild", "PopupCalculator")).transform;
        trnf.name = "PopupCalculator";
        trnf.SetParent(transform);
        trnf.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        trnf.GetComponent<RectTransform>().localScale = Vector3.one;
        trnf.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        trnf.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }
    /// <summary>
    /// Labels the ten digit keys and OK from the dictionary; no label is set for the Del key here.
    /// </summary>
    private void InitCalculatorPopup()
    {
        var trnfPopup = transform.Find("PopupCalculator/PopupBackground/NumberList");

        trnfPopup.Find("Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_046"];
        trnfPopup.Find("Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_047"];
        trnfPopup.Find("Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_048"];
        trnfPopup.Find("Button4/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_049"];
        trnfPopup.Find("Button5/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_050"];
        trnfPopup.Find("Button6/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_051"];
        trnfPopup.Find("Button7/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_052"];
        trnfPopup.Find("Button8/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_053"];
        trnfPopup.Find("Button9/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_054"];
        trnfPopup.Find("Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_055"];
        trnfPopup.Find("ButtonOk/Text").GetComponent<Text>().text = Config.instance.Dic["A24_BTN_056"];
    }
    /// <summary>
    /// Opens a number pad that starts at 0. OK parses the shown digits and passes them to the house
    /// page through SetDonationCount at index nSetValueIndex. The house page must be the open page,
    /// because AdaptCalculatorNumber calls its controller directly.
    /// </summary>
    public void OpenCalculatorPopup(int nSetValueIndex)
    {
        if (!m_bCreateCalculator)
        {
            CreateCalculatorPopup();
            InitCalculatorPopup();
            m_bCreateCalculator = true;
        }
        var textNumber = transform.Find("PopupCalculator/PopupBackground/ImageQuantity/Text").GetComponent<Text>();
        var trnf = transform.Find("PopupCalculator/PopupBackground");
        var trnfPopup = trnf.Find("NumberList");

        trnf.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A24_TXT_037"];

        m_nCalculatorValue = 0;
        textNumber.text = m_nCalculatorValue.ToString();
        for (int i = 0; i < 10; i++)
        {
            // A for-loop variable is shared across iterations, so it is copied; without the copy,
            // every key's lambda would see the final value, 10.
            var tmpIndex = i;
            trnfPopup.Find("Button" + tmpIndex).GetComponent<Button>().onClick.RemoveAllListeners();
            trnfPopup.Find("Button" + tmpIndex).GetComponent<Button>().onClick.AddListener(() => InputNumber(textNumber, tmpIndex));

            // Sound
            InsertSoundEvent(trnfPopup.Find("Button" + tmpIndex), 1);
        }
        trnfPopup.Find("ButtonDel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonDel").GetComponent<Button>().onClick.AddListener(() => InputDelete(textNumber));
        trnfPopup.Find("ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(() => InputOK(textNumber));
        // The three OK listeners are added in this order: parse, hand the value to the house page,
        // then close. AdaptCalculatorNumber reads m_nCalculatorValue, which InputOK has just set.
        trnfPopup.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(() => AdaptCalculatorNumber(nSetValueIndex));
        trnfPopup.Find("ButtonOk").GetComponent<Button>().onClick.AddListener(() => CloseCalculatorPopup());

        var closeBtn = trnf.Find("ButtonClose").GetComponent<Button>();
        closeBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.AddListener(() => CloseCalculatorPopup());

        // Sound
        InsertSoundEvent(trnfPopup.Find("ButtonDel"), 1);
        InsertSoundEvent(trnfPopup.Find("ButtonOk"), 1);
        InsertSoundEvent(closeBtn.transform, 1);

        // Moved to the last sibling on every open so it draws above popups created after it.
        trnf.parent.SetAsLastSibling();
        trnf.parent.gameObject.SetActive(true);
    }
    private void CloseCalculatorPopup()
    {
        var trnf = transform.Find("PopupCalculator/PopupBackground");
        trnf.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Appends a digit to the display. A lone 0 is replaced, so 0 followed by 7 gives 7. Shorter
    /// text is extended, so 12 followed by 3 gives 123. At nine digits, another key resets the
    /// display to 0 instead of growing it. The text therefore stays a non-empty run of digits for
    /// int.Parse.
    /// </summary>
    private void InputNumber(Text textField, int nNumber)
    {
        if (textField.text == "0")
        {
            textField.text = nNumber.ToString();
        }
        else if (textField.text.Length < m_nLimit)
        {
            textField.text = textField.text + nNumber.ToString();
        }
        else
        {
            textField.text = "0";
        }
    }
    /// <summary>
    /// Drops the last digit, so 123 becomes 12. Removing the only digit leaves an empty string,
    /// which is turned back into 0 so the display never goes blank; a lone 0 stays 0.
    /// </summary>
    private void InputDelete(Text textField)
    {
        if (textField.text == "0")
        {
            textField.text = "0";
        }
        else
        {
            textField.text = textField.text.Remove(textField.text.Length - 1);
            if (textField.text.Length < 1)
            {
                textField.text = "0";
            }
        }
    }
    /// <summary>
    /// The display starts at 0 and changes only through InputNumber and InputDelete, so it holds at
    /// most nine digits and fits an int.
    /// </summary>
    private void InputOK(Text textField)
    {
        m_nCalculatorValue = int.Parse(textField.text);
    }
    /// <summary>
    /// Requires the house page (category 2) to be the open page.
    /// </summary>
    private void AdaptCalculatorNumber(int nSetValueIndex)
    {
        m_popGuildHouseManagementCtrl.SetDonationCount(nSetValueIndex, m_nCalculatorValue);
    }
    #endregion

    #region MemberManagement
    /// <summary>
    /// Unlike the other Create methods, this one also runs its init and sets its own flag.
    /// </summary>
    private void CreateMemberManagementPopup()
    {
        if (m_bCreateMemberManagement)
        {
            return;
        }
        Transform trnf = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_guild", "PopupMemberManagement")).transform;
        trnf.name = "PopupMemberManagement";
        trnf.SetParent(transform);
        trnf.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        trnf.GetComponent<RectTransform>().localScale = Vector3.one;
        trnf.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        trnf.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        InitMemberManagementPopup();
        m_bCreateMemberManagement = true;
    }
    private void InitMemberManagementPopup()
    {
        var trnfPopup = transform.Find("PopupMemberManagement/PopupBackground");

        trnfPopup.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A27_NAME_008"];
        trnfPopup.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_041"];
        trnfPopup.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_042"];

        var trnfPosition = trnfPopup.Find("Display/TextSelectClass/Position");
        trnfPopup.Find("Display/TextClass").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_083"];
        trnfPopup.Find("Display/TextSelectClass").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_084"];
        trnfPopup.Find("Display/TextAuthority").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_085"];
        trnfPopup.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseMemberManagementPopup);
        trnfPopup.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(CloseMemberManagementPopup);
    }
    /// <summary>
    /// Opens grade editing for one member. nGrade is the member's current grade and names the class
    /// line, while the selection starts at 3 every time. Apply is refused with a toast while the
    /// guild is disbanding. A selected grade of 1 asks for confirmation and then goes through
    /// SendGuildMandate; any other grade goes to SendGuildChangeMemberGrade. nGrade must match an
    /// entry in GuildMemberGradeList.
    /// </summary>
    public void OpenMemberManagementPopup(int nAccountHeroId, int nGrade)
    {
        Debug.Log(nGrade);
        // When the popup is new, CreateMemberManagementPopup has already run the init and set the
        // flag; running them again here sets the same labels and listeners.
        if (!m_bCreateMemberManagement)
        {
            CreateMemberManagementPopup();
            InitMemberManagementPopup();
            m_bCreateMemberManagement = true;
        }
        var trnfPopup = transform.Find("PopupMemberManagement/PopupBackground");

        trnfPopup.Find("Display/TextClass/TextValue").GetComponent<Text>().text = Config.instance.GuildMemberGradeList.Find(gm => gm.MemberGrade == nGrade).Name;
        trnfPopup.Find("Display/ButtonPosition").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("Display/ButtonPosition").GetComponent<Button>().onClick.AddListener(() => OpenPositionMenu());
        
        trnfPopup.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopup.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() => 
        {
            if (Config.instance.SelectedPlayCharacter.Guild.IsDisbanding == true)
            {
                DisplayToasting(Config.instance.Dic["A27_TXT_239"]);
                return;
            }
            if (m_nSelectedGrade == 1)
            {
                // The id is stored because the alert callback SendGuildMandate takes no arguments.
                m_nSelectedAccountHeroId = nAccountHeroId;
                OpenAlertPopup(Config.instance.Dic["A27_TXT_101"], SendGuildMandate);
            }
            else
            {
                SendGuildChangeMemberGrade(nAccountHeroId, m_nSelectedGrade);
            }
        });
        
        // Starts the selector at grade 3 and draws its button and authority text before showing.
        m_nSelectedGrade = 3;
        SetPositionButton(m_nSelectedGrade);
        SetAuthority(m_nSelectedGrade);

        trnfPopup.parent.gameObject.SetActive(true);
    }
    private void CloseMemberManagementPopup()
    {
        var trnfPopup = transform.Find("PopupMemberManagement/PopupBackground");

        trnfPopup.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows nGrade on the selector button. It then fills the first three children of the Position
    /// list with grades counted from nGrade and wrapped into 1 to 3: nGrade 2 gives 2, 3, 1, and
    /// nGrade 3 gives 3, 1, 2. Clicking an entry redraws this list from that grade, updates the
    /// authority text, closes the menu and records the grade in m_nSelectedGrade.
    /// </summary>
    private void SetPositionButton(int nGrade)
    {
        var trnfList = transform.Find("PopupMemberManagement/PopupBackground/Display/Position");
        var trnfButton = transform.Find("PopupMemberManagement/PopupBackground/Display/ButtonPosition");
        int nChildIndex = 0;

        // Set Current Button 
        trnfButton.Find("Text").GetComponent<Text>().text = Config.instance.GuildMemberGradeList.Find(gm => gm.MemberGrade == nGrade).Name;

        // Set Member's Button
        for (int i = nGrade; i < nGrade + 3; i++)
        {
            // Each iteration gets a fresh local, so every button's lambdas keep their own grade.
            // Values above 3 wrap: 4 becomes 1 and 5 becomes 2.
            int nButtonIndex = i;
            if (nButtonIndex > 3)
            {
                nButtonIndex = nButtonIndex - 3;
            }

            trnfList.GetChild(nChildIndex).Find("Text").GetComponent<Text>().text = Config.instance.GuildMemberGradeList.Find(gm => gm.MemberGrade == nButtonIndex).Name;     
    
            trnfList.GetChild(nChildIndex).GetComponent<Button>().onClick.RemoveAllListeners();
            trnfList.GetChild(nChildIndex).GetComponent<Button>().onClick.AddListener(() => SetPositionButton(nButtonIndex));
            trnfList.GetChild(nChildIndex).GetComponent<Button>().onClick.AddListener(() => SetAuthority(nButtonIndex));
            trnfList.GetChild(nChildIndex).GetComponent<Button>().onClick.AddListener(() => ClosePositionMenu());
            trnfList.GetChild(nChildIndex).GetComponent<Button>().onClick.AddListener(() => m_nSelectedGrade = nButtonIndex);
            nChildIndex++;
        }
    }
    private void OpenPositionMenu()
    {
        var trnfList = transform.Find("PopupMemberManagement/PopupBackground/Display/Position");

        trnfList.gameObject.SetActive(true);
    }
    private void ClosePositionMenu()
    {
        var trnfList = transform.Find("PopupMemberManagement/PopupBackground/Display/Position");

        trnfList.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the grade's authority text and caps its width at 300 when it would lay out wider.
    /// </summary>
    private void SetAuthority(int nGrade)
    {
        var trnfAuthority = transform.Find("PopupMemberManagement/PopupBackground/Display/TextAuthority/TextValue");
        trnfAuthority.GetComponent<Text>().text = Config.instance.GuildMemberGradeList.Find(gm => gm.MemberGrade == nGrade).Authority;

        LimitTextSize(trnfAuthority, 300);
    }
    #endregion

    #region Tool
    // Sound Event Insert Methods
    public void InsertSoundEvent(Transform trnf, int nType)
    {
        // Replaces all EventTrigger entries on trnf with a single pointer-click entry. Type 1
        // plays the button sound BTN and type 2 the toggle sound CHK; any other type leaves the
        // entry with no listener. trnf must already carry an EventTrigger component.
        EventTrigger.Entry pointerClick = new EventTrigger.Entry();

        pointerClick.callback.RemoveAllListeners();
        pointerClick.eventID = EventTriggerType.PointerClick;
        switch (nType)
        {
            case 1:
                pointerClick.callback.AddListener(PlayButtonSound);
                break;
            case 2:
                pointerClick.callback.AddListener(PlayToggleSound);
                break;
        }
        trnf.GetComponent<EventTrigger>().triggers.Clear();
        trnf.GetComponent<EventTrigger>().triggers.Add(pointerClick);
    }

    /// <summary>
    /// Both sound handlers raise PlaySoundEvent with a fixed tag, so it needs a subscriber by the
    /// time a click happens.
    /// </summary>
    private void PlayButtonSound(BaseEventData data)
    {
        PlaySoundEvent("BTN");
    }

    private void PlayToggleSound(BaseEventData data)
    {
        PlaySoundEvent("CHK");
    }

    /// <summary>
    /// Adds a LayoutElement that holds the preferred width at nLimitSize when the text would lay
    /// out wider, for example 420 against 300; text already within the limit gets no element.
    /// </summary>
    private void LimitTextSize(Transform trnfText, int nLimitSize)
    {
        if (trnfText.GetComponent<Text>().preferredWidth > nLimitSize)
        {
            trnfText.gameObject.AddComponent<LayoutElement>();
            trnfText.GetComponent<LayoutElement>().preferredWidth = nLimitSize;
        }
    }

    public void PlaySound(string sTag)
    {
        PlaySoundEvent(sTag);
    }

    /// <summary>
    /// Centered toast with type 0; NonGuildToast below sends the guildless message with type 1, as
    /// OpenGuild does.
    /// </summary>
    public void DisplayToasting(string sMessage)
    {
        ToastingEvent(sMessage, 0, ToastPosition.Center);
    }
    public void NonGuildToast()
    {
        ToastingEvent(Config.instance.Dic["A27_TXT_014"], 1, ToastPosition.Center);
    }
    #endregion
    /// <summary>
    /// Get Prefab from AssetBundle
    /// </summary>
    /// <param name="sAssetName">asset name on Asset Bundle</param>
    /// <returns>Prefab</returns>
    public GameObject GetGuildObject(string sAssetName)
    {
        return Config.instance.LoadBundleAsset<GameObject>("gui_guild", sAssetName);
    }
    /// <summary>
    /// These two forward requests from page controllers by raising the matching event unchanged.
    /// </summary>
    public void InquiryCharacter(int nAccountHeroId)
    {
        InquiryCharacterEvent(nAccountHeroId);
    }
    public void WhisperCharacter(string sHeroName)
    {
        GoWhisperEvent(sHeroName);
    }

    #region MenuView
    /// <summary>
    /// Returns the name of the UI object the EventSystem currently has selected; one must be
    /// selected, because its name is read directly.
    /// </summary>
    public string SearchObjectName()
    {
        return EventSystem.current.currentSelectedGameObject.name;
    }
    /// <summary>
    /// Adds the content's y offset to the target's y plus half its height, takes the absolute
    /// value, and adds the menu height. The result is true when that sum is smaller than the height
    /// of the content's parent view.
    /// </summary>
    public bool CheckOverMenu(Transform trnfContent, Transform trnfMenu, Transform trnfTarget)
    {
        var rtrnfContent = trnfContent.GetComponent<RectTransform>();
        var rtrnfMenu = trnfMenu.GetComponent<RectTransform>();
        var rtrnfTarget = trnfTarget.GetComponent<RectTransform>();
        var rtrnfView = rtrnfContent.parent.GetComponent<RectTransform>();

        // For example, content y 100, target y -300 and target height 60 give -300 + 30 = -270,
        // then 100 - 270 = -170, so 170. With a menu height of 200 the sum is 370, which gives
        // true for a view of 500 and false for one of 350.
        return (Mathf.Abs(rtrnfContent.anchoredPosition3D.y + (rtrnfTarget.anchoredPosition3D.y + rtrnfTarget.rect.height / 2)) + rtrnfMenu.rect.height < rtrnfView.rect.height) ? true : false;
    }
    /// <summary>
    /// In the up case, anchors and pivot of (0.5, 1) put the menu at its parent's top center,
    /// shifted by MenuUpPosition, and the tail sits at the menu's top-left corner. The down case
    /// uses (0.5, 0), the bottom center, with the tail at the bottom-left. Each case offsets in the
    /// opposite y direction.
    /// </summary>
    public void SetMenuPosition(Transform trnfMenu, bool isUp)
    {
        var rtrnf = trnfMenu.GetComponent<RectTransform>();
        var rtrnfTail = trnfMenu.Find("ImageTail").GetComponent<RectTransform>();

        if (isUp)
        {
            rtrnf.anchorMin = Vector2.right * 0.5f + Vector2.up;
            rtrnf.anchorMax = Vector2.right * 0.5f + Vector2.up;
            rtrnf.pivot = Vector2.right * 0.5f + Vector2.up;
            rtrnf.anchoredPosition3D = MenuUpPosition;

            rtrnfTail.anchorMin = Vector2.up;
            rtrnfTail.anchorMax = Vector2.up;
            rtrnfTail.pivot = Vector2.one * 0.5f;
            rtrnfTail.anchoredPosition3D = TailUpPosition;
        }
        else
        {
            rtrnf.anchorMin = Vector2.right * 0.5f;
            rtrnf.anchorMax = Vector2.right * 0.5f;
            rtrnf.pivot = Vector2.right * 0.5f;
            rtrnf.anchoredPosition3D = MenuDownPosition;

            rtrnfTail.anchorMin = Vector2.zero;
            rtrnfTail.anchorMax = Vector2.zero;
            rtrnfTail.pivot = Vector2.one * 0.5f;
            rtrnfTail.anchoredPosition3D = TailDownPosition;
        }
    }
    #endregion

    #region Request
    /// <summary>
    /// Checks run in this order and stop at the first failure with its own toast: empty, spaces,
    /// length, gold, level, then the name pattern. The event is raised only when every check
    /// passes.
    /// </summary>
    public void SendGuildCreate(string sName, bool bAutoAcceptApplication)
    {
        // Check Name
        if (string.IsNullOrEmpty(sName))
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_009"]);
            return;
        }
        // Rejects both the ASCII space and the full-width ideographic space U+3000.
        if (sName.Contains(" ") || sName.Contains("　"))
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_227"]);
            return;
        }
        // ASCII.GetByteCount gives one byte per character for ordinary text, so the first test
        // requires at least two characters. UTF-16 uses two bytes per code unit, so the second
        // allows at most eight. For example, "a" fails, "ab" passes, and a nine-letter name counts
        // 18 bytes and fails.
        if (System.Text.Encoding.ASCII.GetByteCount(sName) < 2 || System.Text.Encoding.Unicode.GetByteCount(sName) > 16)
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_013"]);
            return;
        }
        // Gold is checked against the config minimum before level; the level toast formats the
        // required level into its text.
        if (Config.instance.SelectedPlayCharacter.OwnGold < Config.instance.GameConfig.GuildMakeRequiredOwnGold)
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_209"]);
            return;
        }
        if (Config.instance.SelectedPlayCharacter.TotalLevel < Config.instance.GameConfig.GuildMakeRequiredHeroLevel)
        {
            DisplayToasting(string.Format(Config.instance.Dic["A27_TXT_008"], Config.instance.GameConfig.GuildMakeRequiredHeroLevel));
            return;
        }
        // REGEX 길드명 체크
        Regex regex = new Regex(Config.instance.GameConfig.NameRegex);
        // The pattern comes from the game config and a new Regex is built on every call; a name
        // that does not match is refused.
        if (regex.IsMatch(sName) == false)
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_234"]);
            return;
        }

        GuildCreateEvent(sName, bAutoAcceptApplication);
    }
    /// <summary>
    /// Each Update method in this region hands a result to the page controller it names and
    /// requires that page to be open. Only the methods that test m_bHasGuild choose between the two
    /// management pages.
    /// </summary>
    public void UpdateGuildCreate(string sGuildId)
    {
        m_popNonGuildManagementCtrl.UpdateGuildCreate(sGuildId);
    }

    public void SendGuildMessageRegister(string sMessage)
    {
        GuildMessageRegisterEvent(sMessage);
    }
    public void UpdateGuildMessageRegister()
    {
        m_popGuildManagementCtrl.UpdateGuildMessageRegister();
    }

    public void SendGuildDisbandCancellation()
    {
        GuildDisbandCancellationEvent();
    }
    /// <summary>
    /// Disband, its cancellation and exit also hide the alert, because the alert's Apply button
    /// does not hide itself.
    /// </summary>
    public void UpdateGuildDisbandCancellation()
    {
        m_popGuildManagementCtrl.UpdateGuildDisbandCancellation();
        CloseAlertPopup();
    }

    public void SendGuildDisband()
    {
        GuildDisbandEvent();
    }
    public void UpdateGuildDisband()
    {
        m_popGuildManagementCtrl.UpdateGuildDisband();
        CloseAlertPopup();
    }

    public void SendGuildExit()
    {
        GuildExitEvent();
    }
    public void UpdateGuildExit()
    {
        m_popGuildManagementCtrl.UpdateGuildExit();
        CloseAlertPopup();
    }

    public void SendGuildBanish(int nAccountHeroId)
    {
        GuildBanishEvent(nAccountHeroId);
    }
    public void UpdateGuildBanish()
    {
        m_popGuildManagementCtrl.UpdateGuildBanish();
    }

    public void SendGuildInfo()
    {
        GuildInfoEvent();
    }
    public void UpdateGuildInfo()
    {
        m_popGuildManagementCtrl.UpdateGuildInfo();
    }

    public void SendGuildInfoOther(string sGuildId)
    {
        GuildInfoOtherEvent(sGuildId);
    }
    /// <summary>
    /// Routes by current membership, which matches the page OpenGuild chose for category 1 as long
    /// as membership has not changed since.
    /// </summary>
    public void UpdateGuildInfoOther(Guild guild)
    {
        if (m_bHasGuild)
        {
            m_popGuildManagementCtrl.UpdateGuildInfoOther(guild);
        }
        else
        {
            m_popNonGuildManagementCtrl.UpdateGuildInfoOther(guild);
        }
    }

    public void SendGuildSearchByName(string sGuildName)
    {
        GuildSearchByNameEvent(sGuildName);
    }
    /// <summary>
    /// Search results are routed the same way as UpdateGuildInfoOther.
    /// </summary>
    public void UpdateGuildSearchByName(GuildCard guildCard)
    {
        if (m_bHasGuild)
        {
            m_popGuildManagementCtrl.UpdateGuildSearchByName(guildCard);
        }
        else
        {
            m_popNonGuildManagementCtrl.UpdateGuildSearchByName(guildCard);
        }
    }

    public void SendGuildRequestGuildList(bool bOnlyAutoJoinGuild)
    {
        GuildRequestGuildListEvent(bOnlyAutoJoinGuild);
    }
    public void UpdateGuildRequestGuildList(PDGuild[] guilds)
    {
        if(m_bHasGuild)
        {
            m_popGuildManagementCtrl.UpdateGuildRequestGuildList(guilds);
        }
        else
        {
            m_popNonGuildManagementCtrl.UpdateGuildRequestGuildList(guilds);
        }
    }

    public void SendGuildRequestGuildMemberList()
    {
        GuildRequestGuildMemberListEvent();
    }
    public void UpdateGuildRequestGuildMemberList()
    {
        m_popGuildManagementCtrl.UpdateGuildRequestGuildMemberList();
    }

    public void SendGuildRequestApplyUserList()
    {
        GuildRequestApplyUserListEvent();
    }
    public void UpdateGuildRequestApplyUserList(PDGuildApplyUser[] pdAppUsers)
    {
        m_popGuildManagementCtrl.UpdateGuildRequestApplyUserList(pdAppUsers);
    }

    public void SendGuildRequestGuildInviteList()
    {
        GuildRequestGuildInviteListEvent();
    }
    public void UpdateGuildRequestGuildInviteList(PDGuild[] guilds)
    {
        m_popNonGuildManagementCtrl.UpdateGuildRequestGuildInviteList(guilds);
    }

    /// <summary>
    /// Refused locally when the character already has a guild.
    /// </summary>
    public void SendGuildApply(string sGuildId)
    {
        if (m_bHasGuild)
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_053"]);
            return;
        }
        GuildApplyEvent(sGuildId);
    }
    public void UpdateGuildApply(bool bIsMember)
    {
        m_popNonGuildManagementCtrl.UpdateGuildApply(bIsMember);
    }

    public void SendGuildApplyAccept(int nAccountHeroId)
    {
        GuildApplyAcceptEvent(nAccountHeroId);
    }
    public void UpdateGuildApplyAccept()
    {
        m_popGuildManagementCtrl.UpdateGuildApplyAccept();
    }

    public void SendGuildApplyRefuse(int nAccountHeroId)
    {
        GuildApplyRefuseEvent(nAccountHeroId);
    }
    public void UpdateGuildApplyRefuse()
    {
        m_popGuildManagementCtrl.UpdateGuildApplyRefuse();
    }

    public void SendGuildApplyRefuseAll()
    {
        GuildApplyRefuseAllEvent();
    }
    public void UpdateGuildApplyRefuseAll()
    {
        m_popGuildManagementCtrl.UpdateGuildApplyRefuseAll();
    }

    public void SendGuildInvite(int nAccountHeroId)
    {
        GuildInviteEvent(nAccountHeroId);
    }
    public void UpdateGuildInvite()
    {
        m_popGuildManagementCtrl.UpdateGuildInvite();
    }

    /// <summary>
    /// Blocks an empty name and the character's own name before raising the invite.
    /// </summary>
    public void SendGuildInviteByName(string sHeroName)
    {
        if (sHeroName == string.Empty)
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_097"]);
            return;
        }
        if (sHeroName == Config.instance.SelectedPlayCharacter.Name)
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_204"]);
            return;
        }
        GuildInviteByNameEvent(sHeroName);
    }
    public void UpdateGuildInviteByName()
    {
        m_popGuildManagementCtrl.UpdateGuildInviteByName();
    }

    public void SendGuildInviteAccept(string sGuildId)
    {
        GuildInviteAcceptEvent(sGuildId);
    }
    public void UpdateGuildInviteAccept()
    {
        m_popNonGuildManagementCtrl.UpdateGuildInviteAccept();
    }

    public void SendGuildInviteRefuse(string sGuildId)
    {
        GuildInviteRefuseEvent(sGuildId);
    }
    public void UpdateGuildInviteRefuse()
    {
        m_popNonGuildManagementCtrl.UpdateGuildInviteRefuse();
    }

    public void SendGuildInviteRefuseAll()
    {
        GuildInviteRefuseAllEvent();
    }
    public void UpdateGuildInviteRefuseAll()
    {
        m_popNonGuildManagementCtrl.UpdateGuildInviteRefuseAll();
    }

    public void SendGuildActiveJournal()
    {
        GuildActiveJournalEvent();
    }
    public void UpdateGuildActiveJournal(PDGuildActiveLog[] activeLogs)
    {
        m_popGuildManagementCtrl.UpdateGuildActiveJournal(activeLogs);
    }

    public void SendGuildChangeAutoJoin()
    {
        GuildChangeAutoJoinEvent();
    }
    public void UpdateGuildChangeAutoJoin()
    {
        m_popGuildManagementCtrl.UpdateGuildChangeAutoJoin();
    }

    public void SendGuildChangeAutoJoinRefused()
    {
        GuildChangeAutoJoinRefusedEvent();
    }
    public void UpdateGuildChangeAutoJoinRefused()
    {
        m_popNonGuildManagementCtrl.UpdateGuildChangeAutoJoinRefused();
    }

    /// <summary>
    /// Looks up the member's current grade in the cached member list and refuses an unchanged grade
    /// with a toast. Otherwise the popup closes before the request is raised. nAccountHeroId must
    /// be present in GuildMemberList.
    /// </summary>
    public void SendGuildChangeMemberGrade(int nAccountHeroId, int nGrade)
    {
        if (Config.instance.SelectedPlayCharacter.Guild.GuildMemberList.Find(gm => gm.AccountHeroId == nAccountHeroId).Grade == nGrade)
        {
            DisplayToasting(Config.instance.Dic["A27_TXT_214"]);
            return;
        }
        CloseMemberManagementPopup();
        GuildChangeMemberGradeEvent(nAccountHeroId, nGrade);
    }
    /// <summary>
    /// Passes the grade last selected in the popup, not a value taken from the response.
    /// </summary>
    public void UpdateGuildChangeMemberGrade()
    {
        m_popGuildManagementCtrl.UpdateGuildChangeMemberGrade(m_nSelectedGrade);
    }

    /// <summary>
    /// Alert callback for handing over grade 1: it closes both popups and sends the id stored by
    /// the member popup's Apply.
    /// </summary>
    public void SendGuildMandate()
    {
        CloseMemberManagementPopup();
        CloseAlertPopup();
        GuildMandateEvent(m_nSelectedAccountHeroId);
    }
    public void UpdateGuildMandate()
    {
        m_popGuildManagementCtrl.UpdateGuildMandate();
    }

    public void SendGuildDonationInfo()
    {
        GuildDonationInfoEvent();
    }
    public void UpdateGuildDonationInfo()
    {
        m_popGuildHouseManagementCtrl.UpdateGuildDonationInfo();
    }

    public void SendGuildDonationWaterOfLife(int nCount)
    {
        GuildDonationWaterOfLifeEvent(nCount);
    }
    public void UpdateGuildDonationWaterOfLife()
    {
        m_popGuildHouseManagementCtrl.UpdateGuildDonationWaterOfLife();
    }

    public void SendGuildDonationUnOwnGold(int nCount)
    {
        GuildDonationUnOwnGoldEvent(nCount);
    }
    public void UpdateGuildDonationUnOwnGold()
    {
        m_popGuildHouseManagementCtrl.UpdateGuildDonationUnOwnGold();
    }

    public void SendGuildOwnBuffInfo()
    {
        GuildOwnBuffInfoEvent();
    }
    public void UpdateGuildOwnBuffInfo()
    {
        m_popGuildHouseManagementCtrl.UpdateGuildOwnBuffInfo();
    }

    public void SendGuildOwnBuffReceive(int nBuffId, int nLevel)
    {
        GuildOwnBuffReceiveEvent(nBuffId, nLevel);
    }
    public void UpdateGuildOwnBuffReceive()
    {
        m_popGuildHouseManagementCtrl.UpdateGuildOwnBuffReceive();
    }

    public void SendGuildOwnBuffLevelUp(int nBuffId)
    {
        GuildOwnBuffLevelUpEvent(nBuffId);
    }
    public void UpdateGuildOwnBuffLevelUp(int nLevel)
    {
        m_popGuildHouseManagementCtrl.UpdateGuildOwnBuffLevelUp(nLevel);
    }

    public void SendGuildDungeonList()
    {
        GuildDungeonListEvent();
    }
    /// <summary>
    /// returnCode 1 drops the response. 101 shows the same notice GuildException uses and reopens
    /// the management page through SwitchGuild(10). Any other code forwards the body to the dungeon
    /// page.
    /// </summary>
    public void UpdateGuildDungeonList(GuildDungeonListResponseBody body, int returnCode)
    {
        switch (returnCode)
        {         
            case 1: // Fail
                return;
            case 101:
                OpenNoticePopup(Config.instance.Dic["A27_TXT_104"]);
                SwitchGuild(10);
                return;
            default:
                m_popGuildDungeonCtrl.UpdateGuildDungeonList(body);
                break;
        }
    }

    /// <summary>
    /// Only the dungeon equal to currentDungeonId is requested. With a current id of 3, id 2 gets
    /// the A27_TXT_196 toast and id 4 gets A27_TXT_197. Id 3 is sent unless the character is
    /// already in a guild dungeon. A current id of 0 refuses every id.
    /// </summary>
    public void SendGuildDungeonInfo(int currentDungeonId, int dungeonId)
    {
        if (currentDungeonId == 0 || dungeonId < currentDungeonId)
        {
            ToastingEvent(Config.instance.Dic["A27_TXT_196"], 1, ToastPosition.Center);
            return;
        }
        else if (dungeonId > currentDungeonId)
        {
            ToastingEvent(Config.instance.Dic["A27_TXT_197"], 1, ToastPosition.Center);
            return;
        }
        else if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.GuildDungeon)
        {
            ToastingEvent(Config.instance.Dic["A27_TXT_223"], 0, ToastPosition.Center);
            return;
        }        
        GuildDungeonInfoEvent(dungeonId);
    }
    private IEnumerator GuildDungeonEnter(int dungeonId)
    {
        _isEnter = true;
        // _isEnter is set before the request is raised, so a response delivered during the raise
        // is still recorded.
        GuildDungeonInfoEvent(dungeonId);

        // Polls once per frame until UpdateGuildDungeonInfo records a code.
        while(_returnCode == -1)
        {
            yield return null;
        }

        // Only code 0 continues to entering; any other recorded code ends the coroutine without
        // entering.
        if(_returnCode == 0)
        {
            GuildDungeonEnterEvent(dungeonId);
        }
    }
    /// <summary>
    /// Resets the flag and the code, then stops every coroutine on this component; the only one
    /// started in this class is GuildDungeonEnter. A second call therefore replaces the pending
    /// wait instead of running two.
    /// </summary>
    public void SendGuildDungeonEnter(int dungeonId)
    {
        _isEnter = false;
        _returnCode = -1;

        StopAllCoroutines();
        StartCoroutine(GuildDungeonEnter(dungeonId));
    }
    /// <summary>
    /// Records the code for a waiting GuildDungeonEnter before handling it, so the coroutine also
    /// sees 1, 101 and 102 and does not enter on them. Code 102 shows a notice and requests the
    /// dungeon list again. Codes 1 and 101 act as in UpdateGuildDungeonList, and other codes
    /// refresh the dungeon page.
    /// </summary>
    public void UpdateGuildDungeonInfo(GuildDungeonInfoResponseBody body, int returnCode)
    {
        if(_isEnter)
        {
            _returnCode = returnCode;
        }

        switch (returnCode)
        {
            case 1: // Fail
                return;
            case 101:
                OpenNoticePopup(Config.instance.Dic["A27_TXT_104"]);
                SwitchGuild(10);
                return;
            case 102:
                OpenNoticePopup(Config.instance.Dic["A27_TXT_191"]);
                SendGuildDungeonList();
                return;
            default:
                m_popGuildDungeonCtrl.UpdateGuildDungeonInfo(body);
                break;
        }
    }

    public void SendGuildProductList()
    {
        GuildProductListEvent();
    }
    public void UpdateGuildProductList(PDAccountHeroGuildProductCount[] guildProductCounts)
    {
        m_popGuildShopCtrl.UpdateGuildProductList(guildProductCounts);
    }

    public void SendGuildProductBuy(int nProductId)
    {
        GuildProductBuyEvent(nProductId);
    }
    public void UpdateGuildProductBuy(int dailyBuyProductCount)
    {
        m_popGuildShopCtrl.UpdateGuildProductBuy(dailyBuyProductCount);
    }
    #endregion

    #region Response
    /// <summary>
    /// If the non-guild page is open, it updates itself. Otherwise the window switches to category
    /// 1, where OpenGuild now chooses the page by membership.
    /// </summary>
    public void UpdateGuildApplicationAcceptEvent()
    {
        if (m_popNonGuildManagementCtrl != null)
        {
            m_popNonGuildManagementCtrl.UpdateGuildApplicationAcceptEvent();
        }
        else
        {
            SwitchGuild(10);
        }
    }
    public void UpdateGuildApplicationReceivedEvent()
    {
        // Reaches the management page only when the character's account id equals the guild's
        // MasterId and that page is open; the character's Guild must be non-null.
        if (Config.instance.SelectedPlayCharacter.Guild.MasterId == Config.instance.SelectedPlayCharacter.CharacterAccountId) // 길드장일 때
        {
            if (m_popGuildManagementCtrl != null)
            {
                m_popGuildManagementCtrl.UpdateGuildApplicationReceivedEvent();
            }
        }

    }
    /// <summary>
    /// These push handlers check their page reference first and do nothing when that page is not
    /// the one open.
    /// </summary>
    public void UpdateGuildBanishedEvent()
    {
        if (m_popGuildManagementCtrl != null)
        {
            m_popGuildManagementCtrl.UpdateGuildBanishedEvent();
        }
    }
    public void UpdateGuildDisbandedEvent()
    {
        if (m_popGuildManagementCtrl != null)
        {
            m_popGuildManagementCtrl.UpdateGuildDisbandedEvent();
        }
    }
    public void UpdateGuildInvitedEvent()
    {
        if (m_popNonGuildManagementCtrl != null)
        {
            m_popNonGuildManagementCtrl.UpdateGuildInvitedEvent();
           }
    }
    public void UpdateGuildMemberGradeChanged(int nGrade)
    {
        if (m_popGuildManagementCtrl != null)
        {
            m_popGuildManagementCtrl.UpdateGuildMemberGradeChanged(nGrade);
        }
    }
    /// <summary>
    /// Shows the notice and removes the open page without opening another; DestroyGuild needs a
    /// page to exist.
    /// </summary>
    public void GuildException()
    {
        OpenNoticePopup(Config.instance.Dic["A27_TXT_104"]);
        DestroyGuild();
    }
    #endregion

}
