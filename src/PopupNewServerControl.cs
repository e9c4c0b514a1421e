/*
 * Drives a popup that lists time-limited events and lets the player claim their rewards. Awake
 * prepares state and the display tab. Turning a tab on builds the display once, creates one toggle
 * per event plus paging circles, and opens the current event, whose banner and reward rows are
 * built from Config.instance data the first time it is shown. Each event switch and each claim
 * raises one of the public events for subscribers to handle, and the matching public Receive
 * method then redraws the rows. _selectedEntryID is a one-claim-at-a-time lock shared by the click
 * handlers, the toggle handler and the reward-receive methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ClientCommon;
using ClientCommon.CommandBody;
using System.Collections.Generic;
using UnityEngine.UI.Extensions;

/// <summary>
/// Every child is located by name through path strings such as
/// "NewServer_Display/RewardList/Contents/ScrollPanel/Event0/Content2". Renaming a prefab child, or
/// changing the "Toggle", "Event", "Content" or "Banner" naming used below, breaks those lookups.
/// </summary>
public class PopupNewServerControl : MonoBehaviour
{
    /// <summary>
    /// The int is the 1-based EntryId or Ranking for the four ranking-style events, and the entry's
    /// own EntryId for the cashback event. Rows themselves are indexed from 0, so callers add 1
    /// before raising.
    /// </summary>
    public delegate void SendRewardReceiveDelegate(int entryID);
    /// <summary>
    /// Used for info requests, which carry no argument and are raised whenever an event's rows need
    /// fresh data.
    /// </summary>
    public delegate void SendEventInfoDelegate();
    /// <summary>
    /// Each claim event is raised only from a row's Agree or bottom button listener, after that
    /// listener has taken the _selectedEntryID lock. The cashback one is the exception and takes no
    /// lock.
    /// </summary>
    public event SendRewardReceiveDelegate SendLevelUpMasterEventEntryRewardReceiveEvent;
    public event SendRewardReceiveDelegate SendBossSlayerEventRewardReceiveEvent;
    public event SendRewardReceiveDelegate SendChargeMasterEventRewardReceiveEvent;
    public event SendRewardReceiveDelegate SendConsumeMasterEventRewardReceiveEvent;
    public event SendRewardReceiveDelegate SendSuperCashbackEventRewardReceiveEvent;

    /// <summary>
    /// The info events are raised from ChangeEvent, SetToggleMark and the reward-receive methods,
    /// and are invoked without a null check. Each one needs a subscriber before the display is
    /// first shown, because invoking an event with no subscribers throws.
    /// </summary>
    public event SendEventInfoDelegate SendLevelUpMasterEventInfoEvent;
    public event SendEventInfoDelegate SendBossSlayerEventInfoEvent;
    public event SendEventInfoDelegate SendChargeMasterEventInfoEvent;
    public event SendEventInfoDelegate SendConsumeMasterEventInfoEvent;
    public event SendEventInfoDelegate SendSuperCashbackEventInfoEvent;

    /// <summary>
    /// Tells OnToggleValueChanged whether a changed toggle is a display tab under "Toggles" or an
    /// event entry under "NewServer_Display/EventList/Contents".
    /// </summary>
    private enum ToggleKinds
    {
        Display,
        Event
    }

    /// <summary>
    /// Prefab per display, filled by LoadResources and indexed like _displayObjects.
    /// </summary>
    private GameObject[] _displayAssets;

    /// <summary>
    /// The last toggle whose change was accepted. While a claim is pending, OnToggleValueChanged
    /// turns it back on to undo the user's switch.
    /// </summary>
    private Toggle _beforeSelectedToggle;
    private Transform _popupBackground;
    private Transform _toggles;
    /// <summary>
    /// Lazily created display instances. A slot stays null until ChangeDisplay first shows that
    /// display.
    /// </summary>
    private Transform[] _displayObjects;

    /// <summary>
    /// One flag per display, set after InitEvent and ChangePage have run once, so toggles and
    /// circles are not created twice.
    /// </summary>
    private bool[] _isInit;

    /// <summary>
    /// Sizes the display arrays and every loop over tabs. Only index 0 has a case anywhere, so
    /// raising this count alone adds tabs with no content.
    /// </summary>
    private readonly int _displayCount = 1;
    /// <summary>
    /// Page size for event toggles. OnPageChanged divides by a literal 4 that has to match this
    /// value.
    /// </summary>
    private readonly int _eventPerPage = 4;
    /// <summary>
    /// Starts at -1 (set in InitVariables), so the first tab selection always counts as a change in
    /// OnToggleValueChanged.
    /// </summary>
    private int _currentDisplayIndex;
    /// <summary>
    /// Starts at the int default 0, so the event whose enum value is 0 is the one opened by the
    /// first ChangePage call.
    /// </summary>
    private int _currentEventIndex;
    /// <summary>
    /// Number of events running at server time when Awake ran, from 0 to 5. It is not recomputed
    /// later.
    /// </summary>
    private int _totalEventCount;
    /// <summary>
    /// _totalEventCount rounded up to whole pages of _eventPerPage, used for the number of paging
    /// circles.
    /// </summary>
    private int _totalPageCount;
    /// <summary>
    /// -1 means no claim is pending. Otherwise it holds the zero-based row of the claim in flight,
    /// and the reward-receive methods read it before resetting it to -1.
    /// </summary>
    private int _selectedEntryID;

    /// <summary>
    /// Order matters. InitVariables finds _popupBackground and _toggles, which InitDisplay needs,
    /// and LoadResources allocates the _displayObjects array that ChangeDisplay fills later. No tab
    /// is switched on here, so nothing is built until a tab turns on, by a click or through
    /// SetToggle.
    /// </summary>
    private void Awake()
    {
        InitVariables();
        LoadResources();
        InitDisplay();
    }

    /// <summary>
    /// Hides every display instance, creates the selected one on first use, runs its one-time
    /// setup, then shows it. _currentDisplayIndex must already be a valid index, which with
    /// _displayCount at 1 means 0.
    /// </summary>
    private void ChangeDisplay()
    {
        // Starts as the asset cached by LoadResources. The case for index 0 below reloads the same
        // prefab from the bundle by name.
        GameObject currentObject = _displayAssets[_currentDisplayIndex];
        RectTransform rectTrans = null;
        string currentDisplayName = string.Empty;

        // Hiding every instance first leaves only the selected display visible.
        for(int i = 0; i < _displayCount; ++i)
        {
            if(_displayObjects[i] != null)
                _displayObjects[i].gameObject.SetActive(false);
        }

        if (_displayObjects[_currentDisplayIndex] == null)
        {
            switch(_currentDisplayIndex)
            {
                case 0:
                    {
                        // The instance is renamed to this name because Unity names clones with a
                        // "(Clone)" suffix, and ChangeEvent, InitEvent, OnPageChanged and the
                        // Receive methods all find children through paths that begin with
                        // "NewServer_Display/".
                        currentDisplayName = "NewServer_Display";
                        currentObject = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", currentDisplayName);
                    }
                    break;
            }

            // After SetParent, position and scale are reset so the instance sits on its anchor at
            // unit scale whatever the parent's scale is. The position assignment is repeated
            // through rectTrans below.
            _displayObjects[_currentDisplayIndex] = GameObject.Instantiate(currentObject).transform;
            _displayObjects[_currentDisplayIndex].SetParent(_popupBackground);
            _displayObjects[_currentDisplayIndex].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            _displayObjects[_currentDisplayIndex].name = currentDisplayName;

            rectTrans = _displayObjects[_currentDisplayIndex].GetComponent<RectTransform>();
            rectTrans.anchoredPosition3D = Vector3.zero;
            rectTrans.localScale = Vector3.one;
        }

        // InitEvent and ChangePage run only on the first show of a display, after the instance
        // exists and is named, because both look up children inside it. Later shows reuse the
        // toggles, circles and lists created then.
        if (_isInit[_currentDisplayIndex] == false)
        {
            switch (_currentDisplayIndex)
            {
                case 0:
                    InitEvent();
                    ChangePage();
                    break;
            }
            _isInit[_currentDisplayIndex] = true;
        }
        // Shown last, so a display that is built and set up for the first time appears only once
        // its contents exist.
        _displayObjects[_currentDisplayIndex].gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches the reward area to _currentEventIndex. It hides every banner and every built list,
    /// builds this event's list once, shows the matching pair, adjusts scrolling, and raises the
    /// event's info request so the rows receive server data. A banner named "Banner" plus the index
    /// must exist under RewardList/Banners.
    /// </summary>
    private void ChangeEvent()
    {
        Transform banners = _popupBackground.FindChild("NewServer_Display/RewardList/Banners");
        Transform currentBanner = null;
        Transform contentScrollPanel = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel");
        string currentEventIndex = _currentEventIndex.ToString();

        // The banner is looked up before the hide loops, and it is passed to CreateRewardList when
        // the list is built for the first time.
        currentBanner = banners.Find("Banner" + currentEventIndex);

        #region disabled

        // Hiding everything first means that only the current event's banner and list end up
        // active, whichever event was shown before.
        for (int i = 0; i < banners.childCount; ++i)
        {
            banners.GetChild(i).gameObject.SetActive(false);
        }

        for(int i = 0; i < contentScrollPanel.childCount; ++i)
        {
            contentScrollPanel.GetChild(i).gameObject.SetActive(false);
        }

        #endregion

        // Lists are cached by the name "Event" plus the index. Config data is read into rows only
        // on the first visit, and later visits are refreshed only through the info responses.
        if (contentScrollPanel.Find("Event" + currentEventIndex) == null)
        {
            // The cashback event uses its own prefab layout (NewServer_Event1). Every
            // ranking-style event shares NewServer_Event0.
            GameObject rewardList = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_newserver", _currentEventIndex == (int)EventName.SUPER_CASHBACK_EVENT ? "NewServer_Event1" : "NewServer_Event0"));
            Transform rewardListTransform = rewardList.transform;

            rewardListTransform.SetParent(contentScrollPanel);
            // This name is the key that the check above and every Receive method use to find the
            // list again.
            rewardListTransform.name = "Event" + currentEventIndex;
            rewardListTransform.localScale = Vector3.one;
            rewardListTransform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            CreateRewardList(currentBanner, rewardListTransform);
        }

        #region Enabled

        currentBanner.gameObject.SetActive(true);
        contentScrollPanel.Find("Event" + currentEventIndex).gameObject.SetActive(true);

        // For the cashback event the mask is turned off, ScrollRect.content is cleared and the
        // scrollbar is hidden, so its fixed layout does not scroll. Every other event scrolls its
        // own list RectTransform.
        contentScrollPanel.GetComponent<Mask>().enabled = (_currentEventIndex != (int)EventName.SUPER_CASHBACK_EVENT);
        contentScrollPanel.GetComponent<ScrollRect>().content = _currentEventIndex != (int)EventName.SUPER_CASHBACK_EVENT ? contentScrollPanel.Find("Event" + currentEventIndex).GetComponent<RectTransform>() : null;
        _popupBackground.Find("NewServer_Display/RewardList/Contents/Scrollbar").gameObject.SetActive(_currentEventIndex != (int)EventName.SUPER_CASHBACK_EVENT);

        #endregion

        // An info request is raised each time an event is shown, including the first time, right
        // after its rows were built with placeholder or config values.
        switch (_currentEventIndex)
        {
            case (int)EventName.LEVELUP_MASTER_EVENT:
                SendLevelUpMasterEventInfoEvent();
                break;

            case (int)EventName.BOSS_SLAYER_EVENT:
                SendBossSlayerEventInfoEvent();
                break;

            case (int)EventName.CHARGE_MASTER_EVENT:
                SendChargeMasterEventInfoEvent();
                break;

            case (int)EventName.CONSUME_MASTER_EVENT:
                SendConsumeMasterEventInfoEvent();
                break;

            case (int)EventName.SUPER_CASHBACK_EVENT:
                SendSuperCashbackEventInfoEvent();
                break;
        }
    }

    /// <summary>
    /// Shows the current event and marks its toggle on. Turning the toggle on fires
    /// OnToggleValueChanged, which returns early because _currentEventIndex already equals the
    /// toggle's number, so ChangeEvent does not run twice.
    /// </summary>
    private void ChangePage()
    {
        Transform contents = _popupBackground.FindChild("NewServer_Display/EventList/Contents");
        Toggle currentToggle = contents.FindChild("Toggle" + _currentEventIndex).GetComponent<Toggle>();

        ChangeEvent();
        currentToggle.isOn = true;
    }

    /// <summary>
    /// Recolours every tab label from its toggle state. The selected tab gets dark brown text with
    /// its Outline enabled, and the others get light tan text without an outline. It runs before
    /// ChangeDisplay on each accepted tab change.
    /// </summary>
    private void ChangeToggleLabel()
    {
        for (int i = 0; i < _displayCount; ++i)
        {
            Transform toggle = _toggles.Find("Toggle" + i);
            Outline labelOutline = toggle.Find("Label").GetComponent<Outline>();
            Text labelText = toggle.Find("Label").GetComponent<Text>();

            Toggle myToggle = toggle.GetComponent<Toggle>();

            if (myToggle.isOn)
            {
                labelText.color = new Color32(109, 60, 30, 255);
                labelOutline.enabled = true;
            }
            else
            {
                labelText.color = new Color32(219, 167, 113, 255);
                labelOutline.enabled = false;
            }
        }
    }

    /// <summary>
    /// Fills a newly built list and its banner for the current event. For the four ranking-style
    /// events, position i becomes row "Content" plus i and takes the config entry whose EntryId or
    /// Ranking is i + 1, so the ids are expected to run from 1 to Count. For example, a Count of 3
    /// builds Content0 to Content2 from ids 1, 2 and 3, and a gap in the ids hands the builder a
    /// null entry.
    /// </summary>
    private void CreateRewardList(Transform banner, Transform newEvent)
    {
        switch(_currentEventIndex)
        {
            case (int)EventName.LEVELUP_MASTER_EVENT:
                {
                    List<LevelUpMasterEventEntry> levelUpMasterEventEntryList = Config.instance.LevelUpMasterEvent.LevelUpMasterEventEntryList;

                    for (int i = 0; i < levelUpMasterEventEntryList.Count; ++i)
                        CreateContentLevelUpMaster(levelUpMasterEventEntryList.Find(match => match.EntryId == i + 1), newEvent, i);

                    // Banner texts come from the same event's period fields and a dictionary title
                    // key.
                    SetBannerText(banner,
                                  Config.instance.LevelUpMasterEvent.StartTime,
                                  Config.instance.LevelUpMasterEvent.EndTime,
                                  Config.instance.LevelUpMasterEvent.RewardStartTime,
                                  Config.instance.LevelUpMasterEvent.RewardEndTime,
                                  Config.instance.Dic["A34_TXT_001"]);
                }
                break;

            case (int)EventName.BOSS_SLAYER_EVENT:
                {
                    List<BossSlayerEventRanking> bossSlayerEventRankingList = Config.instance.BossSlayerEvent.BossSlayerEventRankingList;

                    for (int i = 0; i < bossSlayerEventRankingList.Count; ++i)
                        CreateContentBossSlayer(bossSlayerEventRankingList.Find(match => match.Ranking == i + 1), newEvent, i);

                    SetBannerText(banner,
                                  Config.instance.BossSlayerEvent.StartTime, 
                                  Config.instance.BossSlayerEvent.EndTime, 
                                  Config.instance.BossSlayerEvent.RewardStartTime, 
                                  Config.instance.BossSlayerEvent.RewardEndTime,
                                  Config.instance.Dic["A34_TXT_005"]);
                }
                break;

            case (int)EventName.CHARGE_MASTER_EVENT:
                {
                    List<ChargeMasterEventRanking> chargeMasterEventRankingList = Config.instance.ChargeMasterEvent.ChargeMasterEventRankingList;

                    for (int i = 0; i < chargeMasterEventRankingList.Count; ++i)
                        CreateContentChargeMaster(chargeMasterEventRankingList.Find(match => match.Ranking == i + 1), newEvent, i);

                    SetBannerText(banner,
                                  Config.instance.ChargeMasterEvent.StartTime, 
                                  Config.instance.ChargeMasterEvent.EndTime, 
                                  Config.instance.ChargeMasterEvent.RewardStartTime, 
                                  Config.instance.ChargeMasterEvent.RewardEndTime, 
                                  Config.instance.Dic["A34_TXT_009"]);
                }
                break;

            case (int)EventName.CONSUME_MASTER_EVENT:
                {
                    List<ConsumeMasterEventRanking> consumeMasterEventRankingList = Config.instance.ConsumeMasterEvent.ConsumeMasterEventRankingList;

                    for (int i = 0; i < consumeMasterEventRankingList.Count; ++i)
                        CreateContentConsumeMaster(consumeMasterEventRankingList.Find(match => match.Ranking == i + 1), newEvent, i);

                    SetBannerText(banner,
                                  Config.instance.ConsumeMasterEvent.StartTime, 
                                  Config.instance.ConsumeMasterEvent.EndTime,
                                  Config.instance.ConsumeMasterEvent.RewardStartTime,
                                  Config.instance.ConsumeMasterEvent.RewardEndTime,
                                  Config.instance.Dic["A34_TXT_013"]);
                }
                break;

            case (int)EventName.SUPER_CASHBACK_EVENT:
                {
                    // The cashback list is built from the event object as a whole, because its
                    // rows come from SuperCashbackEventRankingList rather than from per-entry
                    // rewards.
                    CreateContentSuperCashback(Config.instance.SuperCashbackEvent, newEvent);

                    SetBannerText(banner,
                                  Config.instance.ConsumeMasterEvent.StartTime, 
                                  Config.instance.ConsumeMasterEvent.EndTime,
                                  Config.instance.ConsumeMasterEvent.RewardStartTime,
                                  Config.instance.ConsumeMasterEvent.RewardEndTime,
                                  Config.instance.Dic["A34_TXT_017"]);
                }
                break;
        }
    }

    /// <summary>
    /// Builds one level-up reward row with up to four item icons and one of three button states.
    /// contentEntryID is the zero-based row index, and the claim request sends contentEntryID + 1
    /// as the EntryId.
    /// </summary>
    private void CreateContentLevelUpMaster(LevelUpMasterEventEntry currentContent, Transform newEvent, int contentEntryID)
    {
        List<LevelUpMasterEventEntryReward> levelUpMasterEventEntryRewardList = currentContent.LevelUpMasterEventEntryRewardList;
        // Every ranking-style row uses the NewServer_Item0 prefab. Rows are named "Content" plus
        // the row index so that UpdateButton and the info responses can find them again.
        GameObject content = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewServer_Item0"));
        Transform contentTransform = content.transform;
        contentTransform.SetParent(newEvent);
        contentTransform.name = "Content" + contentEntryID.ToString();
        contentTransform.localScale = Vector3.one;
        contentTransform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        // The prefab has exactly four slots, Item0 to Item3. Rewards beyond four are not shown and
        // unused slots are hidden. Counts use the "#" format, which prints an empty string for
        // zero, so a zero count shows no number.
        for (int i = 0; i < 4; ++i)
        {
            Transform item = contentTransform.Find("Items/Item" + i);

            if (i < levelUpMasterEventEntryRewardList.Count)
            {
                // Icons are loaded from the gui_items bundle under the name "item_" followed by
                // the reward's ItemId.
                item.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + levelUpMasterEventEntryRewardList[i].ItemId);
                item.Find("Icon/Text").GetComponent<Text>().text = levelUpMasterEventEntryRewardList[i].Count.ToString("#");
            }
            else
                item.gameObject.SetActive(false);
        }

        // All button children are hidden first, so exactly one state ends up visible: Get, Agree,
        // or Dim together with the Require text.
        for (int i = 0; i < contentTransform.Find("Button").childCount; ++i)
            contentTransform.Find("Button").GetChild(i).gameObject.SetActive(false);

        // An entry already claimed shows Get. Otherwise the claim is offered only while LimitCount
        // is positive and the character's TotalLevel is strictly above RequiredHeroLevel. With a
        // required level of 30, a level 30 character sees Dim and a level 31 character sees Agree.
        if (currentContent.IsRewarded)
            contentTransform.Find("Button/Get").gameObject.SetActive(true);
        else if (currentContent.LimitCount > 0 && currentContent.RequiredHeroLevel < Config.instance.SelectedPlayCharacter.TotalLevel)
        {
            Button.ButtonClickedEvent onClick = contentTransform.Find("Button/Agree").GetComponent<Button>().onClick;
            contentTransform.Find("Button/Agree").gameObject.SetActive(true);
            // Listeners are cleared before one is added, so a row whose button is set up again
            // never sends two requests per click.
            onClick.RemoveAllListeners();
            onClick.AddListener(() =>
                                {
                                    // A pending claim, meaning _selectedEntryID is not -1, makes
                                    // further clicks on any row do nothing.
                                    // ReceiveLevelUpMasterEventEntryRewardReceive releases the
                                    // lock.
                                    if (_selectedEntryID != -1)
                                        return;

                                    _selectedEntryID = contentEntryID;
                                    SendLevelUpMasterEventEntryRewardReceiveEvent(contentEntryID + 1);
                                });
        }
        else
        {
            contentTransform.Find("Button/Dim").gameObject.SetActive(true);
            contentTransform.Find("Button/Text/Require").gameObject.SetActive(true);
        }

        // The Text group and its Rank label are shown in every state. Require stays visible only
        // in the Dim case.
        contentTransform.Find("Button/Text").gameObject.SetActive(true);
        contentTransform.Find("Button/Text/Rank").gameObject.SetActive(true);

        // Agree and Dim share one label and Get has its own. All three labels are written even
        // though two of the buttons stay hidden, so a later UpdateButton can switch states without
        // rewriting them.
        contentTransform.Find("Button/Agree/Text").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_002"];
        contentTransform.Find("Button/Dim/Text").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_002"];
        contentTransform.Find("Button/Get/Text").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_012"];

        // "#,##0" groups thousands by the current culture and prints 0 for zero, so 1500 shows as
        // "1,500" under an English culture. ReceiveLevelUpMasterEventInfo later overwrites this
        // with the remaining count.
        contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_002"], currentContent.LimitCount.ToString("#,##0"));

        contentTransform.Find("Button/Text/Require/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_003"], currentContent.RequiredHeroLevel);
    }

    /// <summary>
    /// Uses the same row layout as CreateContentLevelUpMaster. Whether a claim is offered depends
    /// on the player's boss-slayer ranking, kill count and the reward window.
    /// </summary>
    private void CreateContentBossSlayer(BossSlayerEventRanking currentContent, Transform newEvent, int contentEntryID)
    {
        List<BossSlayerEventRankingReward> bossSlayerEventRankingRewardList = currentContent.BossSlayerEventRankingRewardList;
        GameObject content = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewServer_Item0"));
        Transform contentTransform = content.transform;
        contentTransform.SetParent(newEvent);
        contentTransform.name = "Content" + contentEntryID.ToString();
        contentTransform.localScale = Vector3.one;
        contentTransform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        for (int i = 0; i < 4; ++i)
        {
            Transform item = contentTransform.Find("Items/Item" + i);

            if (i < bossSlayerEventRankingRewardList.Count)
            {
                item.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + bossSlayerEventRankingRewardList[i].ItemId);
                item.Find("Icon/Text").GetComponent<Text>().text = bossSlayerEventRankingRewardList[i].Count.ToString("#");
            }
            else
                item.gameObject.SetActive(false);
        }

        for (int i = 0; i < contentTransform.Find("Button").childCount; ++i)
            contentTransform.Find("Button").GetChild(i).gameObject.SetActive(false);

        if (currentContent.IsRewarded)
            contentTransform.Find("Button/Get").gameObject.SetActive(true);
        else
        {
            // Agree needs four things: the player's ranking equals this row's Ranking,
            // BossMonsterKillCount is strictly above MinKillCount, and server time lies between
            // RewardStartTime and RewardEndTime, both inclusive. A MinKillCount of 10 with exactly
            // 10 kills still shows Dim.
            if (Config.instance.BossSlayerEvent.MyRanking == currentContent.Ranking && Config.instance.SelectedPlayCharacter.BossMonsterKillCount > currentContent.MinKillCount &&
               Config.instance.BossSlayerEvent.RewardStartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 &&
               Config.instance.BossSlayerEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
            {
                Button.ButtonClickedEvent onClick = contentTransform.Find("Button/Agree").GetComponent<Button>().onClick;
                contentTransform.Find("Button/Agree").gameObject.SetActive(true);
                onClick.RemoveAllListeners();
                onClick.AddListener(() =>
                                    {
                                        // This is the same lock as the level-up rows. Only one
                                        // claim across all events can be in flight, and
                                        // ReceiveBossSlayerEventRewardReceive releases it.
                                        if (_selectedEntryID != -1)
                                            return;

                _selectedEntryID = contentEntryID;
                SendBossSlayerEventRewardReceiveEvent(contentEntryID + 1);
                                    });
            }
            else
            {
                contentTransform.Find("Button/Dim").gameObject.SetActive(true);
                contentTransform.Find("Button/Text/Require").gameObject.SetActive(true);
            }
        }

        contentTransform.Find("Button/Text").gameObject.SetActive(true);
        contentTransform.Find("Button/Text/Rank").gameObject.SetActive(true);

        contentTransform.Find("Button/Agree/Text").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_002"];
        contentTransform.Find("Button/Dim/Text").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_002"];
        contentTransform.Find("Button/Get/Text").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_012"];

        // Row texts show this row's Ranking with grouping and the kill threshold.
        // ReceiveBossSlayerEventInfo later replaces the Rank text with the rank followed by a
        // player name.
        contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_006"], currentContent.Ranking.ToString("#,##0"));
        contentTransform.Find("Button/Text/Require/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_007"], currentContent.MinKillCount);
    }

    /// <summary>
    /// Uses the same row layout as the boss-slayer rows, with the threshold taken from purchased
    /// diamonds.
    /// </summary>
    private void CreateContentChargeMaster(ChargeMasterEventRanking currentContent, Transform newEvent, int contentEntryID)
    {
        List<ChargeMasterEventRankingReward> chargeMasterEventRankingRewardList = currentContent.ChargeMasterEventRankingRewardList;
        GameObject content = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewServer_Item0"));
        Transform contentTransform = content.transform;
        contentTransform.SetParent(newEvent);
        contentTransform.name = "Content" + contentEntryID.ToString();
        contentTransform.localScale = Vector3.one;
        contentTransform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        for (int i = 0; i < 4; ++i)
        {
            Transform item = contentTransform.Find("Items/Item" + i);

            if (i < chargeMasterEventRankingRewardList.Count)
            {
                item.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + chargeMasterEventRankingRewardList[i].ItemId);
                item.Find("Icon/Text").GetComponent<Text>().text = chargeMasterEventRankingRewardList[i].Count.ToString("#");
            }
            else
                item.gameObject.SetActive(false);
        }

        for (int i = 0; i < contentTransform.Find("Button").childCount; ++i)
            contentTransform.Find("Button").GetChild(i).gameObject.SetActive(false);

        if (currentContent.IsRewarded)
            contentTransform.Find("Button/Get").gameObject.SetActive(true);
        else
        {
            // Agree needs the player's charge ranking to equal this row's Ranking,
            // TotalPurchasedDia to be strictly above MinChargeUnOwnDia, and the server time to lie
            // inside the inclusive reward window.
            if (Config.instance.ChargeMasterEvent.MyRanking == currentContent.Ranking && Config.instance.SelectedPlayCharacter.TotalPurchasedDia > currentContent.MinChargeUnOwnDia &&
               Config.instance.ChargeMasterEvent.RewardStartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 &&
               Config.instance.ChargeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
            {
                Button.ButtonClickedEvent onClick = contentTransform.Find("Button/Agree").GetComponent<Button>().onClick;
                contentTransform.Find("Button/Agree").gameObject.SetActive(true);
                onClick.RemoveAllListeners();
                onClick.AddListener(() =>
                                    {
                                        // A click is ignored while any claim is pending.
                                        // ReceiveChargeMasterEventRewardReceive releases the lock.
                                        if (_selectedEntryID != -1)
                                            return;

                _selectedEntryID = contentEntryID;
                SendChargeMasterEventRewardReceiveEvent(contentEntryID + 1);
                                    });
            }
            else
            {
                contentTransform.Find("Button/Dim").gameObject.SetActive(true);
                contentTransform.Find("Button/Text/Require").gameObject.SetActive(true);
            }
        }

        contentTransform.Find("Button/Text").gameObject.SetActive(true);
        contentTransform.Find("Button/Text/Rank").gameObject.SetActive(true);

        contentTransform.Find("Button/Agree/Text").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_002"];
        contentTransform.Find("Button/Dim/Text").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_002"];
        contentTransform.Find("Button/Get/Text").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_012"];

        contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_010"], currentContent.Ranking.ToString("#,##0"));
        contentTransform.Find("Button/Text/Require/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_011"], currentContent.MinChargeUnOwnDia);
    }

    /// <summary>
    /// Uses the same row layout again, with the threshold taken from consumed diamonds.
    /// </summary>
    private void CreateContentConsumeMaster(ConsumeMasterEventRanking currentContent, Transform newEvent, int contentEntryID)
    {
        List<ConsumeMasterEventRankingReward> consumeMasterEventRankingRewardList = currentContent.ConsumeMasterEventRankingRewardList;
        GameObject content = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewServer_Item0"));
        Transform contentTransform = content.transform;
        contentTransform.SetParent(newEvent);
        contentTransform.name = "Content" + contentEntryID.ToString();
        contentTransform.localScale = Vector3.one;
        contentTransform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

        for (int i = 0; i < 4; ++i)
        {
            Transform item = contentTransform.Find("Items/Item" + i);

            if (i < consumeMasterEventRankingRewardList.Count)
            {
                item.Find("Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + consumeMasterEventRankingRewardList[i].ItemId);
                item.Find("Icon/Text").GetComponent<Text>().text = consumeMasterEventRankingRewardList[i].Count.ToString("#");
            }
            else
                item.gameObject.SetActive(false);
        }

        for (int i = 0; i < contentTransform.Find("Button").childCount; ++i)
            contentTransform.Find("Button").GetChild(i).gameObject.SetActive(false);

        if (currentContent.IsRewarded)
            contentTransform.Find("Button/Get").gameObject.SetActive(true);
        else
        {
            // Agree needs the player's consume ranking to equal this row's Ranking,
            // TotalConsumedDia to be strictly above MinComsumeUnOwnDia, and the server time to lie
            // inside the inclusive reward window.
            if (Config.instance.ConsumeMasterEvent.MyRanking == currentContent.Ranking && Config.instance.SelectedPlayCharacter.TotalConsumedDia > currentContent.MinComsumeUnOwnDia &&
               Config.instance.ConsumeMasterEvent.RewardStartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 &&
               Config.instance.ConsumeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
            {
                Button.ButtonClickedEvent onClick = contentTransform.Find("Button/Agree").GetComponent<Button>().onClick;
                contentTransform.Find("Button/Agree").gameObject.SetActive(true);
                onClick.RemoveAllListeners();
                onClick.AddListener(() =>
                                    {
                                        // A click is ignored while any claim is pending.
                                        // ReceiveConsumeMasterEventRewardReceive releases the
                                        // lock.
                                        if (_selectedEntryID != -1)
                                            return;

                _selectedEntryID = contentEntryID;
                SendConsumeMasterEventRewardReceiveEvent(contentEntryID + 1);
                                    });
            }
            else
            {
                contentTransform.Find("Button/Dim").gameObject.SetActive(true);
                contentTransform.Find("Button/Text/Require").gameObject.SetActive(true);
            }
        }

        contentTransform.Find("Button/Text").gameObject.SetActive(true);
        contentTransform.Find("Button/Text/Rank").gameObject.SetActive(true);

        contentTransform.Find("Button/Agree/Text").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_002"];
        contentTransform.Find("Button/Dim/Text").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_002"];
        contentTransform.Find("Button/Get/Text").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_012"];

        contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_014"], currentContent.Ranking.ToString("#,##0"));
        contentTransform.Find("Button/Text/Require/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_015"], currentContent.MinComsumeUnOwnDia);
    }

    /// <summary>
    /// Builds one blank row per ranking under Background/Rank. ReceiveSuperCashbackEventInfo fills
    /// them later, finding each row as "Content" plus (ranking - 1). That matches the loop index
    /// here only when the list is ordered by ranking starting at 1.
    /// </summary>
    private void CreateContentSuperCashback(SuperCashbackEvent currentContent, Transform newEvent)
    {
        List<SuperCashbackEventRanking> superCashbackEventRankingList = currentContent.SuperCashbackEventRankingList;

        for (int i = 0; i < superCashbackEventRankingList.Count; ++i)
        {
            GameObject content = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewServer_Item1"));
            Transform contentTransform = content.transform;
            contentTransform.SetParent(newEvent.Find("Background/Rank"));
            contentTransform.name = "Content" + i.ToString();
            contentTransform.localScale = Vector3.one;
            contentTransform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            // Rank, rate and name start empty so that rows with no reported player stay blank.
            contentTransform.Find("Background/Rank").GetComponent<Text>().text = string.Empty;
            contentTransform.Find("Background/Rate").GetComponent<Text>().text = string.Empty;
            contentTransform.Find("Background/Name").GetComponent<Text>().text = string.Empty;
        }

        // The claim button starts disabled and the bonus shows 0 until a final ranking reply
        // reaches ReceiveSuperCashbackEventInfo. The Tab labels are the column headers for the
        // rows.
        newEvent.Find("Background/Bottom/Button").GetComponent<Button>().interactable = false;
        newEvent.Find("Background/Bottom/Diamond/Count/Text").GetComponent<Text>().text = 0.ToString();
        newEvent.Find("Background/Bottom/Diamond/Text").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_022"];
        newEvent.Find("Background/Tab/Rank").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_018"];
        newEvent.Find("Background/Tab/Rate").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_019"];
        newEvent.Find("Background/Tab/Name").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_020"];
    }

    /// <summary>
    /// Binds the toggle found at path under _popupBackground to OnToggleValueChanged. Existing
    /// listeners are cleared first so a repeated call leaves one handler, and the lambda captures
    /// the toggle and its kind so the handler knows which toggle changed.
    /// </summary>
    private void CreateToggleListener(ToggleKinds kinds, string path)
    {
        Toggle toggle = _popupBackground.FindChild(path).GetComponent<Toggle>();
        toggle.onValueChanged.RemoveAllListeners();
        toggle.onValueChanged.AddListener((isOn) => OnToggleValueChanged(toggle, kinds, isOn));
    }

    /// <summary>
    /// Creates one tab toggle per display under Toggles, named "Toggle" plus i so
    /// OnToggleValueChanged can parse i from the name, and joins each tab to the ToggleGroup on its
    /// parent. The tab's visibility depends on whether any event is running.
    /// </summary>
    private void InitDisplay()
    {
        GameObject prefabTranstion = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "Toggle0");
        Transform toggleGroup = _popupBackground.Find("Toggles");

        for (int i = 0; i < _displayCount; ++i)
        {
            Transform ToggleTransition = GameObject.Instantiate(prefabTranstion).transform;
            ToggleTransition.parent = _popupBackground.Find("Toggles");
            ToggleTransition.name = "Toggle" + i;
            // GetComponentInParent also checks the toggle's own object, and finds the group here
            // only because the parent was assigned first.
            ToggleTransition.GetComponent<Toggle>().group = ToggleTransition.GetComponentInParent<ToggleGroup>();
        }

        for (int i = 0; i < _displayCount; ++i)
        {
            switch (i)
            {
                case 0:
                    {
                        // Tab labels are written in a second loop, after all tabs exist, through
                        // the same name path.
                        _popupBackground.Find("Toggles/Toggle" + i + "/Label").GetComponent<Text>().text = Config.instance.Dic["A34_BTN_001"];

                        // The nested tests hide the tab only when no event is running. Each inner
                        // test is reached only when the previous event has not started yet or its
                        // RewardEndTime has passed, and the innermost test checks that no cashback
                        // entry falls on today's server date. A single running event keeps the tab
                        // visible.
                        if (Config.instance.LevelUpMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) > 0 || Config.instance.LevelUpMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) < 0)
                        {
                            if (Config.instance.BossSlayerEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) > 0 || Config.instance.BossSlayerEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) < 0)
                            {
                                if (Config.instance.ChargeMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) > 0 || Config.instance.ChargeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) < 0)
                                {
                                    if (Config.instance.ConsumeMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) > 0 || Config.instance.ConsumeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) < 0)
                                    {
                                        if (Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(match => match.EventDate.Date == Config.instance.GameConfig.GetCurrentServerTime().Date) == null)
                                            _popupBackground.Find("Toggles/Toggle" + i).gameObject.SetActive(false);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            // The listener is bound even when the tab is hidden, so SetToggle can still switch it
            // on.
            CreateToggleListener(ToggleKinds.Display, "Toggles/Toggle" + i);
        }
    }

    /// <summary>
    /// Builds the paging circles and event toggles inside the display. It relies on
    /// _totalEventCount and _totalPageCount from InitVariables and on the display instance being
    /// named NewServer_Display. It runs once per display, from ChangeDisplay.
    /// </summary>
    private void InitEvent()
    {
        // pageCount rounds the number of running events up to whole pages of _eventPerPage. Three
        // running events give 4 * ceil(0.75) = 4, five give 8, and none give 0.
        int pageCount = _eventPerPage * Mathf.CeilToInt(Convert.ToSingle(_totalEventCount) / _eventPerPage);

        // One circle per page, named Circle0 upward. Five running events give two circles, and all
        // of them join the ToggleGroup on Circles so that only one is on at a time.
        for (int i = 0; i < _totalPageCount; ++i)
        {
            Transform circle = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewServer_Circle")).transform;
            circle.SetParent(_popupBackground.Find("NewServer_Display/EventList/Circles"));
            circle.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            circle.GetComponent<Toggle>().group = circle.parent.GetComponent<ToggleGroup>();
            circle.name = "Circle" + i;
            circle.localScale = Vector3.one;
        }

        // With S as (int)EventName.SUPER_CASHBACK_EVENT, the loop runs pageCount + S + 1 -
        // _totalEventCount times. Indices 0 to S get a real toggle, and the remaining pageCount -
        // _totalEventCount passes add empty placeholders. The hide tests below are the inverse of
        // SetTotalEventCount's, so with 3 running events and a pageCount of 4, one placeholder
        // joins the three visible toggles to fill a page of four.
        for (int i = 0; i < pageCount + (int)EventName.SUPER_CASHBACK_EVENT + 1 - _totalEventCount; ++i)
        {
            if (i <= (int)EventName.SUPER_CASHBACK_EVENT)
            {
                Transform toggle = GameObject.Instantiate(Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewServer_Toggle")).transform;
                toggle.SetParent(_popupBackground.Find("NewServer_Display/EventList/Contents"));
                // The toggle is named before CreateToggleListener and SetToggleMark run, because
                // both find it by this path.
                toggle.name = "Toggle" + i;
                toggle.localScale = Vector3.one;
                toggle.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                toggle.GetComponent<Toggle>().group = toggle.parent.GetComponent<ToggleGroup>();

                CreateToggleListener(ToggleKinds.Event, "NewServer_Display/EventList/Contents/Toggle" + i);
                SetToggleMark(i);

                switch (i)
                {
                    case (int)EventName.LEVELUP_MASTER_EVENT:
                        {
                            toggle.Find("Title").GetComponent<Text>().text = Config.instance.LevelUpMasterEvent.Name;
                            toggle.Find("Content").GetComponent<Text>().text = Config.instance.LevelUpMasterEvent.Description;

                            // Hidden while the event has not started or after its RewardEndTime.
                            // This mirrors the counting rule, so hidden toggles are exactly the
                            // events left out of _totalEventCount.
                            if (Config.instance.LevelUpMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) > 0 || Config.instance.LevelUpMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) < 0)
                                toggle.gameObject.SetActive(false);
                        }
                        break;

                    case (int)EventName.BOSS_SLAYER_EVENT:
                        {
                            toggle.Find("Title").GetComponent<Text>().text = Config.instance.BossSlayerEvent.Name;
                            toggle.Find("Content").GetComponent<Text>().text = Config.instance.BossSlayerEvent.Description;

                            if (Config.instance.BossSlayerEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) > 0 || Config.instance.BossSlayerEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) < 0)
                                toggle.gameObject.SetActive(false);
                        }
                        break;

                    case (int)EventName.CHARGE_MASTER_EVENT:
                        {
                            toggle.Find("Title").GetComponent<Text>().text = Config.instance.ChargeMasterEvent.Name;
                            toggle.Find("Content").GetComponent<Text>().text = Config.instance.ChargeMasterEvent.Description;

                            if (Config.instance.ChargeMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) > 0 || Config.instance.ChargeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) < 0)
                                toggle.gameObject.SetActive(false);
                        }
                        break;

                    case (int)EventName.CONSUME_MASTER_EVENT:
                        {
                            toggle.Find("Title").GetComponent<Text>().text = Config.instance.ConsumeMasterEvent.Name;
                            toggle.Find("Content").GetComponent<Text>().text = Config.instance.ConsumeMasterEvent.Description;

                            if (Config.instance.ConsumeMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) > 0 || Config.instance.ConsumeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) < 0)
                                toggle.gameObject.SetActive(false);
                        }
                        break;

                    case (int)EventName.SUPER_CASHBACK_EVENT:
                        {
                            toggle.Find("Title").GetComponent<Text>().text = Config.instance.SuperCashbackEvent.Name;
                            toggle.Find("Content").GetComponent<Text>().text = Config.instance.SuperCashbackEvent.Description;

                            // The cashback toggle stays visible only on a server date that matches
                            // one of its entries' EventDate. The time of day is ignored.
                            if (Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(match => match.EventDate.Date == Config.instance.GameConfig.GetCurrentServerTime().Date) == null)
                                toggle.gameObject.SetActive(false);
                        }
                        break;
                }
            }
            else
            {
                // An empty GameObject that only pads the last page of Contents. It has no listener
                // or name pattern, so OnToggleValueChanged never sees it.
                GameObject dummyObject = new GameObject();
                dummyObject.transform.SetParent(_popupBackground.Find("NewServer_Display/EventList/Contents"));
            }
        }

        // The subscription is added once, because InitEvent runs only on a display's first show.
        _popupBackground.Find("NewServer_Display/EventList").GetComponent<ScrollSnap>().onPageChange += OnPageChanged;
    }

    /// <summary>
    /// Sets the starting state read by InitDisplay, InitEvent and OnToggleValueChanged.
    /// </summary>
    private void InitVariables()
    {
        // Must run before _totalPageCount is computed at the end of this method.
        SetTotalEventCount();

        _currentDisplayIndex = -1;
        _isInit = new bool[_displayCount];
        _popupBackground = transform.Find("PopupBackground");
        _selectedEntryID = -1;
        _toggles = _popupBackground.Find("Toggles");
        // Float division followed by ceiling gives whole pages: 5 events give 2 pages, 4 give 1,
        // and 0 give 0 circles.
        _totalPageCount = Mathf.CeilToInt((float)_totalEventCount / _eventPerPage);
    }

    /// <summary>
    /// Allocates both per-display arrays, which stay null until this runs, and caches each
    /// display's prefab by index.
    /// </summary>
    private void LoadResources()
    {
        _displayAssets = new GameObject[_displayCount];
        _displayObjects = new Transform[_displayCount];

        for (int i = 0; i < _displayCount; ++i)
        {
            switch (i)
            {
                case 0:
                    _displayAssets[i] = Config.instance.LoadBundleAsset<GameObject>("gui_newserver", "NewServer_Display");
                    break;
            }
        }
    }

    /// <summary>
    /// Integer division by 4 picks the circle, so pages 0 to 3 turn Circle0 on and pages 4 to 7
    /// turn Circle1 on. The list container is then resized to the current width of Contents.
    /// </summary>
    private void OnPageChanged(int page)
    {
        _popupBackground.Find("NewServer_Display/EventList/Circles").GetChild(page / 4).GetComponent<Toggle>().isOn = true;
        _popupBackground.Find("NewServer_Display/EventList").GetComponent<ScrollSnap>().SetListContainerSize(_popupBackground.Find("NewServer_Display/EventList/Contents").GetComponent<RectTransform>().sizeDelta.x);
    }

    /// <summary>
    /// Handles both display tabs and event toggles. While a claim is pending, any change is undone
    /// by turning the last accepted toggle back on. Otherwise the number after the six-character
    /// prefix "Toggle" selects the target, so "Toggle3" yields 3.
    /// </summary>
    private void OnToggleValueChanged(Toggle toggle, ToggleKinds kinds, bool isOn)
    {
        if (_selectedEntryID != -1)
        {
            _beforeSelectedToggle.isOn = true;
            return;
        }

        int toggleNumber;

        // A name without a number after the prefix fails to parse and only logs an error. No state
        // is changed in that case.
        if (int.TryParse(toggle.name.Substring(6), out toggleNumber))
        {
            switch (kinds)
            {
                case ToggleKinds.Display:
                    {
                        // isOn is never read. In a ToggleGroup, the toggle being switched off also
                        // reports here, but its number equals the current index, so it returns
                        // early and only the newly selected toggle acts.
                        if (_currentDisplayIndex == toggleNumber)
                            return;

                        // The index is set before ChangeToggleLabel and ChangeDisplay run, because
                        // both read it.
                        _currentDisplayIndex = toggleNumber;
                        ChangeToggleLabel();
                        ChangeDisplay();
                    }
                    break;

                case ToggleKinds.Event:
                    {
                        if (_currentEventIndex == toggleNumber)
                            return;

                        // Only the index changes here. ChangeEvent builds or shows the list and
                        // raises the info request.
                        _currentEventIndex = toggleNumber;
                        ChangeEvent();
                    }
                    break;
            }

            // Only accepted changes are recorded. Early returns and parse failures leave the
            // previous toggle in place.
            _beforeSelectedToggle = toggle;
        }
        else
            Debug.LogError("PopupNewServerControl : OnToggleValueChanged");
    }

    /// <summary>
    /// Writes the banner title and two periods. Each start time ends with " ~" so that the start
    /// and end labels read as a range, and "HH" gives 24-hour times. Only the two Title labels come
    /// from the dictionary.
    /// </summary>
    private void SetBannerText(Transform banner, DateTime startTime, DateTime endTime, DateTime rewardStartTime, DateTime rewardEndTime, string title)
    {
        banner.Find("Text").GetComponent<Text>().text = title;

        banner.Find("EventPeriod/Title").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_026"];
        banner.Find("EventPeriod/Period/StartPeriod").GetComponent<Text>().text = startTime.ToString("yyyy-MM-dd HH:mm:ss ~");
        banner.Find("EventPeriod/Period/EndPeriod").GetComponent<Text>().text = endTime.ToString("yyyy-MM-dd HH:mm:ss");

        banner.Find("RewardPeriod/Title").GetComponent<Text>().text = Config.instance.Dic["A34_TXT_027"];
        banner.Find("RewardPeriod/Period/StartPeriod").GetComponent<Text>().text = rewardStartTime.ToString("yyyy-MM-dd HH:mm:ss ~");
        banner.Find("RewardPeriod/Period/EndPeriod").GetComponent<Text>().text = rewardEndTime.ToString("yyyy-MM-dd HH:mm:ss");
    }

    private void SetTotalEventCount()
    {
        // The count starts at zero, and is then raised once for each
        // event active at the current server time.
        _totalEventCount = 0;

        // An event counts from StartTime through RewardEndTime, both ends inclusive. EndTime is
        // not consulted for the count.
        if (Config.instance.LevelUpMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 && 
            Config.instance.LevelUpMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
            _totalEventCount++;
        if (Config.instance.BossSlayerEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 && 
            Config.instance.BossSlayerEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
            _totalEventCount++;
        if (Config.instance.ChargeMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 && 
            Config.instance.ChargeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
            _totalEventCount++;
        if (Config.instance.ConsumeMasterEvent.StartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 && 
            Config.instance.ConsumeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
            _totalEventCount++;
        // The cashback event counts only when one of its entries has an EventDate on the same
        // calendar date as the server time.
        if (Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(match => match.EventDate.Date == Config.instance.GameConfig.GetCurrentServerTime().Date) != null)
            _totalEventCount++;
    }

    /// <summary>
    /// Redraws the button area of one existing row after a server reply, for whichever event is
    /// current. entryID is the zero-based row index. The row shows Get when isRewarded is true,
    /// Agree when entryID equals myRanking, and Dim otherwise. Only the Rank and Require texts are
    /// rewritten, and the button labels stay as set at creation.
    /// </summary>
    private void UpdateButton(bool isRewarded, int entryID, int myRanking)
    {
        Transform contentTransform = null;
        string currentEvent = _currentEventIndex.ToString();

        switch(_currentEventIndex)
        {
            case (int)EventName.LEVELUP_MASTER_EVENT:
                {
                    // The config entry is found by id entryID + 1 and the row by "Content" plus
                    // entryID, matching the numbering used when the rows were built.
                    LevelUpMasterEventEntry currentContent = Config.instance.LevelUpMasterEvent.LevelUpMasterEventEntryList.Find(match => match.EntryId == entryID + 1);
                    contentTransform = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel/Event" + currentEvent + "/Content" + entryID);

                    for (int i = 0; i < contentTransform.Find("Button").childCount; ++i)
                        contentTransform.Find("Button").GetChild(i).gameObject.SetActive(false);

                    if (isRewarded)
                        contentTransform.Find("Button/Get").gameObject.SetActive(true);
                    else if (entryID == myRanking)
                    {
                        Button.ButtonClickedEvent onClick = contentTransform.Find("Button/Agree").GetComponent<Button>().onClick;
                        contentTransform.Find("Button/Agree").gameObject.SetActive(true);
                        onClick.RemoveAllListeners();
                        // The lock check matches the one in the creation listeners. A redrawn
                        // Agree takes the lock again before sending entryID + 1.
                        onClick.AddListener(() =>
                                            {
                                                if (_selectedEntryID != -1)
                                                    return;

                                                _selectedEntryID = entryID;
                                                SendLevelUpMasterEventEntryRewardReceiveEvent(entryID + 1);
                                            });
                    }
                    else
                    {
                        contentTransform.Find("Button/Dim").gameObject.SetActive(true);
                        contentTransform.Find("Button/Text/Require").gameObject.SetActive(true);
                    }

                    contentTransform.Find("Button/Text").gameObject.SetActive(true);
                    contentTransform.Find("Button/Text/Rank").gameObject.SetActive(true);

                    contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_002"], currentContent.LimitCount.ToString("#,##0"));
                    contentTransform.Find("Button/Text/Require/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_003"], currentContent.RequiredHeroLevel);
                }
                break;

            case (int)EventName.BOSS_SLAYER_EVENT:
                {
                    // Rows are matched by Ranking rather than EntryId, with the same +1 offset.
                    BossSlayerEventRanking currentContent = Config.instance.BossSlayerEvent.BossSlayerEventRankingList.Find(match => match.Ranking == entryID + 1);
                    contentTransform = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel/Event" + currentEvent + "/Content" + entryID);

                    for (int i = 0; i < contentTransform.Find("Button").childCount; ++i)
                        contentTransform.Find("Button").GetChild(i).gameObject.SetActive(false);

                    if (isRewarded)
                        contentTransform.Find("Button/Get").gameObject.SetActive(true);
                    else if (entryID == myRanking)
                    {
                        Button.ButtonClickedEvent onClick = contentTransform.Find("Button/Agree").GetComponent<Button>().onClick;
                        contentTransform.Find("Button/Agree").gameObject.SetActive(true);
                        onClick.RemoveAllListeners();
                        onClick.AddListener(() =>
                                            {
                                                if (_selectedEntryID != -1)
                                                    return;

                                                _selectedEntryID = entryID;
                                                SendBossSlayerEventRewardReceiveEvent(entryID + 1);
                                            });
                    }
                    else
                    {
                        contentTransform.Find("Button/Dim").gameObject.SetActive(true);
                        contentTransform.Find("Button/Text/Require").gameObject.SetActive(true);
                    }

                    contentTransform.Find("Button/Text").gameObject.SetActive(true);
                    contentTransform.Find("Button/Text/Rank").gameObject.SetActive(true);

                    // The Rank text goes back to the plain formatted ranking. An info reply with
                    // isFinal set adds the player name again.
                    contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_006"], currentContent.Ranking.ToString("#,##0"));
                    contentTransform.Find("Button/Text/Require/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_007"], currentContent.MinKillCount);
                }
                break;

            case (int)EventName.CHARGE_MASTER_EVENT:
                {
                    // Same redraw as the boss-slayer case, using the charge ranking list and its
                    // thresholds.
                    ChargeMasterEventRanking currentContent = Config.instance.ChargeMasterEvent.ChargeMasterEventRankingList.Find(match => match.Ranking == entryID + 1);
                    contentTransform = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel/Event" + currentEvent + "/Content" + entryID);

                    for (int i = 0; i < contentTransform.Find("Button").childCount; ++i)
                        contentTransform.Find("Button").GetChild(i).gameObject.SetActive(false);

                    if (isRewarded)
                        contentTransform.Find("Button/Get").gameObject.SetActive(true);
                    else if (entryID == myRanking)
                    {
                        Button.ButtonClickedEvent onClick = contentTransform.Find("Button/Agree").GetComponent<Button>().onClick;
                        contentTransform.Find("Button/Agree").gameObject.SetActive(true);
                        onClick.RemoveAllListeners();
                        onClick.AddListener(() =>
                                            {
                                                if (_selectedEntryID != -1)
                                                    return;

                                                _selectedEntryID = entryID;
                                                SendChargeMasterEventRewardReceiveEvent(entryID + 1);
                                            });
                    }
                    else
                    {
                        contentTransform.Find("Button/Dim").gameObject.SetActive(true);
                        contentTransform.Find("Button/Text/Require").gameObject.SetActive(true);
                    }

                    contentTransform.Find("Button/Text").gameObject.SetActive(true);
                    contentTransform.Find("Button/Text/Rank").gameObject.SetActive(true);

                    contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_010"], currentContent.Ranking.ToString("#,##0"));
                    contentTransform.Find("Button/Text/Require/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_011"], currentContent.MinChargeUnOwnDia);
                }
                break;

            case (int)EventName.CONSUME_MASTER_EVENT:
                {
                    // Same redraw as the boss-slayer case, using the consume ranking list and its
                    // thresholds.
                    ConsumeMasterEventRanking currentContent = Config.instance.ConsumeMasterEvent.ConsumeMasterEventRankingList.Find(match => match.Ranking == entryID + 1);
                    contentTransform = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel/Event" + currentEvent + "/Content" + entryID);

                    for (int i = 0; i < contentTransform.Find("Button").childCount; ++i)
                        contentTransform.Find("Button").GetChild(i).gameObject.SetActive(false);

                    if (isRewarded)
                        contentTransform.Find("Button/Get").gameObject.SetActive(true);
                    else if (entryID == myRanking)
                    {
                        Button.ButtonClickedEvent onClick = contentTransform.Find("Button/Agree").GetComponent<Button>().onClick;
                        contentTransform.Find("Button/Agree").gameObject.SetActive(true);
                        onClick.RemoveAllListeners();
                        onClick.AddListener(() =>
                                            {
                                                if (_selectedEntryID != -1)
                                                    return;

                                                _selectedEntryID = entryID;
                                                SendConsumeMasterEventRewardReceiveEvent(entryID + 1);
                                            });
                    }
                    else
                    {
                        contentTransform.Find("Button/Dim").gameObject.SetActive(true);
                        contentTransform.Find("Button/Text/Require").gameObject.SetActive(true);
                    }

                    contentTransform.Find("Button/Text").gameObject.SetActive(true);
                    contentTransform.Find("Button/Text/Rank").gameObject.SetActive(true);

                    contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_014"], currentContent.Ranking.ToString("#,##0"));
                    contentTransform.Find("Button/Text/Require/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_015"], currentContent.MinComsumeUnOwnDia);
                }
                break;

            case (int)EventName.SUPER_CASHBACK_EVENT:
                {
                    // Picks the cashback entry whose EventDate, moved back one day, has the same
                    // DayOfYear as the server time, which is the entry dated the day after today.
                    // The year is not compared, and the entryID and myRanking arguments are not
                    // used in this case.
                    SuperCashbackEventEntry currentContent = Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(match => match.EventDate.AddDays(-1).DayOfYear == Config.instance.GameConfig.GetCurrentServerTime().DayOfYear);

                    // The bottom button is disabled and rebound to send this entry's EntryId. It
                    // stays disabled until ReceiveSuperCashbackEventInfo gets a final ranking and
                    // enables it.
                    _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel/Event" + currentEvent + "/Background/Bottom/Button").GetComponent<Button>().interactable = false;
                    _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel/Event" + currentEvent + "/Background/Bottom/Button").GetComponent<Button>().onClick.RemoveAllListeners();
                    _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel/Event" + currentEvent + "/Background/Bottom/Button").GetComponent<Button>().onClick.AddListener(() => 
                    {
                        SendSuperCashbackEventRewardReceiveEvent(currentContent.EntryId);
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Updates each row's remaining claim count. A log's row is "Content" plus (entryId - 1), and
    /// its text shows LimitCount minus rewardLogCount, so a limit of 100 with 37 logged shows 63.
    /// Rows are looked up in the list of _currentEventIndex, and any not found are skipped.
    /// </summary>
    public void ReceiveLevelUpMasterEventInfo(LevelUpMasterEventInfoResponseBody body)
    {
        Transform content = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel");
        string currentEvent = _currentEventIndex.ToString();
        int leftCount = 0;

        for (int i = 0; i < body.rewardLogCounts.Length; ++i)
        {
            Transform contentTransform = content.Find("Event" + currentEvent + "/Content" + (body.rewardLogCounts[i].entryId - 1));
            // The config entry for every reported entryId has to exist, because its LimitCount is
            // read before the row check below.
            leftCount = Config.instance.LevelUpMasterEvent.LevelUpMasterEventEntryList.Find(match => match.EntryId == body.rewardLogCounts[i].entryId).LimitCount - body.rewardLogCounts[i].rewardLogCount;

            if (contentTransform == null)
                continue;

            contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_002"], leftCount.ToString("#,##0"));
        }
    }

    /// <summary>
    /// Completes a level-up claim. If the last return value is Error_InventoryIsFull, that value is
    /// cleared and the row is left as it was. Otherwise the entry is marked, fresh counts are
    /// requested, and the row is redrawn with myRanking equal to the row, so a false result shows
    /// Agree again.
    /// </summary>
    public void ReceiveLevelUpMasterEventEntryRewardReceive(bool isRewarded)
    {
        if (Config.instance.LastestReturnValue == ReturnValue.Error_InventoryIsFull)
            Config.instance.LastestReturnValue = ReturnValue.None;
        else
        {
            // _selectedEntryID still holds the claimed row here. The entry is found by row + 1,
            // matching the EntryId sent in the request.
            Config.instance.LevelUpMasterEvent.LevelUpMasterEventEntryList.Find(match => match.EntryId == _selectedEntryID + 1).IsRewarded = isRewarded;
            SendLevelUpMasterEventInfoEvent();
            UpdateButton(isRewarded, _selectedEntryID, _selectedEntryID);
        }

        // The lock is released on both paths, which re-enables row clicks and toggle switching.
        _selectedEntryID = -1;
    }

    /// <summary>
    /// Ignores replies whose isFinal is false. For each reported ranking r, the row is "Content"
    /// plus (r - 1), and its Rank text becomes the formatted rank followed directly by the player
    /// name.
    /// </summary>
    public void ReceiveBossSlayerEventInfo(BossSlayerEventInfoResponseBody body)
    {
        bool _isRewarded = true;

        if (!body.isFinal)
            return;

        Transform content = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel");
        string currentEvent = _currentEventIndex.ToString();

        for (int i = 0; i < body.rankings.Length; ++i)
        {
            // This lookup does not depend on i and gives the same entry on every pass.
            BossSlayerEventRanking myRank = Config.instance.BossSlayerEvent.BossSlayerEventRankingList.Find(match => match.Ranking == Config.instance.BossSlayerEvent.MyRanking);
            Transform contentTransform = content.Find("Event" + currentEvent + "/Content" + (body.rankings[i].ranking - 1));

            if (contentTransform == null)
                continue;

            // Buttons are redrawn only while the player's rank exists, is unclaimed and the reward
            // window is open. Inside this branch myRank.IsRewarded is false, so the first argument
            // is always false: UpdateButton gives Agree to the row where i equals myRank.Ranking -
            // 1 and Dim to each other visited row. A MyRanking of 2 puts Agree on Content1.
            if (myRank != null && !myRank.IsRewarded)
            {
                if (Config.instance.BossSlayerEvent.RewardStartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 &&
                    Config.instance.BossSlayerEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
                    UpdateButton(myRank.IsRewarded == _isRewarded, i, myRank.Ranking - 1);
            }

            // The rank goes into the format as a plain int without grouping, and the name is
            // appended with no separator.
            contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_006"], body.rankings[i].ranking) + body.rankings[i].name;
        }
    }

    /// <summary>
    /// Same completion flow as the level-up claim, for the boss-slayer row found by Ranking =
    /// _selectedEntryID + 1.
    /// </summary>
    public void ReceiveBossSlayerEventRewardReceive(bool isRewarded)
    {
        if (Config.instance.LastestReturnValue == ReturnValue.Error_InventoryIsFull)
            Config.instance.LastestReturnValue = ReturnValue.None;
        else
        {
            Config.instance.BossSlayerEvent.BossSlayerEventRankingList.Find(match => match.Ranking == _selectedEntryID + 1).IsRewarded = isRewarded;
            SendBossSlayerEventInfoEvent();
            UpdateButton(isRewarded, _selectedEntryID, _selectedEntryID);
        }

        _selectedEntryID = -1;
    }

    /// <summary>
    /// Same flow as ReceiveBossSlayerEventInfo, applied to the charge ranking and its reward
    /// window.
    /// </summary>
    public void ReceiveChargeMasterEventInfo(ChargeMasterEventInfoResponseBody body)
    {
        bool _isRewarded = true;

        if (!body.isFinal)
            return;

        Transform content = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel");
        string currentEvent = _currentEventIndex.ToString();

        for (int i = 0; i < body.rankings.Length; ++i)
        {
            ChargeMasterEventRanking myRank = Config.instance.ChargeMasterEvent.ChargeMasterEventRankingList.Find(match => match.Ranking == Config.instance.ChargeMasterEvent.MyRanking);
            Transform contentTransform = content.Find("Event" + currentEvent + "/Content" + (body.rankings[i].ranking - 1));

            if (contentTransform == null)
                continue;

            if (myRank != null && !myRank.IsRewarded)
            {
                // As in the boss-slayer reply, the first UpdateButton argument is always false
                // here, so the player's own row gets Agree and the others get Dim.
                if (Config.instance.ChargeMasterEvent.RewardStartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 &&
                    Config.instance.ChargeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
                    UpdateButton(myRank.IsRewarded == _isRewarded, i, myRank.Ranking - 1);
            }

            contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_010"], body.rankings[i].ranking) + body.rankings[i].name;
        }
    }

    /// <summary>
    /// Same completion flow as the level-up claim, for the charge row found by Ranking =
    /// _selectedEntryID + 1.
    /// </summary>
    public void ReceiveChargeMasterEventRewardReceive(bool isRewarded)
    {
        if (Config.instance.LastestReturnValue == ReturnValue.Error_InventoryIsFull)
            Config.instance.LastestReturnValue = ReturnValue.None;
        else
        {
            Config.instance.ChargeMasterEvent.ChargeMasterEventRankingList.Find(match => match.Ranking == _selectedEntryID + 1).IsRewarded = isRewarded;
            SendChargeMasterEventInfoEvent();
            UpdateButton(isRewarded, _selectedEntryID, _selectedEntryID);
        }

        _selectedEntryID = -1;
    }

    /// <summary>
    /// Same flow as ReceiveBossSlayerEventInfo, applied to the consume ranking and its reward
    /// window.
    /// </summary>
    public void ReceiveConsumeMasterEventInfo(ConsumeMasterEventInfoResponseBody body)
    {
        bool _isRewarded = true;

        if (!body.isFinal)
            return;

        Transform content = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel");
        string currentEvent = _currentEventIndex.ToString();

        for (int i = 0; i < body.rankings.Length; ++i)
        {
            ConsumeMasterEventRanking myRank = Config.instance.ConsumeMasterEvent.ConsumeMasterEventRankingList.Find(match => match.Ranking == Config.instance.ConsumeMasterEvent.MyRanking);
            Transform contentTransform = content.Find("Event" + currentEvent + "/Content" + (body.rankings[i].ranking - 1));

            if (contentTransform == null)
                continue;

            if (myRank != null && !myRank.IsRewarded)
            {
                if (Config.instance.ConsumeMasterEvent.RewardStartTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) <= 0 &&
                    Config.instance.ConsumeMasterEvent.RewardEndTime.CompareTo(Config.instance.GameConfig.GetCurrentServerTime()) >= 0)
                    UpdateButton(myRank.IsRewarded == _isRewarded, i, myRank.Ranking - 1);
            }

            // Unlike the boss-slayer and charge replies, a space char is inserted between the
            // formatted rank and the name.
            contentTransform.Find("Button/Text/Rank").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_014"], body.rankings[i].ranking) + ' ' + body.rankings[i].name;
        }
    }

    /// <summary>
    /// Same completion flow as the level-up claim, for the consume row found by Ranking =
    /// _selectedEntryID + 1.
    /// </summary>
    public void ReceiveConsumeMasterEventRewardReceive(bool isRewarded)
    {
        if (Config.instance.LastestReturnValue == ReturnValue.Error_InventoryIsFull)
            Config.instance.LastestReturnValue = ReturnValue.None;
        else
        {
            Config.instance.ConsumeMasterEvent.ConsumeMasterEventRankingList.Find(match => match.Ranking == _selectedEntryID + 1).IsRewarded = isRewarded;
            SendConsumeMasterEventInfoEvent();
            UpdateButton(isRewarded, _selectedEntryID, _selectedEntryID);
        }

        _selectedEntryID = -1;
    }

    /// <summary>
    /// A lastEntryId of 0 ends the call at once. Ranking rows are filled only when entryId is
    /// non-zero, and the bonus and claim button only when isLastRankingFinal is true. myEvent is
    /// the entry matching lastEntryId and must exist for the bottom section.
    /// </summary>
    public void ReceiveSuperCashbackEventInfo(SuperCashbackEventInfoResponseBody body)
    {
        if (body.lastEntryId == 0)
            return;
        
        SuperCashbackEventEntry myEvent = Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(match => match.EntryId == body.lastEntryId);
        Transform content = _popupBackground.FindChild("NewServer_Display/RewardList/Contents/ScrollPanel");
        string currentEvent = _currentEventIndex.ToString();

        if (body.entryId != 0)
        {
            for (int i = 0; i < body.rankings.Length; ++i)
            {
                // Rows are found as "Content" plus (ranking - 1) under Background/Rank. The
                // CashbackRate lookup comes before the row check, so every reported ranking needs
                // a config entry.
                Transform contentTransform = content.Find("Event" + currentEvent + "/Background/Rank/Content" + (body.rankings[i].ranking - 1));
                float currentRate = Config.instance.SuperCashbackEvent.SuperCashbackEventRankingList.Find(match => match.Ranking == body.rankings[i].ranking).CashbackRate;

                if (contentTransform == null)
                    continue;

                // Rank is written as a plain number, and the rate goes through the A34_TXT_021
                // format with the float CashbackRate.
                contentTransform.Find("Background/Rank").GetComponent<Text>().text = body.rankings[i].ranking.ToString();
                contentTransform.Find("Background/Rate").GetComponent<Text>().text = string.Format(Config.instance.Dic["A34_TXT_021"], currentRate);
                contentTransform.Find("Background/Name").GetComponent<Text>().text = body.rankings[i].name;
            }
        }
        
        if (!body.isLastRankingFinal)
            return;

        // The bonus uses the "#,##0" grouping, so 0 shows as "0" rather than blank.
        content.Find("Event" + currentEvent + "/Background/Bottom/Diamond/Count/Text").GetComponent<Text>().text = myEvent.CashbackBonusUnOwnDia.ToString("#,##0");
        // The button is enabled only when the entry's IsRewarded flag is not set and the player holds
        // a rank above 0.
        content.Find("Event" + currentEvent + "/Background/Bottom/Button").GetComponent<Button>().interactable = !myEvent.IsRewarded && myEvent.MyRanking > 0;
        // The button is rebound on each final reply, so it always sends the EntryId of the latest
        // lastEntryId entry. This click takes no _selectedEntryID lock.
        content.Find("Event" + currentEvent + "/Background/Bottom/Button").GetComponent<Button>().onClick.RemoveAllListeners();
        content.Find("Event" + currentEvent + "/Background/Bottom/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendSuperCashbackEventRewardReceiveEvent(myEvent.EntryId);
        });
    }

    /// <summary>
    /// Completes a cashback claim. Unless the inventory was full, it marks the entry dated the day
    /// after the server date (matched by DayOfYear), requests fresh info and redraws the bottom
    /// button. The cashback click never sets _selectedEntryID, so -1 is passed on, and
    /// UpdateButton's cashback case ignores it.
    /// </summary>
    public void ReceiveSuperCashbackEventRewardReceive(bool isRewarded)
    {
        if (Config.instance.LastestReturnValue == ReturnValue.Error_InventoryIsFull)
            Config.instance.LastestReturnValue = ReturnValue.None;
        else
        {
            Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(match => match.EventDate.AddDays(-1).DayOfYear == Config.instance.GameConfig.GetCurrentServerTime().DayOfYear).IsRewarded = isRewarded;
            SendSuperCashbackEventInfoEvent();
            UpdateButton(isRewarded, _selectedEntryID, _selectedEntryID);
        }

        _selectedEntryID = -1;
    }

    /// <summary>
    /// Turns a display tab on by its position among all Toggle components under Toggles, inactive
    /// ones included, so a hidden tab keeps its index. Turning it on runs OnToggleValueChanged,
    /// which builds the display on first use.
    /// </summary>
    public void SetToggle(int toggleIndex)
    {
        _popupBackground.Find("Toggles").GetComponentsInChildren<Toggle>(true)[toggleIndex].isOn = true;
    }

    /// <summary>
    /// Shows the attention mark on an event toggle when the player holds a ranking above 0 whose
    /// reward is unclaimed. The level-up toggle never shows one. If the toggle's event is the
    /// current one, its info request is raised too. During InitEvent this runs once per toggle
    /// right after creation, so only the toggle matching _currentEventIndex raises a request there.
    /// </summary>
    public void SetToggleMark(int toggleIndex)
    {
        Transform mark = _popupBackground.Find("NewServer_Display/EventList/Contents/Toggle" + toggleIndex + "/Mark");
        // The mark is hidden first, so it stays off whenever none of the conditions below turn it
        // on.
        mark.gameObject.SetActive(false);

        switch (toggleIndex)
        {
            case (int)EventName.LEVELUP_MASTER_EVENT:
                {
                    if (_currentEventIndex == toggleIndex)
                        SendLevelUpMasterEventInfoEvent();
                }
                break;

            case (int)EventName.BOSS_SLAYER_EVENT:
                {
                    if (_currentEventIndex == toggleIndex)
                        SendBossSlayerEventInfoEvent();

                    // When MyRanking is above 0, an entry with that Ranking has to exist, because
                    // IsRewarded is read from the lookup directly.
                    if (Config.instance.BossSlayerEvent.MyRanking > 0)
                        mark.gameObject.SetActive(!Config.instance.BossSlayerEvent.BossSlayerEventRankingList.Find(match => match.Ranking == Config.instance.BossSlayerEvent.MyRanking).IsRewarded);
                }
                break;

            case (int)EventName.CHARGE_MASTER_EVENT:
                {
                    if (_currentEventIndex == toggleIndex)
                        SendChargeMasterEventInfoEvent();

                    if (Config.instance.ChargeMasterEvent.MyRanking > 0)
                        mark.gameObject.SetActive(!Config.instance.ChargeMasterEvent.ChargeMasterEventRankingList.Find(match => match.Ranking == Config.instance.ChargeMasterEvent.MyRanking).IsRewarded);
                }
                break;

            case (int)EventName.CONSUME_MASTER_EVENT:
                {
                    if (_currentEventIndex == toggleIndex)
                        SendConsumeMasterEventInfoEvent();

                    if (Config.instance.ConsumeMasterEvent.MyRanking > 0)
                        mark.gameObject.SetActive(!Config.instance.ConsumeMasterEvent.ConsumeMasterEventRankingList.Find(match => match.Ranking == Config.instance.ConsumeMasterEvent.MyRanking).IsRewarded);
                }
                break;

            case (int)EventName.SUPER_CASHBACK_EVENT:
                {
                    // The entry dated the day after the server date, compared by DayOfYear. A null
                    // result, or a MyRanking of 0, leaves the mark hidden.
                    SuperCashbackEventEntry myEvent = Config.instance.SuperCashbackEvent.SuperCashbackEventEntryList.Find(match => match.EventDate.AddDays(-1).DayOfYear == Config.instance.GameConfig.GetCurrentServerTime().DayOfYear);

                    if (_currentEventIndex == toggleIndex)
                        SendSuperCashbackEventInfoEvent();

                    if (myEvent != null && myEvent.MyRanking > 0)
                        mark.gameObject.SetActive(!myEvent.IsRewarded);
                }
                break;
        }
    }
}
