/*
 * Gives the monster instance id, its rotation and the target position vector.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterBeginCastEventBody : Body
	{
		public long monsterInstanceId;
		public float rotationY;
		public PDVector3 targetPosition;
	}
}
