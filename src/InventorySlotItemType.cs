using ClientCommon;

/// <summary>
/// What an inventory slot holds.
/// </summary>
public enum InventorySlotItemType
{
	HeroGear = InventoryItemType.Gear,
}
