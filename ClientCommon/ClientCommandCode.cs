namespace ClientCommon
{
	/// <summary>Command names the story dungeon handlers give as their code.</summary>
	public enum ClientCommandCode : short
	{
		Map = (short)ClientCommandName.MonsterOwnershipRequestCommand,
		StoryDungeon = (short)ClientCommandName.CommandBody_StoryDungeonPlay,
		QuestReward = (short)ClientCommandName.STORY_DUNGEON_CLEAR_REWARD_PICK,
		Exit = 159,
	}
}
