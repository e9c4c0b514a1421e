/// <summary>
/// Holds the second level-up package event's time window, reward day and entries. It parses its
/// times the same way as LevelUpPackageEvent, and callers fill the entry list and set the remaining
/// time.
/// </summary>
public class LevelUpPackageEvent2
{
    public LevelUpPackageEvent2(string sStartTime, string sEndTime, int nRewardDay)
    {
        // The offset is parsed but discarded by .DateTime, so both times keep the written clock
        // time; a mismatched format throws FormatException.
        StartTime = System.DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        EndTime = System.DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardDay = nRewardDay;

        // Starts empty; entries are added by other code through the returned list, since only the
        // setter is private.
        LevelUpPackageEvent2EntryList = new System.Collections.Generic.List<LevelUpPackageEvent2Entry>();
        LevelUpPackage2RemainingTime = 0;
    }

    public System.DateTime StartTime { get; private set; }
    public System.DateTime EndTime { get; private set; }
    public int RewardDay { get; private set; }
    /// <summary>
    /// Starts at 0 and is changed only from outside.
    /// </summary>
    public float LevelUpPackage2RemainingTime { get; set; }
    public System.Collections.Generic.List<LevelUpPackageEvent2Entry> LevelUpPackageEvent2EntryList { get; private set; }
}
