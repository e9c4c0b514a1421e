/// <summary>
/// What a market product is paid in, as the exchange shop counts wealth.
/// </summary>
public enum MarketPaymentMoneyType
{
	Dia = PopupExchangeShopControl.WealthType.Dia,
	HeroWealth = Dia,
	Gold = PopupExchangeShopControl.WealthType.Gold,
	CollectedGold = Gold,
}
