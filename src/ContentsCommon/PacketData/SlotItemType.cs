using ClientCommon;

namespace ContentsCommon.PacketData
{
	/// <summary>
	/// What an inventory slot holds, as the inventory's slot item type.
	/// </summary>
	public enum SlotItemType
	{
		HeroGear = InventoryItemType.Gear,
	}
}
