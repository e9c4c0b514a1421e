/// <summary>
/// Kinds of exchange product: a gear (the painting) or an item.
/// </summary>
public static class ExchangeProduct
{
	public enum TypeEnum
	{
		PAINTING = ItemType.Gear,
	}
}
