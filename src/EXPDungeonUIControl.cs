/*
 * Fills the EXP dungeon's in-game panel and its clear and fail result popups, handing widget
 * creation, timers, card handling and popups to the DungeonUI component on the same GameObject.
 * Awake caches child transforms and sets fixed texts. AdaptDisplay then builds the wave and
 * monster rows, sets up the exit button and starts the entry countdown, and the first DungeonStart
 * after it starts the play timer. A clear or fail event stops this component's coroutines, sets
 * m_bIsFinish and builds the matching result popup; after that, the exit button and DungeonExit
 * send an exit instead of an abandon. Exit and abandon go out through two Action fields that
 * LoadControllerEvent connects to ExpDungeonController, so it must run before either one is
 * invoked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientCommon;
using ClientCommon.ServerEventBody;

/// <summary>
/// Implements the dungeon UI interfaces for the EXP dungeon, mostly by passing calls on to the
/// sibling DungeonUI component.
/// </summary>
public class EXPDungeonUIControl : MonoBehaviour, IDungeonUI, IDungeonWaveCount, IDungeonMonsterCount, IDungeonStart, IDungeonAbandon, iDungeonExit
{
    DungeonUI m_dungeonUI;
    Transform m_trnfResult;
    Transform m_trnfTime;
    Transform m_trnfBuff;
    Transform m_trnfInfo;
    Transform m_trnfWaveCount;
    Transform m_trnfMonsterCount;
    /// <summary>
    /// Set by AdaptDisplay and cleared by DungeonStart, so only the first DungeonStart after a
    /// display setup resets the counters and starts the play timer.
    /// </summary>
    bool m_bFirstWave = false;
    /// <summary>
    /// Once true, after a clear or fail, the out button and DungeonExit raise the exit event
    /// instead of the abandon event.
    /// </summary>
    bool m_bIsFinish = false;
    /// <summary>
    /// Reused: set to the play limit in AdaptDisplay and DungeonStart, and to the reward duration
    /// when the clear popup's button is pressed.
    /// </summary>
    DateTime m_startTime;
    DateTime m_endTime;

    /// <summary>
    /// Both actions are null until LoadControllerEvent subscribes to them, and every Invoke in this
    /// class depends on that.
    /// </summary>
    public System.Action EXPDungeonExitEvent;
    public System.Action EXPDungeonAbandonEvent;

    /// <summary>
    /// InitTransform has to run first, because InitString and InitButton read the transforms it
    /// finds.
    /// </summary>
    void Awake()
    {
        m_dungeonUI = transform.GetComponent<DungeonUI>();
        InitTransform();
        InitString();
        InitButton();
    }
    void InitTransform()
    {
        m_trnfResult = transform.Find("PanelResult");
        Transform trnfPanelBackground = transform.Find("PanelBackground");
        m_trnfTime = trnfPanelBackground.Find("ImageTimeBg");
        m_trnfBuff = trnfPanelBackground.Find("ButtonBuff");
        m_trnfInfo = trnfPanelBackground.Find("ImageInfoBg");
    }
    void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
    }
    void InitButton()
    {
        // Clearing first means a repeated setup leaves a single scripted listener on the buff
        // button.
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() => { m_dungeonUI.OpenBuffPopup(); });
    }

    #region IDungeonUI
    /// <summary>
    /// Requires Awake to have run. Creates the wave and monster rows from the same TextInfo0
    /// template under the info background, then shows zero counts.
    /// </summary>
    public void AdaptDisplay()
    {
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
        m_trnfWaveCount = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfMonsterCount = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfWaveCount.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_027"];
        m_trnfMonsterCount.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_004"];
        m_bFirstWave = true;
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        // The same button abandons, after a confirmation popup, while the run is in progress, and
        // exits once m_bIsFinish is set.
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_bIsFinish)
            {
                EXPDungeonExitEvent.Invoke();
            }
            else
            {
                m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], EXPDungeonAbandonEvent);
            }
        });
        m_trnfBuff.gameObject.SetActive(true);

        UpdateDungeonWaveCount(0);
        UpdateDungeonMonsterCount(0);

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.ExpDungeonList[0].LimitTime);

        // Measured right after m_endTime is set, so the value is about LimitTime. For example, 300
        // seconds gives "05" minutes and "00" seconds. Minutes is only the minutes component of
        // the span, so whole hours are not shown.
        TimeSpan ts = m_endTime - Config.instance.GameConfig.GetCurrentServerTime();
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"],
            TimeSpan.FromSeconds(ts.TotalSeconds).Minutes.ToString("00"),
            TimeSpan.FromSeconds(ts.TotalSeconds).Seconds.ToString("00"));

        // The pre-start countdown runs on this component, so the StopAllCoroutines in the clear
        // and fail handlers also stops it.
        StartCoroutine(m_dungeonUI.ICountDown(Config.instance.ExpDungeonList[0].StartDelayTime));
    }

    /// <summary>
    /// Builds the clear popup from a SEBExpDungeonClearEventBody. Any other body type is logged and
    /// ignored.
    /// </summary>
    public void DisplayDungeonClear(object eventBody)
    {
        SEBExpDungeonClearEventBody oExpDungeonClearInfo;
        if (eventBody is SEBExpDungeonClearEventBody)
        {
            oExpDungeonClearInfo = (SEBExpDungeonClearEventBody)eventBody;
        }
        else
        {
            print("EventBody is Not EXP DungeonClear EventBody");
            return;
        }

        //보상
        List<object> lstReward = new List<object>();
        // Players get a 30-second window to pick rewards. Each paid reshuffle restarts the window
        // from the current server time.
        int nRewardLimitTime = 30;
        DateTime RewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nRewardLimitTime);

        // Entries whose item id is not in ItemList are kept as null here, so lstReward stays the
        // same length as pickEntries and its indices keep matching.
        for (int i = 0; i < oExpDungeonClearInfo.pickEntries.Length; i++)
        {
            object mReward;
            // A type of 1 is built as a HeroGear from rewardGear. Every other type is looked up by
            // itemId, and List.Find returns null when nothing matches.
            if (oExpDungeonClearInfo.pickEntries[i].type == 1)
            {
                mReward = new HeroGear(oExpDungeonClearInfo.pickEntries[i].rewardGear);
            }
            else
            {
                Item item = Config.instance.ItemList.Find(match => match.ItemId == oExpDungeonClearInfo.pickEntries[i].itemId);
                mReward = item;
            }

            if (mReward != null)
            {
                lstReward.Add(mReward);
            }
            else
            {
                lstReward.Add(null);
            }
        }
        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear", false);
        m_dungeonUI.InitResultDisplay();
        // Stops the countdown and time-limit coroutines started on this component before the
        // result timers below are started.
        StopAllCoroutines();
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "NewDisplayDungeonWin");
        Transform trnfDungeonWin = m_trnfResult.Find("NewDisplayDungeonWin/PopupBackground");
        trnfDungeonWin.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_021"];
        trnfDungeonWin.Find("ClearInfo/ClearTime/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_022"];
        trnfDungeonWin.Find("ClearInfo/ClearTime/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_101"],
                                                                                                 TimeSpan.FromSeconds(oExpDungeonClearInfo.playTime).Minutes.ToString("00"),
                                                                                                 TimeSpan.FromSeconds(oExpDungeonClearInfo.playTime).Seconds.ToString("00"));

        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_025"];
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_026"];
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextValue").GetComponent<Text>().text = oExpDungeonClearInfo.rewardExp.ToString("n0");
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1").gameObject.SetActive(false);
        trnfDungeonWin.Find("Random/Text1").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_035"];
        trnfDungeonWin.Find("TimeLeft/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_034"];
        // The rank sprite name is "ico_evaluation_0" followed by clearGradeId.
        trnfDungeonWin.Find("ImageRank").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_evaluation_0" + oExpDungeonClearInfo.clearGradeId);
        trnfDungeonWin.Find("ButtonPick/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_012"];
        // Shows the cost for the current PickCount. The button starts out not interactable here.
        trnfDungeonWin.Find("ButtonPick/TextBox/Text").GetComponent<Text>().text = m_dungeonUI.needPickDia[m_dungeonUI.PickCount].ToString();
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.AddListener(() =>
        {
            // When PickCount is 0 or less, a press opens all the cards with OpenRewardCardAll. It
            // first checks Dia against needPickDia at that count and disables the button so the
            // cards open only once.
            if (m_dungeonUI.PickCount <= 0)
            {
                if(Config.instance.SelectedPlayCharacter.Dia < m_dungeonUI.needPickDia[m_dungeonUI.PickCount])
                {
                    m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
                    return;
                }

                Transform trnfButtonPick = trnfDungeonWin.Find("ButtonPick");
                if (trnfButtonPick != null)
                {
                    Button btnReroll = trnfButtonPick.GetComponent<Button>();
                    if (btnReroll != null)
                    {
                        btnReroll.interactable = false;
                        m_dungeonUI.OpenRewardCardAll(lstReward, DungeonType.ExpDungeon);
                    }
                }
                return;
            }

            //횟수제한 4회초과
            if (m_dungeonUI.PickCount >= 4)
            {
                m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_140"], 0, ToastPosition.Center);
                return;
            }

            if (Config.instance.SelectedPlayCharacter.Dia < m_dungeonUI.needPickDia[m_dungeonUI.PickCount])
            {
                m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
                return;
            }

            trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
            StartCoroutine(m_dungeonUI.ShuffleCards());

            // Stopping the previous reward timer keeps only one ITimeDungeonReward running, so an
            // older deadline cannot end the window early.
            if (_rewardCoroutine != null)
            {
                StopCoroutine(_rewardCoroutine);
            }
            RewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nRewardLimitTime);
            _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(RewardEndTime));
        });

        trnfDungeonWin.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_007"];
        // Closes the result popup and starts a RewardDuration timer from the current server time,
        // reusing m_startTime and m_endTime, then opens the marble popup.
        trnfDungeonWin.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_dungeonUI.DestroyResultPopup();
            m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
            m_endTime = m_startTime.AddSeconds(Config.instance.ExpDungeonList[0].RewardDuration);
            StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -3, false));
            ((InGame)InGameController.Inst.ControlledView).gameUI.OpenMarblePopup();
        });

        // Fills the four reward slots. This reads pickEntries[0..3] and lstReward[0..3], so it
        // relies on the server sending at least four entries.
        for (int i = 0; i < 4; i++)
        {
            Transform trnfItem = trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle/ImageItem");

            // For type 1, lstReward[i] is always the HeroGear built above, so the cast to HeroGear
            // is never null here.
            if (oExpDungeonClearInfo.pickEntries[i].type == 1)
            {
                //장비
                HeroGear item = lstReward[i] as HeroGear;
                trnfItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + item.GearId);
                trnfItem.Find("Text").GetComponent<Text>().text = item.ItemName;
                trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("00"));
                m_dungeonUI.AssembleItem(trnfItem, item);
            }
            else
            {
                //골드, 아이템
                Item item = Config.instance.ItemList.Find(a => a.ItemId == oExpDungeonClearInfo.pickEntries[i].itemId);
                // The icon is loaded from itemId even when the item is not found. The name and
                // grade frame are set only when the lookup succeeds.
                trnfItem.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + oExpDungeonClearInfo.pickEntries[i].itemId);
                if (item != null)
                {
                    trnfItem.Find("Text").GetComponent<Text>().text = item.Name;
                    trnfItem.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + item.Grade.ToString("00"));
                }
                m_dungeonUI.OffImageItemOption(trnfItem);
            }

            // The for-loop variable is shared by every iteration, so without this copy each
            // toggle's closure would see the final value, 4.
            int nIndex = i;
            trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
            {
                if (value)
                {
                    // Only one card can be opened through a toggle at a time. While a card is
                    // open, the toast is shown instead.
                    if (!m_dungeonUI.m_bIsCardOpen)
                    {
                        m_dungeonUI.OpenRewardCard(nIndex, lstReward, DungeonType.ExpDungeon);
                    }
                    else
                    {
                        m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_099"], 0, ToastPosition.Center);
                    }
                }
            });

        }
        StartCoroutine(m_dungeonUI.DisplayDungeonWinAnim());
        // The first reward window starts here. Its handle is kept so a paid reshuffle can stop it.
        _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(RewardEndTime));

        // 던전 진행횟수
        ExpDungeon exp = Config.instance.ExpDungeonList[0];
        // For example, with PlayCount 2 and EnterCount 3, the count shows in white and the retry
        // button is enabled. With 3 and 3 it shows in red, and the button is disabled and dimmed.
        string sColor = string.Format(Config.instance.Dic["A28_TXT_171"], exp.PlayCount, exp.EnterCount);
        if (exp.PlayCount < exp.EnterCount)
        {
            // 기존 색 화이트
            sColor = "<color=#FFFFFFFF>" + sColor + "</color>";

            // The retry button is reused on every clear, so its old listener is removed before
            // retryDungeon is added.
            m_trnfInfo.Find("ImageBg/ButtonNext2").GetComponent<Button>().onClick.RemoveAllListeners();//초기화
            m_trnfInfo.Find("ImageBg/ButtonNext2").GetComponent<Button>().onClick.AddListener(() =>
            {
                ExpDungeonController.Inst.retryDungeon();
            });
            m_trnfInfo.Find("ImageBg/ButtonNext2").GetComponent<Button>().enabled = true;
            m_trnfInfo.Find("ImageBg/Dim").gameObject.SetActive(false);
            m_trnfInfo.Find("ImageBg/ButtonNext2/ImageOutArrow").gameObject.SetActive(true);
        }
        else
        {
            // 기존 색 레드
            sColor = "<color=#FF0000FF>" + sColor + "</color>";

            m_trnfInfo.Find("ImageBg/ButtonNext2").GetComponent<Button>().enabled = false;
            m_trnfInfo.Find("ImageBg/Dim").gameObject.SetActive(true);
            m_trnfInfo.Find("ImageBg/ButtonNext2/ImageOutArrow").gameObject.SetActive(false);
        }

        m_trnfInfo.Find("ImageBg/ButtonNext2/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_011"];
        m_trnfInfo.Find("ImageBg/ButtonNext2").gameObject.SetActive(true);

        // After a clear, the wave row is reused as the run-count line: its value is hidden and the
        // monster row is removed.
        m_trnfWaveCount.Find("Value").gameObject.SetActive(false);
        m_trnfMonsterCount.gameObject.SetActive(false);

        // 던전 진행횟수 텍스트
        m_trnfWaveCount.Find("Text").GetComponent<Text>().text = 
            Config.instance.Dic["A28_TXT_170"] + sColor;
    }

    /// <summary>
    /// Builds the fail popup from a SEBExpDungeonFailEventBody, showing the EXP earned and an exit
    /// button. Any other body type is logged and ignored.
    /// </summary>
    public void DisplayDungeonFail(object eventBody)
    {
        SEBExpDungeonFailEventBody oExpDungeonFail;
        if (eventBody is SEBExpDungeonFailEventBody)
        {
            oExpDungeonFail = (SEBExpDungeonFailEventBody)eventBody;
        }
        else
        {
            print("EventBody is Not EXP DungeonFail EventBody");
            return;
        }
        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonFail", false);
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayDungeonLose");
        Transform trnfDungeonLose = m_trnfResult.Find("DisplayDungeonLose/PopupBackground");

        trnfDungeonLose.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_011"];
        trnfDungeonLose.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            EXPDungeonExitEvent.Invoke();
        });

        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.EXP, oExpDungeonFail.rewardExp, trnfDungeonLose.Find("RewardList"));

        // Integer division, so a RewardDuration of 60 gives an automatic exit after 10 seconds,
        // and 5 gives 0.
        int nEndTime = Config.instance.ExpDungeonList[0].RewardDuration / 6;
        DateTime endTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nEndTime);
        // When that count ends, the exit event is passed in to be fired, the same one the button
        // raises.
        StartCoroutine(m_dungeonUI.ITimeDungeonLoseExitCount(endTime, EXPDungeonExitEvent));
    }

    public void UpdateDungeonAbandon(object responseBody)
    {
        
    }

    /// <summary>
    /// Only the first call after AdaptDisplay does anything. It hides every child of the count
    /// background except the first one and starts the LimitTime play timer.
    /// </summary>
    public void DungeonStart()
    {
        Transform trnfCountBg = transform.Find("PanelBackground/ImageCountBg");

        //최초 Wave갱신
        if (!m_bFirstWave)
        {
            return;
        }

        //웨이브 카운트
        for (int i = 1; i < trnfCountBg.childCount; i++)
        {
            trnfCountBg.GetChild(i).gameObject.SetActive(false);
        }
        
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.ExpDungeonList[0].LimitTime);
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, true));
        m_bFirstWave = false;
    }

    /// <summary>
    /// The += means that calling this twice subscribes the controller twice, so each exit or
    /// abandon would then be sent twice.
    /// </summary>
    public void LoadControllerEvent()
    {
        EXPDungeonExitEvent += ExpDungeonController.Inst.SendExpDungeonExitEvent;
        EXPDungeonAbandonEvent += ExpDungeonController.Inst.SendExpDungeonAbandonEvent;
    }
    #endregion

    #region IDungeonWaveCount
    /// <summary>
    /// Shows the current wave against the configured WaveCount of the first ExpDungeonList entry.
    /// </summary>
    public void UpdateDungeonWaveCount(int nWaveCount)
    {
        m_trnfWaveCount.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_028"], nWaveCount, Config.instance.ExpDungeonList[0].WaveCount);
    }
    #endregion

    #region IDungeonMonsterCount
    /// <summary>
    /// Uses the A28_TXT_030 format string with the count as its only argument.
    /// </summary>
    public void UpdateDungeonMonsterCount(int nMonsterCount)
    {
        m_trnfMonsterCount.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_030"], nMonsterCount);
    }
    #endregion

    #region IDungeonAbandon
    public void AbandonDungeon()
    {
        EXPDungeonAbandonEvent.Invoke();
    }
    #endregion

    #region IDungeonExit
    /// <summary>
    /// Sends an exit once the result is known, and an abandon while the run is still in progress.
    /// </summary>
    public void DungeonExit()
    {
        if (m_bIsFinish)
        {
            EXPDungeonExitEvent.Invoke();
        }
        else
        {
            EXPDungeonAbandonEvent.Invoke();
        }
    }
    #endregion


    /// <summary>
    /// Holds the current ITimeDungeonReward coroutine so a paid reshuffle can stop it and start a
    /// new one.
    /// </summary>
    Coroutine _rewardCoroutine = null;
}
