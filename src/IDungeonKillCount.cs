/// <summary>
/// Parameterless notice that the kill count should update; no count is passed in.
/// </summary>
public interface IDungeonKillCount
{
	void UpdateDungeonKillCount();
}
