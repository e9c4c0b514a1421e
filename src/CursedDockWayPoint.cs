/// <summary>
/// One numbered waypoint of the Cursed Dock, given as X, Y and Z; its values are fixed at
/// construction.
/// </summary>
public class CursedDockWayPoint
{
	public CursedDockWayPoint(int nWayPointNo, float fXPosition, float fYPosition, float fZPosition)
	{
		this.WayPointNo = nWayPointNo;
		this.XPosition = fXPosition;
		this.YPosition = fYPosition;
		this.ZPosition = fZPosition;
	}
	
	public int WayPointNo { get; private set; }
	public float XPosition { get; private set; }
	public float YPosition { get; private set; }
	public float ZPosition { get; private set; }
}
