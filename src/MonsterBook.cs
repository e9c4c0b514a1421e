using System.Collections.Generic;

/// <summary>
/// A monster of the hero's monster book: the essences it asks for, those given, and what completing it gives.
/// </summary>
public class MonsterBook
{
	public List<MonsterBookBuff> MonsterBookBuffList { get; set; } = new List<MonsterBookBuff>();

	public MonsterBook(int nMonsterCharacterId, int nCount)
	{
		MonsterCharacterId = nMonsterCharacterId;
		Count = nCount;
	}

	public MonsterBook(int nMonsterCharacterId, int nContinentId, int nEssenceItemId, int nEssenceCount, int nCount, string sName, string sNameKey)
	{
		MonsterCharacterId = nMonsterCharacterId;
		ContinentId = nContinentId;
		EssenceItemId = nEssenceItemId;
		EssenceCount = nEssenceCount;
		Count = nCount;
		Name = Config.instance.Dic[sNameKey];
	}

	public int MonsterCharacterId { get; private set; }
	public int ContinentId { get; private set; }
	public int EssenceItemId { get; private set; }
	public int EssenceCount { get; private set; }
	public int Count { get; private set; }
	public string Name { get; private set; }

	/// <summary>
	/// The essence item the book asks for.
	/// </summary>
	public Item Item { get { return Config.instance.ItemList.Find(a => a.ItemId == EssenceItemId); } }

	/// <summary>
	/// Whether all the essences the book asks for were given.
	/// </summary>
	public bool IsEnd { get { return Count >= EssenceCount; } }

	public void SetCount(int nCount)
	{
		Count = nCount;
	}

	/// <summary>
	/// What the completed book gives to an attribute; 0 before it is complete.
	/// </summary>
	public float GetBuffValue(int nAttrId)
	{
		float fValue = 0f;
		if (IsEnd)
			MonsterBookBuffList.ForEach(a => { if (a.AttrId == nAttrId) fValue += a.Value; });

		return fValue;
	}
}
