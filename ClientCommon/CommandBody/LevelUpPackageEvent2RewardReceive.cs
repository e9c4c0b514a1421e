/*
 * Command sends one entryId; the response returns changedInventorySlots plus two separate int
 * fields, dia and ownDia.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class LevelUpPackageEvent2RewardReceiveCommandBody : Body
	{
		public int entryId;
	}

	public class LevelUpPackageEvent2RewardReceiveResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dia;
		public int ownDia;
	}
}
