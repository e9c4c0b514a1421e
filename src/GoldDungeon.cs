/*
 * Holds a gold dungeon's fixed setup (entry requirement, wave count and timings, and start, spawn
 * and target areas each given as a centre point and radius) together with mutable play counters.
 * The setup values are set once in the constructor. The difficulty list starts empty and is filled
 * by callers through its getter, since only the list reference is read-only. PlayCount is not a
 * constructor argument and starts at zero; it changes only through UpdateGoldDungeonCount, which
 * adds one, or through SetGoldDungeonPlayCount, which overwrites it.
 */
using System.Collections.Generic;

public class GoldDungeon
{
    public int GoldDungeonId { get; private set; }
    public int RequiredMainQuestId { get; private set; }
    public int EnterCount { get; private set; }
    public int WaveCount { get; private set; }
    public int LimitTime { get; private set; }
    public int SpawnInterval { get; private set; }
    public float StartXPosition { get; private set; }
    public float StartYPosition { get; private set; }
    public float StartZPosition { get; private set; }
    public int PlayCount { get; private set; }
    public int RewardDuration { get; private set; }
    public int StartDelayTime { get; private set; }
    public int LocationId { get; private set; }
    public int WaveInterval { get; private set; }
    public float StartRadius { get; private set; }
    public float SpawnXPosition { get; private set; }
    public float SpawnYPosition { get; private set; }
    public float SpawnZPosition { get; private set; }
    public float SpawnRadius { get; private set; }
    public float TargetXPosition { get; private set; }         
    public float TargetYPosition { get; private set; }
    public float TargetZPosition { get; private set; }
    public float TargetRadius { get; private set; }

    /// <summary>
    /// Publicly settable, and no code in this class ties it to PlayCount.
    /// </summary>
    public int PlayCountOfLastDate { get; set; }
    public List<GoldDungeonDifficulty> GoldDungeonDifficultyList { get; private set; }

    public GoldDungeon(int nGoldDungeonId, int nRequiredMainQuestId, int nEnterCount, int nWaveCount, int nLimitTime, int nSpawnInterval, float fStartXPosition, float fStartYPosition, float fStartZPosition, int nRwardDuration, int nStartDelayTime, int nLocationId, int nWaveInterval, float fStartRadius, float fSpawnXPosition, float fSpawnYPosition, float fSpawnZPosition, float fSpawnRadius, float fTargetXPosition, float fTargetYPosition, float fTargetZPosition, float fTargetRadius)
    {
        GoldDungeonId = nGoldDungeonId;
        RequiredMainQuestId = nRequiredMainQuestId;
        EnterCount = nEnterCount;
        WaveCount = nWaveCount;
        LimitTime = nLimitTime;
        SpawnInterval = nSpawnInterval;
        StartXPosition = fStartXPosition;
        StartYPosition = fStartYPosition;
        StartZPosition = fStartZPosition;
        RewardDuration = nRwardDuration;
        // Created here, among the scalar assignments, so the list is never null after
        // construction; it starts empty.
        GoldDungeonDifficultyList = new List<GoldDungeonDifficulty>();
        StartDelayTime = nStartDelayTime;
        LocationId = nLocationId;
        WaveInterval = nWaveInterval;
        StartRadius = fStartRadius;
        SpawnXPosition = fSpawnXPosition;
        SpawnYPosition = fSpawnYPosition;
        SpawnZPosition = fSpawnZPosition;
        SpawnRadius = fSpawnRadius;
        TargetXPosition = fTargetXPosition;
        TargetYPosition = fTargetYPosition;
        TargetZPosition = fTargetZPosition;
        TargetRadius = fTargetRadius;
    }

    /// <summary>
    /// Adds one per call, so a count of 2 becomes 3.
    /// </summary>
    public void UpdateGoldDungeonCount()
    {
        PlayCount++;
    }

    /// <summary>
    /// Replaces PlayCount outright, and any value, negatives included, is stored as given.
    /// </summary>
    public void SetGoldDungeonPlayCount(int nCount)
    {
        PlayCount = nCount;
    }
}
