/*
 * Request uses the same continentId, round and turn key as the round reward receive; the reply
 * returns changed entries and slots.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class EssenceExchangeSubmitCommandBody : Body
	{
		public int continentId;
		public int round;
		public int turn;
	}

	public class EssenceExchangeSubmitResponseBody : Body
	{
		public PDAccountHeroEssenceExchangeRoundEntry[] changedEntries;
		public PDInventorySlot[] changedInventorySlots;
	}
}
