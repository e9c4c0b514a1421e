/// <summary>
/// Receives the int monster type of a monster killed in a dungeon.
/// </summary>
public interface IDungeonKilledMonster
{
	void UpdateKilledMonster(int nMonsterType);
}
