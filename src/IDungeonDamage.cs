/// <summary>
/// Receives a dungeon damage value as a plain int to update with.
/// </summary>
public interface IDungeonDamage
{
	void UpdateDungeonDamage( int damage );
}
