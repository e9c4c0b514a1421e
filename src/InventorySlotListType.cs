using ClientCommon;

/// <summary>
/// What an inventory slot holds.
/// </summary>
public enum InventorySlotListType
{
	HeroGear = InventoryItemType.Gear,
	Item = InventoryItemType.Item,
}
