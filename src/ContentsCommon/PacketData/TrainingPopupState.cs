namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Pages of the training popup (its menu toggles).
	/// </summary>
	public enum TrainingPopupState
	{
		ActualTraining = 1,
		DailyZone = 2,	// battlefields
		SpecialZone = 3,	// gold mine
		AbyssTower = 5,
		FieldOfHonor = 7,
	}
}
