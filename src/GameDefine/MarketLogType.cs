namespace GameDefine
{
	/// <summary>
	/// Entries of the market log.
	/// </summary>
	public enum MarketLogType
	{
		Buy = 1,
		Sell = 2,
	}
}
