/// <summary>
/// Difficulties of the gold dungeon.
/// </summary>
public enum GoldDungeonDifficultyLevel
{
	Easy = 1,
	Normal = 2,
	Hard = 3,
}
