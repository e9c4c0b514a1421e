using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ClientCommon;
using ExtensionMethods;
using ProtocolEnum = ClientCommon.ProtocolEnum;


public partial class GameUI : MonoBehaviour 
{
    private GameUIController _controller;

    //프리팹을 가지고 있을 패널
    private Transform m_trnfPanelHUD;
    private Transform m_trnfPanelBottomMenuNotice;

    public Canvas canvas {get; private set;}
	public Camera UICamera1 { get; private set; }
	public Camera UICamera2 { get; private set; }

	private Transform m_trnfCanvas;
	private Transform m_trnfCanvas2;
	private Transform m_trnfPanelCharacterInfo;
	private Transform m_trnfPanelQuest;
	private Transform m_trnfPanelMenuBottom;
	private Transform m_trnfPanelMenuRight;
	private Transform m_trnfPanelMenuRightTop;
	private Transform m_trnfPanelMenuLeftTop;
	private Transform m_trnfPanelMenuRightBottom1;
	private Transform m_trnfPanelMenuRightBottom2;
	private Transform m_trnfPanelRight;
	private Transform m_trnfPanelWarning;
	private Transform m_trnfPanelMinimap;
	private Transform m_trnfPanelChat;
	private Transform m_trnfPanelGame;
	private Transform m_trnfPanelGame2;
	private Transform m_trnfPanelSkill;
	private Transform m_trPanelPotion;
	private Transform m_trnfPanelDead;
	private Transform m_trnfPanelDeadInBattlefield;
	private Transform m_trnfPanelBuff;
	private Transform m_trnfPanelPvpMode;
	private Transform m_trnfPopTrainingRes;
	private Transform m_trnfJoystickImg;
	private Transform m_trnfStartAdventure;
	private Transform m_trnfPanelPopup;
	private Transform m_trnfFlyingGauge;
	private Transform m_trTimePopup;

	private Slider m_sliderGauge;
	private Coroutine _progressFlyingCoroutine;

    /// <summary>
    /// A value of -1 means PrintTime has not run yet.
    /// </summary>
    private float m_tm = -1;
    private bool m_bIsFinishedExchangeShopTutorial = true;

    //상단 메뉴 팝업 관련
    private PopupCharacterControl m_popCharcCtrl;
    private PopupChatControl m_popChatCtrl;
    private PopupRefineryControl m_popRefineryCtrl;
	private PopupWarehouseControl m_popWarehouseCtrl;
	private PopupDungeonControl m_popDungeonCtrl;

    private PopupQuestControl m_popQuestCtrl;
    private PopupNpcTalkControl m_popNpcTalkCtrl;
	private PopupQuestRewardControl m_popQuestRewardCtrl;
	private PopupQuestEqmtControl m_popQuestEqmtInfoCtrl;

	private PopupPostControl m_popPostCtrl;
	private PopupHonorControl m_popHonorCtrl;
	private PopupAchieveControl m_popAchieveCtrl;
    private PopupMapControl m_popMapCtrl;
	private PopupFriendControl m_popFriendCtrl;
    private PopupRankingControl m_popRankingCtrl;
	private PopupPartyControl m_popPartyCtrl;
	private PopupIllustratedControl m_popIllustratedCtrl;
	private PopupExchangeEssenceControl m_popExchangeEssenceCtrl;
	private PopupGameSettingControl m_popGameSettingCtrl;
	private PopupConfigControl m_popConfigCtrl;
	private PopupNoticeControl m_popNoticeCtrl;
	private PopupCustomerService m_popCustomerServiceCtrl;
	private PopupRewardControl m_popRewardCtrl;

    //상점 팝업 관련
    private PopupShopControl m_popShopCtrl;
	private PopupVarietyShopControl m_popVarietyShopCtrl;
	private PopupLuxuryShopControl m_popLuxuryShopCtrl;
	private PopupDailyExchangeShopControl m_popDailyExchangeShopCtrl;
	private PopupGachaShopControl m_popGachaShopCtrl;   //기존 뽑기 상점
    private PopupNewGachaShopControl m_popNewGachaShopCtrl; // 새로운 다이아 뽑기 샵.
	private PopupChargeDiaControl m_popChargeDiaCtrl;
	private PopupGetWayControl m_popGetWayCtrl;
	private PopupVipControl m_popVipCtrl;
	private PopupDetailControl m_popDetailCtrl;
	private PopupExchangeShopControl m_popExchangeShopCtrl;

