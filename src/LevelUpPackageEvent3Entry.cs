/// <summary>
/// One step of the third level-up package event: a MoneyType amount unlocked at RequiredHeroLevel,
/// with a claim flag.
/// </summary>
public class LevelUpPackageEvent3Entry
{
    public LevelUpPackageEvent3Entry(int nEntryId, int nRequiredHeroLevel, int nMoneyType, int nAmount)
    {
        EntryId = nEntryId;
        RequiredHeroLevel = nRequiredHeroLevel;
        MoneyType = nMoneyType;
        Amount = nAmount;
        // Starts unrewarded; only IsRewarded has a public setter.
        IsRewarded = false;
    }

    public int EntryId { get; private set; }
    public int RequiredHeroLevel { get; private set; }
    public int MoneyType { get; private set; }
    public int Amount { get; private set; }
    public bool IsRewarded { get; set; }
}
