/// <summary>
/// What an inventory slot holds, as the gacha warehouse counts it.
/// </summary>
public static class ItemBase
{
	public enum TypeEnum
	{
		GEAR = ItemType.Gear,
	}
}
