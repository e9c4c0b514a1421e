/*
 * Empty command; the response returns changed slots, a dia balance and an array of reward gear
 * records.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CursedDockRewardPickAllCommandBody : Body
	{
	}

	public class CursedDockRewardPickAllResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dia;
		public PDAccountHeroGearEx[] rewardGears;
	}
}
