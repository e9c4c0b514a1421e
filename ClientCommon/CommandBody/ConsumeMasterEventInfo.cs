/*
 * Empty command; the response returns a final flag and ranking entries.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ConsumeMasterEventInfoCommandBody : Body
	{
	}

	public class ConsumeMasterEventInfoResponseBody : Body
	{
		public bool isFinal;
		public PDConsumeMasterEventRanking[] rankings;
	}
}
