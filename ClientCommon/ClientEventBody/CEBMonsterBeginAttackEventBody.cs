/*
 * Event body holding a monster instance id, an attack motion number, a position and a Y rotation.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBMonsterBeginAttackEventBody : Body
	{
		public int attackMotionNo;
		public long monsterInstanceId;
		public PDVector3 position;
		public float rotationY;
	}
}
