/*
 * Builds and wires a multi-tab training popup whose tabs are child toggles under the background's
 * "Toggles" node. Awake finds the root transforms, loads an item prefab and finds GameUI, then
 * runs InitParameter, InitString and InitButton in that order before turning Toggle0 on. Per-panel
 * initializers such as InitTraining, InitRealTraining and InitGouthanMine fill label text from
 * Config.instance.Dic lookups and attach button listeners. Outside code subscribes to the public
 * events to react to entry, reward, ranking and sound requests. The time, coroutine, flag and
 * boss-model fields are state shared across the partial class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class PopupTrainingControl : MonoBehaviour
{
    // 안코티 입장 버튼 클릭 시 체크하는 시간(안코우무덤 비활성화 여부에 사용)
    private const int k_nAnkouEnterMin1 = 0;
    private const int k_nAnkouEnterMin2 = 30;
    // 보스 학살 입장 버튼 클릭 시 체크하는 시간(보스학살 비활성화 여부에 사용)
    private const int k_nBossEnterHour1 = 12;
    private const int k_nBossEnterHour2 = 18;
    // 비밀상단 입장 버튼 클릭 시 체크하는 시간(비밀상단 비활성화 여부에 사용)
    private const int k_nTradeShipEnterMin1 = 15;
    private const int k_nTradeShipEnterMin2 = 45;
    // 투기장 입장 버튼 클릭 시 체크하는 시간(투기장 비활성화 여부에 사용)
    private const int k_nArenaEnterHour1 = 21;

    private const int m_nMarginOfError = 0;
    /// <summary>
    /// Sets the length of m_trnfDisplay, and InitParameter's reset loop uses it as its bound, so
    /// both stay in step if it changes.
    /// </summary>
    private const int k_nDisplayCount = 8;
    private const int k_FloorLimitCount = 20;
    private const int k_SweepMaxCount = 1;
    private const int k_AbyssTowerMaxFloor = 100;

    /// <summary>
    /// Set in Awake to the number of continents whose BossMonsterId is nonzero.
    /// </summary>
    private int _bossCount = 0;

    // 수집량의 기본값
    private int m_nCollectionCount = 30;

    // 기본 트랜스폼
    Transform m_trnfBg;
    /// <summary>
    /// Parent of the named children Toggle0 to Toggle7; every label and listener lookup in
    /// InitString and InitButton finds those children by name under it.
    /// </summary>
    Transform m_trnfToggle;
    /// <summary>
    /// Found in Awake under the component's own transform as "Popup", next to the background rather
    /// than inside it.
    /// </summary>
    Transform m_trnfPopup;

    // 토글에 따른 패널 트랜스폼
    Transform m_trnfTraining;
    Transform m_trnfRealTraining;
    Transform m_trnfSpecificTraining;
    Transform m_trnfGouthanMine;
    Transform m_trnfFieldOfHonor;
    Transform m_trnfAbyssTower;

    /// <summary>
    /// These field boss panel references start null and are not assigned by any method in this
    /// file.
    /// </summary>
    Transform _panelFieldBoss = null;
    Transform _panelFieldBossLeftTop = null;
    Transform _panelFieldBossRightTop = null;
    Transform _panelFieldBossBottom = null;

    Transform m_trnfBattleField;

    // 대륙 이동 팝업
    Transform m_trnfPopup_Enter;
    // 수집물 정보 팝업
    Transform m_trnfPopup_ItemInfo;

    // 정예전장 부모 트랜스폼
    Transform m_trnfSpecificTrainingParent;
    // 전장 부모 트랜스폼
    Transform m_trnfBattleFieldParent;

    // 입장 팝업 부모
    Transform m_ParentEnterPopup;

    // 난투 무덤 시간
    Text m_txtAnkouTombTime;
    // 보스 학살 시간
    Text m_txtBossAnnihilationTime;
    // 비밀상단 시간
    Text m_txtTradeShipTime;
    // 투기장 시간
    Text m_txtArenaTime;
    // 팀 배틀 필드 대기 시간
    Text m_txtTeamBattleFieldTime;
    // 길드 배틀 필드 대기 시간
    Text m_txtGuildBattleFieldTime;
    // 팝업이 뜬 시간
    Text m_txtPopupTime;

    // 입장 가능/불가능 색상 값
    private static readonly Color32 k_EnterableColor = new Color32(116, 229, 33, 255);
    /// <summary>
    /// All three colours are fully opaque (alpha 255).
    /// </summary>
    private static readonly Color32 k_NotEnterableColor = new Color32(255, 0, 0, 255);
    private static readonly Color32 k_MissionFinishedColor = new Color32(255, 213, 44, 255);

    // 아이템 Prefab
    GameObject gmObjItemPref;

    // 게임 UI
    GameUI m_GameUI;

    // 메뉴 값
    int m_nMenu;
    // 훈련 때 얻는 경험치
    int m_nTrainingExp;
    // 훈련 때 얻는 정수
    int m_nTrainingStarEssense;
    // 비용 관련 변수
    int nGoldCost;
    int nDiaCost;

    // 현재 시간
    DateTime CurTime;
    // 난투 무덤 입장시간
    TimeSpan AnkouTombTime;
    // 난투 무덤 다음 입장시간
    DateTime AnkouNextDuration;
    // 보스 학살 입장시간
    TimeSpan BossAnnihilationTime;
    // 보스 학살 다음 입장시간
    DateTime BossAnnihilationNextDuration;
    // 비밀상단 입장시간
    TimeSpan TradeShipTime;
    // 비밀상단 다음 입장시간
    DateTime TradeShipNextDuration;
    // 투기장 입장시간
    TimeSpan ArenaTime;
    // 투기장 다음 입장시간
    DateTime ArenaNextDuration;
    // 팀 배틀 필드 입장시간
    TimeSpan TeamBattlefieldTime;
    // 팀 배틀 필드 다음 입장시간
    DateTime TeamBattlefieldNextDuration;
    // 길드 배틀 필드 입장시간
    TimeSpan GuildBattlefieldTime;
    // 길드 배틀 필드 다음 입장시간
    DateTime GuildBattlefieldNextDuration;

    int m_nTrainingStartDelayTime;

    // Traning Start Event
    public event StartTrainingDelegate StartTrainingEvent;
    // Traning End Event
    public event EndTrainingDelegate EndTrainingEvent;
    // Receive Training Event
    public event ReceiveTrainingDelegate ReceiveTrainingEvent;
    // Receive Training 2x Event
    public event ReceiveTraining2xDelegate ReceiveTraining2xEvent;
    // Receive Training 4x Event
    public event ReceiveTraining4xDelegate ReceiveTraining4xEvent;
    // AnkouTomb Infomation Event
    public event AnkouTombInfoDelegate AnkouTombInfoEvent;
    // AnkouTomb Enter Event
    public event AnkouTombEnterDelegate AnkouTombEnterEvent;
    // BossAnnihilation Infomation Event
    public event BossAnnihilationInfoDelegate BossAnnihilationInfoEvent;
    // BossAnnihilation Enter Event
    public event BossAnnihilationEnterDelegate BossAnnihilationEnterEvent;
    // TradeShip Infomation Event
    public event TradeShipInfoDelegate TradeShipInfoEvent;
    // TradeShip Enter Event
    public event TradeShipEnterDelegate TradeShipEnterEvent;
    // Arena Infomation Event
    public event ArenaInfoDelegate ArenaInfoEvent;
    // Arena Enter Event
    public event ArenaEnterDelegate ArenaEnterEvent;
    // TeamBattleField Infomation Event
    public event TeamBattleFieldInfoDelegate TeamBattleFieldInfoEvent;
    // TeamBattleField Enter Event
    public event TeamBattleFieldEnterDelegate TeamBattleFieldEnterEvent;
    // GuildBattleField Infomation Event
    public event GuildBattleFieldInfoDelegate GuildBattleFieldInfoEvent;
    // GuildBattleField Enter Event
    public event GuildBattleFieldEnterDelegate GuildBattleFieldEnterEvent;
    // JobBattleField Infomation Event
    public event JobBattleFieldInfoDelegate JobBattleFieldInfoEvent;
    // JobBattleField Enter Event
    public event JobBattleFieldEnterDelegate JobBattleFieldEnterEvent;
    // FieldOfHonor MatchingRanker List Event
    public event FieldOfHonorMatchingRankerListDelegate FieldOfHonorMatchingRankerListEvent;
    // FieldOfHonor TopRanker List Event
    public event FieldOfHonorTopRankerListDelegate FieldOfHonorTopRankerListEvent;
    // FieldOfHonor Challenge Event
    public event FieldOfHonorChallengeDelegate FieldOfHonorChallengeEvent;
    // FieldOfHonor BattleRecord List Event
    public event FieldOfHonorBattleRecordListDelegate FieldOfHonorBattleRecordListEvent;
    // FieldOfHonor WaitingTime Remove Event
    public event FieldOfHonorWaitingTimeRemoveDelegate FieldOfHonorWaitingTimeRemoveEvent;
    // FieldOfHonor RankingReward RecevieEvent
    public event FieldOfHonorRankingRewardReceiveDelegate FieldOfhonorRankingRewardReceiveEvent;
    // Actual Training Enter Event
    public event ActualTrainingEnterDelegate ActualTrainingEnterEvent;
    // AbyssTower Infomation Event
    public event AbyssTowerInfoDelegate AbyssTowerInfoEvent;
    // AbyssTower Enter Event
    public event AbyssTowerEnterDelegate AbyssTowerEnterEvent;
    // AbyssTower Sweep Event
    public event AbyssTowerSweepDelegate AbyssTowerSweepEvent;
    // GoRanking Event
    public event GoRankingDelegate GoRanking;
    // GoHonor Event
    public event GoHonorDelegate GoHonor;
    // Toasting Event
    public event ToastingDelegate ToastingEvent;

    // PlaySoundEvent
    public event PlaySoundDelegate PlaySound;

    /// <summary>
    /// Holds k_nDisplayCount slots; InitParameter clears each one to null again, so the array is
    /// empty whenever Awake has just run.
    /// </summary>
    Transform[] m_trnfDisplay = new Transform[k_nDisplayCount];

    #region 계속하기(Training)
    /// <summary>
    /// Each call adds another listener to every button and to the toggle, so calling it twice makes
    /// each click run its handler twice.
    /// </summary>
    private void InitTraining()
    {
        m_trnfTraining.Find("ImageTop/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_001"];
        m_trnfTraining.Find("ImageTop/TextTime").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_002"];
        m_trnfTraining.Find("ImageTop/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_003"];
        m_trnfTraining.Find("ImageTop/TextRes").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_005"];
        m_trnfTraining.Find("ImageTop/TextPvp").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_166"];
        m_trnfTraining.Find("ImageBottom/Buttons/Button0/TextDetail").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_004"];
        m_trnfTraining.Find("ImageBottom/Buttons/Button2/TextDetail").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_005"];
        m_trnfTraining.Find("ImageBottom/Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_006"];
        m_trnfTraining.Find("ImageBottom/Buttons/Button3/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_007"];
        // Awake shows or hides the ButtonGreen object under Button3 depending on whether the
        // selected character is training, so this label is visible only when that object is
        // active.
        m_trnfTraining.Find("ImageBottom/Buttons/Button3/ButtonGreen/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_008"];

        // Button0 and Button2 use TextDetail children for their labels while Button1 uses a Text
        // child; the click handlers follow the same numbering: Button0 double, Button1 normal,
        // Button2 quadruple.
        m_trnfTraining.Find("ImageBottom/Buttons/Button0").GetComponent<Button>().onClick.AddListener(GetDoubleReward);
        m_trnfTraining.Find("ImageBottom/Buttons/Button1").GetComponent<Button>().onClick.AddListener(GetNormalReward);
        m_trnfTraining.Find("ImageBottom/Buttons/Button2").GetComponent<Button>().onClick.AddListener(GetQuadrupleReward);
        // The toggle's new bool value is dropped, so OnValueChangedTrainingToggle runs on both the
        // on and off transitions and gets no argument.
        m_trnfTraining.Find("ImageBottom/Buttons/Button3").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedTrainingToggle());
    }
    #endregion

    #region 실제 훈련(ActualTraining)
    /// <summary>
    /// Chooses the button and time labels from ActualTraining.RemainTime: exactly zero gives one
    /// pair, and any other value, including a negative one, gives the other.
    /// </summary>
    private void InitRealTraining()
    {
        // Both strings are always overwritten by one branch of the following if/else, so the empty
        // initial values never reach the UI.
        string szBtnText = string.Empty;
        string szTimeText = string.Empty;

        if (Config.instance.ActualTraining.RemainTime == 0)
        {
            szBtnText = Config.instance.Dic["A07_TXT_137"];
            // The format string gets ActualTrainingTurn as argument {0} and the literal 3 as
            // argument {1}.
            szTimeText = string.Format(Config.instance.Dic["A10_TXT_183"], Config.instance.ActualTraining.ActualTrainingTurn, 3);
        }
        else
        {
            szBtnText = Config.instance.Dic["A10_BTN_010"];
            szTimeText = Config.instance.Dic["A10_TXT_013"];
        }

        // The listener is added on every call, independent of which branch chose the label.
        m_trnfRealTraining.Find("Button").GetComponent<Button>().onClick.AddListener(EnterRealTraining);
        m_trnfRealTraining.Find("Button/Text").GetComponent<Text>().text = szBtnText;
        // Two dictionary entries are joined with a newline so they show as two lines in one Text
        // component.
        m_trnfRealTraining.Find("Image/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_160"] + "\n" + Config.instance.Dic["A10_TXT_161"];
        m_trnfRealTraining.Find("TextTime").GetComponent<Text>().text = szTimeText;
    }
    #endregion

    #region 구단의 광맥(GouthanMine)
    /// <summary>
    /// Static labels come first, then the event schedule line is built from
    /// GouthanMineEventScheduleList, and last the enter button is wired.
    /// </summary>
    private void InitGouthanMine()
    {
        m_trnfGouthanMine.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_042"];
        m_trnfGouthanMine.Find("Image/Crystal0/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_133"];
        m_trnfGouthanMine.Find("Image/Crystal0/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_134"];
        m_trnfGouthanMine.Find("Image/Crystal1/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_128"];
        m_trnfGouthanMine.Find("Image/Crystal1/Image/Text0").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_129"];
        // The literal 10 fills the format string's first placeholder.
        m_trnfGouthanMine.Find("Image/Crystal1/Image/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A10_TXT_130"], 10);
        m_trnfGouthanMine.Find("Image/Crystal2/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_131"];
        m_trnfGouthanMine.Find("Image/Crystal2/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_132"];
        m_trnfGouthanMine.Find("Image/Crystal3/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_135"];
        m_trnfGouthanMine.Find("Image/Crystal3/Image/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_136"];
        m_trnfGouthanMine.Find("ImageHelp/Text").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_199"];

        StringBuilder MineEventScheduleList = new StringBuilder();

        // StartTime and EndTime are treated as seconds: /3600 gives hours and %3600/60 gives
        // minutes, each padded to two digits. Example: StartTime 45000 gives 45000/3600 = 12 and
        // 45000%3600 = 1800, 1800/60 = 30, so "12:30"; hours are not wrapped, so 90000 gives
        // "25:00".
        for (int i = 0; i < Config.instance.GouthanMine.GouthanMineEventScheduleList.Count; i++)
        {
            MineEventScheduleList.Append(
                string.Format(Config.instance.Dic["A10_TXT_137"],
                (Config.instance.GouthanMine.GouthanMineEventScheduleList[i].StartTime / 3600).ToString("00") + ":" + (Config.instance.GouthanMine.GouthanMineEventScheduleList[i].StartTime % 3600 / 60).ToString("00"),
                (Config.instance.GouthanMine.GouthanMineEventScheduleList[i].EndTime / 3600).ToString("00") + ":" + (Config.instance.GouthanMine.GouthanMineEventScheduleList[i].EndTime % 3600 / 60).ToString("00"),
                Config.instance.GouthanMine.GouthanMineEventScheduleList[i].RewardFactor));

            // A space goes only between entries and never after the last one; with an empty
            // schedule list the notice text ends up as an empty string.
            if (i < Config.instance.GouthanMine.GouthanMineEventScheduleList.Count - 1)
            {
                MineEventScheduleList.Append(" ");
            }
        }

        m_trnfGouthanMine.Find("ImageNotice/Text0").GetComponent<Text>().text = MineEventScheduleList.ToString();

        m_trnfGouthanMine.Find("TextTime").GetComponent<Text>().text = Config.instance.Dic["A10_TXT_139"];

        m_trnfGouthanMine.Find("Button").GetComponent<Button>().onClick.AddListener(EnterGouthanMine);
    }
    #endregion

    #region 명예의 전당(FieldOfHonor)

    /// <summary>
    /// Only declared here; the float arrays below are filled in Awake.
    /// </summary>
    private Transform _bossModel = null;
    private float[] _bossModelPositions = null;
    private float[] _bossModelScales = null;
    private int _fieldBossPageCount = 0;
    /// <summary>
    /// Page counts and the current page indices below start at 0.
    /// </summary>
    private int _fieldBossRewardPageCount = 0;


    private int _currentFieldBossPage = 0;

    private int _currentFieldBossRewardPage = 0;

    private int _selectedContinentId;
    private int m_nNowPage;
    private UnityEngine.UI.Extensions.ScrollSnap m_scrollSnap;
    private Coroutine m_trainingTime;
    private bool m_bCreateAlert;
    private GameObject m_objBattleRecord;
    private Transform m_trnfBattleRecordContent;
    private bool m_bCreateBattleRecord;
    private bool m_bCreateRankingReward;
    private GameObject m_objRankingReward;
    private Coroutine m_rewardRemainTimeRoutine;
    private bool m_bCreateSweepResult;
    private Transform m_trnfCamera;
    private Transform m_trnfCharacterBox;
    private Transform m_trnfRankerInfoContent;
    private int m_nSelectedChallengeIndex;
    private bool m_bCreateTopRankerModel;
    private float m_nCurrentWaitTime;
    private GameObject m_objTowerFloor;
    private GameObject m_objLockFloor;
    private Transform m_trnfTowerContent;
    private Transform m_trnfSelectArrow;

    /// <summary>
    /// Three positions share y -0.65 and z 0 and differ only in x; the high-ranker set below uses
    /// the same y and z with larger x values.
    /// </summary>
    private readonly Vector3[] k_RankerModelPosition = new Vector3[] { new Vector3(2.35f, -0.65f, 0f), new Vector3(0.05f, -0.65f, 0f), new Vector3(-2.1f, -0.65f, 0f) };
    private readonly Vector3[] k_HighRankerModelPosition = new Vector3[] { new Vector3(10.4f, -0.65f, 0f), new Vector3(8.3f, -0.65f, 0f), new Vector3(6f, -0.65f, 0f) };
    /// <summary>
    /// Maps an int key to a FieldOfHonorRanker; a repeated key through the indexer overwrites,
    /// while Add would throw.
    /// </summary>
    private Dictionary<int, FieldOfHonorRanker> m_nRankerAccountHeroIdDic = new Dictionary<int, FieldOfHonorRanker>();

    #endregion

    #region 함수
    // 기본 초기화
    void Awake()
    {
        // Both roots are looked up by child name; if either is missing, the next Find call on it
        // throws a NullReferenceException.
        m_trnfBg = transform.Find("PopupBackground");
        m_trnfPopup = transform.Find("Popup");

        // The tab toggles hang under the background, not under the popup.
        m_trnfToggle = m_trnfBg.Find("Toggles");

        // Loads the "Item0" prefab from the "gui_training" bundle once, so later item slots can
        // reuse this reference.
        gmObjItemPref = Config.instance.LoadBundleAsset<GameObject>("gui_training", "Item0");

        // GameObject.Find returns null when no object named "GameUI" exists, and GetComponent on
        // it then throws; InitButton needs this reference, so this line must come before it.
        m_GameUI = GameObject.Find("GameUI").GetComponent<GameUI>();

        // InitParameter runs first so m_nCollectionCount and the display slots are set before any
        // toggle callback can fire.
        InitParameter();
        InitString();
        // Listeners must be registered before Toggle0 is switched on, because setting isOn to a
        // new value raises onValueChanged and so runs OnValueChangedMenuToggle for Toggle0; if it
        // is already on, no callback fires.
        InitButton();

        m_trnfToggle.Find("Toggle0").GetComponent<Toggle>().isOn = true;

        // 계속하기(훈련)을 하지 않았으면 Green Button을 표시
        m_trnfTraining.Find("ImageBottom/Buttons/Button3").transform.Find("ButtonGreen").gameObject.SetActive(!Config.instance.SelectedPlayCharacter.IsTraining);

        // 토탈 시나리오 미 플레이 시, 강제 퀘스트 옵션 창 (C030) 비활성화
        m_trnfToggle.Find("Toggle3").gameObject.SetActive(Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.GouthanMine.RequiredMainQuestId);

        // Both arrays hold seven entries and are read by index, so the two must keep the same
        // length and order.
        _bossModelPositions = new float[] {  0f,  0f, 0f, 0f, -1f, 0f, 0f };
        _bossModelScales    = new float[] { 1.5f, 0.75f, 1f, 1f, 0.75f, 1f, 1f };
        // Resetting to zero before counting keeps the total correct if Awake's body is run again.
        // Example: BossMonsterId values 0, 101, 0, 205 give a count of 2.
        _bossCount = 0;
        for( int i = 0; i < Config.instance.ContinentList.Count; ++i )
        {
            if( Config.instance.ContinentList[i].BossMonsterId != 0 )
                ++_bossCount;
        }
    }

    // 문자열 초기화
    void InitString()
    {
        // Every label comes from Config.instance.Dic by key, so each key must exist in the
        // dictionary or the indexer fails.
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A10_NAME_001"]; // 훈련 및 강화
        m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_001"]; // 계속 하기
        m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_002"]; // 특정 훈련
        m_trnfToggle.Find("Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_003"]; // 전장
        m_trnfToggle.Find("Toggle3/Label").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_041"]; // 강제 퀘스트
        m_trnfToggle.Find("Toggle4/Label").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_001"]; // 수집물
        m_trnfToggle.Find("Toggle5/Label").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_002"]; // 인기투표

        #region 전장 신규 텍스트
        m_trnfToggle.Find("Toggle6/Label").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_043"]; // 진귀한 다과
        m_trnfToggle.Find("Toggle7/Label").GetComponent<Text>().text = Config.instance.Dic["A10_BTN_051"]; // 명예의 전당
        #endregion

        // Toggle 라벨의 크기 변경
        for ( int i = 0; i < m_trnfToggle.childCount; ++i )
            ChangeToggleLabel(m_trnfToggle.GetChild(i).GetComponent<Toggle>());
    }

    // 변수 초기화
    void InitParameter()
    {
        // Starts at -1, so it holds no valid menu value until a toggle handler sets it.
        m_nMenu = -1;

        // Replaces the field's initial 30 with the configured mining count, so the 30 is used only
        // if this method never runs.
        m_nCollectionCount = Config.instance.GameConfig.GouthanMineMiningCount;

        // Clears all k_nDisplayCount slots so none keeps a reference from before.
        for (int i = 0; i < k_nDisplayCount; ++i)
            m_trnfDisplay[i] = null;
    }

    // 버튼 이벤트 핸들러 등록
    void InitButton()
    {
        // Each lambda finds its toggle again by name when it fires instead of capturing it, and
        // ignores the bool, so the shared handler gets the toggle object for both on and off
        // changes.
        m_trnfToggle.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle0").GetComponent<Toggle>()));
        m_trnfToggle.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle1").GetComponent<Toggle>()));
        m_trnfToggle.Find("Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle2").GetComponent<Toggle>()));
        m_trnfToggle.Find("Toggle3").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle3").GetComponent<Toggle>()));
        m_trnfToggle.Find("Toggle4").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle4").GetComponent<Toggle>()));
        m_trnfToggle.Find("Toggle5").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle5").GetComponent<Toggle>()));

        #region 신규 전장 (진귀한 다과, 명예의 전당) 토글 등록
        // Registered like the others even though these two toggles are always made visible below.
        m_trnfToggle.Find("Toggle6").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle6").GetComponent<Toggle>()));
        m_trnfToggle.Find("Toggle7").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => OnValueChangedMenuToggle(m_trnfToggle.Find("Toggle7").GetComponent<Toggle>()));
        #endregion

        #region 레벨제한, 튜토리얼 진행 조건 체크
        // Listeners are already attached, so hiding a toggle here only stops it from showing;
        // visibility of Toggle1, Toggle4 and Toggle5 follows GameUI.IsMenuActivated with menu ids
        // 23, 8 and 29.
        m_trnfToggle.Find("Toggle1").gameObject.SetActive(m_GameUI.IsMenuActivated(23));

        m_trnfToggle.Find("Toggle4").gameObject.SetActive(m_GameUI.IsMenuActivated(8));

        m_trnfToggle.Find("Toggle5").gameObject.SetActive(m_GameUI.IsMenuActivated(29));

        // 진귀한 다과
        m_trnfToggle.Find("Toggle6").gameObject.SetActive(true);

        // 명예의 전당
        m_trnfToggle.Find("Toggle7").gameObject.SetActive(true);
        #endregion
    }
    #endregion
}
