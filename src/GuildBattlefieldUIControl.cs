using ClientCommon.CommandBody;
using ClientCommon;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientCommon.ServerEventBody;

/// <summary>
/// Screen controller for the guild battlefield: waiting countdown, combat timer, live top-five
/// rankings, the leading team, and results.
/// </summary>
public class GuildBattlefieldUIControl : MonoBehaviour, IDungeonUI, IDungeonStart, IBattleFieldMember, iDungeonExit
{
    private DungeonUI m_dungeonUI;

    private Transform m_trnfTime;
    private Transform m_trnfBuff;
    private Transform m_trnfInfo;

    private Transform panelResult;

    /// <summary>
    /// Compared against BattleFieldMember.AccountHeroId to find the player's own row.
    /// </summary>
    private int m_nMyAccountHeroId;
    /// <summary>
    /// Stays 0 until the player appears in a member list, and the abandon result uses whatever
    /// value is held.
    /// </summary>
    private int m_nMyRanking;

    private int m_nRemainPlayer = 0;
    private int m_nScore = 0;
    private int m_nKillCount = 0;    

    private string m_sMyTeamName;

    private List<Text> m_textInfoList = new List<Text>();
    private BattleFieldMember m_myData;
    private Dictionary<string, int> m_totalPointGuild = new Dictionary<string, int>();
    /// <summary>
    /// Kept across updates. A team replaces it only with a strictly higher total, so ties keep the
    /// earlier team and lower totals never displace it.
    /// </summary>
    private KeyValuePair<string, int> m_teamWinner = new KeyValuePair<string, int>(String.Empty, 0);

    /// <summary>
    /// Starts true, so the exit button sends exit without a prompt until DungeonStart clears it.
    /// </summary>
    private bool m_bIsFinish = true;

    private DateTime m_startTime;
    private DateTime m_endTime;

    public Action GuildBattleFieldExitEvent;
    public Action GuildBattleFieldAbandonEvent;

    void Awake()
    {
        m_dungeonUI = GetComponent<DungeonUI>();
        m_nMyAccountHeroId = Config.instance.SelectedPlayCharacter.CharacterAccountId;
        m_nMyRanking = 0;

        InitTransform();
        InitString();
        InitButton();
        InitTextInfoList();
    }

    private void InitTransform()
    {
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
        m_trnfBuff.GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfBuff.GetComponent<Button>().onClick.AddListener(delegate
        {
            m_dungeonUI.OpenBuffPopup();
        });
    }

    /// <summary>
    /// Six rows: 0–4 for the top five and 5 for the player's own points in yellow.
    /// </summary>
    private void InitTextInfoList()
    {
        for (int i = 0; i < 6; i++)
        {
            Text textInfo = m_dungeonUI.CreateTextInfo(m_dungeonUI.GetInDungeonObject("TextInfo0"), m_trnfInfo.Find("ImageBg")).Find("Value").GetComponent<Text>();
            textInfo.text = string.Empty;
            textInfo.color = ColorUtility.GetColor32(ColorUtility.ColorOrder.White);
            m_textInfoList.Add(textInfo);
        }

        m_textInfoList[5].transform.parent.Find("Text").GetComponent<Text>().color = ColorUtility.GetColor32(ColorUtility.ColorOrder.White);

        m_textInfoList[5].color = ColorUtility.GetColor32(ColorUtility.ColorOrder.Yellow);
    }

    // 실제 게임 진행시 화면에 표시되는 전장 정보를 꾸며줌.
    public void AdaptDisplay()
    {
        // The info panel stays hidden during the wait. AdaptToCombatTime shows it.
        m_trnfInfo.gameObject.SetActive(false);

        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_049"];

        m_nRemainPlayer = 0;
        m_nScore = 0;
        m_nKillCount = 0;

        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.RemoveAllListeners();
        m_trnfTime.Find("ButtonOut").GetComponent<Button>().onClick.AddListener(delegate
        {
            if (m_bIsFinish == true)
                GuildBattleFieldExitEvent();
            else
                m_dungeonUI.OpenAlertPopup(Config.instance.Dic["A28_TXT_086"], GuildBattleFieldAbandonEvent);
        });
        m_trnfBuff.gameObject.SetActive(false);

        CalculateGuildBattlefieldWaitingDuration();
    }

