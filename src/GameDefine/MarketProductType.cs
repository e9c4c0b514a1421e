namespace GameDefine
{
	/// <summary>
	/// Kinds of market product, numbered as item types (ItemType).
	/// </summary>
	public enum MarketProductType
	{
		Eq_gear = ItemType.Gear,
		Cm_item = ItemType.Item,
		Cm_gold = ItemType.Mount,
		Cm_pet = ItemType.Pet,
	}
}
