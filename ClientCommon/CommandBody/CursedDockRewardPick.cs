/*
 * Empty command; the response returns changed slots, a dia balance, the picked entry id and one
 * reward gear record.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class CursedDockRewardPickCommandBody : Body
	{
	}

	public class CursedDockRewardPickResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dia;
		public int pickedPickEntryId;
		public PDAccountHeroGearEx rewardGear;
	}
}
