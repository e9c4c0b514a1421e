/// <summary>
/// What a VIP level reward is, numbered as item types (ItemType).
/// </summary>
public enum RewardItemType
{
	Item = ItemType.Item,
	Pet = ItemType.Pet,
}
