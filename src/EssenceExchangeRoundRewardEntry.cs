/// <summary>
/// A reward of an essence exchange round.
/// </summary>
public class EssenceExchangeRoundRewardEntry
{
	public EssenceExchangeRoundRewardEntry(int nContinentId, int nRound, int nEntryNo, int nItemId, int nCount, bool bOwned)
	{
		ContinentId = nContinentId;
		Round = nRound;
		EntryNo = nEntryNo;
		ItemId = nItemId;
		Count = nCount;
		Owned = bOwned;
	}

	public int ContinentId { get; private set; }
	public int Round { get; private set; }
	public int EntryNo { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
	public bool Owned { get; private set; }
}
