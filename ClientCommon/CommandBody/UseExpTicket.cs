/*
 * Uses count exp tickets from a slot; the reply returns a full hero record.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class UseExpTicketCommandBody : Body
	{
		public int count;
		public int slotNo;
	}

	public class UseExpTicketResponseBody : Body
	{
		public PDAccountHero accountHero;
	}
}
