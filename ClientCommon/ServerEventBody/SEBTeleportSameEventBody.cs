/*
 * Gives the hero id, new position and rotation for the teleport.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBTeleportSameEventBody : Body
	{
		public int accountHeroId;
		public PDVector3 position;
		public float rotationY;
	}
}
