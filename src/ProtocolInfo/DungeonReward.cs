using ClientCommon;

namespace ProtocolInfo
{
	/// <summary>
	/// The kind of a dungeon reward entry (its type): a gear or counted items.
	/// </summary>
	public enum DungeonReward
	{
		Gear = InventoryItemType.Gear,
		Item = InventoryItemType.Item,
	}
}
