/*
 * Event body holding an attacker and skill id, plus the hero's own position and rotation kept
 * apart from a separate target position.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ClientEventBody
{
	public class CEBHeroBeginCastEventBody : Body
	{
		public int attackerId;
		public PDVector3 heroPosition;
		public float heroRotationY;
		public int skillId;
		public PDVector3 targetPosition;
	}
}
