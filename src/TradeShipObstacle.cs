/// <summary>
/// An obstacle id with the X, Y and Z coordinates of its position, all set once at construction.
/// </summary>
public class TradeShipObstacle
{
    public TradeShipObstacle(int nObstacleId, float fXPosition, float fYPosition, float fZPosition)
    {
        ObstacleId = nObstacleId;
        XPosition = fXPosition;
        YPosition = fYPosition;
        ZPosition = fZPosition;
    }

    public int ObstacleId { get; private set; }
    public float XPosition { get; private set; }
    public float YPosition { get; private set; }
    public float ZPosition { get; private set; }
}
