/// <summary>
/// Describes a location by id, localized name and whether the money buff is enabled there.
/// </summary>
public class Location
{
    public Location(int nLocationId, string sName, string sNameKey, bool bMoneyBuffEnabled)
    {
        LocationId = nLocationId;
        NameKey = sNameKey;
        // The sName argument is not stored; Name always comes from the text table by sNameKey.
        Name = Config.instance.Dic[sNameKey];
        MoneyBuffEnabled = bMoneyBuffEnabled;
    }

    public int LocationId { get; private set; }
    public string Name { get; private set; }
    public string NameKey { get; private set; }
    public bool MoneyBuffEnabled { get; private set; }
}
