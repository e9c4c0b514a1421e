/// <summary>
/// Values shared with the market: the kinds of market product, numbered as item types.
/// </summary>
public static class BridgeConst
{
	public enum MarketProductType
	{
		Gear = ItemType.Gear,
		CommonItem = ItemType.Item,
		Gold = ItemType.Mount,
		Pet = ItemType.Pet,
	}
}
