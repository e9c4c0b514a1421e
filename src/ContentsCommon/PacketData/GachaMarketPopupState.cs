namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Pages of the gacha market popup.
	/// </summary>
	public enum GachaMarketPopupState
	{
		GachaStone = 0,
	}
}
