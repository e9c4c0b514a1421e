using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;
using SeldeTecPacket;
using ClientCommon.PacketData;
using GameDB;

public partial class PopupDungeonControl : MonoBehaviour 
{
    #region Variable
    /// <summary>
    /// Guards against sending a second request before the previous response arrives; it starts
    /// true, so the first request is allowed.
    /// </summary>
    private bool _isReceive = true;	//중복 요청 체크

    private DungeonType _selectDungeon;

    private Transform m_trnfBg;
    private Transform m_trnfToggle;
    private Transform m_trnfPopup;
    private Transform m_trnfStoryDungeon;
    private Transform m_trnfDailyDungeon;
    private Transform m_trnfPartyDungeon;
    private Transform m_trnfSkyDungeon;
    private Transform m_trnfPopupStory;
    private Transform m_trnfPopupDaily;
    private Transform m_trnfPopupParty;
    private Transform m_trnfPopupExit;
    private Transform m_trnfPopupItemInfo;

    private Transform m_ParentStoryContinent;
    private Transform m_ParentStoryDungeon;
    private Transform m_ParentDailyDungeon;
    private Transform m_ParentPartyDungeon;
    private Transform m_ParentPartyList;
    private Transform m_ParentMemberList;
    private Transform m_ParentSkyDungeon;
    private Transform m_ParentStoryPopup;
    private Transform m_ParentDailyPopup;

    private GameUI m_GameUI;
    
    private GameObject gmObjItemPref;
    private ScrollSnap m_scrollSnapCont;
    private ScrollSnap m_scrollSnapDun;

    private int m_nMenu;
    private int m_nConPage;
    private int m_nDunPage;
    private int m_nDifficulty;
    private int m_nSelContId;
    private int m_nSelAccountHeroId;
    private int m_nStoryDungeonId;
    private bool m_bClosePopup;
    private string m_sInputBattlePower;
    private bool m_bGetBattlePower;
    private bool m_bGetAutoStart;

    private bool _isCreate = false;
    private bool m_bStoryDungeonPopupInit = false;

    private SkyDungeon m_SkyDungeon;

    private Toggle _selectedContinent;
    #endregion

    #region Coroutine
    private Coroutine m_RefreshPartyList;
    #endregion 

    #region Event
    public event StoryDungeonInfoDelegate StoryDungeonInfoEvent;
    public event ExpDungeonInfoDelegate ExpDungeonInfoEvent;
    public event GoldDungeonInfoDelegate GoldDungeonInfoEvent;
    public event StoryDungeonSweepDelegate StoryDungeonSweepEvent;
    public event CursedDockListDelegate CursedDockListEvent;
    public event CursedDockCreateDelegate CursedDockCreateEvent;
    public event EnterDelegate CursedDockEnterEvent;
    public event EnterDelegate FallenCityEnterEvent;
    public event EnterDelegate SecretChamberEnterEvent;
    public event EnterSkyDelegate SkyDungeonEnterEvent;
    public event CursedDockExitDelegate CursedDockExitEvent;
    public event PartyDungeonMemberChangeReadyDelegate PartyDungeonMemberChangeReadyEvent;
    public event PartyDungeonBanishMemberDelegate PartyDungeonBanishMemberEvent;
    public event PartyDungeonChangeMasterDelegate PartyDungeonChangeMasterEvent;
    public event FallenCityCreateDelegate FallenCityCreateEvent;
    public event FallenCityExitDelegate FallenCityExitEvent;
    public event FallenCityListDelegate FallenCityListEvent;
    public event SecretChamberCreateDelegate SecretChamberCreateEvent;
    public event SecretChamberExitDelegate SecretChamberExitEvent;
    public event SecretChamberListDelegate SecretChamberListEvent;
    public event SkyDungeonCreateDelegate SkyDungeonCreateEvent;
    public event SkyDungeonExitDelegate SkyDungeonExitEvent;
    public event SkyDungeonListDelegate SkyDungeonListEvent;
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// Lookups here assume PopupBackground/Toggles and Popup exist under this object and that a
    /// GameObject named GameUI is in the scene; a missing one throws on first use.
    /// </summary>
    void Awake()
    {
        // Init.
        this.m_trnfBg = this.transform.Find("PopupBackground");
        // Must run after m_trnfBg is assigned, since the toggles are found under the background.
        this.m_trnfToggle = this.m_trnfBg.Find("Toggles");
        this.m_trnfPopup = this.transform.Find("Popup");

        m_GameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        this.gmObjItemPref = Config.instance.LoadBundleAsset<GameObject>("gui_popupdungeon", "Item0");

        // Labels are set before buttons are wired so each control shows localized text when it
        // first appears.
        this.InitString();
        this.InitParameter();
        this.InitButton();

        // The handle is kept so the party list refresh loop can be stopped later; it is started
        // once per Awake, not on each OnEnable.
        m_RefreshPartyList = StartCoroutine(RefreshPartyList());     
    }

