/*
 * Body of an abyss tower clear: changed inventory slots, ownGold as a long, and starEssense.
 */
using ClientCommon.PacketData;

namespace ClientCommon.ServerEventBody
{
	public class SEBAbyssTowerClearEventBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public long ownGold;
		public int starEssense;
	}
}
