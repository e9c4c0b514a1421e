/// <summary>
/// Parameterless hook that implementers use to abandon a dungeon.
/// </summary>
public interface IDungeonAbandon
{
	void AbandonDungeon();
}
