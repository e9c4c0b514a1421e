/*
 * Request is empty; the reply returns changed inventory slots and PDAccountHeroPetEx pets.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FirstChargeEventRewardReceiveCommandBody : Body
	{
	}

	public class FirstChargeEventRewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroPetEx[] pets;
	}
}
