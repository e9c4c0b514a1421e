/*
 * Runs the character popup: Awake finds the background, character model and mount model children,
 * fills the tab labels from the localized dictionary, loads two item prefabs from the
 * "gui_equipments" bundle and takes the selected play character from Config. A second panel is
 * built lazily by InstantiatePopCharcPopupCtrl, which clones a template under "Canvas2" and
 * subscribes this class's handlers to thirteen of that panel's events. The public events are
 * declared here for outside listeners, and the private fields hold page, stat, inventory and
 * selection state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.UI.Extensions;

public partial class PopupCharacterControl : MonoBehaviour
{
	/// <summary>
	/// Set in Awake by transform.Find, so each is null if the named child is absent.
	/// </summary>
	private Transform m_trnfBg = null;
	private Transform m_trnfMdl = null;
	private Transform m_trnfMnt = null;

	/// <summary>
	/// Stays null until InstantiatePopCharcPopupCtrl first runs, and is then reused for every later
	/// call.
	/// </summary>
	private PopupCharacterPopupControl m_popCharcPopupCtrl = null;

	/// <summary>
	/// Both prefab transforms are loaded once in Awake; a null asset would throw on the .transform
	/// access.
	/// </summary>
	private Transform m_trnfInvenPref = null;
	private Transform m_trnfFlightPref = null;
	private Transform m_trnfTogglepref = null;

	private ScrollSnap m_scrollSnap = null;


	public event ChangeAutoDistributeDelegate ChangeAutoDistribute;


	public event InitiateStatsDelegate InitiateStats;


	public event ChangeStatsDelegate ChangeStats;


	public event PutOnGearDelegate PutOnGear;


	public event TakeOffGearDelegate TakeOffGear;


	public event DisassembleGearDelegate DisassembleGear;


	public event GoRefineryDelegate GoRefinery;


	public event UseHeroItemDelegate UseHeroItem;


	public event SellHeroItemDelegate SellHeroItem;


	public event SplitHeroItemDelegate SplitHeroItem;


	public event ExtendSlotsDelegate ExtendSlots;


	public event ArrangeInventoryDelegate ArrangeInventory;


	public event LevelUpSkillDelegate LevelUpSkill;


	public event AcquireTraditionDelegate AcquireTradition;


	public event IdentifyGearDelegate IdentifyGear;

	public event AcquireOrbDelegate AcquireOrb;


	public event GoResourceDelegate GoResource;


	public event EnchantMountDelegate EnchantMount;


	public event EvolveMountDelegate EvolveMount;


	public event AcquireConstellationDelegate AcquireConstellation;


	public event AcquireConstellationStepDelegate AcquireConstellationStep;


	public event PlaySoundDelegate PlaySound;


	public event DisplayMessageDelegate DisplayMessage;


	public event DisplaytoastDelegate DisplayToast;


	public event ConfirmDelegate Confirm;


    public event CostumeEnchantDelegate CostumeEnchant;


    public event CostumeEquipDelegate CostumeEquip;


    public event CostumeUnequipDelegate CostumeUnequip;



    public event CostumeVisibilityChangeDelegate CostumeVisibilityChange;

    public event DisassembleCostumeTicketDelegate DisassembleCostumeTicket;

    public event DisassembleCostumeDelegate DisassembleCostume;

    public bool DisassembleCheck { get; set; }

    /// <summary>
    /// Current page index; Awake resets it to 0.
    /// </summary>
    private int m_nPage = 0;
    private bool[] m_arrPage = new bool[5];

	private int m_nRemainStat;	// 남은 스탯 포인트
    private int m_nConstellationStep = 1;

	/// <summary>
	/// Holds exactly four steppers, indexed 0 to 3.
	/// </summary>
	private StepperControl[] m_stepperCtrls = new StepperControl[4];

    public Character m_character = null;
    private List<InventorySlot> m_invenList = new List<InventorySlot>();
    private List<InventorySlot> m_hpList = new List<InventorySlot>();
	private string m_sAccountHeroGearIds = string.Empty;

	private float m_fTime = 0f;
	bool _isAuto = false;
	bool m_bInvenOpened = false;
	int m_nSelCostumeId = 0;

	private Constellation m_constellation = null;
	private MountTier m_mountSelected = null;

	int m_nDv = 0;
	bool m_isUse = false;
	AccountHeroSkill SelectedAccountHeroSkill = null;

	private int m_nSelIdx = 0;
	private string skillValue;
	private string nextSkillValue;
	private string charName;
	private string skillName;

	/// <summary>
	/// Awake sets this to -1 before anything else writes it.
	/// </summary>
	public float HpCoolTime { get; set; }

	#region config reset initiate and close
	/// <summary>
	/// m_trnfBg must be assigned before InitString runs, because every label lookup there goes
	/// through m_trnfBg.Find; a missing "PopupBackground" child throws at the first lookup.
	/// </summary>
	private void Awake()
	{
		m_trnfBg = transform.Find( "PopupBackground" );
		m_trnfMdl = transform.Find( "CharacterModel" );
		m_trnfMnt = transform.Find( "MountModel" );

        InitString();

		m_nPage = 0; // 현재 화면 페이지 번호

        m_trnfInvenPref = Config.instance.LoadBundleAsset<GameObject>( "gui_equipments", "InvenItem" ).transform;
        m_trnfFlightPref = Config.instance.LoadBundleAsset<GameObject>( "gui_equipments", "ImageFlightItem" ).transform;

		// Stores the reference that Config holds at Awake time; reassigning SelectedPlayCharacter
		// later does not update this field.
		m_character = Config.instance.SelectedPlayCharacter;

		HpCoolTime = -1;
	}

    /// <summary>
    /// The first call builds and wires the panel; later calls only update IsTutorial, so the
    /// handlers are never subscribed twice and never fire twice for one event.
    /// </summary>
    private void InstantiatePopCharcPopupCtrl(bool bTuto = false)
    {
        if(m_popCharcPopupCtrl == null)
        {
            GameObject goPopCharcPop = null;
            // A pooled template under "popChPop" is preferred over a bundle load; in both cases
            // the template is cloned, and only the clone is placed and wired.
            if(Config.instance.GuiPoolList.ContainsKey("popChPop"))
            {
                goPopCharcPop = Config.instance.GuiPoolList["popChPop"];
            }
            else
            {
                goPopCharcPop = Config.instance.LoadBundleAsset<GameObject>( "gui_popupcharacter", "PanelPopupCharacterPopup" );
            }

            GameObject goClone = GameObject.Instantiate( goPopCharcPop );
            RectTransform trnfClone = goClone.transform.GetComponent<RectTransform>();
            trnfClone.name = "PanelPopupCharacterPopup";
            // SetParent keeps the world position by default, so the position, offsets, scale and
            // rotation are reset afterwards to fit the clone to the canvas; a missing "Canvas2"
            // makes this line throw.
            trnfClone.SetParent( GameObject.Find( "Canvas2" ).transform );
            trnfClone.anchoredPosition3D = new Vector3( 0f, 0f, 0f );
            // Zero offsetMax and offsetMin make the rect's edges coincide with its anchors.
            trnfClone.offsetMax = new Vector2( 0f, 0f );
            trnfClone.offsetMin = new Vector2( 0f, 0f );
            trnfClone.localScale = new Vector3( 1f, 1f, 1f );
            trnfClone.localEulerAngles = new Vector3( 0,0,0 );

            m_popCharcPopupCtrl = trnfClone.GetComponent<PopupCharacterPopupControl>();
            m_popCharcPopupCtrl.IsTutorial = bTuto;
            // Only thirteen of the panel's events are forwarded to this control's handlers.
            m_popCharcPopupCtrl.InitiateStats += OnInitStats;
            m_popCharcPopupCtrl.ChangeStats += OnChangeStat;
            m_popCharcPopupCtrl.PutOnGear += OnPutOnGear;
            m_popCharcPopupCtrl.TakeOffGear += OnTakeOffGear;
            m_popCharcPopupCtrl.DisassembleGear += OnDisassembleGear;
            m_popCharcPopupCtrl.GoRefinery += OnGoRefinery;
            m_popCharcPopupCtrl.UseHeroItem += OnUseHeroItem;
            m_popCharcPopupCtrl.SellHeroItem += OnSellHeroItem;
            m_popCharcPopupCtrl.SplitHeroItem += OnSplitHeroItem;
            m_popCharcPopupCtrl.ExtendSlots += OnExtendSlots;
            m_popCharcPopupCtrl.IdentifyGear += OnIdentifyGear;
            m_popCharcPopupCtrl.PlaySound += OnPlaySound;
            m_popCharcPopupCtrl.DisassembleCostumeTicket += OnDisassembleCostumeTicket;
        }
        else
        {
            m_popCharcPopupCtrl.IsTutorial = bTuto;
        }
    }

    private void InitString()
    {
        m_trnfBg.Find( "ImageTitle/Text" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_NAME_001" ];
        m_trnfBg.Find( "Toggles/Toggle0/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_BTN_001" ];
        m_trnfBg.Find( "Toggles/Toggle1/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_BTN_002" ];
        m_trnfBg.Find( "Toggles/Toggle2/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_BTN_003" ];
        m_trnfBg.Find( "Toggles/Toggle3/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_BTN_004" ];
        m_trnfBg.Find( "Toggles/Toggle4/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_BTN_061" ];

        // Toggle5 follows activation entry 32 and Toggle6 follows entry 34; their labels are set
        // even when the toggle is hidden. If no entry has that number, Find yields null and the
        // property access throws.
        Debug.Log( Config.instance.MenuActivationList.Find( a => a.ActivationNo == 32 ).IsMenuActivated );
        m_trnfBg.Find( "Toggles/Toggle5" ).gameObject.SetActive( Config.instance.MenuActivationList.Find( a => a.ActivationNo == 32 ).IsMenuActivated );
        m_trnfBg.Find( "Toggles/Toggle5/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_BTN_071" ];

        m_trnfBg.Find( "Toggles/Toggle6" ).gameObject.SetActive( Config.instance.MenuActivationList.Find( a => a.ActivationNo == 34 ).IsMenuActivated );
        m_trnfBg.Find( "Toggles/Toggle6/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_BTN_072" ];

        m_trnfBg.Find( "Toggles/Toggle7/Label" ).GetComponent<Text>().text = Config.instance.Dic[ "A03_BTN_100" ];
    }
#endregion
}
