/*
 * Command sends a Guid array mailIds; the response returns accountHeroGears,
 * changedInventorySlots, owndia, ownGold and a separate Guid array receiveMailIds.
 */
using System;
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class MailReceiveCommandBody : Body
	{
		public Guid[] mailIds;
	}

	public class MailReceiveResponseBody : Body
	{
		public PDAccountHeroGearEx[] accountHeroGears;
		public PDInventorySlot[] changedInventorySlots;
		public int owndia;
		public long ownGold;
		public Guid[] receiveMailIds;
	}
}
