/*
 * Empty command; the response returns one changed slot, dia, pickedPickEntryId and a single
 * rewardGear as a PDAccountHeroGearEx.
 */
using ClientCommon.PacketData;

namespace ClientCommon.CommandBody
{
	public class SkyDungeonClearRewardPickCommandBody : Body
	{
	}

	public class SkyDungeonClearRewardPickResponseBody : Body
	{
		public PDInventorySlot changedInventorySlot;
		public int dia;
		public int pickedPickEntryId;
		public PDAccountHeroGearEx rewardGear;
	}
}
