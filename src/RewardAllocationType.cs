using ClientCommon;

/// <summary>
/// What a dungeon clear reward entry holds (its type).
/// </summary>
public enum RewardAllocationType
{
	TypeGear = InventoryItemType.Gear,
}
