/*
 * Holds the fallen city's fixed settings together with its live lists and the day's play count.
 * The constructor fills the settings and creates four empty lists: rewards, hidden boss monsters,
 * dungeon parties and monsters. Callers fill and clear these lists afterwards. PlayCount is
 * replaced by SetPlayCount or raised by one through AddPlayCount.
 */
using System.Collections.Generic;
using ClientCommon.PacketData;

/// <summary>
/// The fallen city: entry limits, timing, rewards, start point, its parties and its monsters.
/// </summary>
public class FallenCity
{
	public FallenCity(int nRequiredMainQuestId, int nEnterCount, int nMaxMemberCount, int nStartDelayTime, int nLimitTime, int nRewardDuration, int nExp, int nOwnGold, float fFailRewardFactor, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, string sSceneName, int nLocationId, int nBossMonsterId, int nRequiredMountTier, int nRewardPick2UnOwnDia, int nRewardPick3UnOwnDia, int nRewardPick4UnOwnDia, int nRewardPickAllUnOwnDia)
	{
		RequiredMainQuestId = nRequiredMainQuestId;
		EnterCount = nEnterCount;
		StartDelayTime = nStartDelayTime;
		LimitTime = nLimitTime;
		RewardDuration = nRewardDuration;
		Exp = nExp;
		SceneName = sSceneName;
		BossMonsterId = nBossMonsterId;
		RequiredMountTier = nRequiredMountTier;
		RewardPick2UnOwnDia = nRewardPick2UnOwnDia;
		RewardPick3UnOwnDia = nRewardPick3UnOwnDia;
		RewardPick4UnOwnDia = nRewardPick4UnOwnDia;
		RewardPickAllUnOwnDia = nRewardPickAllUnOwnDia;
		FallenCityAvailableRewardList = new List<FallenCityAvailableReward>();
		FallenCityHiddenBossMonsterList = new List<FallenCityHiddenBossMonster>();
		// All four lists start empty, never null, so callers can add to them without a null check.
		DungeonPartyList = new List<DungeonParty>();
		MonsterList = new List<PDMonsterInstance>();
	}

	public int RequiredMainQuestId { get; private set; }
	public int EnterCount { get; private set; }
	public int StartDelayTime { get; private set; }
	public int LimitTime { get; private set; }
	public int RewardDuration { get; private set; }
	public int Exp { get; private set; }
	public string SceneName { get; private set; }
	public int BossMonsterId { get; private set; }
	public int RequiredMountTier { get; private set; }
	public int RewardPick2UnOwnDia { get; private set; }
	public int RewardPick3UnOwnDia { get; private set; }
	public int RewardPick4UnOwnDia { get; private set; }
	public int RewardPickAllUnOwnDia { get; private set; }
	public List<FallenCityAvailableReward> FallenCityAvailableRewardList { get; private set; }
	public List<FallenCityHiddenBossMonster> FallenCityHiddenBossMonsterList { get; private set; }
	public List<DungeonParty> DungeonPartyList { get; private set; }
	/// <summary>
	/// Holds PDMonsterInstance packet objects as received, not converted to another type.
	/// </summary>
	public List<PDMonsterInstance> MonsterList { get; private set; }
	public int PlayCount { get; private set; }
	/// <summary>
	/// Has a public setter, unlike PlayCount, so outside code writes it directly.
	/// </summary>
	public int PlayCountOfLastDate { get; set; }

	public void SetPlayCount(int nCount)
	{
		PlayCount = nCount;
	}

	public void AddPlayCount()
	{
		// Adds one per call and does not compare the count with EnterCount; e.g. from 0, two calls
		// give 2.
		PlayCount++;
	}
}
