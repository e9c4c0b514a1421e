/// <summary>
/// One step of the first level-up package event: unlocked at RequiredHeroLevel, granting Amount of
/// MoneyType, with a claim flag that starts false.
/// </summary>
public class LevelUpPackageEventEntry
{
	public LevelUpPackageEventEntry(int nEntryId, int nRequiredHeroLevel, int nMoneyType, int nAmount)
	{
		EntryId = nEntryId;
		RequiredHeroLevel = nRequiredHeroLevel;
		MoneyType = nMoneyType;
		Amount = nAmount;
		IsRewarded = false;
	}

	public int EntryId { get; private set; }
	public int RequiredHeroLevel { get; private set; }
	public int MoneyType { get; private set; }
	public int Amount { get; private set; }
	public bool IsRewarded { get; set; }

}
