/// <summary>
/// Holds a cashback event's localized name and description, plus its ranking tiers and dated
/// entries. Both texts are resolved through Config.instance.Dic at construction. Reset clears each
/// entry's results and leaves the rankings as they are.
/// </summary>
public class SuperCashbackEvent
{
    public SuperCashbackEvent(string sName, string sNameKey, string sDescription, string sDescriptionKey)
    {
        Name = sName;
        NameKey = sNameKey;
        // The dictionary text overwrites the sName argument, and the same happens for the
        // description below, so both keys must exist in Dic.
        Name = Config.instance.Dic[NameKey];
        Description = sDescription;
        DescriptionKey = sDescriptionKey;
        Description = Config.instance.Dic[DescriptionKey];
        SuperCashbackEventRankingList = new System.Collections.Generic.List<SuperCashbackEventRanking>();
        SuperCashbackEventEntryList = new System.Collections.Generic.List<SuperCashbackEventEntry>();
    }

    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public string Description { get; private set; }
    public string DescriptionKey { get; private set; }

    public System.Collections.Generic.List<SuperCashbackEventRanking> SuperCashbackEventRankingList
    {
        get;
        private set;
    }

    public System.Collections.Generic.List<SuperCashbackEventEntry> SuperCashbackEventEntryList
    {
        get;
        private set;
    }

    /// <summary>
    /// Calls Reset on every entry in list order; with an empty list it does nothing.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < SuperCashbackEventEntryList.Count; ++i)
            SuperCashbackEventEntryList[i].Reset();
    }
}
