using ClientCommon;

/// <summary>
/// What an inventory slot holds.
/// </summary>
public enum BagTabItemType
{
	BTABT_HEROITEM = InventoryItemType.Item,
}
