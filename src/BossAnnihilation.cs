/*
 * Holds one boss-annihilation flight mission's fixed settings and its changing state: open and
 * finished flags, a remaining-time value, play counts and a bit mask of admission conditions.
 * Callers set or combine condition flags through the Set, Add and Remove methods, and the two
 * admission properties read that mask to decide whether entry is allowed. The difficulty, reward
 * and schedule lists start empty and can only be filled through the list instances this object
 * exposes.
 */
using System.Collections.Generic;

public class BossAnnihilation : IFlightMission
{
    public BossAnnihilation(int nRequiredMainQuestId, string sSceneName, int nStartDelayTime, int nLimitTime, int nRewardDuration, int nMaxMemberCount, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, float fSpawnXPosition, float fSpawnYPosition, float fSpawnZPosition, float fSpawnRadius, int nBossTargetingInterval, int nLocationId, int nTeleportConsumeFp, int nMaxPlayCount, int nRequiredMountTier)
    {
        RequiredMainQuestId = nRequiredMainQuestId;
        SceneName = sSceneName;
        StartDelayTime = nStartDelayTime;
        LimitTime = nLimitTime;
        RewardDuration = nRewardDuration;
        MaxMemberCount = nMaxMemberCount;

        StartXPosition = fStartXPosition;
        StartYPosition = fStartYPosition;
        StartZPosition = fStartZPosition;
        StartRadius = fStartRadius;

        SpawnXPosition = fSpawnXPosition;
        SpawnYPosition = fSpawnYPosition;
        SpawnZPosition = fSpawnZPosition;
        SpawnRadius = fSpawnRadius;

        BossTargetingInterval = nBossTargetingInterval;

        MaxPlayCount = nMaxPlayCount;

        // The list properties have private setters, so these instances are the only ones callers
        // ever see; entries are added to them, and the lists themselves are never replaced.
        BossAnnihilationDifficultyList = new List<BossAnnihilationDifficulty>();
        BossAnnihilationAvailableRewardList = new List<BossAnnihilationAvailableReward>();

        // A new mission starts closed and unfinished, and ConditionsOfAdmission is left at its
        // default of no flags, so neither admission property is true yet.
        isOpened = false;
        isFinished = false;

        LocationId = nLocationId;
        TeleportConsumeFp = nTeleportConsumeFp;
        RequiredMountTier = nRequiredMountTier;

        OpenScheduleList = new List<OpenSchedule>();
    }

    /// <summary>
    /// True when both the Time and MainQuest bits are set, whatever the other bits hold; for
    /// example a mask of Time|MainQuest gives true here.
    /// </summary>
    public bool IsEnterAdmitted { get { return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0 && (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0; } }

    /// <summary>
    /// Stricter check that also needs the EnterCount and Tier bits and an unfinished mission, so
    /// Time|MainQuest alone gives false here until both other bits are added.
    /// </summary>
    public bool IsRealEnterAdmitted { get { return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0 && (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0 && (ConditionsOfAdmission & FlightMissionConditions.EnterCount) != 0 && (ConditionsOfAdmission & FlightMissionConditions.Tier) != 0 && !isFinished; } }

    public int RequiredMainQuestId { get; private set; }

    public string SceneName { get; private set; }

    public int StartDelayTime { get; private set; }

    public int LimitTime { get; private set; }

    public int RewardDuration { get; private set; }

    public int MaxMemberCount { get; private set; }

    public float StartXPosition { get; private set; }

    public float StartYPosition { get; private set; }

    public float StartZPosition { get; private set; }

    public float StartRadius { get; private set; }

    public float SpawnXPosition { get; private set; }

    public float SpawnYPosition { get; private set; }

    public float SpawnZPosition { get; private set; }

    public float SpawnRadius { get; private set; }

    public int BossTargetingInterval { get; private set; }

    public int MaxPlayCount { get; private set; }

    public int PlayCount { get; set; }

    public int PlayCountOfLastDate { get; set; }

    public bool isFinished { get; private set; }

    public bool isOpened { get; private set; }

    public int LocationId { get; private set; }

    public int TeleportConsumeFp { get; private set; }

    public int RequiredMountTier { get; private set; }

    public List<BossAnnihilationDifficulty> BossAnnihilationDifficultyList { get; private set; }

    public List<BossAnnihilationAvailableReward> BossAnnihilationAvailableRewardList { get; private set; }

    public List<OpenSchedule> OpenScheduleList { get; private set; }

    public int RemainingTimeToNext { get; private set; }

    public FlightMissionConditions ConditionsOfAdmission { get; private set; }

    public void SetFinished(bool _isFinished)
    {
        isFinished = _isFinished;
    }

    public void SetOpened(bool _isOpened)
    {
        isOpened = _isOpened;
    }

    /// <summary>
    /// Replaces the whole mask and drops any flags not in the argument, while
    /// AddConditionsOfAdmission keeps the existing ones.
    /// </summary>
    public void SetConditionsOfAdmission(FlightMissionConditions conditions)
    {
        ConditionsOfAdmission = conditions;
    }

    public void AddConditionsOfAdmission(FlightMissionConditions conditions)
    {
        ConditionsOfAdmission |= conditions;
    }

    /// <summary>
    /// Clears only the given bits and leaves the rest, and also resets the finished flag, so a
    /// finished mission becomes unfinished after any removal, even one that removes no bits.
    /// </summary>
    public void RemoveConditionsOfAdmission(FlightMissionConditions conditions)
    {
        ConditionsOfAdmission &= ~conditions;
        isFinished = false;
    }

    public void SetRemainingTime(int time)
    {
        RemainingTimeToNext = time;
    }
}
