/// <summary>
/// What a market sale is paid in.
/// </summary>
public enum MARKET_PAYMENT_TYPE
{
	MARKET_PAYMENT_DIACENTER_DIA = PopupExchangeShopControl.WealthType.Dia,
	MARKET_PAYMENT_GAMEBASE = PopupExchangeShopControl.WealthType.Gold,
}
