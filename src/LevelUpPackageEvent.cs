/// <summary>
/// Holds one level-up package event's time window, reward day and entry list. The times are parsed
/// from offset-stamped strings, and the remaining-time value is left for callers to set and read.
/// </summary>
public class LevelUpPackageEvent
{
	public LevelUpPackageEvent(string sStartTime, string sEndTime, int nRewardDay)
	{
		// .DateTime drops the offset and keeps the clock time as written, so 10:00 at +09:00 stays
		// 10:00 rather than being converted; a string not in exactly this format makes ParseExact
		// throw FormatException.
		StartTime = System.DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
		EndTime = System.DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
		RewardDay = nRewardDay;

		// The list starts empty and is filled through this reference by other code; only the
		// property setter is private.
		LevelUpPackageEventEntryList = new System.Collections.Generic.List<LevelUpPackageEventEntry>();
		LevelUpPackageRemainingTime = 0;
	}

	public System.DateTime StartTime { get; private set; }
	public System.DateTime EndTime { get; private set; }
	public int RewardDay { get; private set; }
	public float LevelUpPackageRemainingTime { get; set; }
	public System.Collections.Generic.List<LevelUpPackageEventEntry> LevelUpPackageEventEntryList { get; private set; }
}
