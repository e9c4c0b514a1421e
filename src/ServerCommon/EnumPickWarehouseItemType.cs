using ClientCommon;

namespace ServerCommon
{
	/// <summary>
	/// What a gacha warehouse slot holds.
	/// </summary>
	public enum EnumPickWarehouseItemType
	{
		Gear = InventoryItemType.Gear,
		Item = InventoryItemType.Item,
	}
}
