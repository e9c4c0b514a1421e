/// <summary>
/// Pairs a story dungeon id with an obstacle id; both are set once at construction.
/// </summary>
public class StoryDungeonObstacle
{
    public StoryDungeonObstacle(int nStoryDungeonId, int nObstacleId)
    {
        StoryDungeonId = nStoryDungeonId;
        ObstacleId = nObstacleId;
    }

    public int StoryDungeonId { get; private set; }
    public int ObstacleId { get; private set; }
}
