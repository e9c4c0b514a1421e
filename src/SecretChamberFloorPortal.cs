/// <summary>
/// A portal on a floor of the secret chamber.
/// </summary>
public class SecretChamberFloorPortal
{
	public SecretChamberFloorPortal(int nFloor, int nPortalId, float fXPosition, float fYPosition, float fZPosition)
	{
		PortalId = nPortalId;
		XPosition = fXPosition;
		YPosition = fYPosition;
		ZPosition = fZPosition;
	}

	public int PortalId { get; private set; }
	public float XPosition { get; private set; }
	public float YPosition { get; private set; }
	public float ZPosition { get; private set; }
}
