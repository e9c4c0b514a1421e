/// <summary>
/// Receives a dungeon step id together with an object name string.
/// </summary>
public interface IDungeonStep
{
	void UpdateDungeonStep(int nStepId, string sObjectName);
}
