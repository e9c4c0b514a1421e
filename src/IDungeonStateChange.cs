/// <summary>
/// Receives a dungeon state as a raw int rather than a typed enum.
/// </summary>
public interface IDungeonStateChange
{
	void UpdateDungeonState(int nState);
}
