/*
 * Gives the hero id, hp, position and the remaining revival invincibility time.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBHeroRevivalEventBody : Body
	{
		public int accountHeroId;
		public int hp;
		public PDVector3 position;
		public float revivalInvincibilityRemainingTime;
	}
}