	private PopupAssignmentControl m_popAssignmentCtrl;
	private PopupDealControl m_popDealCtrl;
	private PopupGrowthControl m_popGrowthCtrl;
	private PopupGuildControl m_popGuildCtrl;
    private PopupDungeonTalkControl m_popDungeonTalkCtrl;
	private PopupPetControl m_popPetCtrl;
	private PopupStatueControl m_popStatueCtrl;
	private PopupNewServerControl m_popNewServer;
	private PopupSpecialEventControl m_popSpecialEvent;

    public PopupTrainingControl m_popTrainingCtrl;

    private PopupPackageControl m_popPackageCtrl;

	private DeadTipLowLevelEntry m_DeadTipLowLevelEntry;
	private DeadTipHighLevelEntry m_DeadTipHighLevelEntry;

	private float accum;
	private int frames;
	private float timeleft;

	private List<EnSubQuestType> m_listSubQuestQueue;

    //상단 버튼 (알림)
    private float m_fRideButtonTime = 0;
    private int m_nRideCount = 0;
    /// <summary>
    /// There is one flag per ContentsNotice entry, sized by its Count member. New notice kinds must
    /// come before Count.
    /// </summary>
    private bool[] _isShowingNotice = new bool[Convert.ToInt32(ContentsNotice.Count)];

    /// <summary>
    /// These button names are indexed alongside the notice flags, so their order must match
    /// ContentsNotice. An entry with a leading underscore will not match a button of the plain
    /// name.
    /// </summary>
    private string[] _noticeButtonName = {
        "ButtonMenuCharacter",
        "ButtonMenuAchieve",
        "ButtonMenuIllust",
        "___ButtonMenuHonor",
        "ButtonMenuPets",
        "ButtonMenuGuild",
        "ButtonMenuRefinery"
    };

    //비네트 1번  
    private Coroutine easterEgg1;

	// 포션 쿨 시간 컨트롤
	private GameObject m_goAutoPotionCoolTime;
	private GameObject m_goManualPotionCoolTime;
	private Image m_imageAutoPotionCoolTime;
	private Image m_imageManualPotionCoolTime;
	private Text m_textAutoPotionCoolTime;
	private Text m_textManualPotionCoolTime;

    private string m_previousSceneName = string.Empty;
    //GameUI
    [HideInInspector]	private bool m_bPotionDown = false;
    [HideInInspector]	private bool m_bDown = false;
    [HideInInspector]	private bool m_bCool = true;
    private int m_nDv = -1;
    private int m_nDesSkillIdx = -1;
    private int m_nSrcSkillIdx = -1;
    private int m_nShop = -1;
    private int m_nLuxuryMarketPopupToggleIndex;
    private int m_nSpecialEventPopupToggleIndex = -1;
    private int m_nCurHelpEntryId = -1;
    private long m_lnTargetMonsterInstanceId = 0;
    private string m_sFps;
    private float fTime;

    private bool m_bFlag = true;

    //Chat Pref
    private Transform m_trnfChatPref;

    private Transform m_trnfHUDPref;
    private Transform m_trnfNPCHUDPref;
    private Queue<HUDText> m_queueHUD = new Queue<HUDText>();

    private StringBuilder _builder = new StringBuilder();
    private Transform m_trnfBuffItemPref;
    private Transform m_trnfBuffTxtPref;
    private GameObject m_gmObjCharcPref;
    private GameObjectPoolManager m_gameUIObjectPool;

	/// <summary>
	/// This is the default countdown, in seconds, for the death popup.
	/// </summary>
	private int m_nDeadSec = 10;
	private int m_nPartyMemberCount = 0;
	private bool m_bQuest = false;
	private string m_sKillerName = string.Empty;

	private List<string> selectedEntryList = new List<string>();

	private string _prevBGM;

	/// <summary>
	/// 일일 퀘스트에서 받아온 필요 퀘스트ID
	/// </summary>
	private int m_nDailyRequireQuestId = 0;

    private int m_nSupressRequireQuestId = 0;
	/// <summary>
	/// 영웅 선택 UI에서 선택한 영웅 백업.
	/// </summary>
	private AccountHero m_selectedAccountHero;

	/// <summary>
	/// Boss Annihilation Raid 컨텐츠UI에서 등수 임시 저장소로 쓰는 리스트
	/// </summary>
	public List<HeroDamageRanking> m_BossAnnihilationRankingList { get; private set; }
	private Dictionary<int, HeroDamageRanking> m_BossAnnihilationUserDic;
	
