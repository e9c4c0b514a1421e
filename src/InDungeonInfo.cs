/// <summary>
/// Where the hero plays: the place, the dungeon and its difficulty, and the party instance.
/// </summary>
public class InDungeonInfo
{
	public PlayerLocation Location { get; set; }
	public long DungeonId { get; set; }
	public int DungeonDifficultyLevel { get; set; }
	public long PartyInstanceId { get; set; }
}
