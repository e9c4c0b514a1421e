/*
 * Configuration and live state for the AnkouTomb mission. Fixed values such as scene, start and
 * spawn areas, limits and points are set once by the constructor, while play counts, remaining
 * time and admission flags change through setter methods. The difficulty, reward and open-schedule
 * lists start empty. Admission is tracked as a bit set in ConditionsOfAdmission, which callers
 * build up with SetConditionsOfAdmission, AddConditionsOfAdmission and RemoveConditionsOfAdmission
 * and then read through IsEnterAdmitted and IsRealEnterAdmitted.
 */
using System.Collections.Generic;
using ClientCommon.PacketData;

public class AnkouTomb : IFlightMission {
    public AnkouTomb(
        int nRequiredMainQuestId,
        int nEnterCount,
        int nWaveCount,
        string sSceneName,
        int nStartDelayTime,
        int nLimitTime,
        int nRewardDuration,
        int nMaxMemberCount,
        float fStartXPosition,
        float fStartYPosition,
        float fStartZPosition,
        float fStartRadius,
        float fSpawnXPosition,
        float fSpawnYPosition,
        float fSpawnZPosition,
        float fSpawnRadius,
        int nBossTargetingInterval,
        int nMonsterPoint,
        int nBossPoint,
        int nExp2xUnOwnDia,
        int nExp3xUnOwnDia,
        int nLocationId,
        int nTeleportConsumeFp,
        int nRequiredMountTier) 
    {
        this.RequiredMainQuestId = nRequiredMainQuestId;
        this.EnterCount = nEnterCount;
        this.WaveCount = nWaveCount;
        this.SceneName = sSceneName;
        this.StartDelayTime = nStartDelayTime;
        this.LimitTime = nLimitTime;
        this.RewardDuration = nRewardDuration;
        this.MaxMemberCount = nMaxMemberCount;
        this.StartXPosition = fStartXPosition;
        this.StartYPosition = fStartYPosition;
        this.StartZPosition = fStartZPosition;
        this.StartRadius = fStartRadius;
        this.SpawnXPosition = fSpawnXPosition;
        this.SpawnYPosition = fSpawnYPosition;
        this.SpawnZPosition = fSpawnZPosition;
        this.SpawnRadius = fSpawnRadius;
        this.BossTargetingInterval = nBossTargetingInterval;
        this.MonsterPoint = nMonsterPoint;
        this.BossPoint = nBossPoint;
        this.Exp2xUnOwnDia = nExp2xUnOwnDia;
        this.Exp3xUnOwnDia = nExp3xUnOwnDia;
        this.RequiredMountTier = nRequiredMountTier;
        this.AnkouTombDifficultyList = new List<AnkouTombDifficulty>();
        this.AnkouTombAvailableRewardList = new List<AnkouTombAvailableReward>();
        this.LocationId = nLocationId;
        this.TeleportConsumeFp = nTeleportConsumeFp;
        this.OpenScheduleList = new List<OpenSchedule>();
    }

    /// <summary>
    /// This class never compares RequiredMainQuestId or RequiredMountTier itself; admission reads
    /// only the flags in ConditionsOfAdmission.
    /// </summary>
    public int RequiredMainQuestId { get; private set; }

    public int EnterCount { get; private set; }

    public int WaveCount { get; private set; }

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

    public int MonsterPoint { get; private set; }

    public int BossPoint { get; private set; }

    public int Exp2xUnOwnDia { get; private set; }

    public int Exp3xUnOwnDia { get; private set; }

    /// <summary>
    /// PlayCount has a private setter and changes only through SetAnkouTombPlayCount and
    /// AddAnkouTombPlayCount, while PlayCountOfLastDate below can be set freely.
    /// </summary>
    public int PlayCount { get; private set; }

    public int LocationId { get; private set; }

    public int TeleportConsumeFp { get; private set; }

    public int RequiredMountTier { get; private set; }

    public int PlayCountOfLastDate { get; set; }

    /// <summary>
    /// True when both the Time and MainQuest flags are present, ignoring EnterCount and Tier; at
    /// the default zero value no flag is present, so this is false until conditions are set.
    /// </summary>
    public bool IsEnterAdmitted {
        get {
            return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0 && (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0;
        }
    }

    /// <summary>
    /// Stricter check that also needs the EnterCount and Tier flags, e.g. Time|MainQuest makes
    /// IsEnterAdmitted true but this false until EnterCount and Tier are added.
    /// </summary>
    public bool IsRealEnterAdmitted {
        get {
            return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0 &&
                    (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0 &&
                     (ConditionsOfAdmission & FlightMissionConditions.EnterCount) != 0 &&
                      (ConditionsOfAdmission & FlightMissionConditions.Tier) != 0;
        }
    }

    /// <summary>
    /// Set only by SetRemainingTime; it stays 0 until then.
    /// </summary>
    public int RemainingTimeToNext { get; private set; }

    public FlightMissionConditions ConditionsOfAdmission { get; private set; }

    public List<AnkouTombDifficulty> AnkouTombDifficultyList { get; private set; }

    public List<AnkouTombAvailableReward> AnkouTombAvailableRewardList { get; private set; }
    public List<OpenSchedule> OpenScheduleList { get; private set; }

    /// <summary>
    /// Overwrites PlayCount outright, unlike AddAnkouTombPlayCount, which increments it.
    /// </summary>
    public void SetAnkouTombPlayCount(int value) {
        PlayCount = value;
    }

    public void AddAnkouTombPlayCount() {
        PlayCount++;
    }

    
    /// <summary>
    /// Replaces the whole flag set, clearing any flag not in conditions.
    /// </summary>
    public void SetConditionsOfAdmission(FlightMissionConditions conditions) {
        ConditionsOfAdmission = conditions;
    }

    
    /// <summary>
    /// Bitwise OR keeps the existing flags, so adding one that is already set changes nothing.
    /// </summary>
    public void AddConditionsOfAdmission(FlightMissionConditions conditions) {
        this.ConditionsOfAdmission |= conditions;
    }

    
    /// <summary>
    /// Clears only the given flags via AND with the complement; removing a flag that is absent has
    /// no effect.
    /// </summary>
    public void RemoveConditionsOfAdmission(FlightMissionConditions conditions) {
        ConditionsOfAdmission &= ~conditions;
    }

    
    public void SetRemainingTime(int time) {
        RemainingTimeToNext = time;
    }
}

/// <summary>
/// Links an item id to a Tradition and RewardNo; the values are fixed after construction.
/// </summary>
public class AnkouTombAvailableReward {
    public AnkouTombAvailableReward(int nTradition, int nRewardNo, int nItemId) {
        this.Tradition = nTradition;
        this.RewardNo = nRewardNo;
        this.ItemId = nItemId;
    }

    public int Tradition { get; private set; }

    public int RewardNo { get; private set; }

    public int ItemId { get; private set; }
}

/// <summary>
/// Per-Tradition RecommendPower, Exp and OwnGold; only BestPoint changes later, through
/// SetBestPoint, and it is 0 until then.
/// </summary>
public class AnkouTombDifficulty {
    public AnkouTombDifficulty(int nTradition, int nRecommendPower, int nExp, int nOwnGold) {
        this.Tradition = nTradition;
        this.RecommendPower = nRecommendPower;
        this.Exp = nExp;
        this.OwnGold = nOwnGold;
    }

    public int Tradition { get; private set; }

    public int RecommendPower { get; private set; }

    public int Exp { get; private set; }

    public int OwnGold { get; private set; }

    public int BestPoint { get; private set; }

    public void SetBestPoint(int nBestPoint) {
        this.BestPoint = nBestPoint;
    }
}
