/// <summary>
/// Receives an updated dungeon wave count as a plain int value.
/// </summary>
public interface IDungeonWaveCount
{
	void UpdateDungeonWaveCount(int nWaveCount);
}
