namespace RappelzHotdog.UI
{
	/// <summary>
	/// Text colours of the exchange shop by their colour number (1 white, 4 the dimmed label colour).
	/// </summary>
	public static class ColorType
	{
		public const int WhiteQ = 1;
		public const int GrayT = 4;
	}
}
