/// <summary>
/// States of a story dungeon.
/// </summary>
public enum InDungeonState
{
	Success = 1,
}
