/*
 * Holds one level-up event's localized name and description, its event and reward time windows
 * parsed from text, and its list of entries. Reset clears the rewarded flag on every entry in that
 * list.
 */
using System;
using System.Collections.Generic;

public class LevelUpMasterEvent
{
	#region Properties

	public string Name { get; private set; }

	public string NameKey { get; private set; }

	public string Description { get; private set; }

	public string DescriptionKey { get; private set; }

	public DateTime StartTime { get; private set; }

	public DateTime EndTime { get; private set; }

	public DateTime RewardStartTime { get; private set; }

    public DateTime RewardEndTime { get; private set; }

	public List<LevelUpMasterEventEntry> LevelUpMasterEventEntryList { get; private set; }

	#endregion

	#region Constructors

    public LevelUpMasterEvent(string sName, string sNameKey, string sDescription, string sDescriptionKey, string sStartTime, string sEndTime, string sRewardStartTime, string sRewardEndTime)
	{
		Name = sName;
		NameKey = sNameKey;
		// Replaces the passed sName with the Dic text for NameKey. Description is replaced the
		// same way, so the key arguments decide the text.
		Name = Config.instance.Dic[NameKey];
		Description = sDescription;
		DescriptionKey = sDescriptionKey;
		Description = Config.instance.Dic[DescriptionKey];
		// The strings must exactly match "yyyy-MM-dd HH:mm:ss zzz", otherwise FormatException is
		// thrown. The invariant culture is used, not the device's. Taking .DateTime keeps the
		// clock time as written and drops the offset without converting to local or UTC.
		StartTime = DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
		EndTime = DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardStartTime = DateTimeOffset.ParseExact(sRewardStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardEndTime = DateTimeOffset.ParseExact(sRewardEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        // Starts empty; callers add the entries, and Reset only touches what is in the list.
        LevelUpMasterEventEntryList = new List<LevelUpMasterEventEntry>();
	}

    #endregion

    #region Public Methods

    /// <summary>
    /// Sets IsRewarded to false on each entry and leaves the entries and their reward lists
    /// otherwise unchanged. An empty list is a no-op.
    /// </summary>
    public void Reset()
	{
        for (int i = 0; i < LevelUpMasterEventEntryList.Count; ++i) {
            LevelUpMasterEventEntryList[i].IsRewarded = false;
		}
	}

	#endregion
}
