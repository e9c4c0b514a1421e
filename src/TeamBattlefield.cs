/// <summary>
/// Holds a team battlefield's fixed settings and the admission state used to decide entry. The
/// constructor copies every argument and seeds the open schedule with one item built from OpenTime.
/// Callers keep ConditionsOfAdmission up to date through the Set, Add and Remove methods, and the
/// two admission properties read it: one needs the Time and MainQuest bits, and the other also
/// needs the EnterCount and Tier bits. PlayCount, PlayCountOfLastDate and RemainingTimeToNext stay
/// 0 until they are set.
/// </summary>
public class TeamBattlefield : IFlightMission
{
    public TeamBattlefield(int nRequiredMainQuestId, int nRequiredMountTier, int nRecommendPower, string sSceneName, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, int nStartDelayTime, int nLimitTime, int nOpenTime, int nMaxMemberCount, int nMaxMemberCountPerTeam, int nPointPerKill, int nRewardDuration, int nMaxPlayCount, int nLocationId, int nBattleDelayTime, int nResurrectionInvincibleTime, int nWinPoint)
    {
        RequiredMainQuestId = nRequiredMainQuestId;
        RequiredMountTier = nRequiredMountTier;
        RecommendPower = nRecommendPower;
        SceneName = sSceneName;
        StartXPosition = fStartXPosition;
        StartYPosition = fStartYPosition;
        StartZPosition = fStartZPosition;
        StartRadius = fStartRadius;
        StartDelayTime = nStartDelayTime;
        LimitTime = nLimitTime;
        OpenTime = nOpenTime;
        MaxMemberCount = nMaxMemberCount;
        MaxMemberCountPerTeam = nMaxMemberCountPerTeam;
        PointPerKill = nPointPerKill;
        RewardDuration = nRewardDuration;
        MaxPlayCount = nMaxPlayCount;
        LocationId = nLocationId;
        BattleDelayTime = nBattleDelayTime;
        ResurrectionInvincibleTime = nResurrectionInvincibleTime;
        WinPoint = nWinPoint;
        TeamBattlefieldAvailableRewardList = new System.Collections.Generic.List<TeamBattlefieldAvailableReward>();
        OpenScheduleList = new System.Collections.Generic.List<OpenSchedule>();
        // Unlike TradeShip's list, this schedule is never empty: an OpenSchedule built from 1 and
        // OpenTime becomes its first item, so OpenScheduleList[0] exists right after construction.
        OpenScheduleList.Add(new OpenSchedule(1, OpenTime));
    }

    public int RequiredMainQuestId { get; private set; }
    public int RequiredMountTier { get; private set; }
    public int RecommendPower { get; private set; }
    public string SceneName { get; private set; }
    public float StartXPosition { get; private set; }
    public float StartYPosition { get; private set; }
    public float StartZPosition { get; private set; }
    public float StartRadius { get; private set; }
    public int StartDelayTime { get; private set; }
    public int LimitTime { get; private set; }
    public int OpenTime { get; private set; }
    public int MaxMemberCount { get; private set; }
    public int MaxMemberCountPerTeam { get; private set; }
    public int PointPerKill { get; private set; }
    public int RewardDuration { get; private set; }
    public int MaxPlayCount { get; private set; }
    public int LocationId { get; private set; }
    public int BattleDelayTime { get; private set; }
    public int ResurrectionInvincibleTime { get; private set; }
    public int WinPoint { get; private set; }
    public int PlayCount { get; set; }
    public int PlayCountOfLastDate { get; set; }

    /// <summary>
    /// True when both the Time and MainQuest bits are set, whatever the other bits are; for
    /// example, Time|MainQuest gives true and Time alone gives false.
    /// </summary>
    public bool IsEnterAdmitted
    {
        get
        {
            return
                (this.ConditionsOfAdmission & FlightMissionConditions.Time) != 0 &&
                (this.ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0;
        }
    }

    /// <summary>
    /// Adds EnterCount and Tier to the IsEnterAdmitted check, so Time|MainQuest|Tier is still false
    /// until EnterCount is also set.
    /// </summary>
    public bool IsRealEnterAdmitted
    {
        get
        {
            if ((this.ConditionsOfAdmission & FlightMissionConditions.Time) != 0 &&
                (this.ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0 &&
                (this.ConditionsOfAdmission & FlightMissionConditions.EnterCount) != 0 &&
                (this.ConditionsOfAdmission & FlightMissionConditions.Tier) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public int RemainingTimeToNext { get; private set; }
    /// <summary>
    /// Starts at the enum's zero value, so both admission properties are false until bits are
    /// added.
    /// </summary>
    public FlightMissionConditions ConditionsOfAdmission { get; private set; }
    public System.Collections.Generic.List<TeamBattlefieldAvailableReward> TeamBattlefieldAvailableRewardList { get; private set; }
    public System.Collections.Generic.List<OpenSchedule> OpenScheduleList { get; private set; }

    /// <summary>
    /// Replaces all bits at once and discards any that were set earlier.
    /// </summary>
    public void SetConditionsOfAdmission(FlightMissionConditions conditions)
    {
        this.ConditionsOfAdmission = conditions;
    }

    /// <summary>
    /// ORs the bits in; adding a bit that is already set changes nothing.
    /// </summary>
    public void AddConditionsOfAdmission(FlightMissionConditions conditions)
    {
        this.ConditionsOfAdmission |= conditions;
    }

    /// <summary>
    /// Clears only the given bits by ANDing with their complement; for example, removing Tier from
    /// Time|Tier leaves Time, and removing an unset bit does nothing.
    /// </summary>
    public void RemoveConditionsOfAdmission(FlightMissionConditions conditions)
    {
        this.ConditionsOfAdmission &= ~conditions;
    }

    /// <summary>
    /// Stores the value as given; nothing in this class counts it down.
    /// </summary>
    public void SetRemainingTime(int time)
    {
        this.RemainingTimeToNext = time;
    }
}
