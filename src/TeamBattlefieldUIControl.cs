/*
 * Drives the in-dungeon HUD for a two-team battlefield: Awake caches child transforms, localized
 * labels, the buff button and six info rows, and AdaptDisplay then shows a countdown to the next
 * scheduled battle. DungeonStart switches to a combat countdown of BattleDelayTime seconds, and
 * BattlefieldBattleStart starts the LimitTime battle clock. UpdateBattleFieldMember recomputes
 * team totals, the leading team and a top-three list from each member list it receives. Exit
 * requests go through two Action delegates that LoadControllerEvent must fill first, and
 * m_bIsFinish decides which one fires. The three result handlers stop this component's coroutines,
 * set m_bIsFinish and open the result panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientCommon.CommandBody;
using ClientCommon.ServerEventBody;

public class TeamBattlefieldUIControl : MonoBehaviour, IDungeonUI, IDungeonStart, IBattleFieldMember, iBattleFieldBattleStart, iDungeonExit
{
    /// <summary>
    /// Shared DungeonUI on the same GameObject; it builds the info rows, opens popups and supplies
    /// the timer coroutines started here.
    /// </summary>
    DungeonUI m_dungeonUI;
    Transform m_trnfTime;
    Transform m_trnfBuff;
    Transform m_trnfInfo;
    Transform panelResult;

    /// <summary>
    /// Read once in Awake; used to find the local player's entry in each member list.
    /// </summary>
    int m_nMyAccountHeroId;
    int m_nMyTeamNo;
    /// <summary>
    /// 1-based position of the local player in the last member list, or 0 if none has matched yet.
    /// </summary>
    int m_nMyRanking = 0;
    int m_nRemainPlayer;
    int m_nScore;
    int m_nKillCount;
    /// <summary>
    /// Both totals are rebuilt from zero on every member update, and UpdateDungeonAbandon also
    /// reads them.
    /// </summary>
    int totalPointTeam1;
    int totalPointTeam2;
    int m_nTeamWinner;
    /// <summary>
    /// Starts true, so leaving before DungeonStart sends a plain exit. DungeonStart clears it, and
    /// each result handler sets it again.
    /// </summary>
    bool m_bIsFinish = true;
    BattleFieldMember m_myData;
    DateTime m_startTime;
    DateTime m_endTime;
    /// <summary>
    /// Six Value texts from InitTextInfoList: rows 0-2 show the top three, row 4 shows the player's
    /// own points and row 5's label carries WinPoint. Row 3 is not written here.
    /// </summary>
    List<Text> m_textInfoList = new List<Text>();

    /// <summary>
    /// Invoked directly by the exit button and DungeonExit, so LoadControllerEvent has to subscribe
    /// to them before either can run.
    /// </summary>
    public Action TeamBattleFieldExitEvent;
    public Action TeamBattleFieldAbandonEvent;

    void Awake()
    {
        m_dungeonUI = transform.GetComponent<DungeonUI>();
        m_nMyAccountHeroId = Config.instance.SelectedPlayCharacter.CharacterAccountId;
        totalPointTeam1 = 0;
        totalPointTeam2 = 0;
        m_nMyRanking = 0;
        // Order matters: InitString and InitButton read the transforms found by InitTransform, and
        // InitTextInfoList needs both m_dungeonUI and m_trnfInfo.
        InitTransform();
        InitString();
        InitButton();
        InitTextInfoList();
    }

    void InitTransform()
    {
        Transform panelBackground = transform.Find("PanelBackground");
        m_trnfTime = panelBackground.Find("ImageTimeBg");
        m_trnfBuff = panelBackground.Find("ButtonBuff");
        m_trnfInfo = panelBackground.Find("ImageInfoBg");
    }

    void InitString()
    {
        m_trnfTime.Find("ButtonOut/Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_001"];
        m_trnfBuff.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_BTN_002"];
    }

    void InitButton()
    {
        // Clearing listeners first keeps a repeated init from stacking a second popup handler.
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(() =>
        {
            m_dungeonUI.OpenBuffPopup();
        });
    }

    void InitTextInfoList()
    {
        for (int i = 0; i < 6; i++)
        {
            // Each row is cloned from the same TextInfo0 template under ImageBg; only its child
            // Value text is kept in the list.
            Text infoText = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg")).Find("Value").GetComponent<Text>();
            infoText.text = string.Empty;
            infoText.color = ColorUtility.GetColor32(1);
            m_textInfoList.Add(infoText);
        }
        // Row 4's label and value get different colors and a fixed label. Row 5's label has the
        // configured WinPoint formatted into it.
        m_textInfoList[4].transform.parent.Find("Text").GetComponent<Text>().color = ColorUtility.GetColor32(1);
        m_textInfoList[4].color = ColorUtility.GetColor32(5);
        m_textInfoList[4].transform.parent.Find("Text").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_150"];
        m_textInfoList[5].transform.parent.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_169"], Config.instance.TeamBattlefield.WinPoint);
    }

    public void AdaptDisplay()
    {
        m_trnfInfo.gameObject.SetActive(false);
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];
        m_nRemainPlayer = 0;
        m_nScore = 0;
        m_nKillCount = 0;
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        // The lambda reads m_bIsFinish at click time. Before start or after a result, it exits at
        // once. During the battle, it opens a confirmation popup whose callback is the abandon
        // delegate.
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_bIsFinish)
            {
                TeamBattleFieldExitEvent();
            }
            else
            {
                m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], TeamBattleFieldAbandonEvent);
            }
        });
        m_trnfBuff.gameObject.SetActive(false);
        // Replaces the clock with a countdown to the next scheduled open time.
        CalculateTeamBattlefieldWaitingDuration();
    }

    public void DisplayDungeonClear(object eventBody)
    {
        SEBTeamBattlefieldCompletedEventBody clearEventBody;
        // A body of any other type is logged and ignored, so m_bIsFinish and the running timers
        // stay as they were.
        if (eventBody is SEBTeamBattlefieldCompletedEventBody)
            clearEventBody = (SEBTeamBattlefieldCompletedEventBody)eventBody;
        else
        {
            print("EventBody is not TeamBattleField Clear EventBody");
            return;
        }
        m_nScore = clearEventBody.point;
        ((InGame)(InGameController.Inst.ControlledView)).PlayBGM("BGM_A_DungeonClear", false);
        m_dungeonUI.InitResultDisplay();
        // Stops only coroutines started on this MonoBehaviour, which includes the ITimeLimit,
        // ICountDown and message coroutines started here.
        StopAllCoroutines();
        m_bIsFinish = true;
        // The label depends only on winnerTeamNo. A value of 1 picks one key, and any other value,
        // including 2 or 0, picks the other.
        if (clearEventBody.winnerTeamNo == 1)
        {
            m_dungeonUI.OpenTeamBattleFieldResult(
            true,
            Config.instance.Dic["A28_TXT_156"],
            clearEventBody.rewardExp,
            clearEventBody.point,
            clearEventBody.rewardAchievePoint,
            clearEventBody.ranking,
            clearEventBody.rewardMagicPowder,
            false);
        }
        else
        {
            m_dungeonUI.OpenTeamBattleFieldResult(
            true,
            Config.instance.Dic["A28_TXT_157"],
            clearEventBody.rewardExp,
            clearEventBody.point,
            clearEventBody.rewardAchievePoint,
            clearEventBody.ranking,
            clearEventBody.rewardMagicPowder,
            false);
        }
    }

    /// <summary>
    /// Same flow as DisplayDungeonClear except for the fail BGM and the false first argument to the
    /// result panel.
    /// </summary>
    public void DisplayDungeonFail(object eventBody)
    {
        SEBTeamBattlefieldCompletedEventBody clearEventBody;
        if (eventBody is SEBTeamBattlefieldCompletedEventBody)
            clearEventBody = (SEBTeamBattlefieldCompletedEventBody)eventBody;
        else
        {
            print("EventBody is not TeamBattleField Clear EventBody");
            return;
        }
        m_nScore = clearEventBody.point;
        ((InGame)(InGameController.Inst.ControlledView)).PlayBGM("BGM_A_DungeonFail", false);
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();
        m_bIsFinish = true;
        if (clearEventBody.winnerTeamNo == 1)
        {
            m_dungeonUI.OpenTeamBattleFieldResult(
            false,
            Config.instance.Dic["A28_TXT_156"],
            clearEventBody.rewardExp,
            clearEventBody.point,
            clearEventBody.rewardAchievePoint,
            clearEventBody.ranking,
            clearEventBody.rewardMagicPowder,
            false);
        }
        else
        {
            m_dungeonUI.OpenTeamBattleFieldResult(
            false,
            Config.instance.Dic["A28_TXT_157"],
            clearEventBody.rewardExp,
            clearEventBody.point,
            clearEventBody.rewardAchievePoint,
            clearEventBody.ranking,
            clearEventBody.rewardMagicPowder,
            false);
        }
    }

    public void UpdateDungeonAbandon(object responseBody)
    {
        TeamBattlefieldAbandonResponseBody abandonResponseBody;
        if (responseBody is TeamBattlefieldAbandonResponseBody)
            abandonResponseBody = (TeamBattlefieldAbandonResponseBody)responseBody;
        else
        {
            print("EventBody is not TeamBattleField Fail ResponseBody");
            return;
        }
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();
        m_bIsFinish = true;
        // The team total comes from the last member update. For example, if m_nMyTeamNo is 2 and
        // the totals are 30 and 45, the point is 45. A team number other than 1 always reads team
        // 2.
        int point = m_nMyTeamNo == 1 ? totalPointTeam1 : totalPointTeam2;
        // m_nMyRanking is set only by UpdateBattleFieldMember; with no member update received yet,
        // it is still 0 here. The team comes from m_nMyTeamNo, set at DungeonStart.
        TeamBattleFieldResult result = new TeamBattleFieldResult(point, abandonResponseBody.point, m_nMyRanking, abandonResponseBody.rewardExp, abandonResponseBody.rewardAchievePoint, abandonResponseBody.rewardMagicPowder, m_nMyTeamNo == 1 ? Config.instance.Dic["A28_TXT_156"] : Config.instance.Dic["A28_TXT_157"]);

        m_dungeonUI.OpenTeamBattleFieldResult(result);
    }

    /// <summary>
    /// Each call adds another subscription, so calling it twice makes every exit or abandon request
    /// go out twice.
    /// </summary>
    public void LoadControllerEvent()
    {
        TeamBattleFieldExitEvent += TeamBattlefieldController.Inst.SendTeamBattlefieldExit;
        TeamBattleFieldAbandonEvent += TeamBattlefieldController.Inst.SendTeamBattlefieldAbandon;
    }

    public void DungeonStart()
    {
        // Copied at start, so later changes in the controller are not seen by
        // UpdateDungeonAbandon.
        m_nMyTeamNo = TeamBattlefieldController.Inst.MyTeamNo;
        m_bIsFinish = false;
        AdaptToCombatTime();
        // Incremented once per DungeonStart call.
        Config.instance.TeamBattlefield.PlayCount++;
    }

    public void BattlefieldBattleStart()
    {
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.TeamBattlefield.LimitTime);

        // The remaining time is essentially LimitTime. Only the Minutes and Seconds components are
        // shown, so 3700 s displays as "01" and "40" because the hour is dropped.
        double remainingSecondsFromEndTime = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(remainingSecondsFromEndTime).Minutes.ToString("00"), TimeSpan.FromSeconds(remainingSecondsFromEndTime).Seconds.ToString("00"));
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -1, true));
    }

    /// <summary>
    /// 다음에 오게 될 파티 대전장 전투 시작 타이머 설정
    /// </summary>
    void CalculateTeamBattlefieldWaitingDuration()
    {
        DateTime currentDateTime = Config.instance.GameConfig.GetCurrentServerTime();
        OpenSchedule temp = Config.instance.TeamBattlefield.OpenScheduleList[0];
        double secondsSinceLastOpenTime = 43200;    // 12 hours.

        for (int i = 0; i < Config.instance.TeamBattlefield.OpenScheduleList.Count; i++)
        {
            // OpenTime is treated as seconds since midnight, and gap is how long ago today's
            // opening was. For example, at 14:00 (50400 s), schedules at 36000 and 46800 give gaps
            // of 14400 and 3600, so 46800 is picked. Entries in the future or 12 hours or more ago
            // never qualify, and then entry 0 is kept.
            double gap = (currentDateTime.TimeOfDay - TimeSpan.FromSeconds(Config.instance.TeamBattlefield.OpenScheduleList[i].OpenTime)).TotalSeconds;
            if (gap >= 0 && gap < secondsSinceLastOpenTime)
            {
                secondsSinceLastOpenTime = gap;
                temp = Config.instance.TeamBattlefield.OpenScheduleList[i];
            }
        }

        // The end time is midnight today plus the chosen OpenTime plus StartDelayTime. For
        // example, 46800 + 60 s gives 13:01.
        DateTime baseDateTime = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day);
        m_endTime = baseDateTime.Add(TimeSpan.FromSeconds(temp.OpenTime + Config.instance.TeamBattlefield.StartDelayTime));

        StartCoroutine(m_dungeonUI.DisplayWaitingMessage(m_endTime));
        // The remaining seconds are truncated to int, and the value goes negative if the end time
        // has already passed.
        StartCoroutine(m_dungeonUI.DisplayDelayMessage(Config.instance.Dic["A38_TXT_101"], (int)(m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds, Config.instance.TeamBattlefield.BattleDelayTime + 3));
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, false));
    }

    void AdaptToWaitTime()
    {
        m_trnfInfo.gameObject.SetActive(false);
        m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_059"];
        m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_060"], 100);
        m_trnfBuff.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets up the pre-battle countdown. Its start and end times are overwritten again when
    /// BattlefieldBattleStart runs.
    /// </summary>
    void AdaptToCombatTime()
    {
        m_trnfInfo.gameObject.SetActive(true);
        m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_146"];
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = string.Empty;
        m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Empty;
        m_trnfBuff.gameObject.SetActive(false);
        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        m_endTime = m_startTime.AddSeconds(Config.instance.TeamBattlefield.BattleDelayTime);

        double remainingSecondsFromEndTime = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;
        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(remainingSecondsFromEndTime).Minutes.ToString("00"), TimeSpan.FromSeconds(remainingSecondsFromEndTime).Seconds.ToString("00"));
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0, true));
        StartCoroutine(m_dungeonUI.ICountDown(m_endTime));
        //배틀 시작 카운트다운
    }

    public void UpdateBattleFieldMember(List<BattleFieldMember> battleFieldMemberList)
    {
        // The list order is taken as the ranking: the player's rank is index + 1, and the
        // top-three rows are the first entries. No sorting happens here.
        totalPointTeam2 = totalPointTeam1 = 0;
        Debug.Log("battleFieldMemberList.Count : " + battleFieldMemberList.Count);
        for (int i = 0; i < battleFieldMemberList.Count; i++)
        {
            // Any TeamNo other than 1 is counted toward team 2.
            if (battleFieldMemberList[i].TeamNo == 1)
            {
                totalPointTeam1 += battleFieldMemberList[i].Point;
            }
            else
            {
                totalPointTeam2 += battleFieldMemberList[i].Point;
            }

            if (battleFieldMemberList[i].AccountHeroId == m_nMyAccountHeroId)
            {
                m_myData = battleFieldMemberList[i];
                m_nMyRanking = i + 1;
            }
        }
    
        // On a tie, neither branch runs, so m_nTeamWinner and the title texts keep their values
        // from the previous update.
        if (totalPointTeam1 > totalPointTeam2)
        {
            m_nTeamWinner = 1;
            m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_146"];
            m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_156"]);
            m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_148"], totalPointTeam1);
        }
        else if (totalPointTeam1 < totalPointTeam2)
        {
            m_nTeamWinner = 2;
            m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_146"];
            m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_157"]);
            m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_148"], totalPointTeam2);
        }

        // The count is clamped to 3, so a list with two members fills only rows 0 and 1. Members
        // with zero or negative points are skipped, and their rows keep whatever text they had
        // before.
        for (int i = 0, length = Mathf.Clamp(battleFieldMemberList.Count, 0, 3); i < length; i++)
        {
            if (battleFieldMemberList[i].Point <= 0) continue;

            // Color index 8 marks team 1 and index 9 marks any other team.
            int colorIndex = battleFieldMemberList[i].TeamNo == 1 ? 8 : 9;
            m_textInfoList[i].transform.parent.Find("Text").GetComponent<Text>().color = ColorUtility.GetColor32(colorIndex);
            m_textInfoList[i].transform.parent.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_106"], i + 1, battleFieldMemberList[i].Name);
            m_textInfoList[i].text = string.Format(Config.instance.Dic["A28_TXT_149"], battleFieldMemberList[i].Point);
        }

        // m_myData is the last entry matched in this update or an earlier one.
        m_textInfoList[4].text = m_myData.Point.ToString();
    }

    /// <summary>
    /// Uses the same choice as the exit button, but abandons without asking for confirmation.
    /// </summary>
    public void DungeonExit()
    {
        if (m_bIsFinish)
        {
            TeamBattleFieldExitEvent();
        }
        else
        {
            TeamBattleFieldAbandonEvent();
        }
    }
}
