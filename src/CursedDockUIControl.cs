/*
 * Runs the HUD and result popups of the cursed dock dungeon, and leaves shared widgets, timers and
 * reward cards to the DungeonUI component on the same object. Awake caches child transforms,
 * labels and the buff button. AdaptDisplay then builds the NPC-HP and monster-count rows and the
 * exit button, and DungeonStart starts the play-time limit once. A clear, fail or abandon result
 * stops this component's coroutines and sets m_bIsFinish, which turns leaving from an abandon
 * request into an exit request. Both requests go out through the two Action fields, so
 * LoadControllerEvent must wire them to CursedDockController before any path invokes them.
 */
using System;
using System.Collections.Generic;
using ClientCommon.ServerEventBody;
using UnityEngine;
using UnityEngine.UI;

using Body = ClientCommon.Body;
using ClientCommon;

public class CursedDockUIControl : MonoBehaviour, IDungeonUI, IDungeonMonsterCount, IDungeonNPCHP, IDungeonStart, IDungeonAbandon, iDungeonExit
{
    private DungeonUI m_dungeonUI;   // 던전이 공통으로 갖는 UI 스크립트.
    private Transform m_trnfResult;
    private Transform m_trnfTime;
    private Transform m_trnfBuff;
    private Transform m_trnfInfo;
    private Transform m_trnfNPCHP;
    private Transform m_trnfMonsterCount;
    /// <summary>
    /// m_bFirstWave lets DungeonStart do its timer setup once per AdaptDisplay. m_bIsFinish turns
    /// true when any result is shown and decides whether leaving sends exit or abandon.
    /// </summary>
    private bool m_bFirstWave, m_bIsFinish;
    private int m_nMonsterCount;
    /// <summary>
    /// Hold the play-time limit window, and after a clear they are reused for the reward duration
    /// window.
    /// </summary>
    private DateTime m_startTime;
    private DateTime m_endTime;
    /// <summary>
    /// Handle of the running reward-pick countdown, kept so a paid pick can stop it before starting
    /// a fresh one.
    /// </summary>
    private Coroutine _rewardCoroutine;

    public Action CursedDockExitEvent, CursedDockAbandonEvent;

    void Awake()
    {
        m_dungeonUI = GetComponent<DungeonUI>();
        // InitTransform has to run first, since InitString and InitButton look up children of the
        // transforms it caches.
        InitTransform();
        InitString();
        InitButton();
    }

    /// <summary>
    /// 공용 Transform.
    /// </summary>
    private void InitTransform()
    {
        m_trnfResult = transform.Find("PanelResult");

        Transform trnfTop = transform.Find("PanelBackground");
        m_trnfTime = trnfTop.Find("ImageTimeBg");
        m_trnfBuff = trnfTop.Find("ButtonBuff");
        m_trnfInfo = trnfTop.Find("ImageInfoBg");
    }

