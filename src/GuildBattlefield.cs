/*
 * Describes the guild battlefield: fixed rules set once by the constructor, a play counter, and
 * admission state held as FlightMissionConditions flags. Callers replace, add or remove flags
 * through the three condition methods, and the two admission properties read those flags.
 * IsEnterAdmitted needs Time and MainQuest; IsRealEnterAdmitted needs those plus EnterCount, Tier
 * and Guild. The reward and winner-buff lists start empty, and the schedule list starts with one
 * entry built from OpenTime. ClearBuff and SetBuff push one end time to every winner buff.
 */
using System.Collections.Generic;

public class GuildBattlefield : IFlightMission
{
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
    public int MaxMemberCountPerGuild { get; private set; }
    public int PointPerKill { get; private set; }
    public int RewardDuration { get; private set; }
    public int MaxPlayCount { get; private set; }
    public int PlayCount { get; set; }
    public int LocationId { get; private set; }
    public int ResurrectionInvincibleTime { get; private set; }

    public int PlayCountOfLastDate { get; set; }

    /// <summary>
    /// Example: with conditions Time | MainQuest this is true while IsRealEnterAdmitted is false.
    /// With no flags set, which is the starting state, both are false.
    /// </summary>
    public bool IsEnterAdmitted 
    { 
        get 
        { 
            return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0 && (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0; 
        } 
    }

    /// <summary>
    /// Passes only when all five flags are present at once; removing any one of them, such as
    /// Guild, makes it false.
    /// </summary>
    public bool IsRealEnterAdmitted
    {
        get
        {
            return (ConditionsOfAdmission & FlightMissionConditions.Time) != 0 
                && (ConditionsOfAdmission & FlightMissionConditions.MainQuest) != 0 
                && (ConditionsOfAdmission & FlightMissionConditions.EnterCount) != 0 
                && (ConditionsOfAdmission & FlightMissionConditions.Tier) != 0
                && (ConditionsOfAdmission & FlightMissionConditions.Guild) != 0;
        }
    }

    /// <summary>
    /// Set only through SetRemainingTime; nothing in this class counts it down.
    /// </summary>
    public int RemainingTimeToNext { get; private set; }
    public FlightMissionConditions ConditionsOfAdmission { get; private set; }
    public List<GuildBattlefieldAvailableReward> GuildBattlefieldAvailableRewardList { get; private set; }
    public List<BaseBuff> GuildBattlefieldWinnerBuffList { get; private set; }
    public List<OpenSchedule> OpenScheduleList { get; private set; }

    public GuildBattlefield(int nRequiredMainQuestId, int nRequiredMountTier, int nRecommendPower, string sSceneName, float fStartXPosition, float fStartYPosition, float fStartZPosition, float fStartRadius, int nStartDelayTime, int nLimitTime, int nOpenTime, int nMaxMemberCount, int nMaxMemberCountPerGuild, int nPointPerKill, int nRewardDuration, int nMaxPlayCount, int nLocationId, int nResurrectionInvincibleTime)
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
        MaxMemberCountPerGuild = nMaxMemberCountPerGuild;
        PointPerKill = nPointPerKill;
        RewardDuration = nRewardDuration;
        MaxPlayCount = nMaxPlayCount;
        LocationId = nLocationId;
        ResurrectionInvincibleTime = nResurrectionInvincibleTime;

        GuildBattlefieldAvailableRewardList = new List<GuildBattlefieldAvailableReward>();
        GuildBattlefieldWinnerBuffList = new List<BaseBuff>();
        OpenScheduleList = new List<OpenSchedule>();
        // Seeds the schedule with a single entry made from 1 and OpenTime, so the list is not
        // empty after construction.
        OpenScheduleList.Add(new OpenSchedule(1, OpenTime));
    }

    public void SetConditionsOfAdmission(FlightMissionConditions conditions)
    {
        ConditionsOfAdmission = conditions;
    }

    /// <summary>
    /// Bitwise OR keeps the flags already set, so adding Tier to Time | MainQuest gives Time |
    /// MainQuest | Tier.
    /// </summary>
    public void AddConditionsOfAdmission(FlightMissionConditions conditions)
    {
        ConditionsOfAdmission |= conditions;
    }

    public void RemoveConditionsOfAdmission(FlightMissionConditions conditions)
    {
        // AND with the complement clears only the given flags; removing a flag that is not set
        // leaves the value unchanged.
        ConditionsOfAdmission &= ~conditions;
    }

    public void SetRemainingTime(int time)
    {
        RemainingTimeToNext = time;
    }

    /// <summary>
    /// Passes an end time of 0 to every winner buff; with an empty list it does nothing.
    /// </summary>
    public void ClearBuff()
    {
        for (int i = 0; i < GuildBattlefieldWinnerBuffList.Count; i++)
        {
            GuildBattlefieldWinnerBuffList[i].SetEndTime(0.0f);
        }
    }

    /// <summary>
    /// Gives every winner buff the same end time, fSec, through BaseBuff.SetEndTime.
    /// </summary>
    public void SetBuff(float fSec)
    {
        for (int i = 0; i < GuildBattlefieldWinnerBuffList.Count; i++)
        {
            GuildBattlefieldWinnerBuffList[i].SetEndTime(fSec);
        }
    }
}
