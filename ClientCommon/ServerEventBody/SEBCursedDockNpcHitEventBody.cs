/*
 * Pairs an NPC hit result with that NPC's hp.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBCursedDockNpcHitEventBody : Body
	{
		public PDHitResult hitResult;
		public int hp;
	}
}
