/*
 * Empty command; the response returns changedInventorySlots and rewardGears as arrays, plus a
 * single dia.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SkyDungeonClearRewardPickAllCommandBody : Body
	{
	}

	public class SkyDungeonClearRewardPickAllResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dia;
		public PDAccountHeroGearEx[] rewardGears;
	}
}
