/*
 * Once per second, recomputes whether each of six flight missions held in Config.instance may be
 * entered, and shows a notice for at most one admitted mission. UpdateMission first clears every
 * mission's condition flags. Each later step then adds or removes one flag: main quest, open time
 * window, enter count, mount tier and, for the guild battlefield only, guild membership. The time
 * step also stores the current server time in _currentTime, which CalculateRemainSeconds and
 * NewTimeFromToday read. The notice appears only while the character is in Town or Region, and a
 * click forwards the shown mission type through OnClickNotice.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class FlightMissionControl : MonoBehaviour {

    public enum FlightMissionEnterableState
    {
        Enterable,
        Error,
        OutOfEnterTime,
        NotEnoughEnterCount,
        NotClearMainQuestYet,
        NotFlying
    }

    /// <summary>
    /// Kinds of notice the message can show; None hides it.
    /// </summary>
    public enum MissionNoticeType
    {
        None,
        AnkouTomb,
        BossAnnihilation,
        TradeShip,
        Arena,
        TeamBattleField,
        GuildBattleField
    }

    /// <summary>
    /// Must be assigned before OpenMissionPopup runs, which invokes it without a null check.
    /// </summary>
    public Action<MissionNoticeType> OnClickNotice;
    /// <summary>
    /// Raised at the end of each recompute, after the flags and the notice are updated; it may be
    /// left unassigned.
    /// </summary>
    public Action OnMissionUpdated;

    /// <summary>
    /// Server time captured by UpdateMissionTimeConditions. The schedule math reads only its time
    /// of day and its date.
    /// </summary>
    private DateTime _currentTime = default(DateTime);

    /// <summary>
    /// The type currently displayed, so a click opens the popup for the notice the player sees.
    /// </summary>
    private MissionNoticeType _missionNoticeType;
    private Transform _trnfMessage;
    private Text _messageText;

    /// <summary>
    /// Time.time at which the next recompute is due; starting at 0 makes the first FixedUpdate
    /// recompute at once.
    /// </summary>
    private float _lastCheckedTime;

    void Awake()
    {
        _trnfMessage = transform.Find("Message");
        _messageText = _trnfMessage.Find("Text").GetComponent<Text>();

        // Hidden until a mission is admitted.
        _trnfMessage.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // Throttles the work to about once per second. FixedUpdate runs many times a second, but
        // only a call at or past the due time recomputes, and it moves the due time 1 second
        // ahead.
        if (_lastCheckedTime <= Time.time)
        {
            UpdateMission();
            _lastCheckedTime = Time.time + 1f;
        }
    }

    public void OpenMissionPopup()
    {
        OnClickNotice(_missionNoticeType);
    }

    /// <summary>
    /// A mission passes when the character's mount tier id is at least the required one. For
    /// example, a requirement of 3 passes with tier 3 and fails with tier 2.
    /// </summary>
    private void UpdateMissionRequiredMountTier()
    {
        if (Config.instance.AnkouTomb.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId)
            Config.instance.AnkouTomb.AddConditionsOfAdmission(FlightMissionConditions.Tier);
        else
            Config.instance.AnkouTomb.RemoveConditionsOfAdmission(FlightMissionConditions.Tier);

        if (Config.instance.BossAnnihilation.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId)
            Config.instance.BossAnnihilation.AddConditionsOfAdmission(FlightMissionConditions.Tier);
        else
            Config.instance.BossAnnihilation.RemoveConditionsOfAdmission(FlightMissionConditions.Tier);

        if (Config.instance.TradeShip.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId)
            Config.instance.TradeShip.AddConditionsOfAdmission(FlightMissionConditions.Tier);
        else
            Config.instance.TradeShip.RemoveConditionsOfAdmission(FlightMissionConditions.Tier);

        if (Config.instance.Arena.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId)
            Config.instance.Arena.AddConditionsOfAdmission(FlightMissionConditions.Tier);
        else
            Config.instance.Arena.RemoveConditionsOfAdmission(FlightMissionConditions.Tier);

        if (Config.instance.TeamBattlefield.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId)
            Config.instance.TeamBattlefield.AddConditionsOfAdmission(FlightMissionConditions.Tier);
        else
            Config.instance.TeamBattlefield.RemoveConditionsOfAdmission(FlightMissionConditions.Tier);

        if (Config.instance.GuildBattlefield.RequiredMountTier <= Config.instance.SelectedPlayCharacter.MountTierId)
            Config.instance.GuildBattlefield.AddConditionsOfAdmission(FlightMissionConditions.Tier);
        else
            Config.instance.GuildBattlefield.RemoveConditionsOfAdmission(FlightMissionConditions.Tier);
    }

    private void UpdateMissionRequiredGuild()
    {
        // Only the guild battlefield needs a guild; any non-null Guild passes.
        if (Config.instance.SelectedPlayCharacter.Guild != null)
            Config.instance.GuildBattlefield.AddConditionsOfAdmission(FlightMissionConditions.Guild);
        else
            Config.instance.GuildBattlefield.RemoveConditionsOfAdmission(FlightMissionConditions.Guild);
    }

    private void UpdateMission()
    {
        // A VIP level of 0 leaves this null, which the enter-count step treats as no extra
        // entries.
        VIPLevel vipLevel = null;
        if (Config.instance.SelectedPlayCharacter.VIPLevel > 0)
            vipLevel = Config.instance.SelectedPlayCharacter.GetMyVIPLevel();

        // The reset must come first, because every later step only adds or removes single flags on
        // top of what is already set.
        ResetMissionEnterable();
        UpdateMissionQuestConditions();
        UpdateMissionTimeConditions();
        UpdateMissionEnterCountConditions(vipLevel);
        UpdateMissionRequiredMountTier();
        UpdateMissionRequiredGuild();

        // Without dungeon info, or outside Town and Region, the notice is hidden.
        if (Config.instance.SelectedPlayCharacter.InDungeonInfo != null)
        {
            if (Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Town 
                || Config.instance.SelectedPlayCharacter.InDungeonInfo.Location == PlayerLocation.Region)
            {
                // Priority order is team battlefield, guild battlefield, arena, boss annihilation,
                // tomb, trade ship. Only the first mission whose IsRealEnterAdmitted is true is
                // announced, together with its remaining time.
                if (Config.instance.TeamBattlefield.IsRealEnterAdmitted)
                    DisplayNoticeMessage(MissionNoticeType.TeamBattleField, Config.instance.TeamBattlefield.RemainingTimeToNext);
                else if (Config.instance.GuildBattlefield.IsRealEnterAdmitted)
                    DisplayNoticeMessage(MissionNoticeType.GuildBattleField, Config.instance.GuildBattlefield.RemainingTimeToNext);
                else if (Config.instance.Arena.IsRealEnterAdmitted)
                    DisplayNoticeMessage(MissionNoticeType.Arena, Config.instance.Arena.RemainingTimeToNext);
                else if (Config.instance.BossAnnihilation.IsRealEnterAdmitted)
                    DisplayNoticeMessage(MissionNoticeType.BossAnnihilation, Config.instance.BossAnnihilation.RemainingTimeToNext);
                else if (Config.instance.AnkouTomb.IsRealEnterAdmitted)
                    DisplayNoticeMessage(MissionNoticeType.AnkouTomb, Config.instance.AnkouTomb.RemainingTimeToNext);
                else if(Config.instance.TradeShip.IsRealEnterAdmitted)
                    DisplayNoticeMessage(MissionNoticeType.TradeShip, Config.instance.TradeShip.RemainingTimeToNext);
                else
                    DisplayNoticeMessage(MissionNoticeType.None);
            }
            else
            {
                DisplayNoticeMessage(MissionNoticeType.None);
            }
        }
        else
        {
            DisplayNoticeMessage(MissionNoticeType.None);
        }

        if (OnMissionUpdated != null)
            OnMissionUpdated();
    }

    /// <summary>
    /// Returns the seconds until the next relevant boundary and reports through isEnterable whether
    /// the current time falls inside an open window. Times are seconds since midnight. The list is
    /// scanned in its stored order and the first matching entry decides, so the result depends on
    /// entries being in ascending OpenTime.
    /// </summary>
    private int CalculateRemainSeconds(List<OpenSchedule> openScheduleList, int startDelaySeconds, out bool isEnterable)
    {
        // Seconds since midnight of server time, floored; 12:05:30 gives 43530.
        int currentSeconds = Mathf.FloorToInt((float)_currentTime.TimeOfDay.TotalSeconds);
        int remainingTime = 0;

        for (int i = 0; i < openScheduleList.Count; i++)
        {
            // Both bounds are strict. OpenTime 43200 with a delay of 600 admits 43201 through
            // 43798, and a current 43500 returns 43800 - 43500 = 300 as enterable. A current time
            // exactly equal to OpenTime matches neither branch and moves on to the next entry.
            if (currentSeconds > openScheduleList[i].OpenTime && currentSeconds < openScheduleList[i].OpenTime + startDelaySeconds - 1)
            {
                remainingTime = openScheduleList[i].OpenTime + startDelaySeconds - currentSeconds;
                isEnterable = true;
                return remainingTime;
            }
            else if (currentSeconds < openScheduleList[i].OpenTime)
            {
                remainingTime = openScheduleList[i].OpenTime - currentSeconds;
                isEnterable = false;
                return remainingTime;
            }
        }

        // Every window today is past, so the count runs to tomorrow's opening of the entry with
        // ScheduleId 1. Find yields null when no such entry exists, so one is required. An empty
        // list also ends up here.
        int firstOpenTimeSeconds = openScheduleList.Find(a => { return a.ScheduleId == 1; }).OpenTime;
        // Today's midnight plus that offset plus one day. At 23:00 with a first opening at 36000
        // seconds (10:00), the result is 11 hours, or 39600 seconds.
        DateTime nextOpenTime = NewTimeFromToday(0, 0, 0).AddSeconds(firstOpenTimeSeconds).AddDays(1);
        // The span is cast to float and floored to whole seconds.
        remainingTime = Mathf.FloorToInt((float)(nextOpenTime - _currentTime).TotalSeconds);
        isEnterable = false;
        return remainingTime;
    }

    /// <summary>
    /// Clears all flags so conditions from the previous second cannot carry over.
    /// </summary>
    private void ResetMissionEnterable()
    {
        Config.instance.AnkouTomb.SetConditionsOfAdmission(FlightMissionConditions.None);
        Config.instance.TradeShip.SetConditionsOfAdmission(FlightMissionConditions.None);
        Config.instance.BossAnnihilation.SetConditionsOfAdmission(FlightMissionConditions.None);
        Config.instance.Arena.SetConditionsOfAdmission(FlightMissionConditions.None);
        Config.instance.TeamBattlefield.SetConditionsOfAdmission(FlightMissionConditions.None);
        Config.instance.GuildBattlefield.SetConditionsOfAdmission(FlightMissionConditions.None);
    }

    private void UpdateMissionTimeConditions()
    {
        // Must be set before any CalculateRemainSeconds call below.
        _currentTime = Config.instance.GameConfig.GetCurrentServerTime();

        bool isContentAdmitted = false;

        Config.instance.AnkouTomb.SetRemainingTime(CalculateRemainSeconds(Config.instance.AnkouTomb.OpenScheduleList, Config.instance.AnkouTomb.StartDelayTime, out isContentAdmitted));
        if (isContentAdmitted)
            Config.instance.AnkouTomb.AddConditionsOfAdmission(FlightMissionConditions.Time);
        else
            Config.instance.AnkouTomb.RemoveConditionsOfAdmission(FlightMissionConditions.Time);

        isContentAdmitted = false;
        Config.instance.TradeShip.SetRemainingTime(CalculateRemainSeconds(Config.instance.TradeShip.OpenScheduleList, Config.instance.TradeShip.StartDelayTime, out isContentAdmitted));
        if (isContentAdmitted)
            Config.instance.TradeShip.AddConditionsOfAdmission(FlightMissionConditions.Time);
        else
            Config.instance.TradeShip.RemoveConditionsOfAdmission(FlightMissionConditions.Time);

        isContentAdmitted = false;
        // Boss annihilation stays admitted through its play time as well. The window is
        // StartDelayTime + LimitTime, so 300 + 900 gives 1200 seconds after each opening.
        Config.instance.BossAnnihilation.SetRemainingTime(CalculateRemainSeconds(Config.instance.BossAnnihilation.OpenScheduleList, Config.instance.BossAnnihilation.StartDelayTime + Config.instance.BossAnnihilation.LimitTime, out isContentAdmitted));
        if (isContentAdmitted)
            Config.instance.BossAnnihilation.AddConditionsOfAdmission(FlightMissionConditions.Time);
        else
            Config.instance.BossAnnihilation.RemoveConditionsOfAdmission(FlightMissionConditions.Time);

        isContentAdmitted = false;
        Config.instance.Arena.SetRemainingTime(CalculateRemainSeconds(Config.instance.Arena.OpenScheduleList, Config.instance.Arena.StartDelayTime, out isContentAdmitted));
        if (isContentAdmitted)
            Config.instance.Arena.AddConditionsOfAdmission(FlightMissionConditions.Time);
        else
            Config.instance.Arena.RemoveConditionsOfAdmission(FlightMissionConditions.Time);

        isContentAdmitted = false;
        Config.instance.TeamBattlefield.SetRemainingTime(CalculateRemainSeconds(Config.instance.TeamBattlefield.OpenScheduleList, Config.instance.TeamBattlefield.StartDelayTime, out isContentAdmitted));
        if (isContentAdmitted)
            Config.instance.TeamBattlefield.AddConditionsOfAdmission(FlightMissionConditions.Time);
        else
            Config.instance.TeamBattlefield.RemoveConditionsOfAdmission(FlightMissionConditions.Time);

        isContentAdmitted = false;
        Config.instance.GuildBattlefield.SetRemainingTime(CalculateRemainSeconds(Config.instance.GuildBattlefield.OpenScheduleList, Config.instance.GuildBattlefield.StartDelayTime, out isContentAdmitted));
        if (isContentAdmitted)
            Config.instance.GuildBattlefield.AddConditionsOfAdmission(FlightMissionConditions.Time);
        else
            Config.instance.GuildBattlefield.RemoveConditionsOfAdmission(FlightMissionConditions.Time);

        isContentAdmitted = false;
    }

    private void UpdateMissionQuestConditions()
    {
        // The character's main quest id must be strictly greater than the required id; an equal id
        // does not pass.
        if (Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.AnkouTomb.RequiredMainQuestId)
            Config.instance.AnkouTomb.AddConditionsOfAdmission(FlightMissionConditions.MainQuest);
        else
            Config.instance.AnkouTomb.RemoveConditionsOfAdmission(FlightMissionConditions.MainQuest);

        if (Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.TradeShip.RequiredMainQuestId)
            Config.instance.TradeShip.AddConditionsOfAdmission(FlightMissionConditions.MainQuest);
        else
            Config.instance.TradeShip.RemoveConditionsOfAdmission(FlightMissionConditions.MainQuest);

        if (Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.BossAnnihilation.RequiredMainQuestId)
            Config.instance.BossAnnihilation.AddConditionsOfAdmission(FlightMissionConditions.MainQuest);
        else
            Config.instance.BossAnnihilation.RemoveConditionsOfAdmission(FlightMissionConditions.MainQuest);

        if (Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.Arena.RequiredMainQuestId)
            Config.instance.Arena.AddConditionsOfAdmission(FlightMissionConditions.MainQuest);
        else
            Config.instance.Arena.RemoveConditionsOfAdmission(FlightMissionConditions.MainQuest);

        if (Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.TeamBattlefield.RequiredMainQuestId)
            Config.instance.TeamBattlefield.AddConditionsOfAdmission(FlightMissionConditions.MainQuest);
        else
            Config.instance.TeamBattlefield.RemoveConditionsOfAdmission(FlightMissionConditions.MainQuest);

        if (Config.instance.SelectedPlayCharacter.MainQuestId > Config.instance.GuildBattlefield.RequiredMainQuestId)
            Config.instance.GuildBattlefield.AddConditionsOfAdmission(FlightMissionConditions.MainQuest);
        else
            Config.instance.GuildBattlefield.RemoveConditionsOfAdmission(FlightMissionConditions.MainQuest);
    }

    private void UpdateMissionEnterCountConditions(VIPLevel vipLevel)
    {
        // Allowed entries are the base count plus the VIP bonus. With EnterCount 2, a bonus of 1
        // and PlayCount 2, the check 2 < 3 admits; PlayCount 3 does not.
        if (Config.instance.AnkouTomb.PlayCount < Config.instance.AnkouTomb.EnterCount + (vipLevel == null ? 0 : vipLevel.AdditionalTombEnterCount))
            Config.instance.AnkouTomb.AddConditionsOfAdmission(FlightMissionConditions.EnterCount);
        else
            Config.instance.AnkouTomb.RemoveConditionsOfAdmission(FlightMissionConditions.EnterCount);

        if (Config.instance.TradeShip.PlayCount < Config.instance.TradeShip.EnterCount + (vipLevel == null ? 0 : vipLevel.AdditionalTradeShipEnterCount))
            Config.instance.TradeShip.AddConditionsOfAdmission(FlightMissionConditions.EnterCount);
        else
            Config.instance.TradeShip.RemoveConditionsOfAdmission(FlightMissionConditions.EnterCount);

        // These four missions are not limited by enter count here, so the flag is set
        // unconditionally.
        Config.instance.BossAnnihilation.AddConditionsOfAdmission(FlightMissionConditions.EnterCount);
        Config.instance.Arena.AddConditionsOfAdmission(FlightMissionConditions.EnterCount);
        Config.instance.TeamBattlefield.AddConditionsOfAdmission(FlightMissionConditions.EnterCount);
        Config.instance.GuildBattlefield.AddConditionsOfAdmission(FlightMissionConditions.EnterCount);
    }

    /// <summary>
    /// remainSeconds defaults to 0 because the None case never shows a time.
    /// </summary>
    private void DisplayNoticeMessage(MissionNoticeType missionType, int remainSeconds = 0)
    {
        // Stored even for None, so OpenMissionPopup reports what is currently displayed.
        _missionNoticeType = missionType;

        if (missionType == MissionNoticeType.None)
        {
            _trnfMessage.gameObject.SetActive(false);
            return;
        }
        else
        {
            _trnfMessage.gameObject.SetActive(true);
        }

        string type = string.Empty;


        // Only the minutes and seconds components are shown; 125 seconds reads 02 and 05.
        TimeSpan ts = TimeSpan.FromSeconds(remainSeconds);

        // Maps each type to its localized mission name for the message format.
        switch (missionType)
        {
            case MissionNoticeType.AnkouTomb:
                type = Config.instance.Dic["A10_NAME_003"];
                break;

            case MissionNoticeType.BossAnnihilation:
                type = Config.instance.Dic["A10_NAME_004"];
                break;

            case MissionNoticeType.TradeShip:
                type = Config.instance.Dic["A10_NAME_002"];
                break;

            case MissionNoticeType.Arena:
                type = Config.instance.Dic["A10_NAME_005"];
                break;

            case MissionNoticeType.TeamBattleField:
                type = Config.instance.Dic["A10_NAME_016"];
                break;

            case MissionNoticeType.GuildBattleField:
                type = Config.instance.Dic["A10_NAME_018"];
                break;

            default:
                return;
        }

        _messageText.text = string.Format(Config.instance.Dic["A02_TXT_088"], type, ts.Minutes.ToString("00"), ts.Seconds.ToString("00"));
    }

    /// <summary>
    /// Builds a time on the same calendar date as _currentTime at the given clock time; with zeros
    /// it gives today's midnight.
    /// </summary>
    private DateTime NewTimeFromToday(int hour, int minute, int second)
    {
        return new DateTime(_currentTime.Year, _currentTime.Month, _currentTime.Day, hour, minute, second);
    }
}
