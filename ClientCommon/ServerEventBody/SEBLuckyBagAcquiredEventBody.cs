/*
 * Holds the changed inventory slots and an isMail flag.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBLuckyBagAcquiredEventBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public bool isMail;
	}
}
