/*
 * Event body holding a monster instance id with a PDVector3 position and a Y rotation.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBMonsterMoveEventBody : Body
	{
		public long monsterInstanceId;
		public PDVector3 position;
		public float rotationY;
	}
}
