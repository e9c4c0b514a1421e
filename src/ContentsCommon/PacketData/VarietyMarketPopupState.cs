namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Pages of the variety market popup (its category toggles).
	/// </summary>
	public enum VarietyMarketPopupState
	{
		ShortageElixir = 2,
	}
}
