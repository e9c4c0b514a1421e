/*
 * One event entry: a required hero level, a limit count, a settable rewarded flag that starts
 * false, and a reward list that starts empty.
 */
using System.Collections.Generic;

public class LevelUpMasterEventEntry
{
	#region Properties

	public int EntryId { get; private set; }

	public int RequiredHeroLevel { get; private set; }

	public int LimitCount { get; private set; }

	/// <summary>
	/// LevelUpMasterEvent.Reset clears this flag for all entries.
	/// </summary>
	public bool IsRewarded { get; set; }

	public List<LevelUpMasterEventEntryReward> LevelUpMasterEventEntryRewardList { get; private set; }

	#endregion

	#region Constructors

	public LevelUpMasterEventEntry(int nEntryId, int nRequiredHeroLevel, int nLimitCount)
	{
		EntryId = nEntryId;
		RequiredHeroLevel = nRequiredHeroLevel;
		LimitCount = nLimitCount;
        IsRewarded = false;

        LevelUpMasterEventEntryRewardList = new List<LevelUpMasterEventEntryReward>();
	}
	#endregion
}
