namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Pages of the character popup (its left menu toggles).
	/// </summary>
	public enum CharacterPopupState
	{
		CharacterUpBasicApti = 0,	// stats
		InventorySlotList = 1,
		CharacterSkill = 3,
		CharacterMountUpgrade = 5,	// flight
		CharacterConstellAttribute = 6,
	}
}