    /// <summary>
    /// Runs on every reopen: it resets the view to the first tab and refreshes the notices and the
    /// continent page.
    /// </summary>
    void OnEnable()
    {
        // Turning Toggle0 on each time the popup opens makes the first tab the default, whichever
        // tab was last selected.
        this.m_trnfToggle.Find("Toggle0").GetComponent<Toggle>().isOn = true;
        this.UpdateDungeonNotice();
        this.ContinentPageChange();
    }
    #endregion

    #region Function
    #region Init
    /// <summary>
    /// Sets the popup title and the four tab labels; keys are read from Config.instance.Dic and a
    /// missing key throws.
    /// </summary>
    private void InitString()
    {
        // Parent.
        this.m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_NAME_001"];

        // Toggle.
        this.m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>" + Config.instance.Dic["A07_BTN_001"] + "</color>";
        // Toggle0 starts in the selected colour and the others in the unselected colour, matching
        // OnEnable selecting Toggle0.
        this.m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_002"] + "</color>";
        this.m_trnfToggle.Find("Toggle2/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_071"] + "</color>";
        this.m_trnfToggle.Find("Toggle3/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A07_BTN_103"] + "</color>";
    }

    /// <summary>
    /// Needs m_trnfStoryDungeon assigned first; it is not set in Awake, so this runs only after
    /// that panel is found.
    /// </summary>
    private void InitString_StoryDungeon()
    {
        this.m_trnfStoryDungeon.Find("Continent/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_001"];
        this.m_trnfStoryDungeon.Find("Dungeon/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_002"];
    }

