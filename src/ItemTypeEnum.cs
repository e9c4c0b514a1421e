/// <summary>
/// Item types by their item type id (Item.ItemType): gear, accessory and the skill point items.
/// </summary>
public static class ItemTypeEnum
{
	public const int HeroGear = 2;
	public const int HeroAccessory = 3;
	public const int HeroSp = 4;
}
