/// <summary>
/// The screen an inventory change came from: 1 character, 2 warehouse, 3 exchange shop, 4 deal, 5 gacha shop.
/// </summary>
public enum ArrangeInventoryReason
{
	Deal = ExtendInventorySlotReason.Deal,
}
