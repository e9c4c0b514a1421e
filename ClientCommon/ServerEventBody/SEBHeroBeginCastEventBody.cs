/*
 * Describes a cast: the caster hero id, its rotation, the skill id and degree, and the target
 * position vector.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBHeroBeginCastEventBody : Body
	{
		public int accountHeroId;
		public float heroRotationY;
		public int skillDegree;
		public int skillId;
		public PDVector3 targetPosition;
	}
}
