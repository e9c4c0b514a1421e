/*
 * Plural form of the single pick: the reply returns arrays of changed slots and reward gears.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ExpDungeonClearRewardPickAllCommandBody : Body
	{
	}

	public class ExpDungeonClearRewardPickAllResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dia;
		public PDAccountHeroGearEx[] rewardGears;
	}
}
