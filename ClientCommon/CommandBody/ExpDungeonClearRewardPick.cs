/*
 * Request is empty; the reply returns one changed slot, dia, the picked entry id and rewardGear.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class ExpDungeonClearRewardPickCommandBody : Body
	{
	}

	public class ExpDungeonClearRewardPickResponseBody : Body
	{
		public PDInventorySlot changedInventorySlot;
		public int dia;
		public int pickedPickEntryId;
		public PDAccountHeroGearEx rewardGear;
	}
}
