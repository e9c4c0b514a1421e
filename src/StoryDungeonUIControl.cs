/*
 * Drives the story-dungeon screen through a DungeonUI component on the same object. Awake caches
 * the panels and wires the buff button, and AdaptDisplay sets up the info panel, the exit button
 * and the countdown. The dungeon system then calls UpdateDungeonState during play and
 * DisplayDungeonClear or DisplayDungeonFail at the end. Both result paths set m_bIsFinish, which
 * decides whether leaving sends the exit event or the abandon event. Those two Action fields are
 * invoked directly, so LoadControllerEvent must attach DungeonController's senders before any exit
 * or abandon path runs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using ClientCommon;
using ClientCommon.ServerEventBody;
using DG.Tweening;
using System.Linq;

public class StoryDungeonUIControl : MonoBehaviour, IDungeonUI, IDungeonStateChange, IDungeonAbandon, IDungeonTutorial, iDungeonExit
{
    /// <summary>
    /// Sibling DungeonUI that does the shared popup, timer and card work. It is fetched in Awake,
    /// so every other method needs Awake to have run.
    /// </summary>
    private DungeonUI m_dungeonUI;

    private Transform m_trnfResult;
    private Transform m_trnfTime;
    private Transform m_trnfBuff;
    private Transform m_trnfInfo;
    private Transform m_trnfDungeonInfo;

    /// <summary>
    /// Set only by the clear and fail handlers. Once it is true, the exit button and DungeonExit
    /// send the exit event instead of the abandon event.
    /// </summary>
    private bool m_bIsFinish;
    /// <summary>
    /// True only while the main quest id is 69 and its objective is not yet completed; any other
    /// quest id gives false.
    /// </summary>
    private bool m_bQuestTraining {
        get
        {
            if (Config.instance.SelectedPlayCharacter.MainQuestId == 69)
            {
                if (Config.instance.SelectedPlayCharacter.MainQuest.ObjectiveCompleted)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Countdown window. AdaptDisplay sets it from server time, and the result popup's close button
    /// resets it to the reward duration.
    /// </summary>
    private DateTime m_startTime;
    private DateTime m_endTime;

    /// <summary>
    /// Invoked without a null check, so LoadControllerEvent must have subscribed a handler first or
    /// the call throws.
    /// </summary>
    public Action StoryDungeonExitEvent;
    public Action StoryDungeonAbandonEvent;
    /// <summary>
    /// Handle of the running reward countdown, kept so a paid repick can stop it before starting a
    /// fresh one.
    /// </summary>
    private Coroutine _rewardCoroutine;

    public enum StoryDungeonState
    {
        OnGoing,
        AppearBoss,
        Clear
    }

    void Awake()
    {
        m_dungeonUI = GetComponent<DungeonUI>();
        // Order matters here: InitString and InitButton read the transforms that InitTransform
        // finds.
        InitTransform();
        InitString();
        InitButton();
    }

    void InitTransform()
    {
        m_trnfResult = this.transform.Find("PanelResult");
        Transform panelBackground = transform.Find("PanelBackground");
        m_trnfTime = panelBackground.Find("ImageTimeBg");
        m_trnfBuff = panelBackground.Find("ButtonBuff");
        m_trnfInfo = panelBackground.Find("ImageInfoBg");
    }

    void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
    }

    void InitButton()
    {
        // Clearing listeners first keeps a repeated call from stacking a second OpenBuffPopup
        // handler.
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(delegate
        {
            m_dungeonUI.OpenBuffPopup();
        });
    }

    /// <summary>
    /// Sets up the in-play display and reads m_trnfInfo and m_dungeonUI, so it must run after
    /// Awake. m_trnfDungeonInfo, which UpdateDungeonState and the clear handler write to, exists
    /// only after this runs.
    /// </summary>
    public void AdaptDisplay()
    {
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
        m_trnfDungeonInfo = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_018"];
        m_trnfDungeonInfo.Find("Value").gameObject.SetActive(false);
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(delegate
        {
            // Finished runs leave with the exit event and unfinished ones with abandon. Only a
            // finished run with no drops on the ground skips the confirmation popup.
            if (m_bIsFinish)
            {
                if (DungeonController.Inst.IsExistDropItem())
                {
                    m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_172"], StoryDungeonExitEvent);
                }
                else
                {
                    StoryDungeonExitEvent();
                }
            }
            else
            {
                if (DungeonController.Inst.IsExistDropItem())
                {
                    m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_172"], StoryDungeonAbandonEvent);
                }
                else
                {
                    m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], StoryDungeonAbandonEvent);
                }
            }
        });

        m_trnfBuff.gameObject.SetActive(true);
		// Both ends come from server time, so allSeconds is about StoryDungeonLimitTime. The label
		// shows only the minutes and seconds parts; for example, 330 seconds gives 05 and 30.
		m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.GameConfig.StoryDungeonLimitTime);
		double allSeconds = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(allSeconds).Minutes.ToString("00"), TimeSpan.FromSeconds(allSeconds).Seconds.ToString("00"));
        // This is started on this component, so StopAllCoroutines in the result handlers ends this
        // countdown.
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, true));
    }

    public void DisplayDungeonClear(object eventBody)
    {
        // Written before the event body is checked, so it is recorded even when the body has the
        // wrong type and the method returns.
        Config.instance.SelectedPlayCharacter.SucceededStoryDungeonId = Config.instance.SelectedPlayCharacter.StoryDungeonId;
        SEBStoryDungeonClearEventBody clearEventBody;
        if (eventBody is SEBStoryDungeonClearEventBody)
        {
            clearEventBody = (SEBStoryDungeonClearEventBody)eventBody;
        }
        else
        {
            print("EventBody is not DungeonClear EventBody");
            return;
        }

        List<object> items = new List<object>();
        // Seconds each reward countdown runs. The pick handler reuses this value to restart the
        // countdown.
        int nRewardLimitTime = 30;
        DateTime RewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nRewardLimitTime);

        // Entries whose item id is not in ItemList are kept as null, so items stays as long as
        // pickEntries.
        for (int i = 0; i < clearEventBody.pickEntries.Length; i++)
        {
            object item;
            if (clearEventBody.pickEntries[i].type == (int)RewardAllocationType.TypeGear)
            {
                item = new HeroGear(clearEventBody.pickEntries[i].rewardGear);
            }
            else
            {
                item = Config.instance.ItemList.Find(match =>
                match.ItemId == clearEventBody.pickEntries[i].itemId);
            }
            items.Add(item);
        }
        
        (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_DungeonClear");

        m_dungeonUI.InitResultDisplay();
        // Stops the limit countdown from AdaptDisplay before the result timers start. Setting
        // m_bIsFinish then switches the exit paths to the exit event.
        StopAllCoroutines();
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "NewDisplayDungeonWin");
        Transform trnfDungeonWin = m_trnfResult.Find("NewDisplayDungeonWin/PopupBackground");
        trnfDungeonWin.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_021"];
        trnfDungeonWin.Find("ClearInfo/ClearTime/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_022"];
        trnfDungeonWin.Find("ClearInfo/ClearTime/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_101"], TimeSpan.FromSeconds(clearEventBody.playTime).Minutes.ToString("00"), TimeSpan.FromSeconds(clearEventBody.playTime).Seconds.ToString("00"));
		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_025"];
		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_026"];
		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextValue").GetComponent<Text>().text = clearEventBody.rewardExp.ToString("n0");
		trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextValue").GetComponent<Text>().text = clearEventBody.rewardOwnGold.ToString("n0");
        trnfDungeonWin.Find("Random/Text1").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_035"];
        trnfDungeonWin.Find("TimeLeft/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_034"];
        trnfDungeonWin.Find("ButtonPick/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_012"];
        // The cost label reads needPickDia at the current PickCount, the same entry the pick
        // handler checks the player's Dia against.
        trnfDungeonWin.Find("ButtonPick/TextBox/Text").GetComponent<Text>().text = m_dungeonUI.needPickDia[m_dungeonUI.PickCount].ToString();

        // Starts non-interactable, and this method never turns it back on. The handler below
        // disables it again before each pick action.
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.AddListener(delegate
        {
            // Branches on PickCount: zero or less opens all cards at once, 4 or more only shows a
            // toast, and 1 to 3 reshuffles the cards. Both paid branches first compare Dia with
            // needPickDia[PickCount] and stop with a toast when Dia is short, for example
            // PickCount 2 with Dia below needPickDia[2].
            if (m_dungeonUI.PickCount <= 0)
            {
                if (Config.instance.SelectedPlayCharacter.Dia < m_dungeonUI.needPickDia[m_dungeonUI.PickCount])
                {
                    m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"], 0);
                    return;
                }

                Transform trnfPickButton = trnfDungeonWin.Find("ButtonPick");
                if (trnfPickButton != null)
                {
                    Button btnPickButton = trnfPickButton.GetComponent<Button>();
                    if (btnPickButton != null)
                    {
                        btnPickButton.interactable = false;
                        m_dungeonUI.OpenRewardCardAll(items, DungeonType.StoryDungeon);
                    }
                }
                
            }
            else if(m_dungeonUI.PickCount >= 4)
            {
                m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_140"], 0);
            }
            else
            {
                if (Config.instance.SelectedPlayCharacter.Dia < m_dungeonUI.needPickDia[m_dungeonUI.PickCount])
                {
                    m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"], 0);
                    return;
                }

                trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
                StartCoroutine(m_dungeonUI.ShuffleCards());

                // Stops the old reward countdown before starting a new one, so only one runs.
                // RewardEndTime is the captured local, so the new deadline is 30 seconds after
                // this click.
                if (_rewardCoroutine != null)
                    StopCoroutine(_rewardCoroutine);

                RewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nRewardLimitTime);
                _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(RewardEndTime));
            }
        });

        trnfDungeonWin.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_007"];

        // Close button: removes the result popup, starts a second countdown of
        // StoryDungeonRewardDuration from now, then opens the marble popup.
        trnfDungeonWin.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
        {
            m_dungeonUI.DestroyResultPopup();
            m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
            m_endTime = m_startTime.AddSeconds(Config.instance.GameConfig.StoryDungeonRewardDuration);
            StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -3, false));
            (InGameController.Inst.ControlledView as InGame).gameUI.OpenMarblePopup();
        });

        // The sprite name is built from the grade id; for example, grade 3 loads
        // ico_evaluation_03.
        trnfDungeonWin.Find("ImageRank").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_evaluation_0" + clearEventBody.clearGradeId) as Sprite;

        // Slot numbers 0 to 3 are drawn below without replacement, so each of the four Toggle
        // slots gets exactly one item image, in random order.
        List<int> randomNumber = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            randomNumber.Add(i);
        }
        // Assumes exactly four pick entries; items[i] matches pickEntries[i].
        for (int i = 0; i < 4; i++)
        {
            // Example: with [0,2,3] left, Range(0,3) returning 1 picks slot 2 and leaves [0,3].
            int random = UnityEngine.Random.Range(0, randomNumber.Count);
            int randomer = randomNumber[random];
            randomNumber.RemoveAt(random);

            Transform trnfItem = trnfDungeonWin.Find("Toggles/Toggle" + randomer + "/Toggle/ImageItem");
            if (clearEventBody.pickEntries[i].type == (int)RewardAllocationType.TypeGear)
            {
                HeroGear gear = items[i] as HeroGear;
                trnfItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + gear.GearId) as Sprite;
                trnfItem.Find("Text").GetComponent<Text>().text = gear.ItemName;
                // The frame name pads the grade to two digits; for example, grade 2 gives grd_02.
                trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + gear.Grade.ToString("00")) as Sprite;
                m_dungeonUI.AssembleItem(trnfItem, gear);
            }
            else
            {
                // Looked up again rather than read from items. A missing id still sets the icon by
                // id but leaves the name and frame unset.
                Item item = Config.instance.ItemList.Find(a =>
                                     a.ItemId == clearEventBody.pickEntries[i].itemId);
                trnfItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + clearEventBody.pickEntries[i].itemId) as Sprite;
                if (item != null)
                {
                    trnfItem.Find("Text").GetComponent<Text>().text = item.Name;
                    trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("00")) as Sprite;
                }
                
                m_dungeonUI.OffImageItemOption(trnfItem);
                trnfItem.Find("TextTier").gameObject.SetActive(false);
            }
            // Copy of i for the closure. A for loop shares one i across iterations, so capturing i
            // directly would give every toggle the value 4.
            int nIndex = i;
            trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
            {
                if (value)
                {
                    // A card opens only while no other card is open; otherwise the toggle just
                    // shows a toast.
                    if (!m_dungeonUI.m_bIsCardOpen)
                    {
                        m_dungeonUI.OpenRewardCard(nIndex, items, DungeonType.StoryDungeon);
                    }
                    else
                    {
                        m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_099"], 0);
                    }
                }
            });
        }

        StartCoroutine(m_dungeonUI.DisplayDungeonWinAnim());
        m_dungeonUI.OffAutoPlayToggleArrow();
        // First reward countdown, ending 30 seconds after the clear; a paid repick replaces it.
        _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(RewardEndTime));

        // Assumes the character's continent and story dungeon are both in the config lists. A
        // missing continent makes Find return null, and the next member access throws.
        StoryDungeon storydungeon =
            Config.instance.ContinentList.Find(a => a.ContinentId == Config.instance.SelectedPlayCharacter.ContinentId).StoryDungeonList.Find(a => a.StoryDungeonId == Config.instance.SelectedPlayCharacter.StoryDungeonId);
        string picCount = string.Format(Config.instance.Dic["A28_TXT_171"], storydungeon.PlayCount, Config.instance.GameConfig.StoryDungeonEnterCount);
        // Retry is offered only while PlayCount is below StoryDungeonEnterCount and the difficulty
        // is not DIFFICULTY_1. With EnterCount 3, PlayCount 2 at a higher difficulty gives white
        // text and an active button. PlayCount 3 gives red text, a disabled button and the dim
        // overlay. DIFFICULTY_1 always disables it but keeps the text white.
        if (storydungeon.PlayCount < Config.instance.GameConfig.StoryDungeonEnterCount && Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel != (int)StoryDungeon.Difficulty.DIFFICULTY_1)
        {
            picCount = "<color=#FFFFFFFF>" + picCount + "</color>";
            m_trnfInfo.Find("ImageBg/ButtonNext2").GetComponent<Button>().onClick.RemoveAllListeners();
            m_trnfInfo.Find("ImageBg/ButtonNext2").GetComponent<Button>().onClick.AddListener(delegate
            {
                // With unclaimed drops on the ground, retry waits for confirmation in an alert;
                // otherwise it reloads the scene at once.
                if (DungeonController.Inst.IsExistDropItem())
                {
                    m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_174"], delegate
                    {
                        DungeonController.Inst.retryDungeon(storydungeon.SceneName);
                    });
                }
                else
                {
                    DungeonController.Inst.retryDungeon(storydungeon.SceneName);
                }
            });
            m_trnfInfo.Find("ImageBg/ButtonNext2").GetComponent<Button>().enabled = true;
            m_trnfInfo.Find("ImageBg/Dim").gameObject.SetActive(false);
            m_trnfInfo.Find("ImageBg/ButtonNext2/ImageOutArrow").gameObject.SetActive(true);
        }
        else
        {
            if (Config.instance.SelectedPlayCharacter.StoryDungeonDifficultyLevel == (int)StoryDungeon.Difficulty.DIFFICULTY_1)
            {
                picCount = "<color=#FFFFFFFF>" + picCount + "</color>";
            }
            else
            {
                picCount = "<color=#FF0000FF>" + picCount + "</color>";
            }
            m_trnfInfo.Find("ImageBg/ButtonNext2").GetComponent<Button>().enabled = false;
            m_trnfInfo.Find("ImageBg/Dim").gameObject.SetActive(true);
            m_trnfInfo.Find("ImageBg/ButtonNext2/ImageOutArrow").gameObject.SetActive(false);
        }
        m_trnfInfo.Find("ImageBg/ButtonNext2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_011"];
        m_trnfInfo.Find("ImageBg/ButtonNext2").gameObject.SetActive(true);
        // Replaces the state text set by AdaptDisplay and UpdateDungeonState with the play-count
        // line.
        m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_170"] + picCount;
    }

    /// <summary>
    /// Failure result: the same setup order as the clear path, then a lose popup whose button and
    /// countdown both send the exit event, not abandon.
    /// </summary>
    public void DisplayDungeonFail(object eventBody)
    {
        SEBStoryDungeonFailEventBody failEventBody;
        if (eventBody is SEBStoryDungeonFailEventBody)
        {
            failEventBody = (SEBStoryDungeonFailEventBody)eventBody;
        }
        else
        {
            print("EventBody is not DungeonFail EventBody");
            return;
        }

        (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_DungeonFail");
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayDungeonLose");
        Transform trnfDungeonLose = m_trnfResult.Find("DisplayDungeonLose/PopupBackground");
        trnfDungeonLose.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_079"];
        trnfDungeonLose.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
        {
            StoryDungeonExitEvent();
        });
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.EXP, failEventBody.rewardExp, m_trnfResult.Find("DisplayDungeonLose/PopupBackground/RewardList"));
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.OWNGOLD, failEventBody.rewardOwnGold, m_trnfResult.Find("DisplayDungeonLose/PopupBackground/RewardList"));
        
        // Integer division: a reward duration of 60 gives a 10-second auto-exit, and 65 also gives
        // 10.
        int nExitConfirmTime = Config.instance.GameConfig.StoryDungeonRewardDuration / 6;
        DateTime exitEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nExitConfirmTime);
        StartCoroutine(m_dungeonUI.ITimeDungeonLoseExitCount(exitEndTime, StoryDungeonExitEvent));
        m_dungeonUI.OffAutoPlayToggleArrow();
    }

    public void UpdateDungeonAbandon(object responseBody)
    {
    }

    /// <summary>
    /// Uses +=, so each call adds another subscription, and every exit or abandon invokes each
    /// subscribed sender.
    /// </summary>
    public void LoadControllerEvent()
    {
        StoryDungeonExitEvent += DungeonController.Inst.SendStoryDungeonExitEvent;
        StoryDungeonAbandonEvent += DungeonController.Inst.SendStoryDungeonAbandonEvent;
    }

    /// <summary>
    /// Maps state 1, 2 and 3 to their info texts; any other value leaves the text unchanged. Needs
    /// AdaptDisplay to have created m_trnfDungeonInfo.
    /// </summary>
    public void UpdateDungeonState(int nState)
    {
        switch (nState)
        {
            case 1:
                m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_018"];
                break;
            case 2:
                m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_019"];
                break;
            case 3:
                m_trnfDungeonInfo.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_020"];
                break;
        }
    }

    public void AbandonDungeon()
    {
        StoryDungeonAbandonEvent();
    }

    public void StartTutorial()
    {
    }

    /// <summary>
    /// Makes the same choice as the exit button, but with no confirmation popup.
    /// </summary>
    public void DungeonExit()
    {
        if (m_bIsFinish)
        {
            StoryDungeonExitEvent();
        }
        else
        {
            StoryDungeonAbandonEvent();
        }
    }
}
