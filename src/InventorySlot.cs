/// <summary>
/// One inventory slot with a CItem and count. SlotItemId reads the id from HeroGear or HeroItem
/// according to SlotItemType, and is 0 otherwise.
/// </summary>
public class InventorySlot
{
	#region Properties

	public int SlotNo { get; set; }

	public int SlotItemType { get; set; }

	public CItem SlotItem { get; set; }

	public int Count { get; set; }

	public int SlotItemId
	{
		get
		{
			switch (SlotItemType) {
				case ItemType.Gear:
					return ((HeroGear)SlotItem).GearId;
				case ItemType.Item:
					return ((HeroItem)SlotItem).ItemId;
				default:
					return 0;
			}
		}
	}

	#endregion
}
