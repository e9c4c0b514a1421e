namespace ContentsCommon.PacketData
{
	/// <summary>
	/// Pages of the quest popup (0 main quest, 1 daily, 2 suppression).
	/// </summary>
	public enum QuestPopupState
	{
		DailyQuest_ListAndInfo = 1,
		SuppressionQuest_ListAndInfo = 2,
	}
}
