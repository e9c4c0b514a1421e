/// <summary>
/// An obstacle of a sky dungeon.
/// </summary>
public class SkyDungeonObstacle
{
	public SkyDungeonObstacle(int nDungeonId, int nObstacleId)
	{
	}
}
