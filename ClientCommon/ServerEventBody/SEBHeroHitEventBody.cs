/*
 * Reports the hit hero id, hit result, hp, max HP and a killer record.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBHeroHitEventBody : Body
	{
		public int accountHeroId;
		public PDHitResult hitResult;
		public int hp;
		public PDKiller killer;
		public int maxHP;
	}
}
