namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Pages of the daily exchange popup.
	/// </summary>
	public enum DailyExchangeShopState
	{
		DailyExchange = 0,
	}
}