    /// <summary>
    /// The winner's name comes from the event. DisplayDungeonFail uses the locally tracked leader
    /// instead.
    /// </summary>
    public void DisplayDungeonClear(object eventBody)
    {
        SEBGuildBattlefieldCompletedEventBody guildBattlefieldInstanceCompletedEventBody;

        if (eventBody is SEBGuildBattlefieldCompletedEventBody) {
            guildBattlefieldInstanceCompletedEventBody = (SEBGuildBattlefieldCompletedEventBody)eventBody;
        } else {
            print("EventBody is not GuildBattleField Clear EventBody");
            return;
        }

        m_nScore = guildBattlefieldInstanceCompletedEventBody.point;

        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonClear", false);

        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();

        m_bIsFinish = true;

        m_dungeonUI.OpenBattleFieldResult(
            isWin: true,
            teamName: guildBattlefieldInstanceCompletedEventBody.winnerGuildName,
            expPoint: guildBattlefieldInstanceCompletedEventBody.rewardExp,
            dungeonPoint: guildBattlefieldInstanceCompletedEventBody.point,
            famePoint: guildBattlefieldInstanceCompletedEventBody.rewardFamePoint,
            rank: guildBattlefieldInstanceCompletedEventBody.ranking,
            magicPowder: guildBattlefieldInstanceCompletedEventBody.rewardMagicPowder,
            needOk: true,
            autoClose: false
        );
    }
    public void DisplayDungeonFail(object eventBody)
    {
        SEBGuildBattlefieldCompletedEventBody guildBattlefieldInstanceCompletedEventBody;

        if (eventBody is SEBGuildBattlefieldCompletedEventBody)
        {
            guildBattlefieldInstanceCompletedEventBody = (SEBGuildBattlefieldCompletedEventBody)eventBody;
        }
        else
        {
            print("EventBody is not GuildBattleField Clear EventBody");
            return;
        }

        m_nScore = guildBattlefieldInstanceCompletedEventBody.point;

        ((InGame)InGameController.Inst.ControlledView).PlayBGM("BGM_A_DungeonFail", false);

        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();

        m_bIsFinish = true;

        // This is empty if no update ever gave a team a positive total.
        m_dungeonUI.OpenBattleFieldResult(
            isWin: false,
            teamName: m_teamWinner.Key,
            expPoint: guildBattlefieldInstanceCompletedEventBody.rewardExp,
            dungeonPoint: guildBattlefieldInstanceCompletedEventBody.point,
            famePoint: guildBattlefieldInstanceCompletedEventBody.rewardFamePoint,
            rank: guildBattlefieldInstanceCompletedEventBody.ranking,
            magicPowder: guildBattlefieldInstanceCompletedEventBody.rewardMagicPowder,
            needOk: true,
            autoClose: false
        );
    }

    public void UpdateDungeonAbandon(object responseBody)
    {
        GuildBattlefieldAbandonResponseBody guildBattlefieldAbandonResponseBody;

        if (responseBody is GuildBattlefieldAbandonResponseBody)
        {
            guildBattlefieldAbandonResponseBody = (GuildBattlefieldAbandonResponseBody)responseBody;
        }
        else {
            print("EventBody is not GuildBattleField Fail ResponseBody");
            return;
        }
       
        m_dungeonUI.InitResultDisplay();
        StopAllCoroutines();

        m_bIsFinish = true;

        BattleFieldResult battleFieldResult = new BattleFieldResult(
            guildBattlefieldAbandonResponseBody.point,
            m_nMyRanking,
            guildBattlefieldAbandonResponseBody.rewardExp,
            guildBattlefieldAbandonResponseBody.famePoint,
            guildBattlefieldAbandonResponseBody.rewardMagicPowder,
            m_teamWinner.Key
        );

        m_dungeonUI.OpenBattleFieldResult(battleFieldResult);
    }

    public void LoadControllerEvent()
    {
        GuildBattleFieldExitEvent += GuildBattlefieldController.Inst.SendGuildBattlefieldExit;
        GuildBattleFieldAbandonEvent += GuildBattlefieldController.Inst.SendGuildBattlefieldAbandon;
    }

    public void DungeonStart()
    {
        m_sMyTeamName = GuildBattlefieldController.Inst.MyTeamName;
        m_bIsFinish = false;

        AdaptToCombatTime();

        // Incremented on every call, so a repeated start counts twice.
        Config.instance.GuildBattlefield.PlayCount++;
    }

