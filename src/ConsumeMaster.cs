/*
 * Mirrors the charge ranking event for consumption. An event holds localized name and description,
 * four parsed time windows, the player's rank and rank tiers with reward items. The constructor
 * resolves text through Config.instance.Dic and parses the times. Callers fill the initially empty
 * tier and reward lists. Reset clears the player's rank and each tier's rewarded flag without
 * removing tiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsumeMasterEvent
{
	public ConsumeMasterEvent(string sName, string sNameKey, string sDescription, string sDescriptionKey, string sStartTime, string sEndTime, string sRewardStartTime, string sRewardEndTime)
	{
		Name = sName;
		NameKey = sNameKey;
		// The sName argument is replaced by the localized lookup for NameKey, and sDescription is
		// replaced the same way below, so only the keys decide the stored text.
		Name = Config.instance.Dic[NameKey];
		Description = sDescription;
		DescriptionKey = sDescriptionKey;
		Description = Config.instance.Dic[DescriptionKey];

        // Each time string must match this exact layout with a numeric offset, or ParseExact
        // throws FormatException. Taking .DateTime drops the offset and keeps the written clock
        // time.
        StartTime = DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        EndTime = DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardStartTime = DateTimeOffset.ParseExact(sRewardStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardEndTime = DateTimeOffset.ParseExact(sRewardEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;

		// Starts empty with MyRanking 0; tiers are appended by callers through the list reference.
		ConsumeMasterEventRankingList = new List<ConsumeMasterEventRanking>();
		MyRanking = 0;
	}

	public string Name
	{
		get;
		private set;
	}

	public string NameKey
	{
		get;
		private set;
	}

	public string Description
	{
		get;
		private set;
	}

	public string DescriptionKey
	{
		get;
		private set;
	}

	public DateTime StartTime
	{
		get;
		private set;
	}

	public DateTime EndTime
	{
		get;
		private set;
	}

	public DateTime RewardStartTime
	{
		get;
		private set;
	}

	public DateTime RewardEndTime
	{
		get;
		private set;
	}

	public int MyRanking
	{
		get;
		set;
	}

	public List<ConsumeMasterEventRanking> ConsumeMasterEventRankingList
	{
		get;
		private set;
	}

	/// <summary>
	/// Clears only per-player results: rank to 0 and every tier's IsRewarded to false, keeping
	/// tiers and rewards.
	/// </summary>
	public void Reset()
	{
		MyRanking = 0;
		for (int i = 0; i < ConsumeMasterEventRankingList.Count; i++)
		{
            ConsumeMasterEventRankingList[i].IsRewarded = false;
		}
	}
}

public class ConsumeMasterEventRanking
{
	/// <summary>
	/// Each tier starts unrewarded with an empty reward list that callers fill.
	/// </summary>
	public ConsumeMasterEventRanking(int nRanking, int nMinComsumeUnOwnDia)
	{
		Ranking = nRanking;
        MinComsumeUnOwnDia = nMinComsumeUnOwnDia;
        ConsumeMasterEventRankingRewardList = new List<ConsumeMasterEventRankingReward>();
		IsRewarded = false;
	}

	public int Ranking
	{
	    get;
	    private set;
	}

    public int MinComsumeUnOwnDia
	{
	    get;
	    private set;
	}

	public bool IsRewarded
	{
	    get;
	    set;
	}

	public List<ConsumeMasterEventRankingReward> ConsumeMasterEventRankingRewardList
	{
	    get;
	    private set;
	}
}

public class ConsumeMasterEventRankingReward
{
	public ConsumeMasterEventRankingReward(int nRanking, int nRewardNo, int nItemId, int nCount)
	{
		Ranking = nRanking;
	    RewardNo = nRewardNo;
	    ItemId = nItemId;
	    Count = nCount;
	}

	public int Ranking
	{
	    get;
	    private set;
	}

	public int RewardNo
	{
	    get;
	    private set;
	}

    public int ItemId
	{
	    get;
	    private set;
	}

	public int Count
	{
	    get;
	    private set;
	}
}
