namespace GameDefine
{
	/// <summary>
	/// Kinds of market product, numbered as the exchange shop's own ProductType (Gear 0, Item 1, Gold 2, Pet 4).
	/// </summary>
	public enum MarketProductType
	{
		Eq_gear = 0,
		Cm_item = 1,
		Cm_gold = 2,
		Cm_pet = 4,
	}
}