    /// <summary>
    /// Picks the schedule whose OpenTime, in seconds from midnight, passed most recently within 12
    /// hours. Otherwise the first entry is used, which requires a non-empty list. Example: now
    /// 72120 s with opens at 72000 and 36000 gives gaps 120 and 36120, so 72000 is chosen. With
    /// StartDelayTime 300 that ends 180 s from now.
    /// </summary>
    private void CalculateGuildBattlefieldWaitingDuration() {
        DateTime currentTime = Config.instance.GameConfig.GetCurrentServerTime();
        OpenSchedule nearestTime = Config.instance.GuildBattlefield.OpenScheduleList[0];
        double secondsFromNowNearestTime = 43200.0;     // 12h
        for (int i = 0; i < Config.instance.GuildBattlefield.OpenScheduleList.Count; i++) {
            double secondsFromNow = (currentTime.TimeOfDay - TimeSpan.FromSeconds(Config.instance.GuildBattlefield.OpenScheduleList[i].OpenTime)).TotalSeconds;
            if (secondsFromNow >= 0 && secondsFromNow < secondsFromNowNearestTime) { // 0초 ~ 12시간 중 현재 시각에 가장 근접한 시간.
                secondsFromNowNearestTime = secondsFromNow;
                nearestTime = Config.instance.GuildBattlefield.OpenScheduleList[i];
            }
        }

        // The time of day is dropped so OpenTime is counted from midnight of the server's current
        // date.
        var dToday = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day);
        m_endTime = dToday.Add(TimeSpan.FromSeconds(nearestTime.OpenTime + Config.instance.GuildBattlefield.StartDelayTime));
        StartCoroutine(m_dungeonUI.DisplayWaitingMessage(m_endTime));
        // The int cast truncates: 179.8 s becomes 179.
        StartCoroutine(m_dungeonUI.DisplayDelayMessage(Config.instance.Dic["A38_TXT_201"], ((int)(m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds), 10));
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, 0));
        StartCoroutine(m_dungeonUI.ICountDown(m_endTime));
    }

    private void AdaptToWaitTime()
    {
        m_trnfInfo.gameObject.SetActive(false);

        m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_059"];
        m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_060"], 100);

        m_trnfBuff.gameObject.SetActive(false);
    }

    private void AdaptToCombatTime()
    {
        m_trnfInfo.gameObject.SetActive(true);

        m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_146"];
        // Title rows stay blank until the first member update names a leader.
        m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = string.Empty;
        m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Empty;

        m_trnfBuff.gameObject.SetActive(false);

        m_startTime = Config.instance.GameConfig.GetCurrentServerTime();
        // The combat limit counts from this call, not from the scheduled open time.
        m_endTime = m_startTime.AddSeconds(Config.instance.GuildBattlefield.LimitTime);

        double remainTime = (m_endTime - Config.instance.GameConfig.GetCurrentServerTime()).TotalSeconds;

        m_trnfTime.Find("ImageClock/Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_039"], TimeSpan.FromSeconds(remainTime).Minutes.ToString("00"), TimeSpan.FromSeconds(remainTime).Seconds.ToString("00"));
        StartCoroutine(m_dungeonUI.ITimeLimit(m_endTime, -1, true));
    }

    public void UpdateBattleFieldMember(List<BattleFieldMember> battleFieldMemberList)
    {
        // Totals are rebuilt on every call, and members sharing a TeamName are summed into one
        // entry.
        m_totalPointGuild.Clear();

        for (int i = 0; i < battleFieldMemberList.Count; i++)
        {
            var battleFieldMember = battleFieldMemberList[i];

            if (!m_totalPointGuild.ContainsKey(battleFieldMember.TeamName)) {
                m_totalPointGuild.Add(battleFieldMember.TeamName, 0);
            }
            m_totalPointGuild[battleFieldMember.TeamName] += battleFieldMemberList[i].Point;

            if (battleFieldMemberList[i].AccountHeroId == m_nMyAccountHeroId)
            {
                m_myData = battleFieldMemberList[i];
                // List order is taken as the ranking, so position i means rank i + 1.
                m_nMyRanking = i + 1;
            }
        }

        foreach (var pair in m_totalPointGuild)
        {
            if (m_teamWinner.Value < pair.Value)
            {
                m_teamWinner = pair;
                m_trnfInfo.Find("TitleTextList/BossTitle").GetComponent<Text>().text = Config.instance.Dic["A28_TXT_146"];
                m_trnfInfo.Find("TitleTextList/TextTitle").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_164"], m_teamWinner.Key.ToString());
                m_trnfInfo.Find("TitleTextList/TextValue").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_165"], m_teamWinner.Value);
            }
        }

        // At most five rows. Rows past the list length, and rows for members with zero or negative
        // points, keep their previous text.
        int count = Mathf.Clamp(battleFieldMemberList.Count, 0, 5);

        for (int i = 0; i < count; i++)
        {
            if (battleFieldMemberList[i].Point <= 0)
                continue;

            m_textInfoList[i].transform.parent.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_106"], i + 1, battleFieldMemberList[i].Name);
            m_textInfoList[i].text = string.Format(Config.instance.Dic["A28_TXT_149"], battleFieldMemberList[i].Point);
        }

        m_textInfoList[5].transform.parent.Find("Text").GetComponent<Text>().text = string.Format(Config.instance.Dic["A28_TXT_150"]);
        // m_myData comes from this or an earlier update, so the player must have appeared in one.
        m_textInfoList[5].text = m_myData.Point.ToString();
    }

    public void DungeonExit()
    {
        if (m_bIsFinish == true)
            GuildBattleFieldExitEvent();
        else
            GuildBattleFieldAbandonEvent();
    }

}
