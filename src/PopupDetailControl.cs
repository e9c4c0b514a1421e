/*
 * Fills a detail popup for another player's hero. SettingInfo takes an AccountHero, its equipped
 * gear array and a few counts, then fills the banner, gear slots, profile text and action buttons.
 * It then spawns the hero's 3D model under the character box camera. Clicking a gear slot hides
 * that camera and opens a gear info popup, built on first use and reused after that. The popup
 * lists the gear's base, rare, element, rune and bless options and compares it with the local
 * selected character's gear in the same slot; closing it destroys the generated rows and shows the
 * camera again. Friend, block, whisper and party buttons run local checks and then raise events,
 * and outside code reports results back through UpdateFriendAdd and UpdatePartyInvite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Every lookup below is a Transform.Find by path string, so the prefab must contain
/// PopupBackground with Section0, Section1, Section2 and CharacterBox children under the exact
/// names used. Renaming a child makes the matching Find return null and the following GetComponent
/// call throw.
/// </summary>
public class PopupDetailControl : MonoBehaviour
{
    /// <summary>
    /// Bundle names passed to Config.instance.LoadBundleAsset; gui_equipments holds sprites and the
    /// option row template, and gui_detail holds the two lazily built popups.
    /// </summary>
    private const string ASSETBUNDLE_NAME_GUI_EQUIPMENTS = "gui_equipments";
    private const string ASSETBUNDLE_NAME_GUI_DETAIL = "gui_detail";
    /// <summary>
    /// Asset name of the row template that CreateInfoOpt copies for each extra option line.
    /// </summary>
    private const string RESOURCE_NAME_TEXT_OPT = "TextOpt";
    /// <summary>
    /// Both popup assets are instantiated at most once, and each is renamed to its asset name so
    /// the later transform.Find("PopupInfo...") and ("PopupAlert...") paths resolve.
    /// </summary>
    private const string RESOURCE_NAME_POPUP_INFO = "PopupInfo";
    private const string RESOURCE_NAME_POPUP_ALERT = "PopupAlert";
    /// <summary>
    /// Joined as folder plus model name plus a two digit id, so character id 3 loads
    /// "Characters/Player03" from Resources.
    /// </summary>
    private const string RESOURCE_PATH_CHARACTERS = "Characters/";
    private const string RESOURCE_NAME_CHARACTER_MODEL = "Player";
    /// <summary>
    /// Standard numeric format that zero pads to at least two digits, for example 7 becomes "07"
    /// and 12 stays "12".
    /// </summary>
    private const string DATA_FORMAT_PLAYER = "D2";
    private const string DATA_FORMAT_GEAR = "D2";
    /// <summary>
    /// The prefixes below are joined with a grade, gear id or modulo result to form sprite names,
    /// for example grade 3 gives "grd_03" and "opt_03".
    /// </summary>
    private const string RESOURCE_NAME_GEAR_GRADE_PREFIX = "grd_";
    private const string RESOURCE_NAME_GEAR_ICON_PREFIX = "eqmt_";
    private const string RESOURCE_NAME_GEAR_GRADE_BLESSED_PREFIX = "opt_";
    private const string RESOURCE_NAME_GEAR_ELEMENT_ICON_PREFIX = "elem_";
    private const string RESOURCE_NAME_GEAR_RUNE_ICON_PREFIX = "socket_";
    /// <summary>
    /// Names handed to the PlaySound event; BTN is used for button clicks and CHK for the toggle
    /// sound type.
    /// </summary>
    private const string SND_NAME_BTN = "BTN";
    private const string SND_NAME_CHK = "CHK";

    /// <summary>
    /// GearType divided by this value picks the category, so with integer division a GearType of
    /// 105 gives 1 and counts as a weapon, while 205 gives 2.
    /// </summary>
    private const int CATEGORY_GEAR_TYPE = 100;
    private const int CATEGORY_GEAR_NUMBER_WEAPON = 1;
    /// <summary>
    /// Used as a modulus on material item ids to get a short icon suffix, for example an id of
    /// 12305 gives "elem_5" or "socket_5".
    /// </summary>
    private const int CATEGORY_ELEMENT_GEAR = 100;
    /// <summary>
    /// Number of fixed TextOpt rows (TextOpt1 to TextOpt3) in the gear popup's option section;
    /// positive stats beyond the third are not shown there.
    /// </summary>
    private const int OPTION_RATE_COUNT = 3;
    /// <summary>
    /// Multiplier for the Amp stat differences in the change section, so a difference of 0.0125 is
    /// passed on as 125.
    /// </summary>
    private const float APPLYRATE_PERCENTAGE = 10000f;

    /// <summary>
    /// Attribute ids handed to Config.instance.GetAttrName for the label of each stat requirement
    /// row.
    /// </summary>
    private const int ATTR_ID_STRENGTH = 1;
    private const int ATTR_ID_AGILITY = 2;
    private const int ATTR_ID_INTELLIGENCE = 3;
    private const int ATTR_ID_STAMINA = 4;

    /// <summary>
    /// Color ids understood by CoverColorToString, GetHexColor and GetColor32; each helper knows a
    /// different subset, and unknown ids fall back to that helper's default.
    /// </summary>
    private const int COLOR_WHITE = 1;
    private const int COLOR_BRONZE = 4;
    private const int COLOR_GOLD = 5;
    private const int COLOR_GREEN = 6;
    private const int COLOR_PURPLE = 7;
    private const int COLOR_RED = 8;
    private const int COLOR_BLUE = 9;
    private const int COLOR_ORANGE = 10;
    private const int COLOR_PINK = 17;

    /// <summary>
    /// The events below are invoked directly without a null check, so a handler must be subscribed
    /// before the matching button or update method runs, or a NullReferenceException is thrown.
    /// </summary>
    public delegate void SendPartyInviteDelegate(int nAccountHeroId);
    public event SendPartyInviteDelegate SendPartyInviteEvent;

    public delegate void SendFriendAddDelegate(int nAccountHeroId, int nType);
    public event SendFriendAddDelegate SendFriendAddEvent;

    public delegate void GoWhisperDelegate(string sName);
    public event GoWhisperDelegate GoWhisperEvent;

    public delegate void OpenPlayerTradingDelegate();
    /// <summary>
    /// Declared as a plain public delegate field rather than an event, so outside code can assign
    /// or invoke it directly.
    /// </summary>
    public OpenPlayerTradingDelegate OpenPlayerTradingEvent;

    public delegate void ToastingDelegate(string Msg, int type, ToastPosition position);
    public event ToastingDelegate ToastingEvent;

    public delegate void PlaySoundDelegate(string sSound);
    public event PlaySoundDelegate PlaySound;

    /// <summary>
    /// Cached PopupBackground child; nearly every section lookup starts from it.
    /// </summary>
    private Transform m_trnfBg;

    /// <summary>
    /// Hero from the most recent SettingInfo call, read later by the whisper, party invite, friend
    /// toasts and alert popup text.
    /// </summary>
    private AccountHero m_accountHero;

    /// <summary>
    /// Holds the model camera and every character model that CreateModel spawns.
    /// </summary>
    private Transform m_trnfCharacterBox;
    /// <summary>
    /// Template transform of the bundle asset itself, never placed in the scene; CreateInfoOpt
    /// instantiates copies of it.
    /// </summary>
    private Transform m_trnfTextOpt;

    // 1: Friend, 2: Block
    private int m_nFriendType;

    /// <summary>
    /// Set once CreateGearPopup or CreateAlertPopup has built its popup, so later opens reuse the
    /// same instance.
    /// </summary>
    private bool m_bCreateInfo = false;
    private bool m_bCreateAlert = false;

    /// <summary>
    /// InitTransform must run first, because InitString and InitButton both start their lookups
    /// from m_trnfBg.
    /// </summary>
    private void Awake()
    {
        InitTransform();
        InitString();
        InitButton();
    }

    /// <summary>
    /// Caches the background, the character box and the option row template; a missing child or
    /// bundle asset leaves a null that later calls trip over.
    /// </summary>
    private void InitTransform()
    {
        m_trnfBg = transform.Find("PopupBackground");

        m_trnfCharacterBox = m_trnfBg.Find("CharacterBox");

        // The template is loaded once here and shared by every option row created while the gear
        // popup is open.
        m_trnfTextOpt = Config.instance.LoadBundleAsset<GameObject>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_TEXT_OPT).transform;
    }

    /// <summary>
    /// Writes only the fixed localized labels; the per-hero values go into the nested "Text"
    /// children of the same nodes in SettingInfo.
    /// </summary>
    private void InitString()
    {
        // Title
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A22_NAME_001"];
        // Player Info
        Transform trnfSection = m_trnfBg.Find("Section1");
        trnfSection.Find("Info/TextName").GetComponent<Text>().text = Config.instance.Dic["A22_TXT_003"];
        trnfSection.Find("Info/TextJob").GetComponent<Text>().text = Config.instance.Dic["A22_TXT_004"];
        trnfSection.Find("Info/TextLevel").GetComponent<Text>().text = Config.instance.Dic["A22_TXT_005"];
        trnfSection.Find("Info/TextGuild").GetComponent<Text>().text = Config.instance.Dic["A22_TXT_006"];
        trnfSection.Find("TextVIP").GetComponent<Text>().text = Config.instance.Dic["A22_TXT_007"];
        // Player Action
        trnfSection = m_trnfBg.Find("Section2");
        trnfSection.Find("ButtonFriend/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_005"];
        trnfSection.Find("ButtonBlock/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_006"];
        trnfSection.Find("ButtonWhisper/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_007"];
        trnfSection.Find("ButtonParty/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_008"];
        trnfSection.Find("ButtonExchange/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_009"];
        trnfSection.Find("ButtonDuel/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_010"];
    }

    /// <summary>
    /// Wires the buttons whose behavior does not depend on the shown hero; friend and block are
    /// wired in SettingInfo because they capture per-hero counts.
    /// </summary>
    private void InitButton()
    {
        Transform trnfSection = m_trnfBg.Find("Section2");
        // Each button's listeners are cleared first, so running this again does not stack
        // duplicate handlers.
        trnfSection.Find("ButtonWhisper").GetComponent<Button>().onClick.RemoveAllListeners();
        // Clicking Whisper first reinstalls the click-sound trigger on the button, then raises
        // GoWhisperEvent with the shown hero's name.
        trnfSection.Find("ButtonWhisper").GetComponent<Button>().onClick.AddListener(delegate () { InsertSoundEvent(trnfSection.Find("ButtonWhisper"), 1); });
        trnfSection.Find("ButtonWhisper").GetComponent<Button>().onClick.AddListener(GoWhisper);

        trnfSection.Find("ButtonParty").GetComponent<Button>().onClick.RemoveAllListeners();
        // Party goes through SendPartyInvite, which may stop with a toast before the event is
        // raised.
        trnfSection.Find("ButtonParty").GetComponent<Button>().onClick.AddListener(delegate () { SendPartyInvite(); });

        trnfSection.Find("ButtonDuel").GetComponent<Button>().onClick.RemoveAllListeners();
        // Duel and Exchange both show the same localized toast and send nothing.
        trnfSection.Find("ButtonDuel").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            ToastingEvent(Config.instance.Dic["A02_TXT_061"], 0, ToastPosition.Center);
        });

        // Sound comes from an EventTrigger PointerClick entry, not from onClick, so it plays
        // whichever onClick handlers run.
        InsertSoundEvent(trnfSection.Find("ButtonParty"), 1);
        InsertSoundEvent(trnfSection.Find("ButtonDuel"), 1);

        trnfSection.Find("ButtonExchange").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfSection.Find("ButtonExchange").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            ToastingEvent(Config.instance.Dic["A02_TXT_061"], 0, ToastPosition.Center);
        });

        InsertSoundEvent(trnfSection.Find("ButtonExchange"), 1);
    }

    /// <summary>
    /// Fills every section for one hero and spawns its model. heroGearArray must not be null, and
    /// each gear's slot must map to an existing ButtonGear child. The friend and block limits are
    /// captured into the click handlers, so they stay at the values passed here until SettingInfo
    /// runs again.
    /// </summary>
    public void SettingInfo(AccountHero accountHero, int nVIP, int nBattlePower, HeroGear[] heroGearArray, int nFriendType, int nFriendCount, int nBlockCount, int nEnemyCount)
    {
        // Stored for the click handlers and popups that run later; m_nFriendType is also changed
        // by UpdateFriendAdd.
        m_accountHero = accountHero;
        m_nFriendType = nFriendType;

        // Section0
        Transform trnf = m_trnfBg.Find("Section0");
        // The banner template takes the hero's total level as {0} and the name as {1}.
        trnf.Find("ImageBanner/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_001"], accountHero.TotalLevel, accountHero.Name);
        trnf.Find("ImageBPBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_002"], nBattlePower);
        // Shows the SetId of the first enchant set the gear array satisfies, or 0 when none does.
        trnf.Find("BottomGroup/ImageEnchantBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_BTN_001"], GetEquippedHeroEnchantBuff(heroGearArray));
        // The grade SetId is shown minus one, so a returned SetId of 3 is shown as 2 and a
        // returned 0 as -1.
        trnf.Find("BottomGroup/ImageGradeBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_BTN_002"], GetEquippedHeroGearGradeBuff(heroGearArray) - 1);

        trnf.Find("BottomGroup/ImageAchievementBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_BTN_003"], accountHero.AchieveId);
        trnf.Find("BottomGroup/ImageHonorBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_BTN_004"], accountHero.FameId);

        Transform trnfGearSlot;

        // Gear
        List<int> equippedGearList = new List<int>();
        equippedGearList.Clear();
        // Every tier label is hidden first, so slots with no gear in this array stay without a
        // tier; AssembleGear shows the label again through SetTierTextColor for each filled slot.
        for (int i = 0; i < trnf.Find("Gears").childCount; i++)
        {
            Transform trnfGearSlot1 = trnf.Find("Gears").GetChild(i);
            if (trnfGearSlot1.Find("TextTier") != null)
            {
                trnfGearSlot1.Find("TextTier").gameObject.SetActive(false);
            }
        }

        // Gear is placed in array order; the list records the slots used so far so a repeated slot
        // id can be moved on.
        for (int i = 0; i < heroGearArray.Length; i++)
        {
            int slotId = heroGearArray[i].EquippedSlotId;

            // Slot ids 2 and 4 may appear twice; the second gear with the same id goes one slot
            // higher. For example, two gears in slot 4 fill ButtonGear4 and then ButtonGear5.
            if (slotId == 2 || slotId == 4)
            {
                if (equippedGearList.Contains(slotId))
                {
                    slotId++;
                }
            }

            // The slot button is found by name, so slot id 5 needs a child "Gears/ButtonGear5".
            trnfGearSlot = trnf.Find("Gears/ButtonGear" + slotId);
            AssembleGear(trnfGearSlot, heroGearArray[i]);

            equippedGearList.Add(slotId);

            // The loop variable i is shared by all iterations of a for loop, so it is copied
            // first; without the copy every handler would see the final value of i and index past
            // the array.
            int tmpIndex = i;

            trnfGearSlot.GetComponent<Button>().onClick.RemoveAllListeners();
            trnfGearSlot.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // The model camera is hidden before the gear popup opens and shown again by
                // CloseGearPopup through RevivalCamera.
                SleepCamera();
                OpenGearPopup(heroGearArray[tmpIndex]);
            });
            InsertSoundEvent(trnfGearSlot, 1);
            // Only slots that receive gear are made interactable here; other slots keep whatever
            // state the prefab gives them.
            trnfGearSlot.GetComponent<Button>().interactable = true;
        }

        // Section1
        trnf = m_trnfBg.Find("Section1");
        trnf.Find("Info/TextName/Text").GetComponent<Text>().text = accountHero.Name;
        // The job label is the Name of the DefaultCharacterList entry whose CharacterId equals the
        // hero's HeroId.
        trnf.Find("Info/TextJob/Text").GetComponent<Text>().text = Config.instance.DefaultCharacterList.Find(item =>
        {
            return item.CharacterId == accountHero.HeroId;
        }).Name;
        trnf.Find("Info/TextLevel/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_008"], accountHero.TotalLevel);
        trnf.Find("Info/TextGuild/Text").GetComponent<Text>().text = accountHero.GuildName;
        trnf.Find("TextVIP/Text").GetComponent<Text>().text = nVIP.ToString();
        // Player Action
        trnf = m_trnfBg.Find("Section2");
        // Friend and block are rewired on every SettingInfo call, so the captured hero and counts
        // always belong to the latest hero shown.
        trnf.Find("ButtonFriend").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonFriend").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // m_nFriendType is read when the button is clicked, so a change made by
            // UpdateFriendAdd applies at once; nFriendCount is the value captured at setup.
            if (m_nFriendType == 1)
            {
                ToastingEvent(string.Format(Config.instance.Dic["A22_TXT_021"], m_accountHero.Name), 0, ToastPosition.Center);
            }
            else if (nFriendCount >= Config.instance.GameConfig.MaxFriendCount)
            {
                ToastingEvent(string.Format(Config.instance.Dic["A22_TXT_022"], m_accountHero.Name), 0, ToastPosition.Center);
            }
            else
            {
                // Type 1 asks for a friend entry, and the block button below sends type 2 for the
                // same hero.
                SendFriendAdd(accountHero.AccountHeroId, 1);
            }
        });
        trnf.Find("ButtonBlock").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonBlock").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Mirrors the friend branch: already blocked, block list full, or send the request.
            if (m_nFriendType == 2)
            {
                ToastingEvent(string.Format(Config.instance.Dic["A22_TXT_024"], m_accountHero.Name), 0, ToastPosition.Center);
            }
            else if (nBlockCount >= Config.instance.GameConfig.MaxBlockFriendCount)
            {
                ToastingEvent(string.Format(Config.instance.Dic["A22_TXT_025"], m_accountHero.Name), 0, ToastPosition.Center);
            }
            else
            {
                SendFriendAdd(accountHero.AccountHeroId, 2);
            }
        });
        // Both buttons get the click sound after their onClick wiring; it does not depend on which
        // branch runs.
        InsertSoundEvent(trnf.Find("ButtonFriend"), 1);
        InsertSoundEvent(trnf.Find("ButtonBlock"), 1);

        // Init Camera
        InitModelCamera();

        // Character
        CreateModel(accountHero.HeroId, new Vector3(-5.75f, 0f, 0f), new Vector3(0f, 180f, 0f), heroGearArray,
            accountHero.CostumeId, accountHero.CostumeVisible, accountHero.MountTier);
    }

    /// <summary>
    /// Sets a fixed local pose, viewport and orthographic size for the model camera, then activates
    /// the whole character box.
    /// </summary>
    private void InitModelCamera()
	{
		Camera camera = m_trnfCharacterBox.Find("Camera").GetComponent<Camera>();
		camera.transform.localPosition = new Vector3(-3.55f, 1.2f, -10f);
		camera.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		// The viewport rect is in normalized screen units, starting 17 percent from the left and
		// 10 percent from the bottom, with size one by one.
		camera.rect = new Rect(new Vector2(0.17f, 0.1f), new Vector2(1f, 1f));
		camera.orthographicSize = 2f;
        m_trnfCharacterBox.gameObject.SetActive(true);
	}

    /// <summary>
    /// Spawns a fresh model for each call and dresses it through its SwitchEquipment component,
    /// which the prefab must carry.
    /// </summary>
    private void CreateModel(int nCharacterId, Vector3 position, Vector3 rotation, HeroGear[] heroGearArray, int nCostumeId, bool bCostumeVisiable, int nMountTier)
    {
        // For nCharacterId 4 this loads "Characters/Player04"; if the resource is missing,
        // Resources.Load returns null and Instantiate fails.
        Transform prefabCharacter = Resources.Load<Transform>(RESOURCE_PATH_CHARACTERS + RESOURCE_NAME_CHARACTER_MODEL + nCharacterId.ToString(DATA_FORMAT_PLAYER));
		Transform trnf = Object.Instantiate(prefabCharacter, Vector3.zero, Quaternion.identity) as Transform;
		// SetParent keeps the world pose, so the local rotation, position and scale are set
		// afterwards to place the model relative to the character box.
		trnf.transform.SetParent(m_trnfCharacterBox);
		trnf.localEulerAngles = rotation;
		trnf.localPosition = position;
		trnf.localScale = new Vector3 (1f, 1f, 1f);
		SwitchEquipment switchEquipment = trnf.GetComponent<SwitchEquipment>();

        // 승천
        switchEquipment.SetBroom(false, nMountTier);
        
        // Costume
        if(nCostumeId > 0 && bCostumeVisiable)
        {
            switchEquipment.SetCharacterIdx(nCharacterId);
            ChangeWeapon(switchEquipment, heroGearArray);
            switchEquipment.SetCostume(nCostumeId, null);
        }
        else
        {
            // Without a visible costume the model is reset for the character, any costume is
            // removed, and every gear in the array is applied by slot, gear id and enchant level.
            switchEquipment.Init(nCharacterId);
            switchEquipment.RemoveCostume(); // 의상 제거
            for (int i = 0; i < heroGearArray.Length; i++)
            {
                switchEquipment.ChangeEquipment(heroGearArray[i].EquippedSlotId, heroGearArray[i].GearId, heroGearArray[i].EnchantLevel);
            }
        }        
    }

    /// <summary>
    /// Deactivates only the camera object; the models stay in the scene.
    /// </summary>
    private void SleepCamera()
    {
        m_trnfCharacterBox.Find("Camera").gameObject.SetActive(false);
    }

    /// <summary>
    /// Public so outside code can show the model again; both popup close paths in this class call
    /// it.
    /// </summary>
    public void RevivalCamera()
    {
        m_trnfCharacterBox.Find("Camera").gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds the gear info popup from the gui_detail bundle on first use; OpenGearPopup calls it
    /// only while m_bCreateInfo is false.
    /// </summary>
    private void CreateGearPopup()
    {
        RectTransform item = Instantiate(Config.instance.LoadBundleAsset<GameObject>(ASSETBUNDLE_NAME_GUI_DETAIL, RESOURCE_NAME_POPUP_INFO).transform).GetComponent<RectTransform>();

        // The rename matters because transform.Find looks up "PopupInfo" and the instance would
        // otherwise carry a "(Clone)" suffix.
        item.name = "PopupInfo";
        item.SetParent(transform);
        item.anchoredPosition3D = Vector3.zero;
        item.localScale = Vector3.one;
        // Zero offsets make the popup's rect match its anchors inside this object.
        item.offsetMin = Vector2.zero;
        item.offsetMax = Vector2.zero;

        m_bCreateInfo = true;
    }

    /// <summary>
    /// Runs once, right after CreateGearPopup, to fill the static labels of the info and options
    /// panels.
    /// </summary>
    private void InitGearPopupString()
    {
        // ImageEquipmentInfo
        Transform trnf = transform.Find("PopupInfo/ImageEquipmentInfo");
        Transform trnfSection = trnf.Find("Sections");
        trnfSection.Find("ItemSection/TextBattlePower").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_050"];
        trnfSection.Find("QualificationSection/TextQualification").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_279"];
        trnfSection.Find("QualificationSection/TextJob").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_057"];
        trnfSection.Find("QualificationSection/TextLvl").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_058"];
        trnfSection.Find("OptionSection/TextOption").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_056"];
        trnfSection.Find("DisassembleSection/TextDisassemble").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_053"];

        // ImageEquipmentOptions
        trnf = transform.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        trnf.Find("TextOptionChange").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_076"];
        trnf.Find("TextOptionRare").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_109"];
        trnf.Find("TextOptionRare/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_178"];
        trnf.Find("TextOptionElement/TextNo").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_179"];
        trnf.Find("TextOptionBless").GetComponent<Text>().text = Config.instance.Dic["A03_TXT_173"];
    }

    /// <summary>
    /// Fills and shows the gear popup for one gear. The sections run in this order: header and
    /// item, qualification, base options, disassemble, change from the local equipped gear, rare,
    /// element, rune and bless. Rows created here stay under their sections until CloseGearPopup
    /// destroys them, so each open has to be followed by a close to avoid stacking rows.
    /// </summary>
    private void OpenGearPopup(HeroGear heroGear)
    {
        // The popup is built and labeled only on the first open and reused afterwards.
        if(!m_bCreateInfo)
        {
            CreateGearPopup();
            InitGearPopupString();
        }

        // trnfPopupInfo is captured by the close button handler below.
        Transform trnfPopupInfo = transform.Find("PopupInfo");
        Transform trnfContent = transform.Find("PopupInfo/ImageEquipmentOptions/Scroll View/Viewport/Content");
        Transform trnfImageEquipmentInfo = transform.Find("PopupInfo/ImageEquipmentInfo");

        // ImageEquipmentInfo
        int nSectionCount = 1;
        // One dictionary is cleared and refilled for each option section; rows are produced in the
        // order it enumerates.
        Dictionary<Attribute, float> AttributeOptionList = new Dictionary<Attribute, float>();

        trnfImageEquipmentInfo.Find("ItemName").GetComponent<Text>().text = heroGear.ItemName;

        // ItemSection
        Transform trnfSection = trnfImageEquipmentInfo.Find("Sections/ItemSection");
        // Frame sprite by grade and icon by gear id, for example grade 2 and gear 1501 load
        // "grd_02" and "eqmt_1501".
        trnfSection.Find("Item/ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_GRADE_PREFIX + heroGear.Grade.ToString(DATA_FORMAT_GEAR));
        trnfSection.Find("Item/ImageEquipment").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_ICON_PREFIX + heroGear.GearId);

        // Writes and shows the tier label with its outline.
        SetTierTextColor(trnfSection.Find("Item/TextCount"), heroGear.Tier);

        // The bless overlay uses "opt_" plus the two digit grade and appears only when the gear
        // has a positive bless total.
        if (GetIsBlessed(heroGear))
        {
            trnfSection.Find("Item/ImageOption").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_GRADE_BLESSED_PREFIX + heroGear.Grade.ToString(DATA_FORMAT_GEAR));
            trnfSection.Find("Item/ImageOption").gameObject.SetActive(true);
        }
        else
        {
            trnfSection.Find("Item/ImageOption").gameObject.SetActive(false);
        }

        trnfSection.Find("Item/ImageEquipment").gameObject.SetActive(true);
        // The belong marker follows heroGear.Owned directly.
        trnfSection.Find("Item/ImageBelong").gameObject.SetActive(heroGear.Owned);
        trnfSection.Find("TextBattlePower/Text").GetComponent<Text>().text = heroGear.BattlePoint.ToString();
        trnfSection.Find("TextTier").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_051"], heroGear.ItemColor, heroGear.Tier, heroGear.GradeName);

        // Hand and weapon type labels are shown only for category 1 gear, for example GearType
        // 103.
        if (heroGear.GearType / CATEGORY_GEAR_TYPE == CATEGORY_GEAR_NUMBER_WEAPON)
        {
            trnfSection.Find("TextHand").GetComponent<Text>().text = heroGear.TwoHand ? Config.instance.Dic["A03_TXT_206"] : Config.instance.Dic["A03_TXT_205"];
            trnfSection.Find("TextWeapon").GetComponent<Text>().text = heroGear.GearTypeName;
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

        // QualificationSection
        trnfSection = trnfImageEquipmentInfo.Find("Sections/QualificationSection");

        // The job label is white for common gear (CharacterId 0) and for gear of the local
        // selected character, and red for any other character.
        if (heroGear.CharacterId == 0) // Common
        {
            trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(COLOR_WHITE);
            trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(COLOR_WHITE);
        }
        else if (heroGear.CharacterId == Config.instance.SelectedPlayCharacter.CharacterId) // Playable Character
        {
            trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(COLOR_WHITE);
            trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(COLOR_WHITE);
        }
        else // Others Character
        {
            trnfSection.Find("TextJob").GetComponent<Text>().color = GetColor32(COLOR_RED);
            trnfSection.Find("TextJob/Text").GetComponent<Text>().color = GetColor32(COLOR_RED);
        }
        trnfSection.Find("TextJob/Text").GetComponent<Text>().text = heroGear.CharacterName;

        // The level label turns red when the required level is above the local selected
        // character's TotalLevel; equal counts as met.
        if (heroGear.RequiredHeroLevel > Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            trnfSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(COLOR_RED);
            trnfSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(COLOR_RED);
        }
        else
        {
            trnfSection.Find("TextLvl").GetComponent<Text>().color = GetColor32(COLOR_WHITE);
            trnfSection.Find("TextLvl/Text").GetComponent<Text>().color = GetColor32(COLOR_WHITE);
        }
        trnfSection.Find("TextLvl/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_187"], heroGear.RequiredHeroLevel.ToString());

        // Two requirement rows exist; the counter tells whether TextStat1 is still free. Both rows
        // are hidden first so a gear with fewer requirements does not show stale ones.
        nSectionCount = 0;
        trnfSection.Find("TextStat1").gameObject.SetActive(false);
        trnfSection.Find("TextStat2").gameObject.SetActive(false);

        // Each stat is handled the same way: skipped when its requirement is zero, and colored red
        // when the local character's stat is lower.
        if (heroGear.RequiredStrength > 0)
        {
            string sColor = "FFFFFF";
            if (heroGear.RequiredStrength > Config.instance.SelectedPlayCharacter.CharacterStrength)
            {
                sColor = "FF0000";
            }

            // The first positive requirement goes to TextStat1 and each later one writes
            // TextStat2, so with three or more requirements the last one checked is what TextStat2
            // shows.
            if (nSectionCount == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(ATTR_ID_STRENGTH));
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStrength);
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(ATTR_ID_STRENGTH));
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStrength);
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            nSectionCount++;
        }
        if (heroGear.RequiredAgility > 0)
        {
            string sColor = "FFFFFF";
            if (heroGear.RequiredAgility > Config.instance.SelectedPlayCharacter.CharacterAgility)
            {
                sColor = "FF0000";
            }

            if (nSectionCount == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(ATTR_ID_AGILITY));
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredAgility);
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(ATTR_ID_AGILITY));
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredAgility);
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            nSectionCount++;
        }
        if (heroGear.RequiredIntelligence > 0)
        {
            string sColor = "FFFFFF";
            if (heroGear.RequiredIntelligence > Config.instance.SelectedPlayCharacter.CharacterIntelligence)
            {
                sColor = "FF0000";
            }

            if (nSectionCount == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(ATTR_ID_INTELLIGENCE));
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredIntelligence);
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(ATTR_ID_INTELLIGENCE));
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredIntelligence);
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
            nSectionCount++;
        }
        // Stamina is checked last, so its block does not need to advance the counter.
        if (heroGear.RequiredStamina > 0)
        {
            string sColor = "FFFFFF";
            if (heroGear.RequiredStamina > Config.instance.SelectedPlayCharacter.CharacterStamina)
            {
                sColor = "FF0000";
            }

            if (nSectionCount == 0)
            {
                trnfSection.Find("TextStat1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(ATTR_ID_STAMINA));
                trnfSection.Find("TextStat1/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStamina);
                trnfSection.Find("TextStat1").gameObject.SetActive(true);
            }
            else
            {
                trnfSection.Find("TextStat2").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_278"], sColor, Config.instance.GetAttrName(ATTR_ID_STAMINA));
                trnfSection.Find("TextStat2/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_211"], sColor, heroGear.RequiredStamina);
                trnfSection.Find("TextStat2").gameObject.SetActive(true);
            }
        }

        // OptionSection
        trnfSection = trnfImageEquipmentInfo.Find("Sections/OptionSection");

        // Base option rows are numbered from 1, matching the child names TextOpt1 to TextOpt3.
        nSectionCount = 1;
        AttributeOptionList.Clear();
        AttributeOptionList.Add(Attribute.Strength, heroGear.Strength);
        AttributeOptionList.Add(Attribute.Agility, heroGear.Agility);
        AttributeOptionList.Add(Attribute.Intelligence, heroGear.Intelligence);
        AttributeOptionList.Add(Attribute.Stamina, heroGear.Stamina);
        AttributeOptionList.Add(Attribute.MaxHp, heroGear.MaxHp);
        AttributeOptionList.Add(Attribute.MaxMp, heroGear.MaxMp);
        AttributeOptionList.Add(Attribute.PhysicalOffense, heroGear.PhysicalOffense);
        AttributeOptionList.Add(Attribute.MagicalOffense, heroGear.MagicalOffense);
        AttributeOptionList.Add(Attribute.PhysicalDefense, heroGear.PhysicalDefense);
        AttributeOptionList.Add(Attribute.MagicalDefense, heroGear.MagicalDefense);
        AttributeOptionList.Add(Attribute.Accuracy, heroGear.Accuracy);
        AttributeOptionList.Add(Attribute.Dodge, heroGear.Dodge);
        AttributeOptionList.Add(Attribute.Critical, heroGear.Critical);
        AttributeOptionList.Add(Attribute.Block, heroGear.Block);
        AttributeOptionList.Add(Attribute.AttackSpeed, heroGear.AttackSpeed);
        AttributeOptionList.Add(Attribute.MoveSpeed, heroGear.MoveSpeed);
        AttributeOptionList.Add(Attribute.PhysicalOffenseAmp, heroGear.PhysicalOffenseAmp);
        AttributeOptionList.Add(Attribute.MagicalOffenseAmp, heroGear.MagicalOffenseAmp);
        AttributeOptionList.Add(Attribute.PhysicalDefenseAmp, heroGear.PhysicalDefenseAmp);
        AttributeOptionList.Add(Attribute.MagicalDefenseAmp, heroGear.MagicalDefenseAmp);
        AttributeOptionList.Add(Attribute.HpAmp, heroGear.HpAmp);

        // All three rows are hidden first, so a gear with fewer positive stats leaves the rest
        // hidden.
        for (int i = 1; i < OPTION_RATE_COUNT + 1; i++)
        {
            trnfSection.Find("TextOpt" + i).gameObject.SetActive(false);
        }

        // Zero and negative values are skipped; with Strength 10, Agility 0 and Intelligence 5 the
        // rows become TextOpt1 for Strength and TextOpt2 for Intelligence.
        foreach (var result in AttributeOptionList)
        {
            if (result.Value > 0)
            {
                AssembleInfoOpt(trnfSection.Find("TextOpt" + nSectionCount), (int)result.Key, result.Value);
                trnfSection.Find("TextOpt" + nSectionCount).gameObject.SetActive(true);
                nSectionCount++;
                // The loop stops once the counter reaches 4, when all three rows are used.
                if (nSectionCount >= OPTION_RATE_COUNT + 1)
                {
                    break;
                }
            }
        }

        // DisassembleSection
        trnfSection = trnfImageEquipmentInfo.Find("Sections/DisassembleSection");
        // The format adds group separators and keeps a single zero, so 1234567 shows as
        // "1,234,567" and 0 as "0".
        trnfSection.Find("TextDisassemble/Text").GetComponent<Text>().text = heroGear.MagicPowderCount.ToString("#,###,##0");

        // ImageEquipmentOptions
        trnfSection = trnfContent;

        // Change Option
        HeroGear changedGear = null;

        // Looks for the local selected character's gear in the slot this gear occupies; if none is
        // found, the change section is hidden.
        if (Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.SlotId == heroGear.EquippedSlotId) != null)
        {
            changedGear = Config.instance.SelectedPlayCharacter.EquippedHeroGearList.Find(gear => gear.SlotId == heroGear.EquippedSlotId).HeroGear;
        }

        if (changedGear != null)
        {
            // Each entry is this gear's total minus the local equipped gear's total. A positive
            // result means this gear is higher in that stat.
            AttributeOptionList.Clear();
            AttributeOptionList.Add(Attribute.Strength, heroGear.TotalStrength - changedGear.TotalStrength);
            AttributeOptionList.Add(Attribute.Agility, heroGear.TotalAgility - changedGear.TotalAgility);
            AttributeOptionList.Add(Attribute.Intelligence, heroGear.TotalIntelligence - changedGear.TotalIntelligence);
            AttributeOptionList.Add(Attribute.Stamina, heroGear.TotalStamina - changedGear.TotalStamina);
            AttributeOptionList.Add(Attribute.MaxHp, heroGear.TotalMaxHp - changedGear.TotalMaxHp);
            AttributeOptionList.Add(Attribute.MaxMp, heroGear.TotalMaxMp - changedGear.TotalMaxMp);
            AttributeOptionList.Add(Attribute.PhysicalOffense, heroGear.TotalPhysicalOffense - changedGear.TotalPhysicalOffense);
            AttributeOptionList.Add(Attribute.MagicalOffense, heroGear.TotalMagicalOffense - changedGear.TotalMagicalOffense);
            AttributeOptionList.Add(Attribute.PhysicalDefense, heroGear.TotalPhysicalDefense - changedGear.TotalPhysicalDefense);
            AttributeOptionList.Add(Attribute.MagicalDefense, heroGear.TotalMagicalDefense - changedGear.TotalMagicalDefense);
            AttributeOptionList.Add(Attribute.Accuracy, heroGear.TotalAccuracy - changedGear.TotalAccuracy);
            AttributeOptionList.Add(Attribute.Dodge, heroGear.TotalDodge - changedGear.TotalDodge);
            AttributeOptionList.Add(Attribute.Critical, heroGear.TotalCritical - changedGear.TotalCritical);
            AttributeOptionList.Add(Attribute.Block, heroGear.TotalBlock - changedGear.TotalBlock);
            AttributeOptionList.Add(Attribute.AttackSpeed, heroGear.TotalAttackSpeed - changedGear.TotalAttackSpeed);
            AttributeOptionList.Add(Attribute.MoveSpeed, heroGear.TotalMoveSpeed - changedGear.TotalMoveSpeed);
            // Amp totals are multiplied by the scale before display, so a difference of 0.02 is
            // passed on as 200.
            AttributeOptionList.Add(Attribute.PhysicalOffenseAmp, (heroGear.TotalPhysicalOffenseAmp - changedGear.TotalPhysicalOffenseAmp) * APPLYRATE_PERCENTAGE);
            AttributeOptionList.Add(Attribute.MagicalOffenseAmp, (heroGear.TotalMagicalOffenseAmp - changedGear.TotalMagicalOffenseAmp) * APPLYRATE_PERCENTAGE);
            AttributeOptionList.Add(Attribute.HpAmp, (heroGear.TotalHpAmp - changedGear.TotalHpAmp) * APPLYRATE_PERCENTAGE);
            AttributeOptionList.Add(Attribute.MpAmp, (heroGear.TotalMpAmp - changedGear.TotalMpAmp) * APPLYRATE_PERCENTAGE);
            AttributeOptionList.Add(Attribute.HpPerSecond, heroGear.TotalHpPerSecond - changedGear.TotalHpPerSecond);
            AttributeOptionList.Add(Attribute.MpPerSecond, heroGear.TotalMpPerSecond - changedGear.TotalMpPerSecond);
            AttributeOptionList.Add(Attribute.HpPerHit, heroGear.TotalHpPerHit - changedGear.TotalHpPerHit);
            AttributeOptionList.Add(Attribute.MpPerHit, heroGear.TotalMpPerHit - changedGear.TotalMpPerHit);
            AttributeOptionList.Add(Attribute.AddDamage, heroGear.TotalAddDamage - changedGear.TotalAddDamage);
            AttributeOptionList.Add(Attribute.DamageReduction, heroGear.TotalDamageReduction - changedGear.TotalDamageReduction);
            AttributeOptionList.Add(Attribute.DamageReflex, heroGear.TotalOptDamageReflex - changedGear.TotalOptDamageReflex);
            AttributeOptionList.Add(Attribute.AllStat, heroGear.TotalAllStat - changedGear.TotalAllStat);
            
            // Gains get green rows and losses red rows under TextOptionChange; zero differences
            // add no row.
            foreach (var result in AttributeOptionList)
            {
                if (result.Value > 0)
                {
                    CreateInfoOpt(trnfContent.Find("TextOptionChange"), (int)result.Key, result.Value, COLOR_GREEN);
                }
                else if (result.Value < 0)
                {
                    CreateInfoOpt(trnfContent.Find("TextOptionChange"), (int)result.Key, result.Value, COLOR_RED);
                }
            }
            trnfContent.Find("TextOptionChange").gameObject.SetActive(true);
            trnfContent.Find("ImageSplit1").gameObject.SetActive(true);
        }
        else
        {
            trnfContent.Find("TextOptionChange").gameObject.SetActive(false);
            trnfContent.Find("ImageSplit1").gameObject.SetActive(false);
        }

        // Rare Option
        if (heroGear.Grade > 1)
        {
            nSectionCount = 0;
            AttributeOptionList.Clear();
            AttributeOptionList.Add(Attribute.Strength, heroGear.OptStrength);
            AttributeOptionList.Add(Attribute.Agility, heroGear.OptAgility);
            AttributeOptionList.Add(Attribute.Intelligence, heroGear.OptIntelligence);
            AttributeOptionList.Add(Attribute.Stamina, heroGear.OptStamina);
            AttributeOptionList.Add(Attribute.MaxHp, heroGear.OptMaxHp);
            AttributeOptionList.Add(Attribute.MaxMp, heroGear.OptMaxMp);
            AttributeOptionList.Add(Attribute.PhysicalOffense, heroGear.OptPhysicalOffense);
            AttributeOptionList.Add(Attribute.MagicalOffense, heroGear.OptMagicalOffense);
            AttributeOptionList.Add(Attribute.PhysicalDefense, heroGear.OptPhysicalDefense);
            AttributeOptionList.Add(Attribute.MagicalDefense, heroGear.OptMagicalDefense);
            AttributeOptionList.Add(Attribute.Accuracy, heroGear.OptAccuracy);
            AttributeOptionList.Add(Attribute.Dodge, heroGear.OptDodge);
            AttributeOptionList.Add(Attribute.Critical, heroGear.OptCritical);
            AttributeOptionList.Add(Attribute.Block, heroGear.OptBlock);
            AttributeOptionList.Add(Attribute.AttackSpeed, heroGear.OptAttackSpeed);
            AttributeOptionList.Add(Attribute.MoveSpeed, heroGear.OptMoveSpeed);
            AttributeOptionList.Add(Attribute.PhysicalOffenseAmp, heroGear.OptPhysicalOffenseAmp);
            AttributeOptionList.Add(Attribute.MagicalOffenseAmp, heroGear.OptMagicalOffenseAmp);
            AttributeOptionList.Add(Attribute.HpAmp, heroGear.OptHpAmp);
            AttributeOptionList.Add(Attribute.MpAmp, heroGear.OptMpAmp);
            AttributeOptionList.Add(Attribute.HpPerSecond, heroGear.OptHpPerSecond);
            AttributeOptionList.Add(Attribute.MpPerSecond, heroGear.OptMpPerSecond);
            AttributeOptionList.Add(Attribute.HpPerHit, heroGear.OptHpPerHit);
            AttributeOptionList.Add(Attribute.MpPerHit, heroGear.OptMpPerHit);
            AttributeOptionList.Add(Attribute.AddDamage, heroGear.OptAddDamage);
            AttributeOptionList.Add(Attribute.DamageReduction, heroGear.OptDamageReduction);
            AttributeOptionList.Add(Attribute.DamageReflex, heroGear.OptDamageReflex);
            AttributeOptionList.Add(Attribute.AllStat, heroGear.OptAllStat);
            // The counter tracks how many rare rows were created, so TextNo is shown only when
            // none were.
            foreach (var result in AttributeOptionList)
            {
                if (result.Value > 0)
                {
                    CreateInfoOpt(trnfContent.Find("TextOptionRare"), (int)result.Key, result.Value);
                    nSectionCount++;
                }
            }
            if (nSectionCount > 0)
            {
                trnfContent.Find("TextOptionRare/TextNo").gameObject.SetActive(false);
            }
            else
            {
                trnfContent.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
            }
        }
        else
        {
            trnfContent.Find("TextOptionRare/TextNo").gameObject.SetActive(true);
        }

        // Element Option
        Transform trnfText = trnfContent.Find("TextOptionElement");
        // The element section appears only for gear with element enchant enabled; its title shows
        // the current level over the grade's maximum.
        if (heroGear.attrEnchantEnabled)
        {
            // The maximum comes from the GradeList entry whose GradeId matches this gear's grade.
            int maxEnchantLevel = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade).MaxGearAttrEnchantLevel;            
            trnfText.GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_138"], heroGear.AttrEnchantLevel, maxEnchantLevel);
            trnfText.gameObject.SetActive(true);
            trnfContent.Find("ImageSplit2").gameObject.SetActive(true);

            // At level 0 the placeholder is shown and both attribute rows are hidden.
            if (heroGear.AttrEnchantLevel == 0)
            {
                trnfText.Find("TextNo").gameObject.SetActive(true);
                for (int i = 0; i < 2; i++)
                {
                    trnfText.Find("TextAttr" + i).gameObject.SetActive(false);
                }
            }
            else
            {
                trnfText.Find("TextNo").gameObject.SetActive(false);
                // Only the first two entries of the list are shown, in TextAttr0 and TextAttr1; a
                // missing entry leaves its row hidden.
                List<GearAttrEnchantLevelAttr> listGearAttrEnchantLevelAttr = heroGear.GetGearAttrEnchantLevelAttrList();
                for (int i = 0; i < 2; i++)
                {
                    if (i < listGearAttrEnchantLevelAttr.Count)
                    {
                        Transform trnfRate = trnfText.Find("TextAttr" + i);
                        trnfRate.gameObject.SetActive(true);
                        trnfRate.GetComponent<Text>().text = Config.instance.GetAttrName(listGearAttrEnchantLevelAttr[i].AttrId);
                        // The icon name comes from the material item id of the gear type's
                        // GearTypeList entry, taken modulo 100.
                        trnfRate.Find("Image").GetComponent<Image>().sprite =
                            Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_ELEMENT_ICON_PREFIX +
                            Config.instance.GearTypeList.Find(a => a.GearTypeId == heroGear.GearType).AttrEnchantMaterialItemId % CATEGORY_ELEMENT_GEAR);

                        trnfRate.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(listGearAttrEnchantLevelAttr[i].AttrId, listGearAttrEnchantLevelAttr[i].Value));
                    }
                    else
                    {
                        trnfText.Find("TextAttr" + i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            trnfText.gameObject.SetActive(false);
            trnfContent.Find("ImageSplit2").gameObject.SetActive(false);
        }

        // The rune section needs the gear's flag and its grade's flag to both be set; otherwise
        // the section and its divider are hidden.
        Transform trnfTextOptionPiercing = trnfContent.Find("TextOptionPiercing");
        Grade grade = Config.instance.GradeList.Find(a => a.GradeId == heroGear.Grade);

        if (heroGear.RuneEnchantEnabled && grade.RuneEnchantEnabled)
        {
            trnfTextOptionPiercing.gameObject.SetActive(true);
            trnfContent.Find("ImageSplit3").gameObject.SetActive(true);
            trnfTextOptionPiercing.GetComponent<Text>().text = Config.instance.Dic["A03_TXT_401"];

            // Every rune defined for this gear type gets a row, whether or not the gear has it.
            List<GearTypeRune> listRune = Config.instance.GearTypeRuneList.FindAll(a => a.GearType == heroGear.GearType);

            trnfContent.Find("ImageSplit3").gameObject.SetActive(true);
            trnfTextOptionPiercing.gameObject.SetActive(true);

            // Rows shown for an earlier gear with more runes are hidden first.
            for (int i = 0; i < trnfTextOptionPiercing.childCount; i++)
            {
                if (trnfTextOptionPiercing.GetChild(i).name.StartsWith("TextP"))
                {
                    trnfTextOptionPiercing.GetChild(i).gameObject.SetActive(false);
                }
            }

            // Row i uses the child "TextP" + i, so the prefab must hold as many TextP rows as the
            // gear type has runes.
            for (int i = 0; i < listRune.Count; i++)
            {
                Transform trnfRate = trnfTextOptionPiercing.Find("TextP" + i);
                trnfRate.gameObject.SetActive(true);

                // A rune the gear has shows its own attribute and value; an unfilled rune falls to
                // the else branch, which shows "0".
                HeroGearRune heroGearRune = heroGear.HeroGearRuneList.Find(a => a.RuneId == listRune[i].RuneId);

                if (heroGearRune != null)
                {
                    trnfRate.GetComponent<Text>().text = Config.instance.GetAttrName(heroGearRune.AttrId);

                    GearRune g = Config.instance.GearRuneList.Find(a => a.RuneId == heroGearRune.RuneId);
                    trnfRate.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_RUNE_ICON_PREFIX + g.MaterialItemId % CATEGORY_ELEMENT_GEAR);
                    trnfRate.Find("Text").GetComponent<Text>().text = Config.instance.FormatAttributeValue(heroGearRune.AttrId, heroGearRune.Value);

                    // The cap text is looked up by gear id, grade and rune id together; without a
                    // match, or with a cap of zero or less, the fixed localized text replaces it.
                    GearRuneEnchantSetting setting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == heroGearRune.RuneId);

                    if (setting != null)
                    {
                        trnfRate.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(heroGearRune.AttrId, setting.MaxValue));
                        if (setting.MaxValue <= 0)
                        {
                            trnfRate.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        trnfRate.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
                else
                {
                    // For an unfilled rune the attribute label and icon come from the GearRuneList
                    // definition instead of the gear.
                    GearRune g = Config.instance.GearRuneList.Find(a => a.RuneId == listRune[i].RuneId);
                    trnfRate.GetComponent<Text>().text = Config.instance.GetAttrName(g.AttrId);
                    trnfRate.Find("Image").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_RUNE_ICON_PREFIX + g.MaterialItemId % CATEGORY_ELEMENT_GEAR);
                    trnfRate.Find("Text").GetComponent<Text>().text = "0";
                    GearRuneEnchantSetting setting = Config.instance.GearRuneEnchantSettingList.Find(a => a.GearId == heroGear.GearId && a.Grade == heroGear.Grade && a.RuneId == listRune[i].RuneId);

                    if (setting != null)
                    {
                        trnfRate.Find("TextMax").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_398"], Config.instance.FormatAttributeValue(g.AttrId, setting.MaxValue));
                        if (setting.MaxValue <= 0)
                        {
                            trnfRate.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                        }
                    }
                    else
                    {
                        trnfRate.Find("TextMax").GetComponent<Text>().text = Config.instance.Dic["A05_TXT_236"];
                    }
                }
            }
        }
        else
        {
            trnfTextOptionPiercing.gameObject.SetActive(false);
            trnfContent.Find("ImageSplit3").gameObject.SetActive(false);
        }

        // Bless Option
        AttributeOptionList.Clear();
        AttributeOptionList.Add(Attribute.Strength, heroGear.BlessStrength);
        AttributeOptionList.Add(Attribute.Agility, heroGear.BlessAgility);
        AttributeOptionList.Add(Attribute.Intelligence, heroGear.BlessIntelligence);
        AttributeOptionList.Add(Attribute.Stamina, heroGear.BlessStamina);
        AttributeOptionList.Add(Attribute.Critical, heroGear.BlessCritical);
        if (GetIsBlessed(heroGear))
        {
            bool bFirstBless = true;
            foreach (var result in AttributeOptionList)
            {
                if (result.Value > 0)
                {
                    // The first positive bless value reuses the fixed TextBless row; each further
                    // one is a new row that CloseGearPopup later removes by its "TextOpt" name.
                    if (bFirstBless)
                    {
                        AssembleInfoOpt(trnfContent.Find("TextOptionBless/TextBless"), (int)result.Key, result.Value);
                        bFirstBless = false;
                    }
                    else
                    {
                        CreateInfoOpt(trnfContent.Find("TextOptionBless"), (int)result.Key, result.Value);
                    }
                }
            }
            trnfContent.Find("TextOptionBless").gameObject.SetActive(true);
            trnfContent.Find("ImageSplit4").gameObject.SetActive(true);
        }
        else
        {
            trnfContent.Find("TextOptionBless").gameObject.SetActive(false);
            trnfContent.Find("ImageSplit4").gameObject.SetActive(false);
        }

        // Activate GearInfo Popup
        transform.Find("PopupInfo").gameObject.SetActive(true);
        transform.Find("PopupInfo/ImageEquipmentOptions").gameObject.SetActive(true);
        transform.Find("PopupInfo/ImageEquipmentInfo").gameObject.SetActive(true);

        // Close Btn
        trnfImageEquipmentInfo.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfImageEquipmentInfo.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            CloseGearPopup(trnfPopupInfo);
            PlaySound(SND_NAME_BTN);
        });
        InsertSoundEvent(trnfImageEquipmentInfo.Find("ButtonClose"), 1);
    }

    /// <summary>
    /// Removes the rows created during OpenGearPopup, resets the scroll, hides the popup and shows
    /// the model camera again.
    /// </summary>
    private void CloseGearPopup(Transform trnf)
    {
        // ImageEquipmentOptions
        Transform trnfContent = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionChange");
        // Destroy is deferred until later in the frame, so the child count stays the same and
        // indexing through it is stable.
        for (int i = 0; i < trnfContent.childCount; i++)
        {
            Destroy(trnfContent.GetChild(i).gameObject);
        }
        trnfContent = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionRare");
        for (int i = 0; i < trnfContent.childCount; i++)
        {
            // Under TextOptionRare only the fixed "Button" and "TextNo" children are kept; every
            // other child was created by CreateInfoOpt.
            if(trnfContent.GetChild(i).name == "Button" || trnfContent.GetChild(i).name == "TextNo")
            {
                continue;
            }
            Destroy(trnfContent.GetChild(i).gameObject);
        }
        trnfContent = trnf.Find("ImageEquipmentOptions/Scroll View/Viewport/Content/TextOptionBless");
        for (int i = 0; i < trnfContent.childCount; i++)
        {
            // Under TextOptionBless only generated rows are removed, identified by the "TextOpt"
            // prefix that CreateInfoOpt gives them, so the fixed TextBless row stays.
            if (trnfContent.GetChild(i).name.StartsWith("TextOpt"))
            {
                Destroy(trnfContent.GetChild(i).gameObject);
            }
        }

        // ScrollRect
        trnf.Find("ImageEquipmentOptions/Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;

        trnf.gameObject.SetActive(false);
        trnf.Find("ImageEquipmentOptions").gameObject.SetActive(false);
        trnf.Find("ImageEquipmentInfo").gameObject.SetActive(false);

        // Camera
        RevivalCamera();
    }

    /// <summary>
    /// Fills an existing row with the attribute name and the absolute value formatted for that
    /// attribute.
    /// </summary>
    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue)
    {
        trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    /// <summary>
    /// Colored variant: the label is wrapped in a color tag, and the value uses one localized
    /// template for positive values and another for negative ones, both given the hex color and the
    /// absolute value. A zero value leaves the value text unchanged.
    /// </summary>
    private void AssembleInfoOpt(Transform trnfOpt, int nAttributeId, float nOptValue, int nColor)
    {
        trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        if(nOptValue > 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if(nOptValue < 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }

    /// <summary>
    /// Creates a new row from m_trnfTextOpt under trnfParent and fills it like AssembleInfoOpt.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue)
    {
        Transform trnfOpt = Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
        RectTransform rect = trnfOpt.GetComponent<RectTransform>();

        rect.SetParent(trnfParent);
        // The "TextOpt" name prefix is what CloseGearPopup matches when clearing bless rows, for
        // example attribute 5 gives "TextOpt5".
        rect.name = "TextOpt" + nAttributeId;
        rect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        // The offsets and reset scale and rotation make the copy sit in the parent's layout like
        // the template row.
        rect.offsetMax = new Vector2(0f, 1f);
        rect.offsetMin = new Vector2(0f, 1f);
        rect.localScale = new Vector3(1f, 1f, 1f);
        rect.localEulerAngles = new Vector3(0f, 0f, 0f);

        trnfOpt.GetComponent<Text>().text = Config.instance.GetAttrName(nAttributeId);
        trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_207"], Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
    }

    /// <summary>
    /// Same as the plain version, plus coloring by nColor. GetHexColor knows only bronze, green and
    /// red, and the change section passes green or red.
    /// </summary>
    private void CreateInfoOpt(Transform trnfParent, int nAttributeId, float nOptValue, int nColor)
    {
        Transform trnfOpt = Instantiate(m_trnfTextOpt, trnfParent.position, Quaternion.identity) as Transform;
        RectTransform rect = trnfOpt.GetComponent<RectTransform>();

        rect.SetParent(trnfParent);
        rect.name = "TextOpt" + nAttributeId;
        rect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        rect.offsetMax = new Vector2(0f, 1f);
        rect.offsetMin = new Vector2(0f, 1f);
        rect.localScale = new Vector3(1f, 1f, 1f);
        rect.localEulerAngles = new Vector3(0f, 0f, 0f);

        trnfOpt.GetComponent<Text>().text = CoverColorToString(nColor, Config.instance.GetAttrName(nAttributeId));

        // When nOptValue is zero the value text keeps the template's text.
        if(nOptValue > 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_209"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
        else if(nOptValue < 0)
        {
            trnfOpt.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A03_TXT_210"], GetHexColor(nColor), Config.instance.FormatAttributeValue(nAttributeId, Mathf.Abs(nOptValue)));
        }
    }

    /// <summary>
    /// Builds the alert popup from the gui_detail bundle once, renamed so "PopupAlert/..." lookups
    /// resolve.
    /// </summary>
    private void CreateAlertPopup()
    {
        RectTransform item = Instantiate(Config.instance.LoadBundleAsset<GameObject>(ASSETBUNDLE_NAME_GUI_DETAIL, RESOURCE_NAME_POPUP_ALERT).transform).GetComponent<RectTransform>();

        item.name = "PopupAlert";
        item.SetParent(transform);
        item.anchoredPosition3D = Vector3.zero;
        item.localScale = Vector3.one;
        item.offsetMin = Vector2.zero;
        item.offsetMax = Vector2.zero;

        m_bCreateAlert = true;
    }

    /// <summary>
    /// Fills the alert title and cancel button text; runs once, right after CreateAlertPopup.
    /// </summary>
    private void InitAlertPopupString()
    {
        Transform trnf = transform.Find("PopupAlert/PopupBackground");
        trnf.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A22_NAME_003"];
        trnf.Find("ButtonCancel/Text").GetComponent<Text>().text = Config.instance.Dic["A22_BTN_013"];
    }

    /// <summary>
    /// Shows the alert with the exchange message and starts the countdown. The button listeners are
    /// added without clearing, so each open must be followed by CloseExchangeRequestPopup, which
    /// removes them.
    /// </summary>
    private void OpenExchangeRequestPopup()
    {
        if(!m_bCreateAlert)
        {
            CreateAlertPopup();
            InitAlertPopupString();
        }

        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");
        trnfPopupAlert.Find("Display/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_012"], m_accountHero.Name) + "\n" + Config.instance.Dic["A22_TXT_013"];

        // Started by method name, because StopCoroutine with a string can only stop coroutines
        // that were started with that string.
        StartCoroutine("ICountDown", trnfPopupAlert.Find("Display/Text/ImageTime/TextCount"));

        trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            CloseExchangeRequestPopup();
        });
        trnfPopupAlert.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            CancelExchangeRequestPopup();
        });

        InsertSoundEvent(trnfPopupAlert.Find("ButtonClose"), 1);
        InsertSoundEvent(trnfPopupAlert.Find("ButtonCancel"), 1);

        // PopupBackground's parent is the PopupAlert root, which is the object shown and hidden.
        trnfPopupAlert.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops the countdown, removes the listeners added on open, hides the alert and shows the
    /// model camera again.
    /// </summary>
    private void CloseExchangeRequestPopup()
    {
        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");

        StopCoroutine("ICountDown");

        trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupAlert.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupAlert.parent.gameObject.SetActive(false);
        RevivalCamera();
    }

    /// <summary>
    /// Cancel does the same work as close.
    /// </summary>
    private void CancelExchangeRequestPopup()
    {
        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");
        CloseExchangeRequestPopup();
    }

    /// <summary>
    /// Same flow as the exchange alert with the duel message texts; it shares the alert instance
    /// and the ICountDown coroutine.
    /// </summary>
    private void OpenDuelRequestPopup()
    {
        if (!m_bCreateAlert)
        {
            CreateAlertPopup();
            InitAlertPopupString();
        }

        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");
        trnfPopupAlert.Find("Display/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_031"], m_accountHero.Name) + "\n" + Config.instance.Dic["A22_TXT_032"];

        StartCoroutine("ICountDown", trnfPopupAlert.Find("Display/Text/ImageTime/TextCount"));

        trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            CloseDuelRequestPopup();
        });
        trnfPopupAlert.Find("ButtonCancel").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            CancelDuelRequestPopup();
        });

        InsertSoundEvent(trnfPopupAlert.Find("ButtonClose"), 1);
        InsertSoundEvent(trnfPopupAlert.Find("ButtonCancel"), 1);

        trnfPopupAlert.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Performs the same steps as CloseExchangeRequestPopup.
    /// </summary>
    private void CloseDuelRequestPopup()
    {
        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");

        StopCoroutine("ICountDown");

        trnfPopupAlert.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupAlert.Find("ButtonCancel").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfPopupAlert.parent.gameObject.SetActive(false);
        RevivalCamera();
    }

    private void CancelDuelRequestPopup()
    {
        Transform trnfPopupAlert = transform.Find("PopupAlert/PopupBackground");
        CloseDuelRequestPopup();
    }

    /// <summary>
    /// Counts down once per second, then closes the alert through the exchange cancel path. That
    /// path performs the same steps as the duel close, so it ends either kind of request.
    /// </summary>
    IEnumerator ICountDown(Transform trnfText)
    {
        // Shows 10 down to 0, which is eleven values, and waits one second after each, so the
        // alert closes about eleven seconds after it opens.
        for (int i = 10; i >= 0; i--)
        {
            trnfText.GetComponent<Text>().text = string.Format(Config.instance.Dic["A22_TXT_014"], i);
            yield return new WaitForSeconds(1f);
        }

        CancelExchangeRequestPopup();
    }

    /// <summary>
    /// 강화 장비로 얻게되는 버프 SetId 리턴
    /// </summary>
    public int GetEquippedHeroEnchantBuff(HeroGear[] heroGears)
    {
        // Sets are checked in list order and the first one met wins. For a set needing 3 gears at
        // enchant level 5 or more, gears at 7, 5 and 2 count only 2, so the next set is tried.
        for (int i = 0; i < Config.instance.EquippedGearEnchantSetList.Count; i++)
        {
            int equippedCount = 0;

            for (int j = 0; j < heroGears.Length; j++)
            {
                if (heroGears[j].EnchantLevel >= Config.instance.EquippedGearEnchantSetList[i].EnchantLevel)
                {
                    equippedCount++;
                }
            }

            // A set with Count 0 or less is met even by an empty gear array.
            if (equippedCount >= Config.instance.EquippedGearEnchantSetList[i].Count)
            {
                return Config.instance.EquippedGearEnchantSetList[i].SetId;
            }
        }

        // Zero means no set was met; SettingInfo shows this value directly.
        return 0;
    }

    /// <summary>
    /// 등급 장비로 얻게되는 버프 SetId 리턴
    /// </summary>
    public int GetEquippedHeroGearGradeBuff(HeroGear[] heroGears)
    {
        // Same first-match scan as the enchant version, but by grade and with an optional bless
        // requirement.
        for (int i = 0; i < Config.instance.EquippedGearGradeSetList.Count; i++)
        {
            int equippedCount = 0;

            for (int j = 0; j < heroGears.Length; j++)
            {
                if (heroGears[j].Grade >= Config.instance.EquippedGearGradeSetList[i].Grade)
                {
                    // For a set marked Blessed, a gear counts only if its IsBlessed flag is set;
                    // this uses the gear's own flag, not GetIsBlessed.
                    if(Config.instance.EquippedGearGradeSetList[i].Blessed)
                    {
                        if(heroGears[j].IsBlessed)
                        {
                            equippedCount++;
                        }
                    }
                    else
                    {
                        equippedCount++;
                    }                    
                }
            }

            if (equippedCount >= Config.instance.EquippedGearGradeSetList[i].Count)
            {
                return Config.instance.EquippedGearGradeSetList[i].SetId;
            }
        }

        return 0;
    }

    /// <summary>
    /// Fills one equipment slot button: frame, icon, bless overlay, enchant text, owned marker and
    /// tier label.
    /// </summary>
    private void AssembleGear(Transform trnfGearSlot, HeroGear heroGear)
    {
        trnfGearSlot.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_GRADE_PREFIX + heroGear.Grade.ToString(DATA_FORMAT_GEAR));
        trnfGearSlot.Find("ImageGear").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_ICON_PREFIX + heroGear.GearId);
        // The icon is forced to 130 by 131 whatever size the sprite has.
        trnfGearSlot.Find("ImageGear").GetComponent<RectTransform>().sizeDelta = new Vector2(130f, 131f);

        if(GetIsBlessed(heroGear))
        {
            trnfGearSlot.Find("ImageBless").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>(ASSETBUNDLE_NAME_GUI_EQUIPMENTS, RESOURCE_NAME_GEAR_GRADE_BLESSED_PREFIX + heroGear.Grade.ToString(DATA_FORMAT_GEAR));
            trnfGearSlot.Find("ImageBless").gameObject.SetActive(true);
        }
        else
        {
            trnfGearSlot.Find("ImageBless").gameObject.SetActive(false);
        }

        // The enchant label is empty at level 0 and filled from the localized template for any
        // positive level.
        if (heroGear.EnchantLevel > 0)
        {
            trnfGearSlot.Find("TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A02_TXT_131"], heroGear.EnchantLevel);
        }
        else
        {
            trnfGearSlot.Find("TextValue").GetComponent<Text>().text = string.Empty;
        }

        if (heroGear.Owned)
        {
            trnfGearSlot.Find("ImageOwn").gameObject.SetActive(true);
        }
        else
        {
            trnfGearSlot.Find("ImageOwn").gameObject.SetActive(false);
        }

        // This also shows the tier label that SettingInfo hid before placing gear.
        SetTierTextColor(trnfGearSlot.Find("TextTier"), heroGear.Tier);
    }

    /// <summary>
    /// Raises the whisper event with the name of the hero last passed to SettingInfo.
    /// </summary>
    private void GoWhisper()
    {
        GoWhisperEvent(m_accountHero.Name);
    }

    /// <summary>
    /// True when the local selected character currently has a party.
    /// </summary>
    private bool AlreadyHaveParty()
    {
        // Check already Entered Party
        if (Config.instance.SelectedPlayCharacter.MyParty != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Dereferences MyParty, so it must be called only when a party exists, as SendPartyInvite
    /// does.
    /// </summary>
    private bool FullPartyMember()
    {
        // Check member counts
        if (Config.instance.SelectedPlayCharacter.MyParty.MemberCount >= Config.instance.GameConfig.PartyMemberMaxCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Also needs MyParty to be non-null; true when any party member has the given AccountHeroId.
    /// </summary>
    private bool ContainedMember(int nAccountHeroId)
    {
        if (Config.instance.SelectedPlayCharacter.MyParty.PartyMemberList.Find(member => member.AccountHeroId == nAccountHeroId) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the party's LeaderId equals the local character's CharacterAccountId; it needs a
    /// non-null MyParty.
    /// </summary>
    private bool CheckLeaderSelf()
    {
        if (Config.instance.SelectedPlayCharacter.MyParty.LeaderId == Config.instance.SelectedPlayCharacter.CharacterAccountId)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Blessed means the five bless stats add up to more than zero, so one positive stat with the
    /// rest at zero is enough.
    /// </summary>
    private bool GetIsBlessed(HeroGear heroGear)
    {
        if (heroGear.BlessAgility + heroGear.BlessIntelligence + heroGear.BlessStrength + heroGear.BlessStamina + heroGear.BlessCritical > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the tier text in white and gives it a dark one-pixel outline offset down and right,
    /// adding the Outline component on first use.
    /// </summary>
    private void SetTierTextColor(Transform trText, int nTier)
    {
        // A null transform is ignored, so slots without a TextTier child are skipped silently.
        if (trText == null) { return; }

        Text text = trText.GetComponent<Text>();
        text.text = string.Format(Config.instance.Dic["A03_TXT_437"], nTier);
        text.color = new Color32(255, 255, 255, 255);

        Outline shadow = trText.GetComponent<Outline>();
        if (shadow == null)
        {
            shadow = trText.gameObject.AddComponent<Outline>();
            shadow.effectColor = new Color32(44, 40, 37, 255);
            shadow.effectDistance = new Vector2(1, -1);
            shadow.useGraphicAlpha = true;
        }

        // The outline values are applied on every call, so an Outline already on the prefab is
        // brought to the same look.
        shadow.effectColor = new Color32(44, 40, 37, 255);
        shadow.effectDistance = new Vector2(1, -1);
        shadow.useGraphicAlpha = true;

        // Activating the label here is what shows the tier again after SettingInfo or the prefab
        // hid it.
        trText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Wraps text in a rich-text color tag, for example green gives
    /// "&lt;color=#74E521FF&gt;Strength&lt;/color&gt;".
    /// </summary>
    private string CoverColorToString(int nColorType, string sContents)
    {
        string sColorContents = string.Empty;
        switch (nColorType)
        {
            case COLOR_WHITE:
                sColorContents = "<color=#" + "FFFFFFFF" + ">" + sContents + "</color>";
                break;
            case COLOR_BRONZE:
                sColorContents = "<color=#" + "DBA771FF" + ">" + sContents + "</color>";
                break;
            case COLOR_GOLD:
                sColorContents = "<color=#" + "FFD52CFF" + ">" + sContents + "</color>";
                break;
            case COLOR_GREEN:
                sColorContents = "<color=#" + "74E521FF" + ">" + sContents + "</color>";
                break;
            case COLOR_RED:
                sColorContents = "<color=#" + "FF0000FF" + ">" + sContents + "</color>";
                break;
            case COLOR_BLUE:
                sColorContents = "<color=#" + "10D5FFFF" + ">" + sContents + "</color>";
                break;
            case COLOR_ORANGE:
                sColorContents = "<color=#" + "FF7200FF" + ">" + sContents + "</color>";
                break;
            case COLOR_PINK:
                sColorContents = "<color=#" + "FF64B8FF" + ">" + sContents + "</color>";
                break;
            // Any other id, including COLOR_PURPLE, drops the contents and returns an empty
            // string.
            default: break;
        }
        return sColorContents;
    }

    /// <summary>
    /// Returns the eight digit RGBA hex for bronze, green and red only, and an empty string for
    /// other ids.
    /// </summary>
    private string GetHexColor(int nColorType)
    {
        string sColorContents = string.Empty;
        switch (nColorType)
        {
            case COLOR_BRONZE:
                sColorContents = "DBA771FF";
                break;
            case COLOR_GREEN:
                sColorContents = "74E521FF";
                break;
            case COLOR_RED:
                sColorContents = "FF0000FF";
                break;
            default: break;
        }
        return sColorContents;
    }

    /// <summary>
    /// Starts from opaque white, so an unknown id gives white.
    /// </summary>
    private Color32 GetColor32(int nColorType)
    {
        Color32 color = new Color32(255, 255, 255, 255);
        switch (nColorType)
        {
            case COLOR_WHITE:
               color = new Color32(255, 255, 255, 255);
                break;
            case COLOR_BRONZE:
                color = new Color32(219, 167, 113, 255);
                break;
            case COLOR_GOLD:
                color = new Color32(255, 213, 44, 255);
               break;
            case COLOR_GREEN:
                color = new Color32(116, 229, 33, 255);
                break;
            case COLOR_PURPLE:
                color = new Color32(252, 41, 255, 255);
                break;
            case COLOR_RED:
                color = new Color32(255, 0, 0, 255);
                break;
            case COLOR_BLUE:
               color = new Color32(16, 213, 255, 255);
                break;
            case COLOR_ORANGE:
                color = new Color32(255, 114, 0, 255);
                break;
            case COLOR_PINK:
                color = new Color32(255, 100, 184, 255);
                break;
            default: break;
        }
        return color;
    }

    /// <summary>
    /// Replaces every trigger on the object's EventTrigger with a single PointerClick entry: type 1
    /// plays the button sound, type 2 the toggle sound, and any other type adds no callback. The
    /// object must already have an EventTrigger component.
    /// </summary>
    private void InsertSoundEvent(Transform trnf, int nType)
    {
        EventTrigger.Entry oeEntry = new EventTrigger.Entry();

        oeEntry.callback.RemoveAllListeners();
        oeEntry.eventID = EventTriggerType.PointerClick;

        switch (nType)
        {
            case 1:
                oeEntry.callback.AddListener(PlayButtonSound);
                break;
            case 2:
                oeEntry.callback.AddListener(PlayToggleSound);
                break;
            default:
                break;
        }

        // The clear makes repeated calls, such as the one on each whisper click, leave exactly one
        // entry.
        trnf.GetComponent<EventTrigger>().triggers.Clear();
        trnf.GetComponent<EventTrigger>().triggers.Add(oeEntry);
    }

    private void PlayButtonSound(BaseEventData data)
    {
        PlaySound(SND_NAME_BTN);
    }

    private void PlayToggleSound(BaseEventData data)
    {
        PlaySound(SND_NAME_CHK);
    }

    /// <summary>
    /// Raises the friend event with the hero id and the relation type, 1 for friend and 2 for
    /// block.
    /// </summary>
    private void SendFriendAdd(int nAccountHeroId, int nType)
    {
        SendFriendAddEvent(nAccountHeroId, nType);
    }

    /// <summary>
    /// With no party the invite is sent at once. With a party the checks run in order: a full
    /// party, then not being the leader, then the target already a member; each shows a toast and
    /// stops.
    /// </summary>
    private void SendPartyInvite()
    {
        // Check party
        if (Config.instance.SelectedPlayCharacter.MyParty != null)
        {
            // Check member counts
            if (FullPartyMember())
            {
                ToastingEvent(Config.instance.Dic["A17_TXT_048"], 0, ToastPosition.Center); // 파티 인원수가 너무 많습니다
                return;
            }

            if (!CheckLeaderSelf())
            {
                ToastingEvent(Config.instance.Dic["A17_TXT_059"], 0, ToastPosition.Center); // 파티장만 초대 할 수 있습니다
                return;
            }

            if (ContainedMember(m_accountHero.AccountHeroId))
            {
                ToastingEvent(Config.instance.Dic["A17_TXT_064"], 0, ToastPosition.Center); // 해당 플레이어는 파티원입니다
                return;
            }
        }        

        // Send
        SendPartyInviteEvent(m_accountHero.AccountHeroId);
    }

    /// <summary>
    /// Invokes the trading delegate directly.
    /// </summary>
    private void OpenPlayerTrading()
    {
        OpenPlayerTradingEvent();
    }

    /// <summary>
    /// Uses only the first entry, so the array must be non-empty; the new Type becomes
    /// m_nFriendType, which the friend and block buttons read on their next click.
    /// </summary>
    public void UpdateFriendAdd(Friend[] friends)
    {
        ToastingEvent(string.Format(Config.instance.Dic["A22_TXT_020"], friends[0].Name, friends[0].TypeName), 0, ToastPosition.Center);
        m_nFriendType = friends[0].Type;
    }

    /// <summary>
    /// Shows the invite result toast and nothing else.
    /// </summary>
    public void UpdatePartyInvite()
    {
        ToastingEvent(Config.instance.Dic["A17_TXT_041"], 0, ToastPosition.Center);
    }

    /// <summary>
    /// Applies only slot 6 and slot 7 gear from the array; if no gear has slot 6, slot 6 is set to
    /// gear 0 at enchant 0.
    /// </summary>
    public void ChangeWeapon(SwitchEquipment switchEquipment, HeroGear[] heroGear)
    {
        HeroGear tmp = null;

        bool hasMainWeapon = false;
        for (int i = 0; i < heroGear.Length; i++)
        {
            tmp = heroGear[i];
            {
                if (tmp.EquippedSlotId == 6)
                {
                    switchEquipment.ChangeEquipment(tmp.EquippedSlotId, tmp.GearId, tmp.EnchantLevel);
                    hasMainWeapon = true;
                }
                if (tmp.EquippedSlotId == 7)
                {
                    switchEquipment.ChangeEquipment(tmp.EquippedSlotId, tmp.GearId, tmp.EnchantLevel);
                }
            }
        }

        if (!hasMainWeapon)
        {
            switchEquipment.ChangeEquipment(6, 0, 0);
        }
    }
}
