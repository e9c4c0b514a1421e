/*
 * Holds the field of honor's settings together with the day's challenge counts. Those counts are
 * split into free challenges and challenges paid for with VIP. SetFreePlayCount and
 * SetVipPlayCount replace the counts, while UpdatePlayCount adds one play to whichever pool is
 * due.
 */
using System.Collections.Generic;

/// <summary>
/// The field of honor: challenges, waiting, timing, start and target points, and the day's plays.
/// </summary>
public class FieldOfHonor
{
	public FieldOfHonor(int nRequiredMainQuestId, int nFreeChallengeCount, int nAdditionalChallengeUnOwnDia, int nWaitingTimeResetUnOwnDia, float fWaitingTime, int nStartDelayTime, int nLimitTime, int nRewardDuration, float fRankingRewardInterval, string sSceneName, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fTargetXPosition, float fTargetYPosition, float fTargetZPosition, int nLocationId)
	{
		FreeChallengeCount = nFreeChallengeCount;
		AdditionalChallengeUnOwnDia = nAdditionalChallengeUnOwnDia;
		WaitingTime = fWaitingTime;
		StartDelayTime = nStartDelayTime;
		LimitTime = nLimitTime;
		RewardDuration = nRewardDuration;
		RankingRewardInterval = fRankingRewardInterval;
		SceneName = sSceneName;
		FieldOfHonorRankingRewardList = new List<FieldOfHonorRankingReward>();
	}

	public int FreeChallengeCount { get; private set; }
	public int AdditionalChallengeUnOwnDia { get; private set; }
	public float WaitingTime { get; private set; }
	public int StartDelayTime { get; private set; }
	public int LimitTime { get; private set; }
	public int RewardDuration { get; private set; }
	public float RankingRewardInterval { get; private set; }
	public string SceneName { get; private set; }
	public List<FieldOfHonorRankingReward> FieldOfHonorRankingRewardList { get; private set; }
	/// <summary>
	/// Counts the free challenges used; UpdatePlayCount raises it only while it is below
	/// FreeChallengeCount.
	/// </summary>
	public int FreePlayCount { get; private set; }
	public int VipPlayCount { get; private set; }
	public int FreePlayCountOfLastDate { get; set; }

	public void SetFreePlayCount(int nCount)
	{
		FreePlayCount = nCount;
	}

	public void SetVipPlayCount(int nCount)
	{
		VipPlayCount = nCount;
	}

	/// <summary>
	/// Counts a challenge: a free one while any are left, else one bought with VIP.
	/// </summary>
	public void UpdatePlayCount()
	{
		// With FreeChallengeCount 3, a FreePlayCount of 2 becomes 3, and at 3 VipPlayCount goes up
		// instead. If SetFreePlayCount put it above 3, every later play also goes to VipPlayCount.
		if (FreePlayCount < FreeChallengeCount)
			FreePlayCount++;
		else
			VipPlayCount++;
	}
}
