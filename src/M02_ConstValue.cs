/// <summary>
/// Message numbers of the trade exceptions (GameUIController.TradeExceptionMessage).
/// </summary>
public static class M02_ConstValue
{
	public const int TRADE_EXCEPTION_MESSAGE_TYPE_200015 = 2;
	public const int TRADE_EXCEPTION_MESSAGE_TYPE_400025 = 9;
}
