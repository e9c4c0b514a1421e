namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Pages of the dungeon popup (0 story, 1 experience, 2 party, 3 sky city).
	/// </summary>
	public enum DungeonPopupState
	{
		StoryMode = 0,
		Experience = 1,
		Party = 2,
		SkyDungeon = 3,
	}
}
