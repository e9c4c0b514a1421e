/*
 * Drives the dungeon HUD and result screens for a Field of Honor match, handing popups, countdowns
 * and timers to the DungeonUI component on the same object. Awake caches child transforms and
 * wires the buff button. AdaptDisplay then prepares the clock and starts the opening countdown,
 * and DungeonStart starts the match timer. DisplayDungeonClear or DisplayDungeonFail stops this
 * component's coroutines and builds a result panel with its own reward timers. Exit and abandon
 * requests leave through two Action fields, which LoadControllerEvent must fill before any button,
 * exit or timer invokes them, because they are called without a null check.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FieldOfHonorUIControl : MonoBehaviour, IDungeonUI, IDungeonStart, iDungeonExit {

    private DungeonUI m_dungeonUI;

    private Transform m_trnfResult;
    private Transform m_trnfTime;
    private Transform m_trnfBuff;
    private Transform m_trnfInfo;

    /// <summary>
    /// Set to true once a victory or defeat panel has been shown; nothing in this class sets it
    /// back.
    /// </summary>
    private bool m_bIsFinish;

    /// <summary>
    /// Shared by the match clock and the result timers: AdaptDisplay, DungeonStart and both result
    /// methods each overwrite this pair with a fresh server-time window before starting a timer.
    /// </summary>
    private DateTime m_startTime;
    private DateTime m_endTime;

    /// <summary>
    /// False only when the character's ranking equals 1001; the defeat panel then shows a localized
    /// text in place of a rank number.
    /// </summary>
    private bool m_bInRanking
    {
        get
        {
            if (Config.instance.SelectedPlayCharacter.FieldOfHonorRanking == 1001)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Invoked by the result panel's close button and by the reward exit countdown.
    /// </summary>
    public System.Action FieldOfHonorExitEvent;
    /// <summary>
    /// Invoked by the clock panel's leave button and by DungeonExit.
    /// </summary>
    public System.Action FieldOfHonorAbandonEvent;

    void Awake()
    {
        // DungeonUI must be on the same GameObject; every popup, countdown and timer below goes
        // through it.
        m_dungeonUI = this.transform.GetComponent<DungeonUI>();
        // Transforms must be cached first, because InitString and InitButton read them.
        InitTransform();
        InitString();
        InitButton();
    }

    void InitTransform()
    {
        m_trnfResult = this.transform.Find("PanelResult");

        // The time, buff and info panels all live under PanelBackground, so renaming any of them
        // breaks the Find calls here.
        Transform trnfBackground = this.transform.Find("PanelBackground");
        m_trnfTime = trnfBackground.Find("ImageTimeBg");
        m_trnfBuff = trnfBackground.Find("ButtonBuff");
        m_trnfInfo = trnfBackground.Find("ImageInfoBg");

    }

    void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
    }

    void InitButton()
    {
        // Listeners are cleared first so repeated calls leave exactly one handler on the button.
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() => 
        {
            // Buff Popup
            m_dungeonUI.OpenBuffPopup();
        });
    }

    public void AdaptDisplay()
    {
        m_trnfInfo.gameObject.SetActive(false);

        // The leave button abandons the match rather than exiting it.
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
        {
            FieldOfHonorAbandonEvent();
        });

        m_trnfBuff.gameObject.SetActive(true);

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.FOH.LimitTime);

        // remainTime is measured right after m_endTime is set, so it is about LimitTime. A
        // LimitTime of 90 shows 01 and 30. Only the minutes and seconds components are formatted,
        // so a limit of 3600 seconds or more loses its hour part on screen.
        double remainTime = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(remainTime).Minutes.ToString("00"), TimeSpan.FromSeconds(remainTime).Seconds.ToString("00"));

        // The countdown runs on this component, so StopAllCoroutines in a result method also
        // cancels it.
        StartCoroutine(m_dungeonUI.ICountDown(Config.instance.FOH.StartDelayTime));
    }

    public void DisplayDungeonClear(object eventBody)
    {
        ClientCommon.ServerEventBody.SEBFieldOfHonorVictoryEventBody scResult;

        // Any other body type only logs a message and leaves the screen unchanged.
        if (eventBody is ClientCommon.ServerEventBody.SEBFieldOfHonorVictoryEventBody)
        {
            scResult = (ClientCommon.ServerEventBody.SEBFieldOfHonorVictoryEventBody)eventBody;
        }
        else
        {
            print("EventBody is not FieldOfHonor Clear EventBody");
            return;
        }

        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear", false);

        // The result UI is reset and this component's timers are stopped before the victory panel
        // is built, so the match clock does not keep running behind it.
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();

        m_bIsFinish = true;

        // The Find below looks up the created child by this same name.
        m_dungeonUI.CreateObject(m_trnfResult, "DisplayArenaVictory");

        Transform trnf = m_trnfResult.Find("DisplayArenaVictory");

        trnf.Find("ImageVictory/TextVictory").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_038"];
        trnf.Find("TextHonorPoint").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_039"];
        trnf.Find("TextEXP").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_042"];
        trnf.Find("TextRanking").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_040"];
        trnf.Find("ButtonClose/Text").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_025"];

        // The #,###,##0 format groups thousands and still prints 0 for zero. For example, 1234567
        // becomes 1,234,567, using the current culture's separator.
        trnf.Find("TextHonorPoint/TextValue").GetComponent<Text>().text = scResult.rewardFamePoint.ToString("#,###,##0");
        trnf.Find("TextEXP/TextValue").GetComponent<Text>().text = scResult.rewardExp.ToString("#,###,##0");
        // Shows the stored ranking minus the ranking in the result: a stored 50 and a result of 30
        // display 20.
        trnf.Find("TextRanking/TextValue").GetComponent<Text>().text = (Config.instance.SelectedPlayCharacter.FieldOfHonorRanking - scResult.ranking).ToString("#,###,##0");

        trnf.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            FieldOfHonorExitEvent();
        });

        // The match window is replaced by a reward window of RewardDuration seconds for the result
        // timer.
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.FOH.RewardDuration);

        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));

        // A second deadline, computed the same way, drives the countdown that invokes
        // FieldOfHonorExitEvent. The defeat path passes false where this passes true.
        int remainTime = Config.instance.FOH.RewardDuration;
        DateTime preventExitTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(remainTime);
        StartCoroutine(m_dungeonUI.ITimeFieldOfHonorExitCount(preventExitTime, FieldOfHonorExitEvent, true));
    }

    public void DisplayDungeonFail(object eventBody)
    {
        ClientCommon.ServerEventBody.SEBFieldOfHonorDefeatEventBody scResult = null;
        ClientCommon.CommandBody.FieldOfHonorAbandonResponseBody csResult = null;

        // Both a server defeat event and an abandon response are accepted; the method continues if
        // either type check succeeds.
        if (eventBody is ClientCommon.ServerEventBody.SEBFieldOfHonorDefeatEventBody)
        {
            scResult = (ClientCommon.ServerEventBody.SEBFieldOfHonorDefeatEventBody)eventBody;
        }
        else
        {
            print("EventBody is not FieldOfHonor Fail EventBody");
        }

        if (eventBody is ClientCommon.CommandBody.FieldOfHonorAbandonResponseBody)
        {
            csResult = (ClientCommon.CommandBody.FieldOfHonorAbandonResponseBody)eventBody;
        }
        else
        {
            print("EventBody is not FieldOfHonor Fail ResponseBody");
        }

        // Neither type matched, so no panel is shown and the timers keep running.
        if (scResult == null && csResult == null)
            return;

        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonFail", false);

        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayArenaLose");

        Transform trnf = m_trnfResult.Find("DisplayArenaLose");

        trnf.Find("ImageLose/TextLose").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_043"];
        trnf.Find("TextHonorPoint").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_039"];
        trnf.Find("TextEXP").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_042"];
        trnf.Find("TextRanking").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_045"];
        trnf.Find("ButtonClose/Text").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_025"];

        // Reward values come from whichever body matched.
        if (scResult != null)
        {
            trnf.Find("TextHonorPoint/TextValue").GetComponent<Text>().text = scResult.rewardFamePoint.ToString("#,###,##0");
            trnf.Find("TextEXP/TextValue").GetComponent<Text>().text = scResult.rewardExp.ToString("#,###,##0");
        }

        if (csResult != null)
        {
            trnf.Find("TextHonorPoint/TextValue").GetComponent<Text>().text = csResult.rewardFamePoint.ToString("#,###,##0");
            trnf.Find("TextEXP/TextValue").GetComponent<Text>().text = csResult.rewardExp.ToString("#,###,##0");
        }

        // Unlike the victory panel, defeat shows the stored ranking itself rather than a
        // difference.
        if (m_bInRanking)
            trnf.Find("TextRanking/TextValue").GetComponent<Text>().text = Config.instance.SelectedPlayCharacter.FieldOfHonorRanking.ToString();
        else
            trnf.Find("TextRanking/TextValue").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_111"];

        trnf.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        trnf.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            FieldOfHonorExitEvent();
        });

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.FOH.RewardDuration);

        // Same reward timers as the victory path.
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));

        int remainTime = Config.instance.FOH.RewardDuration;
        DateTime preventExitTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(remainTime);
        StartCoroutine(m_dungeonUI.ITimeFieldOfHonorExitCount(preventExitTime, FieldOfHonorExitEvent, false));
    }

    public void UpdateDungeonAbandon(object responseBody)
    {
    }

    public void LoadControllerEvent()
    {
        // Handlers are added with +=, so calling this twice sends each request twice per
        // invocation.
        FieldOfHonorExitEvent += FieldOfHonorController.Inst.SendFieldOfHonorExit;
        FieldOfHonorAbandonEvent += FieldOfHonorController.Inst.SendFieldOfHonorAbandon;
    }

    public void DungeonStart()
    {
        Transform trnfCount = this.transform.Find("PanelBackground/ImageCountBg");
        // The loop starts at 1, so the first child of ImageCountBg is left as it is and every
        // other child is hidden.
        for (int i = 1; i < trnfCount.childCount; i++)
        {
            trnfCount.GetChild(i).gameObject.SetActive(false);
        }

        // Restarts the LimitTime window from the current server time, so the match deadline counts
        // from this call rather than from AdaptDisplay.
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.FOH.LimitTime);

        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, true));
    }

    public void DungeonExit()
    {
        // Leaving the dungeon is reported to the controller as an abandon.
        FieldOfHonorAbandonEvent();
    }
}
