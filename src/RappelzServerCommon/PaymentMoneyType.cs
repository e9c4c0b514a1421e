namespace RappelzServerCommon
{
	/// <summary>
	/// What a market product is paid in, as the exchange shop counts wealth.
	/// </summary>
	public enum PaymentMoneyType
	{
		GEM = PopupExchangeShopControl.WealthType.Dia,
		GOLD = PopupExchangeShopControl.WealthType.Gold,
	}
}
