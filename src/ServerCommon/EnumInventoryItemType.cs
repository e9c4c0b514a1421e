using ClientCommon;

namespace ServerCommon
{
	/// <summary>
	/// What an inventory slot holds.
	/// </summary>
	public enum EnumInventoryItemType
	{
		HeroGear = InventoryItemType.Gear,
		HeroItem = InventoryItemType.Item,
	}
}
