namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Pages of the achievement popup.
	/// </summary>
	public enum AchievePopupState
	{
		ProgressAchieveList = 0,
	}
}
