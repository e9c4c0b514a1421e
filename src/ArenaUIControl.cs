/*
 * Drives the arena dungeon HUD on the same GameObject as a DungeonUI component. Awake caches child
 * transforms, labels the buttons and builds five ranking rows, and AdaptDisplay then resets the
 * counters, rewires the Out button and starts coroutines that count down to the next arena start.
 * DungeonStart switches to combat time, subscribing to kill events whose count times PointPerKill
 * becomes the shown score, and clears m_bIsFinish. A victory, defeat or abandon body unsubscribes
 * the kill handler, stops the coroutines, sets m_bIsFinish and opens the result popup. m_bIsFinish
 * decides whether leaving calls ArenaExitEvent or ArenaAbandonEvent. Both are invoked without a
 * null check, so LoadControllerEvent must wire them to ArenaController first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using ClientCommon.ServerEventBody;
using ClientCommon.CommandBody;

public class ArenaUIControl : MonoBehaviour, IDungeonUI, IDungeonStateChange, IDungeonStart, ICheckTrainingReward, IDungeonKillCount, IArenaMember, iDungeonExit
{
    /// <summary>
    /// Sibling DungeonUI that supplies the popups, text rows and the timer enumerators run by this
    /// component.
    /// </summary>
    DungeonUI m_dungeonUI = null;

    Transform m_trnfResult = null;
    Transform m_trnfTime = null;
    Transform m_trnfBuff = null;
    Transform m_trnfInfo = null;

    Text m_txtRemainPlayer = null;
    Transform m_trnfScore = null;

    List<Text> m_textInfoList = new List<Text>();

    /// <summary>
    /// Used by UpdateArenaMember to find this player's own entry in the member list.
    /// </summary>
    int m_nMyAccountHeroId = 0;
    int m_nRemainPlayer = 0;
    int m_nScore = 0;
    int m_nKillCount = 0;

    ArenaMember m_myData = null;

    System.DateTime m_startTime;
    System.DateTime m_endTime;

    /// <summary>
    /// Starts true, so pressing Out before DungeonStart exits directly instead of asking to
    /// abandon.
    /// </summary>
    bool m_bIsFinish = true;

    bool m_bQuestTraining
    {
        get
        {
            // True only one quest past the arena requirement. For example, with
            // RequiredMainQuestId 10 it is true only when MainQuestId is 11.
            if (Config.instance.SelectedPlayCharacter.MainQuestId == Config.instance.Arena.RequiredMainQuestId + 1)       // 대련 명령 후
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// InitTransform must run first, because the other Init methods read the transforms it caches.
    /// </summary>
    void Awake()
    {
        m_dungeonUI = transform.GetComponent<DungeonUI>();
        m_nMyAccountHeroId = Config.instance.SelectedPlayCharacter.CharacterAccountId;

        InitTransform();
        InitString();
        InitButton();
        InitTextInfoList();
    }

    void InitTransform()
    {
        // PanelResult is a direct child, while the time, buff and info parts live under
        // PanelBackground.
        m_trnfResult = transform.Find("PanelResult");
        Transform trnfBg = transform.Find("PanelBackground");
        m_trnfTime = trnfBg.Find("ImageTimeBg");
        m_trnfBuff = trnfBg.Find("ButtonBuff");
        m_trnfInfo = trnfBg.Find("ImageInfoBg");
    }

    void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];              // "BUFF"
    }

    void InitButton()
    {
        //버프 창
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        // Listeners are cleared first, so the button ends up with exactly this one handler.
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() =>
        {
            m_dungeonUI.OpenBuffPopup();
        });
    }

    void InitTextInfoList()
    {
        // Five rows match the clamp of five in UpdateArenaMember. Each stored Text is a row's
        // "Value", and its parent's "Text" child later gets the rank label.
        for(int i =0; i < 5; i++)
        {
            Text text = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg")).Find("Value").GetComponent<Text>();
            text.text = string.Empty;
            text.color = ColorUtility.GetColor32(1);      //0xff5151ff
            m_textInfoList.Add(text);
        }
    }

    /// <summary>
    /// Creates m_trnfScore, so the clear, fail and kill-count methods that write into it can only
    /// run after this. It also zeroes the per-match counters.
    /// </summary>
    public void AdaptDisplay()
    {
        m_trnfInfo.gameObject.SetActive(false);

        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_062"] + " :";  //"남은 인원 ";
        m_txtRemainPlayer = m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>();
        m_trnfScore = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg"));
        m_trnfScore.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_054"];                                                        //"획득 포인트 ";

        m_nRemainPlayer = 0;
        m_nScore = 0;
        m_nKillCount = 0;

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        // Before the match ends, Out opens a confirmation whose callback is ArenaAbandonEvent.
        // Afterwards, it exits straight away.
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_bIsFinish == true)
            {
                ArenaExitEvent();
            }
            else
            {
                m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], ArenaAbandonEvent);
            }

        });

        m_trnfBuff.gameObject.SetActive(false);

        // Starts the pre-match waiting display toward the next scheduled start.
        CalculateArenaWaitingDuration();
    }

    /// <summary>
    /// A body of the wrong type is logged and ignored, leaving all state unchanged. Otherwise the
    /// server's point replaces the locally counted score.
    /// </summary>
    public void DisplayDungeonClear(object eventBody)
    {
        SEBArenaVictoryEventBody body = null;
        if (eventBody is SEBArenaVictoryEventBody)
        {
            body = (SEBArenaVictoryEventBody)eventBody;
        }
        else
        {
            print("EventBody is not Arena Clear EventBody");
            return;
        }

        m_nScore = body.point;
        m_trnfScore.Find("Value").GetComponent<Text>().text = m_nScore.ToString("n0");

        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear", false);
        // Unsubscribing keeps kills after the match from changing the shown result.
        InGameController.Inst.OnPlayerKillUser -= UpdateDungeonKillCount;   //Dungeon Kill Count Event 해제
        m_dungeonUI.InitResultDisplay();

        // The DungeonUI enumerators were started on this component, so this stops the waiting,
        // countdown and combat timers.
        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.OpenArenaResultPopup(body.point, body.rewardExp, body.rewardAchievePoint);

        Transform trnfComplete = m_trnfResult.Find("PopupArenaResult/PopupBackground");

        // Apply exits the arena. CheckTrainingReward later swaps this button's DestroyResultPopup
        // listener for CloseSelf.
        trnfComplete.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
        {
                ArenaExitEvent();
        });
    }

    /// <summary>
    /// Mirrors DisplayDungeonClear for a defeat body, differing only in the music played.
    /// </summary>
    public void DisplayDungeonFail(object eventBody)
    {
        SEBArenaDefeatEventBody body = null;
        if (eventBody is SEBArenaDefeatEventBody)
        {
            body = (SEBArenaDefeatEventBody)eventBody;
        }
        else
        {
            print("EventBody is not Arena Fail ResponseBody");
            return;
        }

        m_nScore = body.point;
        m_trnfScore.Find("Value").GetComponent<Text>().text = m_nScore.ToString("n0");

        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonFail", false);
        InGameController.Inst.OnPlayerKillUser -= UpdateDungeonKillCount;   //Dungeon Kill Count Event 해제
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.OpenArenaResultPopup(body.point, body.rewardExp, body.rewardAchievePoint);

        Transform trnfComplete = m_trnfResult.Find("PopupArenaResult/PopupBackground");

        trnfComplete.Find("ButtonApply").GetComponent<Button>().onClick.AddListener(() =>
        {
            ArenaExitEvent();
        });
    }

    /// <summary>
    /// Handles the server's reply to an abandon request. It shows the result popup without updating
    /// the score text or adding an Apply listener.
    /// </summary>
    public void UpdateDungeonAbandon(object responseBody)
    {
        ArenaAbandonResponseBody body = null;
        if (responseBody is ArenaAbandonResponseBody)
        {
            body = (ArenaAbandonResponseBody)responseBody;
        }
        else
        {
            print("EventBody is not Arena Fail ResponseBody");
            return;
        }

        Debug.Log("아레나 이벤트 삭제");
        InGameController.Inst.OnPlayerKillUser -= UpdateDungeonKillCount;   //Dungeon Kill Count Event 해제
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.OpenArenaResultPopup(body.point, body.rewardExp, body.rewardAchievePoint);
    }

    #region IDungeonUI

    /// <summary>
    /// ArenaUIControl의 Event에 ArenaController의 이벤트 연결
    /// </summary>
    public void LoadControllerEvent()
    {
        // Uses += on the public delegate fields, so calling this twice would send each request
        // twice.
        ArenaExitEvent += ArenaController.Inst.SendArenaExit;
        ArenaAbandonEvent += ArenaController.Inst.SendArenaAbandon;
    }

    #endregion

    #region IDungeonStart

    /// <summary>
    /// The flag is cleared only after combat setup, and from then on Out asks before abandoning.
    /// </summary>
    public void DungeonStart()
    {
        AdaptToCombatTime();

        m_bIsFinish = false;
    }
    #endregion

    #region IDungeonKillCount
    /// <summary>
    /// Score is recomputed from the kill count rather than accumulated. For example, with
    /// PointPerKill 100 the third kill shows 300, and "n0" formats 12000 as 12,000.
    /// </summary>
    public void UpdateDungeonKillCount()
    {
        m_nKillCount++;

        m_nScore = m_nKillCount * Config.instance.Arena.PointPerKill;

        m_trnfScore.Find("Value").GetComponent<Text>().text = m_nScore.ToString("n0");

    }
    #endregion

    #region IDungeonStateChange

    /// <summary>
    /// 조건 변화에 따른 UI Update - 남은 인원수
    /// </summary>
    public void UpdateDungeonState(int nState)
    {
        // nState is the remaining player count shown next to the title set in AdaptDisplay.
        m_txtRemainPlayer.text = nState.ToString();
    }
    #endregion

    #region ICheckTrainingReward
    /// <summary>
    /// Hides the in-game HUD, makes Apply close the DungeonUI instead of destroying the popup, and
    /// moves the result panel under the object found by the name "Canvas".
    /// </summary>
    public void CheckTrainingReward()
    {
        //인게임 UI off
        transform.Find("PanelBackground").gameObject.SetActive(false);
        //결과창 확인버튼 연동
        m_trnfResult.Find("PopupArenaResult/PopupBackground/ButtonApply").GetComponent<Button>().onClick.RemoveListener(m_dungeonUI.DestroyResultPopup);
        m_trnfResult.Find("PopupArenaResult/PopupBackground/ButtonApply").GetComponent<Button>().onClick.AddListener(m_dungeonUI.CloseSelf);

        //불필요 코루틴 중지
        StopAllCoroutines();

        //상위로 위치 변경
        m_trnfResult.SetParent(GameObject.Find("Canvas").transform);
    }
    #endregion

    /// <summary>
    /// 대련 모집 대기시간
    /// </summary>
    void CalculateArenaWaitingDuration()
    {
        System.DateTime currentTime = Config.instance.GameConfig.GetCurrentServerTime();
        // The list needs at least one entry, and the first one is the fallback when no opening
        // lies within the window.
        OpenSchedule targetSchedule = Config.instance.Arena.OpenScheduleList[0];        // 초기화
        // Only openings up to 12 hours (43200 s) before now can be chosen, and the nearest one
        // wins.
        double nCurrentTimeInterval = 12 * 60 * 60;                                      // 12시간으로 초기화한다.

        //현재 시간을 기준으로 가장 최근의 대련 시작시간을 검색한다.
        for (int i = 0; i < Config.instance.Arena.OpenScheduleList.Count; i++)
        {
            //현재 시간을 기준으로 몇시간/분/초 전에 오픈했는지
            double nOpenTimeInterval = (currentTime.TimeOfDay - System.TimeSpan.FromSeconds(Config.instance.Arena.OpenScheduleList[i].OpenTime)).TotalSeconds;

            //현재 시간보다 작고, nextOpenTimeInterval보다 작으면
            if (nOpenTimeInterval >= 0 && nOpenTimeInterval < nCurrentTimeInterval)
            {
                nCurrentTimeInterval = nOpenTimeInterval;
                targetSchedule = Config.instance.Arena.OpenScheduleList[i];
            }
        }

        System.DateTime today = new System.DateTime(currentTime.Year, currentTime.Month, currentTime.Day);
        // End time is today's midnight plus the chosen opening plus StartDelayTime.
        m_endTime = today.Add(System.TimeSpan.FromSeconds(targetSchedule.OpenTime + Config.instance.Arena.StartDelayTime));

        // All three coroutines target the same end time and are stopped together by
        // StopAllCoroutines.
        StartCoroutine(m_dungeonUI.DisplayWaitingMessage(m_endTime));
        Debug.Log("Arena StartDelayTime : " + m_endTime);
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));    //대기시간
        StartCoroutine(m_dungeonUI.ICountDown(m_endTime));      //카운트다운 받기
    }

    void AdaptToCombatTime()      //전투 시작시 UI 갱신
    {
        // Subscribed here and removed in each result handler, so kills count only during combat.
        InGameController.Inst.OnPlayerKillUser += UpdateDungeonKillCount;

        m_trnfInfo.gameObject.SetActive(true);

        // Clears any leftover value so the score row shows 0 until the first kill or the result.
        m_trnfScore.Find("Value").GetComponent<Text>().text = "0";      // null 값 방지 : DungeonClear전 죽었을 때

        m_trnfBuff.gameObject.SetActive(false);
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        // The combat deadline is measured from the moment combat starts, not from the schedule.
        m_endTime = m_startTime.AddSeconds(Config.instance.Arena.LimitTime);

        //전투제한시간
        double nLeftSeconds = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        // The format receives two-digit minutes and seconds. For example, a LimitTime of 300 gives
        // "05" and "00".
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"]
            , System.TimeSpan.FromSeconds(nLeftSeconds).Minutes.ToString("00")
            , System.TimeSpan.FromSeconds(nLeftSeconds).Seconds.ToString("00"));
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -1, true));    //전투시간
    }

    public void UpdateArenaMember(List<ArenaMember> arenaMemberList)
    {
        // At most five rows exist, so longer lists are cut to their first five entries, whose list
        // index gives the rank i+1.
        int nArenaMemberCount = Mathf.Clamp(arenaMemberList.Count, 0, 5);

        // This is null when the player is not in the list.
        m_myData = arenaMemberList.Find(a => a.AccountHeroId == m_nMyAccountHeroId);

        for (int i = 0; i < nArenaMemberCount; i++)
        {
            // Members with no points are skipped, and their rows keep whatever text they had
            // before.
            if (arenaMemberList[i].Point <= 0) { continue; }

            m_textInfoList[i].transform.parent.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_106"], i+1, arenaMemberList[i].Name);
            m_textInfoList[i].text = string.Format(Config.instance.Dic["A28_TXT_149"], arenaMemberList[i].Point);
        }
    }

    public System.Action ArenaExitEvent;
    public System.Action ArenaAbandonEvent;


    /// <summary>
    /// The same choice the Out button makes: exit once finished, abandon otherwise.
    /// </summary>
    public void DungeonExit()
    {
        if(m_bIsFinish == true)
        {
            ArenaExitEvent();
        }
        else
        {
            ArenaAbandonEvent();
        }
        
    }
}
