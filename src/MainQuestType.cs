/// <summary>
/// Kinds of main quest (MainQuest.Type), under the names the quest screens use for them.
/// </summary>
public enum MainQuestType
{
	TalkWithNpc = 1,
	Conversation = TalkWithNpc,
	KillMonster = 2,
	Hunting = KillMonster,
	HoldItem = 3,
	Collect = HoldItem,
	MoveTargetZone = 4,
	Transmission = MoveTargetZone,
	MoveTargetZoneFly = 5,
	CompleteStoryDungeonExplore = 6,
	Sacrifice = CompleteStoryDungeonExplore,
}
