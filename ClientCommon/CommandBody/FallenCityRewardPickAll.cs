/*
 * Same shape as ExpDungeonClearRewardPickAll: an empty request, and a reply with slot and reward
 * gear arrays plus dia.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FallenCityRewardPickAllCommandBody : Body
	{
	}

	public class FallenCityRewardPickAllResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dia;
		public PDAccountHeroGearEx[] rewardGears;
	}
}
