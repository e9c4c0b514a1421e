/// <summary>
/// Receives an updated dungeon monster count as a plain int value.
/// </summary>
public interface IDungeonMonsterCount
{
	void UpdateDungeonMonsterCount(int nMonsterCount);
}
