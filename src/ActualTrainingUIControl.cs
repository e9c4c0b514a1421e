/*
 * Runs the in-dungeon screen for actual training, which shows only a countdown clock and an exit
 * button. Awake caches transforms and labels. AdaptDisplay hides the info panel and buff button,
 * wires the exit button and starts a time limit from ActualTraining.RemainTime.
 * UpdateRemainDungeonTime restarts that clock from new server values. The exit button and
 * DungeonExit raise ActualTrainingExitEvent, which LoadControllerEvent links to the controller.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Clear, fail and abandon hooks are empty; only the clock and the exit change this screen.
/// </summary>
public class ActualTrainingUIControl : MonoBehaviour, IDungeonUI, IDungeonTime, iDungeonExit {

    // DungeonUI
    DungeonUI m_dungeonUI;

    // 공용 Transform
    Transform m_trnfResult;
    Transform m_trnfTime;
    Transform m_trnfBuff;
    Transform m_trnfInfo;

    // 종료 여부
    bool m_bIsFinish;

    // 시간 표시 값
    DateTime m_startTime;
    DateTime m_endTime;

    // 콜백 등록
    public Action ActualTrainingExitEvent;

    void Awake() {
        
        m_dungeonUI = transform.GetComponent<DungeonUI>();
        InitTransform();
        InitString();
        InitButton(); 
    }
    private void InitTransform() {
        m_trnfResult = transform.Find("PanelResult");
        Transform trnfPanelBackground = transform.Find("PanelBackground");
        m_trnfTime = trnfPanelBackground.Find("ImageTimeBg");
        m_trnfBuff = trnfPanelBackground.Find("ButtonBuff");
        m_trnfInfo = trnfPanelBackground.Find("ImageInfoBg");
    }
    private void InitString() {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
    }
    /// <summary>
    /// The buff button is wired here, but AdaptDisplay hides it.
    /// </summary>
    private void InitButton() {
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() => { m_dungeonUI.OpenBuffPopup(); });
    }

    public void AdaptDisplay() {

        m_trnfInfo.gameObject.SetActive(false);

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() => {
            ActualTrainingExitEvent();
        });

        m_trnfBuff.gameObject.SetActive(false);

        // The end time comes from RemainTime rather than a fixed limit, and the label splits it
        // into two-digit minute and second components, so 125 seconds reads as 02 and 05.
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.ActualTraining.RemainTime);
        double _SecondsLeft = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"],
            TimeSpan.FromSeconds(_SecondsLeft).Minutes.ToString("00"),
            TimeSpan.FromSeconds(_SecondsLeft).Seconds.ToString("00"));
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));
    }

    public void DisplayDungeonClear(object eventBody) {
        // Do Nothing
    }

    public void DisplayDungeonFail(object eventBody) {
        // Do Nothing
    }

    public void UpdateDungeonAbandon(object responseBody) {
        // Do Nothing
    }

    public void LoadControllerEvent() {
        ActualTrainingExitEvent += ActualTrainingController.Inst.SendActualTrainingExit;
    }

    public void UpdateRemainDungeonTime(float remainTime, int turn, DateTime date) {
        // The running time limit is stopped first, so only the one restarted below drives the
        // clock.
        StopAllCoroutines();
        // The previous remaining time and turn are copied into the OfLastDate fields before the
        // new values overwrite them, keeping the prior state beside the new Date.
        Config.instance.ActualTraining.RemainingTimeOfLastDate = Config.instance.ActualTraining.RemainTime;
        Config.instance.ActualTraining.ActualTrainingTurnOfLastDate = Config.instance.ActualTraining.ActualTrainingTurn;
        Config.instance.ActualTraining.Date = date;
        Config.instance.ActualTraining.SetRemainTime(remainTime);
        Config.instance.ActualTraining.ActualTrainingTurn = turn;
        // The end time is built from RemainTime after SetRemainTime has run, and the label is
        // refreshed at once instead of waiting for the coroutine.
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.ActualTraining.RemainTime);
        double _SecondsLeft = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"],
            TimeSpan.FromSeconds(_SecondsLeft).Minutes.ToString("00"),
            TimeSpan.FromSeconds(_SecondsLeft).Seconds.ToString("00"));
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));
    }

    /// <summary>
    /// Raises the same event as the exit button.
    /// </summary>
    public void DungeonExit() {
        ActualTrainingExitEvent();
    }
}
