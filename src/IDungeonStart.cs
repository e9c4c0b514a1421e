/// <summary>
/// Parameterless hook that implementers use to start a dungeon.
/// </summary>
public interface IDungeonStart
{
	void DungeonStart();
}
