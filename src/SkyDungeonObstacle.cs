public class SkyDungeonObstacle
{
}
