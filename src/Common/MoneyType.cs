namespace Common
{
	/// <summary>
	/// What a market price is paid in.
	/// </summary>
	public enum MoneyType
	{
		Ruby = 1,
		Gold = 2,
		MGame = 3,
		Heart = 4,
	}
}
