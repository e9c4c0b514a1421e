/*
 * Drives the gold dungeon's on-screen HUD. Awake caches the panel transforms, sets the button
 * labels and wires the buff button. AdaptDisplay builds the wave counter, wires the exit button
 * and the first clock text, and starts the pre-start countdown. DungeonStart then starts the
 * limit-time timer, once per AdaptDisplay. The clear and fail handlers stop the running
 * coroutines, set m_bIsFinish and build result popups with their own exit timers. m_bIsFinish
 * decides whether leaving fires the exit or the abandon action. Both actions are null until
 * LoadControllerEvent subscribes them, and invoking a null action throws.
 */
using ClientCommon.ServerEventBody;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GoldDungeonUIControl : MonoBehaviour, IDungeonUI, IDungeonWaveCount, IDungeonScore, IDungeonStart, IDungeonAbandon, iDungeonExit
{
    /// <summary>
    /// Sibling DungeonUI component that builds the info rows, popups and timer coroutines used
    /// throughout this class.
    /// </summary>
    private DungeonUI m_dungeonUI;

    private Transform m_trnfResult;
    private Transform m_trnfTime;
    private Transform m_trnfBuff;
    private Transform m_trnfInfo;

    private Transform m_trnfWaveCount;

    /// <summary>
    /// Set by AdaptDisplay and cleared by DungeonStart, so the limit timer is started at most once
    /// per AdaptDisplay call.
    /// </summary>
    private bool m_bFirstWave = false;
    /// <summary>
    /// Becomes true only on clear or fail; until then every way out is treated as abandoning.
    /// </summary>
    private bool m_bIsFinish = false;

    /// <summary>
    /// Overwritten by AdaptDisplay, DungeonStart and DisplayDungeonClear; each of them computes
    /// m_endTime from the start time it has just read.
    /// </summary>
    private DateTime m_startTime;
    private DateTime m_endTime;

    /// <summary>
    /// Both actions are invoked without a null check, so they must be subscribed before the exit
    /// button or DungeonExit can be used.
    /// </summary>
    public Action GoldDungeonExitEvent;
    public Action GoldDungeonAbandonEvent;

    void Awake()
    {
        // InitString and InitButton look up children of the transforms found by InitTransform, so
        // this order must be kept.
        m_dungeonUI = GetComponent<DungeonUI>();

        InitTransform();
        InitString();
        InitButton();
    }

    private void InitTransform()
    {
        m_trnfResult = transform.Find("PanelResult");

        Transform trnfBg = transform.Find("PanelBackground");
        m_trnfTime = trnfBg.Find("ImageTimeBg");
        m_trnfBuff = trnfBg.Find("ButtonBuff");
        m_trnfInfo = trnfBg.Find("ImageInfoBg");
    }

    private void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
    }

    private void InitButton()
    {
        // Clearing the script-added listeners first keeps repeated calls from stacking several
        // handlers on the buff button.
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(delegate
        {
            m_dungeonUI.OpenBuffPopup();
        });
    }

    public void AdaptDisplay()
    {
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
        // Clones the TextInfo0 template row under the info background; its Text child holds the
        // label and its Value child is rewritten by UpdateDungeonWaveCount.
        m_trnfWaveCount = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));

        m_trnfWaveCount.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_027"];

        // Arms DungeonStart so the next start call begins the limit timer.
        m_bFirstWave = true;

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(delegate
        {
            // Once finished, the player is asked to confirm only if dropped items are still on the
            // ground; otherwise the exit fires at once. Before finishing, a confirmation popup is
            // always shown, with text that depends on the drops.
            if (m_bIsFinish == true)
            {
                if (GoldDungeonController.Inst.IsExistDropItem())
                    m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_172"], GoldDungeonExitEvent); // 보스에게서 떨어진 아이템을 획득하지 않았을 때 표시
                else
                    GoldDungeonExitEvent();
            }
            else // 보스를 잡기 전까지는 포기
            {
                if (GoldDungeonController.Inst.IsExistDropItem())
                    m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_172"], GoldDungeonAbandonEvent); // 보스에게서 떨어진 아이템을 획득하지 않았을 때 표시
                else
                    m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], GoldDungeonAbandonEvent); // 보스에게서 떨어진 아이템이 없을때 표시
            }
        });

        m_trnfBuff.gameObject.SetActive(true);
        // Shows zero waves out of the configured total before any wave arrives.
        UpdateDungeonWaveCount(0);

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        // All limits come from the first entry of GoldDungeonList.
        m_endTime = m_startTime.AddSeconds(Config.instance.GoldDungeonList[0].LimitTime);

        // Because the start time was just read, this is about LimitTime. For example, 600 seconds
        // gives "10" and "00". TimeSpan.Minutes is only the minutes component, so 3900 seconds
        // would show "05".
        double remainTime = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(remainTime).Minutes.ToString("00"), TimeSpan.FromSeconds(remainTime).Seconds.ToString("00"));

        // Starts the pre-start countdown for StartDelayTime; the limit timer waits for
        // DungeonStart.
        StartCoroutine(m_dungeonUI.ICountDown(Config.instance.GoldDungeonList[0].StartDelayTime));
    }

    public void DisplayDungeonClear(object eventBody)
    {
        // Any other body type is logged and ignored before any sound or UI changes.
        if (eventBody is SEBGoldDungeonClearEventBody)
        {
            SEBGoldDungeonClearEventBody goldClearEventBody = (SEBGoldDungeonClearEventBody)eventBody;
        }
        else
        {
            print("EventBody is Not Gold DungeonClear EventBody");
            return;
        }

        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear", false);

        m_dungeonUI.InitResultDisplay();
        // Stops every coroutine this component started, such as the limit timer, before the result
        // timers below are started.
        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayBossWin");
        Transform PopupBackground = m_trnfResult.Find("DisplayBossWin/PopupBackground");

        PopupBackground.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_021"];
        PopupBackground.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_009"];

        // The item list section of the win popup is hidden.
        PopupBackground.Find("ItemList").gameObject.SetActive(false);

        PopupBackground.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
        {
            m_dungeonUI.DestroyResultPopup();
        });

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        // The reward window is RewardDuration seconds from the moment the clear event arrives.
        m_endTime = m_startTime.AddSeconds(Config.instance.GoldDungeonList[0].RewardDuration);

        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -3)); // 보스 보상 수령 남은 시간

        // The boss-exit count is a fixed 30 seconds from now, independent of RewardDuration.
        int exitSeconds = 30;
        DateTime exitTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(exitSeconds);

        StartCoroutine(m_dungeonUI.ITimeBossExitCount(exitTime));

        // Runs the button's handler at once, so DestroyResultPopup runs right after the popup is
        // built, while the coroutines started above keep running.
        PopupBackground.Find("Button").GetComponent<Button>().onClick.Invoke();
    }

    public void DisplayDungeonFail(object eventBody)
    {
        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonFail", false);

        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayDungeonLose");
        Transform PopupBackground = m_trnfResult.Find("DisplayDungeonLose/PopupBackground");

        PopupBackground.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_040"];
        PopupBackground.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];

        // Clears earlier script listeners so the button fires the exit only once.
        PopupBackground.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        PopupBackground.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
        {
            GoldDungeonExitEvent();
        });

        // Integer division: RewardDuration 60 gives 10 seconds, and any value below 6 gives 0.
        int loseSeconds = Config.instance.GoldDungeonList[0].RewardDuration / 6;
        DateTime loseTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(loseSeconds);

        // The coroutine receives the exit action, which it is handed for when the lose countdown
        // reaches loseTime.
        StartCoroutine(m_dungeonUI.ITimeDungeonLoseExitCount(loseTime, GoldDungeonExitEvent));
    }

    public void UpdateDungeonAbandon(object responseBody)
    {
        
    }

    public void UpdateDungeonWaveCount(int nWaveCount)
    {
        // Fills the format's two slots with the current wave and the configured total, e.g. 3 and
        // 10.
        m_trnfWaveCount.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_028"], nWaveCount, Config.instance.GoldDungeonList[0].WaveCount);
    }

    public void DungeonStart()
    {
        if (m_bFirstWave == false)
            return;

        Transform trnfImageCountBg = transform.Find("PanelBackground/ImageCountBg");

        // Returning here leaves m_bFirstWave set, so a later call can still start the timer.
        if (trnfImageCountBg == null)
            return;

        // Starts at 1, so the first child of the count background stays as it is while the rest
        // are hidden.
        for (int i=1; i<trnfImageCountBg.childCount; i++)
            trnfImageCountBg.GetChild(i).gameObject.SetActive(false);


        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.GoldDungeonList[0].LimitTime);

        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, true));

        m_bFirstWave = false;
    }

    public void UpdateDungeonScore(int nScore)
    {
        
    }

    public void LoadControllerEvent()
    {
        // Each call adds another subscription, so calling this twice sends each request twice.
        GoldDungeonExitEvent += GoldDungeonController.Inst.SendGoldDungeonExitEvent;
        GoldDungeonAbandonEvent += GoldDungeonController.Inst.SendGoldDungeonAbandonEvent;
    }

    public void AbandonDungeon()
    {
        GoldDungeonAbandonEvent();
    }

    public void DungeonExit()
    {
        // Same rule as the exit button, but without any confirmation popup.
        if (m_bIsFinish == true)
            GoldDungeonExitEvent();
        else
            GoldDungeonAbandonEvent();
    }
}
