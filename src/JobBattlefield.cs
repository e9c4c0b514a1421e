/*
 * Holds one battlefield's entry rules, scene start area, timing, member limits, scoring and play
 * count, along with its available rewards and winner buffs. Entry checks read the
 * ConditionsOfAdmission flags, and SetBuff and ClearBuff time all the winner buffs together.
 */
using System.Collections.Generic;

public class JobBattlefield
{
	#region Properties

	public int RequiredMainQuestId { get; private set; }

	public int RequiredMountTier { get; private set; }

	public int RecommendPower { get; private set; }

	public string SceneName  { get; private set; }

	public float StartXPosition { get; private set; }

	public float StartYPosition { get; private set; }

	public float StartZPosition { get; private set; }

	public float StartRadius { get; private set; }

	public int StartDelayTime { get; private set; }

	public int LimitTime { get; private set; }

	public int OpenTime { get; private set; }

	public int MaxMemberCount { get; private set; }

    public int MaxMemberCountPerJob { get; private set; }

	public int PointPerKill { get; private set; }

	public int RewardDuration { get; private set; }

	public int MaxPlayCount { get; private set; }

	public int LocationId { get; private set; }

	public int PlayCount { get; set; }

	/// <summary>
	/// True when both the Time and MainQuest bits are set, whatever EnterCount and Tier are. Each
	/// bit is tested by ANDing it in and checking for a nonzero result.
	/// </summary>
	public bool IsEnterAdmitted
	{
	    get 
        { 
            return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0
                && (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0;
        }
	}

    /// <summary>
    /// Needs all four bits. With ConditionsOfAdmission = Time | MainQuest, IsEnterAdmitted is true,
    /// but this stays false until EnterCount and Tier are also set.
    /// </summary>
    public bool IsRealEnterAdmitted
    {
        get 
        { 
            return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0
                && (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0
                && (ConditionsOfAdmission & FlightMissionConditions.EnterCount) != 0
                && (ConditionsOfAdmission & FlightMissionConditions.Tier) != 0;
        }
    }

	public int RemainingTimeToNext { get; private set; }

	/// <summary>
	/// A bit set of FlightMissionConditions. The admission checks test single bits, so other bits
	/// do not change their results.
	/// </summary>
	public FlightMissionConditions ConditionsOfAdmission { get; private set; }

	public List<JobBattlefieldAvailableReward> JobBattlefieldAvailableRewardList { get; private set; }

	public List<BaseBuff> JobBattlefieldWinnerBuffList { get; private set; }

	#endregion

	#region Constructors

	/// <summary>
	/// Both lists start empty and are filled by callers after construction.
	/// </summary>
	public JobBattlefield(int nRequiredMainQuestId, int nRequiredMountTier, int nRecommendPower, string sSceneName, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius,
                          int nStartDelayTime, int nLimitTime, int nOpenTime, int nMaxMemberCount, int nMaxMemberCountPerJob, int nPointPerKill, int nRewardDuration, int nMaxPlayCount, int nLocationId)
	{
		RequiredMainQuestId  = nRequiredMainQuestId;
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
        MaxMemberCountPerJob = nMaxMemberCountPerJob;
		PointPerKill = nPointPerKill;
		RewardDuration = nRewardDuration;
		MaxPlayCount = nMaxPlayCount;
		LocationId = nLocationId;

		JobBattlefieldAvailableRewardList = new List<JobBattlefieldAvailableReward>();
        JobBattlefieldWinnerBuffList = new List<BaseBuff>();
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Calls SetEndTime(0) on every winner buff in the list; an empty list does nothing.
	/// </summary>
	public void ClearBuff()
	{
        for (int i = 0; i < JobBattlefieldWinnerBuffList.Count; ++i) {
            JobBattlefieldWinnerBuffList[i].SetEndTime(0);
		}
	}

	/// <summary>
	/// Passes the same fSec to SetEndTime on every winner buff.
	/// </summary>
	public void SetBuff(float fSec)
	{
        for (int i = 0; i < JobBattlefieldWinnerBuffList.Count; ++i) {
            JobBattlefieldWinnerBuffList[i].SetEndTime(fSec);
		}
	}
	#endregion
}
