/*
 * Drives the guild popup for a character with no guild, with three tabs: founding a guild,
 * browsing or searching guilds to apply to, and answering invitations. Tab toggles call
 * OnChangeLeftToggleValue, which shows the tab's panel through ChangeDisplay and sends a list
 * request through the parent PopupGuildControl. Each panel is built from a prefab the first time
 * it is shown, and its Init method runs only then. The public Update methods take the server's
 * replies: they rebuild the card lists in coroutines, update the selected character's guild data,
 * or call SwitchGuild. EntryAction must run before any tab is used, because it looks up the parent
 * control that almost every method calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds one panel per tab in parallel arrays indexed 0 to 2: establish, guild list, invitations.
/// The guild list and invitation list each keep a data list, a selection and an update coroutine,
/// so the two halves of the class have the same shape.
/// </summary>
public class PopupNonGuildManagementControl : MonoBehaviour
{
    /// <summary>
    /// Set in EntryAction from the parent hierarchy, not in Awake, so button handlers and
    /// GetDisplayObject depend on EntryAction having run first.
    /// </summary>
    PopupGuildControl m_guildControl;

    /// <summary>
    /// Sets the size of both display arrays and the tab loops, so it must match the number of
    /// Toggle children under "Toggles".
    /// </summary>
    const int k_nDisplayCount = 3;
    
    /// <summary>
    /// Prefab per tab; ChangeDisplay fills a slot through GetDisplayObject if LoadResource has not
    /// already done so.
    /// </summary>
    GameObject[] m_objDisplay = new GameObject[k_nDisplayCount];
    /// <summary>
    /// Live instance per tab; a null slot means that tab's panel has not yet been instantiated and
    /// initialised.
    /// </summary>
    Transform []m_trnfDisplay = new Transform[k_nDisplayCount];

    /// <summary>
    /// Stays -1 until a tab is opened; ChangeDisplay uses it as an array index, so it must be 0 to
    /// 2 before that call.
    /// </summary>
    int m_nDisplayIndex = -1;

    void Awake()
    {
        // The coroutine runs its first step up to its first yield right away, and the rest over
        // later fixed updates while the Init calls below go on.
        StartCoroutine(LoadResource());
        InitTransform();
        InitString();
        InitToggle();
    }

    void InitTransform()
    {

    }

    void InitString()
    {
        // The four Button children share the "Toggles" parent with the tab toggles. Each of them
        // only shows the toast from NonGuildToast.
        Transform trnfTopTabBtns = transform.Find("Toggles");
        trnfTopTabBtns.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_005"];
        trnfTopTabBtns.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_006"];
        trnfTopTabBtns.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_007"];
        
        trnfTopTabBtns.Find("Button0/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_050"];
        // Clearing first keeps a single handler per button even if this setup runs more than once.
        trnfTopTabBtns.Find("Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfTopTabBtns.Find("Button0").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_guildControl.NonGuildToast();
        });
        
        trnfTopTabBtns.Find("Button1/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_051"];
        trnfTopTabBtns.Find("Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfTopTabBtns.Find("Button1").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_guildControl.NonGuildToast();
        });
        
        trnfTopTabBtns.Find("Button2/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_057"];
        trnfTopTabBtns.Find("Button2").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfTopTabBtns.Find("Button2").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_guildControl.NonGuildToast();
        });
        
        trnfTopTabBtns.Find("Button3/Label").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_055"];
        trnfTopTabBtns.Find("Button3").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfTopTabBtns.Find("Button3").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_guildControl.NonGuildToast();
        });
    }

    void InitToggle()
    {
        Transform trnfToggles = transform.Find("Toggles");
        for (int i = 0; i < k_nDisplayCount; i++)
        {
            // Copies the loop variable so that each closure keeps its own tab index and does not
            // share i.
            int nIndex = i;

            trnfToggles.Find("Toggle" + nIndex).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
            {
                // A toggle turned on opens its tab. A toggle turned off only gets its label
                // restyled.
                if (value)
                {
                    OnChangeLeftToggleValue(nIndex);
                }

                else
                {
                    OffChangeLeftToggleValue(nIndex);
                }
            });
        }
    }

    /// <summary>
    /// Loads one tab prefab per fixed update, spreading the loads over frames; ChangeDisplay loads
    /// any prefab still missing on demand.
    /// </summary>
    IEnumerator LoadResource()
    {
        for(int i = 0; i < k_nDisplayCount; ++i)
        {
            yield return new WaitForFixedUpdate();
            m_objDisplay[i] = GetDisplayObject(i);
        }   

        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// 입구함수 노길드
    /// </summary>
    /// <param name="nToggleIndex"></param>
    public void EntryAction(int nToggleIndex)
    {
        // Must come first: the handlers below and the panel Init methods call through
        // m_guildControl.
        m_guildControl = GetComponentInParent<PopupGuildControl>();

        // toggle 상태 최신화
        transform.Find("Toggles/Toggle" + nToggleIndex).GetComponent<Toggle>().isOn = true;

        // Restyles every tab label and opens only the requested tab, so the labels match the
        // toggles even if the toggles were changed while the popup was hidden.
        for (var i = 0; i < k_nDisplayCount; ++i)
        {
            if (i == nToggleIndex)
            {
                OnChangeLeftToggleValue(i);
            }

            else
            {
                OffChangeLeftToggleValue(i);
            }
        }
    }

    /// <summary>
    /// Opens a tab: restyles its label, shows its panel, hides any guild info view still showing
    /// over the list, then asks the server for that tab's data. Establishing needs no request.
    /// </summary>
    void OnChangeLeftToggleValue(int nDisplayIndex)
    {
        Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
        ChangeToggleLabel(toggle);

        // Must be set before ChangeDisplay, which reads this field to pick the panel.
        m_nDisplayIndex = nDisplayIndex;
        ChangeDisplay();

        if (m_trnfGuildInfoDisplay != null)
        {
            m_trnfGuildInfoDisplay.gameObject.SetActive(false);
        }

        switch (nDisplayIndex)
        {
            // 길드설립
            case 0:
            break;

            // 길드리스트
            case 1:
            // Here m_toggleAuto exists, because ChangeDisplay just ran InitGuildList for tab 1 if
            // the panel was new. The toggle's state is passed with the list request.
            m_guildControl.SendGuildRequestGuildList(m_toggleAuto.isOn);
            // Any open menu and selection marker from the last visit are cleared, because the list
            // is about to be replaced by the reply.
            CloseGuildMenu();
            m_trnfGuildListSelectImage.gameObject.SetActive(false);
            m_selectedGuildCard = null;
            break;

            // 길드초대
            case 2:
            m_guildControl.SendGuildRequestGuildInviteList();
            break;
        }
    }

    void OffChangeLeftToggleValue(int nDisplayIndex)
    {
        Toggle toggle = transform.Find("Toggles/Toggle" + nDisplayIndex).GetComponent<Toggle>();
        ChangeToggleLabel(toggle);
    }

    /// <summary>
    /// The selected tab gets a larger label (33 against 30) in a different color, with its outline
    /// turned on. Both the font size and the best-fit maximum are set so that auto-sizing text is
    /// limited in the same way.
    /// </summary>
    void ChangeToggleLabel(Toggle toggle)
    {
        Text text = toggle.transform.Find("Label").GetComponent<Text>();

        if (toggle.isOn)
        {
            text.fontSize = 33;
            text.resizeTextMaxSize = 33;
            text.color = new Color32((byte)109, (byte)60, (byte)30, (byte)255);
            text.GetComponent<Outline>().enabled = true;
        }

        else
        {
            text.fontSize = 30;
            text.resizeTextMaxSize = 30;
            text.color = new Color32((byte)219, (byte)167, (byte)113, (byte)255);
            text.GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// Hides every panel, then shows the current one. It instantiates the panel the first time
    /// only, so each panel keeps its state and its listeners across tab switches.
    /// </summary>
    void ChangeDisplay()
    {
        for (int i = 0; i < m_trnfDisplay.Length; i++)
        {
            if (m_trnfDisplay[i] != null)
            {
                m_trnfDisplay[i].gameObject.SetActive(false);
            }
        }
        
        // 아직 생성안 됨
        if (m_trnfDisplay[m_nDisplayIndex] == null)
        {
            if (m_objDisplay[m_nDisplayIndex] == null)
            {
                m_objDisplay[m_nDisplayIndex] = GetDisplayObject(m_nDisplayIndex);
            }

            // The panel is instantiated without a parent and reparented next. Position and scale
            // are reset afterwards, because SetParent keeps the world transform.
            m_trnfDisplay[m_nDisplayIndex] = Object.Instantiate(m_objDisplay[m_nDisplayIndex]).transform;
            m_trnfDisplay[m_nDisplayIndex].SetParent(transform);
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            m_trnfDisplay[m_nDisplayIndex].GetComponent<RectTransform>().localScale = Vector3.one;

            // Runs only on first creation, so the Init methods add their button listeners once per
            // panel.
            switch (m_nDisplayIndex)
            {
                // 길드 설립
                case 0:
                InitGuildEstablish();
                break;
                
                // 길드 리스트
                case 1:
                InitGuildList();
                break;

                // 길드 초대장
                case 2:
                InitGuildInvitationList();
                break;
            }
        }

        else
        {
            m_trnfDisplay[m_nDisplayIndex].gameObject.SetActive(true);
        }
    }

    InputField m_guildNameInputField;

    /// <summary>
    /// Holds the name sent with the create request, so that UpdateGuildCreate can name the new
    /// guild when the reply arrives.
    /// </summary>
    string m_sGuildName = string.Empty;
    /// <summary>
    /// Follows the establish panel's auto toggle and is sent with the create request.
    /// </summary>
    bool m_bAutoAcceptApplication = true;

    // Guild Establish
    void InitGuildEstablish()
    {
        // Tab 0's instance, which ChangeDisplay creates just before calling this.
        Transform trnf = m_trnfDisplay[0];

        // Display
        m_guildNameInputField = trnf.Find("Display/ImageBg/InputField").GetComponent<InputField>();

        trnf.Find("Display/ImageBg/ImageBanner/TextProcess").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_001"];
        trnf.Find("Display/ImageBg/ImageProcessBg/TextProcess0").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_002"];
        trnf.Find("Display/ImageBg/ImageProcessBg/TextProcess1").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_003"];
        trnf.Find("Display/ImageBg/ImageProcessBg/TextProcess2").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_005"];
        trnf.Find("Display/ImageBg/ImageProcessBg/TextProcess3").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_006"];
        // Rich-text wrapper; unmet requirements are shown as, for example,
        // "<color=#FF0000>1,500,000</color>".
        string sWarningColor = "<color={0}>{1}</color>";
        string sErrorColor = "#FF0000";

        Transform trnfGoldValue = trnf.Find("Display/ImageBg/ImageProcessBg/TextProcess0/TextGold");
        // check money
        if (Config.instance.SelectedPlayCharacter.OwnGold >= Config.instance.GameConfig.GuildMakeRequiredOwnGold)
        {
            trnfGoldValue.GetComponent<Gradient>().enabled = true;
            // The custom format adds group separators: 1500000 becomes "1,500,000", and 0 stays
            // "0" because the last digit is a 0 placeholder.
            trnfGoldValue.GetComponent<Text>().text = Config.instance.GameConfig.GuildMakeRequiredOwnGold.ToString("#,###,##0");
        }

        else
        {
            // The Gradient is turned off when the requirement is unmet, so the red rich-text color
            // shows instead.
            trnfGoldValue.GetComponent<Gradient>().enabled = false;
            trnfGoldValue.GetComponent<Text>().text = 
                string.Format(sWarningColor, 
                sErrorColor, 
                Config.instance.GameConfig.GuildMakeRequiredOwnGold.ToString("#,###,##0"));
        }

        Transform trnfLevelValue = trnf.Find("Display/ImageBg/ImageProcessBg/TextProcess1/TextLevel");
        // check level
        if (Config.instance.SelectedPlayCharacter.TotalLevel >= Config.instance.GameConfig.GuildMakeRequiredHeroLevel)
        {
            trnfLevelValue.GetComponent<Gradient>().enabled = true;
            trnfLevelValue.GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_004"], Config.instance.GameConfig.GuildMakeRequiredHeroLevel.ToString());   
        }

        else
        {
            trnfLevelValue.GetComponent<Gradient>().enabled = false;
            trnfLevelValue.GetComponent<Text>().text = 
                string.Format(sWarningColor, 
                sErrorColor,
                string.Format(Config.instance.Dic["A27_TXT_004"], Config.instance.GameConfig.GuildMakeRequiredHeroLevel.ToString()));
        }

        trnf.Find("Display/ImageBg/InputField/Placeholder").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_008"];
        trnf.Find("ButtonEstablish/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_009"];
        trnf.Find("ToggleAuto/Label").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_007"];

        // The input text is read at click time, not when it is edited. The server checks the name
        // and replies through UpdateGuildCreate.
        trnf.Find("ButtonEstablish").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_sGuildName = m_guildNameInputField.text;
            m_guildControl.SendGuildCreate(m_sGuildName, m_bAutoAcceptApplication);
        });

        trnf.Find("ToggleAuto").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
        {
            m_bAutoAcceptApplication = value;
        });
    }

    // Guild List
    GameObject m_objGuildCard;
    /// <summary>
    /// Prefab for the info view of another guild, loaded here and, if still missing, again in
    /// CreateGuildInfoDisplay.
    /// </summary>
    GameObject m_objGuildInfoDisplay;
    /// <summary>
    /// Single shared info instance, made on the first UpdateGuildInfoOther. OnChangeLeftToggleValue
    /// hides it on each tab change.
    /// </summary>
    RectTransform m_trnfGuildInfoDisplay;

    /// <summary>
    /// Guild data in display order; card i in the content shows entry i, and each card's name is
    /// its guild id.
    /// </summary>
    List<GuildCard> m_guildCardList = new List<GuildCard>();

    /// <summary>
    /// The shared context menu (inquiry, whisper, explore). SelectGuildCard moves it into the
    /// content, and UpdateGuildCardList moves it back out.
    /// </summary>
    Transform m_trnfGuildListMenuBg;
    /// <summary>
    /// Selection marker, reparented under whichever card is selected.
    /// </summary>
    Transform m_trnfGuildListSelectImage;
    Transform m_trnfGuildListContent;
    Toggle m_toggleAuto;
    /// <summary>
    /// The selected guild; null means nothing is selected. Apply, explore and the menu handlers
    /// read it.
    /// </summary>
    GuildCard? m_selectedGuildCard;

    // coroutine 변수
    Coroutine m_updatingGuildList;
    /// <summary>
    /// Handle of the disband countdown coroutine, which UpdateTime itself stops and clears.
    /// </summary>
    Coroutine m_updateTime;
    void InitGuildList()
    {
        Transform trnf = m_trnfDisplay[1];

        // Both prefabs are loaded from the "gui_guild" bundle when the list panel is built. The
        // create methods reload them if they are missing.
        m_objGuildCard = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "GuildUnit");
        m_objGuildInfoDisplay = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "DisplayMyGuild");

        m_trnfGuildListMenuBg = trnf.Find("Display/ImageMenuBg");
        m_trnfGuildListSelectImage = trnf.Find("Display/ImageSelect");
        m_trnfGuildListContent = trnf.Find("Display/Viewport/Content");
        
        // Display
        trnf.Find("Display/ImageTagBg/TextName").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_043"];
        trnf.Find("Display/ImageTagBg/TextMaster").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_044"];
        trnf.Find("Display/ImageTagBg/TextMemberCount").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_045"];
        trnf.Find("Display/ImageTagBg/TextBP").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_046"];
        trnf.Find("Display/ImageTagBg/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_047"];
        
        trnf.Find("Display/ImageMenuBg/ButtonInquiry/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_056"];
        trnf.Find("Display/ImageMenuBg/ButtonWhisper/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_057"];
        trnf.Find("Display/ImageMenuBg/ButtonExplore/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_058"];

        // Buttons
        trnf.Find("ButtonSearch/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_025"];
        trnf.Find("ButtonApplication/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_026"];

        trnf.Find("ToggleAuto/Label").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_049"];

        trnf.Find("ButtonSearch").GetComponent<Button>().onClick.AddListener(SearchGuild);
        trnf.Find("ButtonApplication").GetComponent<Button>().onClick.AddListener(ApplyGuild);

        trnf.Find("Display/ImageMenuBg/ButtonInquiry").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Uses .Value without a null check, which relies on the menu being shown only after
            // SelectGuildCard has set a selection.
            m_guildControl.InquiryCharacter(m_selectedGuildCard.Value.MasterId);
        });

        trnf.Find("Display/ImageMenuBg/ButtonWhisper").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_guildControl.WhisperCharacter(m_selectedGuildCard.Value.MasterName);
        });

        trnf.Find("Display/ImageMenuBg/ButtonExplore").GetComponent<Button>().onClick.AddListener(ExploreGuild);

        m_toggleAuto = trnf.Find("ToggleAuto").GetComponent<Toggle>();
        // The toggle's new state is sent with a fresh list request, so the list refreshes with
        // each change.
        m_toggleAuto.onValueChanged.AddListener((value) => 
        {
            m_guildControl.SendGuildRequestGuildList(value);
        });
    }

    IEnumerator UpdateGuildCardList()
    {
        // The menu is no card: it leaves the content before the cards are reused by position.
        m_trnfGuildListMenuBg.SetParent(m_trnfDisplay[1].Find("Display"));
        // Reuses existing card objects by position and creates new ones only past the current
        // child count. Cards are renamed to the new guild id, since selection finds the card's
        // data by name.
        for (int i = 0; i < m_guildCardList.Count; i++)
        {
            RectTransform card;

            if (i >= m_trnfGuildListContent.childCount)
            {
                card = CreateGuildCard(m_guildCardList[i].GuildId);
                AssembleGuildCard(card, m_guildCardList[i]);
            }
            else
            {
                card = m_trnfGuildListContent.GetChild(i).GetComponent<RectTransform>();
                card.name = m_guildCardList[i].GuildId;
                AssembleGuildCard(card, m_guildCardList[i]);

                card.gameObject.SetActive(true);
            }

            // Yields one frame per card so that a long list is built over several frames, and card
            // clicks are refused until it ends.
            yield return new WaitForEndOfFrame();
        }

        // Cards left over from a longer earlier list are hidden, not destroyed, so they can be
        // reused later. For example, 5 old cards and 2 new entries leave cards 2 to 4 inactive.
        if (m_guildCardList.Count < m_trnfGuildListContent.childCount)
        {
            for (int i = m_guildCardList.Count; i < m_trnfGuildListContent.childCount; i++)
            {
                m_trnfGuildListContent.GetChild(i).gameObject.SetActive(false);
            }
        }

        // 코루틴 처리
        m_updatingGuildList = null;
    }

    /// <summary>
    /// Appends a new card under the list content, named by guild id and reset to zero position, no
    /// rotation and unit scale after reparenting.
    /// </summary>
    RectTransform CreateGuildCard(string sGuildId)
    {
        if (m_objGuildCard == null)
        {
            m_objGuildCard = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "GuildUnit");
        }

        RectTransform card = Object.Instantiate(m_objGuildCard).GetComponent<RectTransform>();
        card.transform.SetParent(m_trnfGuildListContent);
        card.name = sGuildId;
        card.anchoredPosition3D = Vector3.zero;
        card.rotation = Quaternion.Euler(Vector3.zero);
        card.localScale = Vector3.one;

        return card;
    }

    void AssembleGuildCard(Transform trnfCard, GuildCard guildCard)
    {
        trnfCard.Find("TextGuildName").GetComponent<Text>().text = guildCard.Name;
        trnfCard.Find("TextLeaderName").GetComponent<Text>().text = guildCard.MasterName;
        // Shows members against the configured maximum through a dictionary format string.
        trnfCard.Find("TextMemberCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_048"], guildCard.MemberCount, Config.instance.GameConfig.GuildMemberMaxCount);
        trnfCard.Find("TextBP").GetComponent<Text>().text = guildCard.BattlePower.ToString();
        trnfCard.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_051"], guildCard.Level);

        // Cards are reused, so the old handler is removed before a new one is added, and each
        // click runs a single handler.
        trnfCard.GetComponent<Button>().onClick.RemoveAllListeners();
        trnfCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_updatingGuildList == null)
            {
                SelectGuildCard();
            }

            else
            {
                m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_224"]);
            }
        });
    }

    /// <summary>
    /// Reads the clicked card from the EventSystem's selected object and uses its name as the guild
    /// id. Clicking the selected card again toggles the menu. Clicking another card moves the
    /// marker and menu to it and records its data.
    /// </summary>
    void SelectGuildCard()
    {
        Transform trnf = EventSystem.current.currentSelectedGameObject.transform;

        string SelectedGuildId = trnf.name;

        if (m_selectedGuildCard != null)
        {
            if (SelectedGuildId == m_selectedGuildCard.Value.GuildId)
            {
                if (m_trnfGuildListMenuBg.gameObject.activeSelf)
                {
                    CloseGuildMenu();
                }

                else
                {
                    OpenGuildMenu();
                }
                // Same card: the selection is kept and only the menu visibility changes.
                return;
            }
        }

        // for select
        m_trnfGuildListSelectImage.SetParent(trnf);
        m_trnfGuildListSelectImage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfGuildListSelectImage.gameObject.SetActive(true);

        // for menu
        m_trnfGuildListMenuBg.SetParent(trnf);
        // The menu is first parented to the card, so that the parent control can decide whether it
        // would run past the content and place it. Then it is reparented to the content; by
        // default SetParent keeps its world position.
        m_guildControl.SetMenuPosition(m_trnfGuildListMenuBg, m_guildControl.CheckOverMenu(m_trnfGuildListContent, m_trnfGuildListMenuBg, trnf));
        m_trnfGuildListMenuBg.SetParent(m_trnfGuildListContent);

        // get selected guild card
        m_selectedGuildCard = m_guildCardList.Find((gc) =>
        {
            return (gc.GuildId == SelectedGuildId);
        });
        
        OpenGuildMenu();
    }

    void OpenGuildMenu()
    {
        m_trnfGuildListMenuBg.gameObject.SetActive(true);
    }

    void CloseGuildMenu()
    {
        m_trnfGuildListMenuBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Needs a selected guild; otherwise a toast is shown and nothing is sent. The result arrives
    /// in UpdateGuildApply.
    /// </summary>
    void ApplyGuild()
    {
        if (m_selectedGuildCard == null)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_205"]);
            return;
        }

        m_guildControl.SendGuildApply(m_selectedGuildCard.Value.GuildId);
    }

    void SearchGuild()
    {
        // Opens the shared search popup with dictionary texts. The entered name goes to
        // SendGuildSearchByName, and the reply arrives in UpdateGuildSearchByName.
        m_guildControl.OpenSearchPopup(Config.instance.Dic["A27_NAME_011"], Config.instance.Dic["A27_TXT_102"], Config.instance.Dic["A27_BTN_047"], m_guildControl.SendGuildSearchByName);
    }

    void ExploreGuild()
    {
        if (m_selectedGuildCard == null)
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_205"]);
            return;
        }

        // send message
        m_guildControl.SendGuildInfoOther(m_selectedGuildCard.Value.GuildId);
    }

    /// <summary>
    /// Builds the info view once and sets its fixed labels; later calls return at once because the
    /// instance already exists.
    /// </summary>
    void CreateGuildInfoDisplay()
    {
        if (m_trnfGuildInfoDisplay != null)
        {
            return;
        }

        if (m_objGuildInfoDisplay == null)
        {
            m_objGuildInfoDisplay = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "DisplayMyGuild");
        }

        m_trnfGuildInfoDisplay = Object.Instantiate(m_objGuildInfoDisplay).GetComponent<RectTransform>();
        // Parented to this popup, not to the list panel, so hiding the list panel does not hide
        // it.
        m_trnfGuildInfoDisplay.SetParent(transform);
        m_trnfGuildInfoDisplay.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfGuildInfoDisplay.GetComponent<RectTransform>().localScale = Vector3.one;

        m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextMaster").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_017"];
        m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextMemberCount").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_018"];
        m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextFund").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_020"];
        m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextCost").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_021"];

        m_trnfGuildInfoDisplay.Find("Section1/ImageBanner/TextNotice").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_015"];
    }

    /// <summary>
    /// Fills the view with another guild's values and hides its edit, apply, cancel and disband
    /// buttons, so the view is read-only here. For a guild being disbanded it also shows and starts
    /// the countdown.
    /// </summary>
    void AssembleGuildInfoDisplay(Guild guild)
    {
        m_trnfGuildInfoDisplay.Find("Section0/ImageGuildNameBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_016"], guild.Name, guild.Level);
        m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextMaster/TextValue").GetComponent<Text>().text = guild.MasterName;
        m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextMemberCount/TextValue").GetComponent<Text>().text = guild.MemberCount.ToString();
        m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextFund/TextValue").GetComponent<Text>().text = guild.Gold.ToString();
        m_trnfGuildInfoDisplay.Find("Section0/ImageInfoBg/TextCost/TextValue").GetComponent<Text>().text = guild.Water.ToString();
        m_trnfGuildInfoDisplay.Find("Section1/TextNotice").GetComponent<Text>().text = guild.Message;
        
        m_trnfGuildInfoDisplay.Find("Section1/ButtonInput").gameObject.SetActive(false);
        m_trnfGuildInfoDisplay.Find("Section1/ButtonApply").gameObject.SetActive(false);
        m_trnfGuildInfoDisplay.Find("Section1/ButtonCancel").gameObject.SetActive(false);

        // inventory
        m_trnfGuildInfoDisplay.Find("ImageGoldBg/TextValue").GetComponent<Text>().text = guild.Gold.ToString();
        m_trnfGuildInfoDisplay.Find("ImageWaterBg/TextValue").GetComponent<Text>().text = guild.Water.ToString();

        // manage
        m_trnfGuildInfoDisplay.Find("ButtonBreak").gameObject.SetActive(false);
        
        if (guild.IsDisbanding)
        {
            // 해체 시간 표시
            m_trnfGuildInfoDisplay.Find("Section1/RemainingTime/Text").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_236"];
            m_trnfGuildInfoDisplay.Find("Section1/RemainingTime").gameObject.SetActive(true);
            
            // 시간 업데이트
            SetTime(guild);
            m_updateTime = StartCoroutine(UpdateTime(guild));   
        }

        else
        {
            m_trnfGuildInfoDisplay.Find("Section1/RemainingTime").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the countdown each frame. It stops itself when the info view is gone or inactive,
    /// when the guild is no longer disbanding, or when the deadline passes. Each exit clears
    /// m_updateTime.
    /// </summary>
    IEnumerator UpdateTime(Guild guild)
    {
        while (true)
        {
            if (m_trnfGuildInfoDisplay == null ||
                m_trnfGuildInfoDisplay.gameObject.activeInHierarchy == false)
            {
                if (m_updateTime != null)
                {
                    Debug.Log("#1");
                    StopCoroutine(m_updateTime);
                    m_updateTime = null;
                }
                
                break;
            }

            if (guild != null && guild.IsDisbanding == true)
            {
                SetTime(guild);

                // DisbandRemainingTime is compared with Time.realtimeSinceStartup, so it acts as a
                // deadline on that clock and not as a duration.
                if (guild.DisbandRemainingTime - Time.realtimeSinceStartup <= 0)
                {
                    if (m_updateTime != null)
                    {
                        Debug.Log("#2");
                        StopCoroutine(m_updateTime);
                        m_updateTime = null;
                    }
                    
                    break;
                }
            }

            else
            {
                if (m_updateTime != null)
                {
                    Debug.Log("#3");
                    StopCoroutine(m_updateTime);
                    m_updateTime = null;
                }
                
                break;
            }

            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Cached on first use by SetTime so that the per-frame update does not repeat the Find.
    /// </summary>
    Text m_textRemainingTime;
    void SetTime(Guild guild)
    {
        // 일단 guild disbanding 여부만 체크
        if (guild.IsDisbanding && m_trnfGuildInfoDisplay != null)
        {
            // Seconds left, cut to an int and clamped at zero. For example, a deadline of 5000 at
            // time 1339.5 gives 3660, then 1 hour, 1 minute and 0 seconds, shown as "01", "01",
            // "00".
            int nTotalRemainingTime = (int)(guild.DisbandRemainingTime - Time.realtimeSinceStartup);

            if (nTotalRemainingTime <= 0)
            {
                nTotalRemainingTime = 0;
            }

            int nRemainingHour = nTotalRemainingTime / 3600;
            nTotalRemainingTime %= 3600;

            int nRemainingMinute = nTotalRemainingTime / 60;
            int nRemainingSecond = nTotalRemainingTime % 60;
            
            if (m_textRemainingTime == null)
            {
                m_textRemainingTime = m_trnfGuildInfoDisplay.Find("Section1/RemainingTime/Value").GetComponent<Text>();
                m_textRemainingTime.text = string.Format(Config.instance.Dic["A27_TXT_245"], nRemainingHour.ToString("D2"), nRemainingMinute.ToString("D2"), nRemainingSecond.ToString("D2"));
            }
            
            else
            {
                m_textRemainingTime.text = string.Format(Config.instance.Dic["A27_TXT_245"], nRemainingHour.ToString("D2"), nRemainingMinute.ToString("D2"), nRemainingSecond.ToString("D2"));
            }
        }
    }

    /// <summary>
    /// Clears the list selection: hides the menu and marker and drops the selected data. It runs
    /// before each list rebuild, because the old selection may not be in the new list.
    /// </summary>
    void RelieveSelectGuild()
    {
        CloseGuildMenu();
        m_trnfGuildListSelectImage.gameObject.SetActive(false);
        m_selectedGuildCard = null;
    }

    // Guild Invitation
    GameObject m_objGuildInvitationCard;

    /// <summary>
    /// Invitation data in display order; each card is named by its guild id, as in the guild list.
    /// </summary>
    List<GuildCard> m_guildInvitationList = new List<GuildCard>();

    Transform m_trnfGuildInvitationSelectImage;
    Transform m_trnfGuildInvitationListContent;

    /// <summary>
    /// Mirrors the invitation panel's auto-join toggle; the saved refused flag is its inverse.
    /// </summary>
    bool m_bUserAutoJoin = false;

    /// <summary>
    /// The invitation last clicked or last acted on. The accept and refuse replies read it to know
    /// which guild the reply is for.
    /// </summary>
    GuildCard? m_selectedInvitation;

    /// <summary>
    /// Non-null while the invitation list rebuilds; card selection is ignored during that time.
    /// </summary>
    Coroutine m_updatingInviteList;
    void InitGuildInvitationList()
    {
        Transform trnf = m_trnfDisplay[2];

        m_trnfGuildInvitationSelectImage = trnf.Find("Display/ImageSelect");
        m_trnfGuildInvitationListContent = trnf.Find("Display/Viewport/Content");

        // Display
        trnf.Find("Display/ImageTagBg/TextName").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_026"];
        trnf.Find("Display/ImageTagBg/TextMemberCount").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_027"];
        trnf.Find("Display/ImageTagBg/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_028"];
        trnf.Find("Display/ImageTagBg/TextApply").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_029"];

        // Buttons
        trnf.Find("ButtonAllCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_019"];
        trnf.Find("ButtonInquiry/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_020"];
        trnf.Find("ToggleAuto/Label").GetComponent<Text>().text = Config.instance.Dic["A27_TXT_007"];

        trnf.Find("ButtonAllCancel").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_guildControl.SendGuildInviteRefuseAll();
        });
        
        trnf.Find("ButtonInquiry").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_selectedInvitation != null)
            {
                m_guildControl.SendGuildInfoOther(m_selectedInvitation.Value.GuildId);
            }

            else
            {
                m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_205"]);
            }            
        });

        // option
        m_bUserAutoJoin = !Config.instance.SelectedPlayCharacter.GuildAutoJoinRefused;

        var toggleAuto = trnf.Find("ToggleAuto").GetComponent<Toggle>();

        // Listeners are cleared before isOn is set, so that setting the initial value does not
        // fire a change request to the server.
        toggleAuto.onValueChanged.RemoveAllListeners();
        toggleAuto.isOn = m_bUserAutoJoin;

        toggleAuto.onValueChanged.AddListener((value) =>
        {
            // This stores the toggle value, and UpdateGuildChangeAutoJoinRefused inverts it when
            // saving, so the saved refused flag ends up as the inverse of the toggle's isOn.
            m_bUserAutoJoin = value;
            m_guildControl.SendGuildChangeAutoJoinRefused();
        });
    }

    void DisplayGuildInvitationList()
    {

    }

    /// <summary>
    /// Same reuse-by-position pattern as UpdateGuildCardList: cards are renamed and refilled, one
    /// frame passes per card, and extra cards are hidden. There is no context menu to move out
    /// first.
    /// </summary>
    IEnumerator UpdateGuildInvitationDisplay()
    {
        for (int i = 0; i < m_guildInvitationList.Count; i++)
        {
            RectTransform trnfInvitation;

            if (i >= m_trnfGuildInvitationListContent.childCount)
            {
                trnfInvitation = CreateGuildInvitationCard(m_guildInvitationList[i].GuildId);
                AssembleGuildInvitationCard(trnfInvitation, m_guildInvitationList[i]);
            }

            else
            {
                trnfInvitation = m_trnfGuildInvitationListContent.GetChild(i).GetComponent<RectTransform>();
                trnfInvitation.name = m_guildInvitationList[i].GuildId;
                AssembleGuildInvitationCard(trnfInvitation, m_guildInvitationList[i]);
                trnfInvitation.gameObject.SetActive(true);
            }

            // for coroutine
            yield return new WaitForEndOfFrame();
        }

        if (m_guildInvitationList.Count < m_trnfGuildInvitationListContent.childCount)
        {
            for (int i = m_guildInvitationList.Count;
            i < m_trnfGuildInvitationListContent.childCount; i ++)
            {
                m_trnfGuildInvitationListContent.GetChild(i).gameObject.SetActive(false);
            }
        }

        m_updatingInviteList = null;
    }

    /// <summary>
    /// Creates an invitation card from the "GuildInvitation" prefab, loaded on first use, under the
    /// invitation content.
    /// </summary>
    RectTransform CreateGuildInvitationCard(string sGuildId)
    {
        if (m_objGuildInvitationCard == null)
        {
            m_objGuildInvitationCard = Config.instance.LoadBundleAsset<GameObject>("gui_guild", "GuildInvitation");
        }

        RectTransform card = Object.Instantiate(m_objGuildInvitationCard).GetComponent<RectTransform>();
        card.transform.SetParent(m_trnfGuildInvitationListContent);
        card.name = sGuildId;
        card.anchoredPosition3D = Vector3.zero;
        card.rotation = Quaternion.Euler(Vector3.zero);
        card.localScale = Vector3.one;

        return card;
    }

    void AssembleGuildInvitationCard(Transform trnf, GuildCard guildCard)
    {
        trnf.Find("TextName").GetComponent<Text>().text = guildCard.Name;
        trnf.Find("TextMemberCount").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_030"], guildCard.MemberCount, Config.instance.GameConfig.GuildMemberMaxCount);
        trnf.Find("TextLevel").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_031"], guildCard.Level);

        trnf.Find("ButtonApply/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_018"];
        trnf.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A27_BTN_017"];

        // Every handler on the reused card is replaced, because the accept and refuse closures
        // capture this card's GuildCard value.
        trnf.GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Unlike the guild list, a click during a rebuild is dropped without a toast.
            if (m_updatingInviteList == null)
            {
                SelectInvitation();
            }
        });

        trnf.Find("ButtonApply").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The selection is recorded before the request, because UpdateGuildInviteAccept reads
            // m_selectedInvitation to get the joined guild's id and name.
            m_selectedInvitation = guildCard;
            m_guildControl.SendGuildInviteAccept(guildCard.GuildId);
        });
        
        trnf.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Recorded for UpdateGuildInviteRefuse, which removes this invitation's card and data
            // by that selection.
            m_selectedInvitation = guildCard;
            m_guildControl.SendGuildInviteRefuse(guildCard.GuildId);
        });
    }

    /// <summary>
    /// Takes the guild id from the parent control's SearchObjectName but moves the marker under the
    /// EventSystem's selected object. Clicking the already selected invitation does nothing; there
    /// is no deselect toggle here.
    /// </summary>
    void SelectInvitation()
    {
        string sGuildId = m_guildControl.SearchObjectName();

        // for matching
        if (m_selectedInvitation != null)
        {
            if (sGuildId == m_selectedInvitation.Value.GuildId)
            {
                return;
            }
        }

        m_trnfGuildInvitationSelectImage.SetParent(EventSystem.current.currentSelectedGameObject.transform);
        m_trnfGuildInvitationSelectImage.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_trnfGuildInvitationSelectImage.gameObject.SetActive(true);

        m_selectedInvitation = m_guildInvitationList.Find((gi) =>
        {
            return (gi.GuildId == sGuildId);
        });
    }

    /// <summary>
    /// Finds the card by its name, which is the guild id, and only deactivates it; the object stays
    /// in the content for reuse by the next rebuild.
    /// </summary>
    void RemoveInvitationCard(string sGuildId)
    {
        m_trnfGuildInvitationListContent.Find(sGuildId).gameObject.SetActive(false);
    }

    void AddInvitationCard()
    {

    }

    void RelieveSelectInvitation()
    {
        m_trnfGuildInvitationSelectImage.gameObject.SetActive(false);
        m_selectedInvitation = null;
    }

    /// <summary>
    /// Asks the parent control for tab prefabs by name; any index outside 0 to 2 gives null.
    /// </summary>
    GameObject GetDisplayObject(int nDisplayIndex)
    {
        switch (nDisplayIndex)
        {
            // 길드 설립
            case 0:
            return m_guildControl.GetGuildObject("DisplayGuildEstablish");

            // 길드 리스트
            case 1:
            return m_guildControl.GetGuildObject("DisplayGuildList");

            // 길드 초대장
            case 2:
            return m_guildControl.GetGuildObject("DisplayGuildInvitation");

            default:
            return null;
        }
    }

    // PDR_GUILD_CREATE_R
    public void UpdateGuildCreate(string sGuildId)
    {
        // Handles the create reply: it builds the new guild locally, with the creator as master
        // and sole member, empty funds and no message, taking the name from m_sGuildName, then
        // switches the popup.
        Character character = Config.instance.SelectedPlayCharacter;
        
        // A new Guild object replaces any earlier one, so only the fields set below are filled in.
        Guild newGuild = new Guild(sGuildId);

        character.Guild = newGuild;

        character.Guild.Name = m_sGuildName;
        character.Guild.MasterId = character.CharacterAccountId;
        character.Guild.MasterName = character.Name;
        character.Guild.MemberCount = 1;
        character.Guild.Water = 0;
        character.Guild.Gold = 0;
        character.Guild.Message = string.Empty;

        // 내 길드로 가라
        m_guildControl.SwitchGuild(10);
    }

    #region PDR_GUILD_INFO_OTHER_R
    /// <summary>
    /// Shows another guild's info in place of the list panel. The info view is made on first use,
    /// and the list panel is hidden so the two do not overlap.
    /// </summary>
    public void UpdateGuildInfoOther(Guild guild)
    {
        if (m_trnfGuildInfoDisplay == null)
        {
            CreateGuildInfoDisplay();
        }

        if (m_trnfDisplay[1] != null)
        {
            m_trnfDisplay[1].gameObject.SetActive(false);
        }
        
        m_trnfGuildInfoDisplay.gameObject.SetActive(true);

        AssembleGuildInfoDisplay(guild);
    }
    #endregion

    #region PDR_GUILD_SEARCH_BY_NAME_R
    /// <summary>
    /// A search gives at most one guild; an empty GuildId means no match, which leaves the list
    /// empty and hides every card.
    /// </summary>
    public void UpdateGuildSearchByName(GuildCard guildCard)
    {
        RelieveSelectGuild();

        m_guildCardList.Clear();
        if (guildCard.GuildId != string.Empty)
        {
            m_guildCardList.Add(guildCard);
        }

        // A rebuild still running is stopped before a new one starts, so two coroutines never
        // write the same cards.
        if (m_updatingGuildList != null)
        {
            StopCoroutine(m_updatingGuildList);
        }

        m_updatingGuildList = StartCoroutine(UpdateGuildCardList());
    }
    #endregion

#region PDR_GUILD_REQUEST_GUILD_LIST_R
    /// <summary>
    /// Replaces the whole list with the guilds in the packet, in packet order, clears the
    /// selection, then restarts the card rebuild.
    /// </summary>
    public void UpdateGuildRequestGuildList(ClientCommon.PacketData.PDGuild[] guilds)
    {
        m_guildCardList.Clear();
        for (int i = 0; i < guilds.Length; i++)
        {
            m_guildCardList.Add(new GuildCard(guilds[i]));
        }

        RelieveSelectGuild();

        if (m_updatingGuildList != null)
        {
            StopCoroutine(m_updatingGuildList);
        }

        m_updatingGuildList = StartCoroutine(UpdateGuildCardList());
    }
#endregion

#region PDR_GUILD_APPLY_R
    /// <summary>
    /// A true flag means the character is now a member and the popup moves to the guild view;
    /// otherwise a toast is shown.
    /// </summary>
    public void UpdateGuildApply(bool bIsMember)
    {
        if (bIsMember)
        {
            m_guildControl.SwitchGuild(10);
        }

        else
        {
            m_guildControl.DisplayToasting(Config.instance.Dic["A27_TXT_215"]);
        }
    }
#endregion

#region PDR_REQUEST_GUILD_INVITE_LIST_R
    /// <summary>
    /// Rebuilds the invitation list from the packet in the same way as the guild list, with the
    /// selection cleared first.
    /// </summary>
    public void UpdateGuildRequestGuildInviteList(ClientCommon.PacketData.PDGuild[] guilds)
    {
        m_guildInvitationList.Clear();
        for (int i = 0; i < guilds.Length; i++)
        {
            m_guildInvitationList.Add(new GuildCard(guilds[i]));
        }

        RelieveSelectInvitation();

        if (m_updatingInviteList != null)
        {
            StopCoroutine(m_updatingInviteList);
        }

        m_updatingInviteList = StartCoroutine(UpdateGuildInvitationDisplay());

        Debug.Log("길드 초대장 조회");
    }
#endregion

#region PDR_GUILD_INVITE_ACCEPT_R
    /// <summary>
    /// Relies on m_selectedInvitation, which the card's accept button set before sending. Only the
    /// guild's id and name are known locally at this point.
    /// </summary>
    public void UpdateGuildInviteAccept()
    {
        // update guild
        Config.instance.SelectedPlayCharacter.Guild = new Guild(m_selectedInvitation.Value.GuildId);
        Config.instance.SelectedPlayCharacter.Guild.Name = m_selectedInvitation.Value.Name;

        // next page
        m_guildControl.SwitchGuild(10);
    }
#endregion

#region PDR_GUILD_INVITE_REFUSE
    /// <summary>
    /// Relies on the selection that the refuse button recorded. It hides that card and removes the
    /// matching entry without a full rebuild, then clears the selection.
    /// </summary>
    public void UpdateGuildInviteRefuse()
    {
        RemoveInvitationCard(m_selectedInvitation.Value.GuildId);
        // Removes the first entry equal to the selected value.
        m_guildInvitationList.Remove(m_selectedInvitation.Value);

        RelieveSelectInvitation();
    }
#endregion

#region PDR_GUILD_INVITE_REFUSE_ALL_R
    /// <summary>
    /// Clears the data, then runs the rebuild coroutine, which with an empty list hides every card.
    /// </summary>
    public void UpdateGuildInviteRefuseAll()
    {
        m_guildInvitationList.Clear();

        RelieveSelectInvitation();

        if (m_updatingInviteList != null)
        {
            StopCoroutine(m_updatingInviteList);
        }

        m_updatingInviteList = StartCoroutine(UpdateGuildInvitationDisplay());
    }
#endregion

#region PDR_GUILD_CHANGE_AUTO_JOIN_REFUSED_R
    /// <summary>
    /// The stored flag is changed only here, after the server confirms the change, not when the
    /// toggle is clicked.
    /// </summary>
    public void UpdateGuildChangeAutoJoinRefused()
    {
        Config.instance.SelectedPlayCharacter.GuildAutoJoinRefused = !m_bUserAutoJoin;

        Debug.Log("변경 성공");
    }
#endregion

    /// <summary>
    /// Sent when an application is accepted; the popup moves straight to the guild view.
    /// </summary>
    public void UpdateGuildApplicationAcceptEvent()
    {
        m_guildControl.SwitchGuild(10);
    }

    // 노길드 -> 길드전환
    public void UpdateGuildInvitedEvent()
    {
        // The switch happens only if the character already has a guild; otherwise the event
        // changes nothing.
        if (Config.instance.SelectedPlayCharacter.Guild != null)
        {
            m_guildControl.SwitchGuild(10);
        }

        else
        {
        }
    }
}