	public float updateInterval = 0.5f;
	private List<bool> PanelActivationList = new List<bool>();

	private int m_nOldBattlePower = 0;

	public int OldBattlePower
	{
		get { return m_nOldBattlePower; }
		set { m_nOldBattlePower = value; }
	}
    
	private int m_nTempSlotNo;

	private SlowSwipeCircularScroll m_subQuestSwipeCtrl;

	//하단 퀵메뉴
	private bool m_bBottomMenuOpen;
	private bool m_bOpenBuff;
	private bool m_bTrainingPopupFirstOpen;
	private bool m_opendStartAdventure;

	/// <summary> 몬스터 처치시 보상 퀘스트 알림 UI 출력 여부 저장소 </summary>
	Dictionary<int, bool> m_RewardDic = new Dictionary<int, bool>();

	IEnumerator m_coroutineDisplayHUD;
	IEnumerator m_coroutineMarble;
    IEnumerator m_coroutine;

	GameObject m_objPopCharc;
	GameObject m_objPopDgn;
	GameObject m_objPopTrn;
	GameObject m_objPopRwd;

	public bool EquipSwichingEnd = false;

	public bool m_bOpenDeadPopup = true;
	bool m_bDirect = false;
	bool m_bGoToVarietyMarket = false;
	bool m_bForcedJoin = false;
	bool m_bAutoReconn = true;
	bool m_bRecoveryChatPopup;

	private int m_nCurMask;
	
	private int m_nPopup;
	long m_lGold;
    int m_nSlotNo;
	UnityEngine.Coroutine enchantGearCoroutine;
	
	private bool m_bEnchantable = false;
    IEnumerator m_coroutine1;

	IEnumerator m_AutoReconnectCoroutine;

	PopupHelpControl m_popHelpCtrl;

	const float m_kWaitQuestTime = 1f;
	/// <summary>
	/// This sets the automatic reconnect window at 120 seconds.
	/// </summary>
	const int AUTO_RECON_SEC = 120;

	UnityEngine.Coroutine m_enumIntv = null;
	UnityEngine.Coroutine m_enumDur = null;
	UnityEngine.Transform m_trnfHelpText;
	UnityEngine.Coroutine m_enumMarquee = null;

	#region server loading
	//서버 로딩
	UnityEngine.Coroutine _loading;
	#endregion

	UnityEngine.Coroutine _buttonTimer;

	#region controller 
	public List<InventorySlot> MarbleInventorySlotList { get { return _controller.MarbleInventorySlotList; } }
	#endregion

	#region Quest Npc 갱신 관련
	public event UpdateQuestNpcDelegate UpdateQuestNpc;

    public event SceneChangeDelegate PopupClear;
    public event SceneChangeDelegate ExitScene;
    public event SceneChangeDelegate EnterNewScene;
	#endregion

    private int m_nCostumeId;
	private string m_sAccountHeroGearIdForDeadTip;

	#region StoreKit 

	int m_nStoreKitGetProductCount = 0;
	#endregion

	/// <summary>
	/// equip 컷씬 여부
	/// </summary>
	private bool m_bEqmtQst;
	#region Quest Panel
	public event UpdateQuestPanelDelegate UpdateQuestPanel;
	#endregion

	#region Radar
	public event UpdateMissionNoticeDelegate OnMissionNoticeUpdated;
	public event UpdateBattleFieldNoticeDelegate OnBattleFieldNoticeUpdated;
	#endregion
	#region UI
	private DungeonUI m_DungeonUI;
	private ChatControl m_chatCtrl;
	private ToastControl m_toastCtrl;
	private LoadingControl m_loadingCtrl;
	private TutorialControl m_tutorialCtrl;
	private SystemMessageControl m_systemMessageCtrl;
	private MapViewHUD m_minimapCtrl;
	private FlightMissionControl m_missionTimeNoticeCtrl;
	private MenuActivationControl m_menuActivationCtrl;
	private ChapterOpenControl m_chapterOpenCtrl;
	private PanelTouch m_panelTouch;
	#endregion

	#region UI 체크 검사
    public bool DisassembleCheck { get; set; }
    #endregion

    public bool IsMovable { get; set; }

	#region UI

