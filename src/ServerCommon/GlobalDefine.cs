namespace ServerCommon
{
	/// <summary>
	/// Values shared with the server: the main quest kind a story dungeon completes.
	/// </summary>
	public static class GlobalDefine
	{
		public static class Quest
		{
			public enum Type
			{
				STORYDUNGEON = MainQuestType.CompleteStoryDungeonExplore,
			}
		}
	}
}
