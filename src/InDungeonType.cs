/// <summary>
/// Holds the player's location plus the dungeon, difficulty and party instance; the constructor
/// sets location to None and the numbers to zero.
/// </summary>
public class InDungeonType
{
	public InDungeonType()
	{
        Location = PlayerLocation.None;
        DungeonId = 0;
        DungeonDifficultyLevel = 0;
        PartyInstanceId = 0;
	}

    public PlayerLocation Location { get; set; }
    public int DungeonId { get; set; }
    public int DungeonDifficultyLevel { get; set; }
    public long PartyInstanceId { get; set; }
}
