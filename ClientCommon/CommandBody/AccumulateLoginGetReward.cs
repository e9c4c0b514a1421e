/*
 * Command sends an int login count; the response reports a long total, the changed inventory slots
 * and an array of extended gear records.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class AccumulateLoginGetRewardCommandBody : Body
	{
		public int loginCount;
	}

	public class AccumulateLoginGetRewardResponseBody : Body
	{
		public long totalMagicPowder;
		public PDInventorySlot[] changedInventorySlots;
		public PDAccountHeroGearEx[] accountHeroGears;
	}
}
