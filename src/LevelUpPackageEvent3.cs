/*
 * Holds the third level-up package event's time window, reward day and entries. Times are parsed
 * from offset-stamped strings with the offset dropped, the entry list starts empty for callers to
 * fill, and the remaining time starts at 0 until set from outside.
 */
using System;
using System.Collections.Generic;

public class LevelUpPackageEvent3
{
    public LevelUpPackageEvent3(string sStartTime, string sEndTime, int nRewardDay)
    {
        // A string not matching "yyyy-MM-dd HH:mm:ss zzz" exactly throws FormatException;
        // .DateTime keeps the written clock time, ignoring the offset.
        StartTime = System.DateTimeOffset.ParseExact(sStartTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        EndTime = System.DateTimeOffset.ParseExact(sEndTime, "yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture).DateTime;
        RewardDay = nRewardDay;

        LevelUpPackageEvent3EntryList = new System.Collections.Generic.List<LevelUpPackageEvent3Entry>();
        LevelUpPackage3RemainingTime = 0;
    }

    public System.DateTime StartTime { get; private set; }
    public System.DateTime EndTime { get; private set; }
    public int RewardDay { get; private set; }
    public float LevelUpPackage3RemainingTime { get; set; }
    public System.Collections.Generic.List<LevelUpPackageEvent3Entry> LevelUpPackageEvent3EntryList { get; private set; }
}
