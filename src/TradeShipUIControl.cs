/*
 * Drives the in-dungeon screen for the trade ship mode. Before combat it shows a countdown to the
 * scheduled start, or a zeroed clock in the quest-training case. DungeonStart switches it to a
 * combat timer with monster, step and score rows. A clear or fail event builds a result popup
 * whose button raises TradeShipRewardEvent. Awake must run before AdaptDisplay, which creates the
 * rows that the update methods write to. TradeShipExitEvent and TradeShipAbandonEvent get their
 * handlers in LoadControllerEvent, and invoking an Action with no subscriber throws
 * NullReferenceException.
 */
using ClientCommon;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TradeShipUIControl : MonoBehaviour, IDungeonUI, IDungeonScore, IDungeonStart, IDungeonStep, IDungeonKilledMonster, IDungeonAbandon, ICheckTrainingReward, iDungeonExit
{
    private const int k_nEntranceTime1 = 15;

    private const int k_nEntranceTime2 = 45;

    private DungeonUI m_dungeonUI;

    private Transform m_trnfResult, m_trnfTime, m_trnfBuff, m_trnfInfo, m_trnfMonsterCount, m_trnfStep, m_trnfScore;

    private int m_nScore;

    private int m_nKilledMonster;

    private int m_nRemovedObject;

    private bool m_bIsFinish;

    private DateTime m_startTime, m_endTime;

    private TradeShipStep m_tradeShipStep;

    /// <summary>
    /// True only when the character's main quest id is exactly one past the trade ship's required
    /// quest id. For example, with a required id of 40, a current id of 41 gives true and 42 gives
    /// false. AdaptDisplay uses this to skip the schedule countdown.
    /// </summary>
    private bool m_bQuestTraining { get 
        {
            return 
                Config.instance.SelectedPlayCharacter.MainQuestId == Config.instance.TradeShip.RequiredMainQuestId + 1 ? 
                true : 
                false; 
        } }

    /// <summary>
    /// These actions are the outward path to the controller, and they are invoked directly without
    /// a null check.
    /// </summary>
    public Action TradeShipExitEvent, TradeShipAbandonEvent;

    public Action<int> TradeShipRewardEvent;

    void Awake()
    {
        // The DungeonUI must sit on the same GameObject, because every row, popup and coroutine
        // helper below goes through it.
        m_dungeonUI = transform.GetComponent<DungeonUI>();
        InitTransform();
        InitString();
        InitButton();
    }

    private void InitTransform()
    {
        // Transform.Find returns null for a missing path, so a renamed child makes the later Find
        // and GetComponent calls throw.
        m_trnfResult = transform.Find("PanelResult");
        Transform trnfBackground = transform.Find("PanelBackground");
        m_trnfTime = trnfBackground.Find("ImageTimeBg");
        m_trnfBuff = trnfBackground.Find("ButtonBuff");
        m_trnfInfo = trnfBackground.Find("ImageInfoBg");
    }

    private void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
    }

    private void InitButton()
    {
        // Clears runtime listeners before adding one, so a click opens the buff popup only once.
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() => m_dungeonUI.OpenBuffPopup());
    }

    public void AdaptDisplay()
    {
        // The info panel stays hidden until AdaptToCombatTime shows it when combat begins.
        m_trnfInfo.gameObject.SetActive(false);
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
        // Three rows come from the same "TextInfo0" template under ImageBg and serve as the
        // monster-count, step and score rows.
        m_trnfMonsterCount = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfStep = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfScore = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfMonsterCount.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_052"];
        m_trnfStep.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_110"];
        m_trnfScore.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_054"];
        // Only the score and kill count are reset here; UpdateDungeonStep also resets the
        // removed-object count each time a step is found.
        m_nScore = 0;
        m_nKilledMonster = 0;
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        // Before combat the out button abandons at once. AdaptToCombatTime later replaces this
        // with a handler that asks for confirmation first.
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() => TradeShipAbandonEvent());
        m_trnfBuff.gameObject.SetActive(false);
        // In the quest-training case the clock is just set to 00:00 and no waiting coroutines
        // start.
        if (m_bQuestTraining)
        {
            transform.Find("PanelBackground/ImageTimeBg/ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], "00", "00");
        }
        else
        {
            CalculateTradeShipWatiningDuration();
        }
        
    }

    public void DisplayDungeonClear(object eventBody)
    {
        // Any other body type is logged and ignored, leaving the screen unchanged.
        ServerEventBody.SEBTradeShipClearEventBody seb;
        if (eventBody is ServerEventBody.SEBTradeShipClearEventBody)
            seb = (ServerEventBody.SEBTradeShipClearEventBody)eventBody;
        else
        {
            print("EventBody is not TradeShip Clear EventBody");
            return;
        }
        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear", false);
        m_dungeonUI.InitResultDisplay();
        // Stops the waiting or combat timer coroutines started on this behaviour before the result
        // timer replaces them.
        StopAllCoroutines();
        // Once finished, the combat out button exits instead of asking to abandon.
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayTrainingWin");
        Transform trnfTrainingWin = m_trnfResult.Find("DisplayTrainingWin/PopupBackground");
        trnfTrainingWin.Find("ImageBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_044"];
        trnfTrainingWin.Find("ImageBackground/Texts/TextList0/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_064"];
        trnfTrainingWin.Find("ImageBackground/Texts/TextList0/Value").GetComponent<Text>().text = seb.point.ToString("n0");
        trnfTrainingWin.Find("ImageBackground/Texts/TextList1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_065"];
        trnfTrainingWin.Find("ImageBackground/Texts/TextList1/Value").GetComponent<Text>().text = seb.rewardOwnGold.ToString("n0");
        trnfTrainingWin.Find("ImageBackground/Texts/TextList2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_066"];
        trnfTrainingWin.Find("ImageBackground/Texts/TextList2/Value").GetComponent<Text>().text = seb.rewardExp.ToString("n0");

        trnfTrainingWin.Find("ImageBackground/RewardBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_070"];
        // The random reward is always added. List.Find yields null when no item has that id.
        m_dungeonUI.CreateTrainingItemReward(Config.instance.ItemList.Find(a => a.ItemId == seb.randomRewardItemId), seb.randomRewardItemCount);
        // The destroyer reward is added only for a nonzero item id.
        if(seb.destroyerRewardItemId != 0)
            m_dungeonUI.CreateTrainingItemReward(Config.instance.ItemList.Find(a => a.ItemId == seb.destroyerRewardItemId), seb.destroyerRewardItemCount);

        trnfTrainingWin.Find("ImageBackground/Toggles/Toggle0/Label").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_067"];
        trnfTrainingWin.Find("ImageBackground/Toggles/Toggle1/Label").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_068"];
        trnfTrainingWin.Find("ImageBackground/Toggles/Toggle2/Label").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_069"];
        trnfTrainingWin.Find("ImageBackground/ImageTextBg/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_071"];
        trnfTrainingWin.Find("ImageBackground/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_009"];

        // This local is captured by the three toggle closures and the confirm button. It starts at
        // 0, which matches the A28_TXT_071 text already shown for Toggle0.
        int m_nExpRewardIndex = 0;
        trnfTrainingWin.Find("ImageBackground/Toggles/Toggle0").GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            // Only a toggle turning on reacts, so the most recently selected toggle sets the
            // index.
            if (value)
            {
                trnfTrainingWin.Find("ImageBackground/ImageTextBg/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_071"];
                m_nExpRewardIndex = 0;
            }
        });
        trnfTrainingWin.Find("ImageBackground/Toggles/Toggle1").GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                trnfTrainingWin.Find("ImageBackground/ImageTextBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_072"], Config.instance.TradeShip.Exp2xUnOwnDia);
                m_nExpRewardIndex = 1;
            }
        });
        trnfTrainingWin.Find("ImageBackground/Toggles/Toggle2").GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                trnfTrainingWin.Find("ImageBackground/ImageTextBg/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_073"], Config.instance.TradeShip.Exp3xUnOwnDia);
                m_nExpRewardIndex = 2;
            }
        });
        // Indexes 1 and 2 cost diamonds. If the cost is greater than the character's Dia, a toast
        // is shown and no event is raised; an exact match is allowed. Index 0 always raises the
        // event.
        trnfTrainingWin.Find("ImageBackground/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_nExpRewardIndex == 1)
            {
                if (Config.instance.TradeShip.Exp2xUnOwnDia > Config.instance.SelectedPlayCharacter.Dia)
                {
                    m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A10_TXT_158"], 0, ToastPosition.Center);
                }
                else
                {
                    TradeShipRewardEvent(m_nExpRewardIndex);
                }
            }
            else if (m_nExpRewardIndex == 2)
            {
                if (Config.instance.TradeShip.Exp3xUnOwnDia > Config.instance.SelectedPlayCharacter.Dia)
                {
                    m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A10_TXT_158"], 0, ToastPosition.Center);
                }
                else
                {
                    TradeShipRewardEvent(m_nExpRewardIndex);
                }
            }
            else
            {
                TradeShipRewardEvent(m_nExpRewardIndex);
            }
        });
        // The reward window is RewardDuration seconds from now. The deadline, TradeShipExitEvent
        // and -3 go to ITrainingResultTimeLimit, which this behaviour runs as a coroutine.
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.TradeShip.RewardDuration);
     
        StartCoroutine(m_dungeonUI.ITrainingResultTimeLimit(m_endTime, TradeShipExitEvent, -3));
    }

    public void DisplayDungeonFail(object eventBody)
    {
        ServerEventBody.SEBTradeShipFailEventBody seb;
        if (eventBody is ServerEventBody.SEBTradeShipFailEventBody)
            seb = (ServerEventBody.SEBTradeShipFailEventBody)eventBody;
        else
        {
            print("EventBody is not TradeShip Fail EventBody");
            return;
        }
        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonFail", false);
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayTrainingLose");
        Transform trnfTrainingLost = m_trnfResult.Find("DisplayTrainingLose/PopupBackground");
        trnfTrainingLost.Find("ImageBackground/ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_046"];
        trnfTrainingLost.Find("ImageBackground/Texts/TextList0/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_064"];
        trnfTrainingLost.Find("ImageBackground/Texts/TextList0/Value").GetComponent<Text>().text = seb.point.ToString("n0");
        trnfTrainingLost.Find("ImageBackground/Texts/TextList1/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_065"];
        trnfTrainingLost.Find("ImageBackground/Texts/TextList1/Value").GetComponent<Text>().text = seb.rewardOwnGold.ToString("n0");
        trnfTrainingLost.Find("ImageBackground/Texts/TextList2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_066"];
        trnfTrainingLost.Find("ImageBackground/Texts/TextList2/Value").GetComponent<Text>().text = seb.rewardExp.ToString("n0");
        trnfTrainingLost.Find("ImageBackground/Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_009"];
        // The two listeners run in the order they are added, so the reward request is raised
        // before the popup is destroyed.
        trnfTrainingLost.Find("ImageBackground/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            TradeShipRewardEvent(0);
        });
        trnfTrainingLost.Find("ImageBackground/Button").GetComponent<Button>().onClick.AddListener(m_dungeonUI.DestroyResultPopup);

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        // The fail window is one sixth of RewardDuration; for example, 60 gives 10 seconds.
        m_endTime = m_startTime.AddSeconds(Config.instance.TradeShip.RewardDuration / 6);     
        StartCoroutine(m_dungeonUI.ITrainingResultTimeLimit(m_endTime, TradeShipExitEvent, -3));
    }

    public void UpdateDungeonAbandon(object responseBody)
    {

    }

    /// <summary>
    /// Uses += so each call adds another subscription, and a second call would make each exit or
    /// abandon send twice.
    /// </summary>
    public void LoadControllerEvent()
    {
        TradeShipExitEvent += TradeShipController.Inst.SendTradeshipExit;
        TradeShipAbandonEvent += TradeShipController.Inst.SendTradeShipAbandon;
    }

    public void DungeonStart()
    {
        // Stops the pre-start waiting coroutines so their countdown does not run beside the combat
        // timer.
        StopAllCoroutines();
        AdaptToCombatTime();
    }

    public void UpdateKilledMonster(int nMonsterType)
    {
        // Type 0 counts kills against the current step's RequiredMonsterCount. Type 1 counts
        // removed objects against 1. Any other value is ignored. The prefix increment makes the
        // first kill show 1, and type 0 needs m_tradeShipStep to be set by UpdateDungeonStep
        // first.
        switch (nMonsterType)
        {
            case 0:
                m_trnfMonsterCount.FindChild("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_057"], ++m_nKilledMonster, m_tradeShipStep.RequiredMonsterCount);
                break;
            case 1:
                m_trnfStep.FindChild("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_057"], ++m_nRemovedObject, 1);
                break;
        }
    }

    public void UpdateDungeonScore(int scorevalue)
    {
        // AdaptToCombatTime passes 0 here just to show the current total.
        m_nScore += scorevalue;
        m_trnfScore.Find("Value").GetComponent<Text>().text = m_nScore.ToString("n0");
    }

    public void UpdateDungeonStep(int nStepId, string sObjectName = "")
    {
        // Gives null when no step has this id; the else branch then shows 0/0 in both rows and
        // leaves their visibility as it was.
        m_tradeShipStep = Config.instance.TradeShip.TradeShipStepList.Find(a => a.StepId == nStepId);

        // A nonempty object name relabels the step row using A28_TXT_110 as a format.
        if (sObjectName.Length > 0)
        {
            m_trnfStep.FindChild("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_110"], sObjectName);
            m_trnfStep.FindChild("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_057"], 1, 1);
        }

        if (m_tradeShipStep != null)
        {
            // Counters restart with each found step, so the rows count progress within that step
            // only.
            m_nKilledMonster = 0;
            m_nRemovedObject = 0;
            // The monster row is shown only when the step requires kills, starting at 0 of the
            // required count.
            if (m_tradeShipStep.RequiredMonsterCount > 0)
            {
                m_trnfMonsterCount.gameObject.SetActive(true);
                m_trnfMonsterCount.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_057"], 0, m_tradeShipStep.RequiredMonsterCount);
            }
            else
            {
                m_trnfMonsterCount.gameObject.SetActive(false);
            }

            // The step row is shown only for steps with a named object, and its value starts at 0
            // of 1.
            if (sObjectName.Length > 0)
            {
                m_trnfStep.gameObject.SetActive(true);
                m_trnfStep.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_057"], 0, 1);
            }
            else
            {
                m_trnfStep.gameObject.SetActive(false);
            }
        }
        else
        {
            m_trnfMonsterCount.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_057"], 0, 0);
            m_trnfStep.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_057"], 0, 0);
        }
    }

    public void AbandonDungeon()
    {
        // Raises the abandon action directly, without the confirmation used by the combat out
        // button.
        TradeShipAbandonEvent();
    }

    private void CalculateTradeShipWatiningDuration()
    {
        // Chooses the schedule whose OpenTime, in seconds after midnight, passed most recently
        // today within the last 12 hours; if none qualifies, the first entry is used. For example,
        // at 13:30 (48600 s) with openings at 43200 and 64800, the first gives 5400 and the second
        // is negative, so 43200 wins.
        DateTime serverTime = Config.instance.GameConfig.GetCurrentServerTime();
        OpenSchedule targetSchedule = Config.instance.TradeShip.OpenScheduleList[0];
        double min = 12 * 60 * 60;
        for (int i = 0; i < Config.instance.TradeShip.OpenScheduleList.Count; i++)
        {
            double currentTime = (serverTime.TimeOfDay - TimeSpan.FromSeconds(Config.instance.TradeShip.OpenScheduleList[i].OpenTime)).TotalSeconds;
            if (currentTime >= 0 && currentTime < min)
            {
                min = currentTime;
                targetSchedule = Config.instance.TradeShip.OpenScheduleList[i];
            }               
        }

        DateTime TodayMidNight = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day);
        // The wait ends StartDelayTime seconds after the chosen opening, counted from the server
        // date's midnight.
        m_endTime = TodayMidNight.Add(TimeSpan.FromSeconds(targetSchedule.OpenTime + Config.instance.TradeShip.StartDelayTime));
        StartCoroutine(m_dungeonUI.DisplayWaitingMessage(m_endTime));
        Debug.Log("TradeShip StartDelayTime : " + m_endTime);
        // Both the waiting message and the time limit are driven toward the same end time.
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));
    }

    private void AdaptToCombatTime()
    {
        m_trnfInfo.gameObject.SetActive(true);
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        // Replaces the pre-start handler. After a result the button exits; otherwise it opens a
        // confirmation popup that abandons.
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_bIsFinish)
            {
                TradeShipExitEvent();
            }
            else
            {
                m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], TradeShipAbandonEvent);
            }
        });

        m_trnfBuff.gameObject.SetActive(true);
        UpdateDungeonScore(0);
        // Step 0 is looked up as the opening step, and if it is missing both rows show 0/0.
        UpdateDungeonStep(0, string.Empty);
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.TradeShip.LimitTime);
        // This is LimitTime less the tiny gap between the two server-time reads. TimeSpan.Minutes
        // excludes hours, so 3900 s would show as 05:00.
        double proceedTime = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"],
                System.TimeSpan.FromSeconds(proceedTime).Minutes.ToString("00"), System.TimeSpan.FromSeconds(proceedTime).Seconds.ToString("00"));

        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, true));
    }

    public void CheckTrainingReward()
    {
        // Hides the whole in-dungeon panel while the reward result is pending.
        transform.Find("PanelBackground").gameObject.SetActive(false);
        // Each call adds another pair of handlers to the controller's event, which destroy the
        // popup and close this UI.
        TradeShipController.Inst.DestroyResultPopupEvent += m_dungeonUI.DestroyResultPopup;
        TradeShipController.Inst.DestroyResultPopupEvent += m_dungeonUI.CloseSelf;
        // Stops the result-window timer started by DisplayDungeonClear or DisplayDungeonFail.
        StopAllCoroutines();
    }

    public void DungeonExit()
    {
        // Exiting raises the abandon action, not TradeShipExitEvent.
        TradeShipAbandonEvent();
    }
}