    /// <summary>
    /// Each listener is cleared before it is added, so calling this again does not make one click
    /// fire twice.
    /// </summary>
    private void InitString_PartyDungeon()
    {
        this.m_trnfPartyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_075"];
        this.m_trnfPartyDungeon.Find("Party/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_076"];
        this.m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_102"];
        // The advertise button starts with its image shown and the Button component disabled, so
        // it does not respond to clicks until something enables it again.
        this.m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/Button2/Image").gameObject.SetActive(true);
        this.m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/Button2").GetComponent<Button>().enabled = false;

        this.m_trnfPartyDungeon.Find("Party/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_082"];
        this.m_trnfPartyDungeon.Find("Party/Text1").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_083"];

        this.m_trnfPartyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        this.m_trnfPartyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.AddListener(OnClickJoinParty);

        this.m_trnfPartyDungeon.Find("Party/Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        this.m_trnfPartyDungeon.Find("Party/Buttons/Button1").GetComponent<Button>().onClick.AddListener(OnClickRecruitParty);

        this.m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/Button2").GetComponent<Button>().onClick.RemoveAllListeners();
        // Advertise and chat are handed to GameUI; this popup only forwards the click.
        this.m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/Button2").GetComponent<Button>().onClick.AddListener(() => { m_GameUI.SendPartyDungeonAdvertise(); });

        this.m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/ButtonChat").GetComponent<Button>().onClick.RemoveAllListeners();
        this.m_trnfPartyDungeon.Find("Party/Buttons/ButtonGroup/ButtonChat").GetComponent<Button>().onClick.AddListener(() => { m_GameUI.OpenChatPopup(); });
    }

    /// <summary>
    /// Mirrors the party dungeon setup: the sky dungeon panel reuses the same join and recruit
    /// handlers and the same advertise and chat actions.
    /// </summary>
    private void InitString_SkyDungeon()
    {
        this.m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/Button2/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_102"];
        this.m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/Button2/Image").gameObject.SetActive(true);
        this.m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/Button2").GetComponent<Button>().enabled = false;

        this.m_trnfSkyDungeon.Find("Party/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_105"];
        this.m_trnfSkyDungeon.Find("Party/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_106"];
        this.m_trnfSkyDungeon.Find("Party/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_150"];
        this.m_trnfSkyDungeon.Find("Party/Text1").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_151"];

        this.m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/Button2").GetComponent<Button>().onClick.RemoveAllListeners();
        this.m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/Button2").GetComponent<Button>().onClick.AddListener(() => { m_GameUI.SendPartyDungeonAdvertise(); });

        this.m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/ButtonChat").GetComponent<Button>().onClick.RemoveAllListeners();
        this.m_trnfSkyDungeon.Find("Party/Buttons/ButtonGroup/ButtonChat").GetComponent<Button>().onClick.AddListener(() => { m_GameUI.OpenChatPopup(); });

        this.m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        this.m_trnfSkyDungeon.Find("Party/Buttons/Button0").GetComponent<Button>().onClick.AddListener(OnClickJoinParty);

        this.m_trnfSkyDungeon.Find("Party/Buttons/Button1").GetComponent<Button>().onClick.RemoveAllListeners();
        this.m_trnfSkyDungeon.Find("Party/Buttons/Button1").GetComponent<Button>().onClick.AddListener(OnClickRecruitParty);
    }

    /// <summary>
    /// Unlike the party setup, these listeners are added without clearing first, so this must run
    /// only once per instance; m_bStoryDungeonPopupInit appears to track that.
    /// </summary>
    private void InitString_PopupStory()
    {
        Transform display = null;
        display = this.m_trnfPopupStory.Find("Display0");
        display.Find("ImageLimit/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_003"];
        display.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_005"];
        display.Find("TextList/TextPower/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_011"];
        // The requirement line starts blank and is filled when a dungeon is chosen.
        display.Find("TextList/TextRequire/Text0").GetComponent<Text>().text = string.Empty;
        display.Find("Toggles/Toggle1/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_006"];
        display.Find("Toggles/Toggle2/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_007"];
        display.Find("Toggles/Toggle3/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_008"];

        display = this.m_trnfPopupStory.Find("Display1");
        display.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_014"];
        display.Find("ImageLine0/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_015"];
        display.Find("ImageLine1/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_016"];

        // Repeats the Display0 limit label and the Display1 title set above; the result is the
        // same text.
        this.m_trnfPopupStory.Find("Display0/ImageLimit/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_003"];
        this.m_trnfPopupStory.Find("Display1/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_014"];
        this.m_trnfPopupStory.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_034"];
        this.m_trnfPopupStory.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_035"];

        // Toggles 1 to 3 map directly to difficulty levels 1 to 3; the handler runs only on the
        // toggle switching on, so turning the other toggle off does not fire it.
        this.m_trnfPopupStory.Find("Display0/Toggles/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            if (value) OnValueChangedHardnessToggle(1);
        });
        this.m_trnfPopupStory.Find("Display0/Toggles/Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            if (value) OnValueChangedHardnessToggle(2);
        });
        this.m_trnfPopupStory.Find("Display0/Toggles/Toggle3").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => {
            if (value) OnValueChangedHardnessToggle(3);
        });
        // The close button goes through CloseStoryDungeonPopup rather than deactivating the
        // object, so closing the popup is handled in one place.
        this.m_trnfPopupStory.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseStoryDungeonPopup(); });
    }

    /// <summary>
    /// Listeners are added here without clearing, so this too must run once per instance.
    /// </summary>
    private void InitString_PopupDaily()
    {
        Transform display = null;
        display = this.m_trnfPopupDaily.Find("Display0");
        display.Find("ImageLimit/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_053"];
        display.Find("TextList/TextPower/Text0").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_057"];

        display = this.m_trnfPopupDaily.Find("Display1");
        display.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_058"];
        display.Find("ImageLine0/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_059"];
        display.Find("ImageLine1/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_061"];

        this.m_trnfPopupDaily.Find("Display0/ImageLimit/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_053"];
        // The daily Display1 title uses the story popup's key A07_TXT_014, so it overrides the
        // A07_TXT_058 title set a few lines above.
        this.m_trnfPopupDaily.Find("Display1/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_014"];
        this.m_trnfPopupDaily.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_046"];

        this.m_trnfPopupDaily.Find("PopupBackground/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { CloseDailyDungeonPopup(); });
    }

    /// <summary>
    /// Only labels are set here; the exit buttons are wired elsewhere.
    /// </summary>
    private void InitString_PopupExit()
    {
        this.m_trnfPopupExit.Find("PopupBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A07_NAME_033"];
        this.m_trnfPopupExit.Find("PopupBackground/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A07_TXT_092"];
        this.m_trnfPopupExit.Find("PopupBackground/Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_082"];
        this.m_trnfPopupExit.Find("PopupBackground/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_083"];
    }
#endregion
#endregion
}
