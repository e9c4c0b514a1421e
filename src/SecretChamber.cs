/*
 * Describes the secret chamber's entry rules, timing and rewards, and counts how many times it has
 * been played. The three lists start empty and, though their setters are private, stay open to Add
 * from outside. PlayCount changes only through SetPlayCount, which overwrites it, and
 * AddPlayCount, which adds one; PlayCountOfLastDate is a separate counter with a public setter.
 */
using System.Collections.Generic;

/// <summary>
/// The secret chamber: entry limits, timing, rewards, its floors and parties.
/// </summary>
public class SecretChamber
{
	public SecretChamber(int nRequiredMainQuestId, int nEnterCount, int nMaxMemberCount, int nStartDelayTime, int nLimitTime, int nRewardDuration, int nBeadPowder, int nExp, int nOwnGold, float fClearCrackRewardFactor, float fFailRewardFactor, int nLocationId, int nRequiredMountTier)
	{
		RequiredMainQuestId = nRequiredMainQuestId;
		EnterCount = nEnterCount;
		StartDelayTime = nStartDelayTime;
		LimitTime = nLimitTime;
		RewardDuration = nRewardDuration;
		Exp = nExp;
		RequiredMountTier = nRequiredMountTier;
		SecretChamberAvailableRewardList = new List<SecretChamberAvailableReward>();
		SecretChamberFloorList = new List<SecretChamberFloor>();
		DungeonPartyList = new List<DungeonParty>();
	}

	public int RequiredMainQuestId { get; private set; }
	public int EnterCount { get; private set; }
	public int StartDelayTime { get; private set; }
	public int LimitTime { get; private set; }
	public int RewardDuration { get; private set; }
	public int Exp { get; private set; }
	public int RequiredMountTier { get; private set; }
	public List<SecretChamberAvailableReward> SecretChamberAvailableRewardList { get; private set; }
	public List<SecretChamberFloor> SecretChamberFloorList { get; private set; }
	public List<DungeonParty> DungeonPartyList { get; private set; }
	public int PlayCount { get; private set; }
	public int PlayCountOfLastDate { get; set; }

	/// <summary>
	/// Replaces the count outright: after SetPlayCount(3), one AddPlayCount call gives 4.
	/// </summary>
	public void SetPlayCount(int nCount)
	{
		PlayCount = nCount;
	}

	public void AddPlayCount()
	{
		PlayCount++;
	}
}
