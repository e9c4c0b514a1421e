/// <summary>
/// An obstacle of a sky dungeon.
/// </summary>
public class SkyDungeonObstacle
{
	public SkyDungeonObstacle(int nDungeonId, int nObstacleId)
	{
		DungeonId = nDungeonId;
		ObstacleId = nObstacleId;
	}

	public int DungeonId { get; private set; }
	public int ObstacleId { get; private set; }
}
