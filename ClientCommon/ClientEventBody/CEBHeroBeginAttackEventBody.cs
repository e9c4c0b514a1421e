/*
 * Event body pairing an attacker id and attack motion number with a position and Y rotation.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBHeroBeginAttackEventBody : Body
	{
		public int attackerId;
		public int attackMotionNo;
		public PDVector3 position;
		public float rotationY;
	}
}
