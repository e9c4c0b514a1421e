/*
 * Carries the changed arena statue as a PDArenaStatue.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBArenaStatueChangeEventBody : Body
	{
		public PDArenaStatue statue;
	}
}
