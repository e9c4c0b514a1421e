/// <summary>
/// Receives a dungeon NPC's hit points as a plain int value.
/// </summary>
public interface IDungeonNPCHP
{
	void UpdateDungeonNPCHP(int nHP);
}
