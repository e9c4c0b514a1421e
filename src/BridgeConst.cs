/// <summary>
/// Values shared with the market: the kinds of market product, numbered as the exchange shop's own ProductType (Gear 0, Item 1, Gold 2, Pet 4).
/// </summary>
public static class BridgeConst
{
	public enum MarketProductType
	{
		Gear = 0,
		CommonItem = 1,
		Gold = 2,
		Pet = 4,
	}
}
