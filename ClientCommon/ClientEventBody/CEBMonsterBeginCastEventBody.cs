/*
 * Event body holding a monster instance id, its own position and rotation, and a separate target
 * position.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBMonsterBeginCastEventBody : Body
	{
		public long monsterInstanceId;
		public PDVector3 position;
		public float rotationY;
		public PDVector3 targetPosition;
	}
}
