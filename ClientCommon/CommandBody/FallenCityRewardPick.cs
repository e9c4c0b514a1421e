/*
 * Request is empty; unlike ExpDungeonClearRewardPick, the reply returns changed slots as an array,
 * with dia, pickedPickEntryId and rewardGear.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class FallenCityRewardPickCommandBody : Body
	{
	}

	public class FallenCityRewardPickResponseBody : Body
	{
		public PDInventorySlot[] changedInventorySlots;
		public int dia;
		public int pickedPickEntryId;
		public PDAccountHeroGearEx rewardGear;
	}
}
