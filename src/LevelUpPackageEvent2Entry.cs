/// <summary>
/// One step of the second level-up package event: once RequiredHeroLevel is reached it grants
/// Amount of MoneyType plus ItemCount of ItemID.
/// </summary>
public class LevelUpPackageEvent2Entry
{
    public LevelUpPackageEvent2Entry(int nEntryId, int nRequiredHeroLevel, int nMoneyType, int nAmount, int nItemId, int nItemCount)
    {
        EntryId = nEntryId;
        RequiredHeroLevel = nRequiredHeroLevel;
        MoneyType = nMoneyType;
        Amount = nAmount;
        ItemID = nItemId;
        ItemCount = nItemCount;
        // Every entry starts unrewarded; IsRewarded is the only property other code can change.
        IsRewarded = false;
    }

    public int EntryId { get; private set; }
    public int RequiredHeroLevel { get; private set; }
    public int MoneyType { get; private set; }
    public int Amount { get; private set; }
    public int ItemID { get; private set; }
    public int ItemCount { get; private set; }
    public bool IsRewarded { get; set; }
}
