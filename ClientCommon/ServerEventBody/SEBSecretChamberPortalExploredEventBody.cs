/*
 * Gives a portal id, its floor and the linked floor.
 */
namespace ClientCommon.ServerEventBody
{
	public class SEBSecretChamberPortalExploredEventBody : Body
	{
		public int floor;
		public int linkedFloor;
		public int portalId;
	}
}
