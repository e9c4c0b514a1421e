/// <summary>
/// How the hero gets to a main quest's objective (MainQuest.MoveType); a Nonmove quest teleports
/// there.
/// </summary>
public enum MainQuestMoveType
{
	Nonmove = 2,
}
