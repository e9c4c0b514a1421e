/*
 * Drives the in-dungeon HUD and result panels for the secret chamber. LoadControllerEvent must run
 * first: it caches the DungeonUI component, the background and result panels, and the two-slot
 * text-info array that AdaptDisplay fills and UpdateDungeonState writes to. DungeonStart begins
 * the time limit. The clear, fail and abandon handlers each build a result panel, stop this
 * object's coroutines and set _isFinish. Once _isFinish is set, the exit button and DungeonExit
 * send an exit instead of an abandon, all through SecretChamberController.Inst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using System;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;

public class SecretChamberUIControl : MonoBehaviour, IDungeonUI, IDungeonStateChange, IDungeonStart, iDungeonExit
{
    #region 인터페이스 구현

    /// <summary>
    /// Popup countdown started by the clear and fail handlers; the result-button listeners stop it
    /// so the timer's exit request is not sent after the button has been used.
    /// </summary>
    private Coroutine _handler;



    /// <summary>
    /// Ignores any body that is not a clear event. Builds the win panel, fills four rows (play
    /// time, then the three reward amounts from the event), starts the ten-second popup timer and
    /// the reward time limit, and leaves the panel open until its button is pressed.
    /// </summary>
    public void DisplayDungeonClear(object eventBody)
    {
        if (!(eventBody is SEBSecretChamberClearEventBody))
        {
            return;
        }

        _dungeonUI.CreateObject(_panelResult, "DisplayGuildDungeonWin");

        DateTime dtRewardTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(Config.instance.SecretChamber.RewardDuration);

        DateTime dtWaitTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(30);
        SEBSecretChamberClearEventBody eventBodyClear = eventBody as SEBSecretChamberClearEventBody;

        Transform transformPanel = _panelResult.Find("DisplayGuildDungeonWin");
        // Slot 0 holds -1 as a marker for the play-time row, which the loop below rewrites as
        // minutes:seconds instead of a number.
        int[] nRewardValue = new int[4] { -1, eventBodyClear.rewardOwnGold, eventBodyClear.rewardExp, eventBodyClear.rewardBeadPowder };
        string[] strRewardTitle = new string[4]
        { Config.instance.Dic["A28_TXT_022"],
          Config.instance.Dic["A28_TXT_026"],
          Config.instance.Dic["A28_TXT_025"],
          Config.instance.Dic["A28_TXT_130"],
        };

        // Stops earlier coroutines before the popup timer starts, so the timer is not stopped
        // along with them.
        StopAllCoroutines();

        transformPanel.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        transformPanel.Find("RewardList/Content/Item0").gameObject.SetActive(false);
        transformPanel.Find("RewardList/Content/Item1").gameObject.SetActive(false);
        _handler = StartCoroutine(PopupTimer(transformPanel));

        _isFinish = true;
        transformPanel.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
        // The icon is set on Item4 before the renaming below turns that row into Item3, the index
        // of the last reward value.
        transformPanel.Find("RewardList/Content/Item4/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_bispowder_01");
        transformPanel.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_021"];
        // Shifts each name down by one, Item1 to Item0 through Item4 to Item3, so the loop below
        // addresses the rows by index 0 to 3.
        for (int i = 0; i < nRewardValue.Length; ++i)
        {
            transformPanel.Find("RewardList/Content/Item" + (i + 1)).name = "Item" + i;
        }

        for (int i = 0; i < nRewardValue.Length; ++i)
        {
            transformPanel.Find("RewardList/Content/Item" + i + "/Text").GetComponent<Text>().text = strRewardTitle[i];
            // Amounts use group separators, e.g. 12345 shows as 12,345.
            transformPanel.Find("RewardList/Content/Item" + i + "/Value").GetComponent<Text>().text = nRewardValue[i].ToString("#,##0");

            if (nRewardValue[i] == -1)
            {
                // Play time arrives in seconds; minutes and seconds are printed without padding,
                // e.g. 125 s shows as 2:5.
                TimeSpan time = TimeSpan.FromSeconds(eventBodyClear.playTime);
                transformPanel.Find("RewardList/Content/Item" + i + "/Value").GetComponent<Text>().text = string.Format("{0}:{1}", time.Minutes, time.Seconds);
            }
        }

        (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_DungeonClear");
        // Counts toward server time plus the configured reward duration.
        StartCoroutine(_dungeonUI.ITimeLimit(dtRewardTime, -3, false));
        _dungeonUI.InitResultDisplay();
        // The button stops the popup timer and removes the result popup without sending an exit
        // itself.
        transformPanel.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
        {
            StopCoroutine(_handler);
            _dungeonUI.DestroyResultPopup();
        });
    }

    /// <summary>
    /// Ignores any body that is not a fail event. Builds the lose panel with slot 0 hidden and all
    /// rewards at zero, hides the whole reward list, then invokes its button at once, so the exit
    /// request is sent without waiting for the player.
    /// </summary>
    public void DisplayDungeonFail(object eventBody)
    {
        if (!(eventBody is SEBSecretChamberFailEventBody))
        {
            return;
        }
        _dungeonUI.CreateObject(_panelResult, "DisplayGuildDungeonLose");

        DateTime dtWaitTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(Config.instance.SecretChamber.RewardDuration / 6);

        SEBSecretChamberFailEventBody eventBodyFail = eventBody as SEBSecretChamberFailEventBody;

        Transform transformPanel = _panelResult.Find("DisplayGuildDungeonLose");
        int[] nRewardValue = new int[4] { -1, 0, 0, 0 };
        string[] strRewardTitle = new string[4] { Config.instance.Dic["A28_TXT_022"], Config.instance.Dic["A28_TXT_026"], Config.instance.Dic["A28_TXT_025"], Config.instance.Dic["A28_TXT_130"] };

        // _handler is set here so the button listener below has a coroutine to stop.
        _handler = StartCoroutine(PopupTimer(transformPanel));

        _isFinish = true;
        transformPanel.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
        transformPanel.Find("RewardList/Content/Item3/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_bispowder_01");
        transformPanel.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_079"];
        // The loop runs over every child of Content, so Content must hold no more than four items,
        // the length of both arrays; slot 0's value is hidden rather than filled.
        for (int i = 0; i < transformPanel.Find("RewardList/Content").childCount; ++i)
        {
            transformPanel.Find("RewardList/Content/Item" + i + "/Text").GetComponent<Text>().text = strRewardTitle[i];
            transformPanel.Find("RewardList/Content/Item" + i + "/Value").GetComponent<Text>().text = nRewardValue[i].ToString("#,##0");

            if (nRewardValue[i] == -1)
            {
                transformPanel.Find("RewardList/Content/Item" + i + "/Value").gameObject.SetActive(false);
            }
        }
        //타이머는 경우에 따라 시간 체크가 이미 종료되었거나 안될 경우가 생김
        StopAllCoroutines();

        transformPanel.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        transformPanel.Find("RewardList").gameObject.SetActive(false);

        (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_DungeonFail");

        _dungeonUI.InitResultDisplay();
        transformPanel.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
        {
            StopCoroutine(_handler); 
            SecretChamberController.Inst.SendSecretChamberExit();
        });
        // Fires the listener just added, sending the exit request immediately.
        transformPanel.Find("Button").GetComponent<Button>().onClick.Invoke();
    }
    #endregion 인터페이스 구현

    /// <summary>
    /// Helper from the same GameObject, set in LoadControllerEvent; most methods here use it, so
    /// that call has to come first.
    /// </summary>
    private DungeonUI _dungeonUI;
    private Transform _panelBackground;
    private Transform _panelResult;
    /// <summary>
    /// One entry per TextInfo value, created by AdaptDisplay; UpdateDungeonState writes into the
    /// entries by enum index.
    /// </summary>
    private Transform[] _panelTextInfo;
    /// <summary>
    /// Set by each result handler; once true, leaving sends an exit rather than an abandon.
    /// </summary>
    bool _isFinish;

    private enum TextInfo
    {
        DungeonBoss,
        HiddenBoss,
        /// <summary>
        /// Count is not a row; it sizes _panelTextInfo to two entries.
        /// </summary>
        Count
    }
    /// <summary>
    /// Set when state 3 arrives; after that, state 5 no longer overwrites the hidden-boss line.
    /// Nothing here resets it.
    /// </summary>
    private bool _isAppear = false;

    /// <summary>
    /// Counts down on the panel's Timer text: count starts at 11 and is pre-decremented, so 10 down
    /// to 1 are shown one second apart, and after about ten seconds the exit request is sent.
    /// </summary>
    private IEnumerator PopupTimer(Transform parent)
    {
        int count = 11;
        while (--count > 0)
        {
            parent.Find("Timer/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A27_TXT_187"], count);
            yield return new WaitForSeconds(1f);
        }
        SecretChamberController.Inst.SendSecretChamberExit();
    }

    /// <summary>
    /// Before a result arrives, asks for confirmation through an alert popup, passing the abandon
    /// request as its callback.
    /// </summary>
    void OnClickExitButton()
    {
        if (_isFinish) SecretChamberController.Inst.SendSecretChamberExit();
        else _dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"],
                            SecretChamberController.Inst.SendSecretChamberAbandon);
    }

    /// <summary>
    /// Requires LoadControllerEvent. Fills the static labels, creates both text-info rows under the
    /// info background, starts the start countdown and writes the state-0 text before hooking the
    /// buff and exit buttons.
    /// </summary>
    public void AdaptDisplay()
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(Config.instance.SecretChamber.LimitTime);
        _panelBackground.Find("ImageInfoBg/TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
        _panelBackground.Find("ImageTimeBg/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A07_BTN_036"];
        // The limit in seconds is split into two-digit minute and second strings, e.g. 600 gives
        // "10" and "00", and 90 gives "01" and "30".
        _panelBackground.Find("ImageTimeBg/ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A07_TXT_049"], timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00"));
        _panelBackground.Find("ButtonBuff/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];

        for (int i = 0; i < _panelTextInfo.Length; ++i)
        {
            _panelTextInfo[i] = _dungeonUI.CreateTextInfo(_dungeonUI.GetInDungeonObject("TextInfo1"), _panelBackground.Find("ImageInfoBg/ImageBg"));
        }

        _panelBackground.Find("ButtonBuff").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelBackground.Find("ImageTimeBg/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();

        StartCoroutine(_dungeonUI.ICountDown(Config.instance.SecretChamber.StartDelayTime));
        // Must follow the loop above, since it writes into the rows just created.
        UpdateDungeonState(0);
        
        _panelBackground.Find("ButtonBuff").GetComponent<Button>().onClick.AddListener(_dungeonUI.OpenBuffPopup);
        _panelBackground.Find("ImageTimeBg/ButtonOut").GetComponent<Button>().onClick.AddListener(OnClickExitButton);
    }

    public void LoadControllerEvent()
    {
        _dungeonUI = GetComponent<DungeonUI>();
        _panelBackground = transform.Find("PanelBackground");
        _panelResult = transform.Find("PanelResult");
        _panelTextInfo = new Transform[Convert.ToInt32(TextInfo.Count)];
    }

    /// <summary>
    /// Hides every child of the count background except the first, then starts the dungeon time
    /// limit at server time plus LimitTime. Does nothing if the count background is missing.
    /// </summary>
    public void DungeonStart()
    {
        Transform transformCount = transform.Find("PanelBackground/ImageCountBg");
        if (transformCount == null)
        {
            return;
        }

        for (int i = 1; i < transformCount.childCount; ++i)
        {
            transformCount.GetChild(i).gameObject.SetActive(false);
        }

        StartCoroutine(_dungeonUI.ITimeLimit(Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(Config.instance.SecretChamber.LimitTime), 0, true));
    }

    /// <summary>
    /// Ignores any body that is not an abandon response. Builds a lose panel like the fail handler
    /// but starts no popup timer: the Timer is hidden, the slot-0 row is hidden whole, and the
    /// button is invoked at once.
    /// </summary>
    public void UpdateDungeonAbandon(object responseBody)
    {
        if (!(responseBody is SecretChamberAbandonResponseBody))
        {
            return;
        }

        _dungeonUI.CreateObject(_panelResult, "DisplayGuildDungeonLose");

        SecretChamberAbandonResponseBody responseBodyAbandon = responseBody as SecretChamberAbandonResponseBody;

        Transform transformPanel = _panelResult.Find("DisplayGuildDungeonLose");
        int[] nRewardValue = new int[4] { -1, 0, 0, 0 };
        string[] strRewardTitle = new string[4] { Config.instance.Dic["A28_TXT_022"], Config.instance.Dic["A28_TXT_026"], Config.instance.Dic["A28_TXT_025"], Config.instance.Dic["A28_TXT_130"] };

        _isFinish = true;
        transformPanel.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
        transformPanel.Find("RewardList/Content/Item3/Icon").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_indungeon", "ico_bispowder_01");
        transformPanel.Find("Wim/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_079"];
        // After this rename, lookups on _panelResult under the old name no longer find the panel.
        transformPanel.name = "DisplayDungeonLose";
        for (int i = 0; i < transformPanel.Find("RewardList/Content").childCount; ++i)
        {
            transformPanel.Find("RewardList/Content/Item" + i + "/Text").GetComponent<Text>().text = strRewardTitle[i];
            // Format "0" prints plain integers without group separators.
            transformPanel.Find("RewardList/Content/Item" + i + "/Value").GetComponent<Text>().text = nRewardValue[i].ToString("0");

            if (nRewardValue[i] == -1)
            {
                transformPanel.Find("RewardList/Content/Item" + i).gameObject.SetActive(false);
            }
        }

        transformPanel.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        transformPanel.Find("RewardList").gameObject.SetActive(false);
        StopAllCoroutines();
        _dungeonUI.InitResultDisplay();
        transformPanel.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
        {
            // Looks up the result panel by its scene path rather than through _panelResult.
            Destroy(GameObject.Find("Canvas/PanelResult").gameObject);
        });
        transformPanel.Find("Timer").gameObject.SetActive(false);
        // Moves the result panel under this object's parent before the button fires.
        _panelResult.SetParent(transform.parent);
        transformPanel.Find("Button").GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// State 0 sets both lines, and states 1, 3, 4 and 5 update one line each; any other value,
    /// such as 2, changes nothing.
    /// </summary>
    public void UpdateDungeonState(int nState)
    {
        // Both names are looked up on every call from entries 5 and 4 of the floor list. List.Find
        // returns null when no monster matches, and reading Name would then throw, so the list
        // must hold at least six floors whose monsters exist.
        string MONSTER_NAME_45 = Config.instance.MonsterList.Find(match => match.MonsterId == Config.instance.SecretChamber.SecretChamberFloorList[5].MonsterId).Name;
        string MONSTER_NAME_40 = Config.instance.MonsterList.Find(match => match.MonsterId == Config.instance.SecretChamber.SecretChamberFloorList[4].MonsterId).Name;



        switch (nState)
        {
            case 0:
                _panelTextInfo[(int)TextInfo.DungeonBoss].GetComponentInChildren<Text>().text = string.Format(Config.instance.Dic["A28_TXT_136"], MONSTER_NAME_40);
                _panelTextInfo[(int)TextInfo.HiddenBoss].GetComponentInChildren<Text>().text = string.Format(Config.instance.Dic["A28_TXT_113"], MONSTER_NAME_45);
                break;
            //40층 15마리 처치
            case 1:
                _panelTextInfo[(int)TextInfo.DungeonBoss].GetComponentInChildren<Text>().text = string.Format(Config.instance.Dic["A28_TXT_122"], MONSTER_NAME_40);
                break;
            //45층 나타남
            case 3:
                _isAppear = true;
                _panelTextInfo[(int)TextInfo.HiddenBoss].GetComponentInChildren<Text>().text = string.Format(Config.instance.Dic["A28_TXT_114"], MONSTER_NAME_45);
                break;
            //45층 60% hp 처치
            case 4:
                // This text takes no monster name.
                _panelTextInfo[(int)TextInfo.HiddenBoss].GetComponentInChildren<Text>().text = Config.instance.Dic["A28_TXT_116"];
                break;
            //45층 25마리 처치
            case 5:
                // Skipped once state 3 has been seen, so the text set for state 3 stays.
                if (!_isAppear)
                {
                    _panelTextInfo[(int)TextInfo.HiddenBoss].GetComponentInChildren<Text>().text = string.Format(Config.instance.Dic["A28_TXT_117"], MONSTER_NAME_45);
                }
                break;
        }
    }

    /// <summary>
    /// Makes the same choice as the exit button, but without the confirmation popup.
    /// </summary>
    public void DungeonExit()
    {
        if (_isFinish) SecretChamberController.Inst.SendSecretChamberExit();
        else SecretChamberController.Inst.SendSecretChamberAbandon();
    }
}
