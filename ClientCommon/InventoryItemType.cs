namespace ClientCommon
{
	/// <summary>What an inventory slot holds (a slot's inventoryItemType): nothing, a gear, or counted items.</summary>
	public enum InventoryItemType
	{
		None = 0,
		NONE = None,
		EMPTY = None,
		Gear = 1,
		GEAR = Gear,
		HeroGear = Gear,
		Equipment = Gear,
		Item = 2,
		HeroItem = Item,
		Consum = Item,
		COUNT_MONEY = Item,
	}
}
