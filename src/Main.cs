/// <summary>
/// Ids the secret chamber uses: its dungeon id, and its bonus and secret floors.
/// </summary>
public static class Main
{
	public enum dungeonId
	{
		Secret = 1,
	}

	public enum portalId
	{
		Bonus = 40,
		Secret = 45,
	}
}
