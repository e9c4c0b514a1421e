/*
 * Drives the fallen city dungeon HUD and its clear, fail and abandon result popups, filling UI
 * text from Config data and server event bodies. LoadControllerEvent must run first: it finds the
 * panels and sizes the hidden-boss arrays that AdaptDisplay, UpdateDungeonState and
 * UpdateKilledMonster index into. AdaptDisplay then creates the boss and hidden-boss info panels
 * that later state and kill updates rewrite. Boss progress lives in two pieces of shared state:
 * the _bossState bitmask and the per-hidden-boss kill counts. The clear, fail and abandon handlers
 * set _isFinish, which switches the exit button and DungeonExit from abandoning to exiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ClientCommon;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;


public class FallenCityUIControl : MonoBehaviour ,IDungeonUI ,IDungeonStateChange ,IDungeonStart, IDungeonKilledMonster ,iDungeonExit{
    private DungeonUI m_dungeonUI;
    private Transform _panelBackground;
    private Transform _panelDungeonBossInfo;
    private Transform _panelResult;
    private Transform[] _panelHiddenBossInfo;

    /// <summary>
    /// Set to true only by the clear, fail and abandon handlers; while false, leaving the dungeon
    /// means an abandon request.
    /// </summary>
    private bool _isFinish;

    /// <summary>
    /// Bitmask that only grows through OR. Bit 0 selects the main boss text. Bits i+1 and i+3
    /// select the texts for hidden boss i.
    /// </summary>
    private int _bossState;
    private int _hiddenBossMonsterCount;
    /// <summary>
    /// Parallel to FallenCityHiddenBossMonsterList: entry i counts kills of hidden boss i's
    /// required monster.
    /// </summary>
    private int[] _monsterKillCount;


    /// <summary>
    /// Handle of the running reward countdown, kept so a new pick can stop it before starting a
    /// fresh one.
    /// </summary>
    private Coroutine _rewardCoroutine;


    /// <summary>
    /// After the dungeon has finished, exits straight away; before that, asks for confirmation and
    /// passes the abandon request as the alert's callback.
    /// </summary>
    private void OnClickExitButton() {
        if (_isFinish)
            FallenCityController.Inst.SendFallenCityExit();
        else
            m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], FallenCityController.Inst.SendFallenCityAbandon);
    }

    /// <summary>
    /// Reacts only when a toggle turns on. If a reward card is already open, a toast is shown
    /// instead of opening a second one.
    /// </summary>
    private void OnValueChangedRewardItem(bool isOn, int index, List<object> items) {
        if (isOn) {
            if (!m_dungeonUI.m_bIsCardOpen)
                m_dungeonUI.OpenRewardCard(index, items, DungeonType.FallenCity);
            else
                m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_099"], 0, ToastPosition.Center);
        }
    }




    //** IDungeonUI implementation - 던전 인터페이스 **//
    public void AdaptDisplay() {

        // Used only to show the starting clock as minutes and seconds, e.g. a LimitTime of 90
        // gives "01" and "30".
        TimeSpan leftTime = TimeSpan.FromSeconds(Config.instance.FallenCity.LimitTime);
        _panelBackground.Find("ImageInfoBg/TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];

        _panelBackground.Find("ImageTimeBg/ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        _panelBackground.Find("ImageTimeBg/ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"],
            leftTime.Minutes.ToString("00"), leftTime.Seconds.ToString("00"));

        // Built from the "TextInfo1" template; UpdateDungeonState writes into this panel, so it
        // must exist before the first state update below.
        _panelDungeonBossInfo = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo1"), _panelBackground.Find("ImageInfoBg/ImageBg"));

        // One panel per hidden boss, first showing the required monster's name, its current kill
        // count and the kills needed.
        for (int i = 0; i < _hiddenBossMonsterCount; i++) {
            FallenCityHiddenBossMonster hiddenBoss = Config.instance.FallenCity.FallenCityHiddenBossMonsterList[i];
            Monster monster = Config.instance.MonsterList.Find(match => match.MonsterId == hiddenBoss.RequiredMonsterId);
            _panelHiddenBossInfo[i] = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo1"), _panelBackground.Find("ImageInfoBg/ImageBg"));
            _panelHiddenBossInfo[i].Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_123"], monster.Name, _monsterKillCount[i], hiddenBoss.RequiredMonsterCount);
        }

        StartCoroutine(m_dungeonUI.ICountDown(Config.instance.FallenCity.StartDelayTime));

        // OR with 0 leaves _bossState unchanged, so this call only redraws the texts for the
        // current state.
        UpdateDungeonState(0);

        // Clearing the listeners first keeps a repeated AdaptDisplay from stacking duplicate click
        // handlers.
        _panelBackground.Find("ButtonBuff").GetComponent<Button>().onClick.RemoveAllListeners();
        _panelBackground.Find("ImageTimeBg/ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();

        _panelBackground.Find("ButtonBuff").GetComponent<Button>().onClick.AddListener(m_dungeonUI.OpenBuffPopup);
        _panelBackground.Find("ImageTimeBg/ButtonOut").GetComponent<Button>().onClick.AddListener(() => OnClickExitButton());
    }

    public void DisplayDungeonClear(object eventBody) {
        // Any other body type is ignored, so no popup is created.
        if (!(eventBody is SEBFallenCityClearEventBody))
            return;
        m_dungeonUI.CreateObject(_panelResult, "NewDisplayDungeonWin");

        // Reward deadline 30 seconds after current server time; the pick handler below captures
        // this variable and moves it forward on each pick.
        DateTime rewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(30);

        SEBFallenCityClearEventBody body = eventBody as SEBFallenCityClearEventBody;

        Transform trnfDungeonWin = _panelResult.Find("NewDisplayDungeonWin/PopupBackground");

        List<object> items = new List<object>();

        // Entries whose item id is not in ItemList are kept as null, so items stays as long as
        // pickEntries.
        for (int i = 0; i < body.pickEntries.Length; i++) {
            object item;
            // Type 1 entries are hero gear built from rewardGear; all other entries are looked up
            // in ItemList by item id.
            if (body.pickEntries[i].type == 1) {
                item = new HeroGear(body.pickEntries[i].rewardGear);
            } else {
                item = Config.instance.ItemList.Find(match => match.ItemId == body.pickEntries[i].itemId);
            }
            items.Add(item);
        }

        // Set before any button wiring so that an exit from now on sends exit instead of abandon.
        _isFinish = true;
        trnfDungeonWin.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_007"];

        trnfDungeonWin.Find("ClearInfo/ClearTime/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_022"];
        trnfDungeonWin.Find("ClearInfo/ClearTime/Text1").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_101"],
             TimeSpan.FromSeconds(body.playTime).Minutes.ToString("00"),
            TimeSpan.FromSeconds(body.playTime).Seconds.ToString("00"));

        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_025"];
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle0/TextValue").GetComponent<Text>().text = body.rewardExp.ToString();
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_026"];
        trnfDungeonWin.Find("ClearInfo/ImageResBg/Toggles/Toggle1/TextValue").GetComponent<Text>().text = body.rewardOwnGold.ToString();

        trnfDungeonWin.Find("ImageTitle/Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_021"];
        trnfDungeonWin.Find("Random/Text1").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_035"];
        trnfDungeonWin.Find("TimeLeft/Text0").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_034"];

        // Stops the time-limit and countdown coroutines started on this component; the reward
        // coroutines are started after this point.
        StopAllCoroutines();

        trnfDungeonWin.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();

        trnfDungeonWin.Find("ButtonPick/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_012"];
        // The pick cost shown is needPickDia at the current PickCount.
        trnfDungeonWin.Find("ButtonPick/TextBox/Text").GetComponent<Text>().text = m_dungeonUI.needPickDia[m_dungeonUI.PickCount].ToString();
        // The pick button starts non-interactable here.
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().onClick.AddListener
            (
                () => {
                    // With PickCount at 0 or less and enough Dia, the button is disabled and all
                    // reward cards are opened at once, with no shuffle and no timer restart.
                    if (m_dungeonUI.PickCount <= 0) {
                        if (Config.instance.SelectedPlayCharacter.Dia < m_dungeonUI.needPickDia[m_dungeonUI.PickCount]) {
                            m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
                            return;
                        }
                        else {
                            Transform trfn = trnfDungeonWin.Find("ButtonPick");
                            if (trfn != null) {
                                Button btn = trfn.GetComponent<Button>();
                                if (btn != null) {
                                    btn.interactable = false;
                                    m_dungeonUI.OpenRewardCardAll(items, DungeonType.FallenCity);
                                }
                            }
                            return;
                        }
                    }
                    // At four or more picks a toast is shown and the handler returns before
                    // needPickDia is indexed.
                    if (m_dungeonUI.PickCount >= 4) {
                        m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_140"], 0, ToastPosition.Center);
                        return;
                    }
                    // For example, with PickCount 2 the cost is needPickDia[2]; if the character's
                    // Dia is lower, only a toast is shown.
                    if (Config.instance.SelectedPlayCharacter.Dia < m_dungeonUI.needPickDia[m_dungeonUI.PickCount]) {
                        m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A28_TXT_139"], 0, ToastPosition.Center);
                        return;
                    }

                    trnfDungeonWin.Find("ButtonPick").GetComponent<Button>().interactable = false;
                    StartCoroutine(m_dungeonUI.ShuffleCards());

                    // Only one reward countdown runs at a time: the old one is stopped and a new
                    // 30-second deadline is started.
                    if (_rewardCoroutine != null)
                        StopCoroutine(_rewardCoroutine);
                    rewardEndTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(30);
                    _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(rewardEndTime));
                }
            );

        (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_DungeonClear", false);

        StartCoroutine(m_dungeonUI.DisplayDungeonWinAnim());
        m_dungeonUI.InitResultDisplay();
        // The confirm button closes the result popup, starts a RewardDuration timer and opens the
        // marble popup.
        trnfDungeonWin.Find("Button").GetComponent<Button>().onClick.AddListener
        (
            () => {
                m_dungeonUI.DestroyResultPopup();
                StartCoroutine(m_dungeonUI.ITimeLimit(Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(Config.instance.FallenCity.RewardDuration), -3, false));
                ((InGame)(InGameController.Inst.ControlledView)).gameUI.OpenMarblePopup();
                return;
            }
        );

        trnfDungeonWin.Find("ImageRank").gameObject.SetActive(false);

        // This assumes exactly four pick entries and four toggles; items[i] is read by position.
        for (int i = 0; i < 4; i++) {
            // A per-iteration copy: the for loop's i is shared by all iterations, so a lambda
            // capturing i would see 4 for every toggle.
            int toggleIndex = i;
            Transform trf = trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle/ImageItem");

            // Gear sprites are named from the gear id, and frames from the two-digit grade, e.g.
            // grade 3 gives "grd_03".
            if (body.pickEntries[i].type == 1) {
                HeroGear hg = items[i] as HeroGear;
                trf.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "eqmt_" + hg.GearId);
                trf.Find("Text").GetComponent<Text>().text = hg.ItemName;
                trf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + (hg.Grade.ToString("00")));
                m_dungeonUI.AssembleItem(trf, hg);
            }
            else {
                // The item sprite is loaded by id even when the lookup fails; name and frame are
                // set only when the item is found.
                Item it = Config.instance.ItemList.Find(a =>
                    a.ItemId == body.pickEntries[i].itemId);
                trf.GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", "item_" + body.pickEntries[i].itemId);
                if (it != null) {
                    trf.Find("Text").GetComponent<Text>().text = it.Name;
                    trf.Find("ImageFrame").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_equipments", "grd_" + it.Grade.ToString("00"));
                }
                m_dungeonUI.OffImageItemOption(trf);
            }

            // Removing the group lets each toggle turn on independently.
            trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().group = null;
            trnfDungeonWin.Find("Toggles/Toggle" + i + "/Toggle").GetComponent<Toggle>().onValueChanged.AddListener(
                delegate (bool isOn) {
                    OnValueChangedRewardItem(isOn, toggleIndex, items);
                });
        }
        // Starts the first reward countdown using the deadline set when the popup opened.
        _rewardCoroutine = StartCoroutine(m_dungeonUI.ITimeDungeonReward(rewardEndTime));
    }

    public void DisplayDungeonFail(object eventBody) {
        // Any other body type is ignored.
        if (!(eventBody is SEBFallenCityFailEventBody))
            return;
        m_dungeonUI.CreateObject(_panelResult, "DisplayDungeonLose");

        // The automatic exit countdown lasts a sixth of RewardDuration, e.g. 60 gives 10 seconds.
        DateTime leftTime = Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(Config.instance.FallenCity.RewardDuration / 6);

        Transform trnfDungeonLose = _panelResult.Find("DisplayDungeonLose/PopupBackground");

        _isFinish = true;
        trnfDungeonLose.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_079"];
        trnfDungeonLose.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];

        StopAllCoroutines();

        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        // The reward list is hidden, although the zero EXP and gold texts below are still added to
        // it.
        trnfDungeonLose.Find("RewardList").gameObject.SetActive(false);

        (InGameController.Inst.ControlledView as InGame).PlayBGM("BGM_A_DungeonFail", false);

        StartCoroutine(m_dungeonUI.ITimeDungeonLoseExitCount(leftTime, FallenCityController.Inst.SendFallenCityExit));
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.EXP, 0, trnfDungeonLose.Find("RewardList"));
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.OWNGOLD, 0, trnfDungeonLose.Find("RewardList"));



        m_dungeonUI.InitResultDisplay();
        // The listener is invoked right away, so the exit request is sent at once while the exit
        // countdown coroutine is also running.
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.AddListener(FallenCityController.Inst.SendFallenCityExit);
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Returns silently when ImageCountBg is missing. Otherwise it hides every child of
    /// ImageCountBg except the first, then starts the LimitTime timer.
    /// </summary>
    public void DungeonStart() {
        Transform imageCount = this.transform.Find("PanelBackground/ImageCountBg");
        if (imageCount == null)
            return;
        for (int i = 1; i < imageCount.childCount; i++)
            imageCount.GetChild(i).gameObject.SetActive(false);
        StartCoroutine(m_dungeonUI.ITimeLimit(Config.instance.GameConfig.GetCurrentServerTime().AddSeconds(Config.instance.FallenCity.LimitTime), 0, true));
    }

    /// <summary>
    /// Must run before AdaptDisplay; both arrays are sized to the hidden boss list count, e.g. two
    /// hidden bosses give two counters and two panel slots.
    /// </summary>
    public void LoadControllerEvent() {
        m_dungeonUI = GetComponent<DungeonUI>();
        _hiddenBossMonsterCount = Config.instance.FallenCity.FallenCityHiddenBossMonsterList.Count;
        _monsterKillCount = new int[_hiddenBossMonsterCount];
        _panelBackground = this.transform.Find("PanelBackground");
        _panelHiddenBossInfo = new Transform[_hiddenBossMonsterCount];
        _panelResult = this.transform.Find("PanelResult");
    }

    public void UpdateDungeonAbandon(object responseBody) {
        // Any other response type is ignored.
        if (!(responseBody is FallenCityAbandonResponseBody))
            return;
        m_dungeonUI.CreateObject(_panelResult, "DisplayDungeonLose");

        Transform trnfDungeonLose = _panelResult.Find("DisplayDungeonLose/PopupBackground");

        _isFinish = true;

        trnfDungeonLose.Find("Button/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_005"];
        trnfDungeonLose.Find("TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_079"];
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
        trnfDungeonLose.Find("RewardList").gameObject.SetActive(false);


        StopAllCoroutines();


        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.EXP, 0, trnfDungeonLose.Find("RewardList"));
        m_dungeonUI.CreateRewardText(DungeonUI.RewardType.OWNGOLD, 0, trnfDungeonLose.Find("RewardList"));


        m_dungeonUI.InitResultDisplay();

        // The listener destroys whatever object is found at Canvas/PanelResult; it is invoked
        // immediately below, after _panelResult has been moved up to this object's parent.
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.AddListener(() => {
            Destroy(GameObject.Find("Canvas/PanelResult").gameObject);
        });
        trnfDungeonLose.Find("Image").gameObject.SetActive(false);
        _panelResult.SetParent(this.transform.parent);
        trnfDungeonLose.Find("Button").GetComponent<Button>().onClick.Invoke();
    }


    //** IDungeonStateChange implementation - 몬스터 등장 이벤트**//
    public void UpdateDungeonState(int state) {
        // Bits are only ever added: calls with 1 and then 2 leave _bossState at 3.
        _bossState |= state;

        Monster monster = Config.instance.MonsterList.Find(match => match.MonsterId == Config.instance.FallenCity.BossMonsterId);
        // An odd _bossState, meaning bit 0 is set, selects A28_TXT_122; otherwise A28_TXT_121 is
        // used.
        string strInfo = _bossState % 2 == 1 ? Config.instance.Dic["A28_TXT_122"] : Config.instance.Dic["A28_TXT_121"];
        _panelDungeonBossInfo.Find("Text").GetComponent<Text>().text = string.Format(strInfo, monster.Name);

        for (int i = 0; i < _hiddenBossMonsterCount; i++) {
            FallenCityHiddenBossMonster hiddenBoss = Config.instance.FallenCity.FallenCityHiddenBossMonsterList[i];
            // Hidden boss text replaces the kill progress only once the required kill count is
            // reached. Bit i+1 then picks the text, e.g. for i=0 and _bossState 3, (3>>1)%2 is 1,
            // which gives A28_TXT_125.
            if (_monsterKillCount[i] >= hiddenBoss.RequiredMonsterCount) {
                monster = Config.instance.MonsterList.Find(match => match.MonsterId == hiddenBoss.MonsterId);
                strInfo = (_bossState >> (i + 1)) % 2 == 1 ? Config.instance.Dic["A28_TXT_125"] : Config.instance.Dic["A28_TXT_126"];
                _panelHiddenBossInfo[i].Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_124"], monster.Name, strInfo);
            }
            // Bit i+3 overrides whatever text was set before, e.g. for i=1 the check is on the bit
            // with value 16.
            if ((_bossState >> (i + 3)) % 2 == 1) {
                _panelHiddenBossInfo[i].Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_144"];
            }
        }
    }

    /// <summary>
    /// monsterType indexes both the hidden boss list and the kill counts. For example, with 10
    /// kills required, the 9th kill shows 9 of 10, and the 10th hands off to UpdateDungeonState to
    /// show the hidden boss text.
    /// </summary>
    public void UpdateKilledMonster(int monsterType) {

        FallenCityHiddenBossMonster hiddenBoss = Config.instance.FallenCity.FallenCityHiddenBossMonsterList[monsterType];
        Monster monster = Config.instance.MonsterList.Find(match => match.MonsterId == hiddenBoss.RequiredMonsterId);

        _monsterKillCount[monsterType]++;

        if (_monsterKillCount[monsterType] < hiddenBoss.RequiredMonsterCount)
            _panelHiddenBossInfo[monsterType].Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_123"], monster.Name, _monsterKillCount[monsterType], hiddenBoss.RequiredMonsterCount);
        else
            UpdateDungeonState(0);
    }

    /// <summary>
    /// Mirrors the exit button but without the confirmation alert.
    /// </summary>
    public void DungeonExit() {
        if (_isFinish)
            FallenCityController.Inst.SendFallenCityExit();
        else
            FallenCityController.Inst.SendFallenCityAbandon();
    }
}
