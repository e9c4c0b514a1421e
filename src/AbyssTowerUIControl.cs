/*
 * Runs the in-dungeon screen for an abyss tower run. Awake caches panel transforms, sets fixed
 * labels and wires the buff button. AdaptDisplay then fills the floor title, monster counter, exit
 * button and clock, and starts the start countdown. DungeonStart hides the countdown images, shows
 * the info panel and starts the time limit. A clear event stops those coroutines and builds the
 * reward panel and the next-floor button. The exit button and DungeonExit both raise
 * AbyssTowerExitEvent, which LoadControllerEvent links to the controller, so that link must be
 * made before either can reach it.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using ClientCommon.ServerEventBody;

/// <summary>
/// Fail and abandon hooks are left empty, so only start, monster count, clear and exit change this
/// screen.
/// </summary>
public class AbyssTowerUIControl : MonoBehaviour, IDungeonUI, IDungeonMonsterCount, IDungeonStart, iDungeonExit {

    // DungeonUI
    DungeonUI m_dungeonUI;

    // 공용 Transform
    Transform m_trnfResult;
    Transform m_trnfTime;
    Transform m_trnfBuff;
    Transform m_trnfInfo;

    // 몬스터 카운트 창
    Transform m_trnfMonsterCount;

    // 종료 여부
    bool m_bIsFinish;

    // Update Remain Time Call Back 지연 중단 여부
    bool m_bIsDelay = true;


    object BodySpace;

    // 시간 표시 값
    DateTime m_startTime;
    DateTime m_endTime;
    // 콜백 등록
    public Action AbyssTowerExitEvent;

    /// <summary>
    /// DungeonUI is read with GetComponent on this transform, so it must sit on the same
    /// GameObject; the cached transforms are needed by every later call.
    /// </summary>
    void Awake() {

        m_dungeonUI = transform.GetComponent<DungeonUI>();
        InitTransform();
        InitString();
        InitButton(); 
    }
    private void InitTransform() {
        m_trnfResult = transform.Find("PanelResult");
        Transform trnfPanelBackground = transform.Find("PanelBackground");
        // Time, buff and info elements live under PanelBackground, while the result panel hangs
        // directly off this object.
        m_trnfTime = trnfPanelBackground.Find("ImageTimeBg");
        m_trnfBuff = trnfPanelBackground.Find("ButtonBuff");
        m_trnfInfo = trnfPanelBackground.Find("ImageInfoBg");

    }
    private void InitString() {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
    }
    private void InitButton() {
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() => { m_dungeonUI.OpenBuffPopup(); });
    }

    public void AdaptDisplay() {

        // The stored floor index is shown one higher, so a value of 0 appears as floor 1 in the
        // title format.
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_003"], (Config.instance.SelectedPlayCharacter.AbyssTowerFloor + 1).ToString());
        // The info panel stays hidden until DungeonStart turns it on.
        m_trnfInfo.gameObject.SetActive(false);

        // The counter is built from the TextInfo0 template inside the info panel's ImageBg and
        // kept so UpdateDungeonMonsterCount can write its Value child.
        m_trnfMonsterCount = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfMonsterCount.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_029"];

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() => {
            AbyssTowerExitEvent();
        });

        m_trnfBuff.gameObject.SetActive(true);

        // Start and end come from server time, so the remaining seconds are just under LimitTime.
        // They are split into minute and second components padded to two digits, so 90 seconds
        // reads as 01 and 30.
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.AbyssTower.LimitTime);
        double _SecondsLeft = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"],
            TimeSpan.FromSeconds(_SecondsLeft).Minutes.ToString("00"),
            TimeSpan.FromSeconds(_SecondsLeft).Seconds.ToString("00"));

        // The countdown coroutine runs on this component, so StopAllCoroutines in
        // DisplayDungeonClear halts it.
        StartCoroutine(m_dungeonUI.ICountDown(Config.instance.AbyssTower.StartDelayTime));

    }

    public void DisplayDungeonClear(object eventBody) {
        
        // Any other body type prints a message and returns before music, coroutines or the result
        // panel are touched.
        if (eventBody is SEBAbyssTowerClearEventBody) {
            SEBAbyssTowerClearEventBody Body = (SEBAbyssTowerClearEventBody)eventBody;
        }
        else {
            print("EventBody is not AbyssTower Clear EventBody");
            return;
        }

        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear", false);

        m_dungeonUI.InitResultDisplay();
        
        // Stops the countdown and time limit coroutines started on this component, so the clock no
        // longer runs after a clear.
        StopAllCoroutines();

        m_bIsFinish = true;

        // The clear panel is created under PanelResult and then looked up by the same name to fill
        // its texts.
        m_dungeonUI.CreateObject(m_trnfResult, "DisplayTowerClear");
        Transform trnfTowerClear = m_trnfResult.Find("DisplayTowerClear");

        trnfTowerClear.Find("ImageVictory/TextVictory").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_079"];
        trnfTowerClear.Find("TextGold").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_080"];
        trnfTowerClear.Find("TextStarEssense").GetComponent<Text>().text = Config.instance.Dic["A09_TXT_081"];
        trnfTowerClear.Find("ButtonClose/Text").GetComponent<Text>().text = Config.instance.Dic["A09_BTN_039"];

        // The reward row is the floor entry whose Floor equals the stored floor index, the same
        // value the title shows plus one.
        AbyssTowerFloor _abyssTowerFloor = Config.instance.AbyssTower.AbyssTowerFloorList.Find(ATF => ATF.Floor == Config.instance.SelectedPlayCharacter.AbyssTowerFloor);

        // The #,###,##0 format groups thousands and keeps a single zero, so 1234567 shows as
        // 1,234,567 and 0 as 0.
        trnfTowerClear.Find("TextGold/TextValue").GetComponent<Text>().text = _abyssTowerFloor.ClearOwnGold.ToString("#,###,##0");
        trnfTowerClear.Find("TextStarEssense/TextValue").GetComponent<Text>().text = _abyssTowerFloor.ClearStarEssense.ToString("#,###,##0");

        // With no item count, the whole item slot is hidden rather than only its icon and count.
        if (_abyssTowerFloor.ClearItemCount > 0) {
            trnfTowerClear.Find("Reward/ImageItemBg0/ImageItem").GetComponent<Image>().sprite = Config.instance.LoadBundleAsset<Sprite>("gui_items", ("item_" + _abyssTowerFloor.ClearItemId));
            trnfTowerClear.Find("Reward/ImageItemBg0/TextCount").GetComponent<Text>().text = String.Format(Config.instance.Dic["A09_TXT_082"], _abyssTowerFloor.ClearItemCount.ToString());
            trnfTowerClear.Find("Reward/ImageItemBg0/ImageItem").gameObject.SetActive(true);
            trnfTowerClear.Find("Reward/ImageItemBg0/TextCount").gameObject.SetActive(true);
        }
        else {
            trnfTowerClear.Find("Reward/ImageItemBg0").gameObject.SetActive(false);
        }

        trnfTowerClear.Find("ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
        // Closing only hides the result panel; the info panel with the next button stays on
        // screen.
        trnfTowerClear.Find("ButtonClose").GetComponent<Button>().onClick.AddListener(() => { m_trnfResult.gameObject.SetActive(false); });

        m_trnfInfo.Find("ImageBg/ButtonNext/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_003"];
        m_trnfInfo.Find("ImageBg/ButtonNext").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfInfo.Find("ImageBg/ButtonNext").GetComponent<Button>().onClick.AddListener(() => {
            // A floor index at or past the list count means there is no further floor. With 50
            // entries, an index of 50 shows the toast instead of starting a challenge.
            if (Config.instance.SelectedPlayCharacter.AbyssTowerFloor >= Config.instance.AbyssTower.AbyssTowerFloorList.Count) 
            {
                m_dungeonUI.ToastingEventTrigger(Config.instance.Dic["A09_TXT_090"] ,0, ToastPosition.Center);
            }
            else 
            {
                m_dungeonUI.AbyssTowerChallenge();
            }
        });


        // After a clear, the monster counter gives way to the next button in the same panel.
        m_trnfMonsterCount.gameObject.SetActive(false);
        m_trnfInfo.Find("ImageBg/ButtonNext").gameObject.SetActive(true);
    }

    public void DisplayDungeonFail(object eventBody) {
        //Do Nothing
    }

    public void UpdateDungeonAbandon(object responseBody) {
        // Do Nothing
    }

    public void LoadControllerEvent() {
        AbyssTowerExitEvent += AbyssTowerController.Inst.SendAbyssTowerExit;
    }

    public void DungeonStart() {
        Transform imageCount = transform.Find("PanelBackground/ImageCountBg");
        // The index starts at 1, so the first child of ImageCountBg stays active while the rest
        // are hidden.
        for (int i = 1; i < imageCount.childCount; i++) {
            imageCount.GetChild(i).gameObject.SetActive(false);
        }

        m_trnfInfo.gameObject.SetActive(true);

        // The clock restarts from the current server time, so the limit counts from this call and
        // not from AdaptDisplay.
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.AbyssTower.LimitTime);
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, true));
    }

    public void UpdateDungeonMonsterCount(int nMonsterCount) {
        m_trnfMonsterCount.Find("Value").GetComponent<Text>().text = nMonsterCount.ToString();
    }

    /// <summary>
    /// Raises the same event as the exit button.
    /// </summary>
    public void DungeonExit() {
        AbyssTowerExitEvent();
    }
}