	/// <summary>
	/// 로딩 컨트롤러를 이용해서 현재 로딩이 도는 중인지 체크
	/// </summary>
	public LoadingControl LoadingCtrl { get { return m_loadingCtrl; } }
	#endregion
    
    public bool IsSceneChanging { get; private set; }

    void Awake()
    {
        Init ();
    }

    /// <summary>
    /// This logs the real seconds elapsed since the previous call. The first call logs 0, because
    /// m_tm starts at -1. For example, calls at 3.0 s and 3.4 s log 0 and then 0.4.
    /// </summary>
    void PrintTime()
    {
        if (m_tm == -1)
            Debug.Log (0);
        else
            Debug.Log (Time.realtimeSinceStartup - m_tm);

        m_tm = Time.realtimeSinceStartup;
    }

    void Start()
    {
        Debug.Log("GameUI Start()");
        // This seeds the countdown for the first interval, so FPS sampling begins after
        // updateInterval seconds.
        timeleft = updateInterval;
       
        PrintTime ();
        AssignListadd();
        InitializeGameUI();
        PrintTime ();

		// Loading starts only after InitializeGameUI, because LoadingCtrl returns m_loadingCtrl,
		// which is presumably assigned during initialisation. Calling it earlier would use a null
		// control.
		LoadingCtrl.StartLoading();
		
        UpdateIllustButton();
		
		NoticeAtStart ();

        // 로컬시간 얻기
        StartCoroutine("StartGetTime", null);

        StartCoroutine("StartTimer", null);
        StartCoroutine("StartLoadResources", null);


		StartCoroutine("CheckContentsNotice", null);
		
		// A MainQuestId of 1 marks a character that has not yet progressed, so only that case
		// opens the first-adventure popup.
		if(Config.instance.SelectedPlayCharacter.MainQuestId == 1) OpenStartAdventurePopup();
        // In CHARACTERINFO mode the player info is requested on entry. Other modes skip this.
        if (Config.instance.CurrentMode == ClientCommon.ProtocolEnum.CurrentMode.CHARACTERINFO)
        {
            _controller.PlayerInfo();
        }

        // The sub-quest queue is created only here, in Start, not in Awake. Code that runs before
        // Start sees it as null.
        m_listSubQuestQueue = new List<EnSubQuestType>();

		UpdateAssignmentButton();

		UpdateAssignSet(false);

		// This runs at the end of Start, after the VIP data of the selected character is
		// available. Descriptions are not refreshed here if the VIP level changes later.
		InitStringGoldBar();
        
        Config.instance.SetGameUIFont();
    }

	void InitStringGoldBar()
	{
		// Only items whose ItemType casts to 20 get this description. An empty result leaves every
		// item untouched.
		List<Item> goldBarList = Config.instance.ItemList.FindAll((Item match) => (int)match.ItemType == 20);
		for (int i = 0; i < goldBarList.Count; i++)
		{
			// The VIP level does not depend on the loop index, so every matching item gets the
			// same count. It is read once per item, so the cost grows with the list length.
			VIPLevel vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();
			// The base daily use count is 10. A null VIP level leaves it at 10. A VIP level with
			// AdditionalUseGoldCount 5 gives 15.
			int nUseCount = 10;
			if (vipLevel != null)
			{
				nUseCount += vipLevel.AdditionalUseGoldCount;
			}

			// The ITEM_DESC_0000 entry must hold a {0} placeholder for the count. A missing key in
			// the dictionary throws here, which aborts the rest of Start.
			goldBarList[i].SetDescription(string.Format(Config.instance.Dic["ITEM_DESC_0000"], nUseCount));
		}
	}

	/// <summary>
	/// Each gear that has a CharacterId is instantiated once under the canvas and left inactive. A
	/// CharacterId of 0 is skipped. The method yields one frame per object, so a list of 200 gears
	/// spreads the work over up to 200 frames instead of stalling one.
	/// </summary>
	IEnumerator PreinstantiateEquipments()
	{
		for(int i = 0; i < Config.instance.GearList.Count; ++i)
		{
			Gear gear = Config.instance.GearList[i];
			if(gear.CharacterId == 0)
			{
				continue;
			}

			GameObject gm = Instantiate(Config.instance.GearList[i].GearObject) as GameObject;
			// Instantiate returns null for a null GearObject, and then this line throws and ends
			// the coroutine.
			gm.transform.SetParent(m_trnfCanvas);
			gm.SetActive(false);
			yield return null;
		}
	}
}
