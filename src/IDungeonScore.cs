/// <summary>
/// Receives an updated dungeon score as a plain int value.
/// </summary>
public interface IDungeonScore
{
	void UpdateDungeonScore(int nScore);
}
