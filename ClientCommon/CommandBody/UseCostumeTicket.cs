/*
 * Uses the costume ticket in a slot; the reply gives a costume id and level.
 */
namespace ClientCommon.CommandBody
{
	public class UseCostumeTicketCommandBody : Body
	{
		public int slotNo;
	}

	public class UseCostumeTicketResponseBody : Body
	{
		public int costumeId;
		public int costumeLevel;
	}
}
