/*
 * Gives the monster instance id, its new position and Y rotation.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBMonsterMoveEventBody : Body
	{
		public long monsterInstanceId;
		public PDVector3 position;
		public float rotationY;
	}
}
