/*
 * Holds one experience dungeon's fixed settings together with the hero's play count for the day.
 * The constructor fills the settings and an empty difficulty list for callers to fill afterwards.
 * The play count is then set wholesale by SetExpDungeonCount or raised by one per play through
 * UpdateExpDungeonCount.
 */
using System.Collections.Generic;

/// <summary>
/// The experience dungeon: entry limits, waves, timing, start point and reward picks.
/// </summary>
public class ExpDungeon
{
	public ExpDungeon(int nExpDungeonId, int nRequiredMainQuestId, int nEnterCount, int nWaveCount, int nLimitTime, float fStartXPosition, float fStartYPosition, float fStartZPosition, int nRewardDuration, int nStartDelayTime, int nLocationId, int nRewardPick2UnOwnDia, int nRewardPick3UnOwnDia, int nRewardPick4UnOwnDia, int nRewardPickAllUnOwnDia)
	{
		ExpDungeonId = nExpDungeonId;
		RequiredMainQuestId = nRequiredMainQuestId;
		EnterCount = nEnterCount;
		WaveCount = nWaveCount;
		LimitTime = nLimitTime;
		RewardDuration = nRewardDuration;
		StartDelayTime = nStartDelayTime;
		RewardPick2UnOwnDia = nRewardPick2UnOwnDia;
		RewardPick3UnOwnDia = nRewardPick3UnOwnDia;
		RewardPick4UnOwnDia = nRewardPick4UnOwnDia;
		RewardPickAllUnOwnDia = nRewardPickAllUnOwnDia;
		// Starts empty, never null, so difficulties can be added without a null check.
		ExpDungeonDifficultyList = new List<ExpDungeonDifficulty>();
	}

	public int ExpDungeonId { get; private set; }
	public int RequiredMainQuestId { get; private set; }
	public int EnterCount { get; private set; }
	public int WaveCount { get; private set; }
	public int LimitTime { get; private set; }
	public int RewardDuration { get; private set; }
	public int StartDelayTime { get; private set; }
	public int RewardPick2UnOwnDia { get; private set; }
	public int RewardPick3UnOwnDia { get; private set; }
	public int RewardPick4UnOwnDia { get; private set; }
	public int RewardPickAllUnOwnDia { get; private set; }
	public List<ExpDungeonDifficulty> ExpDungeonDifficultyList { get; private set; }
	/// <summary>
	/// Only the two methods below change it, while PlayCountOfLastDate has a public setter and is
	/// set from outside.
	/// </summary>
	public int PlayCount { get; private set; }
	public int PlayCountOfLastDate { get; set; }

	/// <summary>
	/// Replaces the day's play count, e.g. with the server's.
	/// </summary>
	public void SetExpDungeonCount(int nCount)
	{
		PlayCount = nCount;
	}

	public void UpdateExpDungeonCount()
	{
		// Raises the count by one on each call and does not compare it with EnterCount; e.g. three
		// calls from 0 give 3, whatever EnterCount is.
		PlayCount++;
	}
}
