using ClientCommon;

/// <summary>
/// What an inventory slot holds: a gear, or counted items.
/// </summary>
public enum EItemType
{
	Gear = InventoryItemType.Gear,
	NonGear = InventoryItemType.Item,
}
