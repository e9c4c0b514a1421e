/*
 * Pairs a hero id with its new position vector.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBHeroMoveEventBody : Body
	{
		public int accountHeroId;
		public PDVector3 position;
	}
}
