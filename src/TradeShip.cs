/// <summary>
/// Holds a trade-ship mission's fixed settings, its child lists and the state used to admit and
/// count plays. The constructor copies the arguments and creates five empty lists for difficulties,
/// rewards, obstacles, steps and objects, plus an empty open schedule that callers fill. Entry is
/// decided from the ConditionsOfAdmission flags, which callers change through Set, Add and Remove.
/// PlayCount changes only through SetTradeShipPlayCount and AddTradeShipPlayCount.
/// </summary>
public class TradeShip : IFlightMission
{
    public TradeShip(int nRequiredMainQuestId, int nEnterCount, string sSceneName, int nStartDelayTime, int nLimitTime, int nRewardDuration, int nMaxMemberCount, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, int nObjectPoint, int nExp2xUnOwnDia, int nExp3xUnOwnDia, int nLocationId, int nTeleportConsumeFp, int nRequiredMountTier, bool bPkEnabled)
    {
        RequiredMainQuestId = nRequiredMainQuestId;
        EnterCount = nEnterCount;
        SceneName = sSceneName;
        StartDelayTime = nStartDelayTime;
        LimitTime = nLimitTime;
        RewardDuration = nRewardDuration;
        MaxMemberCount = nMaxMemberCount;
        StartXPosition = fStartXPosition;
        StartYPosition = fStartYPosition;
        StartZPosition = fStartZPosition;
        StartRadius = fStartRadius;
        ObjectPoint = nObjectPoint;
        Exp2xUnOwnDia = nExp2xUnOwnDia;
        Exp3xUnOwnDia = nExp3xUnOwnDia;
        TradeShipDifficultyList = new System.Collections.Generic.List<TradeShipDifficulty>();
        TradeShipAvailableRewardList = new System.Collections.Generic.List<TradeShipAvailableReward>();
        TradeShipObstacleList = new System.Collections.Generic.List<TradeShipObstacle>();
        TradeShipStepList = new System.Collections.Generic.List<TradeShipStep>();
        TradeShipObjectList = new System.Collections.Generic.List<TradeShipObject>();
        LocationId = nLocationId;
        TeleportConsumeFp = nTeleportConsumeFp;
        RequiredMountTier = nRequiredMountTier;
        PkEnabled = bPkEnabled;
        // Unlike TeamBattlefield's schedule, this one starts empty, so code that reads a first
        // item must check Count before indexing.
        OpenScheduleList = new System.Collections.Generic.List<OpenSchedule>();
    }

    public int RequiredMainQuestId { get; private set; }
    public int EnterCount { get; private set; }
    public string SceneName { get; private set; }
    public int StartDelayTime { get; private set; }
    public int LimitTime { get; private set; }
    public int RewardDuration { get; private set; }
    public int MaxMemberCount { get; private set; }
    public float StartXPosition { get; private set; }
    public float StartYPosition { get; private set; }
    public float StartZPosition { get; private set; }
    public float StartRadius { get; private set; }
    public int ObjectPoint { get; private set; }
    public int Exp2xUnOwnDia { get; private set; }
    public int Exp3xUnOwnDia { get; private set; }
    /// <summary>
    /// Starts at 0 and has a private setter, unlike PlayCountOfLastDate, which any caller may
    /// assign.
    /// </summary>
    public int PlayCount { get; private set; }
    public int LocationId { get; private set; }
    public int TeleportConsumeFp { get; private set; }
    public int RequiredMountTier { get; private set; }
    public bool PkEnabled { get; private set; }
    public int PlayCountOfLastDate { get; set; }
    public System.Collections.Generic.List<TradeShipDifficulty> TradeShipDifficultyList { get; private set; }
    public System.Collections.Generic.List<TradeShipAvailableReward> TradeShipAvailableRewardList { get; private set; }
    public System.Collections.Generic.List<TradeShipObstacle> TradeShipObstacleList { get; private set; }
    public System.Collections.Generic.List<TradeShipStep> TradeShipStepList { get; private set; }
    public System.Collections.Generic.List<OpenSchedule> OpenScheduleList { get; private set; }
    public System.Collections.Generic.List<TradeShipObject> TradeShipObjectList { get; private set; }

    /// <summary>
    /// Needs only the Time and MainQuest bits: Time|MainQuest|Tier gives true, while MainQuest|Tier
    /// gives false.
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
    /// Needs all four of Time, MainQuest, EnterCount and Tier; if any one is missing it returns
    /// false.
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
    /// Stays zero until a Set or Add call, so a newly built ship passes neither admission check.
    /// </summary>
    public FlightMissionConditions ConditionsOfAdmission { get; private set; }

    /// <summary>
    /// Overwrites the count with no range check, and the value is not compared with EnterCount
    /// here.
    /// </summary>
    public void SetTradeShipPlayCount(int value)
    {
        this.PlayCount = value;
    }

    /// <summary>
    /// Adds one play, so 0 becomes 1, without checking EnterCount.
    /// </summary>
    public void AddTradeShipPlayCount()
    {
        this.PlayCount++;
    }

    /// <summary>
    /// Replaces every flag at once.
    /// </summary>
    public void SetConditionsOfAdmission(FlightMissionConditions conditions)
    {
        this.ConditionsOfAdmission = conditions;
    }

    /// <summary>
    /// Sets the given bits and keeps those already on.
    /// </summary>
    public void AddConditionsOfAdmission(FlightMissionConditions conditions)
    {
        this.ConditionsOfAdmission |= conditions;
    }

    /// <summary>
    /// Clears the given bits and keeps the rest: removing Time from Time|MainQuest leaves
    /// MainQuest, and both admission checks then fail.
    /// </summary>
    public void RemoveConditionsOfAdmission(FlightMissionConditions conditions)
    {
        this.ConditionsOfAdmission &= ~conditions;
    }

    /// <summary>
    /// Keeps the value as passed; no timer runs in this class.
    /// </summary>
    public void SetRemainingTime(int time)
    {
        this.RemainingTimeToNext = time;
    }
}