    private void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
    }

    private void InitButton()
    {
        // Clearing first keeps a repeated setup from stacking a second OpenBuffPopup handler.
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() =>
        {
            m_dungeonUI.OpenBuffPopup();
        });
    }

    /// <summary>
    /// 본 던전 Ui관련 초기화.
    /// </summary>
    public void AdaptDisplay()
    {
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
        // Both rows are cloned from the same "TextInfo0" template under ImageBg; the first becomes
        // the NPC HP row and the second the monster count row.
        m_trnfNPCHP = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfMonsterCount = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));

        m_trnfNPCHP.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_102"];
        m_trnfMonsterCount.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_104"];

        m_nMonsterCount = 0;

        // Re-arms DungeonStart, which only acts while this flag is true.
        m_bFirstWave = true;

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
        {
            // After a result the button just sends exit. Before that it hands the abandon action
            // to an alert popup instead of sending it directly.
            if (m_bIsFinish)
            {
                CursedDockExitEvent();
            }
            else
            {
                m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], CursedDockAbandonEvent);
            }
        });

        m_trnfBuff.gameObject.SetActive(true);

        // Starts the rows at 100, formatted through A28_TXT_103, and at 0 monsters.
        UpdateDungeonNPCHP(100);
        UpdateDungeonMonsterCount(0);

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.CursedDock.LimitTime);
        // Right after m_endTime is set this is about LimitTime seconds, so a limit of 600 shows
        // "10" and "00", and 95 shows "01" and "35".
        double dLeftTime = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(dLeftTime).Minutes.ToString("00"), TimeSpan.FromSeconds(dLeftTime).Seconds.ToString("00"));
        // This countdown covers StartDelayTime only; the limit timer itself is started in
        // DungeonStart.
        StartCoroutine(m_dungeonUI.ICountDown(Config.instance.CursedDock.StartDelayTime));
    }

    /// <summary>
    /// 본 던전 클리어.
    /// </summary>
    public void DisplayDungeonClear(object eventBody)
    {
        // Any other body type is logged and ignored, leaving the dungeon UI unchanged.
        if (eventBody is ClientCommon.ServerEventBody.SEBCursedDockClearEventBody)
        {
        }
        else
        {
            print("EventBody is Not Party DungeonClear EventBody");
            return;
        }
        var clearEventBody = eventBody as ClientCommon.ServerEventBody.SEBCursedDockClearEventBody;

        List<object> items = new List<object>();
        // The reward-pick window lasts 30 seconds. RewardEndTime is captured by the pick button's
        // listener and pushed forward on each paid pick.
        int nRewardLimitTime = 30;
        DateTime RewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nRewardLimitTime);
        for (int i = 0; i < clearEventBody.pickEntries.Length; i++)
        {
            object itemType;
            // Type 1 entries become a HeroGear built from rewardGear; any other type is looked up
            // in ItemList by itemId.
            if (clearEventBody.pickEntries[i].type == 1)
            {
                itemType = new HeroGear(clearEventBody.pickEntries[i].rewardGear);
            }
            else
            {
                var item = Config.instance.ItemList.Find(match => match.ItemId == (clearEventBody.pickEntries[i].itemId));
                itemType = item;
            }

            // Items not found in ItemList are kept as null, so list indexes line up with
            // pickEntries.
            items.Add(itemType);
        }

        (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_DungeonClear");

        m_dungeonUI.InitResultDisplay();

        // Stops every coroutine started through this component, including the DungeonUI countdown
        // and limit timers started here, before the result timers begin.
        StopAllCoroutines();
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "NewDisplayDungeonWin");
        Transform trnfDungeonWin = m_trnfResult.Find("NewDisplayDungeonWin").Find("PopupBackground");

        trnfDungeonWin.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_021"];
        trnfDungeonWin.Find("ClearInfo/ClearTime/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_022"];
        trnfDungeonWin.Find("ClearInfo/ClearTime/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_101"], TimeSpan.FromSeconds(clearEventBody.playTime).Minutes.ToString("00"), TimeSpan.FromSeconds(clearEventBody.playTime).Seconds.ToString("00"));

        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_025"];
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_026"];
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextValue").GetComponent<Text>().text = clearEventBody.rewardExp.ToString("n0");
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextValue").GetComponent<Text>().text = clearEventBody.rewardOwnGold.ToString("n0");

        trnfDungeonWin.Find("Random/Text1").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_035"];
        trnfDungeonWin.Find("TimeLeft/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_034"];
        // The grade id is appended to the sprite name, so grade 2 loads "ico_evaluation_02".
        trnfDungeonWin.Find("ImageRank").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_evaluation_0" + clearEventBody.clearGradeId);

        trnfDungeonWin.Find("ButtonPick/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_012"];
        // Shows the cost of the next pick, taken from needPickDia at the current PickCount.
        trnfDungeonWin.Find("ButtonPick/TextBox/Text").GetComponent<Text>().text = m_dungeonUI.needPickDia[m_dungeonUI.PickCount].ToString();
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;

        //트럼프 연출 시작
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Branches on PickCount. At 0 or below a pick reveals all cards, at 4 or more picks
            // are refused, and from 1 to 3 a pick reshuffles and restarts the countdown. Each
            // paying branch first checks Dia against needPickDia at that count and shows
            // A28_TXT_139 when the player is short.
            if (m_dungeonUI.PickCount <= 0)
            {
                if (Config.instance.SelectedPlayCharacter.Dia >= m_dungeonUI.needPickDia[m_dungeonUI.PickCount])
                {
                    var pickButton = trnfDungeonWin.Find("ButtonPick");
                    if (pickButton != null)
                    {
                        var button = pickButton.GetComponent<Button>();
                        if (button != null)
                        {
                            // The button is disabled before the cards open, so another click
                            // cannot start a second reveal until something re-enables it.
                            button.interactable = false;
                            m_dungeonUI.OpenRewardCardAll(items, DungeonType.CursedDock);
                        }
                    }
                }
                else
                {
                    m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
                }
            }
            else if (m_dungeonUI.PickCount >= 4)
            {
                m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_140"], 0, ToastPosition.Center);
                return;
            }
            else
            {
                if (Config.instance.SelectedPlayCharacter.Dia >= m_dungeonUI.needPickDia[m_dungeonUI.PickCount])
                {
                    trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
                    StartCoroutine(m_dungeonUI.ShuffleCards());

                    // Only one reward countdown may run: the old one is stopped, RewardEndTime
                    // moves to now plus 30 seconds, and the new handle replaces the old one.
                    if (_rewardCoroutine != null)
                    {
                        StopCoroutine(_rewardCoroutine);
                    }

                    RewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nRewardLimitTime);
                    _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(RewardEndTime));
                }
                else
                {
                    m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
                }
            }
        });

        trnfDungeonWin.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_007"];
        // Closing the result starts the RewardDuration timer through ITimeLimit and opens the
        // marble popup.
        trnfDungeonWin.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            m_dungeonUI.DestroyResultPopup();

            m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
            m_endTime = m_startTime.AddSeconds(Config.instance.CursedDock.RewardDuration);
            StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -3));

            (InGameController.Inst.ControlledView as InGame).gameUI.OpenMarblePopup();
        });

        // Exactly four slots, Toggle0 to Toggle3, are filled, so pickEntries and items must hold
        // at least four entries or indexing throws.
        for (int i = 0; i < 4; i++)
        {
            Transform trnfReward = trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle/ImageItem");
            if (clearEventBody.pickEntries[i].type == 1)
            {
                // 기어 아이템 시 출력 형태
                HeroGear heroGear = items[i] as HeroGear;
                trnfReward.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + heroGear.GearId);
                trnfReward.Find("Text").GetComponent<Text>().text = heroGear.ItemName;
                // Grade is padded to two digits, so grade 3 loads the "grd_03" frame.
                trnfReward.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + heroGear.Grade.ToString("00"));

                m_dungeonUI.AssembleItem(trnfReward, heroGear);
            }
            else
            {
                Item rewardItem = Config.instance.ItemList.Find(match => match.ItemId == (clearEventBody.pickEntries[i].itemId));
                // The icon is loaded by id even when ItemList has no match; name and frame are set
                // only for a found item.
                trnfReward.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + clearEventBody.pickEntries[i].itemId);
                if (rewardItem != null)
                {
                    trnfReward.Find("Text").GetComponent<Text>().text = rewardItem.Name;
                    trnfReward.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + rewardItem.Grade.ToString("00"));
                }
                m_dungeonUI.OffImageItemOption(trnfReward);
            }
            // With no group, each toggle can turn on independently of the others.
            m_trnfResult.Find("NewDisplayDungeonWin/PopupBackground/Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().group = null;
            // The copy gives each listener its own slot index; capturing the loop variable i would
            // give every listener its final value, 4.
            int nIndex = i;
            m_trnfResult.Find("NewDisplayDungeonWin/PopupBackground/Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().onValueChanged.AddListener((value) =>
            {
                if (value)
                {
                    // Only one card can be opened at a time; while one is open, a click just shows
                    // A28_TXT_099.
                    if (!m_dungeonUI.m_bIsCardOpen)
                    {
                        m_dungeonUI.OpenRewardCard(nIndex, items, DungeonType.CursedDock);
                    }
                    else
                    {
                        m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_099"], 0, ToastPosition.Center);
                    }
                }
            });
        }

        StartCoroutine(m_dungeonUI.DisplayDungeonWinAnim());

        // Starts the first 30-second pick countdown and keeps its handle so a paid pick can
        // replace it.
        _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(RewardEndTime));
    }

    /// <summary>
    /// 본 던전 실패.
    /// </summary>
    public void DisplayDungeonFail(object eventBody)
    {
        (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_DungeonFail");
        m_dungeonUI.InitResultDisplay();

        StopAllCoroutines();
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayDungeonLose");
        Transform trnfDungeonLose = m_trnfResult.Find("DisplayDungeonLose").Find("PopupBackground");
        trnfDungeonLose.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_079"];
        trnfDungeonLose.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            CursedDockExitEvent();
        });

        // A failed run shows zero EXP and zero gold.
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.EXP, 0, trnfDungeonLose.Find("RewardList"));
		m_dungeonUI.CreateRewardText(DungeonUI.RewardType.OWNGOLD, 0, trnfDungeonLose.Find("RewardList"));

        // Integer division, so a RewardDuration of 60 gives a 10-second auto-exit and 59 gives 9.
        int nLoseDungeonTime = Config.instance.CursedDock.RewardDuration / 6;

        DateTime endTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(nLoseDungeonTime);
        // When the countdown ends, the coroutine is handed CursedDockExitEvent to call; the button
        // sends the same exit sooner.
        StartCoroutine(m_dungeonUI.ITimeDungeonLoseExitCount(endTime, CursedDockExitEvent));
    }

    /// <summary>
    /// 던전 내 몬스터 숫자 갱신.
    /// </summary>
    /// <param name="nMonsterCount">N monster count.</param>
    public void UpdateDungeonMonsterCount(int nMonsterCount)
    {
        // Writes the raw count with no format string, unlike the NPC HP row.
        m_trnfMonsterCount.Find("Value").GetComponent<Text>().text = nMonsterCount.ToString();
    }

    /// <summary>
    /// NPC HP 갱신.
    /// </summary>
    /// <param name="value">Value.</param>
    public void UpdateDungeonNPCHP(int value)
    {
        // value goes through the A28_TXT_103 format, the same path AdaptDisplay uses to show the
        // starting 100.
        m_trnfNPCHP.Find("Value").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_103"], value);
    }

    /// <summary>
    /// 본 던전 던전 포기.
    /// </summary>
    public void UpdateDungeonAbandon(object responseBody)
    {
        // Any other body type is logged and ignored.
        if (responseBody is CommandBody.CursedDockAbandonResponseBody)
        {
        }
        else
        {
            print("ResponseBody is Not CursedDockAbandonResponseBody!");
            return;
        }

        m_dungeonUI.InitResultDisplay();

        StopAllCoroutines();
        m_bIsFinish = true;

        m_dungeonUI.CreateObject(m_trnfResult, "DisplayDungeonLose");
        Transform trnfDungeonLose = m_trnfResult.Find("DisplayDungeonLose").Find("PopupBackground");
        trnfDungeonLose.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_079"];
        trnfDungeonLose.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];

		m_dungeonUI.CreateRewardText(DungeonUI.RewardType.EXP, 0, trnfDungeonLose.Find("RewardList"));
		m_dungeonUI.CreateRewardText(DungeonUI.RewardType.OWNGOLD, 0, trnfDungeonLose.Find("RewardList"));

        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(GameObject.Find("Canvas/PanelResult").gameObject);
        });
        trnfDungeonLose.Find("Image").gameObject.SetActive(false);
        // The result panel moves one level up, out from under this object, before the listener's
        // lookup by path runs.
        m_trnfResult.SetParent(transform.parent);

        // Invoking the listener right away queues the object found at Canvas/PanelResult for
        // destruction in the same call, so the abandon ends without waiting for a click.
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.Invoke();
    }

    public void LoadControllerEvent()
    {
        // Uses +=, so each call adds another subscription, and later invocations would then send
        // the request once per call.
        CursedDockExitEvent += CursedDockController.Inst.SendCursedDockExit;
        CursedDockAbandonEvent += CursedDockController.Inst.SendCursedDockAbandon;
    }

    public void DungeonStart()
    {
        // Only the first call after AdaptDisplay sets up the timer; later calls return at once.
        if (!m_bFirstWave)
            return;

        Transform WaveImageBox = transform.Find("PanelBackground/ImageCountBg");
        if (WaveImageBox == null) return;
        // Starts at 1, so child 0 stays visible while every other child of ImageCountBg is hidden.
        for (int i = 1; i < WaveImageBox.childCount; i++)
        {
            WaveImageBox.GetChild(i).gameObject.SetActive(false);
        }

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.CursedDock.LimitTime);
        // The limit window is measured again from this call, replacing the times set in
        // AdaptDisplay.
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0));

        m_bFirstWave = false;
    }

    /// <summary>
    /// 본 던전 포기하기 버튼 클릭.
    /// </summary>
    public void AbandonDungeon()
    {
        CursedDockAbandonEvent();
    }

    public void DungeonExit()
    {
        // Makes the same choice as the exit button, but sends abandon directly with no
        // confirmation popup.
        if (m_bIsFinish)
        {
            CursedDockExitEvent();
        }
        else
        {
            CursedDockAbandonEvent();
        }
    }
}
