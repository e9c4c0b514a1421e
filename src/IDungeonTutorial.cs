/// <summary>
/// Parameterless hook that implementers use to start a dungeon tutorial.
/// </summary>
public interface IDungeonTutorial
{
	void StartTutorial();
}
