/// <summary>
/// Main quests the client treats apart.
/// </summary>
public enum QuestEnum
{
	ArenaPetEquip = 160,
}
