/*
 * Runs a two-tab task popup. The first tab lists today's task entries, each with its remaining
 * play count, reward icons and a jump button. The second tab lists past entries whose unclaimed
 * rewards can be bought back with gold or diamonds. Awake builds both entry lists from
 * Config.instance.TaskEntryList, wires the tab toggles and switches on the first tab, whose
 * listener calls InstantiateMenu to load prefabs from the gui_assignment bundle and fill the rows.
 * Toggling past rows makes GetTotalRewardFee rebuild two reward summaries, keeping running totals
 * in the reward fields and the chosen ids in selectedEntryId. The pay buttons lead through a
 * confirm popup to CheckMyWealth, which sends those ids to GameUI; the public UpdatePastAssignment
 * then drops received rows and refreshes the totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ClientCommon;

public class PopupAssignmentControl : MonoBehaviour
{
    // ↓ RGB : 116, 229, 33
    Color32 k_EnterableColor = new Color32(0x74, 0xe5, 0x21, 0xFF);
    // ↓ RGB : 255, 0, 0
    Color32 k_NotEnterableColor = new Color32(0xFF, 0x00, 0x00, 0xFF);

    /// <summary>
    /// Root "PopupBackground" under this object. Every later lookup of the title, tabs, wealth
    /// labels and panels starts from it, so Awake must set it before InitString, InitButton or
    /// UpdateMyWealth run.
    /// </summary>
    private Transform m_trnfBg;

    /// <summary>
    /// Holds Toggle0 (today) and Toggle1 (past). Each has a Label child and a ContentsNoticeMark
    /// child that the tab-mark methods switch on and off.
    /// </summary>
    private Transform m_trnfToggle;

    /// <summary>
    /// Instantiated "Display0" today panel. It stays null until the today tab is first shown; after
    /// that, tab switches only hide and show it and never rebuild the panel itself.
    /// </summary>
    private Transform m_trnfTodayAss;
    /// <summary>
    /// Instantiated "Display1" past panel with three sub-displays: Display0 holds the selectable
    /// rows, Display1 the gold summary and Display2 the diamond summary. It stays null until
    /// UpdateDisplay1 first builds it.
    /// </summary>
    private Transform m_trnfPastAss;

    /// <summary>
    /// The "PopupBackground" inside the lazily created confirm popup. Its parent is the object that
    /// gets shown and hidden, so a null here means the popup was never opened.
    /// </summary>
    private Transform m_trnfMsgPopup;
    /// <summary>
    /// Same pattern for the alarm popup, which stays null until OpenAlarmPopup first runs.
    /// </summary>
    private Transform m_trnfAlarmPopup;

    /// <summary>
    /// "Contents" of the gold summary. Its List child holds at most one reward slot per RewardType,
    /// named by the type's enum text; the diamond field next to it does the same for Display2.
    /// </summary>
    private Transform m_trnfGoldRewardSV;
    private Transform m_trnfDiaRewardSV;

    /// <summary>
    /// Row containers. Today and past rows are named by EntryId, while the two extra shortcut rows
    /// are named by a MoveType ordinal. SortByRewardType, GetTotalRewardFee and
    /// UpdatePastAssignment parse those names back to ints.
    /// </summary>
    private Transform m_TodayAssParent;
    private Transform m_PastAssParent;
    /// <summary>
    /// Shortcuts to the List children of the two summaries. InstantiateTotalRewardSlot and
    /// GetTotalRewardFee find the same containers again through Find("List").
    /// </summary>
    private Transform m_GoldRewardParent;
    private Transform m_DiaRewardParent;

    /// <summary>
    /// Entries shown on the today tab. Awake points it at Config.instance.TaskEntryList itself, so
    /// it holds every entry and shares the config list rather than a copy.
    /// </summary>
    private List<TaskEntry> TodayAssList = new List<TaskEntry>();
    /// <summary>
    /// Entries with IsLastTask set. Past row building, id lookups and cost totals all search this
    /// list, so an id missing from it makes those lookups return null.
    /// </summary>
    private List<TaskEntry> PastAssList = new List<TaskEntry>();
    /// <summary>
    /// Ids of the currently toggled past rows. Every GetTotalRewardFee call rebuilds it from
    /// scratch, and CheckMyWealth sends it to GameUI as an array when a purchase goes through.
    /// </summary>
    private List<int> selectedEntryId = new List<int>();

    /// <summary>
    /// The scene's GameUI component. Server requests, menu-unlock checks, toasts, navigation and
    /// closing this popup all go through it.
    /// </summary>
    private GameUI m_GameUI;

    /// <summary>
    /// Currently shown tab: -1 before any selection, 0 for today, 1 for past. Starting at -1 makes
    /// the first tab event always pass the change check in OnValueChangedMenuToggle, and it also
    /// lets UpdateDisplay1 proceed.
    /// </summary>
    private int m_nMenu;
    /// <summary>
    /// Drop-down filter index, equal to the RewardType ordinal stored in the chosen item's name. It
    /// starts at 0 (ALL), so picking ALL first changes nothing.
    /// </summary>
    private int m_nDropDownIdx;
    /// <summary>
    /// Summed gold cost of buying back the selected past rewards. The diamond cost is kept in the
    /// next field; both are rebuilt by GetTotalRewardFee and compared with the character's wealth
    /// in CheckMyWealth.
    /// </summary>
    private int m_nCostOfGold;
    private int m_nCostofDia;

    /// <summary>
    /// Running per-type totals shared by AddValueToExistRewardPrefab, InstantiateTotalRewardSlot
    /// and DestroyAllRewardSlot. GetTotalRewardFee zeroes them before each summary pass, so at any
    /// time they describe only the panel being built.
    /// </summary>
    private int m_nExpRewards;
    private int m_nGoldRewards;
    private int m_nDiaRewards;
    private int m_nFameRewards;
    private int m_nAChieveRewards;
    private int m_nBeadPowder;
    private int m_nStarEssence;
    private int m_nMagicPowder;

    /// <summary>
    /// Jump targets for a row's button, resolved by MoveImmediately. The Illustrate and
    /// EssenceExchange ordinals (17 and 18, counting from ExpDungeon at 0) also become the names of
    /// the two shortcut rows.
    /// </summary>
    private enum MoveType
    {
        ExpDungeon,
        DailyQuest,
        AnkouTomb,
        TradeShip,
        SuppresionQuest,
        GoldDungeon,
        CursedDock,
        BubbleDungeon,
        SaintTreeDungeon,
        StoryDungeon,
        BossDungeon,
        ActualTraining,
        Arena,
        SecretChamber,
        FallenCity,
        FieldOfHonor,
        GouthanMine,
        Illustrate,
        EssenceExchange,
        BattleField        
    }

    /// <summary>
    /// Drop-down filters and summary slot kinds. The ordinals matter: drop-down item names store
    /// them, SortByRewardType compares them with RewardDiv values, and summary slots are named by
    /// the enum text.
    /// </summary>
    private enum RewardType
    {
        ALL = 0,
        EXP,
        DIA,
        GOLD,
        MATERIAL,
        EQUIPMENT,
        ACHIEVEMENT,
        FAME,
        BEAD,
        ORICALCUM,
        ORB,
        ESSENCE,
        MAGICPOWDER
    }

    /// <summary>
    /// Currency for the confirm popup and CheckMyWealth. GOLD reads the gold summary and cost, DIA
    /// the diamond summary and cost.
    /// </summary>
    private enum PopupType
    {
        GOLD,
        DIA
    }

    /// <summary>
    /// Target summary list for a total slot. GOLD also makes AddValueToExistRewardPrefab scale each
    /// added value to 75%.
    /// </summary>
    private enum ParentType
    {
        GOLD,
        DIA
    }

    /// <summary>
    /// Set when a gold purchase is tried while owned gold is below the cost. The next CheckMyWealth
    /// call then tests owned plus other gold instead of opening the alarm again. CloseAlarmPopup
    /// clears it.
    /// </summary>
    private bool m_bUseUnOwnGold;

    private DateTime m_nCurTime;
    /// <summary>
    /// Countdown labels bound in InstantiateMenu, only when the tomb or trade ship row is built
    /// with a nonzero count. The coroutines write to them once per second.
    /// </summary>
    private Text m_txtAnkouTombTime;
    private Text m_txtTradeShipTime;

    /// <summary>
    /// Order matters here. InitParameter sets m_nMenu to -1 and InitButton attaches the tab
    /// listeners before Toggle0 is switched on at the end, so that switch reaches
    /// OnValueChangedMenuToggle(0) and builds the today panel during Awake.
    /// </summary>
    void Awake()
    {
        m_trnfBg = transform.Find("PopupBackground");

        m_trnfToggle = m_trnfBg.Find("Toggles");

        // Needs a scene object named "GameUI" that carries a GameUI component. The task info
        // request is sent right away, before the lists are read.
        m_GameUI = GameObject.Find("GameUI").GetComponent<GameUI>();
        // 당일과제
        m_GameUI.SendLastTaskInfo();

        // Shares the config list reference. Which entries become rows is decided later by the
        // per-entry counts, not here.
        TodayAssList = Config.instance.TaskEntryList;

        // FindAll returns a new list of the IsLastTask entries, so the past tab works on its own
        // filtered list while the entries themselves stay shared with the config.
        PastAssList = Config.instance.TaskEntryList.FindAll(a =>
        {
            bool bLastTask = true;
            return a.IsLastTask == bLastTask;
        });

        // Resets the tab, filter, cost, total and flag state before any UI is built. InitString
        // and InitButton then need only m_trnfBg and m_trnfToggle.
        InitParameter();
        InitString();

        InitButton();
        // Fills the diamond and gold labels in the header once at start; UpdatePastAssignment
        // refreshes them after a purchase.
        UpdateMyWealth();

        // Runs after all setup is done. Turning the first tab on fires its listener and builds the
        // today rows within Awake.
        m_trnfToggle.Find("Toggle0").GetComponent<Toggle>().isOn = true;
    }

    /// <summary>
    /// Runs after Awake, once the today rows exist, so both tab notice marks reflect the current
    /// counts when the popup first appears.
    /// </summary>
    void Start()
    {
        // 이리로 옮겨서 텝에 Ico 표시
        UpdateTodayTab();
        UpdatePastTab();
    }

    /// <summary>
    /// Localized title and tab labels from Config.instance.Dic. OnValueChangedMenuToggle and
    /// UpdateDisplay1 later rewrite the tab labels with color tags to mark the selected tab.
    /// </summary>
    private void InitString()
    {
        // name
        m_trnfBg.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A25_NAME_002"];
        // tab
        m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_029"];
        m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_030"];
    }

    /// <summary>
    /// Puts the tab, filter, cost and reward state into its starting values. With m_nMenu at -1 no
    /// tab counts as selected, and the zeroed totals mean the summaries start empty.
    /// </summary>
    private void InitParameter()
    {
        m_nMenu = -1;
        // 드롭메뉴 초기값 : 전체(0)
        m_nDropDownIdx = 0;
        m_nCostOfGold = 0;
        m_nCostofDia = 0;

        m_nExpRewards = 0;
        m_nGoldRewards = 0;
        m_nDiaRewards = 0;
        m_nFameRewards = 0;
        m_nAChieveRewards = 0;
        m_nBeadPowder = 0;
        m_nStarEssence = 0;
        m_nMagicPowder = 0;

        // The gold purchase starts with the owned-gold check.
        m_bUseUnOwnGold = false;
    }

    /// <summary>
    /// Both listeners act only when value is true. The toggle that turns off when the other tab is
    /// chosen therefore triggers nothing, and each tab switch runs OnValueChangedMenuToggle once.
    /// </summary>
    private void InitButton()
    {
        // tab
        m_trnfToggle.Find("Toggle0").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            if (value)
            {
                OnValueChangedMenuToggle(0);
            }
        });
        m_trnfToggle.Find("Toggle1").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            if (value)
            {
                OnValueChangedMenuToggle(1);
            }
        });
    }

    /// <summary>
    /// Refreshes the tomb row once per second for as long as the row's own GameObject is active.
    /// Because the loop tests activeSelf, hiding a parent panel does not end it, while deactivating
    /// the row itself, as the drop-down filter does, ends it for good.
    /// </summary>
    IEnumerator UpdateAnkouTomb(Transform obj)
    {
        while (obj.gameObject.activeSelf)
        {
            DateTime CurTime = Config.instance.GameConfig.GetCurrentServerTime();

            AnkouTomb mission = Config.instance.AnkouTomb;
            // The color and the button below follow the same IsEnterAdmitted flag, so the text
            // turns red exactly when the jump button is disabled.
            m_txtAnkouTombTime.color = mission.IsEnterAdmitted ? k_EnterableColor : k_NotEnterableColor;
            // 베튼
            obj.Find("setButtonTime/Button").GetComponent<Button>().interactable = mission.IsEnterAdmitted;

            // RemainingTimeToNext is taken as seconds: 3725 becomes 1 h 2 min 5 s and is passed as
            // "01", "02", "05" to the localized format. TimeSpan.Hours is only the hour component,
            // so whole days do not add to the hours shown.
            TimeSpan AnkouTombTime = TimeSpan.FromSeconds(mission.RemainingTimeToNext);
            m_txtAnkouTombTime.text = string.Format(Config.instance.Dic["A10_TXT_020"],
                                                    AnkouTombTime.Hours.ToString("00"),
                                                    AnkouTombTime.Minutes.ToString("00"),
                                                    AnkouTombTime.Seconds.ToString("00"));


            // Waiting one second sets the refresh rate. The coroutine belongs to this component,
            // so Unity also stops it when this object is deactivated or destroyed.
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Same per-second refresh as the tomb coroutine, but for Config.instance.TradeShip and its own
    /// label field. It ends under the same activeSelf rule for its row.
    /// </summary>
    IEnumerator UpdateTradeShip(Transform obj)
    {
        while (obj.gameObject.activeSelf)
        {
            DateTime CurTime = Config.instance.GameConfig.GetCurrentServerTime();

            TradeShip mission = Config.instance.TradeShip;
            // Color and interactable state both follow TradeShip.IsEnterAdmitted on every tick.
            m_txtTradeShipTime.color = mission.IsEnterAdmitted ? k_EnterableColor : k_NotEnterableColor;
            // 베튼
            obj.Find("setButtonTime/Button").GetComponent<Button>().interactable = mission.IsEnterAdmitted;

            // Same seconds-to-HH/MM/SS split as the tomb timer; for example, 59 seconds shows as
            // "00", "00", "59".
            TimeSpan TradeShipTime = TimeSpan.FromSeconds(mission.RemainingTimeToNext);
            m_txtTradeShipTime.text = string.Format(Config.instance.Dic["A10_TXT_020"],
                                                    TradeShipTime.Hours.ToString("00"),
                                                    TradeShipTime.Minutes.ToString("00"),
                                                    TradeShipTime.Seconds.ToString("00"));


            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Builds the panel for m_nMenu the first time that tab is shown. Case 0 loads the today
    /// prefab, fills the filter menu, adds a row for each entry with a positive count and starts
    /// countdowns for the two timed entries. Case 1 loads the past prefab, adds rows for claimable
    /// Tradition and MainChapter entries, then computes both summaries.
    /// </summary>
    private void InstantiateMenu()
    {
        RectTransform MenuUI = null;
        switch (m_nMenu)
        {
            case 0:
                // 당일과제
                {
                    // LoadBundleAsset supplies the prefab from the gui_assignment bundle, and
                    // Instantiate makes the scene copy that is parented under the background next.
                    m_trnfTodayAss = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Display0")).transform;

                    MenuUI = m_trnfTodayAss.GetComponent<RectTransform>();
                    MenuUI.SetParent(m_trnfBg);
                    MenuUI.name = "Display0";
                    // Fixed offset for the today panel inside the background. Scale and rotation
                    // are reset after SetParent because parenting keeps world values by default,
                    // which would otherwise leave the panel scaled by the canvas.
                    MenuUI.anchoredPosition3D = new Vector3(132.85f, 42.5f, 0);
                    MenuUI.localScale = new Vector3(1, 1, 1);
                    MenuUI.localEulerAngles = new Vector3(0, 0, 0);

                    // Must run before the row loop, because it sets m_TodayAssParent and builds
                    // the drop-down items.
                    InitTodayAssignment();
                    // Scroll reset to 1 before rows are added.
                    m_trnfTodayAss.Find("Scrollbar").GetComponent<Scrollbar>().value = 1f;

                    // Rows are only added to an empty container, so calling this branch again
                    // cannot duplicate them.
                    if (m_TodayAssParent.childCount == 0)
                    {
                        // Each builder below returns without a row when the entry's count is zero,
                        // so the container can end up shorter than TodayAssList.
                        if (TodayAssList.Count > 0)
                        {
                            m_trnfTodayAss.Find("Text").gameObject.SetActive(false);

                            for (int i = 0; i < TodayAssList.Count; i++)
                            {
                                // LastTaskRewardType picks the reward source: Tradition rewards by
                                // the character's tradition, MainChapter rewards by chapter, and
                                // anything else by a fixed item list.
                                if (TodayAssList[i].LastTaskRewardType == (int)TaskRewardType.Tradition)
                                {
                                    InstantiateTodayTraditionAssignment(TodayAssList[i]);
                                }
                                else if (TodayAssList[i].LastTaskRewardType == (int)TaskRewardType.MainChapter)
                                {
                                    InstantiateTodayMainChapterAssignment(TodayAssList[i]);
                                }
                                else
                                {
                                    InstantiateTodayNormalAssignment(TodayAssList[i].EntryId);
                                }

                                // 안쿠의 무덤
                                if (TodayAssList[i].Name == "안쿠의 무덤")
                                {
                                    Transform TodayAssParent = gameObject.GetComponent<Transform>();
                                    // The row is looked up by the name i + 1, while rows are named
                                    // by EntryId, so this lookup finds the tomb row only when the
                                    // entry at index i has EntryId i + 1.
                                    Transform obj = TodayAssParent.Find("PopupBackground/Display0/Scroll View/List/" + (i + 1).ToString());
                                    // Same zero test the row builders use, so the timer starts
                                    // only when its row was actually created.
                                    if (SetTodayAssignmentCount(TodayAssList[i].EntryId) != 0)
                                    {
                                        // The label field is overwritten if this branch runs
                                        // again, so the coroutine writes to the most recently
                                        // bound label.
                                        m_txtAnkouTombTime = obj.Find("setButtonTime/timeText").GetComponent<Text>();
                                        // TimeText 운용..
                                        StartCoroutine(UpdateAnkouTomb(obj));
                                    }
                                }


                                // 트레이드쉽
                                if (TodayAssList[i].Name == "산체르코 호")
                                {
                                    Transform TodayAssParent = gameObject.GetComponent<Transform>();
                                    Transform obj = TodayAssParent.Find("PopupBackground/Display0/Scroll View/List/" + (i + 1).ToString());
                                    if (SetTodayAssignmentCount(TodayAssList[i].EntryId) != 0)
                                    {
                                        m_txtTradeShipTime = obj.Find("setButtonTime/timeText").GetComponent<Text>();
                                        // TimeText 운용..
                                        StartCoroutine(UpdateTradeShip(obj));
                                    }
                                }
                            }
                        }

                        // These two shortcut rows do not come from TodayAssList. They are added
                        // whenever their menus are unlocked and carry no count or reward slots.
                        if (m_GameUI.IsMenuActivated((int)MenuComponent.Illustrate))
                        {
                            InstantiateIllustAndEssenceExchange(MoveType.Illustrate);
                        }
                        if (m_GameUI.IsMenuActivated((int)MenuComponent.EssenceExchange))
                        {
                            InstantiateIllustAndEssenceExchange(MoveType.EssenceExchange);
                        }
                    }
                }

                break;
            // The past panel fills the whole background: anchored position and both offsets are
            // zeroed so its edges match the parent.
            case 1:
                // 지난과제
                m_trnfPastAss = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Display1")).transform;

                MenuUI = m_trnfPastAss.GetComponent<RectTransform>();
                MenuUI.SetParent(m_trnfBg);
                MenuUI.name = "Display1";
                MenuUI.anchoredPosition3D = new Vector3(0, 0, 0);
                MenuUI.offsetMin = new Vector3(0, 0);
                MenuUI.offsetMax = new Vector3(0, 0);
                MenuUI.localScale = new Vector3(1, 1, 1);
                MenuUI.localEulerAngles = new Vector3(0, 0, 0);

                // Sets the row and summary containers and wires both pay buttons, so it must run
                // before the row loop and before GetTotalRewardFee.
                InitPastAssignment();
                // Row scroll reset to 0, while the two summary scrolls below reset to 1.
                m_trnfPastAss.Find("Display0/Scrollbar").GetComponent<Scrollbar>().value = 0f;

                if (m_PastAssParent.childCount == 0)
                {
                    // The empty-state text is hidden first and shown again below only if no row
                    // was built.
                    m_trnfPastAss.Find("Display0/Text").gameObject.SetActive(false);

                    // Only Tradition and MainChapter entries get past rows; other reward types are
                    // skipped on this tab.
                    for (int i = 0; i < PastAssList.Count; i++)
                    {
                        if (PastAssList[i].LastTaskRewardType == (int)TaskRewardType.Tradition)
                        {
                            InstantiatePastTraditionAssignment(PastAssList[i]);
                        }
                        else if (PastAssList[i].LastTaskRewardType == (int)TaskRewardType.MainChapter)
                        {
                            InstantiatePastMainChapterAssignment(PastAssList[i].EntryId);
                        }
                    }

                    // Reached when every past count was zero or already received. The localized
                    // empty message then takes the list's place.
                    if (m_trnfPastAss.Find("Display0/Scroll View/List").childCount == 0)
                    {
                        m_trnfPastAss.Find("Display0/Text").gameObject.SetActive(true);
                        m_trnfPastAss.Find("Display0/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_037"];
                    }
                }

                m_trnfPastAss.Find("Display1/Scrollbar").GetComponent<Scrollbar>().value = 1f;
                m_trnfPastAss.Find("Display2/Scrollbar").GetComponent<Scrollbar>().value = 1f;

                // Builds the gold and diamond summaries from whatever rows start toggled on in the
                // prefab, and fills selectedEntryId to match.
                GetTotalRewardFee();

                break;
        }
    }

    /// <summary>
    /// Binds the today row container and description text, and hooks the drop-down button to show
    /// or hide the filter list. Each call adds a listener, but InstantiateMenu runs this only once,
    /// when the panel is first created.
    /// </summary>
    private void InitTodayAssignment()
    {
        m_TodayAssParent = m_trnfTodayAss.Find("Scroll View/List");

        // 설명
        m_trnfTodayAss.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_025"];
        // 드롭메뉴
        m_trnfTodayAss.Find("DropMenu/Label").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_016"];

        // The drop-down button only flips the Template's visibility. The actual filtering happens
        // when an item's toggle changes.
        m_trnfTodayAss.Find("DropMenu").GetComponent<Button>().onClick.AddListener(ActiveDropMenuContent);

        InitTemplate();
    }

    /// <summary>
    /// Binds the past panel parts and wires the gold and diamond buttons. Each button shows a toast
    /// when its summary list has no slots or no row is selected. Summary slots are only ever
    /// hidden, so once one exists the selectedEntryId test does the real gating.
    /// </summary>
    private void InitPastAssignment()
    {
        m_trnfGoldRewardSV = m_trnfPastAss.Find("Display1/Scroll View/Contents");
        m_trnfDiaRewardSV = m_trnfPastAss.Find("Display2/Scroll View/Contents");

        // Past rows live under the sub-display named Display0 inside the past panel, which is a
        // separate object from the today panel of the same name.
        m_PastAssParent = m_trnfPastAss.Find("Display0/Scroll View/List");
        m_GoldRewardParent = m_trnfGoldRewardSV.Find("List");
        m_DiaRewardParent = m_trnfDiaRewardSV.Find("List");

        // 버튼
        m_trnfPastAss.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_022"];
        m_trnfPastAss.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_023"];
        // 명칭
        m_trnfGoldRewardSV.Find("Image/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_023"];
        m_trnfDiaRewardSV.Find("Image/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_024"];

        m_trnfPastAss.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(delegate()
        {
            // The child count includes hidden slots, so an empty selection is caught by the second
            // test.
            if (m_trnfGoldRewardSV.Find("List").childCount == 0 || selectedEntryId.Count == 0)
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A25_TXT_026"], 0, ToastPosition.Center);
            }
            else
            {
                // 골드 팝업
                OpenMsgPopup(PopupType.GOLD);
            }
        });
        m_trnfPastAss.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate()
        {
            if (m_trnfDiaRewardSV.Find("List").childCount == 0 || selectedEntryId.Count == 0)
            {
                m_GameUI.DisplayToastMessage(Config.instance.Dic["A25_TXT_026"], 0, ToastPosition.Center);
            }
            else
            {
                // 다이아 팝업
                OpenMsgPopup(PopupType.DIA);
            }
        });
    }

    /// <summary>
    /// One-time setup of the confirm popup: labels and two closing handlers. Button0 gets no
    /// listener here, because OpenMsgPopup adds one for the chosen currency each time it opens.
    /// </summary>
    private void InitMessagePopup()
    {
        // Title
        m_trnfMsgPopup.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A25_NAME_003"];
        // 버튼
        m_trnfMsgPopup.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_027"];
        m_trnfMsgPopup.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_028"];

        // Close and cancel both go through CloseMsgPopup, which also tears down the per-opening
        // content.
        m_trnfMsgPopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate()
        {
            CloseMsgPopup();
        });

        m_trnfMsgPopup.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate()
        {
            CloseMsgPopup();
        });
    }

    /// <summary>
    /// One-time setup of the alarm popup. Its confirm button repeats the gold check, which now sees
    /// m_bUseUnOwnGold set and moves on to the combined-gold test; close and cancel go through
    /// CloseAlarmPopup, which clears that flag.
    /// </summary>
    private void InitAlarmPopup()
    {
        // 타이틀
        m_trnfAlarmPopup.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A25_NAME_003"];
        // 금액이 부족합니다.
        m_trnfAlarmPopup.Find("ImageBg/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_027"];
        // 버튼
        m_trnfAlarmPopup.Find("Buttons/Button0/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_027"];
        m_trnfAlarmPopup.Find("Buttons/Button1/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_028"];

        m_trnfAlarmPopup.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(delegate()
        {
            CloseAlarmPopup();
        });

        // Always the gold check, since the alarm is opened only from the gold branch of
        // CheckMyWealth.
        m_trnfAlarmPopup.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(delegate()
        {
            CheckMyWealth(PopupType.GOLD);
        });

        m_trnfAlarmPopup.Find("Buttons/Button1").GetComponent<Button>().onClick.AddListener(delegate()
        {
            CloseAlarmPopup();
        });
    }

    /// <summary>
    /// 드롭메뉴 인스턴스 초기화
    /// </summary>
    private void InitTemplate()
    {
        // Items are created in this order under Template/Content, which sets their display order.
        // Each is named by its RewardType ordinal, so a selection maps back to its type whatever
        // its position. Only the ALL label carries a color tag, and OnValueChangedDropDown copies
        // the chosen label's text and color onto the button.
        InstantiateDropDownMenu(RewardType.ALL, "<color=#FFD52CFF>" + Config.instance.Dic["A25_BTN_016"] + "</color>");
        InstantiateDropDownMenu(RewardType.EXP, Config.instance.Dic["A25_BTN_017"]);
        InstantiateDropDownMenu(RewardType.DIA, Config.instance.Dic["A25_BTN_019"]);
        InstantiateDropDownMenu(RewardType.GOLD, Config.instance.Dic["A25_BTN_018"]);
        InstantiateDropDownMenu(RewardType.MATERIAL, Config.instance.Dic["A25_BTN_020"]);
        InstantiateDropDownMenu(RewardType.EQUIPMENT, Config.instance.Dic["A25_BTN_021"]);
        InstantiateDropDownMenu(RewardType.ACHIEVEMENT, Config.instance.Dic["A25_BTN_031"]);
        InstantiateDropDownMenu(RewardType.FAME, Config.instance.Dic["A25_BTN_032"]);
        InstantiateDropDownMenu(RewardType.BEAD, Config.instance.Dic["A25_BTN_034"]);       
        InstantiateDropDownMenu(RewardType.ORICALCUM, Config.instance.Dic["A25_BTN_037"]);
        InstantiateDropDownMenu(RewardType.ORB, Config.instance.Dic["A25_BTN_035"]);
        InstantiateDropDownMenu(RewardType.ESSENCE, Config.instance.Dic["A25_BTN_036"]);
        InstantiateDropDownMenu(RewardType.MAGICPOWDER, Config.instance.Dic["A25_BTN_039"]);
    }

    /// <summary>
    /// Flips the filter list's visibility. The drop-down button uses it to open the list, and
    /// OnValueChangedDropDown uses it again to close the list after a choice.
    /// </summary>
    private void ActiveDropMenuContent()
    {
        bool bActivated = m_trnfTodayAss.Find("Template").gameObject.activeSelf;
        m_trnfTodayAss.Find("Template").gameObject.SetActive(!bActivated);
    }

    /// <summary>
    /// Creates the confirm popup under SmallPopup on first use, or shows it again. It then copies
    /// the chosen summary's title, cost label, cost icon and cost amount into the popup and clones
    /// that summary's reward List into it, so the popup shows what is about to be paid for.
    /// </summary>
    private void OpenMsgPopup(PopupType type)
    {
        if (m_trnfMsgPopup == null)
        {
            // The prefab's child PopupBackground is kept; its parent is the object that is moved
            // under SmallPopup and later hidden.
            m_trnfMsgPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "PopupMessage")).transform.Find("PopupBackground");

            RectTransform MenuUI = m_trnfMsgPopup.parent.GetComponent<RectTransform>();
            MenuUI.name = "PopupMessage";
            MenuUI.SetParent(transform.Find("SmallPopup"));
            MenuUI.anchoredPosition3D = new Vector3(0, 0, 0);
            MenuUI.offsetMin = new Vector2(0, 0);
            MenuUI.offsetMax = new Vector2(0, 0);
            MenuUI.localScale = new Vector3(1, 1, 1);
            MenuUI.localEulerAngles = new Vector3(0, 0, 0);

            InitMessagePopup();
        }
        else
        {
            // InitMessagePopup is skipped here, so the close listeners added on creation stay the
            // only ones.
            m_trnfMsgPopup.parent.gameObject.SetActive(true);            
        }

        // Contents holds the title text, the cost image and the cloned List.
        Transform content = m_trnfMsgPopup.Find("ImageBg/Scroll View/Contents");

        RectTransform rtransform = null;
        switch (type)
        {
            case PopupType.GOLD:
                // A new confirm listener is added on every opening. CloseMsgPopup removes all
                // Button0 listeners, which pairs each opening with one listener when every opening
                // is closed first.
                m_trnfMsgPopup.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(delegate()
                {
                    CheckMyWealth(PopupType.GOLD);
                });

                // 타이틀 명
                content.Find("Text").GetComponent<Text>().text = m_trnfGoldRewardSV.Find("ImageTitle/Text").GetComponent<Text>().text;
                // 골드획득량
                content.Find("Image/Text").GetComponent<Text>().text = m_trnfGoldRewardSV.Find("Image/Text").GetComponent<Text>().text;
                content.Find("Image/Image/Image").GetComponent<Image>().sprite = m_trnfGoldRewardSV.Find("Image/Image/Image").GetComponent<Image>().sprite;
                content.Find("Image/Image/Text").GetComponent<Text>().text = m_trnfGoldRewardSV.Find("Image/Image/Text").GetComponent<Text>().text;
                // 누적과제보상
                rtransform = Instantiate(m_trnfGoldRewardSV.Find("List").GetComponent<RectTransform>());
                rtransform.SetParent(content);
                rtransform.SetAsLastSibling();
                rtransform.name = "List";
                rtransform.anchoredPosition3D = new Vector3(0, 0, 0);
                rtransform.localScale = new Vector3(1, 1, 1);
                rtransform.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case PopupType.DIA:
                // Same as the gold case but bound to the diamond check and the diamond summary.
                m_trnfMsgPopup.Find("Buttons/Button0").GetComponent<Button>().onClick.AddListener(delegate()
                {
                    CheckMyWealth(PopupType.DIA);
                });

                // 타이틀 명
                content.Find("Text").GetComponent<Text>().text = m_trnfDiaRewardSV.Find("ImageTitle/Text").GetComponent<Text>().text;
                // 골드획득량
                content.Find("Image/Text").GetComponent<Text>().text = m_trnfDiaRewardSV.Find("Image/Text").GetComponent<Text>().text;
                content.Find("Image/Image/Image").GetComponent<Image>().sprite = m_trnfDiaRewardSV.Find("Image/Image/Image").GetComponent<Image>().sprite;
                content.Find("Image/Image/Text").GetComponent<Text>().text = m_trnfDiaRewardSV.Find("Image/Image/Text").GetComponent<Text>().text;
                // 누적과제보상
                rtransform = Instantiate(m_trnfDiaRewardSV.Find("List").GetComponent<RectTransform>());
                rtransform.SetParent(content);
                rtransform.SetAsLastSibling();
                rtransform.name = "List";
                rtransform.anchoredPosition3D = new Vector3(0, 0, 0);
                rtransform.localScale = new Vector3(1, 1, 1);
                rtransform.localEulerAngles = new Vector3(0, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Resets the scroll, drops the per-opening confirm listener and destroys the cloned reward
    /// List, so the next OpenMsgPopup starts from the bare prefab content. It dereferences
    /// m_trnfMsgPopup, so the confirm popup must have been created before this runs.
    /// </summary>
    private void CloseMsgPopup()
    {
        m_trnfMsgPopup.Find("ImageBg").Find("Scrollbar").GetComponent<Scrollbar>().value = 1f;

        m_trnfMsgPopup.Find("Buttons/Button0").GetComponent<Button>().onClick.RemoveAllListeners();
        // Destroy takes effect at the end of the frame, so the old clone is still present until
        // then.
        Destroy(m_trnfMsgPopup.Find("ImageBg/Scroll View/Contents").FindChild("List").gameObject);

        m_trnfMsgPopup.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lazy creation mirrors OpenMsgPopup. InitAlarmPopup runs only when the popup is created, so
    /// its listeners are attached once.
    /// </summary>
    private void OpenAlarmPopup()
    {
        if (m_trnfAlarmPopup == null)
        {
            m_trnfAlarmPopup = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "PopupAlarm")).transform.Find("PopupBackground");

            RectTransform MenuUI = m_trnfAlarmPopup.parent.GetComponent<RectTransform>();
            MenuUI.name = "PopupAlarm";
            MenuUI.SetParent(transform.Find("SmallPopup"));
            MenuUI.anchoredPosition3D = new Vector3(0, 0, 0);
            MenuUI.offsetMin = new Vector2(0, 0);
            MenuUI.offsetMax = new Vector2(0, 0);
            MenuUI.localScale = new Vector3(1, 1, 1);
            MenuUI.localEulerAngles = new Vector3(0, 0, 0);

            InitAlarmPopup();
        }
        else
        {
            m_trnfAlarmPopup.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The null check lets UpdatePastAssignment call this even if the alarm was never created.
    /// Clearing m_bUseUnOwnGold makes the next gold purchase start again with the owned-gold check.
    /// </summary>
    private void CloseAlarmPopup()
    {
        if (m_trnfAlarmPopup != null)
        {
            m_trnfAlarmPopup.parent.gameObject.SetActive(false);
        }
        m_bUseUnOwnGold = false;
    }

    /// <summary>
    /// Writes the character's diamonds and owned gold with the "n0" format: 1234567 is shown with
    /// group separators, such as "1,234,567", and the separator follows the current culture.
    /// </summary>
    private void UpdateMyWealth()
    {
        // 다이아, 골드는 항상 업데이트
        m_trnfBg.Find("TextDia/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.Dia.ToString("n0");

        m_trnfBg.Find("TextGold/Text").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.OwnGold.ToString("n0");
    }

    public delegate void SendAchieveAssignmentDelegate();

    public event SendAchieveAssignmentDelegate SendAchieveAssignmentEvent;

    /// <summary>
    /// Public refresh for the past tab. It walks row names as ids, destroys rows whose entry has
    /// ReceivedEntryId above zero, refreshes wealth, closes both popups, recomputes summaries and
    /// the tab mark, and shows the empty message when no row is left. The list must hold at least
    /// one row, because the last child's name sets the range of the scan.
    /// </summary>
    public void UpdatePastAssignment()
    {
        int nSelEntryId = 0;

        int nList_ItemCnt = m_trnfPastAss.Find("Display0/Scroll View/List").childCount;
        // Rows are named by EntryId, so the scan runs ids from 0 up to the last row's id. For
        // example, rows "2", "5", "9" make i run 0 through 9 and find three rows.
        int nIdx = int.Parse(m_trnfPastAss.Find("Display0/Scroll View/List").GetChild(nList_ItemCnt - 1).name);
        for (int i = 0; i <= nIdx; i++)
        {
            if (m_trnfPastAss.Find("Display0/Scroll View/List").Find(i.ToString()) != null)
            {
                nSelEntryId = int.Parse(m_trnfPastAss.Find("Display0/Scroll View/List").Find(i.ToString()).name);
                // Find returns null if no past entry has this id, and the entry is dereferenced
                // just below.
                TaskEntry selectedEntry = PastAssList.Find(a =>
                {
                    return (a.EntryId == nSelEntryId);
                });

                if (selectedEntry.ReceivedEntryId > 0)
                {
                    // DestroyImmediate removes the row at once, so the childCount checks in
                    // GetTotalRewardFee and below already see it gone; Destroy would leave it in
                    // place until the end of the frame.
                    DestroyImmediate(m_trnfPastAss.Find("Display0/Scroll View/List").Find(i.ToString()).gameObject);
                    // Keeps the id list in step with the rows before the totals are rebuilt.
                    selectedEntryId.Remove(nSelEntryId);
                }
            }
        }

        UpdateMyWealth();
        // CloseMsgPopup dereferences m_trnfMsgPopup, so this refresh expects the confirm popup to
        // have been created.
        CloseMsgPopup();
        CloseAlarmPopup();
        GetTotalRewardFee();
        UpdatePastTab();

        // Shown only after every claimable row has been removed.
        if (m_PastAssParent.childCount == 0)
        {
            m_trnfPastAss.Find("Display0/Text").gameObject.SetActive(true);
            m_trnfPastAss.Find("Display0/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_037"];
        }
    }

    /// <summary>
    /// Hides slots rather than destroying them. Each known slot in ParentObj is deactivated when
    /// its running total is zero and activated otherwise. It must run after a pass fills the totals
    /// and before they are reset, since it reads the total fields. Slot kinds without a check here
    /// keep whatever state they had.
    /// </summary>
    private void DestroyAllRewardSlot(Transform ParentObj)
    {
        // FindChild returns null when no slot of that type was ever created, in which case nothing
        // is changed.
        if (ParentObj.FindChild(RewardType.EXP.ToString()) != null && m_nExpRewards == 0)
        {
            ParentObj.FindChild(RewardType.EXP.ToString()).gameObject.SetActive(false);
        }
        else if (ParentObj.FindChild(RewardType.EXP.ToString()) != null)
        {
            ParentObj.FindChild(RewardType.EXP.ToString()).gameObject.SetActive(true);
        }

        if (ParentObj.FindChild(RewardType.GOLD.ToString()) != null && m_nGoldRewards == 0)
        {
            ParentObj.FindChild(RewardType.GOLD.ToString()).gameObject.SetActive(false);
        }
        else if (ParentObj.FindChild(RewardType.GOLD.ToString()) != null)
        {
            ParentObj.FindChild(RewardType.GOLD.ToString()).gameObject.SetActive(true);
        }

        if (ParentObj.FindChild(RewardType.DIA.ToString()) != null && m_nDiaRewards == 0)
        {
            ParentObj.FindChild(RewardType.DIA.ToString()).gameObject.SetActive(false);
        }
        else if (ParentObj.FindChild(RewardType.DIA.ToString()) != null)
        {
            ParentObj.FindChild(RewardType.DIA.ToString()).gameObject.SetActive(true);
        }

        if (ParentObj.FindChild(RewardType.FAME.ToString()) != null && m_nFameRewards == 0)
        {
            ParentObj.FindChild(RewardType.FAME.ToString()).gameObject.SetActive(false);
        }
        else if (ParentObj.FindChild(RewardType.FAME.ToString()) != null)
        {
            ParentObj.FindChild(RewardType.FAME.ToString()).gameObject.SetActive(true);
        }

        if (ParentObj.FindChild(RewardType.ACHIEVEMENT.ToString()) != null && m_nAChieveRewards == 0)
        {
            ParentObj.FindChild(RewardType.ACHIEVEMENT.ToString()).gameObject.SetActive(false);
        }
        else if (ParentObj.FindChild(RewardType.ACHIEVEMENT.ToString()) != null)
        {
            ParentObj.FindChild(RewardType.ACHIEVEMENT.ToString()).gameObject.SetActive(true);
        }

        if (ParentObj.FindChild(RewardType.BEAD.ToString()) != null && m_nBeadPowder == 0)
        {
            ParentObj.FindChild(RewardType.BEAD.ToString()).gameObject.SetActive(false);
        }
        else if (ParentObj.FindChild(RewardType.BEAD.ToString()) != null)
        {
            ParentObj.FindChild(RewardType.BEAD.ToString()).gameObject.SetActive(true);
        }

        if (ParentObj.FindChild(RewardType.ESSENCE.ToString()) != null && m_nStarEssence == 0)
        {
            ParentObj.FindChild(RewardType.ESSENCE.ToString()).gameObject.SetActive(false);
        }
        else if (ParentObj.FindChild(RewardType.ESSENCE.ToString()) != null)
        {
            ParentObj.FindChild(RewardType.ESSENCE.ToString()).gameObject.SetActive(true);
        }


        if (ParentObj.FindChild(RewardType.MAGICPOWDER.ToString()) != null && m_nMagicPowder == 0)
        {
            ParentObj.FindChild(RewardType.MAGICPOWDER.ToString()).gameObject.SetActive(false);
        }
        else if (ParentObj.FindChild(RewardType.MAGICPOWDER.ToString()) != null)
        {
            ParentObj.FindChild(RewardType.MAGICPOWDER.ToString()).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds both summaries from the toggled past rows. The first pass fills the gold summary:
    /// the cost grows by TotalGoldPerCount × count, each reward is added at 75%, and the selection
    /// is counted and stored. The second pass fills the diamond summary with UnOwnDiaPerCount ×
    /// count and full amounts. One row with count 3, TotalGoldPerCount 200 and OwnGold 1000 gives
    /// gold cost 600, 2250 in the gold list and 3000 in the diamond list.
    /// </summary>
    private void GetTotalRewardFee()
    {
        int nSelAssCnt = 0;
        int nSelAssId = 0;
        m_nCostOfGold = 0;
        m_nCostofDia = 0;
        // Cleared so that only rows toggled on right now are sent with the purchase.
        selectedEntryId.Clear();

        m_nExpRewards = 0;
        m_nGoldRewards = 0;
        m_nDiaRewards = 0;
        m_nFameRewards = 0;
        m_nAChieveRewards = 0;
        m_nBeadPowder = 0;
        m_nStarEssence = 0;
        m_nMagicPowder = 0;

        // Gold-side slots live here; the diamond side uses its own List found after the first
        // pass.
        Transform targetObj = m_trnfGoldRewardSV.Find("List");

        for (int i = 0; i < m_PastAssParent.childCount; i++)
        {
            // Rows are Toggles named by EntryId; the name is parsed back to find the entry.
            if (m_PastAssParent.GetChild(i).GetComponent<Toggle>().isOn)
            {
                nSelAssId = int.Parse(m_PastAssParent.GetChild(i).name);

                TaskEntry entry = PastAssList.Find(a =>
                {
                    return (a.EntryId == nSelAssId);
                });

                // The tradition reward is chosen by the character's tradition. The main-chapter
                // reward is chosen by the current chapter when a main quest exists, and otherwise
                // by the last completed chapter. Either can be null and is then skipped.
                TaskTraditionReward selectedTraditionReward = entry.TaskTraditionRewardList.Find(a =>
                {
                    return (a.Tradition == Config.instance.SelectedPlayCharacter.Tradition);
                });

                TaskMainChapterReward selectedMainChapterReward = null;
                if (Config.instance.SelectedPlayCharacter.MainQuest != null)
                {
                    selectedMainChapterReward = entry.TaskMainChapterRewardList.Find(a =>
                    {
                        return a.MainChapterId == Config.instance.SelectedPlayCharacter.MainQuest.ChapterId;
                    });
                }
                else
                {
                    selectedMainChapterReward = entry.TaskMainChapterRewardList.Find(a =>
                    {
                        return a.MainChapterId == Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId;
                    });
                }

                if (selectedTraditionReward != null)
                {
                    // The cost multiplies the per-count price by the past count.
                    // SetPastAssignmentCount re-reads server time and config on each of its many
                    // calls here.
                    m_nCostOfGold += selectedTraditionReward.TotalGoldPerCount * SetPastAssignmentCount(nSelAssId);

                    if (selectedTraditionReward.OwnGold > 0)
                    {
                        // The first contribution creates the slot named after the type; later ones
                        // add to the running total and rewrite its text, so each type appears at
                        // most once per list.
                        if (targetObj.FindChild(RewardType.GOLD.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.GOLD, selectedTraditionReward.OwnGold * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            // AddValueToExistRewardPrefab returns the updated total, which
                            // replaces the slot text with the new sum.
                            targetObj.FindChild(RewardType.GOLD.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.GOLD, selectedTraditionReward.OwnGold * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.AchievePoint > 0)
                    {
                        if (targetObj.FindChild(RewardType.ACHIEVEMENT.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.ACHIEVEMENT, selectedTraditionReward.AchievePoint * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.ACHIEVEMENT.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.ACHIEVEMENT, selectedTraditionReward.AchievePoint * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.FamePoint > 0)
                    {
                        if (targetObj.FindChild(RewardType.FAME.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.FAME, selectedTraditionReward.FamePoint * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.FAME.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.FAME, selectedTraditionReward.FamePoint * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.Exp > 0)
                    {
                        if (targetObj.FindChild(RewardType.EXP.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.EXP, selectedTraditionReward.Exp * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.EXP.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.EXP, selectedTraditionReward.Exp * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.BeadPowder > 0)
                    {
                        if (targetObj.FindChild(RewardType.BEAD.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.BEAD, selectedTraditionReward.BeadPowder * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.BEAD.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.BEAD, selectedTraditionReward.BeadPowder * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.StarEssence > 0)
                    {
                        if (targetObj.FindChild(RewardType.ESSENCE.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.ESSENCE, selectedTraditionReward.StarEssence * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.ESSENCE.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.ESSENCE, selectedTraditionReward.StarEssence * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.MagicPowder > 0)
                    {
                        if (targetObj.FindChild(RewardType.MAGICPOWDER.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.MAGICPOWDER, selectedTraditionReward.MagicPowder * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.MAGICPOWDER.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.MAGICPOWDER, selectedTraditionReward.MagicPowder * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }
                }

                if (selectedMainChapterReward != null)
                {
                    // A row can carry both reward kinds, so its cost and rewards add up from both
                    // blocks.
                    m_nCostOfGold += selectedMainChapterReward.TotalGoldPerCount * SetPastAssignmentCount(nSelAssId);

                    if (selectedMainChapterReward.OwnGold > 0)
                    {
                        if (targetObj.FindChild(RewardType.GOLD.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.GOLD, selectedMainChapterReward.OwnGold * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.GOLD.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.GOLD, selectedMainChapterReward.OwnGold * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }

                    if (selectedMainChapterReward.OwnDia > 0)
                    {
                        if (targetObj.FindChild(RewardType.DIA.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.DIA, selectedMainChapterReward.OwnDia * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.DIA.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.DIA, selectedMainChapterReward.OwnDia * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }

                    if (selectedMainChapterReward.Exp > 0)
                    {
                        if (targetObj.FindChild(RewardType.EXP.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.EXP, selectedMainChapterReward.Exp * SetPastAssignmentCount(nSelAssId), ParentType.GOLD);
                        }
                        else
                        {
                            targetObj.FindChild(RewardType.EXP.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.EXP, selectedMainChapterReward.Exp * SetPastAssignmentCount(nSelAssId), ParentType.GOLD).ToString("n0");
                        }
                    }
                }

                // Counts selected rows; after both passes the count decides which pair of titles
                // is used.
                nSelAssCnt++;

                // Ids are collected only in the first pass, so the list holds no duplicates.
                selectedEntryId.Add(nSelAssId);
            }
        }

        // Hides zero-total gold-list slots before the totals are reset for the diamond pass.
        DestroyAllRewardSlot(targetObj);

        // The diamond pass needs fresh totals; without this reset it would start from the scaled
        // gold figures.
        m_nExpRewards = 0;
        m_nGoldRewards = 0;
        m_nDiaRewards = 0;
        m_nFameRewards = 0;
        m_nAChieveRewards = 0;
        m_nBeadPowder = 0;
        m_nStarEssence = 0;
        m_nMagicPowder = 0;

        Transform targetObj_dia = m_trnfDiaRewardSV.Find("List");

        for (int i = 0; i < m_PastAssParent.childCount; i++)
        {
            if (m_PastAssParent.GetChild(i).GetComponent<Toggle>().isOn)
            {
                // Same row walk as the gold pass, so both summaries cover exactly the same
                // selection.
                nSelAssId = int.Parse(m_PastAssParent.GetChild(i).name);

                TaskEntry selectedEntry = PastAssList.Find(a =>
                {
                    return (a.EntryId == nSelAssId);
                });

                TaskTraditionReward selectedTraditionReward = selectedEntry.TaskTraditionRewardList.Find(a =>
                {
                    return (a.Tradition == Config.instance.SelectedPlayCharacter.Tradition);
                });

                TaskMainChapterReward selectedMainChapterReward = null;
                if (Config.instance.SelectedPlayCharacter.MainQuest != null)
                {
                    selectedMainChapterReward = selectedEntry.TaskMainChapterRewardList.Find(a =>
                    {
                        return a.MainChapterId == Config.instance.SelectedPlayCharacter.MainQuest.ChapterId;
                    });
                }
                else
                {
                    selectedMainChapterReward = selectedEntry.TaskMainChapterRewardList.Find(a =>
                    {
                        return a.MainChapterId == Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId;
                    });
                }

                if (selectedTraditionReward != null)
                {
                    // The diamond cost uses UnOwnDiaPerCount. The rewards below go through
                    // ParentType.DIA and are added in full.
                    m_nCostofDia += selectedTraditionReward.UnOwnDiaPerCount * SetPastAssignmentCount(nSelAssId);

                    if (selectedTraditionReward.OwnGold > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.GOLD.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.GOLD, selectedTraditionReward.OwnGold * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.GOLD.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.GOLD, selectedTraditionReward.OwnGold * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.AchievePoint > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.ACHIEVEMENT.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.ACHIEVEMENT, selectedTraditionReward.AchievePoint * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.ACHIEVEMENT.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.ACHIEVEMENT, selectedTraditionReward.AchievePoint * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.FamePoint > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.FAME.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.FAME, selectedTraditionReward.FamePoint * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.FAME.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.FAME, selectedTraditionReward.FamePoint * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.Exp > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.EXP.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.EXP, selectedTraditionReward.Exp * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.EXP.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.EXP, selectedTraditionReward.Exp * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.BeadPowder > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.BEAD.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.BEAD, selectedTraditionReward.BeadPowder * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.BEAD.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.BEAD, selectedTraditionReward.BeadPowder * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.StarEssence > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.ESSENCE.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.ESSENCE, selectedTraditionReward.StarEssence * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.ESSENCE.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.ESSENCE, selectedTraditionReward.StarEssence * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }

                    if (selectedTraditionReward.MagicPowder > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.MAGICPOWDER.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.MAGICPOWDER, selectedTraditionReward.MagicPowder * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.MAGICPOWDER.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.MAGICPOWDER, selectedTraditionReward.MagicPowder * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }
                }

                if (selectedMainChapterReward != null)
                {
                    m_nCostofDia += selectedMainChapterReward.UnOwnDiaPerCount * SetPastAssignmentCount(nSelAssId);

                    if (selectedMainChapterReward.OwnGold > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.GOLD.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.GOLD, selectedMainChapterReward.OwnGold * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.GOLD.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.GOLD, selectedMainChapterReward.OwnGold * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }

                    if (selectedMainChapterReward.OwnDia > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.DIA.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.DIA, selectedMainChapterReward.OwnDia * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.DIA.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.DIA, selectedMainChapterReward.OwnDia * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }

                    if (selectedMainChapterReward.Exp > 0)
                    {
                        if (targetObj_dia.FindChild(RewardType.EXP.ToString()) == null)
                        {
                            InstantiateTotalRewardSlot(RewardType.EXP, selectedMainChapterReward.Exp * SetPastAssignmentCount(nSelAssId), ParentType.DIA);
                        }
                        else
                        {
                            targetObj_dia.FindChild(RewardType.EXP.ToString()).transform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(RewardType.EXP, selectedMainChapterReward.Exp * SetPastAssignmentCount(nSelAssId), ParentType.DIA).ToString("n0");
                        }
                    }
                }
            }
        }

        // Hides zero-total diamond-list slots, for example every slot when no row is selected.
        DestroyAllRewardSlot(targetObj_dia);

        // "Null" 일때, 타이틀 텍스트 변경
        if (nSelAssCnt >= m_PastAssParent.childCount)
        {
            m_trnfGoldRewardSV.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_017"];
            m_trnfDiaRewardSV.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_018"];
        }
        else
        {
            m_trnfGoldRewardSV.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_013"];
            m_trnfDiaRewardSV.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_014"];
        }

        // 골드 총비용
        m_trnfGoldRewardSV.Find("Image/Image/Text").GetComponent<Text>().text = m_nCostOfGold.ToString("n0");
        m_trnfDiaRewardSV.Find("Image/Image/Text").GetComponent<Text>().text = m_nCostofDia.ToString("n0");
    }

    /// <summary>
    /// Adds value to the running total for type and returns the new total, which callers print in
    /// the slot. The DIA parent adds value unchanged. The GOLD parent adds (int)(value × 0.75f),
    /// truncated on each call: 101 adds 75, so two adds of 101 give 150, not the 151 that scaling
    /// the sum of 202 would give. Types outside the listed cases return 0 and change nothing.
    /// </summary>
    private int AddValueToExistRewardPrefab(RewardType type, int value, ParentType pType)
    {
        int nTotal = 0;
        if (pType == ParentType.DIA)
        {
            switch (type)
            {
                case RewardType.EXP:
                    m_nExpRewards = m_nExpRewards + value;
                    nTotal = m_nExpRewards;
                    break;
                case RewardType.GOLD:
                    m_nGoldRewards = m_nGoldRewards + value;
                    nTotal = m_nGoldRewards;
                    break;
                case RewardType.DIA:
                    m_nDiaRewards = m_nDiaRewards + value;
                    nTotal = m_nDiaRewards;
                    break;
                case RewardType.FAME:
                    m_nFameRewards = m_nFameRewards + value;
                    nTotal = m_nFameRewards;
                    break;
                case RewardType.ACHIEVEMENT:
                    m_nAChieveRewards = m_nAChieveRewards + value;
                    nTotal = m_nAChieveRewards;
                    break;
                case RewardType.BEAD:
                    m_nBeadPowder = m_nBeadPowder + value;
                    nTotal = m_nBeadPowder;
                    break;
                case RewardType.ESSENCE:
                    m_nStarEssence = m_nStarEssence + value;
                    nTotal = m_nStarEssence;
                    break;
                case RewardType.MAGICPOWDER:
                    m_nMagicPowder = m_nMagicPowder + value;
                    nTotal = m_nMagicPowder;
                    break;
            }
        }
        else if (pType == ParentType.GOLD)
        {
            switch (type)
            {
                case RewardType.EXP:
                    m_nExpRewards = m_nExpRewards + (int)(value * 0.75f);
                    nTotal = m_nExpRewards;
                    break;
                case RewardType.GOLD:
                    m_nGoldRewards = m_nGoldRewards + (int)(value * 0.75f);
                    nTotal = m_nGoldRewards;
                    break;
                case RewardType.DIA:
                    m_nDiaRewards = m_nDiaRewards + (int)(value * 0.75f);
                    nTotal = m_nDiaRewards;
                    break;
                case RewardType.FAME:
                    m_nFameRewards = m_nFameRewards + (int)(value * 0.75f);
                    nTotal = m_nFameRewards;
                    break;
                case RewardType.ACHIEVEMENT:
                    m_nAChieveRewards = m_nAChieveRewards + (int)(value * 0.75f);
                    nTotal = m_nAChieveRewards;
                    break;
                case RewardType.BEAD:
                    m_nBeadPowder = m_nBeadPowder + (int)(value * 0.75f);
                    nTotal = m_nBeadPowder;
                    break;
                case RewardType.ESSENCE:
                    m_nStarEssence = m_nStarEssence + (int)(value * 0.75f);
                    nTotal = m_nStarEssence;
                    break;
                case RewardType.MAGICPOWDER:
                    m_nMagicPowder = m_nMagicPowder + (int)(value * 0.75f);
                    nTotal = m_nMagicPowder;
                    break;
            }
        }

        return nTotal;
    }

    #region Instantiate Prefabs
    /// <summary>
    /// Builds one today row for a Tradition entry. Its count and jump target come from the helpers,
    /// and no row is made when the count is 0 or less. It sets title, count text, jump button and
    /// one reward slot per nonzero RewardDiv, up to three. It expects a tradition reward that
    /// matches the character.
    /// </summary>
    private void InstantiateTodayTraditionAssignment(TaskEntry assignment)
    {
        TaskTraditionReward selectedReward = assignment.TaskTraditionRewardList.Find(a =>
        {
            return (a.Tradition == Config.instance.SelectedPlayCharacter.Tradition);
        });

        MoveType moveType = MoveType.ExpDungeon;
        int nAssignCnt = 0;

        nAssignCnt = SetTodayAssignmentCount(assignment.EntryId);
        moveType = SetTodayAssignmentMoveType(assignment.EntryId);

        // Zero or less means nothing left to play today, so the entry gets no row.
        if (nAssignCnt <= 0)
        {
            return;
        }

        GameObject TodayTraditionAssignment = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Assignment_Today"));

        RectTransform trnfObj = TodayTraditionAssignment.GetComponent<RectTransform>();
        trnfObj.SetParent(m_TodayAssParent);
        // The row is named by EntryId; SortByRewardType parses that name back to find the entry.
        trnfObj.name = assignment.EntryId.ToString();
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        // 내용
        trnfObj.Find("ImageTitle/Text").GetComponent<Text>().text = assignment.Name;
        trnfObj.Find("setButtonTime/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_015"];
        trnfObj.Find("Image/Text0").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_010"];
        // The localized format receives the remaining count.
        trnfObj.Find("Image/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A25_TXT_011"], nAssignCnt);
        // 소환 버튼
        trnfObj.Find("setButtonTime/Button").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // moveType is captured when the row is built, so the jump target stays fixed even if
            // menus unlock later. The popup closes before navigation starts.
            m_GameUI.CloseAssignmentPopup();
            MoveImmediately(moveType);
        });

        // 보상
        if (assignment.RewardDiv1 != 0)
        {
            // Each nonzero RewardDiv adds one slot. The item list is passed along for the mineral
            // counts.
            InstantiateTodayTraditionAssRewardSlot(assignment.RewardDiv1, selectedReward, trnfObj.Find("List"), assignment.TaskRewardItemList);
        }
        if (assignment.RewardDiv2 != 0)
        {
            InstantiateTodayTraditionAssRewardSlot(assignment.RewardDiv2, selectedReward, trnfObj.Find("List"), assignment.TaskRewardItemList);
        }
        if (assignment.RewardDiv3 != 0)
        {
            InstantiateTodayTraditionAssRewardSlot(assignment.RewardDiv3, selectedReward, trnfObj.Find("List"), assignment.TaskRewardItemList);
        }
    }

    /// <summary>
    /// Like the Tradition builder, but rewards come from the main-chapter table for the current
    /// chapter, or for the last completed chapter when no main quest is active. Its slots show only
    /// Exp, Dia and Gold.
    /// </summary>
    private void InstantiateTodayMainChapterAssignment(TaskEntry assignment)
    {
        TaskMainChapterReward selectedReward = null;
        if (Config.instance.SelectedPlayCharacter.MainQuest != null)
        {
            selectedReward = assignment.TaskMainChapterRewardList.Find(a =>
            {
                return a.MainChapterId == Config.instance.SelectedPlayCharacter.MainQuest.ChapterId;
            });
        }
        else
        {
            selectedReward = assignment.TaskMainChapterRewardList.Find(a =>
            {
                return a.MainChapterId == Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId;
            });
        }

        MoveType moveType = MoveType.ExpDungeon;
        int nAssignCnt = 0;

        nAssignCnt = SetTodayAssignmentCount(assignment.EntryId);
        moveType = SetTodayAssignmentMoveType(assignment.EntryId);

        if (nAssignCnt <= 0)
        {
            return;
        }

        GameObject TodayNormalAssignment = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Assignment_Today"));

        RectTransform trnfObj = TodayNormalAssignment.GetComponent<RectTransform>();
        trnfObj.SetParent(m_TodayAssParent);
        trnfObj.name = assignment.EntryId.ToString();
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        // 내용
        trnfObj.Find("ImageTitle/Text").GetComponent<Text>().text = assignment.Name;
        trnfObj.Find("setButtonTime/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_015"];
        // Entry 14 uses its own label pair instead of the generic count labels.
        if (assignment.EntryId == 14)
        {
            trnfObj.Find("Image/Text0").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_038"];
            trnfObj.Find("Image/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A25_TXT_039"], nAssignCnt);
        }
        else
        {
            trnfObj.Find("Image/Text0").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_010"];
            trnfObj.Find("Image/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A25_TXT_011"], nAssignCnt);
        }
        // 소환 버튼
        trnfObj.Find("setButtonTime/Button").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            m_GameUI.CloseAssignmentPopup();
            MoveImmediately(moveType);
        });

        // 보상
        if (assignment.RewardDiv1 != 0)
        {
            InstantiateTodayMainChapterAssRewardSlot(assignment.RewardDiv1, selectedReward, trnfObj.Find("List"));
        }
        if (assignment.RewardDiv2 != 0)
        {
            InstantiateTodayMainChapterAssRewardSlot(assignment.RewardDiv2, selectedReward, trnfObj.Find("List"));
        }
        if (assignment.RewardDiv3 != 0)
        {
            InstantiateTodayMainChapterAssRewardSlot(assignment.RewardDiv3, selectedReward, trnfObj.Find("List"));
        }
    }

    /// <summary>
    /// Today rows for entries with fixed reward items. A slot is created for every item times every
    /// nonzero RewardDiv: 2 items with 2 nonzero divs give 4 slots, each showing the item's own
    /// icon and count, because the Type argument does not change the slot.
    /// </summary>
    private void InstantiateTodayNormalAssignment(int AssId)
    {
        TaskEntry assignment = TodayAssList.Find(a =>
        {
            return a.EntryId == AssId;
        });

        List<TaskRewardItem> reward = assignment.TaskRewardItemList;

        // The move type is resolved before the count check, so it is looked up even when no row is
        // made.
        MoveType moveType = SetTodayAssignmentMoveType(AssId);
        int nAssignCnt = 0;

        nAssignCnt = SetTodayAssignmentCount(AssId);

        // SetTodayAssignmentCount already clamps at zero, so this equality test has the same
        // effect as the "0 or less" checks of the other builders.
        if (nAssignCnt == 0)
        {
            return;
        }

        GameObject TodayNormalAssignment = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Assignment_Today"));

        RectTransform trnfObj = TodayNormalAssignment.GetComponent<RectTransform>();
        trnfObj.SetParent(m_TodayAssParent);
        trnfObj.name = AssId.ToString();
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        // 내용
        trnfObj.Find("ImageTitle/Text").GetComponent<Text>().text = assignment.Name;
        trnfObj.Find("setButtonTime/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_015"];
        trnfObj.Find("Image/Text0").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_010"];
        trnfObj.Find("Image/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A25_TXT_011"], nAssignCnt);
        // 소환 버튼
        trnfObj.Find("setButtonTime/Button").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            m_GameUI.CloseAssignmentPopup();
            MoveImmediately(moveType);
        });

        // 보상
        for (int i = 0; i < reward.Count; i++)
        {
            if (assignment.RewardDiv1 != 0)
            {
                InstantiateTodayNormalAssRewardSlot(assignment.RewardDiv1, reward[i], trnfObj.Find("List"));
            }
            if (assignment.RewardDiv2 != 0)
            {
                InstantiateTodayNormalAssRewardSlot(assignment.RewardDiv2, reward[i], trnfObj.Find("List"));
            }
            if (assignment.RewardDiv3 != 0)
            {
                InstantiateTodayNormalAssRewardSlot(assignment.RewardDiv3, reward[i], trnfObj.Find("List"));
            }
        }
    }


    /// <summary>
    /// Remaining plays today for one entry, computed per TaskType. It is mostly the entry limit
    /// minus plays, zero while the matching menu is locked, and clamped at zero at the end. The id
    /// must be in TodayAssList, since the found entry is dereferenced. Types without a case, and
    /// BubbleDungeon and SaintDungeon in both branches, give 0, so those entries never get a row.
    /// </summary>
    private int SetTodayAssignmentCount(int EntryId)
    {
        TaskEntry assignment = TodayAssList.Find(a =>
        {
            return a.EntryId == EntryId;
        });

        int nAssignCnt = 0;

        switch (assignment.EntryId)
        {
            case (int)TaskType.Exp:
                // The Exp and gold dungeon counts read only the first element of their dungeon
                // lists.
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.DailyDungeon))
                {
                    nAssignCnt = 0;
                }
                else
                    nAssignCnt = Config.instance.ExpDungeonList[0].EnterCount - Config.instance.ExpDungeonList[0].PlayCount;
                break;
            case (int)TaskType.DailyQuest:
                if (Config.instance.SelectedPlayCharacter.DailyQuest == null)
                {
                    nAssignCnt = 0;
                }
                else if (Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound == null)
                {
                    nAssignCnt = 0;
                }
                else if (!m_GameUI.IsMenuActivated((int)MenuComponent.DailyQuest))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    // Rounds left treats the current round as not yet played: with 10 rounds and
                    // current round 4, the count is 10 − 3 = 7.
                    nAssignCnt = Config.instance.GameConfig.DailyQuestRoundCount - (Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound.No - 1);
                }
                break;
            case (int)TaskType.AnkouTomb:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.AnkouMission))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    // The VIP bonus applies only when VIPLevel is above 0. For example, EnterCount
                    // 2 plus bonus 1 minus PlayCount 1 gives 2.
                    int nVipAddedCnt = 0;
                    if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
                    {
                        nVipAddedCnt = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalTombEnterCount;
                    }
                    nAssignCnt = Config.instance.AnkouTomb.EnterCount + nVipAddedCnt - Config.instance.AnkouTomb.PlayCount;
                }
                break;
            case (int)TaskType.TradeShip:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.TradeShipMission))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    int nVipAddedCnt = 0;
                    if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
                    {
                        nVipAddedCnt = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().AdditionalTradeShipEnterCount;
                    }
                    nAssignCnt = Config.instance.TradeShip.EnterCount + nVipAddedCnt - Config.instance.TradeShip.PlayCount;
                }
                break;
            case (int)TaskType.SuppressionQuest:
                if (Config.instance.SelectedPlayCharacter.SuppressionQuest == null)
                {
                    nAssignCnt = 0;
                }
                else if (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound == null)
                {
                    nAssignCnt = 0;
                }
                else if (!m_GameUI.IsMenuActivated((int)MenuComponent.Suppression))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    // Same round arithmetic as the daily quest, using SuppressionQuestRoundCount.
                    nAssignCnt = Config.instance.GameConfig.SuppressionQuestRoundCount - (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound.No - 1);
                }
                break;
            case (int)TaskType.GoldDungeon:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.GoldDungeon))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = Config.instance.GoldDungeonList[0].EnterCount - Config.instance.GoldDungeonList[0].PlayCount;
                }
                break;
            case (int)TaskType.CursedDock:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.CursedDock))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = Config.instance.CursedDock.EnterCount - Config.instance.CursedDock.PlayCount;
                }
                break;
            case (int)TaskType.BubbleDungeon:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.BubbleDungeon))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.SaintDungeon:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.SaintDungeon))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.Story:
            case (int)TaskType.Story2:
            case (int)TaskType.Story3:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.StoryDungeon))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    // Every story dungeon whose required main quest id is below the character's
                    // current one adds 3 daily plays and at most 3 used plays. Two such dungeons
                    // played 5 and 1 times give 6 − (3 + 1) = 2.
                    int nMaxPlayCountPerDay = 0;
                    int nAlreadyPlayCount = 0;

                    for (int j = 0; j < Config.instance.ContinentList.Count; j++)
                    {
                        for (int k = 0; k < Config.instance.ContinentList[j].StoryDungeonList.Count; k++)
                        {
                            if (Config.instance.ContinentList[j].StoryDungeonList[k].RequiredMainQuestId < Config.instance.SelectedPlayCharacter.MainQuestId)
                            {
                                nMaxPlayCountPerDay += 3;
                                // Used plays above 3 are capped at 3, so an over-played dungeon
                                // cannot drive the total below the other dungeons' remainders.
                                nAlreadyPlayCount += Config.instance.ContinentList[j].StoryDungeonList[k].PlayCount < 3 ? Config.instance.ContinentList[j].StoryDungeonList[k].PlayCount : 3;
                            }
                        }

                        // Set after each continent from the running sums, so the last pass holds
                        // the total over all continents; with no continents it stays 0.
                        nAssignCnt = nMaxPlayCountPerDay - nAlreadyPlayCount;
                    }
                }
                break;
            case (int)TaskType.Boss:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.BossDungeon))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = Config.instance.BossAnnihilation.MaxPlayCount - Config.instance.BossAnnihilation.PlayCount;
                }
                break;
            case (int)TaskType.ActualTraining:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.ActualTraining))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    // The remaining training time is divided by 60 and truncated, so 150 gives 2.
                    nAssignCnt = (int)(Config.instance.ActualTraining.RemainTime / 60f);
                }
                break;
            case (int)TaskType.Arena:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.Arena))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = Config.instance.Arena.MaxPlayCount - Config.instance.Arena.PlayCount;
                }
                break;
            case (int)TaskType.SecretChamber:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.SecretChamber))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = Config.instance.SecretChamber.EnterCount - Config.instance.SecretChamber.PlayCount;
                }
                break;
            case (int)TaskType.FallenCity:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.FallenCity))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = Config.instance.FallenCity.EnterCount - Config.instance.FallenCity.PlayCount;
                }
                break;
            case (int)TaskType.FieldOfHonor:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.FieldOfHonour))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    int nVipAddedCnt = 0;
                    if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
                    {
                        nVipAddedCnt = Config.instance.SelectedPlayCharacter.GetMyVIPLevel().FieldOfHonorBuyLimitCount;
                    }
                    // Free challenges plus the VIP purchase limit, minus both free and VIP plays:
                    // 5 + 3 − 5 − 1 = 2.
                    nAssignCnt = Config.instance.FOH.FreeChallengeCount + nVipAddedCnt - Config.instance.FOH.FreePlayCount - Config.instance.FOH.VipPlayCount;
                }
                break;
            case (int)TaskType.GouthanMine:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.OreDigging))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    // The mining count is read straight from GameConfig and is not reduced by
                    // plays.
                    nAssignCnt = Config.instance.GameConfig.GouthanMineMiningCount;
                }
                break;
            // TeamBattlefield and GuildBattlefield are both gated on the Arena menu.
            case (int)TaskType.TeamBattlefield:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.Arena))
                {
                    nAssignCnt = 0;
                }
                else
                {
                    nAssignCnt = Config.instance.TeamBattlefield.MaxPlayCount - Config.instance.TeamBattlefield.PlayCount;
                }
                break;
            case (int)TaskType.GuildBattlefield:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.Arena))
                {
                    nAssignCnt = 0;
                }
                else if (Config.instance.SelectedPlayCharacter.Guild == null)
                {
                    // Without a guild, the full MaxPlayCount is reported.
                    nAssignCnt = Config.instance.GuildBattlefield.MaxPlayCount;
                }
                else
                {
                    nAssignCnt = Config.instance.GuildBattlefield.MaxPlayCount - Config.instance.GuildBattlefield.PlayCount;
                }

                break;
        }

        // Negative results, such as plays above the limit, are shown as 0.
        if (nAssignCnt < 0)
        {
            nAssignCnt = 0;
        }

        return nAssignCnt;
    }

    /// <summary>
    /// Picks the jump target for a row's button and falls back to ExpDungeon when the entry's
    /// condition fails or its type has no case. As with the count, the id must be in TodayAssList.
    /// </summary>
    private MoveType SetTodayAssignmentMoveType(int EntryId)
    {
        TaskEntry assignment = TodayAssList.Find(a =>
        {
            return a.EntryId == EntryId;
        });

        MoveType moveType = MoveType.ExpDungeon;

        switch (assignment.EntryId)
        {
            case (int)TaskType.Exp:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.DailyDungeon))
                {
                    moveType = MoveType.ExpDungeon;
                }
                break;
            case (int)TaskType.DailyQuest:
                if (Config.instance.SelectedPlayCharacter.DailyQuest != null)
                {
                    // Here either an existing current round or an unlocked menu is enough, while
                    // the count needs both.
                    if (Config.instance.SelectedPlayCharacter.DailyQuest.CurrentRound != null || m_GameUI.IsMenuActivated((int)MenuComponent.DailyQuest))
                    {
                        moveType = MoveType.DailyQuest;
                    }
                }
                break;
            case (int)TaskType.AnkouTomb:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.AnkouMission))
                {
                    moveType = MoveType.AnkouTomb;
                }
                break;
            case (int)TaskType.TradeShip:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.TradeShipMission))
                {
                    moveType = MoveType.TradeShip;
                }
                break;
            case (int)TaskType.SuppressionQuest:
                if (Config.instance.SelectedPlayCharacter.SuppressionQuest != null)
                {
                    if (Config.instance.SelectedPlayCharacter.SuppressionQuest.CurrentRound != null || m_GameUI.IsMenuActivated((int)MenuComponent.Suppression))
                    {
                        moveType = MoveType.SuppresionQuest;
                    }
                }
                break;
            case (int)TaskType.GoldDungeon:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.GoldDungeon))
                {
                    moveType = MoveType.GoldDungeon;
                }
                break;
            case (int)TaskType.CursedDock:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.CursedDock))
                {
                    moveType = MoveType.CursedDock;
                }
                break;
            case (int)TaskType.BubbleDungeon:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.BubbleDungeon))
                {
                    moveType = MoveType.BubbleDungeon;
                }
                break;
            case (int)TaskType.SaintDungeon:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.SaintDungeon))
                {
                    moveType = MoveType.SaintTreeDungeon;
                }
                break;
            case (int)TaskType.Story:
            case (int)TaskType.Story2:
            case (int)TaskType.Story3:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.StoryDungeon))
                {
                    moveType = MoveType.StoryDungeon;
                }
                break;
            case (int)TaskType.Boss:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.BossDungeon))
                {
                    moveType = MoveType.BossDungeon;
                }
                break;
            case (int)TaskType.ActualTraining:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.ActualTraining))
                {
                    moveType = MoveType.ActualTraining;
                }
                break;
            case (int)TaskType.Arena:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.Arena))
                {
                    moveType = MoveType.Arena;
                }
                break;
            case (int)TaskType.SecretChamber:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.SecretChamber))
                {
                    moveType = MoveType.SecretChamber;
                }
                break;
            case (int)TaskType.FallenCity:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.FallenCity))
                {
                    moveType = MoveType.FallenCity;
                }
                break;
            case (int)TaskType.FieldOfHonor:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.FieldOfHonour))
                {
                    moveType = MoveType.FieldOfHonor;
                }
                break;
            case (int)TaskType.GouthanMine:
                if (m_GameUI.IsMenuActivated((int)MenuComponent.OreDigging))
                {
                    moveType = MoveType.GouthanMine;
                }
                break;
            case (int)TaskType.TeamBattlefield:
            case (int)TaskType.GuildBattlefield:
                // Both battlefield kinds jump to the same BattleField target.
                if (m_GameUI.IsMenuActivated((int)MenuComponent.Arena))
                {
                    moveType = MoveType.BattleField;
                }
                break;
        }

        return moveType;
    }

    /// <summary>
    /// Adds a shortcut row for the illustration or essence exchange popup, named by the MoveType
    /// ordinal (17 or 18). It gets a title and a jump button but keeps the prefab's own count text
    /// and reward list, and no count gates it.
    /// </summary>
    private void InstantiateIllustAndEssenceExchange(MoveType moveType)
    {
        GameObject TodayAssignment = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Assignment_Today"));

        RectTransform TodayIllustAssignment = TodayAssignment.GetComponent<RectTransform>();

        if (moveType == MoveType.Illustrate)
        {
            TodayIllustAssignment.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A19_NAME_001"];
        }
        else if (moveType == MoveType.EssenceExchange)
        {
            TodayIllustAssignment.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A19_NAME_002"];
        }

        TodayIllustAssignment.SetParent(m_TodayAssParent);
        // SortByRewardType matches this name against EntryIds, so under any filter other than ALL
        // the row shows only if an entry with that id lists the chosen reward.
        TodayIllustAssignment.name = ((int)moveType).ToString();
        TodayIllustAssignment.anchoredPosition3D = new Vector3(0, 0, 0);
        TodayIllustAssignment.localScale = new Vector3(1, 1, 1);
        TodayIllustAssignment.localEulerAngles = new Vector3(0, 0, 0);

        TodayIllustAssignment.Find("setButtonTime/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A25_BTN_015"];
        // 소환 버튼
        TodayIllustAssignment.Find("setButtonTime/Button").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            m_GameUI.CloseAssignmentPopup();
            MoveImmediately(moveType);
        });
    }

    /// <summary>
    /// Builds a selectable past row for a Tradition entry whose claimable count is nonzero. Its
    /// Toggle listener recomputes the summaries on every change. The reward slots show the amounts
    /// for a single play, with the count itself in Text1. It expects a tradition reward for the
    /// character.
    /// </summary>
    private void InstantiatePastTraditionAssignment(TaskEntry assignment)
    {
        TaskTraditionReward selectedReward = assignment.TaskTraditionRewardList.Find(a =>
        {
            return (a.Tradition == Config.instance.SelectedPlayCharacter.Tradition);
        });

        int nAssignCnt = 0;

        nAssignCnt = SetPastAssignmentCount(assignment.EntryId);

        if (nAssignCnt == 0)
        {
            return;
        }

        GameObject PastTraditionAssignment = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Assignment_Past"));

        RectTransform trnfObj = PastTraditionAssignment.GetComponent<RectTransform>();
        trnfObj.SetParent(m_PastAssParent);
        trnfObj.name = assignment.EntryId.ToString();
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        // The listener ignores the bool and reads the toggle itself, so the Checkmark and totals
        // follow its current state.
        trnfObj.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            OnValueChangedPastAssignment(trnfObj.GetComponent<Toggle>());
        });

        // 내용
        trnfObj.Find("ImageBg/ImageTitle/Text").GetComponent<Text>().text = assignment.Name;
        trnfObj.Find("ImageBg/TextList/Text0").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_012"];
        trnfObj.Find("ImageBg/TextList/Text1").GetComponent<Text>().text = nAssignCnt.ToString();

        // 보상
        if (selectedReward.Exp > 0)
        {
            // The integer picks the icon after a cast to TaskRewardType inside
            // InstantiatePastAssRewardSlot.
            InstantiatePastAssRewardSlot(1, selectedReward.Exp, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.OwnGold > 0)
        {
            InstantiatePastAssRewardSlot(3, selectedReward.OwnGold, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.AchievePoint > 0)
        {
            InstantiatePastAssRewardSlot(6, selectedReward.AchievePoint, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.FamePoint > 0)
        {
            InstantiatePastAssRewardSlot(7, selectedReward.FamePoint, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.BeadPowder > 0)
        {
            InstantiatePastAssRewardSlot(8, selectedReward.BeadPowder, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.OwnDia > 0)
        {
            InstantiatePastAssRewardSlot(2, selectedReward.OwnDia, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.StarEssence > 0)
        {
            InstantiatePastAssRewardSlot(11, selectedReward.StarEssence, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.MagicPowder > 0)
        {
            InstantiatePastAssRewardSlot(12, selectedReward.MagicPowder, trnfObj.Find("ImageBg/RewardList"));
        }
    }

    /// <summary>
    /// MainChapter version of the past row. It picks the chapter reward the same way as the today
    /// builder and shows only Exp, Dia and Gold slots.
    /// </summary>
    private void InstantiatePastMainChapterAssignment(int AssId)
    {
        TaskEntry assignment = PastAssList.Find(a =>
        {
            return a.EntryId == AssId;
        });

        TaskMainChapterReward selectedReward = null;
        if (Config.instance.SelectedPlayCharacter.MainQuest != null)
        {
            selectedReward = assignment.TaskMainChapterRewardList.Find(a =>
            {
                return a.MainChapterId == Config.instance.SelectedPlayCharacter.MainQuest.ChapterId;
            });
        }
        else
        {
            selectedReward = assignment.TaskMainChapterRewardList.Find(a =>
            {
                return a.MainChapterId == Config.instance.SelectedPlayCharacter.LastCompletedMainChapterId;
            });
        }

        int nAssignCnt = 0;

        nAssignCnt = SetPastAssignmentCount(AssId);

        if (nAssignCnt == 0)
        {
            return;
        }

        GameObject PastMainChapterAssignment = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Assignment_Past"));

        RectTransform trnfObj = PastMainChapterAssignment.GetComponent<RectTransform>();
        trnfObj.SetParent(m_PastAssParent);
        trnfObj.name = AssId.ToString();
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        trnfObj.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            OnValueChangedPastAssignment(trnfObj.GetComponent<Toggle>());
        });

        // 내용
        trnfObj.Find("ImageBg/ImageTitle/Text").GetComponent<Text>().text = assignment.Name;
        trnfObj.Find("ImageBg/TextList/Text0").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_012"];
        trnfObj.Find("ImageBg/TextList/Text1").GetComponent<Text>().text = nAssignCnt.ToString();

        // 보상
        if (selectedReward.Exp > 0)
        {
            InstantiatePastAssRewardSlot(1, selectedReward.Exp, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.OwnDia > 0)
        {
            InstantiatePastAssRewardSlot(2, selectedReward.OwnDia, trnfObj.Find("ImageBg/RewardList"));
        }
        if (selectedReward.OwnGold > 0)
        {
            InstantiatePastAssRewardSlot(3, selectedReward.OwnGold, trnfObj.Find("ImageBg/RewardList"));
        }
    }

    /// <summary>
    /// Builds a selectable past row for a fixed-item entry, with title and count only and no reward
    /// slots.
    /// </summary>
    private void InstantiatePastNormalAssignment(int AssId)
    {
        TaskEntry assignment = PastAssList.Find(a =>
        {
            return a.EntryId == AssId;
        });

        List<TaskRewardItem> reward = assignment.TaskRewardItemList;

        int nAssignCnt = 0;

        nAssignCnt = SetPastAssignmentCount(AssId);

        if (nAssignCnt == 0)
        {
            return;
        }

        GameObject PastNormalAssignment = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Assignment_Past"));

        RectTransform trnfObj = PastNormalAssignment.GetComponent<RectTransform>();
        trnfObj.SetParent(m_PastAssParent);
        trnfObj.name = AssId.ToString();
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        trnfObj.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            OnValueChangedPastAssignment(trnfObj.GetComponent<Toggle>());
        });

        // 내용
        trnfObj.Find("ImageBg/ImageTitle/Text").GetComponent<Text>().text = assignment.Name;
        trnfObj.Find("ImageBg/TextList/Text0").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_012"];
        trnfObj.Find("ImageBg/TextList/Text1").GetComponent<Text>().text = nAssignCnt.ToString();
    }

    /// <summary>
    /// Claimable past plays for one entry, read from the OfLastDate fields. It returns 0 when
    /// OpenDate is null or falls on today's server date, when the menu is locked, when
    /// ReceivedEntryId is nonzero, or for types without a case; negatives are clamped to 0. The id
    /// must be in PastAssList.
    /// </summary>
    private int SetPastAssignmentCount(int EntryId)
    {
        TaskEntry assignment = PastAssList.Find(a =>
        {
            return a.EntryId == EntryId;
        });

        int nAssignCnt = 0;

        DateTime CurTime = Config.instance.GameConfig.GetCurrentServerTime();

        // Dates are compared as yyyy-MM-dd strings, so only the calendar day matters, not the time
        // of day.
        if (assignment.OpenDate == null || CurTime.ToString("yyyy-MM-dd").CompareTo(assignment.OpenDate.Value.ToString("yyyy-MM-dd")) == 0)
        {
            return 0;
        }

        switch (assignment.EntryId)
        {
            case (int)TaskType.Exp:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.DailyDungeon))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    // ReceivedEntryId 0 means the reward is still unclaimed; any other value makes
                    // the count 0.
                    nAssignCnt = Config.instance.ExpDungeonList[0].EnterCount - Config.instance.ExpDungeonList[0].PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.DailyQuest:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.DailyQuest))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    if (Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate == null)
                    {
                        // No record for the previous day counts as no rounds played, so every
                        // round is claimable.
                        nAssignCnt = Config.instance.GameConfig.DailyQuestRoundCount;
                    }
                    else if (Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate.CurrentRound == null)
                    {
                        nAssignCnt = 0;
                    }
                    else
                    {
                        // Same arithmetic as today's count: 10 rounds with round 4 current gives
                        // 7.
                        nAssignCnt = Config.instance.GameConfig.DailyQuestRoundCount - (Config.instance.SelectedPlayCharacter.DailyQuestOfLastDate.CurrentRound.No - 1);
                    }
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.AnkouTomb:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.AnkouMission))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.AnkouTomb.EnterCount - Config.instance.AnkouTomb.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.TradeShip:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.TradeShipMission))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.TradeShip.EnterCount - Config.instance.TradeShip.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.SuppressionQuest:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.Suppression))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    if (Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate == null)
                    {
                        nAssignCnt = Config.instance.GameConfig.SuppressionQuestRoundCount;
                    }
                    else if (Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate.CurrentRound == null)
                    {
                        nAssignCnt = 0;
                    }
                    else
                    {
                        nAssignCnt = Config.instance.GameConfig.SuppressionQuestRoundCount - (Config.instance.SelectedPlayCharacter.SuppressionQuestOfLastDate.CurrentRound.No - 1);
                    }
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.GoldDungeon:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.GoldDungeon))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.GoldDungeonList[0].EnterCount - Config.instance.GoldDungeonList[0].PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.CursedDock:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.CursedDock))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.CursedDock.EnterCount - Config.instance.CursedDock.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.Boss:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.BossDungeon))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.BossAnnihilation.MaxPlayCount - Config.instance.BossAnnihilation.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.ActualTraining:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.ActualTraining))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    // Training counts as one claimable play only when no turn was taken and the
                    // remaining time still equals the full available time. Otherwise the count
                    // stays 0.
                    if (Config.instance.ActualTraining.ActualTrainingTurnOfLastDate == 0 && Config.instance.ActualTraining.RemainingTimeOfLastDate == Config.instance.ActualTraining.AvailableTime)
                    {
                        nAssignCnt = 1;
                    }
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.Arena:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.Arena))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.Arena.MaxPlayCount - Config.instance.Arena.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.SecretChamber:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.SecretChamber))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.SecretChamber.EnterCount - Config.instance.SecretChamber.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.FallenCity:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.FallenCity))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.FallenCity.EnterCount - Config.instance.FallenCity.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.FieldOfHonor:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.FieldOfHonour))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    // Unlike the today count, no VIP bonus or VIP plays enter this calculation.
                    nAssignCnt = Config.instance.FOH.FreeChallengeCount - Config.instance.FOH.FreePlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.GouthanMine:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.OreDigging))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.GouthanMine.MiningCount - Config.instance.GouthanMine.MiningCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.TeamBattlefield:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.Arena))
                {
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.TeamBattlefield.MaxPlayCount - Config.instance.TeamBattlefield.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
            case (int)TaskType.GuildBattlefield:
                if (!m_GameUI.IsMenuActivated((int)MenuComponent.Arena))
                {
                    nAssignCnt = 0;
                }
                else if (Config.instance.SelectedPlayCharacter.Guild == null)
                {
                    // Without a guild nothing is claimable, while the today count reports
                    // MaxPlayCount in that case.
                    nAssignCnt = 0;
                }
                else if (assignment.ReceivedEntryId == 0)
                {
                    nAssignCnt = Config.instance.GuildBattlefield.MaxPlayCount - Config.instance.GuildBattlefield.PlayCountOfLastDate;
                }
                else
                {
                    nAssignCnt = 0;
                }
                break;
        }

        if (nAssignCnt < 0)
        {
            nAssignCnt = 0;
        }

        return nAssignCnt;
    }

    /// <summary>
    /// Today reward slot for Tradition entries. The first switch writes the amount, the second
    /// picks the icon and the RewardType used for sizing. Slots are named "Reward", so nothing
    /// finds them by name later.
    /// </summary>
    private void InstantiateTodayTraditionAssRewardSlot(int Type, TaskTraditionReward reward, Transform parentobj, List<TaskRewardItem> list)
    {
        GameObject RewardSlot = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Reward_Today"));

        RectTransform trnfObj = RewardSlot.GetComponent<RectTransform>();
        trnfObj.SetParent(parentobj);
        trnfObj.name = "Reward";
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        switch ((TaskRewardType)Type)
        {
            case TaskRewardType.Exp:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.Exp.ToString("n0");
                break;
            case TaskRewardType.Dia:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.OwnDia.ToString("n0");
                break;
            case TaskRewardType.Gold:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.OwnGold.ToString("n0");
                break;
            case TaskRewardType.Material:
                // Material always shows a count of 1.
                trnfObj.Find("Text").GetComponent<Text>().text = 1.ToString("n0");
                break;
            case TaskRewardType.Achievement:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.AchievePoint.ToString("n0");
                break;
            case TaskRewardType.Fame:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.FamePoint.ToString("n0");
                break;
            case TaskRewardType.Bead:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.BeadPowder.ToString("n0");
                break;
            case TaskRewardType.Oricalcum:
                // Oricalcum and Orb take the count of the matching item from the entry's item
                // list, which must contain it.
                trnfObj.Find("Text").GetComponent<Text>().text = list.Find(a => { return a.ItemId == (int)ItemConsts.SpecialDefine.OricalcumMineralId; }).Count.ToString("n0");
                break;
            case TaskRewardType.Orb:
                trnfObj.Find("Text").GetComponent<Text>().text = list.Find(a => { return a.ItemId == (int)ItemConsts.SpecialDefine.OrbMineralId; }).Count.ToString("n0");
                break;
            case TaskRewardType.Essence:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.StarEssence.ToString("n0");
                break;
            case TaskRewardType.MagicPowder:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.MagicPowder.ToString("n0");
                break;
        }

        // 보상 아이콘        
        string imageName = string.Empty;
        RewardType rewardType = RewardType.ALL;
        switch ((TaskRewardType)Type)
        {
            case TaskRewardType.Exp:
                imageName = "ico_exp_01";
                rewardType = RewardType.EXP;
                break;
            case TaskRewardType.Dia:
                imageName = "ico_dia_02";
                rewardType = RewardType.DIA;
                break;
            case TaskRewardType.Gold:
                imageName = "ico_gold_02";
                rewardType = RewardType.GOLD;
                break;
            case TaskRewardType.Material:
                imageName = "item_10001";
                rewardType = RewardType.MATERIAL;
                break;
            case TaskRewardType.Achievement:
                imageName = "ico_menu_02";
                rewardType = RewardType.ACHIEVEMENT;
                break;
            case TaskRewardType.Fame:
                imageName = "ico_menu_03";
                rewardType = RewardType.FAME;
                break;
            case TaskRewardType.Bead:
                imageName = "item_40001";
                rewardType = RewardType.BEAD;
                break;
            case TaskRewardType.Oricalcum:
                imageName = "item_10001";
                rewardType = RewardType.ORICALCUM;
                break;
            case TaskRewardType.Orb:
                imageName = "item_17001";
                rewardType = RewardType.ORB;
                break;
            case TaskRewardType.Essence:
                imageName = "item_30001";
                rewardType = RewardType.ESSENCE;
                break;
            case TaskRewardType.MagicPowder:
                imageName = "item_20016";
                rewardType = RewardType.MAGICPOWDER;
                break;
        }
        // Icons load from the gui_assignment bundle by the name chosen above.
        trnfObj.Find("Logo").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_assignment", imageName);
        SetImageSizeAndPos(trnfObj.Find("Logo").GetComponent<RectTransform>(), rewardType);
    }

    /// <summary>
    /// Main-chapter variant of the today slot. It handles only Exp, Dia and Gold amounts and icons.
    /// </summary>
    private void InstantiateTodayMainChapterAssRewardSlot(int Type, TaskMainChapterReward reward, Transform parentobj)
    {
        GameObject RewardSlot = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Reward_Today"));

        RectTransform trnfObj = RewardSlot.GetComponent<RectTransform>();
        trnfObj.SetParent(parentobj);
        trnfObj.name = "Reward";
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        switch ((TaskRewardType)Type)
        {
            case TaskRewardType.Exp:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.Exp.ToString("n0");
                break;
            case TaskRewardType.Dia:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.OwnDia.ToString("n0");
                break;
            case TaskRewardType.Gold:
                trnfObj.Find("Text").GetComponent<Text>().text = reward.OwnGold.ToString("n0");
                break;
        }

        // 보상 아이콘
        string imageName = string.Empty;
        RewardType rewardType = RewardType.ALL;
        switch ((TaskRewardType)Type)
        {
            case TaskRewardType.Exp:
                imageName = "ico_exp_01";
                rewardType = RewardType.EXP;
                break;
            case TaskRewardType.Dia:
                imageName = "ico_dia_02";
                rewardType = RewardType.DIA;
                break;
            case TaskRewardType.Gold:
                imageName = "ico_gold_02";
                rewardType = RewardType.GOLD;
                break;
        }
        trnfObj.Find("Logo").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_assignment", imageName);
        SetImageSizeAndPos(trnfObj.Find("Logo").GetComponent<RectTransform>(), rewardType);
    }

    /// <summary>
    /// The icon comes from the gui_items bundle as "item_" plus the item id and is sized as
    /// EQUIPMENT. The Type argument is not used.
    /// </summary>
    private void InstantiateTodayNormalAssRewardSlot(int Type, TaskRewardItem reward, Transform parentobj)
    {
        GameObject RewardSlot = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Reward_Today"));

        RectTransform trnfObj = RewardSlot.GetComponent<RectTransform>();
        trnfObj.SetParent(parentobj);
        trnfObj.name = "Reward";
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        RewardType rewardType = RewardType.EQUIPMENT;

        trnfObj.Find("Logo").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + reward.ItemId.ToString());
        SetImageSizeAndPos(trnfObj.Find("Logo").GetComponent<RectTransform>(), rewardType);
        trnfObj.Find("Text").GetComponent<Text>().text = reward.Count.ToString("n0");
    }

    /// <summary>
    /// Past row slot: the icon comes from the cast Type and the amount is shown as given. It is
    /// sized with bPast set, which only moves the ESSENCE icon.
    /// </summary>
    private void InstantiatePastAssRewardSlot(int Type, int nCount, Transform parentobj)
    {
        GameObject RewardSlot = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Reward_Past"));

        RectTransform trnfObj = RewardSlot.GetComponent<RectTransform>();
        trnfObj.SetParent(parentobj);
        trnfObj.name = "Reward";
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        // 보상 아이콘        
        RewardType rewardType = RewardType.ALL;
        string imageName = string.Empty;

        switch ((TaskRewardType)Type)
        {
            case TaskRewardType.Exp:
                imageName = "ico_exp_01";
                rewardType = RewardType.EXP;
                break;
            case TaskRewardType.Dia:
                imageName = "ico_dia_02";
                rewardType = RewardType.DIA;
                break;
            case TaskRewardType.Gold:
                imageName = "ico_gold_02";
                rewardType = RewardType.GOLD;
                break;
            case TaskRewardType.Achievement:
                imageName = "ico_menu_02";
                rewardType = RewardType.ACHIEVEMENT;
                break;
            case TaskRewardType.Fame:
                imageName = "ico_menu_03";
                rewardType = RewardType.FAME;
                break;
            case TaskRewardType.Bead:
                imageName = "item_40001";
                rewardType = RewardType.BEAD;
                break;
            case TaskRewardType.Essence:
                imageName = "item_30001";
                rewardType = RewardType.ESSENCE;
                break;
            case TaskRewardType.MagicPowder:
                imageName = "item_20016";
                rewardType = RewardType.MAGICPOWDER;
                break;
        }
        trnfObj.Find("Logo").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_assignment", imageName);

        trnfObj.Find("Text").GetComponent<Text>().text = nCount.ToString("n0");

        SetImageSizeAndPos(trnfObj.Find("Logo").GetComponent<RectTransform>(), rewardType, true);
    }

    /// <summary>
    /// Creates a summary slot named by the type's enum text in the gold or diamond List, the name
    /// later used by FindChild and DestroyAllRewardSlot. The shown number goes through
    /// AddValueToExistRewardPrefab, so creating a slot also records the first contribution in the
    /// running total, scaled to 75% on the gold side.
    /// </summary>
    private void InstantiateTotalRewardSlot(RewardType type, int value, ParentType pType)
    {
        GameObject RewardSlot = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Reward"));

        RectTransform rtransform = RewardSlot.GetComponent<RectTransform>();
        if (pType == ParentType.GOLD)
        {
            rtransform.SetParent(m_trnfGoldRewardSV.Find("List"));
        }
        else if (pType == ParentType.DIA)
        {
            rtransform.SetParent(m_trnfDiaRewardSV.Find("List"));
        }
        rtransform.name = type.ToString();
        rtransform.anchoredPosition3D = new Vector3(0, 0, 0);
        rtransform.localScale = new Vector3(1, 1, 1);
        rtransform.localEulerAngles = new Vector3(0, 0, 0);

        // GetImageOfRewardType covers every type GetTotalRewardFee creates here.
        rtransform.Find("Logo").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_assignment", GetImageOfRewardType(type));
        SetImageSizeAndPosInTotalPanel(rtransform.Find("Logo").GetComponent<RectTransform>(), type);

        if (pType == ParentType.GOLD)
        {
            rtransform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(type, value, ParentType.GOLD).ToString("n0");
        }
        else if (pType == ParentType.DIA)
        {
            rtransform.Find("Text").GetComponent<Text>().text = AddValueToExistRewardPrefab(type, value, ParentType.DIA).ToString("n0");
        }
    }

    /// <summary>
    /// Drop-down item named by the RewardType ordinal, which OnValueChangedDropDown parses back.
    /// </summary>
    private void InstantiateDropDownMenu(RewardType type, string text)
    {
        GameObject DropDownContent = Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_assignment", "Item0"));

        RectTransform trnfObj = DropDownContent.GetComponent<RectTransform>();
        trnfObj.SetParent(m_trnfTodayAss.Find("Template/Content"));
        trnfObj.name = ((int)type).ToString();
        trnfObj.anchoredPosition3D = new Vector3(0, 0, 0);
        trnfObj.localScale = new Vector3(1, 1, 1);
        trnfObj.localEulerAngles = new Vector3(0, 0, 0);

        trnfObj.Find("Text").GetComponent<Text>().text = text;
        // 이벤트 등록
        trnfObj.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
        {
            OnValueChangedDropDown(trnfObj.GetComponent<Toggle>());
        });
    }
    #endregion

    /// <summary>
    /// Maps a MoveType to a GameUI navigation call. Several types share a screen: AnkouTomb,
    /// TradeShip and BossDungeon all call GoToSpecificTraining, and BattleField opens the training
    /// popup with its BattleField type.
    /// </summary>
    private void MoveImmediately(MoveType type)
    {
        switch (type)
        {
            case MoveType.ExpDungeon:
                m_GameUI.GoToDailyDungeon();
                break;
            case MoveType.DailyQuest:
                m_GameUI.GoToDailyQuest();
                break;
            case MoveType.AnkouTomb:
                m_GameUI.GoToSpecificTraining();
                break;
            case MoveType.TradeShip:
                m_GameUI.GoToSpecificTraining();
                break;
            case MoveType.SuppresionQuest:
                m_GameUI.GoToSupressQuest();
                break;
            case MoveType.GoldDungeon:
                m_GameUI.GoToDailyDungeon();
                break;
            case MoveType.CursedDock:
                m_GameUI.GoToCursedDock();
                break;
            case MoveType.BubbleDungeon:
                // BubbleDungeon and SaintTreeDungeon use the same call as CursedDock.
                m_GameUI.GoToCursedDock();
                break;
            case MoveType.SaintTreeDungeon:
                m_GameUI.GoToCursedDock();
                break;
            case MoveType.StoryDungeon:
                m_GameUI.GoToStoryDungeon();
                break;
            case MoveType.BossDungeon:
                m_GameUI.GoToSpecificTraining();
                break;
            case MoveType.ActualTraining:
                m_GameUI.GoToActualTraining();
                break;
            case MoveType.Arena:
                m_GameUI.GoToArena();
                break;
            case MoveType.SecretChamber:
                m_GameUI.GoToSecretChamber();
                break;
            case MoveType.FallenCity:
                m_GameUI.GoToFallenCity();
                break;
            case MoveType.FieldOfHonor:
                m_GameUI.GoToFieldOfHonor();
                break;
            case MoveType.GouthanMine:
                m_GameUI.GoToGouthanMine();
                break;
            case MoveType.Illustrate:
                m_GameUI.OpenIllustedPopup();
                break;
            case MoveType.EssenceExchange:
                m_GameUI.OpenExchangeEssencePopup();
                break;
            case MoveType.BattleField:
                m_GameUI.OpenTrainingPopup((int)TrainingAssginmentType.BattleField);
                break;
        }
    }
    #region SortByRewardType
    /// <summary>
    /// Shows every today row for ALL. Otherwise it shows only rows whose entry lists the filter in
    /// RewardDiv1, 2 or 3. ACHIEVEMENT and FAME both filter by 6, and the other types by their
    /// RewardType ordinal, so GOLD filters by 3. Rows whose name matches no entry are hidden.
    /// </summary>
    private void SortByRewardType(RewardType type)
    {
        int nType = 0;

        if (type == RewardType.ALL)
        {
            for (int i = 0; i < m_TodayAssParent.childCount; i++)
            {
                m_TodayAssParent.GetChild(i).gameObject.SetActive(true);
            }
        }
        else
        {
            if (type == RewardType.ACHIEVEMENT || type == RewardType.FAME)
            {
                nType = 6;
            }
            else
            {
                nType = (int)type;
            }

            for (int i = 0; i < m_TodayAssParent.childCount; i++)
            {
                TaskEntry select = TodayAssList.Find(a =>
                {
                    // Each row name is parsed as an int, so every row in the container must be
                    // named by a number.
                    return a.EntryId == int.Parse(m_TodayAssParent.GetChild(i).name);
                });
                
                if (select != null && ((select.RewardDiv1 == nType) || (select.RewardDiv2 == nType) || (select.RewardDiv3 == nType)))
                {
                    m_TodayAssParent.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    m_TodayAssParent.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        // Scroll reset to 1 after the set of visible rows changes.
        m_trnfTodayAss.Find("Scrollbar").GetComponent<Scrollbar>().value = 1f;
    }
    #endregion

    /// <summary>
    /// Icon name for summary slots. It returns null for types that GetTotalRewardFee never creates
    /// there.
    /// </summary>
    private string GetImageOfRewardType(RewardType type)
    {
        string imageName = null;
        switch (type)
        {
            case RewardType.EXP:
                imageName = "ico_exp_01";
                break;
            case RewardType.GOLD:
                imageName = "ico_gold_02";
                break;
            case RewardType.DIA:
                imageName = "ico_dia_02";
                break;
            case RewardType.FAME:
                imageName = "ico_menu_03";
                break;
            case RewardType.ACHIEVEMENT:
                imageName = "ico_menu_02";
                break;
            case RewardType.BEAD:
                imageName = "item_40001";
                break;
            case RewardType.ESSENCE:
                imageName = "item_30001";
                break;
            case RewardType.MAGICPOWDER:
                imageName = "item_20016";
                break;
        }
        return imageName;
    }

    /// <summary>
    /// Position and size of the icon in today and past slots, per type. bPast only changes the
    /// ESSENCE x offset (2 instead of 14). ALL and any other unlisted value keep the prefab's
    /// values.
    /// </summary>
    private void SetImageSizeAndPos(RectTransform rtransform, RewardType type, bool bPast = false)
    {
        switch (type)
        {
            case RewardType.EXP:
                rtransform.anchoredPosition3D = new Vector3(8f, 0f, 0);
                rtransform.sizeDelta = new Vector2(85f, 72f);
                break;
            case RewardType.GOLD:
                rtransform.anchoredPosition3D = new Vector3(10f, 0f, 0);
                rtransform.sizeDelta = new Vector2(65f, 62f);
                break;
            case RewardType.DIA:
                rtransform.anchoredPosition3D = new Vector3(10f, 0f, 0);
                rtransform.sizeDelta = new Vector2(79f, 64f);
                break;
            case RewardType.FAME:
                rtransform.anchoredPosition3D = new Vector3(13, 5f, 0);
                rtransform.sizeDelta = new Vector2(85f, 72f);
                break;
            case RewardType.ACHIEVEMENT:
                rtransform.anchoredPosition3D = new Vector3(13, 0f, 0);
                rtransform.sizeDelta = new Vector2(85f, 72f);
                break;
            case RewardType.EQUIPMENT:
                rtransform.anchoredPosition3D = new Vector3(14f, 0f, 0);
                rtransform.sizeDelta = new Vector2(107f, 108f);
                break;
            case RewardType.MATERIAL:
            case RewardType.ORICALCUM:
            case RewardType.ORB:
                rtransform.anchoredPosition3D = new Vector3(14f, 0f, 0);
                rtransform.sizeDelta = new Vector2(107f, 108f);
                break;
            case RewardType.ESSENCE:
                if (bPast)
                {
                    rtransform.anchoredPosition3D = new Vector3(2f, 0f, 0);
                }
                else
                {
                    rtransform.anchoredPosition3D = new Vector3(14f, 0f, 0);
                }

                rtransform.sizeDelta = new Vector2(107f, 108f);
                break;
            case RewardType.BEAD:
                rtransform.anchoredPosition3D = new Vector3(14f, 0f, 0);
                rtransform.sizeDelta = new Vector2(85f, 72f);
                break;
            case RewardType.MAGICPOWDER:
                rtransform.anchoredPosition3D = new Vector3(0f, 0f, 0);
                rtransform.sizeDelta = new Vector2(107f, 108f);
                break;
        }
    }

    /// <summary>
    /// Same idea for summary slots, with left-shifted positions; BEAD keeps the prefab layout.
    /// </summary>
    private void SetImageSizeAndPosInTotalPanel(RectTransform rtransform, RewardType type)
    {
        switch (type)
        {
            case RewardType.EXP:
                rtransform.anchoredPosition3D = new Vector3(-16f, 0f, 0);
                rtransform.sizeDelta = new Vector2(85f, 72f);
                break;
            case RewardType.GOLD:
                rtransform.anchoredPosition3D = new Vector3(-4.5f, 0f, 0);
                rtransform.sizeDelta = new Vector2(65f, 62f);
                break;
            case RewardType.DIA:
                rtransform.anchoredPosition3D = new Vector3(-13f, 0f, 0);
                rtransform.sizeDelta = new Vector2(79f, 64f);
                break;
            case RewardType.FAME:
                rtransform.anchoredPosition3D = new Vector3(-9f, 2f, 0);
                rtransform.sizeDelta = new Vector2(70f, 79f);
                break;
            case RewardType.ACHIEVEMENT:
                rtransform.anchoredPosition3D = new Vector3(-9f, 0f, 0);
                rtransform.sizeDelta = new Vector2(85f, 72f);
                break;
            case RewardType.BEAD:
                break;
            case RewardType.ESSENCE:
                rtransform.anchoredPosition3D = new Vector3(-26f, 0f, 0);
                rtransform.sizeDelta = new Vector2(107f, 108f);
                break;
            case RewardType.MAGICPOWDER:
                rtransform.anchoredPosition3D = new Vector3(-26f, 0f, 0);
                rtransform.sizeDelta = new Vector2(107f, 108f);
                break;
        }
    }

    /// <summary>
    /// Gold: on the first try, owned gold below the cost opens the alarm and sets m_bUseUnOwnGold;
    /// the alarm's confirm calls back in, and the owned plus other gold is then tested against the
    /// cost. Still short opens the get-way popup; otherwise the ids are sent. With 500 owned, 800
    /// other and cost 1000, the first call alarms and the second sends. Diamonds are checked once
    /// against m_nCostofDia.
    /// </summary>
    private void CheckMyWealth(PopupType type)
    {
        switch (type)
        {
            case PopupType.GOLD:
                if (Config.instance.SelectedPlayCharacter.OwnGold < m_nCostOfGold && m_bUseUnOwnGold == false)
                {
                    m_bUseUnOwnGold = true;
                    OpenAlarmPopup();
                }
                else if (Config.instance.SelectedPlayCharacter.OwnGold + Config.instance.SelectedPlayCharacter.Gold < m_nCostOfGold)
                {
                    // The callback closes the whole task popup.
                    m_GameUI.OpenGetWayPopup(ShortageItem.OwnGold, delegate()
                    {
                        m_GameUI.CloseAssignmentPopup();
                    });
                }
                else
                {
                    // The array is a snapshot of the selection as it is when the check passes.
                    SendLastTaskRewardGoldAccomplished(selectedEntryId.ToArray());
                }
                break;
            case PopupType.DIA:
                if (Config.instance.SelectedPlayCharacter.Dia < m_nCostofDia)
                {
                    m_GameUI.OpenGetWayPopup(ShortageItem.Dia, delegate()
                    {
                        m_GameUI.CloseAssignmentPopup();
                    });
                }
                else
                {
                    SendLastTaskRewardDiaAccomplished(selectedEntryId.ToArray());
                }
                break;
        }
    }

    private void SendLastTaskRewardGoldAccomplished(int[] arrEntryId)
    {
        m_GameUI.SendLastTaskRewardGoldAccomplished(arrEntryId);
    }

    private void SendLastTaskRewardDiaAccomplished(int[] arrEntryId)
    {
        m_GameUI.SendLastTaskRewardDiaAccomplished(arrEntryId);
    }

    #region ValueChangedFunc
    /// <summary>
    /// Reacts only to a real tab change. Today: recolors the labels, hides the past panel, then
    /// builds or re-shows the today panel and rebuilds its rows if the container is empty. Past:
    /// only sends the task info request through GameUI, and the panel itself is built in
    /// UpdateDisplay1.
    /// </summary>
    private void OnValueChangedMenuToggle(int toggleIdx)
    {
        if (m_nMenu != toggleIdx)
        {
            m_nMenu = toggleIdx;

            switch (m_nMenu)
            {
                case 0:
                    // 상단 탭 텍스트 색상 (비선택되었던 것 원래 색으로)
                    m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>" + Config.instance.Dic["A25_BTN_029"] + "</color>";
                    // The selected tab takes the first color and the other tab the second;
                    // UpdateDisplay1 swaps them.
                    m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A25_BTN_030"] + "</color>";
                    if (m_trnfPastAss != null)
                    {
                        m_trnfPastAss.gameObject.SetActive(false);
                    }

                    if (m_trnfTodayAss == null)
                    {
                        InstantiateMenu();
                    }
                    else
                    {
                        m_trnfTodayAss.gameObject.SetActive(true);
                        m_trnfTodayAss.Find("Scrollbar").GetComponent<Scrollbar>().value = 1f;
                        // Rows are refilled only when none exist. If nothing qualifies, the
                        // description text is shown again. The illustration and essence shortcut
                        // rows are added only by InstantiateMenu.
                        if (m_TodayAssParent.childCount == 0 && TodayAssList.Count > 0)
                        {
                            m_trnfTodayAss.Find("Text").gameObject.SetActive(false);

                            Debug.Log("TodayAssList.Count : " + TodayAssList.Count);
                            for (int i = 0; i < TodayAssList.Count; i++)
                            {
                                if (TodayAssList[i].LastTaskRewardType == (int)TaskRewardType.Tradition)
                                {
                                    InstantiateTodayTraditionAssignment(TodayAssList[i]);
                                }
                                else if (TodayAssList[i].LastTaskRewardType == (int)TaskRewardType.MainChapter)
                                {
                                    InstantiateTodayMainChapterAssignment(TodayAssList[i]);
                                }
                                else
                                {
                                    InstantiateTodayNormalAssignment(TodayAssList[i].EntryId);
                                }
                            }

                            if (m_trnfTodayAss.Find("Scroll View/List").childCount == 0)
                            {
                                m_trnfTodayAss.Find("Text").gameObject.SetActive(true);
                                m_trnfTodayAss.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_025"];
                            }
                        }
                    }

                    break;
                case 1:
                    
                    // m_nMenu is already 1 at this point, so a later UpdateDisplay1 call builds
                    // the past tab.
                    m_GameUI.SendLastTaskInfo();
                    break;
            }
        }
    }

    /// <summary>
    /// Public builder for the past tab. It returns while the today tab is selected. Otherwise it
    /// recolors the labels, hides the today panel, and creates the past panel or re-shows it,
    /// rebuilding rows if none exist, resetting the scrolls and recomputing the summaries. Last, it
    /// updates the past tab mark.
    /// </summary>
    public void UpdateDisplay1()
    {
        if(m_nMenu == 0)
        {
            return;
        }

        // 상단 탭 텍스트 색상 (비선택되었던 것 원래 색으로)
        m_trnfToggle.Find("Toggle0/Label").GetComponent<Text>().text = "<color=#DBA771FF>" + Config.instance.Dic["A25_BTN_029"] + "</color>";
        m_trnfToggle.Find("Toggle1/Label").GetComponent<Text>().text = "<color=#6D3C1EFF>" + Config.instance.Dic["A25_BTN_030"] + "</color>";
        if (m_trnfTodayAss != null)
        {
            m_trnfTodayAss.gameObject.SetActive(false);
        }

        if (m_trnfPastAss == null)
        {
            InstantiateMenu();
        }
        else
        {
            m_trnfPastAss.gameObject.SetActive(true);
            m_trnfPastAss.Find("Display0/Scrollbar").GetComponent<Scrollbar>().value = 0f;
            if (m_PastAssParent.childCount == 0)
            {
                m_trnfPastAss.Find("Display0/Text").gameObject.SetActive(false);

                for (int i = 0; i < PastAssList.Count; i++)
                {
                    if (PastAssList[i].LastTaskRewardType == (int)TaskRewardType.Tradition)
                    {
                        InstantiatePastTraditionAssignment(PastAssList[i]);
                    }
                    else if (PastAssList[i].LastTaskRewardType == (int)TaskRewardType.MainChapter)
                    {
                        InstantiatePastMainChapterAssignment(PastAssList[i].EntryId);
                    }
                }

                if (m_trnfPastAss.Find("Display0/Scroll View/List").childCount == 0)
                {
                    m_trnfPastAss.Find("Display0/Text").gameObject.SetActive(true);
                    m_trnfPastAss.Find("Display0/Text").GetComponent<Text>().text = Config.instance.Dic["A25_TXT_037"];
                }
            }

            m_trnfPastAss.Find("Display1/Scrollbar").GetComponent<Scrollbar>().value = 1f;
            m_trnfPastAss.Find("Display2/Scrollbar").GetComponent<Scrollbar>().value = 1f;

            // The first-build path computes the summaries inside InstantiateMenu, so both paths
            // end with fresh totals.
            GetTotalRewardFee();
        }

        UpdatePastTab();
    }

    /// <summary>
    /// Toggle events fire on both check and uncheck, and the index test ignores the item that is
    /// already current. On a change, the button label copies the item's text and color, the list
    /// closes and the rows are filtered.
    /// </summary>
    private void OnValueChangedDropDown(Toggle toggle)
    {
        int toggleIdx = int.Parse(toggle.name);
        if (m_nDropDownIdx != toggleIdx)
        {
            m_nDropDownIdx = toggleIdx;

            m_trnfTodayAss.Find("DropMenu/Label").GetComponent<Text>().text = toggle.transform.Find("Text").GetComponent<Text>().text;
            m_trnfTodayAss.Find("DropMenu/Label").GetComponent<Text>().color = toggle.transform.Find("Text").GetComponent<Text>().color;

            ActiveDropMenuContent();
            SortByRewardType((RewardType)m_nDropDownIdx);
        }
    }

    /// <summary>
    /// Keeps the Checkmark child in step with the toggle, then recomputes both summaries and
    /// selectedEntryId.
    /// </summary>
    private void OnValueChangedPastAssignment(Toggle toggle)
    {
        toggle.transform.Find("Checkmark").gameObject.SetActive(toggle.isOn);
        GetTotalRewardFee();
    }

    /// <summary>
    /// Shows the today notice mark when any entry in the config list has a positive count from
    /// GameUI.GetAssignmentCount, and stops at the first such entry.
    /// </summary>
    public void UpdateTodayTab()
    {
        // 전부 완료했는지 확인하고 Noti Mark를 Off 시킴.
        bool bNoticeActive = false;
        for (int i = 0; i < Config.instance.TaskEntryList.Count; i++)
        {
            int nAssignCnt = m_GameUI.GetAssignmentCount(Config.instance.TaskEntryList[i]);
            if (nAssignCnt > 0)
            {
                bNoticeActive = true;
                break;
            }
        }

        TurnTodayTab(bNoticeActive);
    }

    /// <summary>
    /// SetActive is called only when the mark's state actually changes.
    /// </summary>
    private void TurnTodayTab(bool bVisible)
    {        
        GameObject NoticeMark = m_trnfToggle.Find("Toggle0/ContentsNoticeMark").gameObject;
        if (NoticeMark.activeSelf != bVisible)
        {
            NoticeMark.SetActive(bVisible);
        }
    }

    /// <summary>
    /// Same check for the past tab, limited to IsLastTask entries and counted through
    /// GameUI.GetPastAssignmentCount.
    /// </summary>
    public void UpdatePastTab()
    {
        // 전부 완료했는지 확인하고 Noti Mark를 Off 시킴.
        bool bNoticeActive = false;
        Debug.Log("Count : " + Config.instance.TaskEntryList.Count);
        for (int i = 0; i < Config.instance.TaskEntryList.Count; i++)
        {
            if (Config.instance.TaskEntryList[i].IsLastTask == true)
            {
                int nAssignCnt = m_GameUI.GetPastAssignmentCount(Config.instance.TaskEntryList[i]);
                if (nAssignCnt > 0)
                {
                    Debug.Log("nCnt : " + nAssignCnt);
                    bNoticeActive = true;
                    break;
                }
            }
        }

        TurnPastTab(bNoticeActive);
    }

    private void TurnPastTab(bool bVisible)
    {
        GameObject NoticeMark = m_trnfToggle.Find("Toggle1/ContentsNoticeMark").gameObject;
        if (NoticeMark.activeSelf != bVisible)
        {
            NoticeMark.SetActive(bVisible);
        }
    }
    #endregion
    #region DisplayMenuPage
    /// <summary>
    /// Turns on "Toggle" + num, which fires the tab listener if the value changes. Only 0 and 1
    /// exist.
    /// </summary>
    public void DisplayMenuPage(int num)
    {
        m_trnfToggle.Find("Toggle" + num).GetComponent<Toggle>().isOn = true;
    }
    #endregion
}
