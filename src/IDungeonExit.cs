/// <summary>
/// Parameterless hook that implementers use to exit a dungeon.
/// </summary>
public interface iDungeonExit
{
	void DungeonExit();
}
