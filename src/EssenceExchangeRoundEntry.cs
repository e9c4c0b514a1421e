/// <summary>
/// An entry of an essence exchange round: the monster essences it asks for and the item it gives.
/// </summary>
public class EssenceExchangeRoundEntry
{
	public EssenceExchangeRoundEntry(int nContinentId, int nRound, int nMonsterCharacterId, int nEssenceItemId, int nEssenceCount, int nItemId, int nCount, bool bOwned, string sNameKey)
	{
		ContinentId = nContinentId;
		MonsterCharacterId = nMonsterCharacterId;
		EssenceItemId = nEssenceItemId;
		EssenceCount = nEssenceCount;
		ItemId = nItemId;
		Count = nCount;
		Owned = bOwned;
		NameKey = sNameKey;
	}

	public int ContinentId { get; private set; }
	public int MonsterCharacterId { get; private set; }
	public int EssenceItemId { get; private set; }
	public int EssenceCount { get; private set; }
	public int ItemId { get; private set; }
	public int Count { get; private set; }
	public bool Owned { get; private set; }
	public string NameKey { get; private set; }
	public bool Received { get; set; }
	public int UseEssenceCount { get; set; }

	/// <summary>
	/// The entry's name, from its client text.
	/// </summary>
	public string Name { get { return Config.instance.Dic[NameKey]; } }

	/// <summary>
	/// The item the entry gives.
	/// </summary>
	public Item Item { get { return Config.instance.ItemList.Find(a => a.ItemId == ItemId); } }
}
