/// <summary>
/// A reward of an essence exchange round.
/// </summary>
public class EssenceExchangeRoundRewardEntry
{
	public EssenceExchangeRoundRewardEntry(int nContinentId, int nRound, int nEntryNo, int nItemId, int nCount, bool bOwned)
	{
		EntryNo = nEntryNo;
		ItemId = nItemId;
		Count = nCount;
		Owned = bOwned;
	}

	public int EntryNo { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
	public bool Owned { get; private set; }
}
