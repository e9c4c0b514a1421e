/*
 * Command sends an int portalId; the response returns an int floor.
 */
namespace ClientCommon.CommandBody
{
	public class SecretChamberPortalEnterCommandBody : Body
	{
		public int portalId;
	}

	public class SecretChamberPortalEnterResponseBody : Body
	{
		public int floor;
	}
}
