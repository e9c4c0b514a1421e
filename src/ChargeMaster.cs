/*
 * Models a ranking event. An event holds localized text, its active and reward time windows, the
 * player's rank, and a list of rank tiers, and each tier holds its reward items. The constructor
 * resolves Name and Description through Config.instance.Dic and parses the four time strings. The
 * tier and reward lists start empty, and callers fill them afterward. Reset clears the player's
 * rank and each tier's rewarded flag but keeps the tiers themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChargeMasterEvent
{
	public ChargeMasterEvent(string sName, string sNameKey, string sDescription, string sDescriptionKey, string sStartTime, string sEndTime, string sRewardStartTime, string sRewardEndTime)
	{
		Name = sName;
		NameKey = sNameKey;
		// Overwrites sName with the localized text for NameKey, so the sName argument is never
		// kept; the same happens to Description two lines below.
		Name = Config.instance.Dic[NameKey];
		Description = sDescription;
		DescriptionKey = sDescriptionKey;
		Description = Config.instance.Dic[DescriptionKey];

        // ParseExact needs exactly this layout with a numeric offset such as +09:00 and throws
        // FormatException otherwise. Taking .DateTime keeps the clock time as written and drops
        // the offset, so strings with different offsets are not brought to one zone.
        StartTime = DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        EndTime = DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardStartTime = DateTimeOffset.ParseExact(sRewardStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardEndTime = DateTimeOffset.ParseExact(sRewardEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;

		// Starts empty; tiers are added by callers through the list reference, since only the
		// setter is private.
		ChargeMasterEventRankingList = new List<ChargeMasterEventRanking>();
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

	public List<ChargeMasterEventRanking> ChargeMasterEventRankingList
	{
		get;
		private set;
	}

	/// <summary>
	/// Resets per-player progress only: ranking goes back to 0 and every tier becomes unrewarded,
	/// while tiers and their rewards stay in place.
	/// </summary>
	public void Reset()
	{
		MyRanking = 0;
		for (int i = 0; i < ChargeMasterEventRankingList.Count; i++)
		{
            ChargeMasterEventRankingList[i].IsRewarded = false;
		}
	}
}

public class ChargeMasterEventRanking
{
	/// <summary>
	/// IsRewarded starts false and the reward list starts empty, to be filled by callers.
	/// </summary>
	public ChargeMasterEventRanking(int nRanking, int nMinChargeUnOwnDia)
	{
		Ranking = nRanking;
        MinChargeUnOwnDia = nMinChargeUnOwnDia;
        IsRewarded = false;
		ChargeMasterEventRankingRewardList = new List<ChargeMasterEventRankingReward>();
	}

	public int Ranking
	{
		get;
		private set;
	}

    public int MinChargeUnOwnDia
	{
		get;
		private set;
	}

	public bool IsRewarded
	{
		get;
		set;
	}

	public List<ChargeMasterEventRankingReward> ChargeMasterEventRankingRewardList
	{
		get;
		private set;
	}
}

public class ChargeMasterEventRankingReward
{
	public ChargeMasterEventRankingReward(int nRanking, int nRewardNo, int nItemId, int nCount)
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
