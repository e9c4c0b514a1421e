using ClientCommon;

/// <summary>
/// What a dropped object is (its type): a gear, items, or gold.
/// </summary>
public enum DropObjectType
{
	HeroGear = InventoryItemType.Gear,
	Item = InventoryItemType.Item,
	Gold = 3,
}
