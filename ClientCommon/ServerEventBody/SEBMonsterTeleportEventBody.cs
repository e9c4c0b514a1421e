/*
 * Gives the monster instance id with its teleport position and rotation.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterTeleportEventBody : Body
	{
		public long monsterInstanceId;
		public PDVector3 position;
		public float rotationY;
	}
}
