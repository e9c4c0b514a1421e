/*
 * Command sends an int continentId; the response returns changedInventorySlots and
 * submittedMonsterEssences, a PDAccountHeroMonsterBook array.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SubmitMonsterEssenceCommandBody : Body
	{
		public int continentId;
	}

	public class SubmitMonsterEssenceResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroMonsterBook[] submittedMonsterEssences;
	}
}
