/*
 * Empty command; the response returns a final flag and ranking entries.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ChargeMasterEventInfoCommandBody : Body
	{
	}

	public class ChargeMasterEventInfoResponseBody : Body
	{
		public bool isFinal;
		public PDChargeMasterEventRanking[] rankings;
	}
}
